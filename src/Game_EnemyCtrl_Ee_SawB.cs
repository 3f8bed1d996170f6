/*
 * Moves a saw projectile that starts level at horizontal speed act[1], falls under AddGravity, and
 * gets vertical speed act[2] * pffd again each time the collision step leaves the jump state at
 * Vc. EBUnique is the setup pass: it copies the spawn settings into act, pffd and atpower and
 * shows animation frame 0. Unique then runs over and over and uses time == 0 to seed the carried
 * speeds cvx and cvy. Each Unique call sends the whole movement state through SHB.SpHitBG and
 * takes every returned field back. A returned cvx of exactly 100 ends the shot with an Ef_Hit
 * effect.
 */
using System;
using UnityEngine;

public class Game_EnemyCtrl_Ee_SawB : Game_EnemyCtrl
{
    protected override void Unique()
    {
        // When time is 0 the carried speed is seeded: horizontal from act[1] (spawn setting 0) and
        // vertical zero, so the shot starts out level.
        if (this.time == 0)
        {
            this.cvx = this.act[1];
            this.cvy = 0f;
        }
        // vx and vy restart from zero each call, so the step handed to the collision check equals
        // the carried speed for this call and does not add up across calls.
        this.vx = 0f;
        this.vy = 0f;
        if (!(this.die))
        {
            if (this.cvx != 100f)
            {
                // Each time the collision result leaves jump at Vc, cvy is set back to act[2] *
                // pffd and jump returns to Jump, so every such event relaunches the shot at the
                // same vertical speed; for example act[2] = 4 and pffd = 0.5 give cvy = 2.
                if (this.jump == Enum.MyJumps.Vc + 0)
                {
                    this.cvy = this.act[2] * this.pffd;
                    this.jump = Enum.MyJumps.Jump;
                }
                this.AddGravity(this.pffl, this.pffd);
                this.vx += this.cvx;
                this.vy += this.cvy;
                // Every returned field is copied back before the cvx == 100 test below, because
                // that test reads the cvx that SpHitBG produced.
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
            // A cvx of exactly 100 is the end signal: an Ef_Hit is spawned at x, y plus the hitbox
            // offset, DeadShot removes the shot, and the animation step is skipped.
            if (this.cvx == 100f)
            {
                this.enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ef_Hit, this.layer, this.x + this.obhitx, this.y + this.obhity, new GameObject[2], new float[4] { 0f, 0f, 2f, 0f }, false);
                this.DeadShot();
                return;
            }
            // antime starts at -1, so the first call makes it 0. It then cycles from 0 to 15, and
            // dividing by 4 holds each of frames 0 to 3 for four calls.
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
                // For anchr 0 to 3 both divisions truncate to 0, so flipX and flipY stay false.
                this.enSR.flipX = (int)((float)this.anchr / 100f) % 2 == 1;
                this.enSR.flipY = (int)((float)this.anchr / 200f) % 2 == 1;
            }
            this.UpdateSpritePos(0f, 0f);
            return;
        }
        // If die is already set, the shot is removed with no hit effect and no movement.
        this.DeadShot();
    }

    protected override void EBUnique(ref int _id, ref Game_FieldCtrl _eb_field, ref int _eb_id, ref Enum.EnemyNums _num, ref GameObject _layer, ref float _x,
    ref float _y, ref GameObject[] _parent, ref float[] _settei, ref bool _havekey, ref Sprite[] _Chr)
    {
        this.pffl = 15f;
        // pffd (spawn setting 2) is both the second gravity argument and the multiplier for the
        // relaunch speed in Unique.
        this.pffd = _settei[2];
        this.pfsh = new float[2] { 36f, 54f };
        this.enhittype = Enum.EnemyHits.Enemy;
        this.athittype = Enum.AttackHits.DamageKickOnly;
        // The cast truncates toward zero, so a setting of 2.9 gives power 2.
        this.atpower = (int)_settei[3];
        this.jumpweight = Enum.EnemyJumpWeights.VLight;
        this.bodycolor = Enum.EnemyBodyColors.Black;
        this.bodycolorcnt = 0;
        this.bodyblackcnt = 0;
        this.bodywhitecnt = 0;
        this.hitbevel = true;
        this.cliff = Enum.EnemyCliffs.None;
        this.edge = Enum.EnemyEdges.Screen;
        this.UpdateHit(-3f, 0f, 2f, -3f, 0f, 2f, 0f, 0f, 14f, 14f);
        this.x += 0f;
        this.y += 0f;
        // Slots 1 and 2 hold spawn settings 0 and 1, which Unique reads as the horizontal speed
        // and the relaunch factor.
        this.act = new float[10] { 0f, _settei[0], _settei[1], 0f, 0f, 0f, 0f, 0f, 0f, 0f };
        this.jump = Enum.MyJumps.Jump;
        this.life = 1;
        this.hoko = 1;
        this.sidewall = 0;
        this.Chr = _Chr;
        // Starting at -1 makes the first Unique call advance to frame 0, the same frame this
        // method shows.
        this.antime = new int[1] { -1 };
        this.anchr = 0;
        // anchr is 0 here, so the else branch shows Chr[0]. Because hoko was just set to 1, the
        // extra flipX toggle changes nothing.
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
