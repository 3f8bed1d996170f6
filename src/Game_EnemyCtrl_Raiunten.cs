/*
 * Drives a boss that alternates between a timed shooting act and a bombing act that sweeps the
 * full row, while sending a direction-scaled value to the field it spawned on through AddOnceVec
 * every frame. EBUnique runs first: it caches that field, sets stats and sprite, and raises life
 * by half on the Extra lap. Unique then runs each frame and keeps its state in act: act[1] is the
 * current act, act[2] its countdown, act[3] the roof sweep sign and act[9] a blink timer. The roof
 * value grows as life falls, and on death control passes to DeadMechBoss.
 */
using System;
using UnityEngine;

public class Game_EnemyCtrl_Raiunten : Game_EnemyCtrl
{
	/// <summary>
	/// Set from the spawn layer in EBUnique; Unique reads its X and calls AddOnceVec on it every
	/// frame, so EBUnique must run first.
	/// </summary>
	private Game_FieldCtrl roofFC;

    protected override void Unique()
    {
        // First frame only: StartWait with a 32-frame countdown, roof sweep sign +1, blink timer
        // cleared.
        if (time == 0){
			act[1] = (float)Enum.EnemyRaiuntenActs.StartWait;
			act[2] = 32;
			act[3] = 1;
			act[9] = 0;
        }

		////////////////////

		vx = 0;
		vy = 0;

        if (!die)
        {
#region 行動と攻撃
			int i, j;
			switch ((Enum.EnemyRaiuntenActs)act[1])
			{
				#region 0 スタート
				case Enum.EnemyRaiuntenActs.StartWait:
					act[2]--;

					if (act[2] <= 0){
						UpdateTarget(Enum.EnemyTargetUpdates.XNear);

						act[1] = (float)Enum.EnemyRaiuntenActs.Shot;
						// Int Random.Range excludes its upper bound, so this draws 6 to 16 and
						// gives 112 to 272 frames in steps of 16; for example 8 gives 144.
						act[2] = UnityEngine.Random.Range(6, 17) * 16 + 16; //6~16,幅16
					}
				break;
				#endregion

				#region 1 通常射撃
				case Enum.EnemyRaiuntenActs.Shot:
					act[2]--;

					if (act[2] > 16){
                        // While more than 16 frames remain, on a 16-frame cycle: the sound plays
                        // when (act[2] - 16) % 16 is 8, and the shots spawn 4 frames later when it
                        // is 4, at act[2] = 20, 36, 52 and so on.
                        if ((act[2] - 16) % 16 == 8){
                            soundM.sePlay(Enum.SE.En_Shot, 0.075f * Title_ButtonCtrl.sevol);						
                        }

						if ((act[2] - 16) % 16 == 4){
							int cnt;
							float tempx = 0;
							// X values already used in this volley; -1024 is below the lower bound
							// of 40, so the first pick never matches. cnt is 1 on Normal and 2 on
							// any other lap.
							float[] tempxx = new float[]{ -1024f, -1024f, -1024f };
							if (Game_WarpJudge.lap == Enum.Laps.Normal){
								cnt = 1;
							}else{
								cnt = 2;
							}
							
							for (i = 0; i < cnt; i++){
								for (j = 0; j < 1024; j++){
									// Candidate offset is (0..11 - 2.5) * 64, from -160 to +544 in
									// steps of 64; it is kept only if it lies in 40..(GetRootW() -
									// 2.5) * 16 and differs from earlier picks. After 1024 failed
									// tries j is 1024 and the shot is skipped.
									tempx = x + obhitx + (UnityEngine.Random.Range(0, 12) - 2.5f) * 64;
									
									if (40 <= tempx && tempx <= (flpFB.GetRootW() - 2.5f) * 16 &&
										tempx != tempxx[0] && tempx != tempxx[1] && tempx != tempxx[2]){
										break;
									}
								}
							
								if (j < 1024){
									tempxx[i] = tempx;
									enpEB.EnemyBorn( -1, null, -1,
													Enum.EnemyNums.Ee_ShotS, layer, tempx, y + obhity + 2,
													new UnityEngine.GameObject[]{ null, null },
													/*4*/new float[]{36, 3, 1, 80},
													false );
								}
							}
						}
					}

					// Ends the shot act at zero, or 8 frames early on the Extra lap.
					if (act[2] <= 0 || (Game_WarpJudge.lap == Enum.Laps.Extra && act[2] <= 8)){
						UpdateTarget(Enum.EnemyTargetUpdates.XNear);

						// Stores 2 or 3, which the switch reads as one of the two blast acts; the
						// countdown starts at 112 on Normal and 96 otherwise, and both guard flags
						// stay set until act[2] reaches 32.
						act[1] = 2 + UnityEngine.Random.Range(0, 2); //2~3
						soundM.sePlay(Enum.SE.En_Charge, 0.075f * Title_ButtonCtrl.sevol);

						if (Game_WarpJudge.lap == Enum.Laps.Normal){
							act[2] = 112;//160-32-16
						}else{
							act[2] = 96;//144-32-16
						}

						act[9] = 0;

						guard[0] = true;
						guard[1] = true;
					}
				break;
				#endregion

				#region 2 全方位爆撃
				case Enum.EnemyRaiuntenActs.BlastLeft:
				case Enum.EnemyRaiuntenActs.BlastRight:
					act[2]--;

					if (Game_WarpJudge.lap == Enum.Laps.Normal){
						if (48 >= act[2] && act[2] > 24){
							// Bomb sound every 4 frames: on Normal at 48, 44 … 28 (six plays); on
							// other laps at 48, 44 … 16 (nine plays), where (act[2] - 12) % 4 is
							// 0.
							if ((act[2] - 48 + 24) % 4 == 0){
								soundM.sePlay(Enum.SE.At_Bomb, 0.075f * Title_ButtonCtrl.sevol);
							}
						}
					}else{ //L3
						if (48 >= act[2] && act[2] > 12){
							if ((act[2] - 48 + 24 + 12) % 4 == 0){
								soundM.sePlay(Enum.SE.At_Bomb, 0.075f * Title_ButtonCtrl.sevol);
							}
						}
					}

					// A row is spawned at 48, and on Extra also at 42 and 36; exact float equality
					// holds because act[2] starts at whole numbers and moves by 1.
					if (act[2] == 48 || (Game_WarpJudge.lap == Enum.Laps.Extra && (act[2] == 42 || act[2] == 36))){
						int kazu;
						// Each of the 23 spawns gets X = (i + 2.5) * 16, from 40 to 392, and last
						// setting kazu + j * i: 0 up to 22 for BlastLeft, 22 down to 0 for
						// BlastRight.
						if (act[1] == (float)Enum.EnemyRaiuntenActs.BlastLeft){
							kazu = 0;
							j = 1;
						}else{
							kazu = 22;
							j = -1;
						}

						for (i = 0; i < 23; i++){
							enpEB.EnemyBorn(
												-1, null, -1,
												Enum.EnemyNums.Ef_Clash, layer, (i + 2.5f) * 16, 56,
												new UnityEngine.GameObject[]{ null, null },
												/*5*/new float[]{ /*Hin*/0, /*fbs*/0, /*dm*/2, /*r*/180, /*f*/kazu + j * i },
												false);
						}
					}

					if (act[2] == 32){
						guard[0] = false;
						guard[1] = false;
					}

					if (act[2] <= 0){
						UpdateTarget(Enum.EnemyTargetUpdates.XNear);

						act[1] = (float)Enum.EnemyRaiuntenActs.Shot;
						act[2] = UnityEngine.Random.Range(6, 17) * 16 + 16; //6~16,幅16						
					}
				break;
				#endregion
			}
#endregion

#region 天井移動
			// act[3] turns to -1 once the field X reaches -32 and back to +1 at -352, reversing
			// the sign sent to AddOnceVec.
			if (roofFC.GetPosX() >= -32){
				act[3] = -1;
			}
			if (roofFC.GetPosX() <= -352){
				act[3] = 1;
			}
			// Tiers are thirds of starting life: Normal (600) uses 0.5, 1, 1.5 above 400, above
			// 200, and below that; Extra (900) uses 1, 2, 3 above 600, above 300, and below that.
			if ((Game_WarpJudge.lap == Enum.Laps.Normal && life > 400) ||
				(Game_WarpJudge.lap == Enum.Laps.Extra && life > (120 * 5))){
				if (Game_WarpJudge.lap == Enum.Laps.Normal){
					roofFC.AddOnceVec( new float[]{ 1, act[3] * 0.5f, 0 } );
				}else{
					roofFC.AddOnceVec( new float[]{ 1, act[3] * 1, 0 } );
				}
			}else if ((Game_WarpJudge.lap == Enum.Laps.Normal && life > 200) ||
				(Game_WarpJudge.lap == Enum.Laps.Extra && life > 300)){
				
				if (Game_WarpJudge.lap == Enum.Laps.Normal){
					roofFC.AddOnceVec( new float[]{ 1, act[3] * 1, 0 } );
				}else{
					roofFC.AddOnceVec( new float[]{ 1, act[3] * 2, 0 } );
				}
			}else{//if Game_WarpJudge.lap == Enum.Laps.First && life <= 200
					//if Game_WarpJudge.lap == Enum.Laps.Extra && life <= 300
				
				if (Game_WarpJudge.lap == Enum.Laps.Normal){
					roofFC.AddOnceVec( new float[]{ 1, act[3] * 1.5f, 0 } );
				}else{
					roofFC.AddOnceVec( new float[]{ 1, act[3] * 3, 0 } );
				}
			}
#endregion

#region 移動処理
			vx += cvx;
			vy += cvy;

			x += vx;
			y += vy;
#endregion

			/////////

#region 画像表示
			if (act[9] > 0){
				// While act[9] is positive both antime counters are reset to -1 so they restart at
				// 0 afterwards, and anchr alternates 0 and 1 every 4 frames.
				antime[0] = -1;
				antime[1] = -1;

				act[9]--;					
				if ( ((act[9] - 1) % 8) < 4 ){
					anchr = 0;
				}else{
					anchr = 1;						
				}
			}else{
				switch ((Enum.EnemyRaiuntenActs)act[1])
				{
					#region 0, 1 待機と通常射撃
					case Enum.EnemyRaiuntenActs.StartWait:
					case Enum.EnemyRaiuntenActs.Shot:
						// antime[0] cycles 0 to 23; the int division by 8 happens before the cast,
						// giving anchr 2, 3, then 102, which is sprite 2 mirrored.
						antime[0] = (antime[0] + 1) % 24;
						antime[1] = -1;
						switch ( Mathf.FloorToInt((float)(antime[0] / 8)) ){
							case 0:
								anchr = 2;
							break;
							case 1:
								anchr = 3;
							break;
							case 2:
								anchr = 102;
							break;
						}
					break;
					#endregion

					#region 2, 3 全方位爆撃
					case Enum.EnemyRaiuntenActs.BlastLeft:
					case Enum.EnemyRaiuntenActs.BlastRight:
						antime[0] = -1;
						// Above 48 anchr alternates 1 and 4 every 4 frames; from 48 to 33 it holds
						// 4; from 32 down, when guard is dropped, it holds 1.
						if (act[2] > 48){
							antime[1] = (antime[1] + 1) % 8;
							anchr = ( Mathf.FloorToInt((float)(antime[1] / 4)) * 3 + 1 );	//1, 4
						}else if (act[2] > 32){
							antime[1] = -1;
							anchr = 4;
						}else{
							anchr = 1;	//1
						}
					break;
					#endregion
				}
			}

			if (anchr == -1){
				//Invisible Char
				enSR.sprite = noneChr;
				enSR.flipX = false;
				enSR.flipY = false;
			}else{
				// anchr packs the sprite: index anchr % 100, flipX when anchr / 100 is odd, flipY
				// when anchr / 200 is odd; 102 gives sprite 2 with flipX only, then hoko == -1
				// inverts flipX.
				enSR.sprite = Chr[anchr % 100];
				enSR.flipX = (anchr / 100) % 2 == 1;
				enSR.flipY = (anchr / 200) % 2 == 1;

				enSR.flipX = enSR.flipX ^ (hoko == -1);
			}				
#endregion

			/////////

			UpdateSpritePos(0, 0);
        }else{
			DeadMechBoss();
		}
	}

