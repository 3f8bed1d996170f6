/*
 * Runs one chain-wielding boss. EBUnique sets it up once and Unique then runs each frame: scripted
 * shutter and field changes by time, a state machine, physics through SHB.SpHitBG, then sprite
 * choice. act[1] holds the state and act[2] a countdown that also marks phases. act[3] holds a
 * saved chain angle and act[4] a reach length, with -1 meaning none. EBUnique allocates act and
 * antime, so it must run before Unique. Each attack spawns eight Ee_Near children, each given this
 * gameObject as parent and its index 0 to 7 as setting.
 */
using UnityEngine;

///<summary>
///チェーン使いの敵の本体の管理
///</summary>
public class Game_EnemyCtrl_Di_Chain : Game_EnemyCtrl
{
	//スペシャルユニーク
	protected override void Unique()
	{
		//最初にカメラシャッター閉じトリを隠し壁オフ
		if(time == 0)
		{
			// Sets cells 4 to 6 in column 2 to the same value 15; the shutter steps at time 4, 8
			// and 12 then rewrite those same three cells one call at a time, each with a shutter
			// sound.
			for(int i = 0; i < 3; i++)
			{
				flpFB.GetRoot().SetFieldHit(2,4+i,15);
			}
		}
		//カメラ閉じフラグオン
		if(time == 4)
		{
			soundM.sePlay(Enum.SE.Bg_Shutter,0.075f*Title_ButtonCtrl.sevol);
			flpFB.GetRoot().SetField(2,6,2,false);
			flpFB.GetRoot().SetField(2,4,3,false);
		}
		//フラグオフ
		if(time == 8)
		{
			soundM.sePlay(Enum.SE.Bg_Shutter,0.075f*Title_ButtonCtrl.sevol);
			flpFB.GetRoot().SetField(2,6,1,false);
			flpFB.GetRoot().SetField(2,4,1,false);
		}
		if(time == 12)
		{
			soundM.sePlay(Enum.SE.Bg_Shutter,0.075f*Title_ButtonCtrl.sevol);
			flpFB.GetRoot().SetField(2,5,1,false);
		}

		//最初にセリフを決める
		if(time == 0)
		{
			// Talk 13 starts only on the Normal lap, when not entered from stage select, and only
			// if its end flag is not yet set.
			bool endtrigger = Game_HelpTalk.endtalkflag[13];
			if(Game_WarpJudge.lap == Enum.Laps.Normal && !Game_WarpJudge.stageselflag && !endtrigger)
			{
				// Screen-relative x 200 to the left of the boss, e.g. x 500 with scrollx 100 gives
				// 200.
				int talkx = Mathf.RoundToInt(x-200-Game_FieldScrl.scrollx);
				bgHT.StartTalk(13,talkx);
			}

			cvx = 0;//瞬間移動の移動量リセット
			cvy = 0;

			// Stand still for 32 frames first; act[4] -1 means no chain is out.
			act[1] = (float)Enum.EnemyDiChainActs.WaitToWalk;
			act[2] = 32;
			act[3] = 0;
			act[4] = -1;

		}

		// Cleared every frame, so motion comes only from cvx/cvy plus gravity, conveyors and lifts
		// added below.
		vx = 0;
		vy = 0;

		//死亡中はボスの死亡処理のみ
		if(die)
		{
			// Dying skips AI, physics and sprite output.
			DeadHumanBoss();
			return;
		}

		switch((Enum.EnemyDiChainActs)act[1])
		{
			//動き始める前
			case Enum.EnemyDiChainActs.WaitToWalk:
				act[2] --;
				if(act[2] <= 0)
				{
					UpdateTarget(Enum.EnemyTargetUpdates.XNear);
					// Mathf.Sign returns 1 for zero, so a target at exactly the same x makes the
					// boss face right.
					hoko = (int)Mathf.Sign(myMC[target].GetPosX()-x);
					act[1] = (float)Enum.EnemyDiChainActs.Walk;
					// Integer Random.Range excludes the max, so the walk lasts 30 to 120 frames.
					act[2] = Random.Range(30,121);
					if(Game_WarpJudge.lap == Enum.Laps.Normal)
					{
						cvx = hoko*1.75f;
					}
					else
					{
						cvx = hoko*3;
					}
				}
				break;
			//歩き
			case Enum.EnemyDiChainActs.Walk:
				act[2] --;
				if(act[2] <= 0)
				{

					int rand;
					if(Game_WarpJudge.lap == Enum.Laps.Normal)
					{
						// Range 0 to 2 gives Shot for 0 and 1 and Dash for 2, so Fly never happens
						// on the Normal lap; other laps add 3, which picks Fly.
						rand = Random.Range(0,3);//発射2連射、ダッシュ1
					}
					else
					{
						rand = Random.Range(0,4);//発射2連射、ダッシュ1↑
					}
					if(rand < 2)
					{
						UpdateTarget(Enum.EnemyTargetUpdates.XNear);
						hoko = (int)Mathf.Sign(myMC[target].GetPosX()-x);
						act[1] = (float)Enum.EnemyDiChainActs.Shot;
						act[2] = 42;
					}
					else if(rand < 3)
					{
						UpdateTarget(Enum.EnemyTargetUpdates.XNear);
						hoko = (int)Mathf.Sign(myMC[target].GetPosX()-x);
						act[1] = (float)Enum.EnemyDiChainActs.Dash;
						act[2] = 42;
					}
					else
					{
						UpdateTarget(Enum.EnemyTargetUpdates.XNear);
						hoko = (int)Mathf.Sign(myMC[target].GetPosX()-x);
						act[1] = (float)Enum.EnemyDiChainActs.Fly;
						act[2] = 36;
					}

					// Each attack begins standing still.
					cvx = 0;
					cvy = 0;

				}
				break;
			//発射
			case Enum.EnemyDiChainActs.Shot:
				// Shot counts down from 42 but holds at 26 while act[4] grows and at 25 while it
				// shrinks. Normal grows by 6 up to 144 in 24 frames and shrinks back in 24; Extra
				// steps by 10, reaching 150 in 15 frames.
				if(act[2] == 26)
				{
					//仰画角プラス
					if(Game_WarpJudge.lap == Enum.Laps.Normal)
					{
						act[4] += 6;
					}
					else
					{
						act[4] += 10;
					}
					if(act[4] >= 144)
					{
						act[2]--;
					}
				}
				else if(act[2] == 25)
				{
					//チェーン飛ばしたら戻す
					if(Game_WarpJudge.lap == Enum.Laps.Normal)
					{
						act[4] -= 6;
					}
					else
					{
						act[4] -= 10;
					}
					if(act[4] <= 0)
					{
						act[2]--;
						act[4] = -1;
					}
				}
				else
				{
					// The chains are spawned on the step from 27 to 26, so act[4] is reset to 0
					// just before the hold at 26 begins.
					act[2]--;
					//キャット音
					if(act[2] == 30)
					{
						soundM.sePlay(Enum.SE.En_Chain,0.075f*Title_ButtonCtrl.sevol);
					}
					//２発目
					if(act[2] == 26)
					{
						for(int i = 0; i < 8; i++)
						{
							enpEB.EnemyBorn(-1 , null , -1 ,
							Enum.EnemyNums.Ee_Near , layer , x+obhitx , y+obhity ,
							new GameObject[2]{gameObject,null} , new float[1]{i} , false);
						}
						//角度調整一度目
						int newang = Mathf.RoundToInt(Mathf.Atan2(myMC[target].GetPosY()-(y+obhity), myMC[target].GetPosX()-(x+obhitx+8))/3.14159265f*8)*3;
						if(newang < 0)
						{
							newang += 48;
						}
						// Clamps to the facing side: facing left keeps 18..24, facing right keeps
						// 0..6. Those values divided by 3 give 6..8 or 0..2, the cases the Shot
						// pose switch handles.
						switch(hoko)
						{
							case -1:
								if(24 < newang && newang < 48)
								{
									newang = 24;
								}
								else if(0 <= newang && newang < 18)
								{
									newang = 18;
								}
								break;
							case 1:
								if(6 < newang && newang < 24)
								{
									newang = 6;
								}
								else if(24 <= newang && newang < 48)
								{
									newang = 0;
								}
								break;
						}
						//一度目の角度保存
						act[3] = newang;
						//角度動かし量のリセット
						act[4] = 0;
					}
					// && binds tighter than ||, so the Extra lap returns to walking at 8 instead
					// of 0.
					if(act[2] <= 0 || Game_WarpJudge.lap == Enum.Laps.Extra && act[2] <= 8)
					{
						UpdateTarget(Enum.EnemyTargetUpdates.XNear);
						hoko = (int)Mathf.Sign(myMC[target].GetPosX()-x);
						act[1] = (float)Enum.EnemyDiChainActs.Walk;
						act[2] = Random.Range(30,121);
						if(Game_WarpJudge.lap == Enum.Laps.Normal)
						{
							cvx = hoko*1.75f;
						}
						else
						{
							cvx = hoko*3;
						}
					}
				}
				break;
			//ダッシュ
			case Enum.EnemyDiChainActs.Dash:
				if(act[2] == 26)
				{
					//ダッシュ伸び
					if(Game_WarpJudge.lap == Enum.Laps.Normal)
					{
						act[4] += 6;
					}
					else
					{
						act[4] += 10;
					}
					// Reach grows until the chain tip passes (GetRootW()-3)*16 going right or goes
					// below 48 going left, e.g. a root width of 20 gives 272.
					if((hoko == 1 && x+19+act[4] >= (flpFB.GetRootW()-3)*16) ||
					(hoko == -1 && x-19-act[4] < 48))
					{
						act[2]--;
						soundM.sePlay(Enum.SE.En_BlockCatch,0.075f*Title_ButtonCtrl.sevol);//気を付けろ！
					}
				}
				//戻し
				else if(act[2] == 25)
				{
					if(Game_WarpJudge.lap == Enum.Laps.Normal)
					{
						act[4] -= 4;
						// The body moves along the chain at the same rate it shrinks, 4 per frame
						// on Normal and 8 otherwise, until act[4] reaches 0.
						cvx = hoko*4;
					}
					else
					{
						act[4] -= 8;
						cvx = hoko*8;
					}
					if(act[4] <= 0)
					{
						act[2]--;
						act[4] = -1;
					}
				}
				else
				{
					//ダッシュしたら横移動ゼロ
					if(act[2] == 24)
					{
						// Entering 24 right after the pull stops the sideways motion left from
						// retraction.
						cvx = 0;
					}
					act[2]--;

					//キャット音
					if(act[2] == 30)
					{
						soundM.sePlay(Enum.SE.En_Chain,0.075f*Title_ButtonCtrl.sevol);
					}
					//2発目
					if(act[2] == 26)
					{
						for(int i = 0; i < 8; i++)
						{
							enpEB.EnemyBorn(-1 , null , -1 ,
							Enum.EnemyNums.Ee_Near , layer , x+obhitx , y+obhity ,
							new GameObject[2]{gameObject,null} , new float[1]{i} , false);
						}
						//角度調整一度目
						act[3] = hoko*(-12)+12;
						//角度動かし量のリセット
						act[4] = 0;
					}
					if(act[2] <= 0 || Game_WarpJudge.lap == Enum.Laps.Extra && act[2] <= 8)
					{
						UpdateTarget(Enum.EnemyTargetUpdates.XNear);
						hoko = (int)Mathf.Sign(myMC[target].GetPosX()-x);
						act[1] = (float)Enum.EnemyDiChainActs.Walk;
						act[2] = Random.Range(30,121);
						if(Game_WarpJudge.lap == Enum.Laps.Normal)
						{
							cvx = hoko*1.75f;
						}
						else
						{
							cvx = hoko*3;
						}
					}
				}
				break;
			//一瞬上昇
			case Enum.EnemyDiChainActs.Fly:
				// Fly counts down from 36; the chains spawn on the step to 20, then 20 extends
				// act[4] toward (GetRootH()-3)*16, 19 shrinks it while moving by cvy, 18 moves
				// sideways, and 17 waits for landing.
				if(act[2] == 20)
				{
					if(Game_WarpJudge.lap == Enum.Laps.Normal)
					{
						act[4] += 6;
					}
					else
					{
						act[4] += 10;
					}
					if(y+21+act[4] >= (flpFB.GetRootH()-3)*16)
					{
						act[2]--;
						soundM.sePlay(Enum.SE.En_BlockCatch,0.075f*Title_ButtonCtrl.sevol);//気を付けろ！
					}
				}//チェーン展開
				else if(act[2] == 19)
				{
					if(Game_WarpJudge.lap == Enum.Laps.Normal)
					{
						act[4] -= 3;
						cvy = 3;
					}
					else
					{
						act[4] -= 5;
						cvy = 5;
					}
					if(act[4] < 24)
					{
						act[2]--;//マックス
					}
				}//上昇
				else if(act[2] == 18)
				{
					//横動きスタート
					if(Game_WarpJudge.lap == Enum.Laps.Normal)
					{
						cvx = hoko*4;
					}
					else
					{
						cvx = hoko*8;
					}
					cvy = 0;

					// Sideways motion ends once the target is within 16 pixels or is no longer in
					// the direction of cvx.
					if(Mathf.Abs(myMC[target].GetPosX()-x) < 16 ||
					Mathf.Sign(myMC[target].GetPosX()-x) != Mathf.Sign(cvx))
					{
						act[2]--;
					}
				}
				else if(act[2] == 17)
				{
					cvx = 0;
					//横動きストップ
					if(act[4] > -1)
					{
						act[4] -= 4;
						if(act[4] <= 0)
						{
							act[4] = -1;
						}
					}
					//滞空中は判定ダウンを続ける
					if(jump == Enum.MyJumps.Stand)
					{
						act[2]--;
						act[4] = -1;
					}
				}
				//2発目
				else
				{
					act[2]--;
					if(act[2] == 24)
					{
						soundM.sePlay(Enum.SE.En_Chain,0.075f*Title_ButtonCtrl.sevol);
					}
					if(act[2] == 20)
					{
						for(int i = 0; i < 8; i++)
						{
							enpEB.EnemyBorn(-1 , null , -1 ,
							Enum.EnemyNums.Ee_Near , layer , x+obhitx , y+obhity ,
							new GameObject[2]{gameObject,null} , new float[1]{i} , false);
						}
						//角度調整一度目
						act[3] = 12;
						//角度動かし量のリセット
						act[4] = 0;
					}
					if(act[2] <= 0 || Game_WarpJudge.lap == Enum.Laps.Extra && act[2] <= 8)
					{
						UpdateTarget(Enum.EnemyTargetUpdates.XNear);
						hoko = (int)Mathf.Sign(myMC[target].GetPosX()-x);
						act[1] = (float)Enum.EnemyDiChainActs.Walk;
						act[2] = Random.Range(30,121);
						if(Game_WarpJudge.lap == Enum.Laps.Normal)
						{
							cvx = hoko*1.75f;
						}
						else
						{
							cvx = hoko*3;
						}
					}
				}
				break;
		}

		//ブロック割り込みスキップ
		if(act[1] == (int)Enum.EnemyDiChainActs.Fly)
		{
			//Fly中のみブロック割り込みを無視
			if(act[2] == 19 || act[2] == 18)
			{
				vx += cvx;
				vy += cvy;
				// SpHitBG returns results through its ret_ fields, so every one has to be copied
				// back right after the call.
				SHB.SpHitBG(num,x,y,vx,vy,cvx,cvy,layer,hoko,jump,conv,bghitx,bghity,obhitx,obhity,obhitw,obhith,borningflag);
				x = SHB.ret_x;
				y = SHB.ret_y;
				vx = SHB.ret_vx;
				vy = SHB.ret_vy;
				cvx = SHB.ret_cvx;
				cvy = SHB.ret_cvy;
				layer = SHB.ret_layer;
				hoko = SHB.ret_hoko;
				jump = SHB.ret_jump;
				conv = SHB.ret_conv;
			}
			else
			{
				//重力計算
				AddGravity(pffl,pffd);
				//コンベア系判定
				HitConv();
				//リフト上にいる場合のオフセット相殺
				OffsetLift();
				//移動量を足す
				vx += cvx;
				vy += cvy;
				//通常の壁判定
				SHB.SpHitBG(num,x,y,vx,vy,cvx,cvy,layer,hoko,jump,conv,bghitx,bghity,obhitx,obhity,obhitw,obhith,borningflag);
				x = SHB.ret_x;
				y = SHB.ret_y;
				vx = SHB.ret_vx;
				vy = SHB.ret_vy;
				cvx = SHB.ret_cvx;
				cvy = SHB.ret_cvy;
				layer = SHB.ret_layer;
				hoko = SHB.ret_hoko;
				jump = SHB.ret_jump;
				conv = SHB.ret_conv;
			}
		}
		else
		{
			//重力計算
			AddGravity(pffl,pffd);
			//コンベア系判定
			HitConv();
			//リフト上にいる場合のオフセット相殺
			OffsetLift();
			//移動量を足す
			vx += cvx;
			vy += cvy;
			//通常の壁判定
			SHB.SpHitBG(num,x,y,vx,vy,cvx,cvy,layer,hoko,jump,conv,bghitx,bghity,obhitx,obhity,obhitw,obhith,borningflag);
			x = SHB.ret_x;
			y = SHB.ret_y;
			vx = SHB.ret_vx;
			vy = SHB.ret_vy;
			cvx = SHB.ret_cvx;
			cvy = SHB.ret_cvy;
			layer = SHB.ret_layer;
			hoko = SHB.ret_hoko;
			jump = SHB.ret_jump;
			conv = SHB.ret_conv;
		}

		//アニメ
		switch((Enum.EnemyDiChainActs)act[1])
		{
			//直立
			case Enum.EnemyDiChainActs.WaitToWalk:
				antime[0] = -1;
				anchr = 1;
				break;
			//歩き
			case Enum.EnemyDiChainActs.Walk:
				// A Walk with cvx 0 shows the standing frame instead of animating.
				if(cvx == 0)
				{
					antime[0] = -1;
					anchr = 1;
				}
				else
				{
					antime[0]++;
					antime[0] %= 16;
					// antime loops 0..15; quarters 0 and 2 give frames 2 and 3, quarters 1 and 3
					// give frame 1, e.g. 9 gives quarter 2 and frame 3.
					switch(antime[0] / 4)
					{
						default:
							anchr = 1;
							break;
						case 0:
							anchr = 2;
							break;
						case 2:
							anchr = 3;
							break;
					}
				}
				break;
			//発射
			case Enum.EnemyDiChainActs.Shot:
				antime[0] = -1;
				if(act[2] > 26)
				{
					anchr = 5;
				}
				else if(act[2] > 25)
				{
					// Picks the arm pose from the angle saved in act[3], shared by both the 26 and
					// 25 holds.
					switch(Mathf.FloorToInt(act[3]/3))
					{
						case 0:case 8:
							anchr = 6;
							break;
						case 1:case 7:
							anchr = 7;
							break;
						case 2:case 6:
							anchr = 8;
							break;
					}
				}
				else if(act[2] > 24)
				{
					switch(Mathf.FloorToInt(act[3]/3))
					{
						case 0:case 8:
							anchr = 6;
							break;
						case 1:case 7:
							anchr = 7;
							break;
						case 2:case 6:
							anchr = 8;
							break;
					}
				}
				else if(act[2] > 8)
				{
					anchr = 5;
				}
				else
				{
					anchr = 1;
				}
				break;
			//ダッシュ
			case Enum.EnemyDiChainActs.Dash:
				antime[0] = -1;
				if(act[2] > 26)
				{
					anchr = 5;
				}
				else if(act[2] > 25)
				{
					anchr = 6;
				}
				else if(act[2] > 24)
				{
					anchr = 9;
				}
				else if(act[2] > 8)
				{
					anchr = 5;
				}
				else
				{
					anchr = 1;
				}
				break;
			//上昇
			case Enum.EnemyDiChainActs.Fly:
				antime[0] = -1;
				// Frame 10 shows while the chain extends and frame 11 through the pull and
				// sideways move; the thresholds come after the countdown passes 20.
				if(act[2] > 20)
				{
					anchr = 5;
				}
				else if(act[2] > 19)
				{
					anchr = 10;
				}
				else if(act[2] > 18)
				{
					anchr = 11;
				}
				else if(act[2] > 17)
				{
					anchr = 11;
				}
				else if(act[2] > 16)
				{
					anchr = 11;
				}
				else
				{
					anchr = 3;
				}
				break;
		}

		//スプライト出力
		if(anchr == -1)
		{
			enSR.sprite = noneChr;
			enSR.flipX = false;
			enSR.flipY = false;
		}
		else
		{
			// The last two digits of anchr pick the sprite; an odd hundreds digit flips X and an
			// odd count of 200s flips Y, e.g. 305 is sprite 5 with both flips.
			enSR.sprite = Chr[anchr%100];
			enSR.flipX = anchr/100%2==1;
			enSR.flipY = anchr/200%2==1;
			//反転のXOR
			enSR.flipX = (enSR.flipX)^(hoko == -1);
		}
		//画像位置調整
		UpdateSpritePos(0,0);
	}

