/*
 * Runs a stationary large enemy that opens a shutter section of the field when it appears, then
 * loops through waiting and attacking while alive. Unique is called every frame. It aims at the
 * current target, picks an attack from a random roll, fires shots through enpEB.EnemyBorn and
 * updates the sprite, and it hands control to DeadMechBoss once die is set. EBUnique sets up hit
 * data, life and sprite at spawn, and it spawns a jaw part and a fang part that get this object as
 * their first parent entry. State lives in act: act[1] is the current action, act[2] is its frame
 * countdown and act[9] is a flash timer.
 */
using UnityEngine;
using System;

//雷迅兵　頭
public class Game_EnemyCtrl_RaijinhekiBig : Game_EnemyCtrl
{
    //行動前に向き等
    protected override void Unique()
    {
        int i;

        // Angle to the target from the hit center, in units of 1/48 turn (7.5 degrees each). Atan2
        // divided by PI and multiplied by 24 gives -24 to 24, and the next line lifts negative
        // values so ang ends in 0 to 47.
        int ang = Mathf.RoundToInt(Mathf.Atan2(myMC[target].GetPosY() - (this.y + this.obhity), myMC[target].GetPosX() - (this.x + this.obhitx)) / Mathf.PI * 24);
        if (ang < 0) { ang += 48; }
        // Keeps the aim on the side given by hoko. With hoko -1, quarters 3 and 0 (angles 36 to 47
        // and 0 to 11, where cosine is positive) snap to the vertical angles 36 or 12, and hoko 1
        // does the same for quarters 1 and 2. Example: hoko -1 and ang 5 gives quarter 0, so ang
        // becomes 12.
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

        //入場・退場
        if (this.time == 0)
        {
            //フィールド走査
            for (i = 0; i < 3; i++) { flpFB.GetRoot().SetFieldHit(1, i + 3, 15); }
        }
        // At frames 4, 8 and 12 after spawn, a shutter sound plays and SetField calls on the root
        // field change indices 3 to 5 step by step. The field hits for those indices were set at
        // frame 0 above.
        if (this.time == 4) { soundM.sePlay(Enum.SE.Bg_Shutter, Title_ButtonCtrl.sevol * 0.075f); flpFB.GetRoot().SetField(1, 5, 2, false); flpFB.GetRoot().SetField(1, 3, 3, false); }
        if (this.time == 8) { soundM.sePlay(Enum.SE.Bg_Shutter, Title_ButtonCtrl.sevol * 0.075f); flpFB.GetRoot().SetField(1, 5, 1, false); flpFB.GetRoot().SetField(1, 3, 1, false); }
        if (this.time == 12) { soundM.sePlay(Enum.SE.Bg_Shutter, Title_ButtonCtrl.sevol * 0.075f); flpFB.GetRoot().SetField(1, 4, 1, false); }

        if (this.time == 0)
        {
            // Starts in Wait with 32 frames before the first attack roll; act[9] at 0 means no
            // flash.
            this.act[1] = (float)Enum.EnemyRaijinhekiBigActs.Wait;
            this.act[2] = 32f;
            this.act[9] = 0f;
        }

        // Velocity is cleared every frame and rebuilt from cvx and cvy below, so the body moves
        // only by those parts.
        this.vx = 0f;
        this.vy = 0f;

        if (this.die == false)
        {
            //状態
            switch ((Enum.EnemyRaijinhekiBigActs)(int)this.act[1])
            {
                //待機
                case Enum.EnemyRaijinhekiBigActs.Wait:
                case Enum.EnemyRaijinhekiBigActs.WaitNoLaser:
                    this.act[2]--;
                    if (this.act[2] <= 0f)
                    {
                        int rand;
                        // A roll from Wait uses 0 to 9, so the laser gets 4 of 10 outcomes and
                        // each shot pattern gets 3. WaitNoLaser rolls 0 to 5, so only the two shot
                        // patterns can follow, each with half the chance.
                        if (this.act[1] == (float)Enum.EnemyRaijinhekiBigActs.Wait)
                        {
                            rand = UnityEngine.Random.Range(0, 10);
                        }
                        else
                        {
                            rand = UnityEngine.Random.Range(0, 6);
                        }
                        if (rand < 3)
                        {
                            this.UpdateTarget(Enum.EnemyTargetUpdates.XNear);
                            this.act[1] = (float)Enum.EnemyRaijinhekiBigActs.AccelShot;
                            // 128 frames hold eight shots, fired one every 16 frames.
                            this.act[2] = 8f * 16f;
                        }
                        else if (rand < 6)
                        {
                            this.UpdateTarget(Enum.EnemyTargetUpdates.XNear);
                            this.act[1] = (float)Enum.EnemyRaijinhekiBigActs.SpreadShot;
                            this.act[2] = 16f;
                        }
                        else
                        {
                            this.UpdateTarget(Enum.EnemyTargetUpdates.XNear);
                            this.act[1] = (float)Enum.EnemyRaijinhekiBigActs.Laser;
                            // The Laser state lasts 112 frames; in this code it only counts down,
                            // then switches to WaitNoLaser.
                            this.act[2] = 7f * 16f;
                        }
                    }
                    break;

                //加速弾
                case Enum.EnemyRaijinhekiBigActs.AccelShot:
                    this.act[2]--;
                    if (this.act[2] > 0f)
                    {
                        // act[2] runs from 127 down to 1 while firing, so the sound plays at 120,
                        // 104, ..., 8 and each shot follows 4 frames later at 116, 100, ..., 4.
                        // Shots leave 12 pixels along ang from the hit center, with y offset +4.
                        if ((this.act[2] - 0f) % 16f == 08f) { soundM.sePlay(Enum.SE.En_Shot, Title_ButtonCtrl.sevol * 0.075f); }
                        // Shots speed up over the volley: (8 - act[2]/16) grows from 0.75 to
                        // 7.75. On the normal lap that gives speeds of about 2.19 to 3.94, on
                        // later laps about 2.88 to 6.38.
                        if ((this.act[2] - 0f) % 16f == 04f) { enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ee_ShotS, this.layer, this.x + this.obhitx + Mathf.Cos((float)ang / 24f * Mathf.PI) * 12f, this.y + this.obhity + 4f + Mathf.Sin((float)ang / 24 * Mathf.PI) * 12, new GameObject[2], new float[] { (float)ang, (Game_WarpJudge.lap == Enum.Laps.Normal ? ((8f - (this.act[2] - 0f) / 16f) * 0.25f + 2f) : ((8f - (this.act[2] - 0f) / 16f) * 0.5f + 2.5f)), 1f, 80f }, false); }
                    }
                    // After the last frame of the volley the enemy refreshes its target and waits
                    // 45 frames.
                    if (this.act[2] <= 0f)
                    {
                        this.UpdateTarget(Enum.EnemyTargetUpdates.XNear);
                        this.act[1] = (float)Enum.EnemyRaijinhekiBigActs.Wait;
                        this.act[2] = 45f;
                    }
                    break;

                //散弾
                case Enum.EnemyRaijinhekiBigActs.SpreadShot:
                    this.act[2]--;
                    // The sound plays 4 frames before the burst, which fires once when the
                    // 16-frame count reaches 0.
                    if (this.act[2] == 4f) { soundM.sePlay(Enum.SE.En_Shot, Title_ButtonCtrl.sevol * 0.075f); }
                    if (this.act[2] <= 0f)
                    {
                        switch (Game_WarpJudge.lap)
                        {
                            case Enum.Laps.Normal:
                                // Normal lap: three shots at ang-3, ang and ang+3 (22.5 degrees
                                // apart) at speed 3.25. Adding 48 before % 48 keeps each angle in
                                // 0 to 47, so ang 1 with i -1 gives 46.
                                for (i = -1; i < 2; i++) { enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ee_ShotS, this.layer, this.x + this.obhitx + (float)this.hoko * 9f, this.y + this.obhity, new GameObject[2], new float[] { (ang + 48 + i * 3) % 48, 3.25f, 1f, 80f }, false); }
                                break;
                            default:
                                // Other laps: seven shots from ang-6 to ang+6 in steps of 2 (15
                                // degrees) at speed 3.75, fired 9 pixels out on the hoko side.
                                for (i = -3; i < 4; i++) { enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ee_ShotS, this.layer, this.x + this.obhitx + (float)this.hoko * 9f, this.y + this.obhity, new GameObject[2], new float[] { (ang + 48 + i * 2) % 48, 3.75f, 1f, 80f }, false); }
                                break;
                        }
                    }
                    // This check comes after the spawn above, so the burst fires before the state
                    // returns to Wait.
                    if (this.act[2] <= 0f)
                    {
                        this.UpdateTarget(Enum.EnemyTargetUpdates.XNear);
                        this.act[1] = (float)Enum.EnemyRaijinhekiBigActs.Wait;
                        this.act[2] = 45f;
                    }
                    break;

