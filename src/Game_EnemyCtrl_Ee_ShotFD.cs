/*
 * Moves a shot of one of three sizes launched with horizontal speed act[1] and vertical speed
 * act[2] * pffd under AddGravity. Once its vertical speed has fallen below a threshold, its
 * horizontal speed is braked to zero in quarter steps. EBUnique reads spawn setting 3 as the size,
 * which sets the hitbox and a four-frame sprite sequence, and shows the first frame. Unique seeds
 * the speeds when time is 0 and passes the state through SHB.SpHitBG each call. A returned cvx of
 * 100 spawns an Ef_Hit and ends the shot.
 */
using System;
using UnityEngine;

public class Game_EnemyCtrl_Ee_ShotFD : Game_EnemyCtrl
{
    protected override void Unique()
    {
        // Both launch speeds are set once when time is 0, for example act[1] = 2, act[2] = 4 and
        // pffd = 0.5 give cvx = 2 and cvy = 2.
        if (this.time == 0)
        {
            this.cvx = this.act[1];
            this.cvy = this.act[2] * this.pffd;
        }
        // The per-call step starts from zero and takes only the carried speed.
        this.vx = 0f;
        this.vy = 0f;
        if (!(this.die))
        {
            if (this.cvx != 100f)
            {
                // Braking starts once cvy is at or below (1 - act[2]) * pffd. In the example above
                // that is -1.5, reached after cvy has fallen from 2 past zero.
                if (this.cvy <= (-this.act[2] + 1f) * this.pffd)
                {
                    // Each braking call cuts |cvx| by |act[1]| / 4, keeps the sign and stops at 0,
                    // so cvx = 2 goes 1.5, 1, 0.5, 0. Once at 0 it stays 0.
                    this.cvx = Mathf.Sign(this.cvx) * Mathf.Max(Mathf.Abs(this.cvx) - Mathf.Abs(this.act[1]) / 4f, 0f);
                }
                this.AddGravity(this.pffl, this.pffd);
                this.vx += this.cvx;
                this.vy += this.cvy;
                // Every movement field is replaced by the collision results. The cvx it returns
                // drives both the 100 test and the next call's braking.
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
            // Only the collision step can produce 100 here, since braking only shrinks |cvx|. That
            // value spawns an Ef_Hit at the hitbox offset and calls DeadShot.
            if (this.cvx == 100f)
            {
                this.enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ef_Hit, this.layer, this.x + this.obhitx, this.y + this.obhity, new GameObject[2], new float[4] { 0f, 0f, 2f, 0f }, false);
                this.DeadShot();
                return;
            }
            // The counter cycles from 0 to 15, so anchr runs 0 to 3 over the four-entry Chr, each
            // entry held for four calls.
            this.antime[0] = (this.antime[0] + 1) % 16;
            this.anchr =  this.antime[0] / 4;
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
        // A shot already marked die is removed without moving.
        this.DeadShot();
    }

    protected override void EBUnique(ref int _id, ref Game_FieldCtrl _eb_field, ref int _eb_id, ref Enum.EnemyNums _num, ref GameObject _layer, ref float _x,
    ref float _y, ref GameObject[] _parent, ref float[] _settei, ref bool _havekey, ref Sprite[] _Chr)
    {
        this.pffl = 20f;
        // Spawn setting 2 is both the gravity argument and the scale of the launch vertical speed,
        // so it also moves the braking threshold.
        this.pffd = _settei[2];
        this.pfsh = new float[2] { 36f, 54f };
        this.enhittype = Enum.EnemyHits.Enemy;
        this.athittype = Enum.AttackHits.DamageKickOnly;
        // Setting 4, truncated, is the attack power, because setting 3 holds the size.
        this.atpower = (int)_settei[4];
        this.jumpweight = Enum.EnemyJumpWeights.VLight;
        this.bodycolor = Enum.EnemyBodyColors.Black;
        this.bodycolorcnt = 0;
        this.bodyblackcnt = 0;
        this.bodywhitecnt = 0;
        this.hitbevel = false;
        this.cliff = Enum.EnemyCliffs.None;
        this.edge = Enum.EnemyEdges.Screen;
        // Only the three listed sizes call UpdateHit. For any other size value this method sets no
        // hitbox.
        switch ((Enum.EnemyEeShotSSizes)_settei[3])
        {
            case Enum.EnemyEeShotSSizes.XSmall:
                this.UpdateHit(-3f, 0f, 2f, -3f, 0f, 2f, 0f, 0f, 2f, 2f);
                break;
            case Enum.EnemyEeShotSSizes.Small:
                this.UpdateHit(-3f, 0f, 2f, -3f, 0f, 2f, 0f, 0f, 6f, 6f);
                break;
            case Enum.EnemyEeShotSSizes.Medium:
                this.UpdateHit(-3f, 0f, 2f, -3f, 0f, 2f, 0f, 0f, 12f, 12f);
                break;
        }
        this.x += 0f;
        this.y += 0f;
        // act[1] and act[2] hold spawn settings 0 and 1, used for launch and braking.
        this.act = new float[10] { 0f, _settei[0], _settei[1], 0f, 0f, 0f, 0f, 0f, 0f, 0f };
        this.jump = Enum.MyJumps.Jump;
        this.life = 1;
        this.hoko = 1;
        this.sidewall = 0;
        // The frame sequence per size is XSmall 0, 1, 0, 1; Small 2, 3, 4, 3; Medium 5, 6, 7, 6.
        // _Chr must hold at least eight sprites for Medium, and an unmatched size leaves Chr unset
        // here.
        switch ((Enum.EnemyEeShotSSizes)_settei[3])
        {
            case Enum.EnemyEeShotSSizes.XSmall:
                this.Chr = new Sprite[4] { _Chr[0], _Chr[1], _Chr[0], _Chr[1] };
                break;
            case Enum.EnemyEeShotSSizes.Small:
                this.Chr = new Sprite[4] { _Chr[2], _Chr[3], _Chr[4], _Chr[3] };
                break;
            case Enum.EnemyEeShotSSizes.Medium:
                this.Chr = new Sprite[4] { _Chr[5], _Chr[6], _Chr[7], _Chr[6] };
                break;
        }
        // -1 makes the first Unique call land on frame 0.
        this.antime = new int[1] { -1 };
        this.anchr = 0;
        // Shows the chosen size's first sprite, unflipped because anchr is 0 and hoko is 1.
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
