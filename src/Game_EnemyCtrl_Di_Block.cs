/*
 * Runs a boss enemy as a per-frame state machine. The current state is kept in act[1] as a float
 * cast of Enum.EnemyDiBlockActs, and act[2] counts frames down within that state. After an opening
 * wait, the enemy makes pairs of jumps: across the buildings, straight up, or down through the
 * floor. It then either summons and throws a big block, fires a volley of small blocks, or jumps
 * again. EBUnique sets stats, the hitbox and the sprite at spawn and settles the enemy onto the
 * background. Unique then updates state, motion and pose every frame, and the Extra lap raises
 * life, shortens phases and lengthens throws.
 */
using UnityEngine;
using System.Linq;

public class Game_EnemyCtrl_Di_Block : Game_EnemyCtrl
{

  /// <summary>
  /// The time == 0 branch does the one-time setup on the first call. Every call after that runs the
  /// state switch, then movement, then sprite selection, in that order, so the pose always reflects
  /// the state and countdown left by this frame's logic.
  /// </summary>
  protected override void Unique() {
    if (time == 0) {
      //初めて見ると会話
      bool _WTFlag =  (Game_HelpTalk.endtalkflag[7]);
      // The talk is skipped on non-Normal laps and when stage select is active.
      if (Game_WarpJudge.lap == Enum.Laps.Normal && !Game_WarpJudge.stageselflag && !_WTFlag) {
        // Screen-relative X for the talk: world x, minus 200, minus the current scroll, then
        // rounded.
        int _Sx = Mathf.RoundToInt(x - 200 - Game_FieldScrl.scrollx);
        //会話開始
        bgHT.StartTalk(7, _Sx);
      }//会話開始

      //変数初期化
      cvx = 0;
      cvy = 0;
      // The enemy starts in StartWait with a 32-frame countdown before its first decision.
      act[1] = (float)Enum.EnemyDiBlockActs.StartWait;
      act[2] = 32;
    }//変数初期化

    // vx and vy are rebuilt from zero every frame, from gravity, cvx/cvy and the collision step,
    // so only cvx and cvy carry velocity between frames.
    vx = 0;
    vy = 0;

    // A dying enemy skips all state logic and sprite updates and runs only DeadHumanBoss.
    if (die == false)
    {
  //動作
  switch((Enum.EnemyDiBlockActs)act[1])
  {
  //スタート待機行動
  case Enum.EnemyDiBlockActs.StartWait:
    //タイムカウント減算
    act[2]--;
    // Decision after the wait: Random.Range(0, 3) gives 0 or 1 (2/3) for HorJump. A 2 (1/3) gives
    // UpJump when y < 96, otherwise DownJump. act[2] = 9 yields exactly two jumps, since a jump
    // fires when act[2] % 8 == 1, that is at 9 and at 1, and the count only drops while standing.
    if (act[2] <= 0) {
      //ランダム獲得
      int _rand = UnityEngine.Random.Range(0, 3);
      //プレイヤー位置更新
      UpdateTarget(Enum.EnemyTargetUpdates.XNear);
      //向き获得
      hoko = (int)Mathf.Sign(myMC[target].GetPosX() - x);
      //行動決定
      if (_rand < 2) { act[1] = (float)Enum.EnemyDiBlockActs.HorJump; }//水平ジャンプ行動へ
      else if (y < 96) { act[1] = (float)Enum.EnemyDiBlockActs.UpJump; }//上ジャンプ行動へ
      else { act[1] = (float)Enum.EnemyDiBlockActs.DownJump; }//下ジャンプ行動へ
      //タイムカウント设置
      act[2] = 9;
    }
    break;
  //水平ジャンプ行動_ビルの中を狙った水平ジャンプ2度を挟んでから次行動へ
  case Enum.EnemyDiBlockActs.HorJump: if (jump == Enum.MyJumps.Stand)
    {
      //ビル中央へ位置補正
      if (act[2] % 8 == 1) {
        // Before each jump, x snaps to one of three building centres, (k*8+5.5)*16, which gives
        // 88, 216 or 344. The thresholds lie 3 tiles either side of half of GetRootW(), times 16
        // pixels.
        if (x < (flpFB.GetRootW() / 2 - 3) * 16) { x = (0 * 8 + 5.5f) * 16; }//左端ビルを覆う
        else if (x < (flpFB.GetRootW() / 2 + 3) * 16) { x = (1 * 8 + 5.5f) * 16; }//中間ビルを覆う
        else { x = (2 * 8 + 5.5f) * 16; }//右端ビルを覆う
      }

      //速度0化
      cvx = 0;
      //向き获得
      hoko = (int)Mathf.Sign(myMC[target].GetPosX() - x);
      //カウント奇数でジャンプ動作
      if (act[2] % 8 == 1) {
        //効果音
        soundM.sePlay(Enum.SE.En_Jump, 0.075f * Title_ButtonCtrl.sevol);
        //ジャンプ中
        jump = Enum.MyJumps.Jump;
        //着地ビル獲得
        int _rand;
        // Landing building: from an outer building the target is always the middle one (1). From
        // the middle, Random.Range(0, 2) * 2 gives the left (0) or right (2) building with equal
        // odds.
        if (x < (flpFB.GetRootW() / 2 - 3) * 16) { _rand = 1; }//左端ビルを覆う->中間
        else if (x < (flpFB.GetRootW() / 2 + 3) * 16) { _rand = UnityEngine.Random.Range(0, 2) * 2; }//中間ビルを覆う->左右
        else { _rand = 1; }//右端ビルを覆う->中間
        //対象位置上方->確率着地
        if (y < 96) {
          // When y < 96, horizontal speed is the distance to the target centre over 32, clamped to
          // ±8. For example, from 216 to 88 gives -128/32 = -4.
          cvx = Mathf.Min(Mathf.Max(-8, ((_rand * 8 + 5.5f) * 16 - x) / 32), 8);
        }
        //左端ビル->対象位置1ビル離れ->中のみ
        //中間ビル->対象位置1ビル離れ->除く確率着地
        //右端ビル->対象位置1ビル離れ->中のみ
        //左端ビル->対象位置2ビル離れ->左右
        //中間ビル->対象位置2ビル離れ->左右
        //右端ビル->対象位置2ビル離れ->左右
        //スタート位置<-着地>スタート位置<-着地>スタート位置
        else if ((x < (flpFB.GetRootW() / 2 - 3) * 16 && _rand == 2) ||
        (x >= (flpFB.GetRootW() / 2 + 3) * 16 && _rand == 0) ) {
          // Outer-to-opposite-outer jumps also divide by 32. From 88 to 344, 256/32 = 8, which
          // sits exactly at the clamp.
          cvx = Mathf.Min(Mathf.Max(-8, ((_rand * 8 + 5.5f) * 16 - x) / 32), 8);
        }//対象位置同ビル->中のみ
        else if (_rand == 1) {
          // Jumps toward the middle divide by 36 (88 to 216: 128/36 ≈ 3.56). The remaining case,
          // middle to an outer building, divides by 28 (216 to 88: -128/28 ≈ -4.57), so the jump
          // distances differ by route.
          cvx = Mathf.Min(Mathf.Max(-8, ((_rand * 8 + 5.5f) * 16 - x) / 36), 8);
        }//対象位置別ビル->左右
        else { cvx = Mathf.Min(Mathf.Max(-8, ((_rand * 8 + 5.5f) * 16 - x) / 28), 8); }
        //ジャンプ力设置
        cvy = 16 * pffd;
      }
      //タイムカウント減算
      act[2]--;
      //カウント0行動
      if (act[2] <= 0) {
        //ランダム獲得
        int _rand = UnityEngine.Random.Range(0, 16);
        //近い確率：4/16
        if (_rand < 4) {
          //ランダム獲得
          _rand = UnityEngine.Random.Range(0, 3);
          //プレイヤー位置更新
          UpdateTarget(Enum.EnemyTargetUpdates.XNear);
          //向き获得
          hoko = (int)Mathf.Sign(myMC[target].GetPosX() - x);
          //行動決定
          if (_rand < 2) { act[1] = (float)Enum.EnemyDiBlockActs.HorJump; }//水平ジャンプ行動へ
          else if (y < 96) { act[1] = (float)Enum.EnemyDiBlockActs.UpJump; }//上ジャンプ行動へ
          else { act[1] = (float)Enum.EnemyDiBlockActs.DownJump; }//下ジャンプ行動へ
          //タイムカウント设置
          act[2] = 9;
        }
        //水平近い確率：7/16
        else if (_rand < 11) {
          //プレイヤー位置更新
          UpdateTarget(Enum.EnemyTargetUpdates.ANear);
          //向き获得
          hoko = (int)Mathf.Sign(myMC[target].GetPosX() - x);
          //行動决定
          act[1] = (float)Enum.EnemyDiBlockActs.BlockCall;
          //タイムカウント设置
          act[2] = 21;
        }
        //遠い確率：5/16
        else {
          //プレイヤー位置更新
          UpdateTarget(Enum.EnemyTargetUpdates.ANear);
          //向き获得
          hoko = (int)Mathf.Sign(myMC[target].GetPosX() - x);
          //行動决定
          act[1] = (float)Enum.EnemyDiBlockActs.WaitToBoxShot;
          //タイムカウント设置
          act[2] = 16;
        }
      }//カウント0行動
    }
    // All three jump states end with the same weighted pick from Random.Range(0, 16). Values 0–3
    // (4/16) pick another jump pair with act[2] = 9. Values 4–10 (7/16) go to BlockCall with 21
    // frames. Values 11–15 (5/16) go to WaitToBoxShot with 16 frames.
    break;//水平ジャンプ行動_ビルの中を狙った水平ジャンプ2度を挟んでから次行動へ
  //上ジャンプ行動_ビルに囲まれている時，天井向かって水平ジャンプ2度を挟んでから次行動へ
  case Enum.EnemyDiBlockActs.UpJump: if (jump == Enum.MyJumps.Stand)
    {
      //速度0化
      cvx = 0;
      //向き获得
      hoko = (int)Mathf.Sign(myMC[target].GetPosX() - x);
      //カウント奇数でジャンプ動作
      if (act[2] % 8 == 1) {
        //効果音
        soundM.sePlay(Enum.SE.En_Jump, 0.075f * Title_ButtonCtrl.sevol);
        //速度0化
        cvx = 0;
        //ジャンプ力设置
        cvy = 28 * pffd;
        //ジャンプ中
        jump = Enum.MyJumps.Jump;
      }//カウント奇数でジャンプ動作
      //タイムカウント減算
      act[2]--;
      //カウント0行動
      if (act[2] <= 0) {
        //ランダム獲得
        int _rand = UnityEngine.Random.Range(0, 16);
        //近い確率：4/16
        if (_rand < 4) {
          //ランダム獲得
          _rand = UnityEngine.Random.Range(0, 3);
          //プレイヤー位置更新
          UpdateTarget(Enum.EnemyTargetUpdates.XNear);
          //向き获得
          hoko = (int)Mathf.Sign(myMC[target].GetPosX() - x);
          //行動決定
          if (_rand < 2) { act[1] = (float)Enum.EnemyDiBlockActs.HorJump; }//水平ジャンプ行動へ
          else if (y < 96) { act[1] = (float)Enum.EnemyDiBlockActs.UpJump; }//上ジャンプ行動へ
          else { act[1] = (float)Enum.EnemyDiBlockActs.DownJump; }//下ジャンプ行動へ
          //タイムカウント设置
          act[2] = 9;
        }
        //水平近い確率：7/16
        else if (_rand < 11) {
          //プレイヤー位置更新
          UpdateTarget(Enum.EnemyTargetUpdates.ANear);
          //向き获得
          hoko = (int)Mathf.Sign(myMC[target].GetPosX() - x);
          //行動决定
          act[1] = (float)Enum.EnemyDiBlockActs.BlockCall;
          //タイムカウント设置
          act[2] = 21;
        }
        //遠い確率：5/16
        else
        {
          //プレイヤー位置更新
          UpdateTarget(Enum.EnemyTargetUpdates.ANear);
          //向き获得
          hoko = (int)Mathf.Sign(myMC[target].GetPosX() - x);
          //行動决定
          act[1] = (float)Enum.EnemyDiBlockActs.WaitToBoxShot;
          //タイムカウント设置
          act[2] = 16;
        }
      }//カウント0行動
    }
    // UpJump uses cvy = 28 * pffd, which is 7 with the pffd of 0.25 set in EBUnique. HorJump uses
    // 16 * pffd = 4, and DownJump uses 4 * pffd = 1.
    break;//上ジャンプ行動_ビルに囲まれている時，天井向かって水平ジャンプ2度を挟んでから次行動へ
  //下ジャンプ行動_下向かって水平ジャンプ2度を挟んでから次行動へ
  case Enum.EnemyDiBlockActs.DownJump: if (jump == Enum.MyJumps.Stand)
    {
      //速度0化
      cvx = 0;
      //向き获得
      hoko = (int)Mathf.Sign(myMC[target].GetPosX() - x);
      //カウント奇数でジャンプ動作
      if (act[2] % 8 == 1) {
        //効果音
        soundM.sePlay(Enum.SE.En_Jump, 0.075f * Title_ButtonCtrl.sevol);
        //速度0化
        cvx = 0;
        //ジャンプ力设置
        cvy = 4 * pffd;
        //ジャンプ中
        jump = Enum.MyJumps.Jump;
        //のめり込み判定無効化
        hitbevel = false;
      }//カウント奇数でジャンプ動作
      //タイムカウント減算
      act[2]--;
      //カウント0行動
      if (act[2] <= 0) {
        //ランダム獲得
        int _rand = UnityEngine.Random.Range(0, 16);
        //近い確率：4/16
        if (_rand < 4) {
          //ランダム獲得
          _rand = UnityEngine.Random.Range(0, 3);
          //プレイヤー位置更新
          UpdateTarget(Enum.EnemyTargetUpdates.XNear);
          //向き获得
          hoko = (int)Mathf.Sign(myMC[target].GetPosX() - x);
          //行動決定
          if (_rand < 2) { act[1] = (float)Enum.EnemyDiBlockActs.HorJump; }//水平ジャンプ行動へ
          else if (y < 96) { act[1] = (float)Enum.EnemyDiBlockActs.UpJump; }//上ジャンプ行動へ
          else { act[1] = (float)Enum.EnemyDiBlockActs.DownJump; }//下ジャンプ行動へ
          //タイムカウント设置
          act[2] = 9;
        }
        //水平近い確率：7/16
        else if (_rand < 11) {
          //プレイヤー位置更新
          UpdateTarget(Enum.EnemyTargetUpdates.ANear);
          //向き获得
          hoko = (int)Mathf.Sign(myMC[target].GetPosX() - x);
          //行動決定
          act[1] = (float)Enum.EnemyDiBlockActs.BlockCall;
          //タイムカウント设置
          act[2] = 21;
        }
        //遠い確率：5/16
        else
        {
          //プレイヤー位置更新
          UpdateTarget(Enum.EnemyTargetUpdates.ANear);
          //向き获得
          hoko = (int)Mathf.Sign(myMC[target].GetPosX() - x);
          //行動決定
          act[1] = (float)Enum.EnemyDiBlockActs.WaitToBoxShot;
          //タイムカウント设置
          act[2] = 16;
        }
      }//カウント0行動
      }
      else if (cvy == -8 * pffd)
      {
        // While airborne after a down jump, background collision stays off so the enemy can drop
        // through. It is turned back on only on a frame when cvy equals exactly -8 * pffd, which
        // is -2 with pffd 0.25.
        hitbevel = true;
      }
      break;//下ジャンプ行動_下向かって水平ジャンプ2度を挟んでから次行動へ
    //ブロック召喚行動_腕を上げブロック召喚演出後，召喚行動へ
    case Enum.EnemyDiBlockActs.BlockCall:
      //タイムカウント減算
      act[2]--;
      //向き获得
      hoko = (int)Mathf.Sign(myMC[target].GetPosX() - x);
      //ブロック召喚，親あり
      if (act[2] == 20)
      {
        //出現させる特別敵
        enpEB.EnemyBorn(-1, null, -1
            , Enum.EnemyNums.Ee_BlockBig, layer, x + obhitx, y + obhity - 15 + 44 + 240, new GameObject[2]
            , new float[4] { 36, 12, 180, 0 });
        //投げ時持ち物保持
        guard[0] = true;
        // The big block is spawned at act[2] == 20, the first frame of BlockCall, because the
        // count starts at 21 and is decremented before this check. Both guard flags stay true from
        // then until the state ends.
        guard[1] = true;
      }//ブロック召喚，親あり
      //カウント0行動
      if (act[2] <= 0) {
        //効果音
        soundM.sePlay(Enum.SE.En_BlockCatch, 0.075f * Title_ButtonCtrl.sevol);
        //行動决定
        act[1] = (float)Enum.EnemyDiBlockActs.BlockCatch;
        //タイムカウント设置
        act[2] = 32;
        //掴み時持ち物非保持
        guard[0] = false;
        // Both guard flags are cleared in the same step that switches to BlockCatch.
        guard[1] = false;
      }//カウント0行動
      // BlockCatch runs 32 frames on Normal. On Extra it ends once act[2] reaches 8, which makes
      // it 24 frames.
      break;//ブロック召喚行動_腕を上げブロック召喚演出後，召喚行動へ
    //ブロック召喚後行動_ブロックを掴み，投格行動へ
    case Enum.EnemyDiBlockActs.BlockCatch:
      //タイムカウント減算
      act[2]--;
      //向き获得
      hoko = (int)Mathf.Sign(myMC[target].GetPosX() - x);
      //カウント0行動
      if (act[2] <= 0 || (Game_WarpJudge.lap == Enum.Laps.Extra && act[2] <= 8)) {
        //行動决定
        act[1] = (float)Enum.EnemyDiBlockActs.BlockThrow;
        //タイムカウント设置
        act[2] = 80;
      }//カウント0行動
      // BlockThrow starts at 80: the sound plays at 76 and the block is released at 72. On Extra
      // the state ends at 16 instead of 0.
      break;//ブロック召喚後行動_ブロックを掴み，投格行動へ
    //投格行動_ブロックを手から掴み対象めがけて投げ，次行動へ
    case Enum.EnemyDiBlockActs.BlockThrow:
      //タイムカウント減算
      act[2]--;
      //向き获得
      hoko = (int)Mathf.Sign(myMC[target].GetPosX() - x);
      //投擲音
      if (act[2] == 76) {
        //効果音
        soundM.sePlay(Enum.SE.En_BlockThrow, 0.075f * Title_ButtonCtrl.sevol);
      }
      //敵が手から箱を投げる
      if (act[2] == 72)
      {
        //角度获得
        int _hkt = Mathf.RoundToInt(Mathf.Atan2(myMC[target].GetPosY() - (y + obhity + 45 - 16), myMC[target].GetPosX() - (x + obhitx)) / Mathf.PI * 24);
        // The aim angle is quantised to 48 steps: atan2 / PI * 24 falls in -24..24, and negative
        // values are wrapped to 24..47. A target directly left gives 24; a target below (negative
        // dy) gives -12, which becomes 36.
        if (_hkt < 0) { _hkt += 48; }
        //飛距離获得
        float _hkl;
        // The thrown big block's range value is 5 on the Normal lap and 6.5 on any other lap.
        if (Game_WarpJudge.lap == Enum.Laps.Normal) { _hkl = 5; }
        else { _hkl = 6.5f; }
        //出現させる特別敵
        enpEB.EnemyBorn(-1, null, -1
            , Enum.EnemyNums.Ee_BlockBig, layer, x + obhitx, y + obhity + 45 - 16, new GameObject[2]
            , new float[4] { _hkt, _hkl, 180, 1 });
      }
      //カウント0行動
      if (act[2] <= 0 || (Game_WarpJudge.lap == Enum.Laps.Extra && act[2] <= 16)) {
        //ランダム獲得
        int _rand = UnityEngine.Random.Range(0, 3);
        //プレイヤー位置更新
        UpdateTarget(Enum.EnemyTargetUpdates.XNear);
        //向き获得
        hoko = (int)Mathf.Sign(myMC[target].GetPosX() - x);
        //行動決定
        if (_rand < 2) { act[1] = (float)Enum.EnemyDiBlockActs.HorJump; }//水平ジャンプ行動へ
        else if (y < 96) { act[1] = (float)Enum.EnemyDiBlockActs.UpJump; }//上ジャンプ行動へ
        else { act[1] = (float)Enum.EnemyDiBlockActs.DownJump; }//下ジャンプ行動へ
        //タイムカウント设置
        act[2] = 9;
      }//カウント0行動
      break;//投格行動_ブロックを手から掴み対象めがけて投げ，次行動へ
      //箱決め射撃行動_頭を振って待機後，箱決め射撃行動へ
    case Enum.EnemyDiBlockActs.WaitToBoxShot:
        //タイムカウント減算
      act[2]--;
      //向き获得
      hoko = (int)Mathf.Sign(myMC[target].GetPosX() - x);
      //行動决定時
      if (act[2] <= 0) {
        //プレイヤー位置更新
        UpdateTarget(Enum.EnemyTargetUpdates.ANear);
        //向き获得
        hoko = (int)Mathf.Sign(myMC[target].GetPosX() - x);
        //効果音
        soundM.sePlay(Enum.SE.En_BlockThrow, 0.075f * Title_ButtonCtrl.sevol);
        //行動决定
        act[1] = (float)Enum.EnemyDiBlockActs.BoxShot;
        //タイムカウント设置
        if (Game_WarpJudge.lap == Enum.Laps.Normal) { act[2] = 56; }
        else { act[2] = UnityEngine.Random.Range(2, 5) * 12 + 32; }
      }//箱決め射撃行動_行動决定時
      // After 16 frames of waiting, BoxShot gets 56 frames on Normal. On other laps it gets
      // Random.Range(2, 5) * 12 + 32, which is 56, 68 or 80.
      break;//箱決め射撃行動_頭を振って待機後，箱決め射撃行動へ
    //箱決め射撃行動_頭を振りながら箱を射撃，次行動へ
    case Enum.EnemyDiBlockActs.BoxShot:
        //タイムカウント減算
      act[2]--;
      //向き获得
      hoko = (int)Mathf.Sign(myMC[target].GetPosX() - x);
      //箱を射撃するタイミング
      if (act[2] > 32) {
        // While act[2] > 32, each 12-frame cycle plays a sound when (act[2]-32) % 12 == 0 and
        // fires when it equals 8. With 56, the sound plays at 44 and shots fire at 52 and 40, so
        // two shots; 68 gives three and 80 gives four.
        if ((act[2] - 32) % 12 == 0) {
          //効果音
          soundM.sePlay(Enum.SE.En_BlockThrow, 0.075f * Title_ButtonCtrl.sevol);
        }
        if ((act[2] - 32) % 12 == 8) {
          //角度获得
          int _hkt = Mathf.RoundToInt(Mathf.Atan2(myMC[target].GetPosY() - (y + obhity + 33 - 12), myMC[target].GetPosX() - (x + obhitx)) / Mathf.PI * 24);
          // Same 48-step wrap as the big-block throw, but aimed from a lower origin (obhity + 33 -
          // 12).
          if (_hkt < 0) { _hkt += 48; }
          //飛距離获得
          float _hkl;
          // The mini block's range value is 4 on Normal and 4.5 on other laps. The facing
          // direction hoko is passed as the first setting.
          if (Game_WarpJudge.lap == Enum.Laps.Normal) { _hkl = 4; }
          else { _hkl = 4.5f; }
          //出現させる特別敵
          enpEB.EnemyBorn(-1, null, -1
                        , Enum.EnemyNums.Ee_BlockMini, layer, x + obhitx, y + obhity + 33 - 12, new GameObject[2]
                        , new float[4] { hoko, _hkt, _hkl, 120 });
        }
      }//箱を射撃するタイミング
      //カウント0行動
      if (act[2] <= 0 || (Game_WarpJudge.lap == Enum.Laps.Extra && act[2] <= 8)) {
        //ランダム獲得
        int _rand = UnityEngine.Random.Range(0, 3);
        //プレイヤー位置更新
        UpdateTarget(Enum.EnemyTargetUpdates.XNear);
        //向き获得
        hoko = (int)Mathf.Sign(myMC[target].GetPosX() - x);
        //行動決定
        if (_rand < 2) { act[1] = (float)Enum.EnemyDiBlockActs.HorJump; }//水平ジャンプ行動へ
        else if (y < 96) { act[1] = (float)Enum.EnemyDiBlockActs.UpJump; }//上ジャンプ行動へ
        else { act[1] = (float)Enum.EnemyDiBlockActs.DownJump; }//下ジャンプ行動へ
        //タイムカウント设置
        act[2] = 9;
      }//カウント0行動
      break;//箱決め射撃行動_頭を振りながら箱を射撃，次行動へ
    }//動作

    //のめり込み判定付き移动
    if (hitbevel == true)
    {

      //重力变化
      AddGravity(pffl, pffd);
      //斜面変速
      HitConv();
      //リフト速度参照
      OffsetLift();
      //速度加算
      vx += cvx;
      vy += cvy;
      //背景判定付き移動
      SHB.SpHitBG(num, x, y, vx, vy, cvx, cvy
      , layer, hoko, jump, conv
      , bghitx, bghity, obhitx, obhity, obhitw, obhith, borningflag);
      //判定あり関数内の変数
      x = SHB.ret_x;
      // SpHitBG returns its results through ret_ fields. Each value it may change is copied back
      // here; otherwise the next frame would start from the pre-collision state.
      y = SHB.ret_y;
      vx = SHB.ret_vx;
      vy = SHB.ret_vy;
      cvx = SHB.ret_cvx;
      cvy = SHB.ret_cvy;
      layer = SHB.ret_layer;
      hoko = SHB.ret_hoko;
      jump = SHB.ret_jump;
      conv = SHB.ret_conv;

    }//のめり込み判定付き移动
    else
    {


      //重力变化
      AddGravity(pffl, pffd);
      //速度加算
      vx += cvx;
      vy += cvy;

      // Without collision, position integrates velocity directly, so the enemy passes through
      // floors and walls until hitbevel is restored.
      x += vx;
      y += vy;
    }//のめり込み判定无し移动


    //エメル絵柄设置
    switch ((Enum.EnemyDiBlockActs)act[1])
    {
      // The pose is chosen after movement, so the jump states see the jump value left by the
      // collision step (2 when standing, 3 in the air).
      case Enum.EnemyDiBlockActs.StartWait:
        anchr = 1;
        break;
      case Enum.EnemyDiBlockActs.HorJump:
      case Enum.EnemyDiBlockActs.UpJump:
      case Enum.EnemyDiBlockActs.DownJump:
        if (jump == Enum.MyJumps.Stand) { anchr = 2; } else { anchr = 3; }
        break;
      case Enum.EnemyDiBlockActs.BlockCall:
        anchr = 4;
        break;
      case Enum.EnemyDiBlockActs.BlockCatch:
        // BlockCatch shows pose 5 for its first frames (31 to 29), then pose 6 until it ends.
        if (act[2] > 28) { anchr = 5; } else { anchr = 6; }
        break;
      case Enum.EnemyDiBlockActs.BlockThrow:
        // The throw poses follow the countdown: 6 until the release at 72, then 7 for 71–69, then
        // 8 for 68–57, then back to 1.
        if (act[2] > 72) { anchr = 6; } else if (act[2] > 68) { anchr = 7; } else if (act[2] > 56) { anchr = 8; } else { anchr = 1; }
        break;
      case Enum.EnemyDiBlockActs.WaitToBoxShot:
        anchr = 4;
        break;
      case Enum.EnemyDiBlockActs.BoxShot:
        if (act[2] > 32)
        {
          // Using (act[2]-33) % 12 keeps the pose in step with the shot cycle. The sound frame
          // (for example 44, remainder 11) shows pose 4, the firing frame (40, remainder 7) shows
          // 7, and 36 (remainder 3) shows 8.
          if ((act[2] - 32 - 1) % 12 >= 8) { anchr = 4; } else if ((act[2] - 32 - 1) % 12 >= 4) { anchr = 7; } else { anchr = 8; }
        }
        else
        {
          // After the last shot, pose 8 holds for frames 32 to 29, then pose 1 holds until the
          // state ends.
          if (act[2] > 28) { anchr = 8; } else { anchr = 1; }
        }
        break;
    }//エメル絵柄设置
    if (anchr == -1)
    {
      enSR.sprite = noneChr;
      enSR.flipX = false;
      enSR.flipY = false;
    }
    else
    {
      // anchr % 100 picks the sprite. An odd hundreds digit sets flipX, and an odd value of anchr
      // / 200 sets flipY. flipX is then toggled when facing left: 103 facing right shows sprite 3
      // flipped, and facing left shows it unflipped.
      enSR.sprite = Chr[anchr % 100];
      enSR.flipX = (anchr / 100) % 2 == 1;
      enSR.flipY = (anchr / 200) % 2 == 1;
      enSR.flipX = enSR.flipX ^ (hoko == -1);
    }
    //絵反映
    UpdateSpritePos();
    }
    else {
      // A dying enemy goes to the shared boss death sequence instead of the state switch.
      DeadHumanBoss();
    }//死亡演出
  }


