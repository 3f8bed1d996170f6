/*
 * Controls a small stationary enemy that fires single aimed shots on a random timer. An instance
 * flagged at spawn also runs the shutter opening, and a custom death reopens the field once none
 * of its kind are left. Unique runs each frame: it aims from a muzzle point, counts act[2] down,
 * fires, rerolls the delay from the act[3] to act[4] range, then draws the sprite. DeadZako takes
 * over once die is set. EBUnique copies the spawn settings: _settei[0] gives hoko, _settei[1] and
 * _settei[2] the delay range, and _settei[3] the shutter flag kept in act[5].
 */
using System;
using UnityEngine;

//雷迅兵
public class Game_EnemyCtrl_RaijinhekiMini : Game_EnemyCtrl
{
    //行動前に向き等
    protected override void Unique()
    {
        int i;

        // Aims from the muzzle, 8 pixels toward hoko and at y offset -12 from the hit center,
        // which is the same point shots spawn from. The angle is in units of 1/48 turn.
        int ang = Mathf.RoundToInt(Mathf.Atan2(myMC[target].GetPosY() - (this.y + this.obhity - 12f), myMC[target].GetPosX() - (this.x + this.obhitx + hoko * 8f)) / Mathf.PI * 24);
        if (ang < 0) { ang += 48; }
        // Limits aim to the hoko side. With hoko -1, angles 36 to 47 become 36 and 0 to 11 become
        // 12; hoko 1 snaps 12 to 35 the same way onto 12 or 36.
        switch (hoko)
        {
            case -1:
                if ((ang / 12) == 3) { ang = 36; }
                else if ((ang / 12) == 0) { ang = 12; }
                break;
            case 1:
                if ((ang / 12) == 1) { ang = 12; }
                else if ((ang / 12) == 2) { ang = 36; }
                break;
        }

        //開閉時
        if (this.act[5] == 1f)
        {
            // h is the base index of the three field rows: 8 in area Three and 3 elsewhere. It is
            // only recomputed when time is 0, 4, 8 or 12, which are also the only frames that use
            // it.
            int h = 3; if (this.time % 4 == 0 && this.time <= 12) { switch ((Enum.Areas)Game_WarpJudge.area) { case Enum.Areas.One: h = 3; break; case Enum.Areas.Two: h = 3; break; case Enum.Areas.Three: h = 8; break; case Enum.Areas.Four: h = 3; break; case Enum.Areas.Five: h = 3; break; case Enum.Areas.Six: h = 3; break; } }
            //フィールド走査
            if (this.time == 0) { for (i = 0; i < 3; i++) { flpFB.GetRoot().SetFieldHit(1, h + i, 15); } }
            if (this.time == 4) { soundM.sePlay(Enum.SE.Bg_Shutter, Title_ButtonCtrl.sevol * 0.075f); flpFB.GetRoot().SetField(1, h + 2, 2, false); flpFB.GetRoot().SetField(1, h + 0, 3, false); }
            if (this.time == 8) { soundM.sePlay(Enum.SE.Bg_Shutter, Title_ButtonCtrl.sevol * 0.075f); flpFB.GetRoot().SetField(1, h + 2, 1, false); flpFB.GetRoot().SetField(1, h + 0, 1, false); }
            if (this.time == 12) { soundM.sePlay(Enum.SE.Bg_Shutter, Title_ButtonCtrl.sevol * 0.075f); flpFB.GetRoot().SetField(1, h + 1, 1, false); }
        }

        if (this.time == 0)
        {
            // The first delay is a whole number from 32 up to the smaller of 96 and act[4],
            // because the int overload of Random.Range excludes its upper bound.
            this.act[2] = (float)UnityEngine.Random.Range(32, Mathf.Min(16 * 6 + 1, (int)this.act[4] + 1));
        }

        this.vx = 0f;
        this.vy = 0f;

        if (this.die == false)
        {
            //状態
            this.act[2]--;
            // The sound leads the shot by 4 frames on both laps: Normal sounds at 4 and fires at
            // 0, and Extra sounds at 12 and fires at 8.
            if (((Game_WarpJudge.lap == Enum.Laps.Normal) && (this.act[2] == 4f)) || ((Game_WarpJudge.lap == Enum.Laps.Extra) && (this.act[2] == 12f))) { soundM.sePlay(Enum.SE.En_Shot, Title_ButtonCtrl.sevol * 0.075f); }
            // On the Extra lap the shot fires once act[2] reaches 8, cutting 8 frames from each
            // delay. The reset below makes it fire only once per cycle.
            if (this.act[2] <= 0f || ((Game_WarpJudge.lap == Enum.Laps.Extra) && (this.act[2] <= 8f)))
            {
                switch (Game_WarpJudge.lap)
                {
                    case Enum.Laps.Normal:
                        // The shot speed is 3 on the Normal lap and 4.25 on any other lap.
                        enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ee_ShotS, this.layer, this.x + this.obhitx + (float)this.hoko * 8f, this.y + this.obhity - 12f, new GameObject[2], new float[] { ang, 3f, 1f, 80f }, false);
                        break;
                    default:
                        enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ee_ShotS, this.layer, this.x + this.obhitx + (float)this.hoko * 8f, this.y + this.obhity - 12f, new GameObject[2], new float[] { ang, 4.25f, 1f, 80f }, false);
                        break;
                }
                this.UpdateTarget(Enum.EnemyTargetUpdates.ANear);
                // The target is refreshed with ANear before the next aim. The next delay is act[3]
                // to act[4] inclusive, because the +1 offsets Random.Range excluding its maximum.
                this.act[2] = (float)UnityEngine.Random.Range((int)this.act[3], (int)this.act[4] + 1);
            }

