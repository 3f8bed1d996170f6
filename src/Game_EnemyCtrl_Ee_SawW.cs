/*
 * Moves a saw projectile along a base heading act[1] at speed act[2], plus a sideways term. The
 * sideways term lies a quarter turn off that heading, and its size act[3] swings back and forth,
 * so the path weaves. EBUnique loads the spawn settings, including the swing step act[4], and
 * shows frame 0. Unique sets act[3] to 5 * act[4] when time is 0. Every call then updates act[3],
 * rebuilds cvx and cvy from the two terms, and passes the state through SHB.SpHitBG. A returned
 * cvx of 100 spawns an Ef_Hit and ends the shot.
 */
using System;
using UnityEngine;

public class Game_EnemyCtrl_Ee_SawW : Game_EnemyCtrl
{
    protected override void Unique()
    {
        if (this.time == 0)
        {
            // The swing starts at its positive extreme, five steps of act[4].
            this.act[3] = this.act[4] * 5f;
            // The second term uses act[1] - 12, a quarter turn (90 degrees) behind the base
            // heading in the 48-units-per-turn scale, so it is perpendicular to the main motion.
            this.cvx = Mathf.Cos(this.act[1] / 24f * 3.1415927f) * this.act[2] + Mathf.Cos((this.act[1] - 12f) / 24f * 3.1415927f) * this.act[3];
            this.cvy = Mathf.Sin(this.act[1] / 24f * 3.1415927f) * this.act[2] + Mathf.Sin((this.act[1] - 12f) / 24f * 3.1415927f) * this.act[3];
        }
        this.vx = 0f;
        this.vy = 0f;
        if (!(this.die))
        {
            if (this.cvx != 100f)
            {
                // When time is a multiple of 11, act[3] is held. For time 1 to 10 it drops by
                // act[4] each call, from 5 * act[4] to -5 * act[4]. For time 12 to 21 it rises
                // back to 5 * act[4], so one full swing takes 22 time values.
                if (this.time % 11 != 0)
                {
                    if (this.time % 22 < 11)
                    {
                        this.act[3] -= this.act[4];
                    }
                    else
                    {
                        this.act[3] += this.act[4];
                    }
                }
                // The speeds are rebuilt every call from the current act[3]. Any cvx or cvy
                // returned by SpHitBG on the previous call is replaced, though a returned 100 is
                // acted on in the same call. With act[1] = 0 this gives cvx = act[2] and cvy =
                // -act[3].
                this.cvx = Mathf.Cos(this.act[1] / 24f * 3.1415927f) * this.act[2] + Mathf.Cos((this.act[1] - 12f) / 24f * 3.1415927f) * this.act[3];
                this.cvy = Mathf.Sin(this.act[1] / 24f * 3.1415927f) * this.act[2] + Mathf.Sin((this.act[1] - 12f) / 24f * 3.1415927f) * this.act[3];
                this.vx += this.cvx;
                this.vy += this.cvy;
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
            // Exactly 100 in the collision result makes an Ef_Hit at the hitbox offset and calls
            // DeadShot.
            if (this.cvx == 100f)
            {
                this.enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ef_Hit, this.layer, this.x + this.obhitx, this.y + this.obhity, new GameObject[2], new float[4] { 0f, 0f, 2f, 0f }, false);
                this.DeadShot();
                return;
            }
            // The frame counter cycles from 0 to 15 and picks frames 0 to 3, four calls each, with
            // no flips.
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
        // A shot already marked die is removed without moving.
        this.DeadShot();
    }

    protected override void EBUnique(ref int _id, ref Game_FieldCtrl _eb_field, ref int _eb_id, ref Enum.EnemyNums _num, ref GameObject _layer, ref float _x,
    ref float _y, ref GameObject[] _parent, ref float[] _settei, ref bool _havekey, ref Sprite[] _Chr)
    {
        this.pffl = 20f;
        this.pffd = 0.25f;
        this.pfsh = new float[2] { 36f, 54f };
        this.enhittype = Enum.EnemyHits.Enemy;
        this.athittype = Enum.AttackHits.DamageKickOnly;
        // Spawn setting 3 is the attack power, truncated to an int.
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
        // Spawn settings 0, 1 and 2 fill act[1] (heading), act[2] (speed) and act[4] (swing step).
        // act[3] is left at 0 until Unique sets it when time is 0.
        this.act = new float[10] { 0f, _settei[0], _settei[1], 0f, _settei[2], 0f, 0f, 0f, 0f, 0f };
        this.jump = Enum.MyJumps.Jump;
        this.life = 1;
        this.hoko = 1;
        this.sidewall = 0;
        this.Chr = _Chr;
        // -1 makes the first Unique call show frame 0.
        this.antime = new int[1] { -1 };
        this.anchr = 0;
        // With anchr 0 and hoko 1 this shows Chr[0] unflipped.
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
