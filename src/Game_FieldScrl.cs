/*
 * Moves the stage view to follow whichever of the two player objects are enabled, and asks the
 * field object to spawn enemies in the strips that come into range. Each frame, Update runs
 * BGScroll only during Play with no pause, talk or miss, and otherwise zeroes the scroll velocity.
 * BGPosition then always turns the static scroll values into this transform's position and a
 * slower, wrapping backdrop position. BGScroll(true) snaps the view straight to its target and
 * spawns over the whole area, while BGScroll(false) eases toward the target and spawns only along
 * the edges it moved past.
 */
using UnityEngine;

//----------------------------------------
// BG移動、敵出現

public class Game_FieldScrl : MonoBehaviour {

	//グローバル用スクロール座標
	public static float leaderox, leaderoy, scrollx, scrolly, scrollvx, scrollvy;
	//スクロールの挙動調整用
	public static float centerx, centery;
	/// <summary>
	/// In the Manual scroll modes these hold a limit that only moves forward, so the scroll may not
	/// go back past it; BGScroll sets them to 0 in other modes when born.
	/// </summary>
	public static float backedgex, backedgey;
	//参照などして取る情報
	Transform backTR;
	Game_FieldBorn flpFB;
	Game_MyCtrl[] myMC = new Game_MyCtrl[2];
	Game_EnemyBorn enpEB;
	SoundManager soundM;
	/// <summary>
	/// Shake counter: BGScroll lowers it by one per call down to 0, and BGPosition shifts the
	/// vertical position by half its value.
	/// </summary>
	public static int quakecnt;
	//ゲームクリアのリセット用
	public static bool clearspinflag;

	/// <summary>
	/// Looks up the scene objects by name once; objects with these names and components must exist
	/// before BGScroll or BGPosition runs.
	/// </summary>
	void Awake() {
		backTR = GameObject.Find("DistG").transform;
		flpFB = GameObject.Find("ScrollParent").transform.Find("FieldParent").GetComponent<Game_FieldBorn>();
		myMC[0] = GameObject.Find("ScrollParent").transform.Find("My_1P").GetComponent<Game_MyCtrl>();
		myMC[1] = GameObject.Find("ScrollParent").transform.Find("My_2P").GetComponent<Game_MyCtrl>();
		enpEB = GameObject.Find("ScrollParent").transform.Find("EnemyParent").GetComponent<Game_EnemyBorn>();
		soundM = GameObject.Find("SoundManager").GetComponent<SoundManager>();
	}

