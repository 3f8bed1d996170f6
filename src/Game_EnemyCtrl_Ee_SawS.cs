/*
 * Moves a saw projectile in a straight line at a fixed heading and speed, with no gravity applied
 * in Unique. The heading is act[1] in units of 1/48 of a turn, and the speed is act[2]. EBUnique
 * copies the spawn settings into act and atpower and shows frame 0. Unique turns the heading into
 * cvx and cvy when time is 0. Each call then passes the state through SHB.SpHitBG, and a returned
 * cvx of 100 spawns an Ef_Hit and removes the shot.
 */
using System;
using UnityEngine;

public class Game_EnemyCtrl_Ee_SawS : Game_EnemyCtrl
{
    protected override void Unique()
    {
        if (this.time == 0)
        {
            // act[1] / 24 * pi makes 24 units a half turn, so each unit is 7.5 degrees. act[1] = 0
            // gives cvx = act[2], cvy = 0; act[1] = 12 gives cvx near 0, cvy = act[2]; act[1] = 24
            // gives cvx = -act[2].
            this.cvx = Mathf.Cos(this.act[1] / 24f * 3.1415927f) * this.act[2];
            this.cvy = Mathf.Sin(this.act[1] / 24f * 3.1415927f) * this.act[2];
        }
        // The step starts from zero each call and takes only the carried speed, so the shot keeps
        // a constant velocity unless the collision step changes cvx or cvy.
        this.vx = 0f;
        this.vy = 0f;
        if (!(this.die))
        {
            if (this.cvx != 100f)
            {
                this.vx += this.cvx;
                this.vy += this.cvy;
                // The collision results become the new state. If they change cvx or cvy, the
                // heading changes for all later calls, because the angle is not applied again
                // after time 0.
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
            // A cvx of exactly 100 from the collision step ends the shot with an Ef_Hit at the
            // hitbox offset and DeadShot.
            if (this.cvx == 100f)
            {
                this.enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ef_Hit, this.layer, this.x + this.obhitx, this.y + this.obhity, new GameObject[2], new float[4] { 0f, 0f, 2f, 0f }, false);
                this.DeadShot();
                return;
            }
            // The counter cycles from 0 to 15. Dividing by 4 picks frames 0 to 3, each held for
            // four calls, and for these values neither flip is set.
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
        // An already dead shot is removed without moving.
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
        // In this class spawn setting 2 is the attack power, truncated to an int, because the
        // heading and speed use settings 0 and 1.
        this.atpower = (int)_settei[2];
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
        // Spawn settings 0 and 1 go into act[1] (heading units) and act[2] (speed).
        this.act = new float[10] { 0f, _settei[0], _settei[1], 0f, 0f, 0f, 0f, 0f, 0f, 0f };
        this.jump = Enum.MyJumps.Jump;
        this.life = 1;
        this.hoko = 1;
        this.sidewall = 0;
        this.Chr = _Chr;
        // -1 makes the first Unique call advance to frame 0.
        this.antime = new int[1] { -1 };
        this.anchr = 0;
        // Shows Chr[0] unflipped, since anchr is 0 and hoko is 1.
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