	//スペシャルコンストラクタ
	protected override void EBUnique(ref int _id,ref Game_FieldCtrl _eb_field,ref int _eb_id,ref Enum.EnemyNums _num,ref GameObject _layer,ref float _x,ref float _y,ref GameObject[] _parent,ref float[] _settei,ref bool _havekey,ref Sprite[] _Chr)
	{
		// Values handed to AddGravity in Unique.
		pffl = 20;
		pffd = 0.25f;
		pfsh = new float[2]{36,54};

		//プレイヤーが当たった時の反応
		enhittype = Enum.EnemyHits.Enemy;
		athittype = Enum.AttackHits.Damage;
		atpower = 120;

		jumpweight = Enum.EnemyJumpWeights.Light;
		bodycolor = Enum.EnemyBodyColors.Yellow;
		bodycolorcnt = 3;
		bodyblackcnt = 0;
		bodywhitecnt = 1;
		hitbevel = true;

		//床速リフトの上に乗っていたら
		cliff = Enum.EnemyCliffs.Turn;
		//端の処理
		edge = Enum.EnemyEdges.Field;

		//当たり判定更新　半分
		UpdateHit(-8,0,7,-16,0,15,0,0,16,32);
		x += 0;
		// The enemy moves down 8 after its hit box is set.
		y += 8;
		//自分で自由に使う配列
		act = new float[10];


		jump = Enum.MyJumps.Stand;

		life = 550;
		if(Game_WarpJudge.lap == Enum.Laps.Extra)
		{
			// Extra lap life is 550*3/2, 825.
			life *= 3;
			life = life/2;
		}
		//プレイヤーによって左右変える
		hoko = (int)Mathf.Sign(myMC[target].GetPosX()-x);
		sidewall = 0;


		//差し替え用の画像リスト
		Chr = _Chr;
		//自分独自のアニメダイヤル設定
		antime = new int[1]{-1};
		//アニメ
		anchr = 1;
		if(anchr == -1)
		{
			enSR.sprite = noneChr;
			enSR.flipX = false;
			enSR.flipY = false;
		}
		else
		{
			enSR.sprite = Chr[anchr%100];
			enSR.flipX = anchr/100%2==1;
			enSR.flipY = anchr/200%2==1;
			//反転のXOR
			enSR.flipX = (enSR.flipX)^(hoko == -1);
		}
		//画像位置調整
		UpdateSpritePos(0,0);


		//画像色調整
		enSR.color = new Color(1.0f,1.0f,1.0f,1.0f);


		//初めのブロック判定
		SHB.SpHitBG(num,x,y,0,-pffd,0,0,layer,hoko,jump,0,bghitx,bghity,obhitx,obhity,obhitw,obhith,borningflag);
		x = SHB.ret_x;
		y = SHB.ret_y;
		layer = SHB.ret_layer;
		hoko = SHB.ret_hoko;
		jump = SHB.ret_jump;
		conv = SHB.ret_conv;

		//最後に座標更新
		UpdatePos();
	}
}