	//毎フレーム呼ばれるメソッドです。
	void Update() {
		//ゲーム中はBG移動用の演算
		if(!Game_WarpJudge.pauseflag && !Game_WarpJudge.talkflag && !Game_WarpJudge.missflag) {
			if(Game_WarpJudge.gameflag == Enum.GameFlags.Play) {
				BGScroll(false);
			}
			//プレイ中以外は0にして止める
			else {
				scrollvx = 0;
				scrollvy = 0;
			}
		}
		//ポーズ、会話、ミス時はスクロールを止める
		else {
			scrollvx = 0;
			scrollvy = 0;
		}

		// BGPosition runs even while stopped, so the view stays placed; quakecnt does not fall
		// then, because only BGScroll lowers it.
		BGPosition();
	}
	//BG移動用の演算
	public void BGScroll(bool bornflag) {
		float oldscrolly = 0, oldscrollx = 0;

		//1Pが死んでて前回の座標情報もなければ、現在の座標を入れておく
		if(leaderox == -1200) {
			if(myMC[1].GetEnabled(true)) {
				if(myMC[0].GetEnabled(true)) {
					leaderox = (myMC[0].GetPosX() + myMC[1].GetPosX()) / 2;
					leaderoy = (myMC[0].GetPosY() + myMC[1].GetPosY()) / 2;
				}
				else {
					leaderox = myMC[1].GetPosX();
					leaderoy = myMC[1].GetPosY();
				}
			}
			else {
				leaderox = myMC[0].GetPosX();
				leaderoy = myMC[0].GetPosY();
			}
		}

		//画面追従対象のX座標と、前回からの移動量を取る
		float targetx, movex;
		// The target is the midpoint of both enabled players, else the one enabled player; with
		// neither, it stays at the last target, so movex is 0. movex is the target's change since
		// the last call, clamped to ±8: 3 stays 3 and -15 becomes -8.
		if(myMC[1].GetEnabled(true)) {
			if(myMC[0].GetEnabled(true)) {
				targetx = (myMC[0].GetPosX() + myMC[1].GetPosX()) / 2;
				movex = Mathf.Min(Mathf.Max(-8, targetx - leaderox), 8);
			}
			else {
				targetx = myMC[1].GetPosX();
				movex = Mathf.Min(Mathf.Max(-8, targetx - leaderox), 8);
			}
		}
		else if(myMC[0].GetEnabled(true)) {
			targetx = myMC[0].GetPosX();
			movex = Mathf.Min(Mathf.Max(-8, targetx - leaderox), 8);
		}
		else {
			targetx = leaderox;
			movex = Mathf.Min(Mathf.Max(-8, targetx - leaderox), 8);
		}

		//画面追従対象のY座標を取る
		float targety;
		if(myMC[1].GetEnabled(true)) {
			if(myMC[0].GetEnabled(true)) {
				targety = (myMC[0].GetPosY() + myMC[1].GetPosY()) / 2;
			}
			else {
				targety = myMC[1].GetPosY();
			}
		}
		else if(myMC[0].GetEnabled(true)) {
			targety = myMC[0].GetPosY();
		}
		else {
			targety = leaderoy;
		}

		//震動してるなら震動に使う変数を減らして、収束しかける
		quakecnt = Mathf.Max(quakecnt - 1, 0);

		//スクロールの挙動調整用
		switch(Game_StageInit.scrtypey) {
			case Enum.ScrollTypeY.ManualUp:
				centery = 120;
				break;
			case Enum.ScrollTypeY.ManualDown:
				centery = 120;
				break;
			default:
				// Every branch that sets centery uses 120; in this mode, if neither player is
				// enabled, it keeps its previous value.
				if(myMC[1].GetEnabled(true)) {
					if(myMC[0].GetEnabled(true)) {
						centery = 120;
					}
					else {
						centery = 120;
					}
				}
				else if(myMC[0].GetEnabled(true)) {
					centery = 120;
				}
				break;
		}
		switch(Game_StageInit.scrtypex) {
			//縦横とも自由のマップでは動的に調整
			default: { 
				if(myMC[1].GetEnabled(true)) {
					if(myMC[0].GetEnabled(true)) {
						//1P2P両方いるなら中央に寄せる
						if(centerx < 200) {
							// With both players, centerx moves against the target's motion, but
							// only up toward 200 and never past it: at 180 with movex -3 it
							// becomes 183, while movex +3 leaves it at 180 because the Max keeps
							// the old value.
							centerx = Mathf.Min(Mathf.Max(centerx, (centerx - Mathf.CeilToInt(Mathf.Sign(movex) * Mathf.Ceil(Mathf.Abs(movex) * 1)))), 200);
						}
						else if(centerx > 200) {
							// Mirror case above 200: at 220 with movex 5 it becomes 215, and a
							// negative movex leaves it unchanged.
							centerx = Mathf.Min(Mathf.Max(200, (centerx - Mathf.CeilToInt(Mathf.Sign(movex) * Mathf.Ceil(Mathf.Abs(movex) * 1)))), centerx);
						}
					}
					//２Pのみなら追従点は146～254の範囲で動かす
					else {
						// With one player, centerx shifts opposite to the rounded-up movement,
						// clamped to 146..254, so scrollx = targetx - centerx puts more view ahead
						// of the target: at 200 with movex 8 it becomes 192.
						centerx = Mathf.Min(Mathf.Max(146, (centerx - Mathf.CeilToInt(Mathf.Sign(movex) * Mathf.Ceil(Mathf.Abs(movex) * 1)))), 254);
					}
				}
				//１Pのみでも同じ範囲で動かす
				else if(myMC[0].GetEnabled(true)) {
					centerx = Mathf.Min(Mathf.Max(146, (centerx - Mathf.CeilToInt(Mathf.Sign(movex) * Mathf.Ceil(Mathf.Abs(movex) * 1)))), 254);
				}
				break; 
			}
			//横スクロール固定面では位置を固定
			case Enum.ScrollTypeX.ManualRight: {
				centerx = 146;
				break; 
			}
			case Enum.ScrollTypeX.ManualLeft: {
				centerx = 254;
				break; 
			}
		}

		//出現処理時は座標が変わらないようにして演算
		if(bornflag) {
			// Born mode puts the view at target minus centre, clamped between 16 and
			// GetRootH()*16-16-240; with GetRootH() of 30, that upper limit is 224.
			scrolly = Mathf.Min(Mathf.Max(16, (targety - centery)), flpFB.GetRootH() * 16 - 16 - 240);
			scrollvy = 0;
			switch(Game_StageInit.scrtypey) {
				case Enum.ScrollTypeY.ManualUp:
				// Manual modes start their back limit 80 units behind the snapped view.
				backedgey = Mathf.Min(Mathf.Max(16, (scrolly - 80)), flpFB.GetRootH() * 16 - 16 - 240);
				break;
				case Enum.ScrollTypeY.ManualDown:
				backedgey = Mathf.Min(Mathf.Max(16, (scrolly + 80)), flpFB.GetRootH() * 16 - 16 - 240);
				break;
				default:
				backedgey = 0;
				break;
			}
		}
		//出現以外のスクロール演算
		//移動前の座標を入れておき速度を出す
		else {
			oldscrolly = scrolly;
			switch(Game_StageInit.scrtypey) {
				//自由
				case Enum.ScrollTypeY.Free:
				if(!clearspinflag) {
					// Free mode moves scrolly toward targety-centery by at most 8 per call, then
					// clamps it to the map range: from 100 toward 130 it becomes 108.
					scrolly = Mathf.Min(Mathf.Max(16, Mathf.Min(Mathf.Max(scrolly - 8, targety - centery), scrolly + 8)), flpFB.GetRootH() * 16 - 16 - 240);
				}
				break;
				//上視点
				case Enum.ScrollTypeY.ManualUp:
				if(!clearspinflag) {
					// backedgey is the lower clamp here and then rises to scrolly-80 if that is
					// higher, so the view can drop back at most 80 below its highest point:
					// scrolly 300 with backedgey 200 gives backedgey 220.
					scrolly = Mathf.Min(Mathf.Max(backedgey, Mathf.Min(Mathf.Max(scrolly - 8, targety - centery), scrolly + 8)), flpFB.GetRootH() * 16 - 16 - 240);
					backedgey = Mathf.Min(Mathf.Max(backedgey, (scrolly - 80)), flpFB.GetRootH() * 16 - 16 - 240);
				}
				break;
				//下視点
				case Enum.ScrollTypeY.ManualDown:
				if(!clearspinflag) {
					// Mirror of ManualUp: backedgey is the upper clamp and only falls, to
					// scrolly+80.
					scrolly = Mathf.Min(Mathf.Max(16, Mathf.Min(Mathf.Max(scrolly - 8, targety - centery), scrolly + 8)), backedgey);
					backedgey = Mathf.Min(Mathf.Max(16, scrolly + 80), backedgey);
				}
				break;
				//横画面強制スクロール（上）
				case Enum.ScrollTypeY.AutoUp:
				// Auto modes advance 0.5 per call whatever the players do, and clearspinflag does
				// not stop them; it freezes only the modes above.
				scrolly = Mathf.Min(Mathf.Max(16, (scrolly + 0.5f)), flpFB.GetRootH() * 16 - 16 - 240);
				break;
				//横画面強制スクロール（下）
				case Enum.ScrollTypeY.AutoDown:
				scrolly = Mathf.Min(Mathf.Max(16, (scrolly - 0.5f)), flpFB.GetRootH() * 16 - 16 - 240);
				break;
			}

			//現在の座標が前と同じなら画面端にいる
			if(oldscrolly == scrolly) {
				//画面上端にいるなら画面上端外周の幅分だけ出現演算
				if(scrolly == 16) {
					// When the view did not move, these calls pass the outer rows at scrolly-32
					// and scrolly+288; a single row is added at the 16 limit or the upper limit.
					flpFB.EnemyBorn(scrollx - 32, scrollx + 448, scrolly - 32, (scrolly - 32));
				}
				//画面下端にいるなら画面下端外周の幅分だけ出現演算
				if(scrolly == flpFB.GetRootH() * 16 - 16 - 240) {
					flpFB.EnemyBorn(scrollx - 32, scrollx + 448, scrolly + 240 + 48, (scrolly + 240 + 48));
				}
				// The Y spawn calls use the scrollx from the last call, because X is updated after
				// Y.
				flpFB.EnemyBorn(scrollx - 32, scrollx + 448, scrolly - 32, scrolly - 32 - 0.0625f);
				flpFB.EnemyBorn(scrollx - 32, scrollx + 448, scrolly + 240 + 48 + 0.0625f, scrolly + 240 + 48);
			}
			//下に進んだら下方向の幅分だけ出現演算
			else if(oldscrolly < scrolly) {
				flpFB.EnemyBorn(scrollx - 32, scrollx + 448, scrolly - 32, oldscrolly - 32 - 0.0625f);
				// This call covers the band between the old and new far edges: moving from 100 to
				// 108 passes 388 and 396.
				flpFB.EnemyBorn(scrollx - 32, scrollx + 448, oldscrolly + 240 + 48, scrolly + 240 + 48);
			}
			//上に進んだら上方向の幅分だけ出現演算
			else {
				flpFB.EnemyBorn(scrollx - 32, scrollx + 448, scrolly - 32, oldscrolly - 32);
				flpFB.EnemyBorn(scrollx - 32, scrollx + 448, oldscrolly + 240 + 48 + 0.0625f, scrolly + 240 + 48);
			}

			// scrollvy is the actual change after clamping, so it is 0 while the view is held at a
			// limit.
			scrollvy = scrolly - oldscrolly;
		}

		//出現処理時は座標が変わらないようにして演算
		if(bornflag) {
			// X repeats the Y logic with 400 in place of 240 and uses the scrolly just updated, so
			// X spawn strips span the current vertical range.
			scrollx = Mathf.Min(Mathf.Max(16, (targetx - centerx)), flpFB.GetRootW() * 16 - 16 - 400);
			scrollvx = 0;
			switch(Game_StageInit.scrtypex) {
				case Enum.ScrollTypeX.ManualRight:
				backedgex = Mathf.Min(Mathf.Max(16, (scrollx - 80)), flpFB.GetRootW() * 16 - 16 - 400);
				break;
				case Enum.ScrollTypeX.ManualLeft:
				backedgex = Mathf.Min(Mathf.Max(16, (scrollx + 80)), flpFB.GetRootW() * 16 - 16 - 400);
				break;
				default:
				backedgex = 0;
				break;
			}
		}
		//出現以外のスクロール演算
		//移動前の座標を入れておき速度を出す
		else {
			oldscrollx = scrollx;
			switch(Game_StageInit.scrtypex) {
				//自由
				case Enum.ScrollTypeX.Free:
				if(!clearspinflag) {
					scrollx = Mathf.Min(Mathf.Max(16, Mathf.Min(Mathf.Max(scrollx - 8, targetx - centerx), scrollx + 8)), flpFB.GetRootW() * 16 - 16 - 400);
				}
				break;
				//右方向へ進む
				case Enum.ScrollTypeX.ManualRight:
				if(!clearspinflag) {
					// ManualRight clamps to backedgex from below, and backedgex then rises to
					// scrollx-80.
					scrollx = Mathf.Min(Mathf.Max(backedgex, Mathf.Min(Mathf.Max(scrollx - 8, targetx - centerx), scrollx + 8)), flpFB.GetRootW() * 16 - 16 - 400);
					backedgex = Mathf.Min(Mathf.Max(backedgex, (scrollx - 80)), flpFB.GetRootW() * 16 - 16 - 400);
				}
				break;
				//左方向へ進む
				case Enum.ScrollTypeX.ManualLeft:
				if(!clearspinflag) {
					// ManualLeft clamps to backedgex from above, and backedgex then falls to
					// scrollx+80.
					scrollx = Mathf.Min(Mathf.Max(16, Mathf.Min(Mathf.Max(scrollx - 8, targetx - centerx), scrollx + 8)), backedgex);
					backedgex = Mathf.Min(Mathf.Max(16, scrollx + 80), backedgex);
				}
				break;
				//横画面強制スクロール（右）
				case Enum.ScrollTypeX.AutoRight:
				scrollx = Mathf.Min(Mathf.Max(16, (scrollx + 0.5f)), flpFB.GetRootW() * 16 - 16 - 400);
				break;
				//横画面強制スクロール（左）
				case Enum.ScrollTypeX.AutoLeft:
				scrollx = Mathf.Min(Mathf.Max(16, (scrollx - 0.5f)), flpFB.GetRootW() * 16 - 16 - 400);
				break;
			}

			//現在の座標が前と同じなら画面端にいる
			if(oldscrollx == scrollx) {
				//画面左端にいるなら画面左端外周の幅分だけ出現演算
				if(scrollx == 16) {
					flpFB.EnemyBorn(scrollx - 32, (scrollx - 32), scrolly - 32, scrolly + 240 + 48);
				}
				//画面右端にいるなら画面右端外周の幅分だけ出現演算
				if(scrollx == flpFB.GetRootW() * 16 - 16 - 400) {
					flpFB.EnemyBorn(scrollx + 400 + 48, (scrollx + 400 + 48), scrolly - 32, scrolly + 240 + 48);
				}
				flpFB.EnemyBorn(scrollx - 32, scrollx - 32 - 0.0625f, scrolly - 32, scrolly + 240 + 48);
				flpFB.EnemyBorn(scrollx + 400 + 48 + 0.0625f, scrollx + 400 + 48, scrolly - 32, scrolly + 240 + 48);
			}
			//右に進んだら右方向の幅分だけ出現演算
			else if(oldscrollx < scrollx) {
				flpFB.EnemyBorn(scrollx - 32, oldscrollx - 32 - 0.0625f, scrolly - 32, scrolly + 240 + 48);
				// Moving right from 100 to 108 passes the newly reached band 548..556 on the
				// right.
				flpFB.EnemyBorn(oldscrollx + 400 + 48, scrollx + 400 + 48, scrolly - 32, scrolly + 240 + 48);
			}
			//左に進んだら左方向の幅分だけ出現演算
			else {
				flpFB.EnemyBorn(scrollx - 32, oldscrollx - 32, scrolly - 32, scrolly + 240 + 48);
				flpFB.EnemyBorn(oldscrollx + 400 + 48 + 0.0625f, scrollx + 400 + 48, scrolly - 32, scrolly + 240 + 48);
			}

			scrollvx = scrollx - oldscrollx;
		}

		//出現処理時は画面いっぱい出現演算
		if(bornflag) {
			// Born mode spawns over the whole range, from 32 before the view to 48 beyond it on
			// both axes.
			flpFB.EnemyBorn(scrollx - 32, scrollx + 448, scrolly - 32, scrolly + 240 + 48);
		}

		//追従対象の前回座標を保存しておく
		leaderox = targetx;
		leaderoy = targety;
	}
	//-----ここまでBG移動

