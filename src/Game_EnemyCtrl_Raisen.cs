/*
 * Moves an enemy in a straight line that slowly turns toward the target, then stops it to fire a
 * pair of small lasers once a player lines up vertically. Unique runs each frame. act[1] holds the
 * state (Wait or Shot), act[2] its countdown, act[3] the heading in units of 1/48 turn, and act[4]
 * to act[5] the random wait range. EBUnique fills act[3] to act[5] from the spawn settings. Motion
 * comes only from cvx and cvy: Wait recomputes them from the heading and Shot sets them to zero.
 */
using UnityEngine;
using System;

//雷扇兵
public class Game_EnemyCtrl_Raisen : Game_EnemyCtrl
{
    //行動前に向き等
    protected override void Unique()
    {
        float spd;
        switch (Game_WarpJudge.lap)
        {
            case Enum.Laps.Normal:
                spd = 1.75f;
                break;
            default:
                spd = 2.25f;
                break;
        }

        if (this.time == 0)
        {
            // A starting heading of -1 means aim straight at the target at spawn; any other value
            // is used as given.
            if (this.act[3] == -1f) { this.act[3] = Mathf.RoundToInt(Mathf.Atan2(myMC[target].GetPosY() - this.y, myMC[target].GetPosX() - this.x) / Mathf.PI * 24f); }
            this.cvx = Mathf.Cos(this.act[3] / 24f * Mathf.PI) * spd;
            this.cvy = Mathf.Sin(this.act[3] / 24f * Mathf.PI) * spd;

            this.act[1] = (float)Enum.EnemyRaisenActs.Wait;
            this.act[2] = 32f;
        }

        this.vx = 0f;
        this.vy = 0f;

        if (this.die == false)
        {
            //状態
            switch ((Enum.EnemyRaisenActs)(int)this.act[1])
            {
                //待機
                case Enum.EnemyRaisenActs.Wait:
                    this.act[2]--;
                    // Every 4 frames the heading steps one unit (7.5 degrees) toward the target's
                    // direction. Example: deg 10 and heading 5 give (10-5+96) % 48 = 5, which is
                    // below 24, so the heading turns to 6.
                    if (this.time % 4 == 0)
                    {
                        int deg = Mathf.RoundToInt(Mathf.Atan2(myMC[target].GetPosY() - this.y, myMC[target].GetPosX() - this.x) / Mathf.PI * 24f);
                        if (deg < 0) { deg += 24 * 2; }
                        // The +96 keeps the left operand of % positive, since the heading may lie
                        // anywhere from -48 to 47.
                        if ((deg - (int)this.act[3] + 24 * 4) % (24 * 2) != 0)
                        {
                            if ((deg - (int)this.act[3] + 24 * 4) % (24 * 2) < 24) { this.act[3] += 1f; }
                            else { this.act[3] -= 1f; }
                            // Both loops run at least once, so the pair leaves the heading in -48
                            // to 47. For example, 47 goes to 95 and back to 47, while -1 goes to
                            // 47 and back to -1, which is the same direction as 47.
                            do { this.act[3] += (24f * 2f); } while (this.act[3] < 0f);
                            do { this.act[3] -= (24f * 2f); } while (this.act[3] >= (24f * 2f));
                        }
                        this.cvx = Mathf.Cos(this.act[3] / 24f * Mathf.PI) * spd;
                        this.cvy = Mathf.Sin(this.act[3] / 24f * Mathf.PI) * spd;
                    }
                    // Once the wait ends (8 frames sooner on Extra), the enemy keeps moving and
                    // checks every frame until either of the two players is within 16 pixels
                    // vertically.
                    if (this.act[2] <= 0f || (Game_WarpJudge.lap == Enum.Laps.Extra && this.act[2] <= 8f))
                    {
                        if (Mathf.Abs(myMC[target].GetPosY() - this.y) < 16f || Mathf.Abs(myMC[(target + 1) % 2].GetPosY() - this.y) < 16f)
                        {
                            soundM.sePlay(Enum.SE.En_BlockCatch, Title_ButtonCtrl.sevol * 0.075f);
                            this.UpdateTarget(Enum.EnemyTargetUpdates.YNear);
                            // Faces the chosen target and stops; the Shot state then lasts 80
                            // frames.
                            this.hoko = (int)Mathf.Sign(myMC[this.target].GetPosX() - this.x);
                            this.cvx = 0f; this.cvy = 0f;
                            this.act[1] = (float)Enum.EnemyRaisenActs.Shot; this.act[2] = 80f;
                        }
                    }
                    break;

                //射撃
                case Enum.EnemyRaisenActs.Shot:
                    this.act[2]--;
                    // A sound plays 4 frames before each laser pair: at 44 and 40 on every lap,
                    // plus at 56 and 52 on Extra, so Extra fires two pairs.
                    if ((Game_WarpJudge.lap == Enum.Laps.Extra && this.act[2] == 56f) || this.act[2] == 44f) { soundM.sePlay(Enum.SE.En_Laser_Low, Title_ButtonCtrl.sevol * 0.075f); }
                    if ((Game_WarpJudge.lap == Enum.Laps.Extra && this.act[2] == 52f) || this.act[2] == 40f)
                    {
                        // The pair spawns at y offsets -11 and +11 from the hit center, 5 pixels
                        // toward hoko. The angle value is 0 for hoko 1 and 24 (half a turn) for
                        // hoko -1.
                        enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ee_LaserS, this.layer, this.x + this.obhitx + (float)this.hoko * 5f, this.y + this.obhity - 11f, new GameObject[2], new float[] { (float)this.hoko * (-12f) + 12f, 80f }, false);
                        enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ee_LaserS, this.layer, this.x + this.obhitx + (float)this.hoko * 5f, this.y + this.obhity + 11f, new GameObject[2], new float[] { (float)this.hoko * (-12f) + 12f, 80f }, false);
                    }
                    // On Extra the countdown jumps from 36 to 28, shortening the stop by 8 frames.
                    if (Game_WarpJudge.lap == Enum.Laps.Extra && this.act[2] == 36f) { this.act[2] -= 1f * 8f; }
                    if (this.act[2] <= 0f)
                    {
                        // Ends the Shot state by re-aiming straight at the target rather than
                        // turning step by step, then waits act[4] to act[5] frames inclusive.
                        this.act[3] = Mathf.RoundToInt(Mathf.Atan2(myMC[target].GetPosY() - this.y, myMC[target].GetPosX() - this.x) / Mathf.PI * 24f);
                        this.cvx = Mathf.Cos(this.act[3] / 24f * Mathf.PI) * spd;
                        this.cvy = Mathf.Sin(this.act[3] / 24f * Mathf.PI) * spd;

                        this.act[1] = (float)Enum.EnemyRaisenActs.Wait;
                        this.act[2] = (float)UnityEngine.Random.Range((int)this.act[4], (int)this.act[5] + 1);
                    }
                    break;
            }

