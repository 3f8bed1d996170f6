/*
 * Moves a saw projectile launched with horizontal speed act[1] and vertical speed act[2] * pffd.
 * AddGravity acts on it each call, and its horizontal speed changes only through the collision
 * step. EBUnique copies the spawn settings into act, pffd and atpower and shows frame 0. Unique
 * seeds cvx and cvy when time is 0. Each later call passes the state through SHB.SpHitBG and
 * adopts the results, and a returned cvx of 100 produces an Ef_Hit effect and DeadShot.
 */
using System;
using UnityEngine;

public class Game_EnemyCtrl_Ee_SawFP : Game_EnemyCtrl
{
    protected override void Unique()
    {
        // Launch speeds are taken once when time is 0, for example act[1] = 3, act[2] = 2 and pffd
        // = 0.5 give cvx = 3 and cvy = 1.
        if (this.time == 0)
        {
            this.cvx = this.act[1];
            this.cvy = this.act[2] * this.pffd;
        }
        // vx and vy restart from zero so that each call's movement comes only from the carried
        // speed.
        this.vx = 0f;
        this.vy = 0f;
        if (!(this.die))
        {
            if (this.cvx != 100f)
            {
                // AddGravity runs before vx and vy are built, so any change it makes to cvx or cvy
                // counts toward this call's movement.
                this.AddGravity(this.pffl, this.pffd);
                this.vx += this.cvx;
                this.vy += this.cvy;
                // Position, speeds, layer, hoko, jump and conv are all replaced by the collision
                // results. The test that follows relies on the returned cvx.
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
            // A returned cvx of exactly 100 ends the shot: a hit effect spawns at the hitbox
            // offset from x, y, DeadShot runs, and no animation is drawn.
            if (this.cvx == 100f)
            {
                this.enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ef_Hit, this.layer, this.x + this.obhitx, this.y + this.obhity, new GameObject[2], new float[4] { 0f, 0f, 2f, 0f }, false);
                this.DeadShot();
                return;
            }
            // antime wraps from 15 back to 0, so anchr = antime / 4 steps through frames 0, 1, 2,
            // 3, four calls each.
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
        // A shot already marked die is removed at once.
        this.DeadShot();
    }

    protected override void EBUnique(ref int _id, ref Game_FieldCtrl _eb_field, ref int _eb_id, ref Enum.EnemyNums _num, ref GameObject _layer, ref float _x,
    ref float _y, ref GameObject[] _parent, ref float[] _settei, ref bool _havekey, ref Sprite[] _Chr)
    {
        this.pffl = 20f;
        // pffd comes from spawn setting 2. It is the gravity argument and also scales the launch
        // vertical speed in Unique.
        this.pffd = _settei[2];
        this.pfsh = new float[2] { 36f, 54f };
        this.enhittype = Enum.EnemyHits.Enemy;
        this.athittype = Enum.AttackHits.DamageKickOnly;
        // Spawn setting 3, truncated, is the attack power.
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
        // act[1] and act[2] hold spawn settings 0 and 1, the launch speed values read by Unique.
        this.act = new float[10] { 0f, _settei[0], _settei[1], 0f, 0f, 0f, 0f, 0f, 0f, 0f };
        this.jump = Enum.MyJumps.Jump;
        this.life = 1;
        this.hoko = 1;
        this.sidewall = 0;
        this.Chr = _Chr;
        // Starting the counter at -1 makes the first Unique call show frame 0.
        this.antime = new int[1] { -1 };
        this.anchr = 0;
        // anchr is 0 and hoko is 1, so this shows Chr[0] with no flip.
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
