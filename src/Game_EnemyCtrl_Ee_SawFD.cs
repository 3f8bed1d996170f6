/*
 * Moves a saw projectile launched with horizontal speed act[1] and vertical speed act[2] * pffd
 * under AddGravity. Once its vertical speed has fallen far enough, its horizontal speed is braked
 * to zero in steps. EBUnique loads the spawn settings and shows frame 0. Unique seeds the speeds
 * when time is 0, then each call passes the state through SHB.SpHitBG and takes all returned
 * fields back. A returned cvx of 100 spawns an Ef_Hit and removes the shot, and a die flag that is
 * already set removes it without the effect.
 */
using System;
using UnityEngine;

public class Game_EnemyCtrl_Ee_SawFD : Game_EnemyCtrl
{
    protected override void Unique()
    {
        // Both speeds are seeded only when time is 0. After that cvx and cvy carry over between
        // calls through the collision results.
        if (this.time == 0)
        {
            this.cvx = this.act[1];
            this.cvy = this.act[2] * this.pffd;
        }
        // The per-call step is rebuilt from zero so it reflects only the current carried speed.
        this.vx = 0f;
        this.vy = 0f;
        if (!(this.die))
        {
            if (this.cvx != 100f)
            {
                // The threshold is one pffd below the negated launch value. With act[2] = 3 and
                // pffd = 0.5, cvy starts at 1.5 and braking begins once cvy is at or below -1.
                if (this.cvy <= (-this.act[2] + 1f) * this.pffd)
                {
                    // Each braking call removes a quarter of |act[1]| from |cvx|, keeps the sign
                    // and stops at 0, so act[1] = -4 goes -4, -3, -2, -1, 0. At 0 the result stays
                    // 0 whatever Sign returns.
                    this.cvx = Mathf.Sign(this.cvx) * Mathf.Max(Mathf.Abs(this.cvx) - Mathf.Abs(this.act[1]) / 4f, 0f);
                }
                this.AddGravity(this.pffl, this.pffd);
                this.vx += this.cvx;
                this.vy += this.cvy;
                // The collision step gets the braked cvx and the pending vx, vy, and its outputs
                // replace all movement fields, including cvx.
                this.SHB.SpHitBG(this.num, this.x, this.y, this.vx, this.vy, this.cvx, this.cvy, this.layer, this.hoko, this.jump, this.conv, this.bghitx, this.bghity, this.obhitx, this.obhity, this.obhitw, this.obhith, this.borningflag);
                this.x = this.SHB.ret_x;
                this.y = this.SHB.ret_y;
                this.vx = this.SHB.ret_vx;
                this.vy = this.SHB.ret_vy;
                this.cvx = this.SHB.ret_cvx;
                this.cvy = this.SHB.ret_cvy;
                this.layer = this.SHB.ret_layer;
                this.hoko = this.SHB.ret_hoko;
                this.jump = this.SHB.ret_jump;
                this.conv = this.SHB.ret_conv;
            }
            // Braking only lowers |cvx|, so reaching 100 depends on the value SpHitBG returned.
            // That value triggers the Ef_Hit effect at the hitbox offset and DeadShot.
            if (this.cvx == 100f)
            {
                this.enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ef_Hit, this.layer, this.x + this.obhitx, this.y + this.obhity, new GameObject[2], new float[4] { 0f, 0f, 2f, 0f }, false);
                this.DeadShot();
                return;
            }
            // The counter, which starts at -1, wraps through 0 to 15, and dividing by 4 gives
            // frames 0 to 3, each held for four calls. Neither flip is set for these values.
            this.antime[0] = (this.antime[0] + 1) % 16;
            this.anchr = this.antime[0] / 4;
            if (this.anchr == -1)
            {
                this.enSR.sprite = this.noneChr;
                this.enSR.flipX = false;
                this.enSR.flipY = false;
            }
            else
            {
                this.enSR.sprite = this.Chr[this.anchr % 100];
                this.enSR.flipX = (int)((float)this.anchr / 100f) % 2 == 1;
                this.enSR.flipY = (int)((float)this.anchr / 200f) % 2 == 1;
            }
            this.UpdateSpritePos(0f, 0f);
            return;
        }
        this.DeadShot();
    }

    protected override void EBUnique(ref int _id, ref Game_FieldCtrl _eb_field, ref int _eb_id, ref Enum.EnemyNums _num, ref GameObject _layer, ref float _x,
    ref float _y, ref GameObject[] _parent, ref float[] _settei, ref bool _havekey, ref Sprite[] _Chr)
    {
        this.pffl = 20f;
        // Spawn setting 2 sets both the gravity argument pffd and the scale of the launch speed,
        // so changing it changes the arc and the point where braking starts.
        this.pffd = _settei[2];
        this.pfsh = new float[2] { 36f, 54f };
        this.enhittype = Enum.EnemyHits.Enemy;
        this.athittype = Enum.AttackHits.DamageKickOnly;
        // Spawn setting 3 is truncated to an int for the attack power.
        this.atpower = (int)_settei[3];
        this.jumpweight = Enum.EnemyJumpWeights.VLight;
        this.bodycolor = Enum.EnemyBodyColors.Black;
        this.bodycolorcnt = 0;
        this.bodyblackcnt = 0;
        this.bodywhitecnt = 0;
        this.hitbevel = false;
        this.cliff = Enum.EnemyCliffs.None;
        this.edge = Enum.EnemyEdges.Screen;
        this.UpdateHit(-3f, 0f, 2f, -3f, 0f, 2f, 0f, 0f, 14f, 14f);
        this.x += 0f;
        this.y += 0f;
        // act[1] and act[2] come from spawn settings 0 and 1 and are read by Unique for the launch
        // and braking.
        this.act = new float[10] { 0f, _settei[0], _settei[1], 0f, 0f, 0f, 0f, 0f, 0f, 0f };
        this.jump = Enum.MyJumps.Jump;
        this.life = 1;
        this.hoko = 1;
        this.sidewall = 0;
        this.Chr = _Chr;
        // -1 lets the first Unique call land on frame 0.
        this.antime = new int[1] { -1 };
        this.anchr = 0;
        // With anchr 0 and hoko 1 the else branch shows Chr[0] unflipped.
        if (this.anchr == -1)
        {
            this.enSR.sprite = this.noneChr;
            this.enSR.flipX = false;
            this.enSR.flipY = false;
        }
        else
        {
            this.enSR.sprite = this.Chr[this.anchr % 100];
            this.enSR.flipX = (int)((float)this.anchr / 100f) % 2 == 1;
            this.enSR.flipY = (int)((float)this.anchr / 200f) % 2 == 1;
            this.enSR.flipX ^= (this.hoko == -1);
        }
        this.UpdateSpritePos(0f, 0f);
        this.enSR.color = new Color(1f, 1f, 1f, 1f);
        this.UpdatePos();
    }
}