    protected override void EBUnique(ref int _id, ref Game_FieldCtrl _eb_field, ref int _eb_id, ref Enum.EnemyNums _num, ref UnityEngine.GameObject _layer, ref float _x, ref float _y, ref UnityEngine.GameObject[] _parent, ref float[] _settei, ref bool _havekey, ref UnityEngine.Sprite[] _Chr)
    {
		// The spawn layer must carry a Game_FieldCtrl, since Unique calls roofFC every frame.
		roofFC	= _layer.GetComponent<Game_FieldCtrl>();

/////////////////////////////////
        #region パラメーター

		//ひるみ弱点（0~無敵20, 0.25死）
		pffl = 20;
		pffd = 0.25f;

		//ふっ飛ばし数値
		pfsh = new float[]{ 36, 54 };


		//id			- 敵の番号
		//field			- 存在するフィールド
		//hoko			- 向き
		//hittype		- Hit設定
		//jumpweight	- 自爆設定
		//bodycolor		- 耐性カラー
		//cliff		- 崖下りるか

			//Hit設定
		enhittype = Enum.EnemyHits.None;
		athittype = Enum.AttackHits.Damage;
		atpower = 120;	//あたり判定時のダメージ

		//Hit時の自爆設定
		jumpweight = Enum.EnemyJumpWeights.VLight;

		//耐性カラー
		bodycolor = Enum.EnemyBodyColors.Yellow;
		bodycolorcnt = 4;
		bodyblackcnt = 2;
		bodywhitecnt = 0;

		hitbevel = false;
		cliff = Enum.EnemyCliffs.None;
		edge = Enum.EnemyEdges.Field;

        #endregion
/////////////////////////////////

		#region 初期化
		UpdateHit(-1, 0, 0, -1, 0, 0,	//No Move
						0, 0,		//Middle --> 0, -48
						40, 40);

		x = x + 0;
		y = y + (0 - 8);

		act = new float[]{ 0, 0, 0, 0,	/*Old Move Act*/
									0, 0, 0,	/*4k, jump key, attack key*/
									0,
									0,
									0 };
		

		jump = Enum.MyJumps.Stand;

		life = 600;
        // 600 * 3 / 2 = 900; the roof tiers in Unique are thirds of this value.
        if (Game_WarpJudge.lap == Enum.Laps.Extra){
			life *= 3;
			life /= 2;
		}
		hoko = 1;

		sidewall = 0;

		//Sprite
		Chr = _Chr;
		
		antime = new int[]{ -1, -1 };

		anchr = 1;

		if (anchr == -1){
            //Invisible Char
            enSR.sprite = noneChr;
			enSR.flipX = false;
			enSR.flipY = false;
		}else{
			enSR.sprite = Chr[anchr % 100];
			enSR.flipX = (anchr / 100) % 2 == 1;
			enSR.flipY = (anchr / 200) % 2 == 1;

			enSR.flipX = enSR.flipX ^ (hoko == -1);
		}
		
		UpdateSpritePos(0, 0);
		enSR.color = new Color(1, 1, 1, 1);

		UpdatePos();
		#endregion
	}
}