	//BGの座標を決める
	public void BGPosition() {
		//スクロール座標をUnity用の座標に直し代入
		float oldscrollx = 0;
		// oldscrollx is only a copy of scrollx, since every scroll type takes the default branch.
		switch(Game_StageInit.scrtypex) {
			default:
				oldscrollx = scrollx;
				break;
		}
		// Scroll units become world units at 0.01 each, negated, shifted by 200 and 120, and
		// rounded to 0.005 steps: scrollx 16 gives Round(-432)*0.005 = -2.16.
		transform.position = new Vector3(Mathf.Round((-scrollx - 200) * 2) * 0.005f, Mathf.Round((-(scrolly + quakecnt / 2f) - 120) * 2) * 0.005f, 0);
		//一部の背景はBG装飾はみ出しを埋めるため特別な演算
		switch(Game_StageInit.bbg) {
			case Enum.BackGraphics.DarkBrown_BossB:
			case Enum.BackGraphics.DarkGray_BossA:
			case Enum.BackGraphics.DarkGray_Hor:
				// These backdrops move at half the horizontal scroll and wrap every 1200 units;
				// vertically they move at 1/1.25 and wrap every 512.
				backTR.position = new Vector3(Mathf.Round((-((oldscrollx - 16) / 2 - Mathf.Floor((oldscrollx - 16) / 2 / 1200) * 1200) - 200) * 2) * 0.005f, Mathf.Round((-((scrolly + quakecnt / 2f - 16) / 1.25f - Mathf.Floor((scrolly + quakecnt / 2f - 16) / 1.25f / 512) * 512) - 120) * 2) * 0.005f, 0);
			break;
			case Enum.BackGraphics.Out_Hor:
			// Out_Hor moves at a third of the horizontal scroll, wrapping every 1200.
			backTR.position = new Vector3(Mathf.Round((-((oldscrollx - 16) / 3 - Mathf.Floor((oldscrollx - 16) / 3 / 1200) * 1200) - 200) * 2) * 0.005f, Mathf.Round((-((scrolly + quakecnt / 2f - 16) / 1.25f - Mathf.Floor((scrolly + quakecnt / 2f - 16) / 1.25f / 512) * 512) - 120) * 2) * 0.005f, 0);
			break;
			default:
			//見えている範囲で背景を無限ループさせます
			backTR.position = new Vector3(Mathf.Round((-((oldscrollx - 16) / 1.25f - Mathf.Floor((oldscrollx - 16) / 1.25f / 512) * 512) - 200) * 2) * 0.005f, Mathf.Round((-((scrolly + quakecnt / 2f - 16) / 1.25f - Mathf.Floor((scrolly + quakecnt / 2f - 16) / 1.25f / 512) * 512) - 120) * 2) * 0.005f, 0);
			break;
		}
	}
}