  /// <summary>
  /// Spawn-time initialisation, run before the first Unique call. It sets physics, combat and
  /// drawing fields, then places the enemy on the background.
  /// </summary>
  protected override void EBUnique(ref int _id, ref Game_FieldCtrl _eb_field, ref int _eb_id
    , ref Enum.EnemyNums _num, ref GameObject _layer, ref float _x, ref float _y, ref GameObject[] _parent
    , ref float[] _settei, ref bool _havekey, ref Sprite[] _Chr)
  {

    //通常
    pffl = 20;
    // pffd scales every jump strength in Unique (16, 28 and 4 times pffd) and the -8 * pffd check
    // that restores collision. Changing it shifts all of them together.
    pffd = 0.25f;
    //判定调整
    pfsh = new float[] { 36, 54 };

    //当たり判定の型
    enhittype = Enum.EnemyHits.Enemy;
    //当たり判定の型
    athittype = Enum.AttackHits.Damage;
    //攻撃力
    atpower = 120;

    //噴出し時の挙动の大きさ
    jumpweight = Enum.EnemyJumpWeights.Light;
    //体色
    bodycolor = Enum.EnemyBodyColors.Yellow;
    //ファイアアタックの変色回数
    bodycolorcnt = 3;
    //白黒反転回数
    bodyblackcnt = 0;
    bodywhitecnt = 1;

    //のめり込み判定
    hitbevel = true;

    //崖ではUターンする
    cliff = Enum.EnemyCliffs.Turn;

    //フィールド端挙动
    edge = Enum.EnemyEdges.Field;
    //當たり判定座標设置
    UpdateHit(-8, 0, 7, -16, 0, 15, 0f, 0f, 16f, 32f);
    //座標补正
    x += 0;
    // The spawn position is shifted by 8 in y before the background settle below.
    y += 16 - 8;
    //行動変数
    act = new float[10];
    //ジャンプ初期值
    jump = Enum.MyJumps.Stand;
    //体力
    life = 450;
    // Base life is 450. On Extra it becomes 450 * 3 / 2 = 675, with the multiply done first so
    // integer division loses nothing.
    if (Game_WarpJudge.lap == Enum.Laps.Extra)
    {
      life *= 3;
      life /= 2;
    }
    //向き初期化
    hoko = (int)Mathf.Sign(myMC[target].GetPosX() - x);
    //衝突相手层しない
    sidewall = 0;
    //エメル絵柄の参照先
    Chr = _Chr;
    // antime holds a single entry set to -1.
    antime = new int[1];
    antime[0] = -1;
    // The initial pose 1 matches the pose that StartWait selects every frame.
    anchr = 1;
    //絵柄反映
    if (anchr == -1)
    {
      enSR.sprite = noneChr;
      enSR.flipX = false;
      enSR.flipY = false;
    }
    else
    {
      enSR.sprite = Chr[anchr % 100];
      enSR.flipX = (anchr / 100) % 2 == 1;
      enSR.flipY = (anchr / 200) % 2 == 1;
      enSR.flipX = enSR.flipX ^ (hoko == -1);
    }
    //絵反映
    UpdateSpritePos();
    //初期表示
    enSR.color = new Color(1, 1, 1, 1);
    //壁判定付き设置
    SHB.SpHitBG(num, x, y, 0, -pffd, 0, 0
    , layer, hoko, jump, 0
    , bghitx, bghity, obhitx, obhity, obhitw, obhith, borningflag);
    //判定あり関数内の変数
    x = SHB.ret_x;
    // The settle call passes -pffd as vy with zero cvx, cvy and conv. Only position, layer,
    // facing, jump and conv are copied back; the returned velocities are not used.
    y = SHB.ret_y;
    layer = SHB.ret_layer;
    hoko = SHB.ret_hoko;
    jump = SHB.ret_jump;
    conv = SHB.ret_conv;
    //当たり判定反映
    UpdatePos();
  }
}