            this.vx += this.cvx;
            this.vy += this.cvy;

            this.x += this.vx;
            this.y += this.vy;

            switch ((Enum.EnemyRaisenActs)(int)this.act[1])
            {
                //待機
                case Enum.EnemyRaisenActs.Wait:
                    // antime starts at -1, so the first Wait frame is step 0 of a 16-frame cycle.
                    this.antime[0] = (this.antime[0] + 1) % 16;
                    // The cycle shows sprite 0 for steps 0 to 3 and sprite 1 for 4 to 7. Steps 8
                    // to 11 give anchr 202 (sprite 2 flipped in Y) and steps 12 to 15 give 201
                    // (sprite 1 flipped in Y).
                    if (this.antime[0] < 8) { this.anchr = this.antime[0] / 4; } else { this.anchr = (15 - this.antime[0]) / 4 + 201; }
                    break;

                //射撃
                case Enum.EnemyRaisenActs.Shot:
                    // act[2] starts at 80 and is already decremented here, so sprite 3 shows for
                    // the first 3 frames (79 to 77) and the last 4, with sprite 4 in between.
                    if (this.act[2] > 4f * 19f) { this.anchr = 3; }
                    else if (this.act[2] > 4f) { this.anchr = 4; }
                    else { this.anchr = 3; }
                    break;
            }

            if (this.anchr == -1)
            {
                this.enSR.sprite = this.noneChr;
                this.enSR.flipX = false;
                this.enSR.flipY = false;
            }
            else
            {
                this.enSR.sprite = this.Chr[this.anchr % 100];
                // Mirrored in X when hoko is -1.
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
        this.jumpweight = Enum.EnemyJumpWeights.Light;
        this.bodycolor = Enum.EnemyBodyColors.Yellow;
        this.bodycolorcnt = 2;
        this.bodyblackcnt = 1;
        this.bodywhitecnt = 2;
        this.hitbevel = false;
        this.cliff = Enum.EnemyCliffs.None;
        this.edge = Enum.EnemyEdges.Screen;
        this.UpdateHit(-8f, 0f, 7f, -8f, 0f, 7f, 0f, 0f, 16f, 16f);

        this.x += 0f;
        this.y += 0f;

        this.act = new float [10];
        // _settei[0] is the starting heading (-1 to aim at the target), and _settei[1] and
        // _settei[2] are the minimum and maximum wait.
        this.act[3] = _settei[0]; this.act[4] = _settei[1]; this.act[5] = _settei[2];

        this.jump = Enum.MyJumps.Jump;

        this.life = 20;

        this.hoko = 1;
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
}
