/*
 * Runs a boss enemy. On each call, Unique first makes field changes at fixed values of time. It
 * then steps a state machine keyed by act[1], with act[2] as that state's countdown. The boss
 * moves by cvx/cvy, spawns saw projectiles through enpEB.EnemyBorn and picks a sprite frame.
 * StartWait leads to MoveToShot, which picks one of the shot states. Each shot state goes back to
 * MoveToShot 4 times in 5, or else starts the TackleStart, Tackle and TackleEnd chain, which also
 * returns to MoveToShot. EBUnique sets stats, hitbox and first sprite at spawn, and DropItem
 * spawns one item clamped inside the field.
 */
using UnityEngine;

public class Game_EnemyCtrl_Di_Saw : Game_EnemyCtrl {
	protected override void Unique() {
		//────────────────────────────────────────────────────────────
		// ◇フィールド呼出
		//────────────────────────────────────────────────────────────
		//タイマー0
		if(time == 0){
			// Calls SetFieldHit(1, n, 15) for n = 3, 4 and 5.
			for(int i=0; i < 3; i++){
				flpFB.GetRoot().SetFieldHit(1, i+3, 15);
			}
		}
		//タイマー4
		if(time == 4){
			// At times 4, 8 and 12, each SetField change to the root field is paired with the same
			// shutter sound, scaled by the global sevol.
			soundM.sePlay(Enum.SE.Bg_Shutter, 0.075f * Title_ButtonCtrl.sevol);
			flpFB.GetRoot().SetField(1, 5, 2, false);
			flpFB.GetRoot().SetField(1, 3, 3, false);
		}
		//タイマー8
		if(time == 8){
			soundM.sePlay(Enum.SE.Bg_Shutter, 0.075f * Title_ButtonCtrl.sevol);
			flpFB.GetRoot().SetField(1, 5, 1, false);
			flpFB.GetRoot().SetField(1, 3, 1, false);
		}
		//タイマー12
		if(time == 12){
			soundM.sePlay(Enum.SE.Bg_Shutter, 0.075f * Title_ButtonCtrl.sevol);
			flpFB.GetRoot().SetField(1, 4, 1, false);
		}
		//タイマー0
		if(time == 0){
			int talk_x;
			bool endtalk_flag = Game_HelpTalk.endtalkflag[28];
			// Help talk 28 starts only on the Normal lap, outside stage select, while
			// endtalkflag[28] is false. talk_x is 200 left of the boss, converted to screen space
			// by subtracting the scroll.
			if(Game_WarpJudge.lap == Enum.Laps.Normal && !Game_WarpJudge.stageselflag && !endtalk_flag){
				talk_x = Mathf.RoundToInt(x-200 - Game_FieldScrl.scrollx);
				bgHT.StartTalk(28, talk_x);
			}
			// This runs after the field block in the same call. The boss starts in StartWait with
			// no motion, and its first move is chosen when act[2] reaches 0 after 32 decrements.
			cvx = 0; cvy = 0;
			act[1] = (float)Enum.EnemyDiSawActs.StartWait;
			act[2] = 32;
		}
		
		//────────────────────────────────────────────────────────────
		//＜共通移動
		
		vx = 0; vy = 0;
		
		//生存時
		if(!die){
			switch((Enum.EnemyDiSawActs)act[1]){
			case Enum.EnemyDiSawActs.StartWait://開始待ち
				act[2]--;
				if(act[2] <= 0){
					// Random.Range's int max is exclusive, so px is 1 to 23 and py is 9 to 13. The
					// goal point is (n+1.5)*16; for example, px 10 gives x 184.
					int px = Random.Range(1, 24); int py = Random.Range( 9, 14);
					UpdateTarget(Enum.EnemyTargetUpdates.ANear);
					// Faces the goal's x. Mathf.Sign gives 1 for a zero gap.
					hoko = (int)Mathf.Sign((px+1.5f)*16 - x);
					act[1] = (float)Enum.EnemyDiSawActs.MoveToShot;
					// The heading is quantised to 48 steps of 7.5 degrees. Atan2/PI*24 lies in -24
					// to 24, and adding 48 to negatives keeps the result in 0 to 47.
					int ikaku = Mathf.RoundToInt(Mathf.Atan2((py+1.5f)*16 - (y + obhity), (px+1.5f)*16 - (x + obhitx)) / Mathf.PI * 24);
					if(ikaku < 0){ikaku += 48;}
					cvx = Mathf.Cos(ikaku/24.0f * Mathf.PI); cvy = Mathf.Sin(ikaku/24.0f * Mathf.PI);
					// act[2] is the travel time at this speed plus 24 frames of hover. For
					// example, a distance of 150 at 3.75 gives 40 + 24 = 64.
					if(Game_WarpJudge.lap == Enum.Laps.Extra){
						cvx *= 5; cvy *= 5;
						act[2] = Mathf.RoundToInt(Mathf.Sqrt(Mathf.Pow((py+1.5f)*16 - (y + obhity), 2) + Mathf.Pow((px+1.5f)*16 - (x + obhitx), 2)) / 5.00f) + 24;
					}
					else{
						cvx *= 3.75f; cvy *= 3.75f;	
						act[2] = Mathf.RoundToInt(Mathf.Sqrt(Mathf.Pow((py+1.5f)*16 - (y + obhity), 2) + Mathf.Pow((px+1.5f)*16 - (x + obhitx), 2)) / 3.75f) + 24;
					}
				}
				break;
			case Enum.EnemyDiSawActs.MoveToShot://射撃位置直行
				act[2]--;
				//方向変更時
				if(act[2] == 24){
					// At 24 the travel time is used up, so motion stops and the boss turns to the
					// nearest target for the hover.
					UpdateTarget(Enum.EnemyTargetUpdates.ANear);
					hoko = (int)Mathf.Sign(myMC[target].GetPosX() - x);
					//加速度0
					cvx = 0; cvy = 0;
				}
				//行動終了
				if(act[2] <= 0 || Game_WarpJudge.lap == Enum.Laps.Extra && act[2] <= 8){
					// Picks 2 or 4, then adds 1 when y is less than (GetRootH()-4)*16, giving a
					// state of 2 to 5. On Extra the hover is 16 frames, because the state ends at
					// 8.
					act[1] = 2 + Random.Range(0,2)*2;
					if (y < (flpFB.GetRootH() - 4) * 16) {
						act[1]++;
					}
					if (act[1] == (float)Enum.EnemyDiSawActs.StraightSpreadShot || act[1] == (float)Enum.EnemyDiSawActs.ParabolaSpreadShot) {
						soundM.sePlay(Enum.SE.En_BlockThrow, 0.075f * Title_ButtonCtrl.sevol);
						// Spread states run 60 frames, and the volley fires at 56, four frames in.
						act[2] = 60;
					} else {
						soundM.sePlay(Enum.SE.En_BlockThrow, 0.075f * Title_ButtonCtrl.sevol);
						// Rapid states run 100 frames on Extra and 76 otherwise. The longer timer
						// adds two more shots.
						if(Game_WarpJudge.lap == Enum.Laps.Extra){
							act[2] = 100;
						}
						else{
							act[2] = 76;
						}
					}
					cvx = 0; cvy = 0;
				}
				break;
			case Enum.EnemyDiSawActs.StraightSpreadShot://直進拡散射撃
			case Enum.EnemyDiSawActs.ParabolaSpreadShot:
				act[2]--;
				hoko = (int)Mathf.Sign(myMC[target].GetPosX() - x);
				//点滅終了時、射撃
				if(act[2] == 56){
					//ボスサイズのまま小ノコ放射
					if(act[1] == (float)Enum.EnemyDiSawActs.StraightSpreadShot){
						// The muzzle is 12 ahead in the facing direction and 4 above the hit
						// centre. Aiming uses the same 48-step angle.
						int ikaku = Mathf.RoundToInt(Mathf.Atan2(myMC[target].GetPosY() - (y + obhity - 4), myMC[target].GetPosX() - (x + obhitx + hoko * 12)) / Mathf.PI * 24);
						if(ikaku < 0){ikaku += 48;}
						float kyori;
						if(Game_WarpJudge.lap == Enum.Laps.Extra){kyori = 3.75f;}
						else{kyori = 3.25f;}
						if(Game_WarpJudge.lap == Enum.Laps.Extra){
							// Extra fires five small saws 3 steps (22.5 degrees) apart; normal
							// fires three saws 4 steps (30 degrees) apart. Adding 48 and taking
							// %48 wraps offsets; for example, ikaku 2 with i = -2 gives 44.
							for(int i=-2; i < 3; i++){
								enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ee_SawS, layer, x + obhitx + hoko * 12, y + obhity - 4, new GameObject[]{gameObject, null}, new float[]{(ikaku+48+(i*3))%48, kyori, 120});
							}
						}
						else{
							for(int i=-1; i < 2; i++){
								enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ee_SawS, layer, x + obhitx + hoko * 12, y + obhity - 4, new GameObject[]{gameObject, null}, new float[]{(ikaku+48+(i*4))%48, kyori, 120});
							}
						}
					}
					//肥大化小ノコ放射
					else{
						float x_kyori;
						if(Game_WarpJudge.lap == Enum.Laps.Extra){x_kyori = 10;}
						else{x_kyori = 15;}
						float y_kyori;
						if(Game_WarpJudge.lap == Enum.Laps.Extra){y_kyori = 0.375f;}
						else{y_kyori = 0.25f;}
						if(Game_WarpJudge.lap == Enum.Laps.Extra){
							for(int i=-2; i < 3; i++){
								// The first setting is the horizontal gap to the target plus i*54
								// (i*72 on normal), divided by twice x_kyori and clamped to
								// -32..32. For example, a gap of 100 on normal gives 100/30, about
								// 3.33.
								enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ee_SawFD, layer, x + obhitx, y + obhity, new GameObject[2], new float[]{Mathf.Min(Mathf.Max(-32, (myMC[target].GetPosX() + i*54 - x)/(x_kyori*2)), 32), x_kyori, y_kyori, 120});							
							}
						}
						else{
							for(int i=-1; i < 2; i++){
								enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ee_SawFD, layer, x + obhitx, y + obhity, new GameObject[2], new float[]{Mathf.Min(Mathf.Max(-32, (myMC[target].GetPosX() + i*72 - x)/(x_kyori*2)), 32), x_kyori, y_kyori, 120});							
							}
						}
					}
				}
				//行動終了
				if(act[2] <= 0 || Game_WarpJudge.lap == Enum.Laps.Extra && act[2] <= 8){
					//80%で開始待機
					if(Random.Range(0,5) < 4){
						// 4 times in 5, the boss picks a new goal cell exactly as StartWait does.
						int px = Random.Range(1, 24); int py = Random.Range( 9, 14);
						UpdateTarget(Enum.EnemyTargetUpdates.ANear);
						hoko = (int)Mathf.Sign((px+1.5f)*16 - x);
						act[1] = (float)Enum.EnemyDiSawActs.MoveToShot;
						int ikaku = Mathf.RoundToInt(Mathf.Atan2((py+1.5f)*16 - (y + obhity), (px+1.5f)*16 - (x + obhitx)) / Mathf.PI * 24);
						if(ikaku < 0){ikaku += 48;}
						cvx = Mathf.Cos(ikaku/24.0f * Mathf.PI); cvy = Mathf.Sin(ikaku/24.0f * Mathf.PI);
						if(Game_WarpJudge.lap == Enum.Laps.Extra){
							cvx *= 5; cvy *= 5;
							act[2] = Mathf.RoundToInt(Mathf.Sqrt(Mathf.Pow((py+1.5f)*16 - (y + obhity), 2) + Mathf.Pow((px+1.5f)*16 - (x + obhitx), 2)) / 5.00f) + 24;
						}
						else{
							cvx *= 3.75f; cvy *= 3.75f;	
							act[2] = Mathf.RoundToInt(Mathf.Sqrt(Mathf.Pow((py+1.5f)*16 - (y + obhity), 2) + Mathf.Pow((px+1.5f)*16 - (x + obhitx), 2)) / 3.75f) + 24;
						}
					}
					//20%で直ぐ射撃
					else{
						// The other 1 in 5 goes to TackleStart, aimed at the target nearest in Y.
						// The boss moves only vertically, at 5.25 (6.5 on Extra), toward that
						// target.
						UpdateTarget(Enum.EnemyTargetUpdates.YNear);
						hoko = (int)Mathf.Sign(myMC[target].GetPosX() - x);
						act[1] = (float)Enum.EnemyDiSawActs.TackleStart;
						// 25 is one above the 24-frame wind-up, so TackleStart's vertical seek
						// phase is act[2] > 24.
						act[2] = 25;
						cvx = 0;
						if (Game_WarpJudge.lap == Enum.Laps.Extra) {
							cvy = Mathf.Sign(myMC[target].GetPosY() - y) * 6.50f;
						} else {
							cvy = Mathf.Sign(myMC[target].GetPosY() - y) * 5.25f;
						}
					}
				}
				break;
			case Enum.EnemyDiSawActs.StraightRapidShot://直進連射
			case Enum.EnemyDiSawActs.ParabolaRapidShot:
				act[2]--;
				hoko = (int)Mathf.Sign(myMC[target].GetPosX() - x);
				//点滅
				if(act[2] > 40){
					//タイマーが12f単位、点滅前射撃SE
					if((act[2]-40)%12 == 0){
						// Sounds play when (act[2]-40)%12 == 0, and shots fire 4 frames later, at
						// 8. From 76 this gives shots at 72, 60 and 48; from 100 it gives five
						// shots, 96 down to 48. Below 40 the boss only waits.
						soundM.sePlay(Enum.SE.En_BlockThrow, 0.075f * Title_ButtonCtrl.sevol);
					}
					//タイマーが12f単位、点滅前4f射撃
					if((act[2]-40)%12 == 8){
						//ボスサイズのまま小ノコ放射
						if(act[1] == (float)Enum.EnemyDiSawActs.StraightRapidShot){
							int ikaku = Mathf.RoundToInt(Mathf.Atan2(myMC[target].GetPosY() - (y + obhity - 4), myMC[target].GetPosX() - (x + obhitx + hoko * 12)) / Mathf.PI * 24);
							if(ikaku < 0){ikaku += 48;}
							float kyori;
							if(Game_WarpJudge.lap == Enum.Laps.Extra){kyori = 3.75f;}
							else{kyori = 3.25f;}
							// Each shot is one saw aimed straight at the target, with no spread.
							enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ee_SawS, layer, x + obhitx + hoko * 12, y + obhity - 4, new GameObject[]{gameObject, null}, new float[]{ikaku, kyori, 120});
						}
						//肥大化小ノコ放射
						else{
							float x_kyori;
							if(Game_WarpJudge.lap == Enum.Laps.Extra){x_kyori = 10;}
							else{x_kyori = 15;}
							float y_kyori;
							if(Game_WarpJudge.lap == Enum.Laps.Extra){y_kyori = 0.375f;}
							else{y_kyori = 0.25f;}
							// Each shot is one Ee_SawFD with no i offset.
							enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ee_SawFD, layer, x + obhitx, y + obhity, new GameObject[2], new float[]{Mathf.Min(Mathf.Max(-32, (myMC[target].GetPosX() - x)/(x_kyori*2)), 32), x_kyori, y_kyori, 120});
						}
					}
				}
				//行動終了
				if(act[2] <= 0 || Game_WarpJudge.lap == Enum.Laps.Extra && act[2] <= 8){
					//80%で開始待機
					if(Random.Range(0,5) < 4){
						int px = Random.Range(1, 24); int py = Random.Range( 9, 14);
						UpdateTarget(Enum.EnemyTargetUpdates.ANear);
						hoko = (int)Mathf.Sign((px+1.5f)*16 - x);
						act[1] = (float)Enum.EnemyDiSawActs.MoveToShot;
						int ikaku = Mathf.RoundToInt(Mathf.Atan2((py+1.5f)*16 - (y + obhity), (px+1.5f)*16 - (x + obhitx)) / Mathf.PI * 24);
						if(ikaku < 0){ikaku += 48;}
						cvx = Mathf.Cos(ikaku/24.0f * Mathf.PI); cvy = Mathf.Sin(ikaku/24.0f * Mathf.PI);
						if(Game_WarpJudge.lap == Enum.Laps.Extra){
							cvx *= 5; cvy *= 5;
							act[2] = Mathf.RoundToInt(Mathf.Sqrt(Mathf.Pow((py+1.5f)*16 - (y + obhity), 2) + Mathf.Pow((px+1.5f)*16 - (x + obhitx), 2)) / 5.00f) + 24;
						}
						else{
							cvx *= 3.75f; cvy *= 3.75f;	
							act[2] = Mathf.RoundToInt(Mathf.Sqrt(Mathf.Pow((py+1.5f)*16 - (y + obhity), 2) + Mathf.Pow((px+1.5f)*16 - (x + obhitx), 2)) / 3.75f) + 24;
						}
					}
					//20%で直ぐ射撃
					else{
						UpdateTarget(Enum.EnemyTargetUpdates.YNear);
						hoko = (int)Mathf.Sign(myMC[target].GetPosX() - x);
						act[1] = (float)Enum.EnemyDiSawActs.TackleStart;
						act[2] = 25;
						cvx = 0;
						if (Game_WarpJudge.lap == Enum.Laps.Extra) {
							cvy = Mathf.Sign(myMC[target].GetPosY() - y) * 6.50f;
						} else {
							cvy = Mathf.Sign(myMC[target].GetPosY() - y) * 5.25f;
						}
					}
				}
				break;
			case Enum.EnemyDiSawActs.TackleStart://タックル開始
				//AとZが縦1サイズ以内
				if(act[2] > 24){
					// The seek stops when the target is within 16 vertically, or has been passed,
					// which shows as the gap's sign no longer matching cvy. act[2] then drops to
					// 24 and the wind-up counts down.
					if(Mathf.Abs(myMC[target].GetPosY() - y) < 16 || Mathf.Sign(myMC[target].GetPosY() - y) != Mathf.Sign(cvy)){
						act[2]--;
						cvy = 0;
					}
				}
				//減速終了
				else{
					act[2]--;
					if(act[2] == 4){
						// The last two UpdateHit arguments go from 16, 32 to 16, 16 four frames
						// before the dash, then to 32, 16 at the dash.
						UpdateHit(-8, 0, 7, -16, 0, 15, 0, 0, 16, 16);
					}
					if(act[2] <= 0){
						soundM.sePlay(Enum.SE.En_Dash, 0.075f * Title_ButtonCtrl.sevol);
						UpdateHit(-8, 0, 7, -16, 0, 15, 0, 0, 32, 16);
						act[1] = (float)Enum.EnemyDiSawActs.Tackle;
						if(Game_WarpJudge.lap == Enum.Laps.Extra){
							// In Tackle, act[2] counts edge wraps: 5 on Extra at 8.625 per frame,
							// 2 otherwise at 5.75.
							act[2] = 5;
							cvx = hoko * 5.75f * 1.5f;
						}
						else{
							act[2] = 2;
							cvx = hoko * 5.75f;
						}
						// During the dash, attack power is 180 and both guard flags are set.
						// TackleEnd resets them to 120 and false.
						atpower = 180;
						guard[0] = true; guard[1] = true;
					}
				}
				break;
			case Enum.EnemyDiSawActs.Tackle://タックル
				if(act[2] <= 0){
					// After the last wrap, the boss keeps dashing until it is at least 80 from the
					// target and the target is behind it.
					if(Mathf.Abs(myMC[target].GetPosX() - x) >= 80 && Mathf.Sign(myMC[target].GetPosX() - x) != hoko){
						UpdateHit(-8, 0, 7, -16, 0, 15, 0, 0, 16, 16);
						act[1] = (float)Enum.EnemyDiSawActs.TackleEnd;
						act[2] = 36;
						atpower = 120;
						guard[0] = false; guard[1] = false;
					}
				}
				else{
					// A wrap happens beyond (GetRootW()+2)*16 going right, or below -32 going
					// left. Both hoko and cvx flip, so cvx stays hoko times the speed, and y jumps
					// to cell row 2 to 7, which is 56 to 136.
					if((hoko == 1 && x >= (flpFB.GetRootW()+2) * 16) || (hoko == -1 && x < -32)){
						soundM.sePlay(Enum.SE.En_Dash, 0.075f * Title_ButtonCtrl.sevol);
						act[2]--;
						hoko = -hoko;
						cvx = -cvx;
						y=(Random.Range(2,8)+1.5f)*16;
					}
				}
				break;
			case Enum.EnemyDiSawActs.TackleEnd://タックル終了
				//振り向き完了
				if(cvx == 0){
					// This countdown runs only once cvx is exactly 0, which relies on the exact
					// deceleration below.
					act[2]--;
					if(act[2] == 32){
						// Four frames in, the hitbox returns to the tall form set at spawn.
						UpdateHit(-8, 0, 7, -16, 0, 15, 0, 0, 16, 32);
					}
					if(act[2] <= 0){
						// The same goal-cell pick as StartWait, so the loop restarts at
						// MoveToShot.
						int px = Random.Range(1, 24); int py = Random.Range( 9, 14);
						UpdateTarget(Enum.EnemyTargetUpdates.ANear);
						hoko = (int)Mathf.Sign((px+1.5f)*16 - x);
						act[1] = (float)Enum.EnemyDiSawActs.MoveToShot;
						int ikaku = Mathf.RoundToInt(Mathf.Atan2((py+1.5f)*16 - (y + obhity), (px+1.5f)*16 - (x + obhitx)) / Mathf.PI * 24);
						if(ikaku < 0){ikaku += 48;}
						cvx = Mathf.Cos(ikaku/24.0f * Mathf.PI); cvy = Mathf.Sin(ikaku/24.0f * Mathf.PI);
						if(Game_WarpJudge.lap == Enum.Laps.Extra){
							cvx *= 5; cvy *= 5;
							act[2] = Mathf.RoundToInt(Mathf.Sqrt(Mathf.Pow((py+1.5f)*16 - (y + obhity), 2) + Mathf.Pow((px+1.5f)*16 - (x + obhitx), 2)) / 5.00f) + 24;
						}
						else{
							cvx *= 3.75f; cvy *= 3.75f;	
							act[2] = Mathf.RoundToInt(Mathf.Sqrt(Mathf.Pow((py+1.5f)*16 - (y + obhity), 2) + Mathf.Pow((px+1.5f)*16 - (x + obhitx), 2)) / 3.75f) + 24;
						}
					}
				}
				//振り向き中
				else{
					if(Game_WarpJudge.lap == Enum.Laps.Extra){
						// Each frame subtracts 1/16 of the dash speed. 5.75, 8.625 and their
						// sixteenths are exact in float, so 16 steps bring cvx exactly to 0.
						cvx -= hoko * 5.75f/16 * 1.5f;
					}
					else{
						cvx -= hoko * 5.75f/16;
					}
				}
				break;
			}
			
			//加速度、位置
			vx += cvx; vy += cvy;
			// vx and vy were zeroed at the top, so each frame moves by exactly cvx and cvy.
			x += vx; y += vy;
			
			//────────────────────────────────────────────────────────────
			//＜アニメ切替タイマー
			
			antime[0] = ((antime[0]+1) % 16);
			
			//アニメーション
			switch((Enum.EnemyDiSawActs)act[1]){
			case Enum.EnemyDiSawActs.StartWait://開始待ち
				// antime[0] cycles 0 to 15, so (antime[0]/4)+1 loops frames 1 to 4, each held for
				// 4 calls.
				anchr = (antime[0]/4) + 1;
				break;
			case Enum.EnemyDiSawActs.MoveToShot://射撃位置直行
				// Frame 5 shows for the last 16 frames of MoveToShot, covering the end of the
				// hover.
				if(act[2] > 16){
					anchr = (antime[0]/4) + 1;
				}else{
					anchr = 5;
				}
				break;
			case Enum.EnemyDiSawActs.StraightSpreadShot://直進拡散射撃
			case Enum.EnemyDiSawActs.ParabolaSpreadShot:
				// Frame 5 shows until the volley at 56, then 6 for 4 frames, then 7 down to 41,
				// then the idle loop.
				if(act[2] > 56){
					anchr = 5;
				}else if(act[2] > 52){
					anchr = 6;
				}else if(act[2] > 40){
					anchr = 7;
				}else{
					anchr = (antime[0]/4) + 1;
				}
				break;
			case Enum.EnemyDiSawActs.StraightRapidShot://直進連射
			case Enum.EnemyDiSawActs.ParabolaRapidShot:
				if(act[2] > 40){
					//点滅前の処理を4fで切り替え
					if((act[2]-40-1)%12 >= 8){
						anchr = 5;
					}else if((act[2]-40-1)%12 >= 4){
						anchr = 6;
					}else{
						anchr = 7;
					}
				}else if(act[2] > 36){
					anchr = 7;
				}else{
					anchr = (antime[0]/4) + 1;
				}
				break;
			case Enum.EnemyDiSawActs.TackleStart://タックル開始
				if(act[2] > 4){
					anchr = (antime[0]/4) + 1;
				}else{
					// Frame 8 shows for the last 4 wind-up frames, together with the hitbox
					// change.
					anchr = 8;
				}
				break;
			case Enum.EnemyDiSawActs.Tackle://タックル
				// Alternates frames 9 and 10 every 4 calls.
				anchr = ((antime[0]/4) % 2) + 9;
				break;
			case Enum.EnemyDiSawActs.TackleEnd://タックル終了
				//振り向き完了まで
				if(act[2] > 28){
					// act[2] stays 36 while the boss slows down, so frame 8 holds through the
					// slowdown and 8 more frames.
					anchr = 8;
				}else{
					anchr = (antime[0]/4) + 1;
				}
				break;
			}
			
			if(anchr == -1){
				enSR.sprite = noneChr;
				enSR.flipX = false;
				enSR.flipY = false;
			}else{
				// anchr%100 indexes Chr, (anchr/100)%2 sets flipX and (anchr/200)%2 sets flipY,
				// and facing left inverts flipX. The values set in this file are 1 to 10, so only
				// hoko flips the sprite.
				enSR.sprite = Chr[anchr%100];
				enSR.flipX = (anchr/100)%2 == 1;
				enSR.flipY = (anchr/200)%2 == 1;
				enSR.flipX = enSR.flipX ^ (hoko == -1);
			}
			
			UpdateSpritePos();
		}
		//死亡時
		else{
			// A dead boss skips movement and animation here; DeadHumanBoss takes over.
			DeadHumanBoss();
		}
	}
	//────────────────────────────────────────────────────────────
	// ◇エネミーボーン
	//────────────────────────────────────────────────────────────
	protected override void EBUnique(
		ref int _id				, ref Game_FieldCtrl _eb_field	, ref int _eb_id			,
		ref Enum.EnemyNums _num	, ref GameObject _layer			, ref float _x				, ref float _y			, 
		ref GameObject[] _parent	, ref float[] _settei			, ref bool _havekey			,
		ref Sprite[] _Chr ) {
		
		//────────────────────────────────────────────────────────────
		// ◇種類 - ステージ不死
		pffl = 20; pffd = 0.25f; pfsh = new float[2]{36, 54};
		enhittype = Enum.EnemyHits.Enemy;
		athittype = Enum.AttackHits.Damage;
		atpower = 120;
		jumpweight = Enum.EnemyJumpWeights.Light;
		bodycolor = Enum.EnemyBodyColors.Yellow;
		bodycolorcnt = 2;
		bodyblackcnt = 1;
		bodywhitecnt = 1;
		hitbevel = false;
		cliff = Enum.EnemyCliffs.None;
		edge = Enum.EnemyEdges.Field;
		// The boss spawns with the tall hitbox that TackleEnd restores.
		UpdateHit(-8, 0, 7, -16, 0, 15, 0, 0, 16, 32);
		
		//────────────────────────────────────────────────────────────
		// ◇初期位置・行動値
		x += 0; y += 0;
		act = new float[10];
		jump = Enum.MyJumps.Jump;
		// On the Extra lap, life is 350*3/2 = 525.
		life = 350; if (Game_WarpJudge.lap == Enum.Laps.Extra) {
			life *= 3; life /= 2;
		}
		hoko = (int)Mathf.Sign(myMC[target].GetPosX() - x);
		sidewall = 0;
		
		//────────────────────────────────────────────────────────────
		// ◇画像
		//変数初期化
		Chr = _Chr;
		// antime starts at -1, so the first increment in Unique gives 0.
		antime = new int[1]{-1}; //アニメーション切替タイマー
		anchr = 1; //アニメーション切替キャラ
		
		//画像切替
		if(anchr == -1){
			enSR.sprite = noneChr;
			enSR.flipX = false;
			enSR.flipY = false;
		}else{
			enSR.sprite = Chr[anchr%100];
			enSR.flipX = (anchr/100)%2 == 1;
			enSR.flipY = (anchr/200)%2 == 1;
			enSR.flipX = enSR.flipX ^ (hoko == -1);
		}
		//画像位置
		UpdateSpritePos();
		//画像色初期化する
		enSR.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		
		UpdatePos();
	}
	//────────────────────────────────────────────────────────────
	// ◇DL-値代表1つだけアイテムドロップ
	//────────────────────────────────────────────────────────────
	protected override void DropItem(int playerid) {
		// Item x is clamped between 5.5 and GetRootW()-5.5 cells, for example 88 to 312 for a
		// width of 25. y is y+obhity+4, but at least 56.
		enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Item, layer, Mathf.Min(Mathf.Max(5.5f*16, x + obhitx), (flpFB.GetRootW()-5.5f)*16), Mathf.Max(3.5f*16, y + obhity + 4), new GameObject[2], new float[]{0, 0, 12});
	}
}