                //レーザー
                case Enum.EnemyRaijinhekiBigActs.Laser:
                    this.act[2]--;
                    if (this.act[2] <= 0f)
                    {
                        this.UpdateTarget(Enum.EnemyTargetUpdates.XNear);
                        // A laser always leads to WaitNoLaser, so two lasers never run back to
                        // back.
                        this.act[1] = (float)Enum.EnemyRaijinhekiBigActs.WaitNoLaser;
                        this.act[2] = 45f;
                    }
                    break;
            }

            this.vx += this.cvx;
            this.vy += this.cvy;

            this.x += this.vx;
            this.y += this.vy;

            if (this.act[9] > 0f)
            {
                this.act[9]--;
                // While act[9] counts down, the frame alternates in runs of four: (act[9]-1) % 8
                // below 4 shows frame 0, otherwise frame 1. With no flash, frame 1 stays.
                if ((this.act[9] - 1f) % 8f < 4) { this.anchr = 0; } else { this.anchr = 1; }
            }
            else
            {
                this.anchr = 1;
            }
            if (this.anchr == -1)
            {
                this.enSR.sprite = this.noneChr;
                this.enSR.flipX = false;
                this.enSR.flipY = false;
            }
            else
            {
                // anchr packs flips into one number. The sprite index is anchr % 100, an odd
                // (anchr/100) flips X and an odd (anchr/200) flips Y, so 1 shows Chr[1] unflipped.
                this.enSR.sprite = this.Chr[this.anchr % 100];
                this.enSR.flipX = (this.anchr / 100 % 2 == 1);
                this.enSR.flipY = (this.anchr / 200 % 2 == 1);
            }
            this.UpdateSpritePos();
        }
        else
        {
            this.DeadMechBoss();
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
        this.athittype = Enum.AttackHits.Guard;
        this.atpower = 4 * 30;
        this.jumpweight = Enum.EnemyJumpWeights.VLight;
        this.bodycolor = Enum.EnemyBodyColors.Yellow;
        this.bodycolorcnt = 2 * 2;
        this.bodyblackcnt = 1 * 2;
        this.bodywhitecnt = 0;
        this.hitbevel = false;
        this.cliff = Enum.EnemyCliffs.None;
        this.edge = Enum.EnemyEdges.Field;
        this.UpdateHit(-1f, 0f, 0f, -1f, 0f, 0f, 0f, 0f, 8f * 3f, 8f * 5f);

        // Shifts the spawn point by -4 in x and +12 in y before the parts are placed relative to
        // it.
        this.x += -2f * 2f;
        this.y += 6f * 2f;

        this.act = new float [10];

        this.jump = Enum.MyJumps.Stand;

        // Base life is 440; on the Extra lap it becomes 660 by integer multiply by 3, then divide
        // by 2.
        this.life = 40 * 11;
        if (Game_WarpJudge.lap == Enum.Laps.Extra) { this.life *= 3; this.life /= 2; }

        this.hoko = -1;
        this.sidewall = 0;

        // Chr needs at least index 1, since frame 1 is shown here.
        this.Chr = _Chr; this.antime = new int[] { -1 }; this.anchr = 1;
        if (this.anchr == -1)
        {
            this.enSR.sprite = this.noneChr;
            this.enSR.flipX = false;
            this.enSR.flipY = false;
        }
        else
        {
            this.enSR.sprite = this.Chr[this.anchr % 100];
            this.enSR.flipX = (this.anchr / 100 % 2 == 1);
            this.enSR.flipY = (this.anchr / 200 % 2 == 1);
        }
        this.UpdateSpritePos();
        this.enSR.color = new Color(1f, 1f, 1f);
        this.enSR.sortingOrder = 349;

        // The jaw is placed at y offset -28 from the hit center and the fang at x -8, y -20. Both
        // receive this.gameObject as parent[0].
        this.enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ee_RaijinhekiJaw, this.layer, this.x + this.obhitx, this.y + this.obhity - 8f * 3.5f, new GameObject[] { this.gameObject, null }, new float[1], false);
        this.enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ee_RaijinhekiFang, this.layer, this.x + this.obhitx - 8f, this.y + this.obhity - 8f * 2.5f, new GameObject[] { this.gameObject, null }, new float[1], false);

        this.UpdatePos();
    }
}