            this.vx += this.cvx;
            this.vy += this.cvy;

            this.x += this.vx;
            this.y += this.vy;

            this.anchr = 0;
            if (this.anchr == -1)
            {
                this.enSR.sprite = this.noneChr;
                this.enSR.flipX = false;
                this.enSR.flipY = false;
            }
            else
            {
                this.enSR.sprite = this.Chr[this.anchr % 100];
                // The frame is always 0; the XOR mirrors the sprite whenever hoko is -1.
                this.enSR.flipX = (this.anchr / 100 % 2 == 1) ^ (this.hoko == -1);
                this.enSR.flipY = (this.anchr / 200 % 2 == 1);
            }
            this.UpdateSpritePos();
        }
        else
        {
            this.DeadZako();
        }
    }



    //生成時に初期化
    protected override void EBUnique(ref int _id, ref Game_FieldCtrl _eb_field, ref int _eb_id, ref Enum.EnemyNums _num, ref GameObject _layer, ref float _x, ref float _y, ref GameObject[] _parent, ref float[] _settei, ref bool _havekey, ref Sprite[] _Chr)
    {
        //寝てるとき
        this.pffl = 20f;
        this.pffd = 1f / 4f;
        this.pfsh = new float[] { 16f * 2f + 4f, 16f * 3f + 6f };

        this.enhittype = Enum.EnemyHits.Enemy;
        this.athittype = Enum.AttackHits.Damage;
        this.atpower = 4 * 30;
        this.jumpweight = Enum.EnemyJumpWeights.VLight;
        this.bodycolor = Enum.EnemyBodyColors.Yellow;
        this.bodycolorcnt = 2 * 2;
        this.bodyblackcnt = 1 * 2;
        this.bodywhitecnt = 0;
        this.hitbevel = false;
        this.cliff = Enum.EnemyCliffs.None;
        this.edge = Enum.EnemyEdges.Field;
        this.UpdateHit(-1f, 0f, 0f, -1f, 0f, 0f, _settei[0] * -1f, 0f, 8f * 2f - 2f, 8f * 6f);

        this.act = new float [10];
        // act[3] and act[4] are the minimum and maximum frame delay between shots; act[5] equal to
        // 1 makes this instance run the shutter sequence.
        this.act[3] = _settei[1]; this.act[4] = _settei[2]; this.act[5] = _settei[3];

        this.jump = Enum.MyJumps.Stand;

        this.life = 80;
        // Life is 80, raised to 100 on the boss stage of area Six by integer 5/4.
        if (((Enum.Stages)Game_WarpJudge.stage == Enum.Stages.Boss) && ((Enum.Areas)Game_WarpJudge.area == Enum.Areas.Six)) { this.life *= 5; this.life /= 4; }

        this.hoko = (int)_settei[0];
        this.sidewall = 0;

        this.Chr = _Chr; this.antime = new int[] { -1 }; this.anchr = 0;
        if (this.anchr == -1)
        {
            this.enSR.sprite = this.noneChr;
            this.enSR.flipX = false;
            this.enSR.flipY = false;
        }
        else
        {
            this.enSR.sprite = this.Chr[this.anchr % 100];
            this.enSR.flipX = (this.anchr / 100 % 2 == 1) ^ (this.hoko == -1);
            this.enSR.flipY = (this.anchr / 200 % 2 == 1);
        }
        this.UpdateSpritePos();
        this.enSR.color = new Color(1f, 1f, 1f);

        this.UpdatePos();
    }



    /// <summary>
    /// Replaces the default death. act[2] keeps counting down and the death effects run only on the
    /// frame it equals 2000; on every other frame the body just moves by cvx and cvy.
    /// </summary>
    protected override void DeadZako()
    {
        this.act[2]--;
        // A key carrier lowers the shared key count once, on that same frame.
        if (this.act[2] == 2000f) { if (this.havekey == true) { Game_EnemyBorn.havekeycnt--; } }//鍵持ちの場合の処理
        if (this.act[2] == 2000f)
        {
            int i;

            //残雷兵ゼロ
            if (enpEB.CountRaijinhekiMini() <= 0)
            {
                // When enpEB counts none of these enemies left, h is 8 in area Two and 3
                // elsewhere. Ten one-time chip changes are then queued on the field's last two
                // columns (root width minus 2 and minus 1) over rows h to h+2.
                int h = 3; switch ((Enum.Areas)Game_WarpJudge.area) { case Enum.Areas.One: h = 3; break; case Enum.Areas.Two: h = 8; break; case Enum.Areas.Three: h = 3; break; case Enum.Areas.Four: h = 3; break; case Enum.Areas.Five: h = 3; break; case Enum.Areas.Six: h = 3; break; }
                flpFB.GetRoot().AddOnceChangeChip(new int[] { 4, flpFB.GetRootW() - 2, h + 1, 0 });
                flpFB.GetRoot().AddOnceChangeChip(new int[] { 4, flpFB.GetRootW() - 1, h + 1, 0 });
                flpFB.GetRoot().AddOnceChangeChip(new int[] { 8, flpFB.GetRootW() - 2, h + 2, 2 });
                flpFB.GetRoot().AddOnceChangeChip(new int[] { 8, flpFB.GetRootW() - 1, h + 2, 2 });
                flpFB.GetRoot().AddOnceChangeChip(new int[] { 8, flpFB.GetRootW() - 2, h + 0, 3 });
                flpFB.GetRoot().AddOnceChangeChip(new int[] { 8, flpFB.GetRootW() - 1, h + 0, 3 });
                flpFB.GetRoot().AddOnceChangeChip(new int[] { 12, flpFB.GetRootW() - 2, h + 2, 0 });
                flpFB.GetRoot().AddOnceChangeChip(new int[] { 12, flpFB.GetRootW() - 1, h + 2, 0 });
                flpFB.GetRoot().AddOnceChangeChip(new int[] { 12, flpFB.GetRootW() - 2, h + 0, 0 });
                flpFB.GetRoot().AddOnceChangeChip(new int[] { 12, flpFB.GetRootW() - 1, h + 0, 0 });
            }

            // An item drops only when a killer is recorded and act[1] is below 2.
            if (this.killed != -1 && this.act[1] < 2)
            {
                DropItem(this.killed);
            }

            this.cvx = 0f;
            this.cvy = 0f;

            soundM.sePlay(Enum.SE.En_Lost, Title_ButtonCtrl.sevol * 0.075f);
            // The clash effect's third value is 2 when there is no killer, otherwise act[1] % 2.
            if (this.killed == -1) { enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ef_Clash, this.layer, this.x + this.obhitx, this.y + this.obhity, new GameObject[2], new float[] { 0f, 0f, 2f, -1f, 0f }, false); }
            else { enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ef_Clash, this.layer, this.x + this.obhitx, this.y + this.obhity, new GameObject[2], new float[] { 0f, 0f, 0f + (int)this.act[1] % 2, -1f, 0f }, false); }
            // Debris: bodycolorcnt pieces in the body color, then bodyblackcnt pieces with third
            // value 1 and bodywhitecnt pieces with third value 0. The first value is random from
            // -6 to 6 in steps of 1/8, and the second is 10 to 33.
            for (i = 0; i < this.bodycolorcnt; i++) { enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ef_Debris, this.layer, this.x + this.obhitx, this.y + this.obhity, new GameObject[2], new float[] { UnityEngine.Random.Range(-6 * 8, 6 * 8 + 1) / 8f, UnityEngine.Random.Range(10, 33 + 1), 0f + (int)this.bodycolor, 0f }, false); }
            for (i = 0; i < this.bodyblackcnt; i++) { enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ef_Debris, this.layer, this.x + this.obhitx, this.y + this.obhity, new GameObject[2], new float[] { UnityEngine.Random.Range(-6 * 8, 6 * 8 + 1) / 8f, UnityEngine.Random.Range(10, 33 + 1), 1f, 0f }, false); }
            for (i = 0; i < this.bodywhitecnt; i++) { enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ef_Debris, this.layer, this.x + this.obhitx, this.y + this.obhity, new GameObject[2], new float[] { UnityEngine.Random.Range(-6 * 8, 6 * 8 + 1) / 8f, UnityEngine.Random.Range(10, 33 + 1), 0f, 0f }, false); }
            // DestroyEnemy gets whether a killer was recorded.
            this.DestroyEnemy(this.killed != -1);
        }
        else
        {
            this.vx += this.cvx;
            this.vy += this.cvy;

            this.x += this.vx;
            this.y += this.vy;

            this.UpdatePos();
        }
    }
}
