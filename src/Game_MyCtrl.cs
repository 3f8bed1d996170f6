/*
 * Runs one player character of a two-player game once per frame. Update branches first on the
 * global game flag and then on the character's own state: dying, entry pose, stage clear, comeback
 * flight after a miss, or normal play. Normal play calls Normal for input, attacks, running,
 * sitting and gravity, then hands position and velocities to the Game_SpHitBG instance for terrain
 * collision and reads its ret_ fields back. Motion is split into per-frame displacement (vx, vy,
 * rebuilt from zero every play frame) and carried momentum (cvx, cvy). Attacks advance through
 * frame thresholds in pfas, pfac and pfae, and a sprite code anchr with flip digits picks the
 * drawn frame. ResetStatus caches components, finds the partner instance from id, loads sprites
 * and sets performance values, so it has to run before Update reaches a branch that draws. Data
 * shared with other code sits in Game_WarpJudge statics and Game_GetButton.btn.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

//自機の制御
public class Game_MyCtrl : MonoBehaviour
{
    //変数
    protected int id;                               //ID
    /// <summary>
    /// Frames of unpaused play. ResetStatus sets it to 0, and Update adds one at the end of each
    /// unpaused play frame whose doorout is zero or less.
    /// </summary>
    protected int time;                             //時間

    /// <summary>
    /// Current attack; None means idle. Other values index the pfas, pfac and pfae tables as
    /// (int)atnum - 1, so each attack value has to line up with one of the 11 timing slots that
    /// SetChara fills.
    /// </summary>
    protected Enum.MyAttackNums atnum;              //攻撃
    /// <summary>
    /// Direction variant of the attack. It selects the hit spawn offset and is passed to the hit
    /// object for Jab and Straight. It also adds a fixed amount to anchr for the Jab and Straight
    /// sprites.
    /// </summary>
    protected Enum.MyAttackHokos athoko;
    /// <summary>
    /// Frames since the current attack began, compared against pfas (hit spawn), pfac (end of the
    /// active part) and pfae (attack end). Step, Drill and Drop can move it straight to pfac.
    /// </summary>
    protected int attime;
    /// <summary>
    /// While true, Normal skips its whole horizontal movement block, so cvx keeps whatever value
    /// the attack code assigns each frame.
    /// </summary>
    protected bool atwalklock;
    /// <summary>
    /// While true, Normal skips both the jump start and the early-release jump cut. Attacks that
    /// leave the ground set it at attime 1.
    /// </summary>
    protected bool atdualfalllock;
    /// <summary>
    /// Frames that input C has been held during WaveCharge. The thresholds are 20 (enough to fire),
    /// 60 and 100 (higher sound, effect and Wave levels). Normal zeroes it whenever the attack is
    /// neither WaveCharge nor Wave, or while damage is positive.
    /// </summary>
    protected int atcharge;
    /// <summary>
    /// Cooldown for strong attacks. Ending one adds 60, or 90 for Drill and Drop. Update lowers it
    /// by one each normal frame, and a new strong attack needs it at 0 or below.
    /// </summary>
    protected int atheat;
    /// <summary>
    /// Cycles 0 to 14 with each new attack and is sent as id * 16 + atid. Player 0 therefore uses 0
    /// to 14 and player 1 uses 16 to 30, so the two ranges never meet.
    /// </summary>
    protected int atid;

    /// <summary>
    /// Stand or Jump. Normal sets Jump, and Game_SpHitBG returns a possibly updated value at the
    /// end of every normal frame.
    /// </summary>
    protected Enum.MyJumps jump;                    //ジャンプ
    /// <summary>
    /// Jump grace counter. Update holds it at 6 while standing and counts it down in the air, and
    /// Normal accepts a jump while it is above 0. Starting a jump zeroes it, so it only helps after
    /// leaving the ground without jumping.
    /// </summary>
    protected int jump_hojoc;

    /// <summary>
    /// -1 or 1 while running left or right, 0 otherwise. A nonzero value selects index 1 of the
    /// movement and gravity tables.
    /// </summary>
    protected int run;                              //走り
    /// <summary>
    /// Run direction carried into a jump, cleared at the end of Normal once grounded. It keeps dash
    /// acceleration and the dash jump-cut in the air, and lets a held direction resume the run on
    /// the landing frame.
    /// </summary>
    protected int runjump;
    /// <summary>
    /// Run direction carried into an attack, cleared at the end of Normal once the attack is over.
    /// Like runjump, it keeps dash movement values and lets a held direction resume the run.
    /// </summary>
    protected int runat;

    protected bool sit;                             //しゃがみ

    /// <summary>
    /// Stun frames. While positive, Update counts it down and draws the hurt frames, mutekid and
    /// mutekip pause, strong attacks are blocked and atcharge is reset.
    /// </summary>
    protected int damage;                           //被ダメージ

    /// <summary>
    /// Counted down on every normal frame. Every later-phase attack raises it to at least 18 each
    /// frame, and starting a strong attack raises it to at least 2.
    /// </summary>
    protected int mutekida;
    /// <summary>
    /// Set to 120 by a comeback revival. It counts down only while damage is zero or less, and its
    /// value drives the grey blinking of the sprite.
    /// </summary>
    protected int mutekid;
    /// <summary>
    /// Set to 120 together with mutekid and counted down alongside it, also only while damage is
    /// zero or less.
    /// </summary>
    protected int mutekip;

    protected Enum.MyDies die;                      //死亡
    /// <summary>
    /// Entry pose frames. ResetStatus sets 8 when asked. While it is positive, Update only applies
    /// field displacement and draws Chr[0], and time does not advance.
    /// </summary>
    protected int doorout;

    protected Enum.MyClears clear;                  //クリア

    /// <summary>
    /// Comeback flight frames. ResetStatus sets 300 on a revival. A button press while the player
    /// is clear of terrain cuts it to 1, so the countdown at the top of the next frame ends it.
    /// </summary>
    protected int comeback;                         //カムバック

    /// <summary>
    /// Set during a comeback revival. While true, Normal uses a fixed fall of 0.25 per frame and
    /// skips the jump cut. Standing on an enemy clears it.
    /// </summary>
    protected bool join;                            //合体

    /// <summary>
    /// Ice frames remaining. While positive, acceleration and braking are scaled down. It is
    /// counted down each normal frame and cleared when standing on an enemy.
    /// </summary>
    protected int ice;                              //氷運動

    /// <summary>
    /// Conveyor displacement returned by the last collision pass. Update adds it to vx once, zeroes
    /// it, and Game_SpHitBG supplies a new value.
    /// </summary>
    protected int conv;                             //コンベア運動

    /// <summary>
    /// Facing: 1 right, -1 left. It multiplies attack offsets and speeds and is XORed into flipX.
    /// </summary>
    protected int hoko;                             //向き

    /// <summary>
    /// Position in game units. UpdatePos maps it onto the transform, and -1200 marks a player that
    /// has been parked off screen.
    /// </summary>
    protected float x;                              //位置
    protected float y;

    /// <summary>
    /// Displacement for this frame only. Update zeroes it each play frame and then adds field,
    /// conveyor or enemy motion and cvx or cvy.
    /// </summary>
    protected float vx;                             //運動
    protected float vy;
    /// <summary>
    /// Carried momentum. During the death and clear sequences cvx is reused as a start flag
    /// (nonzero means started) and cvy as a frame counter.
    /// </summary>
    protected float cvx;
    protected float cvy;

    /// <summary>
    /// Object the player stands on or was spawned on, tagged Field or Enemy. Game_SpHitBG returns
    /// it, and it is passed as the parent of spawned effects.
    /// </summary>
    protected GameObject layer;                     //レイヤー

    /// <summary>
    /// Sprite code. anchr % 100 indexes Chr, an odd hundreds digit sets flipX, an odd anchr / 200
    /// sets flipY, and flipX is then XORed with facing left. A value of -1 hides the sprite.
    /// </summary>
    protected int anchr;                            //描画

    /// <summary>
    /// Input buffers. Slot n is refilled to 6 whenever btn[id, 1, n] is true and counted down
    /// otherwise. Normal reads slot 4 for jumps, 5 for weak attacks and 6 for strong attacks.
    /// </summary>
    protected int[] btn_hojoc = new int[8];         //ボタン本人補助

    /// <summary>
    /// Two groups of three counters, group 0 for btn index 2 (left) and group 1 for index 3
    /// (right). Slot 0 of a group is a 9-frame window opened by btn[id, 2, n]. Slot 1 (6 frames)
    /// and slot 2 (12 frames) are armed when btn[id, 1, n] arrives inside that window. Slots 1 and
    /// 4 start runs; slots 2 and 5 turn attacks into Hook or Drill.
    /// </summary>
    protected int[] btn_hojoc_dash = new int[6];    //ボタン本人用走り補助

    /// <summary>
    /// Animation counters: 0 idle eye timer, 1 turn progress from 0 (left) to 7 (right), 2 walk
    /// cycle 0 to 15, 3 run cycle 0 to 23, 4 jump pose timer, 5 fall cycle 0 to 7, 6 squat timer, 7
    /// sit progress 0 to 5. A value of -1 marks slots 4 and 5 idle and makes slot 1 snap to the
    /// current facing.
    /// </summary>
    protected int[] antime = new int[8];            //アニメ時間

    /// <summary>
    /// Selects the terrain probe and object box layout that UpdateHit applies.
    /// </summary>
    protected Enum.MyHitPacks hitpack;              //地形との当たり判定

    /// <summary>
    /// Nine terrain probe x offsets from x: 0 and 1 on the bottom edge, 2 and 3 on the top edge, 4
    /// and 5 on the left edge, 6 and 7 on the right edge, 8 at the centre. UpdateHit fills them.
    /// </summary>
    protected float[] bghitx = new float[9];        //区域判定
    /// <summary>
    /// Matching y offsets for the nine probes. Index 0 is the bottom edge used by the comeback
    /// clamp and GetLiftHeight, and index 2 is the top edge.
    /// </summary>
    protected float[] bghity = new float[9];        //区域判定

    /// <summary>
    /// Object box in collider terms. Update reloads these four values from the BoxCollider2D each
    /// play frame, and UpdateHit writes them back to it.
    /// </summary>
    protected float obhitx;                         //オブジェクト相手判定
    protected float obhity;                         //オブジェクト相手判定
    protected float obhitw;                         //オブジェクト相手判定
    protected float obhith;                         //オブジェクト相手判定

    //定数
    protected float[] pfws = new float[2];          //歩行速度(ワープ先の値を一時コピーする)
    /// <summary>
    /// Horizontal acceleration per frame: index 0 walking, index 1 any dash state. The top speeds
    /// in pfws above use the same indices.
    /// </summary>
    protected float[] pfwd = new float[2];          //歩行加速度
    /// <summary>
    /// Jump strength. A jump sets cvy = pfjh * pffd, and gravity removes pffd per frame, so the
    /// rise lasts about pfjh frames (26 with defaults).
    /// </summary>
    protected float[] pfjh = new float[2];          //ジャンプ高度
    /// <summary>
    /// Fall limit in gravity steps: cvy is capped at -pffl * pffd, which is -5 with defaults.
    /// </summary>
    protected float[] pffl = new float[2];          //落下限界
    /// <summary>
    /// Gravity subtracted from cvy each frame in ordinary flight: 0.25 in both slots by default.
    /// </summary>
    protected float[] pffd = new float[2];          //落下速度加速度

    /// <summary>
    /// Frame at which each attack spawns its hit object or starts its active part, indexed by
    /// (int)atnum - 1.
    /// </summary>
    protected int[] pfas = new int[11];             //攻撃開始
    /// <summary>
    /// Frame at which the active part ends. Sprite phases and movement speeds switch here.
    /// </summary>
    protected int[] pfac = new int[11];             //攻撃急所
    /// <summary>
    /// Frame at which the attack ends and the idle state is restored.
    /// </summary>
    protected int[] pfae = new int[11];             //攻撃終了

    /// <summary>
    /// Set to 36 by SetChara and read or written through SePerfSpringHeight and
    /// GetPerfSpringHeight.
    /// </summary>
    protected float[] pfsh = new float[2];          //バネ高度

    /// <summary>
    /// The active character's 92 sprites, filled by SetChara from the b_Chr entry chosen by
    /// Game_WarpJudge.plchara[id].
    /// </summary>
    protected UnityEngine.Sprite[] Chr = new UnityEngine.Sprite[92];    //キャラクター配列の初期化
    /// <summary>
    /// Sprite assigned whenever the character should not show: during late death frames, in the
    /// hidden miss position and when anchr is -1.
    /// </summary>
    protected UnityEngine.Sprite noneChr;                               //キャラ無し
    /// <summary>
    /// Static cache shared by every instance and kept for the life of the program. It holds one
    /// 92-sprite array per character set, filled by SetChara until it has two entries.
    /// </summary>
    public static System.Collections.Generic.List<UnityEngine.Sprite[]> b_Chr // キャラクター画像を全キャラ分保持しておく
        = new System.Collections.Generic.List<UnityEngine.Sprite[]>(2);

    //継承
    protected Game_SpHitBG SHB;                     //SHB
    /// <summary>
    /// These references are filled once, by the first ResetStatus call; a null mySR is the sign
    /// that they are still unset.
    /// </summary>
    protected SpriteRenderer mySR;                  //描画
    protected BoxCollider2D myBC;                   //オブジェクト判定
    protected Game_FieldBorn flpFB;                 //フィールド出現（参照）
    /// <summary>
    /// The other player's controller. Update queries its death and clear state to decide between a
    /// miss and waiting.
    /// </summary>
    protected Game_MyCtrl ptMC;                     //相棒自機制御（参照）
    protected Game_EnemyBorn enpEB;                 //自機接触エフェクト（参照）
    protected Game_WarpJudge bgWJ;                  //WJ（参照）
    protected SoundManager soundM;                  //Sound（参照）



    //変数変更系
    //メソッド
    //更新処理
    protected void Update()
    {

        //ゲーム前
        if (Game_WarpJudge.gameflag == Enum.GameFlags.Load)
        {
            //無効
            if (!GetEnabled(false))
            {
                //座標
                this.transform.position
                    = new Vector3(12.0f, 0.0f, 0.0f);

                // While loading, an inactive player's transform is parked at (12, 0, 0) and its
                // game coordinates are set to -1200. The miss handling later tests that value to
                // tell a player that was never placed.
                x = -1200.0f;
                y = -1200.0f;

                return;
            }

            //キャラ初期化
            UpdateSpritePos(0.0f, 0.0f);
            // While loading, an enabled player draws its standing frame with facing applied and
            // its transform is synced, but no physics runs yet.
            mySR.sprite = Chr[0];
            mySR.flipX = hoko == -1;
            mySR.flipY = false;
            mySR.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);

            //座標更新
            UpdatePos();



            //ゲーム中
        }
        else if (Game_WarpJudge.gameflag == Enum.GameFlags.Play)
        {

            //無効
            if (!GetEnabled(false))
            {

                //相棒描画無効
                this.transform.position
                    = new Vector3(12.0f, 0.0f, 0.0f);





                //キャラ有効
                if (Game_WarpJudge.missflag)
                {
                    //初期位置
                    if (x != -1200.0f)
                    {
                        //キャラ更新
                        mySR.sprite = noneChr;

                        //座標設定
                        x = Game_FieldScrl.scrollx + 200.0f;
                        // With x above, this keeps a hidden inactive player at screen point (200,
                        // 120) relative to the scroll, the same point a revived player reappears
                        // at. A player still at -1200 is left there.
                        y = Game_FieldScrl.scrolly + 120.0f;
                    }

                    //キャラ無効
                } else
                {
                    //座標設定
                    x = -1200.0f;
                    // Without missflag, an inactive player is parked at -1200. This also makes the
                    // missflag branch above leave it alone later.
                    y = -1200.0f;
                }

                // Inactive players skip input, physics and animation entirely.
                return;
            }

            //オブジェクト判定設定
            obhitx = myBC.offset.x;
            // Reload the object box from the collider so the effect spawn points and the collision
            // call below use its current values.
            obhity = myBC.offset.y;
            obhitw = myBC.size.x;
            obhith = myBC.size.y;

            //移動量設定
            vx = 0.0f;
            // Displacement is rebuilt each frame. Anything that moves the player this frame adds
            // to vx and vy after this, and the carried motion lives in cvx and cvy.
            vy = 0.0f;

            //判定
            if (!Game_WarpJudge.pauseflag && !Game_WarpJudge.talkflag)
            {

                //下にオブジェクト有り
                if (jump != Enum.MyJumps.Jump
                    && layer != null && layer.tag == "Field")
                {

                    //下フィールド状況把握
                    float fieldx = layer.GetComponent<Game_FieldCtrl>().GetVecX();
                    // Ride a moving field: its displacement is added straight to the position
                    // while the player is not airborne. A displacement of 128 or more on either
                    // axis is not followed. Instead the player switches to Jump, which also keeps
                    // this branch from running on later frames.
                    float fieldy = layer.GetComponent<Game_FieldCtrl>().GetVecY();

                    //範囲判定
                    if (Mathf.Abs(fieldx) < 128.0f
                        && Mathf.Abs(fieldy) < 128.0f)
                    {

                        //フィールドと同様の移動量を加算
                        x += fieldx;
                        y += fieldy;


                        //ジャンプ状態へ変更
                    } else
                    {

                        //ジャンプ（ループ防止）
                        //ジャンプ状態へ変更
                        jump = Enum.MyJumps.Jump;
                    }
                }



                //出現時間を減らす
                if (doorout > 0)
                {
                    // Both timers count down before the state branches are chosen, so a value of 1
                    // set during one frame reaches 0 at the start of the next.
                    doorout--;
                }

                //カムバック時間を減らす
                if (comeback > 0)
                {
                    comeback--;
                }



                //死亡
                if (die != Enum.MyDies.Live)
                {

                    //死亡開始
                    if (cvx == 0.0f)
                    {

                        // Death start. Any nonzero cvx marks this step as done, and cvy becomes
                        // the death frame counter. Defeat starts at -1 and so shows the hit
                        // frames. Fall and ScrollOut start at 33 and reach 34 on the first
                        // increment, going straight to the lost sound and the blank sprite.
                        cvx = 0.0078125f;

                        //死亡モード別設定
                        switch (die)
                        {
                            case Enum.MyDies.Defeat: //撃破
                                cvy = -1.0f;
                                mySR.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                                break;

                            case Enum.MyDies.Fall: //落下
                                cvy = 33.0f;
                                mySR.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                                break;

                            case Enum.MyDies.ScrollOut: //画面外
                                cvy = 33.0f;
                                // ScrollOut draws with alpha 0 for the whole sequence. The revival
                                // below sets alpha back to 1.
                                mySR.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
                                break;
                        }
                        mySR.flipY = false;

                        //相棒も続行できない場合はミス
                        if (!Game_WarpJudge.pllive[(id + 1) % 2]
                            || ptMC.GetDie() != Enum.MyDies.Live && Game_WarpJudge.plzanki[(id + 1) % 2] <= 1)
                        {
                            // A game miss is declared only when this player is on its last stock
                            // and the partner cannot continue, meaning it is out of play or is
                            // dying with one stock or fewer. && binds tighter than ||, so the
                            // partner's stock is checked only while it is dying.
                            if (Game_WarpJudge.plzanki[id] <= 1)
                            {
                                soundM.bgmStop(0);
                                soundM.bgmStop(1);
                                Game_WarpJudge.missflag = true;
                                Game_WarpJudge.misscnt = 180;
                            }
                        }
                    }

                    //死亡時間
                    cvy++;

                    //画像設定
                    if (cvy < 2.0f)
                    {
                        // Sprite schedule by cvy: 0 to 1 Chr[22], 2 to 3 Chr[23], 4 to 33 Chr[24]
                        // and Chr[25] alternating every two frames, then blank from 34. For cvy 9:
                        // (9 - 4) / 2 = 2 and 2 % 2 = 0, so Chr[24].
                        mySR.sprite = Chr[22];
                    }
                    else if (cvy < 4.0f)
                    {
                        mySR.sprite = Chr[23];
                    }
                    else if (cvy < 34.0f)
                    {
                        mySR.sprite = Chr[((int)cvy - 4) / 2 % 2 + 24];
                    }
                    else
                    {
                        mySR.sprite = noneChr;
                    }

                    //移動
                    x += vx;
                    // vx and vy were zeroed at the top of the frame, and only a carrying field can
                    // have added to them, so a dying player drifts with its field but has no
                    // motion of its own.
                    y += vy;

                    //座標更新
                    UpdatePos();

                    //効果音
                    if (cvy == 34.0f)
                    {
                        // cvy only moves in whole steps, so this exact test matches once: on the
                        // 35th death frame for Defeat, or on the first frame for Fall and
                        // ScrollOut.
                        soundM.sePlay(Enum.SE.Pl_Lost, 0.075f * Title_ButtonCtrl.sevol);
                    }

                    //撃破エフェクト
                    if (die == Enum.MyDies.Defeat && cvy == 34.0f)
                    {
                        // Five clash effects, one at the hitbox centre and four on the diagonals
                        // 16 units away, all parented under the field root. They are spawned only
                        // for Defeat.
                        enpEB.EnemyBorn(-1, null, -1,
                            Enum.EnemyNums.Ef_Clash,
                            flpFB.GetRoot().gameObject,
                            x + obhitx, y + obhity,
                            new GameObject[] { null, null },
                            new float[] { 0.0f, 0.0f, 2.0f, -1.0f, 0.0f },
                            false);
                        enpEB.EnemyBorn(-1, null, -1,
                            Enum.EnemyNums.Ef_Clash,
                            flpFB.GetRoot().gameObject,
                            x + obhitx - 16.0f, y + obhity + 16.0f,
                            new GameObject[] { null, null },
                            new float[] { 0.0f, 0.0f, 2.0f, -1.0f, 0.0f },
                            false);
                        enpEB.EnemyBorn(-1, null, -1,
                            Enum.EnemyNums.Ef_Clash,
                            flpFB.GetRoot().gameObject,
                            x + obhitx + 16.0f, y + obhity + 16.0f,
                            new GameObject[] { null, null },
                            new float[] { 0.0f, 0.0f, 2.0f, -1.0f, 0.0f },
                            false);
                        enpEB.EnemyBorn(-1, null, -1,
                            Enum.EnemyNums.Ef_Clash,
                            flpFB.GetRoot().gameObject,
                            x + obhitx - 16.0f, y + obhity - 16.0f,
                            new GameObject[] { null, null },
                            new float[] { 0.0f, 0.0f, 2.0f, -1.0f, 0.0f },
                            false);
                        enpEB.EnemyBorn(-1, null, -1,
                            Enum.EnemyNums.Ef_Clash,
                            flpFB.GetRoot().gameObject,
                            x + obhitx + 16.0f, y + obhity - 16.0f,
                            new GameObject[] { null, null },
                            new float[] { 0.0f, 0.0f, 2.0f, -1.0f, 0.0f },
                            false);

                        // Twelve sparks at random offsets within 16 units, parented to the current
                        // layer. The first parameter is a random integer from -48 to 48 divided by
                        // 8, so -6 to 6 in eighths. The second is 10 to 33, because the integer
                        // Random.Range excludes its upper bound.
                        for (int cnt = 0; cnt < 12; cnt++)
                        {
                            enpEB.EnemyBorn(-1, null, -1,
                                Enum.EnemyNums.Ef_ShineF,
                                layer,
                                x + UnityEngine.Random.Range(-16.0f, 16.0f), y + UnityEngine.Random.Range(-16.0f, 16.0f),
                                new GameObject[] { null, null },
                                new float[]
                                {
                                    UnityEngine.Random.Range(-48, 49) / 8.0f,
                                    UnityEngine.Random.Range(10, 34),
                                    2.0f,
                                    0.0f,
                                    128.0f,
                                    0.0f
                                },
                                false);
                        }
                    }

                    //復活
                    if (cvy >= 50.0f)
                    {
                        // Revival comes 16 frames after the lost sound. For Defeat that is cvy 50,
                        // 51 frames after the start. The sprite's alpha is restored first so
                        // ScrollOut players become visible again.
                        mySR.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);

                        //残機
                        Game_WarpJudge.plzanki[id]--;
                        // The stock is lowered first, then the display is redrawn, so the shown
                        // count already includes this loss.
                        bgWJ.DrawZanki(id);

                        if (Game_WarpJudge.plzanki[id] > 0)
                        {
                            // With stock left the life value is refilled to 720. Idle animation
                            // compares it with 300 to choose its eye sequence.
                            Game_WarpJudge.pllife[id] = 720;
                        }
                        else
                        {
                            // With no stock left the player leaves play. GetEnabled(false) then
                            // returns false, and from the next frame Update parks and hides it.
                            Game_WarpJudge.pllive[id] = false;
                        }

                        //カムバック
                        ResetStatus(false, true, layer, Game_FieldScrl.scrollx + 200.0f, Game_FieldScrl.scrolly + 120.0f, hoko);
                    }



                    //出現中
                }
                else if (doorout > 0)
                {

                    //移動
                    x += vx;
                    // During the entry pose only field displacement moves the player. Input,
                    // gravity and collision are skipped, and the standing frame is drawn.
                    y += vy;

                    //座標更新
                    UpdatePos();

                    //画像設定
                    mySR.sprite = Chr[0];
                    mySR.flipX = hoko == -1;
                    mySR.flipY = false;
                    mySR.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);



                    //クリア
                }
                else if (clear != Enum.MyClears.NotClear)
                {

                    switch (clear)
                    {
                        case Enum.MyClears.In: //入場

                            //開始
                            if (cvx == 0.0f)
                            {
                                // Clear start uses the same reuse as death: nonzero cvx marks it
                                // started and cvy counts from 0. The switch to Vanish happens when
                                // cvy reaches 32, on the 33rd frame.
                                cvx = 0.0078125f;
                                cvy = -1.0f;
                            }
                            cvy++;

                            //移動
                            x += vx;
                            y += vy;

                            //座標更新
                            UpdatePos();

                            //画像設定
                            mySR.sprite = Chr[7];
                            // The entry to the exit shows Chr[7] with no input or gravity; only
                            // field displacement moves the player.
                            mySR.flipX = hoko == -1;
                            mySR.flipY = false;
                            mySR.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);

                            //消滅へ
                            if (cvy >= 32.0f)
                            {
                                // cvx is cleared together with the switch to Vanish. The Vanish
                                // case does not read cvx.
                                clear = Enum.MyClears.Vanish;
                                cvx = 0.0f;
                            }

                            break;

                        case Enum.MyClears.Vanish: //消滅

                            //相棒の消滅待ち
                            if (Game_WarpJudge.pllive[(id + 1) % 2] && ptMC.GetClear() != Enum.MyClears.Vanish)
                            {

                                //移動
                                x += vx;
                                y += vy;

                                //座標更新
                                UpdatePos();

                                //画像設定
                                mySR.sprite = Chr[7];
                                mySR.flipX = hoko == -1;
                                mySR.flipY = false;
                                // While the partner is still in play and not vanishing yet, alpha
                                // drops by 1/32 each frame, reaching 0 after 32 frames, and this
                                // player waits.
                                mySR.color = new Color(1.0f, 1.0f, 1.0f, mySR.color.a - 0.03125f);

                            }
                            else
                            {

                                //クリア
                                soundM.bgmStop(1);
                                // Once the partner is vanishing too, or is out of play, the stage
                                // is marked cleared. Both players can reach this in the same frame
                                // and set the same values.
                                Game_WarpJudge.gameflag = Enum.GameFlags.Clear;
                                Game_WarpJudge.clearcnt = 1;

                            }

                            break;
                    }



                    //カムバック（カムバックがダメージより優先される場合がある）
                }
                else if (comeback > 0)
                {

                    //移動
                    if (Game_GetButton.btn[id, 0, 2]) //左移動
                    {

                        //状態設定
                        hoko = -1;
                        // Comeback flight uses the dash top speed pfws[1] directly (3 by default),
                        // with no acceleration. Left wins over right when both are held.
                        cvx = -pfws[1];

                    }
                    else if (Game_GetButton.btn[id, 0, 3]) //右移動
                    {

                        //状態設定
                        hoko = 1;
                        cvx = pfws[1];

                    } else
                    {

                        //運動量減少
                        cvx = 0.0f;

                    }

                    // Vertical flight works the same way, with down winning over up. Gravity and
                    // terrain collision do not apply here; only the screen clamp below does.
                    if (Game_GetButton.btn[id, 0, 1]) //下移動
                    {

                        //運動量加算
                        cvy = -pfws[1];

                    }
                    else if (Game_GetButton.btn[id, 0, 0]) //上移動
                    {

                        //運動量加算
                        cvy = pfws[1];

                    } else
                    {

                        //運動量減少
                        cvy = 0.0f;

                    }

                    //運動
                    vx += cvx;
                    vy += cvy;



                    //移動限界にめり込んでいたら押し戻す
                    //下（めり込んでいたらΔxをちょっとずらす）
                    if (y + vy + bghity[0] - Game_FieldScrl.scrolly <= 0.0f)
                    {
                        // The player is kept inside the 400 x 240 screen area measured from the
                        // scroll origin, using the bottom, top, left and right probe offsets. The
                        // bottom and left clamps leave the edge a tiny step outside. Example:
                        // scrolly 100, bghity[0] -16, y 117, vy -3 gives 117 - 3 - 16 - 100 = -2,
                        // so y becomes 16 + 100 - 0.0078125 = 115.9921875.
                        y = -bghity[0] + Game_FieldScrl.scrolly - 0.0078125f;
                        vy = 0.0f;
                    }

                    //上
                    if (y + vy + bghity[2] - Game_FieldScrl.scrolly >= 240.0f)
                    {
                        y = 240.0f - bghity[2] + Game_FieldScrl.scrolly;
                        vy = 0.0f;
                    }

                    //左
                    if (x + vx + bghitx[4] - Game_FieldScrl.scrollx <= 0.0f)
                    {
                        x = -bghitx[4] + Game_FieldScrl.scrollx - 0.0078125f;
                        vx = 0.0f;
                    }

                    //右
                    if (x + vx + bghitx[6] - Game_FieldScrl.scrollx >= 400.0f)
                    {
                        // The top and right clamps place the edge exactly on the boundary, and the
                        // offending velocity is zeroed so the move below adds nothing on that
                        // axis.
                        x = 400.0f - bghitx[6] + Game_FieldScrl.scrollx;
                        vx = 0.0f;
                    }



                    //移動
                    x += vx;
                    y += vy;

                    //座標更新
                    UpdatePos();



                    //画像設定
                    mySR.sprite = Chr[(1 - (comeback - 1) / 4 % 2) + 26];
                    mySR.flipX = hoko == -1;
                    mySR.flipY = false;

                    //色設定
                    if (comeback > 0)
                    {

                        //透明度設定
                        if ((comeback - 1) / 2 % 4 == 0)
                        {
                            // Eight-frame flash keyed on (comeback - 1) / 2 % 4: 0 gives full
                            // white, 2 half grey, 1 and 3 three-quarter grey. Normal play uses the
                            // same pattern for mutekid.
                            mySR.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                        }
                        else if ((comeback - 1) / 2 % 4 == 2)
                        {
                            mySR.color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
                        }
                        else
                        {
                            mySR.color = new Color(0.75f, 0.75f, 0.75f, 1.0f);
                        }

                    }
                    else
                    {
                        mySR.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                    }



                    //右下の床下判定チェック
                    Game_FieldCtrl[] flc = flpFB.GetFieldArray();

                    int ret;
                    // Set when a probe point lies inside terrain on any field. While it is set, a
                    // press of btn[id, 1, 4], 5 or 6 only plays the refusal sound. While it is
                    // clear, such a press sets comeback to 1, so the countdown at the top of the
                    // next frame ends the flight and normal play resumes.
                    bool bef = false;

                    // Each field is probed at two points, 8 units above and below the centre probe
                    // (bghitx[8], bghity[8]). A point counts as inside when any of the low four
                    // result bits is set and bit 0x10 is clear. The loop stops at the first field
                    // that reports one.
                    for (int cnt = 0; cnt < flc.Length; cnt++)
                    {

                        //上部二点判定
                        ret = SHB.SpHitBG_Point(flc[cnt].gameObject, x + bghitx[8], y + bghity[8] - 8.0f);

                        if ((ret & 0xF) != 0 && (ret & 0x10) == 0)
                        {
                            bef = true;
                        }

                        //下部二点判定
                        ret = SHB.SpHitBG_Point(flc[cnt].gameObject, x + bghitx[8], y + bghity[8] + 8.0f);

                        if ((ret & 0xF) != 0 && (ret & 0x10) == 0)
                        {
                            bef = true;
                        }

                        //判定
                        if (bef)
                        {
                            break;
                        }
                    }



                    //めり込み中
                    if (bef)
                    {

                        //解除できない
                        if (Game_GetButton.btn[id, 1, 4]
                            || Game_GetButton.btn[id, 1, 5]
                            || Game_GetButton.btn[id, 1, 6])
                        {

                            //効果音
                            soundM.sePlay(Enum.SE.Sy_DontSel, 0.075f * Title_ButtonCtrl.sevol);

                        }

                        //強制下降
                        if (comeback <= 1)
                        {

                            //カムバックモード解除
                            comeback = 0;

                            //アニメ設定
                            soundM.sePlay(Enum.SE.Pl_Damage, 0.075f * Title_ButtonCtrl.sevol);
                            // A comeback that runs out inside terrain kills the player. This
                            // happens on the frame whose top-of-frame decrement brought comeback
                            // to 1. Comeback ends, the attack state is cleared, life goes to 0 and
                            // die becomes Defeat. cvx is zeroed so that the death start step runs
                            // on the next frame.
                            atnum = Enum.MyAttackNums.None;
                            attime = 0;
                            atwalklock = false;
                            atdualfalllock = false;
                            atheat = 0;

                            //死亡（初期化）
                            Game_WarpJudge.pllife[id] = 0;

                            //ゲージ更新
                            bgWJ.DrawGuage(id);

                            //ジャンプ
                            jump = Enum.MyJumps.Jump;

                            //死亡モード
                            die = Enum.MyDies.Defeat;

                            //死亡時間
                            cvx = 0.0f;


                        }

                    }
                    else
                    {

                        //押せる場合はカムバックモード解除
                        if (Game_GetButton.btn[id, 1, 4]
                            || Game_GetButton.btn[id, 1, 5]
                            || Game_GetButton.btn[id, 1, 6])
                        {

                            //カムバックモード解除
                            comeback = 1;

                        }
                    }




                    //通常処理
                } else
                {
                    //調整



                    //ジャンプ連打補助
                    if (jump == Enum.MyJumps.Stand)
                    {

                        // Refilled on every grounded frame, so the countdown starts only once the
                        // player is airborne.
                        jump_hojoc = 6;

                    }
                    else if (jump_hojoc > 0)
                    {

                        jump_hojoc--;

                    }



                    //ボタン長押し補助
                    for (int cnt = 0; cnt < btn_hojoc.Length; cnt++)
                    {

                        // The counter is decremented before the refill. A signal leaves it at 6,
                        // and the following frames read 5 down to 1, giving six frames in total,
                        // counting the signal frame, on which Normal sees the input.
                        if (btn_hojoc[cnt] > 0)
                        {
                            btn_hojoc[cnt]--;
                        }

                        if (Game_GetButton.btn[id, 1, cnt])
                        {
                            btn_hojoc[cnt] = 6;
                        }
                    }

                    for (int cnt = 0; cnt < btn_hojoc_dash.Length / 3; cnt++)
                    {

                        // Per direction, slot 2 is updated first, then slot 1, then slot 0. A
                        // btn[id, 1, n] signal is therefore judged against slot 0 as it stood
                        // after the previous frame. Example: btn[id, 2, 2] on frame t sets slot 0
                        // to 9. A btn[id, 1, 2] on any of the next nine frames then sets slot 1 to
                        // 6 and slot 2 to 12.
                        if (btn_hojoc_dash[cnt * 3 + 2] > 0) //利用時間
                        {
                            btn_hojoc_dash[cnt * 3 + 2]--;
                        }

                        if (Game_GetButton.btn[id, 1, 2 + cnt] && btn_hojoc_dash[cnt * 3] > 0)
                        {
                            btn_hojoc_dash[cnt * 3 + 2] = 12;
                        }

                        if (btn_hojoc_dash[cnt * 3 + 1] > 0) //補助
                        {
                            btn_hojoc_dash[cnt * 3 + 1]--;
                        }

                        if (Game_GetButton.btn[id, 1, 2 + cnt] && btn_hojoc_dash[cnt * 3] > 0)
                        {
                            btn_hojoc_dash[cnt * 3 + 1] = 6;
                        }

                        if (btn_hojoc_dash[cnt * 3] > 0) //移行条件
                        {
                            btn_hojoc_dash[cnt * 3]--;
                        }

                        if (Game_GetButton.btn[id, 2, 2 + cnt])
                        {
                            btn_hojoc_dash[cnt * 3] = 9;
                        }
                    }



                    //通常状態へ
                    Normal();



                    //ウェーブの優先順位を変更（通常状態より後ろに配置）
                    if (atnum == Enum.MyAttackNums.WaveCharge && damage <= 0)
                    {


                        //ウェーブ溜め状態の場合のみ一定時間で音設定
                        if (atcharge >= 100)
                        {

                            //効果音
                            if (atcharge % 3 == 1)
                            {
                                // Charge sounds tick faster at higher tiers: every 6 frames from
                                // 20, every 4 from 60 and every 3 from 100, each on counts that
                                // leave remainder 1. This block sits after Normal, so atcharge
                                // already holds this frame's count.
                                soundM.sePlay(Enum.SE.Pl_Charge_High, 0.075f * Title_ButtonCtrl.sevol);
                            }

                        }
                        else if (atcharge >= 60)
                        {

                            //効果音
                            if (atcharge % 4 == 1)
                            {
                                soundM.sePlay(Enum.SE.Pl_Charge_Middle, 0.075f * Title_ButtonCtrl.sevol);
                            }

                        }
                        else if (atcharge >= 20)
                        {

                            //効果音
                            if (atcharge % 6 == 1)
                            {
                                soundM.sePlay(Enum.SE.Pl_Charge_Low, 0.075f * Title_ButtonCtrl.sevol);
                            }

                        }

                    }



                    //ダメージ中
                    if (damage > 0)
                    {

                        // Stun counts down in place of the blink timers, so mutekid and mutekip
                        // only run down while the player can act.
                        damage--;

                        //ダメージ中以外
                    } else {

                        //点滅中
                        if (mutekid > 0)
                        {
                            mutekid--;
                        }
                        if (mutekip > 0)
                        {
                            mutekip--;
                        }
                    }

                    //連打無敵
                    if (mutekida > 0)
                    {
                        // This timer counts down even during stun, unlike the two above.
                        mutekida--;
                    }

                    //熱量
                    if (atheat > 0)
                    {
                        atheat--;
                    }



                    //氷
                    if (ice > 0)
                    {
                        // Ice wears off one frame at a time. Nothing in this class refills it; it
                        // arrives through SetIce.
                        ice--;
                    }



                    //コンベア回転
                    vx += conv * 1.0f;

                    //配置
                    conv = 0;



                    //敵乗り
                    if (layer != null
                        && layer.tag == "Enemy"
                        && jump == Enum.MyJumps.Stand)
                    {

                        //着地
                        cvy = 0;
                        // Standing on an enemy replaces this frame's displacement with the enemy's
                        // velocity, discarding the conveyor amount added just above. It also ends
                        // ice and join.
                        join = false;

                        //氷
                        ice = 0;

                        //移動量
                        vx = layer.GetComponent<Game_EnemyCtrl>().GetVecX();
                        vy = layer.GetComponent<Game_EnemyCtrl>().GetVecY();

                    }



                    //運動
                    vx += cvx;
                    // Normal has already updated cvx and cvy this frame, so carried momentum is
                    // added on top of the carried displacement before the collision pass.
                    vy += cvy;

                    //区域判定取得
                    if (id == 0)
                    {

                        //1P
                        //攻撃次第でZ軸変化
                        SHB.SpHitBG(Enum.EnemyNums.__1P__, x, y,
                            vx, vy, cvx, cvy, layer, hoko, jump, conv,
                            bghitx, bghity,
                            obhitx, obhity, obhitw, obhith,
                            false);

                    } else
                    {

                        //2P
                        //攻撃次第でZ軸変化
                        SHB.SpHitBG(Enum.EnemyNums.__2P__, x, y,
                            vx, vy, cvx, cvy, layer, hoko, jump, conv,
                            bghitx, bghity,
                            obhitx, obhity, obhitw, obhith,
                            false);

                    }

                    //戻り値取得
                    x = SHB.ret_x;
                    // The collision call receives position and velocities by value, so its results
                    // come back only through the ret_ fields. Every field copied here is read
                    // again later in this frame or on the next one.
                    y = SHB.ret_y;

                    vx = SHB.ret_vx;
                    vy = SHB.ret_vy;
                    cvx = SHB.ret_cvx;
                    cvy = SHB.ret_cvy;

                    // layer, facing, jump state and conveyor can all change in the collision pass.
                    // The new conv is applied at the start of the next normal frame.
                    layer = SHB.ret_layer;
                    hoko = SHB.ret_hoko;
                    jump = SHB.ret_jump;
                    conv = SHB.ret_conv;



                    //座標更新
                    UpdatePos();

                    //描画設定
                    if (damage > 0)
                    {

                        // While stunned, every animation counter is reset to its neutral value.
                        // anchr shows Chr[22] for damage above 18, Chr[23] for 17 and 18, then
                        // Chr[24] and Chr[25] alternating every two frames. Damage 16 gives (15 /
                        // 2) % 2 = 1, so 1 - 1 + 24 = Chr[24].
                        antime[0] = 180;
                        if (hoko == 1)
                        {
                            antime[1] = 7;
                        } else
                        {
                            antime[1] = 0;
                        }
                        antime[2] = 7;
                        antime[3] = 7;
                        antime[4] = -1;
                        antime[5] = -1;
                        antime[6] = 0;
                        if (sit)
                        {
                            // Sitting keeps antime[7] at 5, so the sit branch continues with
                            // Chr[21] after stun instead of replaying the sit-down frames.
                            antime[7] = 5;
                        } else
                        {
                            antime[7] = 0;
                        }

                        if (damage > 18)
                        {
                            //しゃがみ（喰らい1）
                            anchr = 22;
                        }
                        else if (damage > 16)
                        {
                            //しゃがみ（喰らい2）
                            anchr = 23;
                        } else
                        {
                            //しゃがみ（喰らい3）
                            anchr = (1 - (damage - 1) / 2 % 2) + 24;
                        }

                    } else
                    {

                        //攻撃のアニメ時間はリセット不要
                        if (atnum != Enum.MyAttackNums.None)
                        {

                            // Every attack frame also resets the idle counters, so idle, walk and
                            // run cycles start from their neutral values once the attack ends.
                            antime[0] = 180;
                            if (hoko == 1)
                            {
                                antime[1] = 7;
                            }
                            else
                            {
                                antime[1] = 0;
                            }
                            antime[2] = 7;
                            antime[3] = 7;
                            antime[4] = -1;
                            antime[5] = -1;
                            antime[6] = 0;
                            if (sit)
                            {
                                antime[7] = 5;
                            }
                            else
                            {
                                antime[7] = 0;
                            }

                        }

                        // Attack poses are chosen by comparing attime with the same pfas, pfac and
                        // pfae values that Normal uses, so changing a timing moves the sprite
                        // change with it.
                        switch (atnum)
                        {
                            case Enum.MyAttackNums.None: //しゃがみ、立ち

                                switch (jump)
                                {
                                    case Enum.MyJumps.Stand: //しゃがみ、立ち、走り

                                        if (sit)
                                        {

                                            //しゃがみ

                                            antime[0] = 180;
                                            if (hoko == 1)
                                            {
                                                antime[1] = 7;
                                            }
                                            else
                                            {
                                                antime[1] = 0;
                                            }
                                            antime[2] = 7;
                                            antime[3] = 7;
                                            antime[4] = -1;
                                            antime[5] = -1;
                                            antime[6] = 0;
                                            // Sitting counts antime[7] up to 5. Values 1 to 3 show
                                            // Chr[20] on the first three frames, and 4 and 5 show
                                            // Chr[21].
                                            antime[7] = Mathf.Min(antime[7] + 1, 5);
                                            if (antime[7] < 4)
                                            {
                                                anchr = 20;
                                            }
                                            else
                                            {
                                                anchr = 21;
                                            }

                                        }
                                        else
                                        {

                                            antime[4] = -1;
                                            antime[5] = -1;
                                            // While standing, both squat counters count down.
                                            // antime[6], set by SetAnit_Squat, shows Chr[20] with
                                            // priority and zeroes antime[7]. antime[7] left over
                                            // from sitting shows Chr[20] for a few rising frames.
                                            antime[6] = Mathf.Max(antime[6] - 1, 0);
                                            antime[7] = Mathf.Max(antime[7] - 1, 0);

                                            // The idle pose applies with no momentum, or on ice
                                            // with neither left nor right held, so a player
                                            // sliding on ice still shows the standing frames.
                                            if (cvx == 0.0f
                                                || (ice > 0
                                                    && !Game_GetButton.btn[id, 0, 2] //左
                                                    && !Game_GetButton.btn[id, 0, 3] /*右*/))
                                            {

                                                //立ち

                                                antime[0]--;
                                                // Idle timer. With life above 300 it counts down and
                                                // restarts at a random 180 to 299 after reaching 0.
                                                // At 300 or below it restarts at 180 as soon as it
                                                // reaches 132, so it loops through 180 down to 133.
                                                if (Game_WarpJudge.pllife[id] > 300)
                                                {
                                                    // 余裕がある場合
                                                    if (antime[0] <= 0)
                                                    {
                                                        antime[0] = UnityEngine.Random.Range(180, 300);
                                                    }
                                                }
                                                else
                                                {
                                                    // 残り６秒の場合、すぐにまばたき
                                                    if (antime[0] <= 132)
                                                        antime[0] = 180;
                                                }

                                                // antime[1] steps one frame at a time toward 7 when
                                                // facing right and toward 0 when facing left. -1
                                                // means unset and snaps to the end for the current
                                                // facing.
                                                if (antime[1] == -1)
                                                {
                                                    if (hoko == 1 && antime[1] < 7)
                                                    {
                                                        antime[1] = 7;
                                                    }
                                                    else
                                                    {
                                                        antime[1] = 0;
                                                    }
                                                } else
                                                {
                                                    if (hoko == 1 && antime[1] < 7)
                                                    {
                                                        antime[1] = Mathf.Min(antime[1] + 1, 7);
                                                    }
                                                    else if (hoko == -1 && antime[1] > 0)
                                                    {
                                                        antime[1] = Mathf.Max(antime[1] - 1, 0);
                                                    }
                                                }
                                                antime[2] = 7;
                                                antime[3] = 7;
                                                // While antime[1] is between 1 and 6 the player is
                                                // mid-turn: Chr[6] shows and the squat counters are
                                                // cleared. The +100 mirrors the first half so the
                                                // two halves face opposite ways. Example turning
                                                // right: at 2, 106 gives flipX true and the facing
                                                // XOR leaves it true; at 5, 6 with no mirror.
                                                if (1 <= antime[1] && antime[1] < 4)
                                                {
                                                    // 停止中は滑りモーション終了する
                                                    antime[6] = 0;
                                                    antime[7] = 0;
                                                    // うごめき（停止中）
                                                    anchr = 6;
                                                    if (hoko == 1)
                                                    {
                                                        anchr += 100;
                                                    }
                                                }
                                                else if (4 <= antime[1] && antime[1] < 7)
                                                {
                                                    // 停止中は滑りモーション終了する
                                                    antime[6] = 0;
                                                    antime[7] = 0;
                                                    // うごめき（停止中）
                                                    anchr = 6;
                                                    if (hoko == -1)
                                                    {
                                                        anchr += 100;
                                                    }
                                                }
                                                else if (1 <= antime[6])
                                                {
                                                    antime[7] = 0;
                                                    anchr = 20;
                                                }
                                                else if (1 <= antime[7])
                                                {
                                                    anchr = 20;
                                                }
                                                else
                                                {
                                                    // With life above 300, timer values 4 and 3 show
                                                    // Chr[1] and 2 and 1 show Chr[2] before the restart,
                                                    // otherwise Chr[0]. At 300 or below, k = 179 -
                                                    // antime[0] runs from -1 to 46. It picks Chr[3] for
                                                    // k up to 11 (C# truncates -1 / 12 to 0), Chr[4] for
                                                    // 12 to 23, Chr[5] for 24 to 35 and Chr[4] again for
                                                    // 36 to 46.
                                                    if (Game_WarpJudge.pllife[id] > 300) {
                                                        // 余裕がある時間
                                                        if (antime[0] < 3)
                                                        {
                                                            //まぶた（半分）
                                                            anchr = 2;
                                                        }
                                                        else if (antime[0] < 5)
                                                        {
                                                            //まぶた（閉ざし）
                                                            anchr = 1;
                                                        }
                                                        else
                                                        {
                                                            //立ち（閉ざし以外）
                                                            anchr = 0;
                                                        }
                                                    } else {
                                                        // ６秒ぐらい前の時間
                                                        if (179 - antime[0] < 24)
                                                        {
                                                            // [0,8] までまばたき１秒かけて閉じる
                                                            anchr = ((179 - antime[0]) / 12) + 3;
                                                        }
                                                        else
                                                        {
                                                            // [47,34] まで逆回しで１秒かけて戻る
                                                            anchr = ((47 - (179 - antime[0])) / 12) + 4;
                                                        }
                                                    }
                                                }

                                            } else if (run == 0)
                                            {

                                                //歩き

                                                antime[0] = 180;
                                                if (antime[1] == -1)
                                                {
                                                    if (hoko == 1 && antime[1] < 7)
                                                    {
                                                        antime[1] = 7;
                                                    }
                                                    else
                                                    {
                                                        antime[1] = 0;
                                                    }
                                                }
                                                else
                                                {
                                                    if (hoko == 1 && antime[1] < 7)
                                                    {
                                                        antime[1] = Mathf.Min(antime[1] + 1, 7);
                                                    } else if (hoko == -1 && antime[1] > 0)
                                                    {
                                                        antime[1] = Mathf.Max(antime[1] - 1, 0);
                                                    }
                                                }
                                                // The walk cycle antime[2] runs 0 to 15: 0 to 3 show
                                                // Chr[8], 4 to 7 Chr[9], 8 to 11 Chr[10] and 12 to
                                                // 15 Chr[9]. The footstep sound plays at 8. Standing
                                                // holds it at 7, so the first walk frame is 8 and
                                                // sounds at once.
                                                antime[2] = (antime[2] + 1) % (8 * 2);
                                                antime[3] = 7;
                                                if (1 <= antime[1] && antime[1] < 4)
                                                {
                                                    // 停止中は滑りモーション終了する
                                                    antime[6] = 0;
                                                    antime[7] = 0;
                                                    // うごめき（停止中）
                                                    anchr = 6;
                                                    if (hoko == 1)
                                                    {
                                                        anchr += 100;
                                                    }
                                                }
                                                else if (4 <= antime[1] && antime[1] < 7)
                                                {
                                                    // 停止中は滑りモーション終了する
                                                    antime[6] = 0;
                                                    antime[7] = 0;
                                                    // うごめき（停止中）
                                                    anchr = 6;
                                                    if (hoko == -1)
                                                    {
                                                        anchr += 100;
                                                    }
                                                }
                                                else if (1 <= antime[6])
                                                {
                                                    antime[7] = 0;
                                                    anchr = 20;
                                                }
                                                else if (1 <= antime[7])
                                                {
                                                    anchr = 20;
                                                }
                                                else
                                                {
                                                    if (antime[2] < 8)
                                                    {
                                                        anchr = (antime[2] / 4) + 8;
                                                    }
                                                    else
                                                    {
                                                        anchr = ((15 - antime[2]) / 4) + 9;
                                                    }
                                                    if (antime[2] == 8)
                                                    {
                                                        //歩き音（５枚目）
                                                        soundM.sePlay(Enum.SE.Pl_Walk, 0.075f * Title_ButtonCtrl.sevol);
                                                    }
                                                }

                                            } else
                                            {

                                                //走り

                                                antime[0] = 180;
                                                if (antime[1] == -1)
                                                {
                                                    if (hoko == 1 && antime[1] < 7)
                                                    {
                                                        antime[1] = 7;
                                                    }
                                                    else
                                                    {
                                                        antime[1] = 0;
                                                    }
                                                }
                                                else
                                                {
                                                    if (hoko == 1 && antime[1] < 7)
                                                    {
                                                        antime[1] = Mathf.Min(antime[1] + 1, 7);
                                                    }
                                                    else if (hoko == -1 && antime[1] > 0)
                                                    {
                                                        antime[1] = Mathf.Max(antime[1] - 1, 0);
                                                    }
                                                }
                                                antime[2] = 7;
                                                // The run cycle antime[3] runs 0 to 23: 0 to 3 show
                                                // Chr[11], 4 to 7 Chr[12], 8 to 11 Chr[13], 12 to 15
                                                // Chr[14], 16 to 19 Chr[13] and 20 to 23 Chr[12].
                                                // The step sound plays at 8 and 20, twice per cycle.
                                                antime[3] = (antime[3] + 1) % (12 * 2);
                                                antime[7] = 0;
                                                if (1 <= antime[1] && antime[1] < 4)
                                                {
                                                    // 停止中は滑りモーション終了する
                                                    antime[6] = 0;
                                                    antime[7] = 0;
                                                    // うごめき（停止中）
                                                    anchr = 6;
                                                    if (hoko == 1)
                                                    {
                                                        anchr += 100;
                                                    }
                                                }
                                                else if (4 <= antime[1] && antime[1] < 7)
                                                {
                                                    // 停止中は滑りモーション終了する
                                                    antime[6] = 0;
                                                    antime[7] = 0;
                                                    // うごめき（停止中）
                                                    anchr = 6;
                                                    if (hoko == -1)
                                                    {
                                                        anchr += 100;
                                                    }
                                                }
                                                else if (1 <= antime[6])
                                                {
                                                    antime[7] = 0;
                                                    anchr = 20;
                                                }
                                                else if (1 <= antime[7])
                                                {
                                                    anchr = 20;
                                                }
                                                else
                                                {
                                                    if (antime[3] < 12)
                                                    {
                                                        anchr = (antime[3] / 4) + 11;
                                                    }
                                                    else
                                                    {
                                                        anchr = ((23 - antime[3]) / 4) + 12;
                                                    }
                                                    if (antime[3] % 12 == 8)
                                                    {
                                                        //歩き音（５枚目）
                                                        soundM.sePlay(Enum.SE.Pl_Walk, 0.075f * Title_ButtonCtrl.sevol);
                                                    }
                                                }

                                            }

                                        }

                                        break;

                                    case Enum.MyJumps.Jump: //しゃがみ、立ち、走り、ジャンプ

                                        //調整
                                        antime[0] = 180;
                                        if (hoko == 1)
                                        {
                                            antime[1] = 7;
                                        }
                                        else
                                        {
                                            antime[1] = 0;
                                        }
                                        antime[2] = 7;
                                        antime[3] = 7;

                                        // Rising shows Chr[15] while antime[4] is above 8, then
                                        // Chr[16], and the counter is floored at 8. SetAnit_Jump
                                        // sets it to 12, so Chr[15] lasts the four frames 12, 11,
                                        // 10 and 9.
                                        if (cvy >= 0.0f)
                                        {

                                            //上昇中

                                            antime[5] = -1;
                                            // Rising takes cvy of exactly 0 as well, so the apex
                                            // frame still shows a rising pose.
                                            if (antime[4] > 8)
                                            {
                                                anchr = 15;
                                            }
                                            else
                                            {
                                                anchr = 16;
                                            }
                                            antime[4] = Mathf.Max(antime[4] - 1, 8);
                                        }
                                        else
                                        {

                                            //下降中

                                            if (antime[4] > 4)
                                            {
                                                // Falling shows Chr[17] while antime[4] is above 4.
                                                // After a jump the counter stands at 8, so this
                                                // lasts the four frames 8 to 5. A walk-off leaves it
                                                // at -1, so the player goes straight to the
                                                // alternating pair.
                                                antime[5] = -1;
                                                anchr = 17;
                                            }
                                            else
                                            {
                                                // antime[5] starts from -1, so the first falling
                                                // cycle value is 0. Values 0 to 3 show Chr[18] and 4
                                                // to 7 Chr[19].
                                                antime[5] = (antime[5] + 1) % (4 * 2);
                                                anchr = (antime[5] / 4) + 18;
                                            }
                                            antime[4] = Mathf.Max(antime[4] - 1, 0);
                                        }

                                        antime[6] = 0;
                                        antime[7] = 0;

                                        break;
                                }

                                break;

                            case Enum.MyAttackNums.Jab: //左ジャブ

                                // Jab sprites: 28 and 29 standing, 30 and 31 airborne, 32 and 33
                                // sitting. The second of each pair shows from pfas until pfac, the
                                // first before and after.
                                anchr = 28;
                                if (jump == Enum.MyJumps.Jump)
                                {
                                    anchr += 2; //空ジャブ

                                }
                                else
                                {
                                    if (athoko == Enum.MyAttackHokos.Sit)
                                    {
                                        anchr += 4; //しゃがみジャブ

                                    }
                                    else
                                    {
                                        //変更なし

                                    }
                                }
                                // (int)atnum - 1 selects this attack's slot in the timing tables;
                                // the same index is used in every attack case below.
                                if (attime < pfas[(int)atnum - 1])
                                {
                                    //調整
                                }
                                else if (attime < pfac[(int)atnum - 1])
                                {
                                    anchr += 1;
                                }
                                else
                                {
                                    //調整
                                }

                                break;

                            case Enum.MyAttackNums.Straight: //左ストレート

                                // Base sprite per direction: 34 front, 37 sitting, 40 for Up and
                                // FrontUp, 45 for Down and FrontDown. Up and Down skip two slots
                                // in the later phases, so FrontUp shows 40, 41, 42 while Up shows
                                // 40, 43, 44 across wind-up, active part and recovery.
                                anchr = 34;
                                if (athoko == Enum.MyAttackHokos.Sit)
                                {
                                    anchr += 3; //左しゃがみストレート

                                }
                                else if (athoko == Enum.MyAttackHokos.FrontUp
                                    || athoko == Enum.MyAttackHokos.Up)
                                {
                                    anchr += 6; //左アッパー

                                }
                                else if (athoko == Enum.MyAttackHokos.FrontDown
                                    || athoko == Enum.MyAttackHokos.Down)
                                {
                                    anchr += 11; //左パンチ（小）

                                }
                                else
                                {
                                    //左ストレート

                                }
                                if (athoko == Enum.MyAttackHokos.Up
                                    || athoko == Enum.MyAttackHokos.Down)
                                {
                                    if (attime < pfas[(int)atnum - 1])
                                    {
                                        //調整
                                    }
                                    else if (attime < pfac[(int)atnum - 1])
                                    {
                                        anchr += 3;
                                    }
                                    else
                                    {
                                        anchr += 4;
                                    }
                                } else
                                {
                                    if (attime < pfas[(int)atnum - 1])
                                    {
                                        //調整
                                    }
                                    else if (attime < pfac[(int)atnum - 1])
                                    {
                                        anchr += 1;
                                    }
                                    else
                                    {
                                        anchr += 2;
                                    }
                                }

                                break;

                            case Enum.MyAttackNums.Hook: //右フック

                                // Hook shows 50 in wind-up, 51 while active and 52 in recovery.
                                // Its last four frames before pfae use the neutral pose 53.
                                anchr = 50;
                                if (attime < pfas[(int)atnum - 1])
                                {
                                    //調整
                                }
                                else if (attime < pfac[(int)atnum - 1])
                                {
                                    anchr += 1;
                                }
                                else if (attime < pfae[(int)atnum - 1] - 4)
                                {
                                    anchr += 2;
                                }
                                else
                                {
                                    //立ち（攻撃終了後用リセット）

                                    anchr = 53;
                                }

                                break;

                            case Enum.MyAttackNums.WaveCharge: //ウェーブ溜め

                                // Charge sprites run 54 to 61. Below 20, 54 and 55 alternate every
                                // four frames. From 20 an extra +2 toggles every two frames, and
                                // 60 and 100 shift the base by 2 and 4. Example atcharge 70: 54 +
                                // 2 + (70 / 4) % 2 + ((70 / 2) % 2) * 2 = 59.
                                anchr = 54;
                                if (atcharge < 20)
                                {
                                    anchr += (atcharge / 4) % 2;
                                }
                                else if (atcharge < 60)
                                {
                                    anchr += (atcharge / 4) % 2;
                                    anchr += ((atcharge / 2) % 2) * 2;
                                }
                                else if (atcharge < 100)
                                {
                                    anchr += 2;
                                    anchr += (atcharge / 4) % 2;
                                    anchr += ((atcharge / 2) % 2) * 2;
                                }
                                else
                                {
                                    anchr += 4;
                                    anchr += (atcharge / 4) % 2;
                                    anchr += ((atcharge / 2) % 2) * 2;
                                }

                                break;

                            case Enum.MyAttackNums.Wave: //左ウェーブ（ウェーブ）

                                // Wave shows 62 before pfas, 63 while active and 64 in recovery,
                                // then the neutral 53 for the last four frames.
                                anchr = 62;
                                if (attime < pfas[(int)atnum - 1])
                                {
                                    //調整
                                }
                                else if (attime < pfac[(int)atnum - 1])
                                {
                                    anchr += 1;
                                }
                                else if (attime < pfae[(int)atnum - 1] - 4)
                                {
                                    anchr += 2;
                                }
                                else
                                {
                                    //立ち（攻撃終了後用リセット）

                                    anchr = 53;
                                }

                                break;

                            case Enum.MyAttackNums.Step: //左ステップキック

                                // Step shows 65 until four frames before pfas and 66 for those
                                // four frames. In the active part 67 and 68 alternate every four
                                // frames, with +300 on alternate eight-frame blocks flipping both
                                // ways. 69 shows after pfac and 53 at the end. Twelve frames into
                                // the active part: 67 + (12 / 4) % 2 + ((12 / 8) % 2) * 300 = 368.
                                anchr = 65;
                                if (attime < pfas[(int)atnum - 1] - 4)
                                {
                                    //調整
                                }
                                else if (attime < pfas[(int)atnum - 1])
                                {
                                    anchr += 1;
                                }
                                else if (attime < pfac[(int)atnum - 1])
                                {
                                    anchr += 2;
                                    anchr += ((attime - pfas[(int)atnum - 1]) / 4) % 2;
                                    anchr += ((attime - pfas[(int)atnum - 1]) / 8) % 2 * 300;
                                }
                                else if (attime < pfae[(int)atnum - 1] - 4)
                                {
                                    anchr += 4;
                                }
                                else
                                {
                                    //立ち（攻撃終了後用リセット）

                                    anchr = 53;
                                }

                                break;

                            case Enum.MyAttackNums.Tornado: //左トルネード

                                // Tornado shows 70 and 71 for the wind-up, 72 to 75 cycling every
                                // two frames while active, and 76 in recovery.
                                anchr = 70;
                                if (attime < pfas[(int)atnum - 1] - 4)
                                {
                                    //調整
                                }
                                else if (attime < pfas[(int)atnum - 1])
                                {
                                    anchr += 1;
                                }
                                else if (attime < pfac[(int)atnum - 1])
                                {
                                    anchr += 2;
                                    anchr += ((attime - pfas[(int)atnum - 1]) / 2) % 4;
                                }
                                else if (attime < pfae[(int)atnum - 1] - 4)
                                {
                                    anchr += 6;
                                }
                                else
                                {
                                    //立ち（攻撃終了後用リセット）

                                    anchr = 53;
                                }

                                break;

                            case Enum.MyAttackNums.Sliding: //左スライディング

                                // Sliding shows 77 in wind-up, 78 and 79 alternating every two
                                // frames while active, and 80 in recovery.
                                anchr = 77;
                                if (attime < pfas[(int)atnum - 1])
                                {
                                    //調整
                                }
                                else if (attime < pfac[(int)atnum - 1])
                                {
                                    anchr += 1;
                                    anchr += ((attime - pfas[(int)atnum - 1]) / 2) % 2;
                                }
                                else if (attime < pfae[(int)atnum - 1] - 4)
                                {
                                    anchr += 3;
                                }
                                else
                                {
                                    //立ち（攻撃終了後用リセット）

                                    anchr = 53;
                                }

                                break;

                            case Enum.MyAttackNums.Drill: //左ドリル

                                // Drill shares the 77 base with Sliding. It cycles 81 to 84 every
                                // two frames while active, shows 79 until eight frames before
                                // pfae, 80 until four before, then 53.
                                anchr = 77;
                                if (attime < pfas[(int)atnum - 1])
                                {
                                    //調整
                                }
                                else if (attime < pfac[(int)atnum - 1])
                                {
                                    anchr += 4;
                                    anchr += ((attime- pfas[(int)atnum - 1]) / 2) % 4;
                                }
                                else if (attime < pfae[(int)atnum - 1] - 8)
                                {
                                    anchr += 2;
                                }
                                else if (attime < pfae[(int)atnum - 1] - 4)
                                {
                                    anchr += 3;
                                }
                                else
                                {
                                    //立ち（攻撃終了後用リセット）

                                    anchr = 53;
                                }

                                break;

                            case Enum.MyAttackNums.Wheel: //左ホイール

                                // Wheel borrows Tornado's wind-up sprites 70 and 71. It then
                                // alternates 86 and 87 every two frames, with +300 every four, and
                                // shows 88 in recovery.
                                anchr = 86;
                                if (attime < pfas[(int)atnum - 1] - 4)
                                {
                                    anchr = 70;
                                }
                                else if (attime < pfas[(int)atnum - 1])
                                {
                                    anchr = 70;
                                    anchr += 1;
                                }
                                else if (attime < pfac[(int)atnum - 1])
                                {
                                    anchr += ((attime - pfas[(int)atnum - 1]) / 2) % 2;
                                    anchr += ((attime - pfas[(int)atnum - 1]) / 4) % 2 * 300;
                                }
                                else if (attime < pfae[(int)atnum - 1] - 4)
                                {
                                    anchr += 2;
                                }
                                else
                                {
                                    //立ち（攻撃終了後用リセット）

                                    anchr = 53;
                                }

                                break;

                            case Enum.MyAttackNums.Drop: //左墜撃

                                // Drop shows 88 while hovering before pfas, alternates 89 and 90
                                // every two frames while diving, and shows 91 after pfac.
                                anchr = 88;
                                if (attime < pfas[(int)atnum - 1])
                                {
                                    //調整
                                }
                                else if (attime < pfac[(int)atnum - 1])
                                {
                                    anchr += 1;
                                    anchr += ((attime - pfas[(int)atnum - 1]) / 2) % 2;
                                }
                                else if (attime < pfae[(int)atnum - 1] - 4)
                                {
                                    anchr += 3;
                                }
                                else
                                {
                                    //立ち（攻撃終了後用リセット）

                                    anchr = 53;
                                }

                                break;
                        }

                    }



                    //調整
                    UpdateSpritePos(0.0f, 0.0f);



                    //初期化
                    if (anchr == -1)
                    {

                        //キャラ無し

                        mySR.sprite = noneChr;
                        // In C#, -1 % 100 is -1, so this case has to be handled before Chr is
                        // indexed with anchr % 100.
                        mySR.flipX = false;
                        mySR.flipY = false;

                    } else
                    {
                        //キャラあり

                        //調整
                        if (damage <= 0 && mutekid > 0)
                        {

                            //色
                            if ((mutekid - 1) / 2 % 4 == 0)
                            {
                                // Outside stun, mutekid drives the same eight-frame grey flash as
                                // the comeback flight.
                                mySR.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                            }
                            else if ((mutekid - 1) / 2 % 4 == 2)
                            {
                                mySR.color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
                            }
                            else
                            {
                                mySR.color = new Color(0.75f, 0.75f, 0.75f, 1.0f);
                            }

                        }
                        else
                        {
                            mySR.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                        }



                        //ウェーブチャージ中エフェクト
                        if (atcharge >= 100)
                        {

                            //[オレンジ]
                            if (atcharge % 3 == 1)
                            {
                                // Charge effects use the same tiers and remainders as the charge
                                // sounds in Update. They spawn at the hitbox centre and are
                                // attached to this player through the first GameObject slot, and
                                // the third parameter passes this player's plchara value.
                                enpEB.EnemyBorn(-1, null, -1,
                                    Enum.EnemyNums.Ef_ShineIC,
                                    layer,
                                    x + obhitx, y + obhity,
                                    new GameObject[] { this.gameObject, null },
                                    new float[] 
                                    {
                                        UnityEngine.Random.Range(0, 47),
                                        4.0f,
                                        (0 + (int)Game_WarpJudge.plchara[id]),
                                        0,
                                        0.5f,
                                        0
                                    },
                                    false);
                            }

                        }
                        else if (atcharge >= 60)
                        {

                            //[黄色]
                            if (atcharge % 4 == 1)
                            {
                                enpEB.EnemyBorn(-1, null, -1,
                                    Enum.EnemyNums.Ef_ShineIC,
                                    layer,
                                    x + obhitx, y + obhity,
                                    new GameObject[] { this.gameObject, null },
                                    new float[]
                                    {
                                        UnityEngine.Random.Range(0, 47),
                                        4.0f,
                                        (0 + (int)Game_WarpJudge.plchara[id]),
                                        0,
                                        0.5f,
                                        0
                                    },
                                    false);
                            }

                        }
                        else if (atcharge >= 20)
                        {

                            //[水色]
                            if (atcharge % 6 == 1)
                            {
                                enpEB.EnemyBorn(-1, null, -1,
                                    Enum.EnemyNums.Ef_ShineIC,
                                    layer,
                                    x + obhitx, y + obhity,
                                    new GameObject[] { this.gameObject, null },
                                    new float[]
                                    {
                                        UnityEngine.Random.Range(0, 47),
                                        4.0f,
                                        (0 + (int)Game_WarpJudge.plchara[id]),
                                        0,
                                        0.5f,
                                        0
                                    },
                                    false);
                            }

                        }

                        //キャラ更新
                        mySR.sprite = Chr[anchr % 100];
                        mySR.flipX = (anchr / 100) % 2 == 1;
                        mySR.flipY = (anchr / 200) % 2 == 1;
                        // In C#, == binds tighter than ^, so this reads flipX ^ (hoko == -1).
                        // Example: 106 with hoko 1 gives Chr[6] mirrored, while hoko -1 cancels
                        // the mirror. 368 gives Chr[68] with both flips before the XOR.
                        mySR.flipX = mySR.flipX ^ hoko == -1;

                    }
                }

                //時間
                if (doorout <= 0)
                {
                    // time stands still during the entry pose, and the pause or talk check above
                    // stops it as well.
                    time++;
                }
            }
        }

    }



    //メソッド
    //通常
    protected void Normal()
    {

        //変数
        float x = 0.0f;
        // These locals shadow the position fields. Spawn points are computed into them from this.x
        // and this.y, and m carries the Wave level.
        float y = 0.0f;
        int m = 0;



        //ジャンプ

        //ジャンプキー
        if (btn_hojoc[4] > 0)
        {
            //条件
            if (jump == Enum.MyJumps.Jump
                && ((atnum == Enum.MyAttackNums.Step && cvy < -1.5f)
                    || (atnum == Enum.MyAttackNums.Sliding && cvy < 0.0f)
                    || (atnum == Enum.MyAttackNums.Drill && cvy < -0.5f)
                    || (atnum == Enum.MyAttackNums.Drop && pfas[(int)atnum - 1] + 16 <= attime)))
            {

                //攻撃終了
                Enum.MyAttackNums endnum = atnum;
                // A buffered jump cancels an airborne Step, Sliding or Drill once it falls faster
                // than its threshold, or a Drop from 16 frames after its start. The attack is then
                // closed the same way its normal end closes it.
                atnum = Enum.MyAttackNums.None;
                athoko = Enum.MyAttackHokos.Front;
                if (sit)
                {

                    //しゃがみ当たり判定
                    hitpack = Enum.MyHitPacks.Sit;

                }
                else
                {

                    //立ち当たり判定
                    hitpack = Enum.MyHitPacks.Stand;

                }
                UpdateHit();
                attime = 0;
                atwalklock = false;
                atdualfalllock = false;

                //熱量追加
                if (endnum == Enum.MyAttackNums.Drill
                    || endnum == Enum.MyAttackNums.Drop)
                {
                    // Heat is added as at the normal end of each attack: 90 for Drill and Drop, 60
                    // otherwise.
                    atheat += 90;
                }
                else
                {
                    atheat += 60;
                }

                //制限
                if (run != 0 || runjump != 0 || runat != 0)
                {
                    // Attack speeds (up to 6 for Drill) are clamped to the dash or walk top speed,
                    // 3 or 2 by default. jump_hojoc is then raised to at least 1, so the jump
                    // check below passes in this same frame and the cancel turns into a mid-air
                    // jump.
                    cvx = Mathf.Min(Mathf.Max(cvx, -pfws[1]), pfws[1]);
                } else
                {
                    cvx = Mathf.Min(Mathf.Max(cvx, -pfws[0]), pfws[0]);
                }

                //二段ジャンプ判定
                jump_hojoc = Mathf.Max(jump_hojoc, 1);

            }
        }

        //着地中はジャンプしない（降下用で復活させておく）
        if (!atdualfalllock)
        {

            //条件
            if (btn_hojoc[4] > 0
                && (!sit || SHB.ret_canstand)
                && (jump != Enum.MyJumps.Jump || jump_hojoc > 0 || join && cvy <= -pffl[0] * pffd[0])
                && (atnum == Enum.MyAttackNums.None || attime < pfas[(int)atnum - 1]
                    && atnum != Enum.MyAttackNums.WaveCharge && atnum != Enum.MyAttackNums.Step
                    && atnum != Enum.MyAttackNums.Sliding && atnum != Enum.MyAttackNums.Drill
                    && !sit)) //しゃがみを殺してないとしゃがみジャンプになる
            {

                //効果音
                soundM.sePlay(Enum.SE.Pl_Jump, 0.075f * Title_ButtonCtrl.sevol);

                //敵乗り
                join = false;

                //ジャンプ
                jump = Enum.MyJumps.Jump;

                // A jump needs a buffered jump, room to stand if sitting, and one of: ground,
                // grace frames, or a join descent at the fall cap (-pffl[0] * pffd[0], -5 by
                // default). During an attack it is allowed only before pfas, for attacks other
                // than WaveCharge, Step, Sliding and Drill, and not while sitting. Zeroing
                // jump_hojoc stops it granting another jump.
                jump_hojoc = 0; //連打停止

                //設定
                if (sit)
                {

                    //しゃがみジャンプ
                    cvy = pfjh[0] * pffd[0];

                } else if (run != 0)
                {

                    //ダッシュ
                    cvy = pfjh[1] * pffd[1];
                    // A running jump moves the run into runjump and stops the run, so dash
                    // acceleration continues in the air through runjump. An attack carrying runat
                    // passes it on to runjump without clearing runat.
                    runjump = run;
                    run = 0;

                } else if (runat != 0)
                {

                    //攻撃時のダッシュ
                    cvy = pfjh[1] * pffd[1];
                    runjump = runat;

                } else
                {

                    //通常
                    cvy = pfjh[0] * pffd[0];

                }
                // Clearing the buffer keeps the same input from starting another jump on the next
                // frames.
                btn_hojoc[4] = 0; //連打停止
                SetAnit_Jump();

            }



            //跳ねる

            //跳ねるキー（離したらすぐ降下モードへ）
            //敵に乗っている時はⅩ
            if (!Game_GetButton.btn[id, 0, 4] && cvy > 0.0f)
            {
                // Releasing btn[id, 0, 4] while cvy is positive cuts three extra gravity steps on
                // top of the normal one at the end of Normal. With defaults, 6.5 becomes 6.5 -
                // 0.75 - 0.25 = 5.5, and each later rising frame loses 1.0 instead of 0.25. It
                // also applies to the hops of Step, Tornado and Drill.
                jump = Enum.MyJumps.Jump;
                if (!join)
                {
                    if (runjump != 0)
                    {
                        cvy -= pffd[1] * 3;
                    }
                    else
                    {
                        cvy -= pffd[0] * 3;
                    }
                }
            }

        }



        //攻撃

        //攻撃中
        switch (atnum)
        {

            case Enum.MyAttackNums.Jab: //左ジャブ

                //状態変化

                attime++;
                // Before pfas a Jab can still be redirected. Up makes an upward Straight. Down
                // makes a sitting Jab or Straight, or a downward Straight in the air or where
                // sitting is blocked. A live dash window on the facing side makes a Hook.
                if (attime < pfas[(int)atnum - 1])
                {
                    if (athoko == Enum.MyAttackHokos.Front)
                    {
                        if (Game_GetButton.btn[id, 0, 0] && !Game_GetButton.btn[id, 0, 1]) //上
                        {

                            // 押しっぱなしの向きだと触れた時に向きを変えてしまうのを防ぐ
                            //非後退
                            if (hoko == 1 && Game_GetButton.btn[id, 0, 3] && !Game_GetButton.btn[id, 0, 2]
                                || hoko == -1 && !Game_GetButton.btn[id, 0, 3] && Game_GetButton.btn[id, 0, 2])
                            {

                                //攻撃
                                atnum = Enum.MyAttackNums.Straight;
                                // The forward test is true only when the facing direction is held
                                // and the opposite one is not. Holding both or neither counts as
                                // not forward, which picks the straight-up or straight-down
                                // variant.
                                athoko = Enum.MyAttackHokos.FrontUp;
                                attime = 0;

                            }
                            else //後退中は真上
                            {

                                //攻撃
                                atnum = Enum.MyAttackNums.Straight;
                                athoko = Enum.MyAttackHokos.Up;
                                attime = 0;

                            }

                        }
                        else if (!Game_GetButton.btn[id, 0, 0] && Game_GetButton.btn[id, 0, 1]) //下
                        {

                            //しゃがみ
                            if (sit || SHB.ret_cansit)
                            {
                                if (jump == Enum.MyJumps.Stand)
                                {

                                    //姿勢
                                    if (!sit)
                                    {
                                        soundM.sePlay(Enum.SE.Pl_Sit, 0.075f * Title_ButtonCtrl.sevol);
                                        // Sitting down here also switches to the Sit hitbox. When
                                        // only athoko changes to Sit, the Jab keeps atnum and
                                        // attime, so its timing is not restarted.
                                        sit = true;
                                    }

                                    // 押しっぱなしの向きだと触れた時に向きを変えてしまうのを防ぐ
                                    //非後退
                                    if (hoko == 1 && Game_GetButton.btn[id, 0, 3] && !Game_GetButton.btn[id, 0, 2]
                                        || hoko == -1 && !Game_GetButton.btn[id, 0, 3] && Game_GetButton.btn[id, 0, 2])
                                    {

                                        //攻撃
                                        atnum = Enum.MyAttackNums.Straight;
                                        athoko = Enum.MyAttackHokos.Sit;
                                        attime = 0;

                                    }
                                    else //後退中はしゃがみジャブのまま
                                    {

                                        //ホコリ
                                        athoko = Enum.MyAttackHokos.Sit;

                                    }

                                    //当たり判定
                                    hitpack = Enum.MyHitPacks.Sit;
                                    UpdateHit();

                                } else
                                {

                                    //非後退
                                    if (hoko == 1 && Game_GetButton.btn[id, 0, 3] && !Game_GetButton.btn[id, 0, 2]
                                        || hoko == -1 && !Game_GetButton.btn[id, 0, 3] && Game_GetButton.btn[id, 0, 2])
                                    {

                                        //攻撃
                                        atnum = Enum.MyAttackNums.Straight;
                                        athoko = Enum.MyAttackHokos.FrontDown;
                                        attime = 0;

                                    }
                                    else //後退中は真下
                                    {

                                        //攻撃
                                        atnum = Enum.MyAttackNums.Straight;
                                        athoko = Enum.MyAttackHokos.Down;
                                        attime = 0;

                                    }

                                }


                                //しゃがめない
                            } else
                            {

                                //非後退
                                if (hoko == 1 && Game_GetButton.btn[id, 0, 3] && !Game_GetButton.btn[id, 0, 2]
                                    || hoko == -1 && !Game_GetButton.btn[id, 0, 3] && Game_GetButton.btn[id, 0, 2])
                                {

                                    //攻撃
                                    atnum = Enum.MyAttackNums.Straight;
                                    athoko = Enum.MyAttackHokos.FrontDown;
                                    attime = 0;

                                } else
                                {

                                    //攻撃
                                    atnum = Enum.MyAttackNums.Straight;
                                    athoko = Enum.MyAttackHokos.Down;
                                    attime = 0;

                                }

                            }

                        }
                        else if (jump == Enum.MyJumps.Stand
                            && ((btn_hojoc_dash[2] > 0 && hoko == -1)
                                || (btn_hojoc_dash[5] > 0 && hoko == 1)))
                        {

                            //攻撃
                            atnum = Enum.MyAttackNums.Hook;
                            // The dash window slot is consumed, so one window starts only one Hook
                            // or Drill.
                            athoko = Enum.MyAttackHokos.Front;
                            attime = 0;

                            //補助
                            if (hoko == -1)
                            {
                                btn_hojoc_dash[2] = 0;
                            }
                            if (hoko == 1)
                            {
                                btn_hojoc_dash[5] = 0;
                            }

                        }
                    }
                    else if (athoko == Enum.MyAttackHokos.Sit)
                    {

                        //非後退
                        if (hoko == 1 && Game_GetButton.btn[id, 0, 3] && !Game_GetButton.btn[id, 0, 2]
                            || hoko == -1 && !Game_GetButton.btn[id, 0, 3] && Game_GetButton.btn[id, 0, 2])
                        {

                            //攻撃
                            atnum = Enum.MyAttackNums.Straight;
                            athoko = Enum.MyAttackHokos.Sit;
                            attime = 0;

                        }
                    }

                }

                //効果音
                if (atnum != Enum.MyAttackNums.Jab)
                {
                    // When input changed the attack, only the new attack's sound plays this frame.
                    // The break skips the spawn and end checks, and counting resumes from attime 0
                    // on the next frame.
                    switch (atnum)
                    {
                        case Enum.MyAttackNums.Jab: //左ジャブ
                            {
                                soundM.sePlay(Enum.SE.Pl_Jab, 0.075f * Title_ButtonCtrl.sevol);
                                break;
                            }

                        case Enum.MyAttackNums.Straight: //左ストレート
                            {
                                soundM.sePlay(Enum.SE.Pl_Straight, 0.075f * Title_ButtonCtrl.sevol);
                                break;
                            }

                        case Enum.MyAttackNums.Hook: //右フック
                            {
                                soundM.sePlay(Enum.SE.Pl_Hook, 0.075f * Title_ButtonCtrl.sevol);
                                break;
                            }
                    }

                    break;
                }

                //連動

                if (attime == pfas[(int)atnum - 1]) //攻撃開始時
                {

                    //攻撃座標取得
                    switch (athoko)
                    {
                        case Enum.MyAttackHokos.Front: //正面
                            {
                                // The hit object is created once, on the frame attime equals pfas,
                                // 12 units ahead of the player. It receives id * 16 + atid, the
                                // facing and the direction variant.
                                x = this.x + 12.0f * hoko;
                                y = this.y + 4.0f;
                                break;
                            }

                        case Enum.MyAttackHokos.Sit: //下向き（しゃがみ）
                            {
                                x = this.x + 12.0f * hoko;
                                y = this.y - 4.0f;
                                break;
                            }
                    }

                    //攻撃
                    enpEB.EnemyBorn(-1, null, -1,
                        Enum.EnemyNums.Pe_Jab,
                        layer,
                        x, y,
                        new GameObject[] { null, null },
                        new float[] { id * 16 + atid, hoko, (int)athoko },
                        false);
                }

                //攻撃状態の終了
                if (attime >= pfae[(int)atnum - 1])
                {

                    //通常モードへ
                    atnum = Enum.MyAttackNums.None;
                    // Ending an attack restores the hitbox for the current posture and clears
                    // attime and both locks. The same block closes every attack below.
                    athoko = Enum.MyAttackHokos.Front;

                    if (sit)
                    {

                        //しゃがみ当たり判定
                        hitpack = Enum.MyHitPacks.Sit;

                    }
                    else
                    {

                        //立ち当たり判定
                        hitpack = Enum.MyHitPacks.Stand;

                    }
                    UpdateHit();

                    attime = 0;
                    atwalklock = false;
                    atdualfalllock = false;


                }

                break;

            case Enum.MyAttackNums.Straight: //左ストレート

                //状態変化

                attime++;
                // A Straight keeps its timing while it changes direction before pfas. Front turns
                // to FrontUp, Sit or FrontDown from up and down input. Up and Down only become
                // their forward variants when the facing direction is held, and a dash window
                // still turns it into a Hook.
                if (attime < pfas[(int)atnum - 1])
                {
                    if (athoko == Enum.MyAttackHokos.Front)
                    {
                        if (Game_GetButton.btn[id, 0, 0] && !Game_GetButton.btn[id, 0, 1]) //上
                        {

                            //後退で方向転換しない
                            athoko = Enum.MyAttackHokos.FrontUp;

                        }
                        else if (!Game_GetButton.btn[id, 0, 0] && Game_GetButton.btn[id, 0, 1]) //下
                        {

                            //しゃがみ
                            if (sit || SHB.ret_cansit)
                            {
                                if (jump == Enum.MyJumps.Stand)
                                {

                                    //姿勢
                                    if (!sit)
                                    {
                                        soundM.sePlay(Enum.SE.Pl_Sit, 0.075f * Title_ButtonCtrl.sevol);
                                        sit = true;
                                    }

                                    //しゃがみ
                                    athoko = Enum.MyAttackHokos.Sit;

                                    //当たり判定
                                    hitpack = Enum.MyHitPacks.Sit;
                                    UpdateHit();

                                }
                                else
                                {

                                    //後退で方向転換しない
                                    athoko = Enum.MyAttackHokos.FrontDown;

                                }


                                //下向き（ストレート）
                            }
                            else
                            {

                                //後退で方向転換しない
                                athoko = Enum.MyAttackHokos.FrontDown;

                            }

                        }
                        else if (jump == Enum.MyJumps.Stand
                            && ((btn_hojoc_dash[2] > 0 && hoko == -1)
                                || (btn_hojoc_dash[5] > 0 && hoko == 1)))
                        {

                            //攻撃
                            atnum = Enum.MyAttackNums.Hook;
                            athoko = Enum.MyAttackHokos.Front;
                            attime = 0;

                            //補助
                            if (hoko == -1)
                            {
                                btn_hojoc_dash[2] = 0;
                            }
                            if (hoko == 1)
                            {
                                btn_hojoc_dash[5] = 0;
                            }

                        }
                    }
                    else if (athoko == Enum.MyAttackHokos.Up)
                    {
                        if (hoko == 1 && Game_GetButton.btn[id, 0, 3] && !Game_GetButton.btn[id, 0, 2] //右
                            || hoko == -1 && !Game_GetButton.btn[id, 0, 3] && Game_GetButton.btn[id, 0, 2]) //左
                        {

                            //攻撃
                            athoko = Enum.MyAttackHokos.FrontUp;  //左アッパー

                        }
                    }
                    else if (athoko == Enum.MyAttackHokos.Down)
                    {
                        if (hoko == 1 && Game_GetButton.btn[id, 0, 3] && !Game_GetButton.btn[id, 0, 2]
                            || hoko == -1 && !Game_GetButton.btn[id, 0, 3] && Game_GetButton.btn[id, 0, 2])
                        {

                            //攻撃
                            athoko = Enum.MyAttackHokos.FrontDown; //左パンチ（小）

                        }
                    }

                }

                //効果音
                if (atnum != Enum.MyAttackNums.Straight)
                {
                    switch (atnum)
                    {
                        case Enum.MyAttackNums.Jab: //左ジャブ
                            {
                                soundM.sePlay(Enum.SE.Pl_Jab, 0.075f * Title_ButtonCtrl.sevol);
                                break;
                            }

                        case Enum.MyAttackNums.Straight: //左ストレート
                            {
                                soundM.sePlay(Enum.SE.Pl_Straight, 0.075f * Title_ButtonCtrl.sevol);
                                break;
                            }

                        case Enum.MyAttackNums.Hook: //右フック
                            {
                                soundM.sePlay(Enum.SE.Pl_Hook, 0.075f * Title_ButtonCtrl.sevol);
                                break;
                            }
                    }

                    break;
                }

                //連動

                if (attime == pfas[(int)atnum - 1]) //攻撃開始時
                {

                    //攻撃座標取得
                    switch (athoko)
                    {
                        case Enum.MyAttackHokos.Front: //正面
                            {
                                x = this.x + 12.0f * hoko;
                                y = this.y + 2.0f;
                                break;
                            }

                        case Enum.MyAttackHokos.Up: //上向き
                            {
                                x = this.x;
                                y = this.y + 14.0f;
                                break;
                            }

                        case Enum.MyAttackHokos.Down: //下向き（ストレート）
                            {
                                x = this.x;
                                y = this.y - 10.0f;
                                break;
                            }

                        case Enum.MyAttackHokos.Sit: //下向き（しゃがみ）
                            {
                                x = this.x + 12.0f * hoko;
                                y = this.y - 4.0f;
                                break;
                            }

                        case Enum.MyAttackHokos.FrontUp: //右上向き
                            {
                                x = this.x + 12.0f * hoko;
                                y = this.y + 14.0f;
                                break;
                            }

                        case Enum.MyAttackHokos.FrontDown: //右下向き（ストレート）
                            {
                                x = this.x + 12.0f * hoko;
                                y = this.y - 10.0f;
                                break;
                            }
                    }

                    //攻撃
                    enpEB.EnemyBorn(-1, null, -1,
                        Enum.EnemyNums.Pe_Straight,
                        layer,
                        x, y,
                        new GameObject[] { null, null },
                        new float[] { id * 16 + atid, hoko, (int)athoko },
                        false);

                }

                //攻撃状態の終了
                if (attime >= pfae[(int)atnum - 1])
                {

                    //通常モードへ
                    atnum = Enum.MyAttackNums.None;
                    athoko = Enum.MyAttackHokos.Front;

                    if (sit)
                    {

                        //しゃがみ当たり判定
                        hitpack = Enum.MyHitPacks.Sit;

                    }
                    else
                    {

                        //立ち当たり判定
                        hitpack = Enum.MyHitPacks.Stand;

                    }
                    UpdateHit();

                    attime = 0;
                    atwalklock = false;
                    atdualfalllock = false;

                }

                break;

            case Enum.MyAttackNums.Hook: //右フック

                //状態変化

                attime++;

                //連動

                if (attime == pfas[(int)atnum - 1]) //攻撃開始時
                {

                    //攻撃座標取得
                    x = this.x + 12.0f * hoko;
                    // The Hook hit object gets no direction parameter and spawns level with the
                    // player.
                    y = this.y;

                    //攻撃
                    enpEB.EnemyBorn(-1, null, -1,
                        Enum.EnemyNums.Pe_Hook,
                        layer,
                        x, y,
                        new GameObject[] { null, null },
                        new float[] { id * 16 + atid, hoko },
                        false);

                }

                //攻撃状態の終了
                if (attime >= pfae[(int)atnum - 1])
                {

                    //通常モードへ
                    atnum = Enum.MyAttackNums.None;
                    athoko = Enum.MyAttackHokos.Front;

                    if (sit)
                    {

                        //しゃがみ当たり判定
                        hitpack = Enum.MyHitPacks.Sit;

                    }
                    else
                    {

                        //立ち当たり判定
                        hitpack = Enum.MyHitPacks.Stand;

                    }
                    UpdateHit();

                    attime = 0;
                    atwalklock = false;
                    atdualfalllock = false;

                }

                break;

            case Enum.MyAttackNums.WaveCharge: //ウェーブ溜め

                //状態変化

                attime++;
                // The charge lasts while input C is held. On release, 20 or more frames fires a
                // Wave and fewer cancels. atcharge survives the switch to Wave because the reset
                // after the attack section skips both WaveCharge and Wave.
                atcharge++;

                if (!Game_GetButton.btn[id, 0, 5]) //C
                {

                    if (atcharge >= 20)
                    {

                        //攻撃
                        atnum = Enum.MyAttackNums.Wave;
                        athoko = Enum.MyAttackHokos.Front;
                        attime = 0;

                        //効果音
                        soundM.sePlay(Enum.SE.Pl_Wave, 0.075f * Title_ButtonCtrl.sevol);

                    } else
                    {

                        //通常モードへ
                        atnum = Enum.MyAttackNums.None;
                        athoko = Enum.MyAttackHokos.Front;

                        if (sit)
                        {

                            //しゃがみ当たり判定
                            hitpack = Enum.MyHitPacks.Sit;

                        }
                        else
                        {

                            //立ち当たり判定
                            hitpack = Enum.MyHitPacks.Stand;

                        }
                        UpdateHit();

                        attime = 0;
                        atwalklock = false;
                        atdualfalllock = false;

                    }
                }

                break;

            case Enum.MyAttackNums.Wave: //左ウェーブ（左ウェーブ）

                //状態変化

                attime++;

                //連動

                if (attime == pfas[(int)atnum - 1]) //攻撃開始時
                {

                    //攻撃座標取得
                    x = this.x + 12.0f * hoko;
                    // The level sent to Pe_Wave is 0 below 60 frames of charge, 1 from 60 and 2
                    // from 100. atcharge is zeroed right after the spawn, which also stops the
                    // charge effects.
                    y = this.y;

                    //攻撃チャージ状態取得
                    if (atcharge >= 100)
                    {

                        //5Lv
                        m = 2;

                    }
                    else if (atcharge >= 60)
                    {

                        //3Lv
                        m = 1;

                    }
                    else
                    {

                        //1Lv
                        m = 0;

                    }

                    //攻撃
                    enpEB.EnemyBorn(-1, null, -1,
                        Enum.EnemyNums.Pe_Wave,
                        layer,
                        x, y,
                        new GameObject[] { null, null },
                        new float[] { id * 16 + atid, hoko, m },
                        false);

                    //チャージリセット
                    atcharge = 0;

                }

                //攻撃状態の終了
                if (attime >= pfae[(int)atnum - 1])
                {

                    //通常モードへ
                    atnum = Enum.MyAttackNums.None;
                    athoko = Enum.MyAttackHokos.Front;

                    if (sit)
                    {

                        //しゃがみ当たり判定
                        hitpack = Enum.MyHitPacks.Sit;

                    }
                    else
                    {

                        //立ち当たり判定
                        hitpack = Enum.MyHitPacks.Stand;

                    }
                    UpdateHit();

                    attime = 0;
                    atwalklock = false;
                    atdualfalllock = false;

                }

                break;

            case Enum.MyAttackNums.Step: //左ステップキック

                //状態変化

                attime++;

                //攻撃中は無敵状態
                mutekida = Mathf.Max(18, mutekida);

                // Before pfas a Step can become Tornado (up), Sliding (down while grounded with
                // room to sit), Drop (down otherwise), or Drill (grounded with a live dash
                // window).
                if (attime < pfas[(int)atnum - 1])
                {
                    if (Game_GetButton.btn[id, 0, 0] && !Game_GetButton.btn[id, 0, 1]) //上
                    {

                        //右ステップキック
                        atnum = Enum.MyAttackNums.Tornado;
                        attime = 0;

                    }
                    else if (!Game_GetButton.btn[id, 0, 0] && Game_GetButton.btn[id, 0, 1]) //下
                    {

                        //しゃがみ
                        if ((sit || SHB.ret_cansit) && jump == Enum.MyJumps.Stand)
                        {

                            //姿勢
                            if (!sit)
                            {
                                soundM.sePlay(Enum.SE.Pl_Sit, 0.075f * Title_ButtonCtrl.sevol);
                                sit = true;
                            }

                            //左スライディング
                            atnum = Enum.MyAttackNums.Sliding;
                            attime = 0;

                            //当たり判定
                            hitpack = Enum.MyHitPacks.Sit;
                            UpdateHit();

                        }
                        else
                        {

                            //右墜撃
                            atnum = Enum.MyAttackNums.Drop;
                            attime = 0;

                        }

                    } else if (jump == Enum.MyJumps.Stand)
                    {

                        if (btn_hojoc_dash[2] > 0 && hoko == -1 //左
                            || btn_hojoc_dash[5] > 0 && hoko == 1) //右
                        {

                            //左ドリル
                            atnum = Enum.MyAttackNums.Drill;
                            attime = 0;

                            //補助
                            if (hoko == -1)
                            {
                                btn_hojoc_dash[2] = 0;
                            }
                            if (hoko == 1)
                            {
                                btn_hojoc_dash[5] = 0;
                            }

                        }

                    }
                }

                //効果音
                if (atnum != Enum.MyAttackNums.Step)
                {
                    // Only the new attack reaches this switch, so Sliding gets the short kick
                    // sound and Tornado, Drill and Drop the long one.
                    switch (atnum)
                    {
                        case Enum.MyAttackNums.Step: //左ステップキック
                        case Enum.MyAttackNums.Sliding: //ステップ・スライディング系統
                            {
                                soundM.sePlay(Enum.SE.Pl_Kick_Short, 0.075f * Title_ButtonCtrl.sevol);
                                break;
                            }

                        default: //トルネード・ドリル系統
                            {
                                soundM.sePlay(Enum.SE.Pl_Kick_Long, 0.075f * Title_ButtonCtrl.sevol);
                                break;
                            }
                    }

                    break;
                }

                //連動

                if ((pfas[(int)atnum - 1] + 1 <= attime && attime < pfac[(int)atnum - 1]))
                {
                    // Between pfas + 1 and pfac, landing or falling faster than 3.875 moves attime
                    // straight to pfac, ending the active part early. Step's gravity is lowered
                    // during this window at the end of Normal.
                    if (jump == Enum.MyJumps.Stand)
                    {

                        //期間に入っている際は1フレームに固定する
                        attime = pfac[(int)atnum - 1];

                    }

                    //下降している場合は期間の細分化
                    if (cvy < -3.875f)
                    {

                        //期間に入っている際は1フレームに固定する
                        attime = pfac[(int)atnum - 1];

                    }
                }

                if (jump == Enum.MyJumps.Stand)
                {
                    // Step stands still on the ground and drifts forward at 2.5 in the air.
                    // atwalklock keeps the walking code from changing this.
                    cvx = 0.0f;

                }
                else
                {
                    cvx = 2.5f * hoko;

                }

                if (attime == 1)
                {

                    //当たり判定拡張（本人のみ攻撃判定を大きくする）
                    hitpack = Enum.MyHitPacks.Step;
                    // From attime 1 the Step hitbox applies and both locks hold, so walking and
                    // jump starts are ignored until the attack ends or a jump cancels it.
                    UpdateHit();

                    //歩行限界無効化
                    atwalklock = true;

                    //二重降下無効化
                    atdualfalllock = true;

                }

                if (attime == pfas[(int)atnum - 1]) //攻撃開始時
                {

                    //攻撃姿勢解除
                    jump = Enum.MyJumps.Jump;
                    // At pfas the Step hops with cvy 1.5. With its gravity of 0.125 per frame it
                    // passes -1.5 after 24 frames, which is when the jump cancel becomes possible.
                    // A run held in runat moves into runjump.
                    jump_hojoc = 0; //連打停止

                    //攻撃
                    cvy = 1.5f;

                    //走り状態を継続させる
                    if (runat != 0)
                    {
                        runjump = runat;
                    }

                }

                //攻撃状態の終了
                if (attime >= pfae[(int)atnum - 1])
                {

                    //通常モードへ
                    atnum = Enum.MyAttackNums.None;
                    athoko = Enum.MyAttackHokos.Front;

                    if (sit)
                    {

                        //しゃがみ当たり判定
                        hitpack = Enum.MyHitPacks.Sit;

                    }
                    else
                    {

                        //立ち当たり判定
                        hitpack = Enum.MyHitPacks.Stand;

                    }
                    UpdateHit();

                    attime = 0;
                    atwalklock = false;
                    atdualfalllock = false;
                    // Heat added here blocks strong attacks for 60 normal frames.
                    atheat += 60;

                }

                break;

            case Enum.MyAttackNums.Tornado: //ステップキック

                //状態変化

                attime++;

                //攻撃中は無敵状態
                mutekida = Mathf.Max(18, mutekida);

                //連動

                if (attime == 1)
                {

                    //二重降下無効化
                    atdualfalllock = true;

                }

                if (attime == pfas[(int)atnum - 1]) //攻撃開始時
                {

                    //攻撃姿勢解除
                    jump = Enum.MyJumps.Jump;
                    // Tornado sets only atdualfalllock, so once its hop at pfas (cvy 3.75) puts it
                    // in the air, walking input steers it.
                    jump_hojoc = 0; //連打停止

                    //攻撃
                    cvy = 3.75f;

                    //走り状態を継続させる
                    if (runat != 0)
                    {
                        runjump = runat;
                    }

                }

                //攻撃状態の終了
                if (attime >= pfae[(int)atnum - 1])
                {

                    //通常モードへ
                    atnum = Enum.MyAttackNums.None;
                    athoko = Enum.MyAttackHokos.Front;

                    if (sit)
                    {

                        //しゃがみ当たり判定
                        hitpack = Enum.MyHitPacks.Sit;

                    }
                    else
                    {

                        //立ち当たり判定
                        hitpack = Enum.MyHitPacks.Stand;

                    }
                    UpdateHit();

                    attime = 0;
                    atwalklock = false;
                    atdualfalllock = false;
                    atheat += 60;

                }

                break;

            case Enum.MyAttackNums.Sliding: //左スライディング

                //状態変化

                attime++;

                //攻撃中は無敵状態
                mutekida = Mathf.Max(18, mutekida);

                //連動

                if (attime < pfas[(int)atnum - 1])
                {

                    //運動量
                    cvx = 2.0f * hoko;

                }
                else if (attime < pfac[(int)atnum - 1])
                {

                    //運動量
                    cvx = 4.0f * hoko;

                }
                else if (attime < pfae[(int)atnum - 1] - 4)
                {

                    //運動量
                    cvx = 2.0f * hoko;

                }
                else
                {

                    //運動量
                    cvx = 0.0f;

                }

                // Sliding speed follows its phases: 2 in wind-up, 4 while active, 2 in recovery
                // and 0 for the last four frames, times facing. From attime 1 the Sliding hitbox
                // and both locks apply.
                if (attime == 1)
                {

                    //当たり判定拡張（本人のみ攻撃判定を大きくする）
                    hitpack = Enum.MyHitPacks.Sliding;
                    UpdateHit();

                    //歩行限界無効化
                    atwalklock = true;

                    //二重降下無効化
                    atdualfalllock = true;

                }

                //攻撃状態の終了
                if (attime >= pfae[(int)atnum - 1])
                {

                    //通常モードへ
                    atnum = Enum.MyAttackNums.None;
                    athoko = Enum.MyAttackHokos.Front;

                    if (sit)
                    {

                        //しゃがみ当たり判定
                        hitpack = Enum.MyHitPacks.Sit;

                    }
                    else
                    {

                        //立ち当たり判定
                        hitpack = Enum.MyHitPacks.Stand;

                    }
                    UpdateHit();

                    attime = 0;
                    atwalklock = false;
                    atdualfalllock = false;
                    atheat += 60;

                }

                break;

            case Enum.MyAttackNums.Drill: //左ドリル

                //状態変化

                attime++;

                //攻撃中は無敵状態
                mutekida = Mathf.Max(18, mutekida);

                //連動

                if (pfas[(int)atnum - 1] + 1 <= attime && attime < pfac[(int)atnum - 1])
                {
                    // As with Step, landing or falling faster than 0.5 during the active window
                    // moves attime to pfac.
                    if (jump == Enum.MyJumps.Stand)
                    {

                        //期間に入っている際は1フレームに固定する
                        attime = pfac[(int)atnum - 1];

                    }

                    //下降している場合は期間の細分化
                    if (cvy < -0.5f)
                    {

                        //期間に入っている際は1フレームに固定する
                        attime = pfac[(int)atnum - 1];

                    }
                }

                // Drill speed by phase: 3 in wind-up, 6 while active, 4 until eight frames before
                // pfae, 2 until four before, then 0.
                if (attime < pfas[(int)atnum - 1])
                {

                    //運動量
                    cvx = 3.0f * hoko;

                }
                else if (attime < pfac[(int)atnum - 1])
                {

                    //運動量
                    cvx = 6.0f * hoko;

                }
                else if (attime < pfae[(int)atnum - 1] - 8)
                {

                    //運動量
                    cvx = 4.0f * hoko;

                }
                else if (attime < pfae[(int)atnum - 1] - 4)
                {

                    //運動量
                    cvx = 2.0f * hoko;

                }
                else
                {

                    //運動量
                    cvx = 0.0f;

                }

                if (attime == 1)
                {

                    //当たり判定拡張（本人のみ攻撃判定を大きくする）
                    hitpack = Enum.MyHitPacks.Sliding;
                    UpdateHit();

                    //歩行限界無効化
                    atwalklock = true;

                    //二重降下無効化
                    atdualfalllock = true;

                }

                if (attime == pfas[(int)atnum - 1]) //攻撃開始時
                {

                    //攻撃姿勢解除
                    jump = Enum.MyJumps.Jump;
                    // At pfas the Drill lifts off with cvy 0.5. During its active window gravity
                    // is 0.0625 per frame, so it rises for eight frames, unless it lands first.
                    jump_hojoc = 0; //連打停止

                    //攻撃
                    cvy = 0.5f;

                    //走り状態を継続させる
                    if (runat != 0)
                    {
                        runjump = runat;
                    }

                }

                //攻撃状態の終了
                if (attime >= pfae[(int)atnum - 1])
                {

                    //通常モードへ
                    atnum = Enum.MyAttackNums.None;
                    athoko = Enum.MyAttackHokos.Front;

                    if (sit)
                    {

                        //しゃがみ当たり判定
                        hitpack = Enum.MyHitPacks.Sit;

                    }
                    else
                    {

                        //立ち当たり判定
                        hitpack = Enum.MyHitPacks.Stand;

                    }
                    UpdateHit();

                    attime = 0;
                    atwalklock = false;
                    atdualfalllock = false;
                    atheat += 90;

                }

                break;

            case Enum.MyAttackNums.Wheel: //左ホイール

                //状態変化

                attime++;

                //攻撃中は無敵状態
                mutekida = Mathf.Max(18, mutekida);

                // Wheel redirects like Step before pfas. It sets no locks, so walking input keeps
                // steering it in the air.
                if (attime < pfas[(int)atnum - 1])
                {
                    if (Game_GetButton.btn[id, 0, 0] && !Game_GetButton.btn[id, 0, 1]) //上
                    {

                        //左トルネード
                        atnum = Enum.MyAttackNums.Tornado;
                        attime = 0;

                    }
                    else if (!Game_GetButton.btn[id, 0, 0] && Game_GetButton.btn[id, 0, 1]) //下
                    {

                        //しゃがみ
                        if ((sit || SHB.ret_cansit) && jump == Enum.MyJumps.Stand)
                        {

                            //姿勢
                            if (!sit)
                            {
                                soundM.sePlay(Enum.SE.Pl_Sit, 0.075f * Title_ButtonCtrl.sevol);
                                sit = true;
                            }

                            //左スライディング
                            atnum = Enum.MyAttackNums.Sliding;
                            attime = 0;

                            //当たり判定
                            hitpack = Enum.MyHitPacks.Sit;
                            UpdateHit();

                        }
                        else
                        {

                            //右墜撃
                            atnum = Enum.MyAttackNums.Drop;
                            attime = 0;

                        }

                    }
                    else if (jump == Enum.MyJumps.Stand)
                    {

                        if (btn_hojoc_dash[2] > 0 && hoko == -1 //左
                            || btn_hojoc_dash[5] > 0 && hoko == 1) //右
                        {

                            //左ドリル
                            atnum = Enum.MyAttackNums.Drill;
                            attime = 0;

                            //補助
                            if (hoko == -1)
                            {
                                btn_hojoc_dash[2] = 0;
                            }
                            if (hoko == 1)
                            {
                                btn_hojoc_dash[5] = 0;
                            }

                        }

                    }
                }

                //効果音
                if (atnum != Enum.MyAttackNums.Wheel)
                {
                    switch (atnum)
                    {
                        case Enum.MyAttackNums.Step: //左ステップキック
                        case Enum.MyAttackNums.Sliding: //ステップ・スライディング系統
                            {
                                soundM.sePlay(Enum.SE.Pl_Kick_Short, 0.075f * Title_ButtonCtrl.sevol);
                                break;
                            }

                        default: //トルネード・ドリル系統
                            {
                                soundM.sePlay(Enum.SE.Pl_Kick_Long, 0.075f * Title_ButtonCtrl.sevol);
                                break;
                            }
                    }

                    break;
                }

                //連動

                if (attime == 1) //攻撃開始時
                {

                    //当たり判定拡張（本人のみ攻撃判定を大きくする）
                    hitpack = Enum.MyHitPacks.Step;
                    UpdateHit();

                }

                //攻撃状態の終了
                if (attime >= pfae[(int)atnum - 1])
                {

                    //通常モードへ
                    atnum = Enum.MyAttackNums.None;
                    athoko = Enum.MyAttackHokos.Front;

                    if (sit)
                    {

                        //しゃがみ当たり判定
                        hitpack = Enum.MyHitPacks.Sit;

                    }
                    else
                    {

                        //立ち当たり判定
                        hitpack = Enum.MyHitPacks.Stand;

                    }
                    UpdateHit();

                    attime = 0;
                    atwalklock = false;
                    atdualfalllock = false;
                    atheat += 60;

                }

                break;

            case Enum.MyAttackNums.Drop: //左墜撃

                //状態変化

                attime++;

                //攻撃中は無敵状態
                mutekida = Mathf.Max(18, mutekida);

                //連動

                if (pfas[(int)atnum - 1] + 1 <= attime && attime < pfac[(int)atnum - 1])
                {
                    // Landing during the active window ends it at once and lifts both locks, so
                    // walking and jumping work again while the recovery phase continues.
                    if (jump == Enum.MyJumps.Stand)
                    {

                        //期間に入っている際は1フレームに固定する
                        attime = pfac[(int)atnum - 1];
                        atwalklock = false;
                        atdualfalllock = false;

                    }
                }

                if (attime < pfas[(int)atnum - 1])
                {

                    //運動量
                    cvx = 0.0f;
                    // Drop hovers with zero momentum until pfas, then moves at 3 forward and -6
                    // down. Gravity is skipped in the active window, so -6 is not capped at the
                    // usual -5.
                    cvy = 0.0f;

                }
                else if (attime < pfac[(int)atnum - 1])
                {

                    //運動量
                    cvx = 3.0f * hoko;
                    cvy = -6.0f;

                }
                else
                {

                    //運動量
                    cvx = 0.0f;
                    cvy = 0.0f;

                }

                if (attime == 1)
                {

                    //歩行限界無効化
                    atwalklock = true;

                    //二重降下無効化
                    atdualfalllock = true;

                }

                if (attime == pfas[(int)atnum - 1]) //攻撃開始時
                {

                    //攻撃姿勢解除
                    jump = Enum.MyJumps.Jump;
                    jump_hojoc = 0; //連打停止

                }

                //攻撃状態の終了
                if (attime >= pfae[(int)atnum - 1])
                {

                    //通常モードへ
                    atnum = Enum.MyAttackNums.None;
                    athoko = Enum.MyAttackHokos.Front;

                    if (sit)
                    {

                        //しゃがみ当たり判定
                        hitpack = Enum.MyHitPacks.Sit;

                    }
                    else
                    {

                        //立ち当たり判定
                        hitpack = Enum.MyHitPacks.Stand;

                    }
                    UpdateHit();

                    attime = 0;
                    atwalklock = false;
                    atdualfalllock = false;
                    atheat += 90;

                }

                break;
        }



        //新規ボタン入力

        if (atnum == Enum.MyAttackNums.None) //通常
        {




            //弱攻撃ボタン
            if (btn_hojoc[5] > 0)
            {

                //当たり判定
                hitpack = Enum.MyHitPacks.Stand;
                // Weak attack choice in priority order. Sitting under a ceiling gives a sitting
                // Straight or Jab. Otherwise a dash window gives a Hook, up an upward Straight,
                // down a sitting or downward one, and neutral a forward Straight when the facing
                // direction is held, else a Jab.
                UpdateHit();

                if (sit && !SHB.ret_canstand)
                {

                    //非後退
                    if (hoko == 1 && Game_GetButton.btn[id, 0, 3] && !Game_GetButton.btn[id, 0, 2]
                        || hoko == -1 && !Game_GetButton.btn[id, 0, 3] && Game_GetButton.btn[id, 0, 2])
                    {


                        //攻撃
                        atnum = Enum.MyAttackNums.Straight;
                        athoko = Enum.MyAttackHokos.Sit;

                    } else
                    {

                        //攻撃
                        atnum = Enum.MyAttackNums.Jab;
                        athoko = Enum.MyAttackHokos.Sit;

                    }

                    //当たり判定
                    hitpack = Enum.MyHitPacks.Sit;
                    UpdateHit();

                }
                else
                {

                    //ダッシュ中
                    if (jump == Enum.MyJumps.Stand
                        && ((btn_hojoc_dash[2] > 0 && hoko == -1)
                            || (btn_hojoc_dash[5] > 0 && hoko == 1)))
                    {

                        //攻撃
                        atnum = Enum.MyAttackNums.Hook;
                        athoko = Enum.MyAttackHokos.Front;

                        //補助
                        if (hoko == -1)
                        {
                            btn_hojoc_dash[2] = 0;
                        }
                        if (hoko == 1)
                        {
                            btn_hojoc_dash[5] = 0;
                        }

                    }
                    else if (Game_GetButton.btn[id, 0, 0] && !Game_GetButton.btn[id, 0, 1]) //上
                    {

                        //非後退
                        if (hoko == 1 && Game_GetButton.btn[id, 0, 3] && !Game_GetButton.btn[id, 0, 2]
                            || hoko == -1 && !Game_GetButton.btn[id, 0, 3] && Game_GetButton.btn[id, 0, 2])
                        {

                            //攻撃
                            atnum = Enum.MyAttackNums.Straight;
                            athoko = Enum.MyAttackHokos.FrontUp;

                        } else
                        {

                            //攻撃
                            atnum = Enum.MyAttackNums.Straight;
                            athoko = Enum.MyAttackHokos.Up;

                        }
                    }
                    else if (!Game_GetButton.btn[id, 0, 0] && Game_GetButton.btn[id, 0, 1]) //下
                    {

                        //しゃがみ
                        if (sit || SHB.ret_cansit)
                        {
                            if (jump == Enum.MyJumps.Stand)
                            {

                                //姿勢
                                if (!sit)
                                {
                                    soundM.sePlay(Enum.SE.Pl_Sit, 0.075f * Title_ButtonCtrl.sevol);
                                    sit = true;
                                }

                                //非後退
                                if (hoko == 1 && Game_GetButton.btn[id, 0, 3] && !Game_GetButton.btn[id, 0, 2]
                                    || hoko == -1 && !Game_GetButton.btn[id, 0, 3] && Game_GetButton.btn[id, 0, 2])
                                {


                                    //攻撃
                                    atnum = Enum.MyAttackNums.Straight;
                                    athoko = Enum.MyAttackHokos.Sit;

                                }
                                else
                                {

                                    //攻撃
                                    atnum = Enum.MyAttackNums.Jab;
                                    athoko = Enum.MyAttackHokos.Sit;

                                }

                                //当たり判定
                                hitpack = Enum.MyHitPacks.Sit;
                                UpdateHit();

                            }
                            else
                            {

                                //非後退
                                if (hoko == 1 && Game_GetButton.btn[id, 0, 3] && !Game_GetButton.btn[id, 0, 2]
                                    || hoko == -1 && !Game_GetButton.btn[id, 0, 3] && Game_GetButton.btn[id, 0, 2])
                                {

                                    //攻撃
                                    atnum = Enum.MyAttackNums.Straight;
                                    athoko = Enum.MyAttackHokos.FrontDown;

                                }
                                else
                                {

                                    //攻撃
                                    atnum = Enum.MyAttackNums.Straight;
                                    athoko = Enum.MyAttackHokos.Down;

                                }

                            }


                            //しゃがめない
                        } else
                        {

                            //非後退
                            if (hoko == 1 && Game_GetButton.btn[id, 0, 3] && !Game_GetButton.btn[id, 0, 2]
                                || hoko == -1 && !Game_GetButton.btn[id, 0, 3] && Game_GetButton.btn[id, 0, 2])
                            {

                                //攻撃
                                atnum = Enum.MyAttackNums.Straight;
                                athoko = Enum.MyAttackHokos.FrontDown;

                            }
                            else
                            {

                                //攻撃
                                atnum = Enum.MyAttackNums.Straight;
                                athoko = Enum.MyAttackHokos.Down;

                            }

                        }

                    }
                    else
                    {

                        //非後退
                        if (hoko == 1 && Game_GetButton.btn[id, 0, 3] && !Game_GetButton.btn[id, 0, 2]
                            || hoko == -1 && !Game_GetButton.btn[id, 0, 3] && Game_GetButton.btn[id, 0, 2])
                        {

                            //攻撃
                            atnum = Enum.MyAttackNums.Straight;
                            athoko = Enum.MyAttackHokos.Front;

                        }
                        else
                        {

                            //攻撃
                            atnum = Enum.MyAttackNums.Jab;
                            athoko = Enum.MyAttackHokos.Front;

                        }

                    }

                }
                // Every new attack starts counting from 0.
                attime = 0;

                //効果音
                switch (atnum)
                {
                    case Enum.MyAttackNums.Jab: //左ジャブ
                        {
                            soundM.sePlay(Enum.SE.Pl_Jab, 0.075f * Title_ButtonCtrl.sevol);
                            break;
                        }

                    case Enum.MyAttackNums.Straight: //左ストレート
                        {
                            soundM.sePlay(Enum.SE.Pl_Straight, 0.075f * Title_ButtonCtrl.sevol);
                            break;
                        }

                    case Enum.MyAttackNums.Hook: //右フック
                        {
                            soundM.sePlay(Enum.SE.Pl_Hook, 0.075f * Title_ButtonCtrl.sevol);
                            break;
                        }
                }

                // atid steps with each attack so every hit object gets a new value. Fifteen values
                // per player keep id * 16 + atid below the next player's range.
                atid = (atid + 1) % 15;

                //走り状態を継続させる
                if (run != 0)
                {
                    // A run is handed to runat, or an airborne runjump is, so dash movement and a
                    // later resume of the run survive the attack. run itself stops.
                    runat = run;
                }
                else if (runjump != 0)
                {
                    runat = runjump;
                }

                //補助
                run = 0;
                btn_hojoc[5] = 0; //連打停止

            }
            else if (Game_GetButton.btn[id, 0, 5]) //C
            {

                //攻撃
                atnum = Enum.MyAttackNums.WaveCharge;
                // Holding C starts a charge when no weak input is buffered. It reads the held
                // state directly rather than a buffer.
                athoko = Enum.MyAttackHokos.Front;
                atid = (atid + 1) % 15;

                //走り状態を継続させる
                if (run != 0)
                {
                    runat = run;
                }
                else if (runjump != 0)
                {
                    runat = runjump;
                }

                //補助
                run = 0;

            }



            //強攻撃ボタン

            if (atheat <= 0 && damage <= 0 && btn_hojoc[6] > 0)
            {

                //当たり判定
                hitpack = Enum.MyHitPacks.Stand;
                // Strong attacks need no heat and no stun. This check runs even if the weak branch
                // above already picked an attack this frame. With both buffers live, the strong
                // choice replaces the weak one after the weak sound and atid step have already
                // happened.
                UpdateHit();

                if (sit && !SHB.ret_canstand)
                {

                    //攻撃
                    atnum = Enum.MyAttackNums.Sliding;
                    // Strong attack choice in priority order: Sliding when sitting under a
                    // ceiling, Drill from a dash window, Tornado on up, Sliding or Drop on down,
                    // Step on the ground, Wheel in the air.
                    athoko = Enum.MyAttackHokos.Front;

                    //当たり判定
                    hitpack = Enum.MyHitPacks.Sit;
                    UpdateHit();

                }
                else
                {

                    //ダッシュ中
                    if (jump == Enum.MyJumps.Stand
                        && ((btn_hojoc_dash[2] > 0 && hoko == -1)
                            || (btn_hojoc_dash[5] > 0 && hoko == 1)))
                    {

                        //攻撃
                        atnum = Enum.MyAttackNums.Drill;
                        athoko = Enum.MyAttackHokos.Front;

                        //補助
                        if (hoko == -1)
                        {
                            btn_hojoc_dash[2] = 0;
                        }
                        if (hoko == 1)
                        {
                            btn_hojoc_dash[5] = 0;
                        }

                    }
                    else if (Game_GetButton.btn[id, 0, 0] && !Game_GetButton.btn[id, 0, 1]) //上
                    {

                        //攻撃
                        atnum = Enum.MyAttackNums.Tornado;
                        athoko = Enum.MyAttackHokos.Front;

                    }
                    else if (!Game_GetButton.btn[id, 0, 0] && Game_GetButton.btn[id, 0, 1]) //下
                    {

                        //しゃがみ
                        if (sit || SHB.ret_cansit)
                        {
                            if (jump == Enum.MyJumps.Stand)
                            {

                                //姿勢
                                if (!sit)
                                {
                                    soundM.sePlay(Enum.SE.Pl_Sit, 0.075f * Title_ButtonCtrl.sevol);
                                    sit = true;
                                }

                                //攻撃
                                atnum = Enum.MyAttackNums.Sliding;
                                athoko = Enum.MyAttackHokos.Front;

                                //当たり判定
                                hitpack = Enum.MyHitPacks.Sit;
                                UpdateHit();

                            }
                            else
                            {

                                //攻撃
                                atnum = Enum.MyAttackNums.Drop;
                                athoko = Enum.MyAttackHokos.Front;

                            }


                            //しゃがめない
                        } else
                        {

                            //攻撃
                            atnum = Enum.MyAttackNums.Drop;
                            athoko = Enum.MyAttackHokos.Front;

                        }

                    }
                    else if (jump == Enum.MyJumps.Stand)
                    {

                        //攻撃
                        atnum = Enum.MyAttackNums.Step;
                        athoko = Enum.MyAttackHokos.Front;

                    } else
                    {

                        //攻撃
                        atnum = Enum.MyAttackNums.Wheel;
                        athoko = Enum.MyAttackHokos.Front;

                    }

                }
                // mutekida is raised to at least 2 right after this, until the per-attack code
                // holds it at 18 from the next frame.
                attime = 0;

                //無敵状態
                mutekida = Mathf.Max(2, mutekida);

                //効果音
                switch (atnum)
                {
                    case Enum.MyAttackNums.Step: //左ステップキック
                    case Enum.MyAttackNums.Sliding: //ステップ・スライディング系統
                        {
                            soundM.sePlay(Enum.SE.Pl_Kick_Short, 0.075f * Title_ButtonCtrl.sevol);
                            break;
                        }

                    default: //トルネード・ドリル系統
                        {
                            soundM.sePlay(Enum.SE.Pl_Kick_Long, 0.075f * Title_ButtonCtrl.sevol);
                            break;
                        }
                }

                atid = (atid + 1) % 15;

                //走り状態を継続させる
                if (run != 0)
                {
                    runat = run;
                }
                else if (runjump != 0)
                {
                    runat = runjump;
                }

                //補助
                run = 0;
                btn_hojoc[6] = 0; //連打停止

            }

        }



        //攻撃中以外はウェーブチャージをリセットする
        if (atnum != Enum.MyAttackNums.WaveCharge
            && atnum != Enum.MyAttackNums.Wave
            || damage > 0)
        {

            //攻撃
            atcharge = 0;

        }



        //向き入力

        //向き
        if (atnum == Enum.MyAttackNums.None) //通常
        {

            // When idle, either held direction turns the player, and left wins when both are held.
            if (Game_GetButton.btn[id, 0, 2])
            {
                if (hoko != -1)
                {
                    //方向変え
                    hoko = -1;
                }
            }
            else if (Game_GetButton.btn[id, 0, 3])
            {
                if (hoko != 1)
                {
                    //方向変え
                    hoko = 1;
                }
            }

        }
        else if (attime < pfas[(int)atnum - 1]
            || atnum == Enum.MyAttackNums.WaveCharge)
        {

            //ただし、攻撃動作中の場合は振り向かせない（ウェーブは除く）
            if (Game_GetButton.btn[id, 0, 2] && !Game_GetButton.btn[id, 0, 3])
            {
                // During an attack's wind-up, or at any time while charging, only a single held
                // direction turns the player. After pfas the facing stays fixed.
                if (hoko != -1)
                {
                    //方向変え
                    hoko = -1;
                }
            }
            else if (!Game_GetButton.btn[id, 0, 2] && Game_GetButton.btn[id, 0, 3])
            {
                if (hoko != 1)
                {
                    //方向変え
                    hoko = 1;
                }
            }

        }



        //走りアクション

        if (jump == Enum.MyJumps.Stand && !sit) //しゃがみだと走ったまま遷移が壊れることがある
        {

            // Runs start only on the ground, while not sitting and not attacking. Slot 1 (left) or
            // slot 4 (right) must be live, and the facing must match. The facing code above has
            // just set it from the held direction.
            if (atnum == Enum.MyAttackNums.None)
            {

                if (btn_hojoc_dash[1] > 0 && hoko == -1 //左方向また左キー（左走り）
                    && run != -1)
                {

                    //効果音
                    soundM.sePlay(Enum.SE.Pl_Dash, 0.075f * Title_ButtonCtrl.sevol);

                    //モード変更
                    run = -1;
                    // Starting a run clears runjump and runat and consumes the slot, so the same
                    // window cannot restart it.
                    runjump = 0;
                    runat = 0;

                    //ダッシュ補助
                    btn_hojoc_dash[1] = 0;

                }
                else if (btn_hojoc_dash[4] > 0 && hoko == 1 //右方向二回右キー（右走り）
                    && run != 1)
                {

                    //効果音
                    soundM.sePlay(Enum.SE.Pl_Dash, 0.075f * Title_ButtonCtrl.sevol);

                    //モード変更
                    run = 1;
                    runjump = 0;
                    runat = 0;

                    //ダッシュ補助
                    btn_hojoc_dash[4] = 0;

                }
                else
                {

                    // runjump and runat are cleared only at the end of Normal, so on the first
                    // grounded or idle frame they still hold their direction. Holding that
                    // direction then resumes the run without a new dash window.
                    if (Game_GetButton.btn[id, 0, 2]) //左方向の場合
                    {

                        //ダッシュ状態で左キーを押していたら左走り
                        if (runjump == -1 || runat == -1)
                        {
                            if (run != -1)
                            {

                                //効果音
                                soundM.sePlay(Enum.SE.Pl_Dash, 0.075f * Title_ButtonCtrl.sevol);

                                //モード変更
                                run = -1;
                                runjump = 0;
                                runat = 0;

                            }
                        }

                    }
                    if (Game_GetButton.btn[id, 0, 3]) //右方向の場合
                    {

                        //ダッシュ状態で右キーを押していたら右走り
                        if ((runjump == 1 || runat == 1)
                            && run != 1)
                        {

                            //効果音
                            soundM.sePlay(Enum.SE.Pl_Dash, 0.075f * Title_ButtonCtrl.sevol);

                            //モード変更
                            run = 1;
                            runjump = 0;
                            runat = 0;

                        }

                    }

                }

            }

        }
        else
        {

            // In the air or while sitting the run flag drops. Dash movement in the air continues
            // through runjump instead.
            run = 0;

        }



        //横移動

        //歩行固定
        if (!atwalklock)
        {

            //攻撃中でもジャンプ中なら行向転換を行う
            if ((atnum == Enum.MyAttackNums.None && !sit) || jump == Enum.MyJumps.Jump)
            {


                //操作
                if (Game_GetButton.btn[id, 0, 2]) //左方向の場合
                {

                    // Any of run, runjump or runat selects dash values (index 1). With defaults
                    // that is top speed 3 and acceleration 0.375, so going from 0 to full speed
                    // takes 8 frames. Walking uses 2 and 2 and reaches full speed in one frame.
                    if (run != 0 || runjump != 0 || runat != 0) //ダッシュ状態
                    {

                        //移動（氷運動）
                        if (ice > 0)
                        {
                            do
                            {
                                // On ice, dash acceleration is divided by 8 (0.046875 by default,
                                // 64 frames to full speed). The loop repeats while cvx lands
                                // exactly on 0, so momentum steps past zero rather than stopping
                                // on it.
                                cvx = Mathf.Max(cvx - pfwd[1] * 8.0f / 64.0f, -pfws[1]);
                            } while (cvx == 0.0f);
                        }
                        else
                        {
                            cvx = Mathf.Max(cvx - pfwd[1], -pfws[1]);
                        }

                        //ダッシュ中に逆方向に移動したら通常に戻る
                        if (cvx <= 0.0f)
                        {

                            //通常状態へ
                            if (run == 1 && atnum == Enum.MyAttackNums.None)
                            {
                                // A right run held left ends once momentum reaches zero or below;
                                // from full speed 3 that takes 8 frames at 0.375. Only an idle
                                // player drops the run here.
                                run = 0;
                            }

                        }

                    }
                    else //通常状態
                    {

                        //移動（氷運動）
                        if (ice > 0)
                        {
                            do
                            {
                                // On ice, walking acceleration is divided by 64: 2 / 64 = 0.03125
                                // per frame, 64 frames to reach 2.
                                cvx = Mathf.Max(cvx - pfwd[0] / 64.0f, -pfws[0]);
                            } while (cvx == 0.0f);
                        }
                        else
                        {
                            cvx = Mathf.Max(cvx - pfwd[0], -pfws[0]);
                        }

                    }


                }
                else if (Game_GetButton.btn[id, 0, 3]) //右方向の場合
                {

                    if (run != 0 || runjump != 0 || runat != 0) //ダッシュ状態
                    {

                        //移動（氷運動）
                        if (ice > 0)
                        {
                            do
                            {
                                cvx = Mathf.Min(cvx + pfwd[1] * 8.0f / 64.0f, pfws[1]);
                            } while (cvx == 0.0f);
                        }
                        else
                        {
                            cvx = Mathf.Min(cvx + pfwd[1], pfws[1]);
                        }

                        //ダッシュ中に逆方向に移動したら通常に戻る
                        if (cvx >= 0.0f)
                        {

                            //通常状態へ
                            if (run == -1 && atnum == Enum.MyAttackNums.None)
                            {
                                run = 0;
                            }

                        }

                    }
                    else //通常状態
                    {

                        //移動（氷運動）
                        if (ice > 0)
                        {
                            do
                            {
                                cvx = Mathf.Min(cvx + pfwd[0] / 64.0f, pfws[0]);
                            } while (cvx == 0.0f);
                        }
                        else
                        {
                            cvx = Mathf.Min(cvx + pfwd[0], pfws[0]);
                        }

                    }


                    //キーを押していない場合は運動量が減る
                }
                else if (cvx > 0.0f)
                {

                    if (run != 0 || runjump != 0 || runat != 0) //ダッシュ状態
                    {

                        //減速（氷運動）
                        if (ice > 0)
                        {
                            // With no direction held, momentum brakes toward zero at the
                            // acceleration rate. On ice a dash also ends once speed falls to 1 or
                            // less, without waiting for zero.
                            cvx = Mathf.Max(cvx - pfwd[1] * 8.0f / 64.0f, 0.0f);
                        }
                        else
                        {
                            cvx = Mathf.Max(cvx - pfwd[1], 0.0f);
                        }

                        //通常状態へ
                        if ((cvx <= 0.0f || ice > 0 && cvx <= 1.0f) && atnum == Enum.MyAttackNums.None)
                        {
                            run = 0;
                        }

                    }
                    else //通常状態
                    {

                        //減速（氷運動）
                        if (ice > 0)
                        {
                            cvx = Mathf.Max(cvx - pfwd[0] / 64.0f, 0.0f);
                        }
                        else
                        {
                            cvx = Mathf.Max(cvx - pfwd[0], 0.0f);
                        }

                    }

                    //キーを押していない場合は運動量が減る
                }
                else if (cvx < 0.0f)
                {
                    if (run != 0 || runjump != 0 || runat != 0) //ダッシュ状態
                    {

                        //減速（氷運動）
                        if (ice > 0)
                        {
                            cvx = Mathf.Min(cvx + pfwd[1] * 8.0f / 64.0f, 0.0f);
                        }
                        else
                        {
                            cvx = Mathf.Min(cvx + pfwd[1], 0.0f);
                        }

                        //通常状態へ
                        if ((cvx >= 0.0f || ice > 0 && cvx >= -1.0f) && atnum == Enum.MyAttackNums.None)
                        {
                            run = 0;
                        }

                    }
                    else //通常状態
                    {

                        //減速（氷運動）
                        if (ice > 0)
                        {
                            cvx = Mathf.Min(cvx + pfwd[0] / 64.0f, 0.0f);
                        }
                        else
                        {
                            cvx = Mathf.Min(cvx + pfwd[0], 0.0f);
                        }

                    }

                }

            }
            else //攻撃中はジャンプ中以外で横移動を停止させる
            {

                // While attacking on the ground or sitting, direction input is ignored and
                // momentum only brakes, at the same rates.
                if (cvx > 0.0f)
                {

                    //ダッシュ状態
                    if (run != 0 || runjump != 0 || runat != 0)
                    {

                        //減速（氷運動）
                        if (ice > 0)
                        {
                            cvx = Mathf.Max(cvx - pfwd[1] * 8.0f / 64.0f, 0.0f);
                        }
                        else
                        {
                            cvx = Mathf.Max(cvx - pfwd[1], 0.0f);
                        }

                        //通常状態へ
                        if ((cvx <= 0.0f || ice > 0 && cvx <= 1.0f) && atnum == Enum.MyAttackNums.None)
                        {
                            run = 0;
                        }

                    }
                    else //通常状態
                    {

                        //減速（氷運動）
                        if (ice > 0)
                        {
                            cvx = Mathf.Max(cvx - pfwd[0] / 64.0f, 0.0f);
                        }
                        else
                        {
                            cvx = Mathf.Max(cvx - pfwd[0], 0.0f);
                        }

                    }

                }
                else if (cvx < 0.0f)
                {

                    //ダッシュ状態
                    if (run != 0 || runjump != 0 || runat != 0)
                    {

                        //減速（氷運動）
                        if (ice > 0)
                        {
                            cvx = Mathf.Min(cvx + pfwd[1] * 8.0f / 64.0f, 0.0f);
                        }
                        else
                        {
                            cvx = Mathf.Min(cvx + pfwd[1], 0.0f);
                        }

                        //通常状態へ
                        if ((cvx >= 0.0f || ice > 0 && cvx >= -1.0f) && atnum == Enum.MyAttackNums.None)
                        {
                            run = 0;
                        }

                    }
                    else //通常状態
                    {

                        //減速（氷運動）
                        if (ice > 0)
                        {
                            cvx = Mathf.Min(cvx + pfwd[0] / 64.0f, 0.0f);
                        }
                        else
                        {
                            cvx = Mathf.Min(cvx + pfwd[0], 0.0f);
                        }

                    }

                }
            }

        }



        //しゃがみ（攻撃中はしゃがまない、空中はしゃがめない）

        if (atnum == Enum.MyAttackNums.None)
        {

            if (jump == Enum.MyJumps.Stand)
            {

                // Sitting needs SHB.ret_cansit and standing up needs SHB.ret_canstand, both from
                // the last collision pass. When blocked, the posture simply stays.
                if (Game_GetButton.btn[id, 0, 1] && !sit)
                {

                    //しゃがむ
                    if (SHB.ret_cansit)
                    {

                        //効果音
                        soundM.sePlay(Enum.SE.Pl_Sit, 0.075f * Title_ButtonCtrl.sevol);

                        //当たり判定
                        hitpack = Enum.MyHitPacks.Sit;
                        UpdateHit();

                        //姿勢
                        sit = true;

                    }

                }
                else if (!Game_GetButton.btn[id, 0, 1] && sit)
                {

                    //立つ
                    if (SHB.ret_canstand)
                    {

                        //当たり判定
                        hitpack = Enum.MyHitPacks.Stand;
                        UpdateHit();

                        //姿勢
                        sit = false;

                    }

                }

            }
            else
            {

                //強制的に立たせる
                if (sit)
                {

                    //立つ
                    hitpack = Enum.MyHitPacks.Stand;
                    // Airborne players are forced upright without checking ret_canstand.
                    UpdateHit();

                    //姿勢
                    sit = false;

                }

            }

        }



        //走り状態取得
        if (jump != Enum.MyJumps.Jump)
        {
            // runjump is cleared only after the run code above has had its chance to resume a run
            // on the landing frame; runat likewise after an attack.
            runjump = 0;
        }
        if (atnum == Enum.MyAttackNums.None)
        {
            runat = 0;
        }



        //運動

        //敵乗り設定
        if (join)
        {

            //降下さす
            cvy -= 0.25f;
            // During a comeback revival the fall is a fixed 0.25 per frame, capped at -5,
            // regardless of the performance tables.
            if (cvy < -5.0f)
            {
                cvy = -5.0f;
            }

        }
        else
        {

            //ステップキック特殊
            if (atnum == Enum.MyAttackNums.Step
                && pfas[(int)atnum - 1] <= attime && attime < pfac[(int)atnum - 1])
            {

                // Step's active window uses half gravity (0.125) and Drill's a quarter (0.0625);
                // both are capped at -5.
                cvy -= 0.125f;
                if (cvy < -5.0f)
                {
                    cvy = -5.0f;
                }

            }
            else if (atnum == Enum.MyAttackNums.Drill
                && pfas[(int)atnum - 1] <= attime && attime < pfac[(int)atnum - 1])
            {

                cvy -= 0.0625f;
                if (cvy < -5.0f)
                {
                    cvy = -5.0f;
                }

            }
            else if (atnum == Enum.MyAttackNums.Drop
                && pfas[(int)atnum - 1] <= attime && attime < pfac[(int)atnum - 1])
            {

                //墜撃中は降下させない

            } else
            {
                //降下さす
                if (run != 0)
                {
                    // Ordinary gravity is pffd per frame, capped at -pffl * pffd; with defaults
                    // both tables give 0.25 and -5. Only run selects the dash table here, not
                    // runjump or runat.
                    cvy -= pffd[1];
                    if (cvy < -pffl[1] * pffd[1])
                    {
                        cvy = -pffl[1] * pffd[1];
                    }
                }
                else
                {
                    cvy -= pffd[0];
                    if (cvy < -pffl[0] * pffd[0])
                    {
                        cvy = -pffl[0] * pffd[0];
                    }
                }

            }

        }

    }



    //キャラ
    public void SetChara()
    {
        // Called by ResetStatus on every reset. It refreshes the character display through bgWJ,
        // makes sure the shared cache holds two sprite sets, resets all performance values and
        // copies the selected set into Chr. Any SetPerf value set before a reset is overwritten.
        bgWJ.ChangeMyChr(id);

        // 配列を保存しておく静的変数を設けてみた。
        // 2キャラを交替で使っていればリソース読み込みが不要になる【配列が一度作られただけで残ってる ＝ Resources.LoadAll が重い】

        if (b_Chr.Count < 2)
        {
            //リソース取得
            Sprite[] sps = Resources.LoadAll<Sprite>("Images/gchara/");

            //差し替え
            for (int ix = b_Chr.Count; ix < 2; ++ix)
            {
                // The loop starts from the current cache size, so a partly filled cache is
                // completed rather than rebuilt. Each set gets its own 92-entry array.
                Sprite[] lchrs = new Sprite[92];

                for (int cnt = 0; cnt < 92; cnt++)
                {
                    // Names are 'pl' + three-digit set number + '_' + frame; set 1 frame 26 is
                    // 'pl001_26'. Array.Find runs the lambda right away, so it sees the current ix
                    // and cnt. It returns null for a missing name, leaving that slot empty.
                    lchrs[cnt] = Array.Find(sps, (sprite) => sprite.name.Equals("pl" + ix.ToString("D3") + "_" + cnt.ToString()));
                }
                b_Chr.Add(lchrs);
            }
        }

        //パフォーマンス設定
        pfws[0] = 2.0f;
        // Dash values are derived from walking ones: top speed 2 * 1.5 = 3, acceleration 2 * 1.5 /
        // 8 = 0.375.
        pfws[1] = pfws[0] * 1.5f;
        pfwd[0] = 2.0f;
        pfwd[1] = pfwd[0] * 1.5f / 8.0f;
        // Both jump and fall tables use the same values: strength 26 and gravity 0.25 give cvy 6.5
        // at takeoff, and fall limit 20 gives a cap of -5.
        pfjh[0] = 26.0f;
        pfjh[1] = pfjh[0];
        pffl[0] = 20.0f;
        pffl[1] = pffl[0];
        pffd[0] = 0.25f;
        pffd[1] = pffd[0];

        // Each timing slot is indexed by (int)atnum - 1 and holds the spawn, active-end and end
        // frames. Slot 0, for example, spawns at 2, stops being active at 6 and ends at 8.
        pfas[0] = 2;
        pfac[0] = 6;
        pfae[0] = 8;

        pfas[1] = 4;
        pfac[1] = 8;
        pfae[1] = 16;

        pfas[2] = 4;
        pfac[2] = 8;
        pfae[2] = 30;

        // Slot 3 starts at 1000000000, so counting from 0 never reaches its start or end during
        // play. Slots 5 and 10 have an active end of 1000000000, so their active part lasts until
        // Normal sets attime to pfac directly.
        pfas[3] = 1000000000;
        pfac[3] = 1000000002;
        pfae[3] = 1000000004;

        pfas[4] = 4;
        pfac[4] = 8;
        pfae[4] = 30;

        pfas[5] = 8;
        pfac[5] = 1000000000;
        pfae[5] = 1000000008;

        pfas[6] = 8;
        pfac[6] = 40;
        pfae[6] = 48;

        pfas[7] = 4;
        pfac[7] = 20;
        pfae[7] = 28;

        pfas[8] = 4;
        pfac[8] = 68;
        pfae[8] = 84;

        pfas[9] = 8;
        pfac[9] = 40;
        pfae[9] = 48;

        pfas[10] = 4;
        pfac[10] = 1000000000;
        pfae[10] = 1000000008;

        pfsh[0] = 36.0f;

        //キャラ設定
        for (int cnt = 0; cnt < b_Chr[(int)Game_WarpJudge.plchara[id]].Length; cnt++)
        {
            // Chr is filled element by element from the cached set chosen by plchara[id]. The
            // cache holds two sets, so that value has to be 0 or 1.
            Chr[cnt] = b_Chr[(int)Game_WarpJudge.plchara[id]][cnt];
        }

    }



    //ステータスリセット
    public void ResetStatus(bool dooroutf, bool joinf,
        GameObject startlayer, float startx, float starty, int starth)
    {

        //継承
        if (mySR == null)
        {

            //クラスのインスタンス化
            SHB = new Game_SpHitBG();
            // Runs once per instance. mySR stays null until this block assigns it, so the lookups
            // and the Game_SpHitBG instance are created only on the first reset.
            SHB.SetEC(null);

            //継承
            mySR = transform.Find("Sprite").GetComponent<SpriteRenderer>();
            myBC = GetComponent<BoxCollider2D>();

            flpFB = GameObject.Find("ScrollParent").transform.Find("FieldParent").GetComponent<Game_FieldBorn>();

            // The partner's object name comes from id: (id + 1) % 2 + 1 gives 'My_2P' for id 0 and
            // 'My_1P' for id 1. SetID therefore has to run before the first ResetStatus.
            ptMC = GameObject.Find("ScrollParent").transform.Find("My_" + ((id + 1) % 2 + 1) + "P").GetComponent<Game_MyCtrl>();

            enpEB = GameObject.Find("ScrollParent").transform.Find("EnemyParent").GetComponent<Game_EnemyBorn>();

            bgWJ = GameObject.Find("ScrollParent").GetComponent<Game_WarpJudge>();

            soundM = GameObject.Find("SoundManager").GetComponent<SoundManager>();

        }



        //キャラ設定
        SetChara();

        //調整

        //時間
        time = 0;

        //状態
        hitpack = Enum.MyHitPacks.Stand;
        // The standing hitbox is restored before any position work. UpdateHit also resizes the
        // collider and LiftCol.
        UpdateHit();

        //攻撃
        atnum = Enum.MyAttackNums.None;
        athoko = Enum.MyAttackHokos.Front;
        attime = 0;
        atwalklock = false;
        atdualfalllock = false;
        atcharge = 0;
        atheat = 0;
        atid = 0;

        //ジャンプ
        jump = Enum.MyJumps.Stand;
        jump_hojoc = 0;

        //走り
        run = 0;
        runjump = 0;
        runat = 0;

        //しゃがみ
        sit = false;

        //被ダメージ
        damage = 0;

        //無敵状態
        mutekida = 0;
        mutekid = 0;
        mutekip = 0;

        //死亡
        die = Enum.MyDies.Live;
        if (dooroutf)
        {
            // dooroutf gives 8 frames of entry pose, during which Update skips input and
            // collision.
            doorout = 8;
        }
        else
        {
            doorout = 0;
        }

        //クリア
        clear = Enum.MyClears.NotClear;

        //カムバック
        comeback = 0;

        //敵乗り
        join = false;

        //氷
        ice = 0;

        //コンベア
        conv = 0;

        //向き
        hoko = starth;

        //移動
        if (startlayer.tag == "Field") //フィールド用の移動深度補正
        {

            //座標
            x = startx * 16.0f + 16.0f + 8.0f + startlayer.GetComponent<Game_FieldCtrl>().GetPosX();
            // Field start: startx and starty are 16-unit tiles, with starty counted down from the
            // top row. Example with startx 3, starty 0, FieldH 15: x = 48 + 24 + PosX = 72 + PosX,
            // y = (15 - 2) * 16 + 16 + PosY = 224 + PosY.
            y = (startlayer.GetComponent<Game_FieldCtrl>().GetFieldH() - 1 - starty - 1) * 16.0f + 16.0f + startlayer.GetComponent<Game_FieldCtrl>().GetPosY();

        } else //敵用移動深度補正
        {

            //座標
            x = startx * 16.0f + startlayer.GetComponent<Game_EnemyCtrl>().GetPosX();
            // Enemy start: 16-unit steps from the enemy's position, with starty measured downward.
            y = -starty * 16.0f + startlayer.GetComponent<Game_EnemyCtrl>().GetPosY();

        }
        vx = 0.0f;
        vy = 0.0f;

        cvx = 0.0f;
        cvy = 0.0f;

        layer = startlayer;

        //ボタン入力
        for (int cnt = 0; cnt < btn_hojoc.Length; cnt++)
        {
            btn_hojoc[cnt] = 0;
        }
        for (int cnt = 0; cnt < btn_hojoc_dash.Length; cnt++)
        {
            btn_hojoc_dash[cnt] = 0;
        }

        //描画
        anchr = 0;
        antime[0] = 180;
        if (hoko == 1)
        {
            antime[1] = 7;
        } else
        {
            antime[1] = 0;
        }
        antime[2] = 7;
        antime[3] = 7;
        antime[4] = -1;
        antime[5] = -1;
        antime[6] = 0;
        if (sit)
        {
            antime[7] = 5;
        } else
        {
            antime[7] = 0;
        }

        //敵乗り設定
        if (joinf)
        {

            //無敵状態
            mutekid = 120;
            // Comeback revival gives 120 frames of mutekid and mutekip, 300 frames of comeback
            // flight and join set. The start values are used as plain coordinates, replacing the
            // tile conversion above; the death branch passes positions built from the scroll.
            mutekip = 120;

            //ジャンプ
            jump = Enum.MyJumps.Jump;

            //カムバック
            comeback = 300;
            join = true;

            //座標
            x = startx;
            y = starty;

        }

        //エフェクト発生
        enpEB.EnemyBorn(-1, null, -1,
            Enum.EnemyNums.Pe_Camera,
            layer,
            x, y,
            new GameObject[] { this.gameObject, null },
            new float[] { -1 },
            false);

        // Both effects are spawned after the position is final, with this object in the first
        // GameObject slot. Pe_Kick gets id * 16 + atid with atid just reset to 0.
        enpEB.EnemyBorn(-1, null, -1,
            Enum.EnemyNums.Pe_Kick,
            layer,
            x, y,
            new GameObject[] { this.gameObject, null },
            new float[] { id * 16 + atid },
            false);

    }



    //座標更新
    public void UpdatePos()
    {
        // Positions are snapped to half units and scaled by 0.01. For x 100.3: Mathf.Round(200.6)
        // = 201, times 0.005 gives 1.005. Only the local position changes, so it is relative to
        // the parent.
        this.transform.localPosition
            = new Vector3(
                Mathf.Round(x * 2.0f) * 0.005f,
                Mathf.Round(y * 2.0f) * 0.005f,
                0.0f);
    }

    public void UpdateSpritePos(float x, float y)
    {
        // Offsets the child sprite inside the player object; Update always passes (0, 0).
        this.mySR.transform.localPosition
            = new Vector3(x, y, 0.0f);
    }

    public void UpdateHit()
    {
        // Rebuilds the terrain probes, the LiftCol collider and the BoxCollider2D from hitpack.
        // Each call allocates new bghitx and bghity arrays, so values written through SetBGHitX or
        // SetBGHitY last only until the next call.
        switch (hitpack)
        {
            case Enum.MyHitPacks.Stand: //立ち（待機・しゃがみ・歩行・ステップキック数種・スライディング数種・墜撃）
                {
                    //地形判定
                    bghitx = new float[9] { -8.0f, +7.0f, -8.0f, +7.0f, -8.0f, -8.0f, +7.0f, +7.0f, 0.0f };
                    bghity = new float[9] { -16.0f, -16.0f, +15.0f, +15.0f, -16.0f, +15.0f, -16.0f, +15.0f, 0.0f };

                    //オブジェクト判定
                    obhitx = 0.0f;
                    obhity = 0.0f;
                    obhitw = 16.0f;
                    obhith = 32.0f;
                    break;
                }

            case Enum.MyHitPacks.Sit: //しゃがみ
                {
                    //地形判定
                    bghitx = new float[9] { -8.0f, +7.0f, -8.0f, +7.0f, -8.0f, -8.0f, +7.0f, +7.0f, 0.0f };
                    // Sitting lowers the top probes to -1 and the centre probe to -8. The comeback
                    // overlap test probes around that centre.
                    bghity = new float[9] { -16.0f, -16.0f, -01.0f, -01.0f, -16.0f, -01.0f, -16.0f, -01.0f, -08.0f };

                    //オブジェクト判定
                    obhitx = 0.0f;
                    obhity = -8.0f;
                    obhitw = 16.0f;
                    obhith = 16.0f;
                    break;
                }

            case Enum.MyHitPacks.Step: //立ち（ステップキック）
                {
                    //地形判定
                    bghitx = new float[9] { -8.0f, +7.0f, -8.0f, +7.0f, -8.0f, -8.0f, +7.0f, +7.0f, 0.0f };
                    // Step and Sliding keep the standing terrain probes and change only the object
                    // box.
                    bghity = new float[9] { -16.0f, -16.0f, +15.0f, +15.0f, -16.0f, +15.0f, -16.0f, +15.0f, 0.0f };

                    //オブジェクト判定
                    obhitx = 0.0f;
                    obhity = 0.0f;
                    obhitw = 16.0f;
                    obhith = 16.0f;
                    break;
                }

            case Enum.MyHitPacks.Sliding: //しゃがみ（スライディング数種）
                {
                    //地形判定
                    bghitx = new float[9] { -8.0f, +7.0f, -8.0f, +7.0f, -8.0f, -8.0f, +7.0f, +7.0f, 0.0f };
                    bghity = new float[9] { -16.0f, -16.0f, +15.0f, +15.0f, -16.0f, +15.0f, -16.0f, +15.0f, 0.0f };

                    //オブジェクト判定
                    obhitx = 0.0f;
                    obhity = -8.0f;
                    obhitw = 16.0f;
                    obhith = 16.0f;
                    break;
                }
        }

        //深度補正
        bghitx[0] += 2.0f;
        // Edge probes are pulled inward: the bottom points by 2, the top points by 4, and the side
        // points by 4 vertically. For the standing pack the bottom pair ends at x -6 and 5 and the
        // side pairs at y -12 and 11.
        bghitx[1] -= 2.0f;
        bghitx[2] += 4.0f;
        bghitx[3] -= 4.0f;
        bghity[4] += 4.0f;
        bghity[5] -= 4.0f;
        bghity[6] += 4.0f;
        bghity[7] -= 4.0f;

        //フィールド判定更新
        transform.Find("LiftCol").localPosition = new UnityEngine.Vector3(
            (bghitx[0] + bghitx[1] + 1) / 2,
            (bghity[0] + bghity[1]) / 2 - 1,
            0.0f);
        // LiftCol is a 1-unit strip under the feet spanning the bottom probes. With the standing
        // pack it sits at (0, -17) with width 12.
        transform.Find("LiftCol").GetComponent<BoxCollider2D>().size = new UnityEngine.Vector2(
            Mathf.Abs(-bghitx[0] + bghitx[1]) + 1,
            1);


        //オブジェクト深度補正
        obhitw -= 8.0f;
        // The object box shrinks by 8 on each axis before it is applied. The standing 16 x 32 box
        // becomes 8 x 24, and the other packs become 8 x 8.
        obhith -= 8.0f;

        //オブジェクト判定更新
        this.myBC.offset = new Vector2(obhitx, obhity);
        this.myBC.size = new Vector2(this.obhitw, this.obhith);
    }



    //アニメ
    public void SetAnit_Jump()
    {
        // Read by the Jump animation branch, which shows Chr[15] while this counter is above 8.
        antime[4] = 12;
    }

    public void SetAnit_Squat()
    {
        // The standing branches decrement this before reading it, so a value of 4 gives three
        // frames of Chr[20], unless a turn clears it first.
        antime[6] = 4;
    }



    //パフォーマンス
    public void SetPerfWalkSpeed(int pt, float val)
    {
        // Each performance setter writes one index of a table. SetChara resets every table on each
        // ResetStatus, so values set earlier do not survive a reset.
        this.pfws[pt] = val;
    }

    public void SetPerfWalkDash(int pt, float val)
    {
        this.pfwd[pt] = val;
    }

    public void SetPerfJumpHeight(int pt, float val)
    {
        this.pfjh[pt] = val;
    }

    public void SetPerfFallLimit(int pt, float val)
    {
        this.pffl[pt] = val;
    }

    public void SetPerfFallDash(int pt, float val)
    {
        this.pffd[pt] = val;
    }

    public void SetPerfAttackStart(int pt, int val)
    {
        // pt is (int)atnum - 1 for the attack timing tables, which have 11 slots.
        this.pfas[pt] = val;
    }

    public void SetPerfAttackCenter(int pt, int val)
    {
        this.pfac[pt] = val;
    }

    public void SetPerfAttackEnd(int pt, int val)
    {
        this.pfae[pt] = val;
    }

    public void SePerfSpringHeight(int pt, float val)
    {
        this.pfsh[pt] = val;
    }



    //変数操作
    public void SetID(int val)
    {
        // Must be set before the first ResetStatus, because the partner lookup and all input reads
        // use it.
        this.id = val;
    }
    public void SetTime(int val)
    {
        this.time = val;
    }

    public void SetAttackNum(Enum.MyAttackNums val)
    {
        this.atnum = val;
    }

    public void SetAttackHoko(Enum.MyAttackHokos val)
    {
        this.athoko = val;
    }

    public void SetAttackTime(int val)
    {
        this.attime = val;
    }

    public void SetAttackWalkLock(bool val)
    {
        this.atwalklock = val;
    }

    public void SetAttackDualFallLock(bool val)
    {
        this.atdualfalllock = val;
    }

    public void SetAttackCharge(int val)
    {
        this.atcharge = val;
    }

    public void SetAttackHeat(int val)
    {
        this.atheat = val;
    }

    public void SetAttackID(int val)
    {
        this.atid = val;
    }

    public void SetJump(Enum.MyJumps val)
    {
        this.jump = val;
    }

    public void SetJumpHojoCount(int val)
    {
        this.jump_hojoc = val;
    }

    public void SetRun(int val)
    {
        this.run = val;
    }

    public void SetRunJump(int val)
    {
        this.runjump = val;
    }

    public void SetRunAttack(int val)
    {
        this.runat = val;
    }

    public void SetSit(bool val)
    {
        this.sit = val;
    }

    public void SetDamage(int val)
    {
        this.damage = val;
    }

    public void SetMutekiDamageAttack(int val)
    {
        this.mutekida = val;
    }

    public void SetMutekiDamage(int val)
    {
        this.mutekid = val;
    }

    public void SetMutekiPress(int val)
    {
        this.mutekip = val;
    }

    /// <summary>
    /// Update runs the death start step only while cvx is exactly 0. With a nonzero cvx the step is
    /// skipped and cvy keeps counting from its current value.
    /// </summary>
    public void SetDie(Enum.MyDies val)
    {
        this.die = val;
    }

    public void SetDoorOut(int val)
    {
        this.doorout = val;
    }

    public void SetClear(Enum.MyClears val)
    {
        this.clear = val;
    }

    /// <summary>
    /// A positive value starts comeback flight on the next play frame, once die is Live, doorout is
    /// zero or less and clear is NotClear.
    /// </summary>
    public void SetComeBack(int val)
    {
        this.comeback = val;
    }

    public void SetJoin(bool val)
    {
        this.join = val;
    }

    public void SetIce(int val)
    {
        this.ice = val;
    }

    public void SetConveyor(int val)
    {
        this.conv = val;
    }

    public void SetHoko(int val)
    {
        this.hoko = val;
    }

    public void SetPosX(float val)
    {
        this.x = val;
    }

    public void SetPosY(float val)
    {
        this.y = val;
    }

    public void SetVecX(float val)
    {
        this.vx = val;
    }

    public void SetVecY(float val)
    {
        this.vy = val;
    }

    public void SetCVecX(float val)
    {
        this.cvx = val;
    }

    public void SetCVecY(float val)
    {
        this.cvy = val;
    }

    public void SetLayer(GameObject val)
    {
        this.layer = val;
    }

    public void SetButtonHojoCount(int pt, int val)
    {
        this.btn_hojoc[pt] = val;
    }

    public void SetButtonHojoCountDash(int pt, int val)
    {
        this.btn_hojoc_dash[pt] = val;
    }

    public void SetAnimeChara(int val)
    {
        this.anchr = val;
    }

    public void SetAnimeTime(int pt, int val)
    {
        this.antime[pt] = val;
    }

    public void SetHitPack(Enum.MyHitPacks val)
    {
        this.hitpack = val;
    }

    /// <summary>
    /// Writes into the current probe array; the next UpdateHit replaces the array and the value is
    /// lost.
    /// </summary>
    public void SetBGHitX(int pt, float val)
    {
        this.bghitx[pt] = val;
    }

    public void SetBGHitY(int pt, float val)
    {
        this.bghity[pt] = val;
    }

    public void SetObjectHitX(float val)
    {
        this.obhitx = val;
    }

    public void SetObjectHitY(float val)
    {
        this.obhity = val;
    }

    public void SetObjectHitW(float val)
    {
        this.obhitw = val;
    }

    public void SetObjectHitH(float val)
    {
        this.obhith = val;
    }



    //変数参照
    public bool GetEnabled(bool dieflag)
    {
        // With dieflag false only the global alive flag for this id counts, which is how Update
        // uses it. With true, the player must also be Live and out of comeback.
        if (dieflag)
        {
            return Game_WarpJudge.pllive[this.id]
                && this.die == Enum.MyDies.Live && !(this.comeback > 0);
        }
        return Game_WarpJudge.pllive[this.id];
    }

    /// <summary>
    /// The array getters index directly. A pt outside the table size (2 for movement, 11 for attack
    /// timings) throws IndexOutOfRangeException.
    /// </summary>
    public float GetPerfWalkSpeed(int pt)
    {
        return this.pfws[pt];
    }

    public float GetPerfWalkDash(int pt)
    {
        return this.pfwd[pt];
    }

    public float GetPerfJumpHeight(int pt)
    {
        return this.pfjh[pt];
    }

    public float GetPerfFallLimit(int pt)
    {
        return this.pffl[pt];
    }

    public float GetPerfFallDash(int pt)
    {
        return this.pffd[pt];
    }

    public int GetPerfAttackStart(int pt)
    {
        return this.pfas[pt];
    }

    public int GetPerfAttackCenter(int pt)
    {
        return this.pfac[pt];
    }

    public int GetPerfAttackEnd(int pt)
    {
        return this.pfae[pt];
    }

    public float GetPerfSpringHeight(int pt)
    {
        return this.pfsh[pt];
    }



    public int GetID()
    {
        return this.id;
    }

    public int GetTime()
    {
        return this.time;
    }

    public Enum.MyAttackNums GetAttackNum()
    {
        return this.atnum;
    }

    public Enum.MyAttackHokos GetAttackHoko()
    {
        return this.athoko;
    }

    public int GetAttackTime()
    {
        return this.attime;
    }

    public bool GetAttackWalkLock()
    {
        return this.atwalklock;
    }

    public bool GetAttackDualFallLock()
    {
        return this.atdualfalllock;
    }

    public int GetAttackCharge()
    {
        return this.atcharge;
    }

    public int GetAttackHeat()
    {
        return this.atheat;
    }

    public int GetAttackID()
    {
        return this.atid;
    }

    public Enum.MyJumps GetJump()
    {
        return this.jump;
    }

    public int GetJumpHojoCount()
    {
        return this.jump_hojoc;
    }

    public int GetRun()
    {
        return this.run;
    }

    public int GetRunJump()
    {
        return this.runjump;
    }

    public int GetRunAttack()
    {
        return this.runat;
    }

    public bool GetSit()
    {
        return this.sit;
    }

    public int GetDamage()
    {
        return this.damage;
    }

    public int GetMutekiDamageAttack()
    {
        return this.mutekida;
    }

    public int GetMutekiDamage()
    {
        return this.mutekid;
    }

    public int GetMutekiPress()
    {
        return this.mutekip;
    }

    public Enum.MyDies GetDie()
    {
        return this.die;
    }

    public int GetDoorOut()
    {
        return this.doorout;
    }

    public Enum.MyClears GetClear()
    {
        return this.clear;
    }

    public int GetComeBack()
    {
        return this.comeback;
    }

    public bool GetJoin()
    {
        return this.join;
    }

    public int GetIce()
    {
        return this.ice;
    }

    public int GetConveyor()
    {
        return this.conv;
    }

    public int GetHoko()
    {
        return this.hoko;
    }

    public float GetPosX()
    {
        return this.x;
    }

    public float GetPosY()
    {
        return this.y;
    }

    public float GetVecX()
    {
        return this.vx;
    }

    public float GetVecY()
    {
        return this.vy;
    }

    public float GetCVecX()
    {
        return this.cvx;
    }

    public float GetCVecY()
    {
        return this.cvy;
    }
    
    public GameObject GetLayer()
    {
        return this.layer;
    }

    public int GetButtonHojoCount(int pt)
    {
        return this.btn_hojoc[pt];
    }

    public int GetButtonHojoCountDash(int pt)
    {
        return this.btn_hojoc_dash[pt];
    }

    public int GetAnimeChara()
    {
        return this.anchr;
    }

    public int GetAnimeTime(int pt)
    {
        return this.antime[pt];
    }

    public Enum.MyHitPacks GetHitPack()
    {
        return this.hitpack;
    }

    public float GetBGHitX(int pt)
    {
        return this.bghitx[pt];
    }

    public float GetBGHitY(int pt)
    {
        return this.bghity[pt];
    }

    public float GetObjectHitX()
    {
        return this.obhitx;
    }

    public float GetObjectHitY()
    {
        return this.obhity;
    }

    public float GetObjectHitW()
    {
        return this.obhitw;
    }

    public float GetObjectHitH()
    {
        return this.obhith;
    }

    public Game_SpHitBG GetSHB()
    {
        return this.SHB;
    }

    public float GetLiftHeight()
    {
        // Midpoint of the two bottom probes' y offsets. Every hitpack sets both to -16, so after
        // UpdateHit this returns -16.
        return (bghity[0] + bghity[1]) / 2;
    }
}
