/*
 * Moves a shot of one of three sizes that starts level at horizontal speed act[1], falls under
 * AddGravity, and is relaunched with vertical speed act[2] * pffd each time the collision step
 * leaves jump at Vc. EBUnique reads spawn setting 3 as the size, which picks the hitbox and a
 * four-frame sprite sequence, and shows the first frame. Unique seeds the speeds when time is 0
 * and passes the state through SHB.SpHitBG each call. A returned cvx of 100 spawns an Ef_Hit and
 * removes the shot.
 */
using System;
using UnityEngine;

public class Game_EnemyCtrl_Ee_ShotB : Game_EnemyCtrl
{
    protected override void Unique()
    {
        // The shot starts with cvx = act[1] (spawn setting 0) and no vertical speed.
        if (this.time == 0)
        {
            this.cvx = this.act[1];
            this.cvy = 0f;
        }
        // The step is rebuilt from zero each call and equals the carried speed.
        this.vx = 0f;
        this.vy = 0f;
        if (!(this.die))
        {
            if (this.cvx != 100f)
            {
                // A Vc result from the previous collision step sets cvy to act[2] * pffd and jump
                // back to Jump. For example act[2] = 3 and pffd = 0.5 relaunch at cvy = 1.5 every
                // time.
                if (this.jump == Enum.MyJumps.Vc + 0)
                {
                    this.cvy = this.act[2] * this.pffd;
                    this.jump = Enum.MyJumps.Jump;
                }
                this.AddGravity(this.pffl, this.pffd);
                this.vx += this.cvx;
                this.vy += this.cvy;
                // All returned fields are copied back, and the 100 test below reads the new cvx.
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
            // The collision step's end value 100 triggers the hit effect at the hitbox offset and
            // DeadShot, skipping animation.
            if (this.cvx == 100f)
            {
                this.enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ef_Hit, this.layer, this.x + this.obhitx, this.y + this.obhity, new GameObject[2], new float[4] { 0f, 0f, 2f, 0f }, false);
                this.DeadShot();
                return;
            }
            // antime cycles from 0 to 15, so anchr runs 0 to 3, indexing the four-entry Chr built
            // in EBUnique with each entry held for four calls.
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
        // A die flag already set removes the shot immediately.
        this.DeadShot();
    }

    protected override void EBUnique(ref int _id, ref Game_FieldCtrl _eb_field, ref int _eb_id, ref Enum.EnemyNums _num, ref GameObject _layer, ref float _x,
    ref float _y, ref GameObject[] _parent, ref float[] _settei, ref bool _havekey, ref Sprite[] _Chr)
    {
        this.pffl = 15f;
        // pffd (spawn setting 2) is the gravity argument and also scales the relaunch speed.
        this.pffd = _settei[2];
        this.pfsh = new float[2] { 36f, 54f };
        this.enhittype = Enum.EnemyHits.Enemy;
        this.athittype = Enum.AttackHits.DamageKickOnly;
        // The attack power uses spawn setting 4, truncated, because setting 3 holds the size.
        this.atpower = (int)_settei[4];
        this.jumpweight = Enum.EnemyJumpWeights.VLight;
        this.bodycolor = Enum.EnemyBodyColors.Black;
        this.bodycolorcnt = 0;
        this.bodyblackcnt = 0;
        this.bodywhitecnt = 0;
        this.hitbevel = true;
        this.cliff = Enum.EnemyCliffs.None;
        this.edge = Enum.EnemyEdges.Screen;
        // The size value is cast to the size enum. Only XSmall, Small and Medium call UpdateHit.
        // For any other value no case matches, and this method sets no hitbox.
        switch ((Enum.EnemyEeShotSSizes)_settei[3])
        {
            case Enum.EnemyEeShotSSizes.XSmall:
                this.UpdateHit(-3f, 0f, 2f, -3f, 0f, 5f, 0f, 0f, 2f, 2f);
                break;
            case Enum.EnemyEeShotSSizes.Small:
                this.UpdateHit(-3f, 0f, 2f, -3f, 0f, 5f, 0f, 0f, 6f, 6f);
                break;
            case Enum.EnemyEeShotSSizes.Medium:
                this.UpdateHit(-3f, 0f, 2f, -6f, 0f, 5f, 0f, 0f, 12f, 12f);
                break;
        }
        this.x += 0f;
        this.y += 0f;
        // act[1] and act[2] take spawn settings 0 and 1, the horizontal speed and relaunch factor.
        this.act = new float[10] { 0f, _settei[0], _settei[1], 0f, 0f, 0f, 0f, 0f, 0f, 0f };
        this.jump = Enum.MyJumps.Jump;
        this.life = 1;
        this.hoko = 1;
        this.sidewall = 0;
        // Each size builds a four-frame sequence from _Chr: XSmall alternates 0 and 1, Small plays
        // 2, 3, 4, 3, and Medium plays 5, 6, 7, 6. Medium therefore needs at least eight sprites,
        // and a size with no case leaves Chr unset here.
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
        // -1 makes the first Unique call advance to frame 0.
        this.antime = new int[1] { -1 };
        this.anchr = 0;
        // Shows Chr[0], the first sprite of the chosen size, unflipped because anchr is 0 and hoko
        // is 1.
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
