/*
 * Runs an enemy as a state machine, called once per update, that keeps its current state and
 * countdown in two slots of the float array act and its base velocity in cvx/cvy. Unique counts
 * the state down and, when it runs out, picks the next state and its speeds. After each move a
 * weighted random draw chooses the next move or attack, and attacks spawn chain or shot enemies
 * through enpEB. After the state step it bounces vertical movers off the field edges, moves and
 * clamps the body, and picks an animation frame from the state and countdown. EBUnique seeds the
 * stats and a fresh act array before the first Unique call, and DropItem spawns an effect and an
 * item at a fixed field point.
 */
using UnityEngine;

public class Game_EnemyCtrl_Di_Gyro : Game_EnemyCtrl {
	/*---------------------------------------------------
	敵個別処理
	---------------------------------------------------*/
	protected override void Unique(){ //初回のみ最初に実行
		// The setup block runs only while time is 0. It leaves the enemy in StartWait with a
		// 32-call countdown and no base velocity.
		if(time==0){ //初期設定
			// The help talk starts only on the Normal lap, outside stage select, and only if
			// endtalkflag does not already mark that talk as ended.
			if(Game_WarpJudge.lap==Enum.Laps.Normal&&
				!Game_WarpJudge.stageselflag&&
				!Game_HelpTalk.endtalkflag[(int)Enum.HelpTalks.Di_Gyro_D]){ //初会話判定
				// The camera value passed with the talk is x minus 200 minus the current scroll,
				// rounded; e.g. x 500 with scrollx 100 gives 200.
				int _talkcam = Mathf.RoundToInt(x-200-Game_FieldScrl.scrollx);
				bgHT.StartTalk((int)Enum.HelpTalks.Di_Gyro_D,_talkcam);
			}
			cvx = 0; cvy = 0;
			act[(int)Enum.EnemyDiGyroParameters.ActFlag] = (int)Enum.EnemyDiGyroActs.StartWait; //行動フラグ
			act[(int)Enum.EnemyDiGyroParameters.ActTime] = 32; //行動時間
		}
		// vx and vy are zeroed on every call, so the displacement applied below is only this
		// call's cvx and cvy.
		vx = 0; vy = 0;
		if(!die){ //生存時
			//行動
			switch((Enum.EnemyDiGyroActs)act[(int)Enum.EnemyDiGyroParameters.ActFlag]){
			case Enum.EnemyDiGyroActs.StartWait: //開始待機
				act[(int)Enum.EnemyDiGyroParameters.ActTime]--; //行動時間減少
				if(act[(int)Enum.EnemyDiGyroParameters.ActTime]<=0){ //規定時間経過
					UpdateTarget(Enum.EnemyTargetUpdates.ANear);
					// Mathf.Sign returns 1 for 0, so a target at exactly the same x gives hoko 1.
					hoko = (int)Mathf.Sign(myMC[target].GetPosX()-x);
					//行動設定
					act[(int)Enum.EnemyDiGyroParameters.ActFlag] = (int)Enum.EnemyDiGyroActs.VerMove; //移動開始
					// Random.Range with ints excludes the maximum, so the vertical move lasts 32
					// to 96 calls inclusive.
					act[(int)Enum.EnemyDiGyroParameters.ActTime] = Random.Range(4*8,4*24+1); //行動時間
					// Random.Range(-1,1) yields -1 or 0, and Mathf.Sign maps 0 to 1, so this is an
					// even choice between -1 and 1.
					cvy = Mathf.Sign(Random.Range(-1,1)); //縦基本移動速度
					if(Game_WarpJudge.lap==Enum.Laps.Normal){
						cvy *= 1.25f;
					}else{
						// On other laps the speed becomes 1.0 to 2.0 in steps of 0.125 (8 to 16
						// eighths).
						cvy *= Random.Range(8,16+1)*0.125f;
					}
				}
				break;
			case Enum.EnemyDiGyroActs.VerMove: //縦移動
				act[(int)Enum.EnemyDiGyroParameters.ActTime]--; //行動時間減少
				hoko = (int)Mathf.Sign(myMC[target].GetPosX()-x);
				if(act[(int)Enum.EnemyDiGyroParameters.ActTime]<=0){ //規定時間経過
					cvx = 0; cvy = 0;
					// The draw gives 0 to 11: 0-4 (5 in 12) start a horizontal move, 5-7 (3 in 12)
					// a standing chain throw, 8-9 (2 in 12) a spin and 10-11 (2 in 12) a tackle;
					// HorMove uses the same weights.
					int _rnd = Random.Range(0,5+3+2+2);
					if(_rnd<5){ //横移動
						// The destination x is (_xtile+1.5)*16, so it runs from 24 to 408 in steps
						// of 16.
						int _xtile = Random.Range(0,25);
						UpdateTarget(Enum.EnemyTargetUpdates.XNear);
						hoko = (int)Mathf.Sign((_xtile+1.5f)*16-x);
						//行動設定
						act[(int)Enum.EnemyDiGyroParameters.ActFlag] = (int)Enum.EnemyDiGyroActs.HorMove; //移動開始
						// The duration is distance divided by speed, rounded. From x 200 to column
						// 20 (x 344) the distance is 144, which gives 52 calls at 2.75 or 36 calls
						// at 4, so the move stops near the destination.
						act[(int)Enum.EnemyDiGyroParameters.ActTime] = Mathf.RoundToInt(Mathf.Abs((_xtile+1.5f)*16-x)); //行動時間
						if(Game_WarpJudge.lap==Enum.Laps.Normal){
							cvx = hoko*2.75f; //横基本移動速度
							act[(int)Enum.EnemyDiGyroParameters.ActTime] = Mathf.RoundToInt(act[(int)Enum.EnemyDiGyroParameters.ActTime]/2.75f);
						}else{
							cvx = hoko*4; //横基本移動速度
							act[(int)Enum.EnemyDiGyroParameters.ActTime] = Mathf.RoundToInt(act[(int)Enum.EnemyDiGyroParameters.ActTime]/4);
						}
					}else if(_rnd<5+3){ //移動停止攻撃
						UpdateTarget(Enum.EnemyTargetUpdates.ANear);
						hoko = (int)Mathf.Sign(myMC[target].GetPosX()-x);
						//行動設定
						act[(int)Enum.EnemyDiGyroParameters.ActFlag] = (int)Enum.EnemyDiGyroActs.WaitToStopThrow; //攻撃-移動停止開始
						// The standing throw waits 24 calls here but only 20 when it is chosen
						// after a horizontal move.
						act[(int)Enum.EnemyDiGyroParameters.ActTime] = 24; //行動時間
					}else if(_rnd<5+3+2){ //回転攻撃
						UpdateTarget(Enum.EnemyTargetUpdates.ANear);
						// The spin direction is an even random choice of -1 or 1, not the target's
						// side.
						hoko = (int)Mathf.Sign(Random.Range(-1,1));
						soundM.sePlay(Enum.SE.En_Charge,0.075f*Title_ButtonCtrl.sevol);
						//行動設定
						act[(int)Enum.EnemyDiGyroParameters.ActFlag] = (int)Enum.EnemyDiGyroActs.SpinStart; //攻撃-回転開始
						act[(int)Enum.EnemyDiGyroParameters.ActTime] = 32; //行動時間
					}else{ //突進
						UpdateTarget(Enum.EnemyTargetUpdates.ANear);
						hoko = (int)Mathf.Sign(myMC[target].GetPosX()-x);
						soundM.sePlay(Enum.SE.En_Charge,0.075f*Title_ButtonCtrl.sevol);
						//行動設定
						act[(int)Enum.EnemyDiGyroParameters.ActFlag] = (int)Enum.EnemyDiGyroActs.TackleStart; //攻撃-突進開始
						act[(int)Enum.EnemyDiGyroParameters.ActTime] = 32; //行動時間
						// For this one call the body moves one unit away from the target's side,
						// before TackleStart's shake takes over.
						cvx = hoko*-1; //横基本移動速度
					}
				}
				break;
			case Enum.EnemyDiGyroActs.HorMove: //横移動
				act[(int)Enum.EnemyDiGyroParameters.ActTime]--; //行動時間減少
				if(act[(int)Enum.EnemyDiGyroParameters.ActTime]<=0){ //規定時間経過
					cvx = 0; cvy = 0;
					int _rnd = Random.Range(0,5+3+2+2);
					if(_rnd<5){ //縦移動
						UpdateTarget(Enum.EnemyTargetUpdates.ANear);
						hoko = (int)Mathf.Sign(myMC[target].GetPosX()-x);
						//行動設定
						act[(int)Enum.EnemyDiGyroParameters.ActFlag] = (int)Enum.EnemyDiGyroActs.VerMove; //移動開始
						act[(int)Enum.EnemyDiGyroParameters.ActTime] = Random.Range(4*8,4*24+1); //行動時間
						cvy = Mathf.Sign(Random.Range(-1,1)); //縦基本移動速度
						if(Game_WarpJudge.lap==Enum.Laps.Normal){
							cvy *= 1.25f;
						}else{
							cvy *= Random.Range(8,16+1)*0.125f;
						}
					}else if(_rnd<5+3){ //移動停止攻撃
						UpdateTarget(Enum.EnemyTargetUpdates.ANear);
						hoko = (int)Mathf.Sign(myMC[target].GetPosX()-x);
						//行動設定
						act[(int)Enum.EnemyDiGyroParameters.ActFlag] = (int)Enum.EnemyDiGyroActs.WaitToStopThrow; //攻撃-移動停止開始
						act[(int)Enum.EnemyDiGyroParameters.ActTime] = 20; //行動時間
						// Random.Range(0,3)<2 holds for 0 or 1, so two times in three the throw is
						// done while moving vertically instead of standing.
						if(Random.Range(0,2+1)<2){ //2/3
							act[(int)Enum.EnemyDiGyroParameters.ActFlag] = (int)Enum.EnemyDiGyroActs.WaitToVerMoveThrow; //攻撃-縦移動開始
							cvy = Mathf.Sign(Random.Range(-1,1)); //縦基本移動速度
							if(Game_WarpJudge.lap==Enum.Laps.Normal){
								// The vertical throw speed is 1 on the Normal lap and 0.75 to 1.5,
								// in steps of 0.125, on other laps.
								cvy = 1;
							}else{
								cvy = Random.Range(6,12+1)*0.125f;
							}
						}
					}else if(_rnd<5+3+2){ //回転攻撃
						UpdateTarget(Enum.EnemyTargetUpdates.ANear);
						hoko = (int)Mathf.Sign(Random.Range(-1,1));
						soundM.sePlay(Enum.SE.En_Charge,0.075f*Title_ButtonCtrl.sevol);
						//行動設定
						act[(int)Enum.EnemyDiGyroParameters.ActFlag] = (int)Enum.EnemyDiGyroActs.SpinStart; //攻撃-回転開始
						act[(int)Enum.EnemyDiGyroParameters.ActTime] = 32; //行動時間
					}else{ //突進
						UpdateTarget(Enum.EnemyTargetUpdates.ANear);
						hoko = (int)Mathf.Sign(myMC[target].GetPosX()-x);
						soundM.sePlay(Enum.SE.En_Charge,0.075f*Title_ButtonCtrl.sevol);
						//行動設定
						act[(int)Enum.EnemyDiGyroParameters.ActFlag] = (int)Enum.EnemyDiGyroActs.TackleStart; //攻撃-突進開始
						act[(int)Enum.EnemyDiGyroParameters.ActTime] = 32; //行動時間
						cvx = hoko*-1; //横基本移動速度
					}
				}
				break;
			case Enum.EnemyDiGyroActs.WaitToStopThrow: //攻撃-移動停止開始
			case Enum.EnemyDiGyroActs.WaitToVerMoveThrow: //攻撃-縦移動開始
				act[(int)Enum.EnemyDiGyroParameters.ActTime]--; //行動時間減少
				// During the wind-up the enemy turns to face its current target on every call.
				hoko = (int)Mathf.Sign(myMC[target].GetPosX()-x);
				if(act[(int)Enum.EnemyDiGyroParameters.ActTime]<=0){ //規定時間経過
					soundM.sePlay(Enum.SE.En_Chain,0.075f*Title_ButtonCtrl.sevol);
					//行動設定
					act[(int)Enum.EnemyDiGyroParameters.ActFlag]++; //攻撃-停止構え,攻撃-縦移動構え
					if(Game_WarpJudge.lap==Enum.Laps.Normal){
						act[(int)Enum.EnemyDiGyroParameters.ActTime] = 72; //行動時間
					}else{
						// Both laps use 16k+40 calls. Normal's 72 is k=2, and other laps draw k
						// from 2 to 5 (72 to 120). The part above 40 then holds exactly k chain
						// cycles of 16 calls.
						act[(int)Enum.EnemyDiGyroParameters.ActTime] = Random.Range(2,5+1)*16+24+16; //行動時間
					}
				}
				break;
			case Enum.EnemyDiGyroActs.StopThrow: //攻撃-停止構え
			case Enum.EnemyDiGyroActs.VerMoveThrow: //攻撃-縦移動構え
				act[(int)Enum.EnemyDiGyroParameters.ActTime]--; //行動時間減少
				hoko = (int)Mathf.Sign(myMC[target].GetPosX()-x);
				// Above 40, the sound plays when ActTime-40 is a multiple of 16, and a chain
				// spawns four calls later at remainder 12. With 72, sounds play at the transition
				// and at 56, and chains spawn at 68 and 52.
				if(act[(int)Enum.EnemyDiGyroParameters.ActTime]>40){ //構え中
					if(((int)act[(int)Enum.EnemyDiGyroParameters.ActTime]-40)%16==0){
						soundM.sePlay(Enum.SE.En_Chain,0.075f*Title_ButtonCtrl.sevol);
					}
					if(((int)act[(int)Enum.EnemyDiGyroParameters.ActTime]-40)%16==12){
						//チェーン展開
						int _rad = Mathf.RoundToInt(Mathf.Atan2(myMC[target].GetPosY()-(y+obhity+1),myMC[target].GetPosX()-(x+obhitx+hoko*15))/Mathf.PI*24);
						// Negative results are shifted by 48, so the value passed on lies from 0
						// to 48.
						if(_rad<0){
							_rad += 24*2;
						}
						// The chain gets this gameObject as its first parent entry and the stepped
						// angle as its first settei value.
						enpEB.EnemyBorn(-1,null,-1,Enum.EnemyNums.Ee_Gyro,layer,x+obhitx+hoko*15,y+obhity+1,
							new GameObject[]{gameObject,null},new float[]{_rad,4,4*45},false);
					}
				}
				// At 40 the base velocity drops to zero, which halts the vertical throw's movement
				// for the remaining calls.
				if(act[(int)Enum.EnemyDiGyroParameters.ActTime]==40){ //終了時
					cvx = 0; cvy = 0;
				}
				// On the Extra lap this state, like the other states using this test, ends at 8
				// instead of 0.
				if(act[(int)Enum.EnemyDiGyroParameters.ActTime]<=0||
					Game_WarpJudge.lap==Enum.Laps.Extra&&act[(int)Enum.EnemyDiGyroParameters.ActTime]<=8){ //規定時間経過
					// A standing throw returns to a vertical move. A moving throw goes on to a
					// horizontal move to a random column, computed as in the VerMove branch.
					if(act[(int)Enum.EnemyDiGyroParameters.ActFlag]==(int)Enum.EnemyDiGyroActs.StopThrow){ //攻撃-停止構え終了時
						//行動設定
						UpdateTarget(Enum.EnemyTargetUpdates.ANear);
						hoko = (int)Mathf.Sign(myMC[target].GetPosX()-x);
						act[(int)Enum.EnemyDiGyroParameters.ActFlag] = (int)Enum.EnemyDiGyroActs.VerMove; //移動開始
						act[(int)Enum.EnemyDiGyroParameters.ActTime] = Random.Range(4*8,4*24+1); //行動時間
						cvy = Mathf.Sign(Random.Range(-1,1)); //縦基本移動速度
						if(Game_WarpJudge.lap==Enum.Laps.Normal){
							cvy *= 1.25f;
						}else{
							cvy *= Random.Range(8,16+1)*0.125f;
						}
					}else{ //攻撃-縦移動構え終了時
						//行動設定
						int _xtile = Random.Range(0,25);
						UpdateTarget(Enum.EnemyTargetUpdates.XNear);
						hoko = (int)Mathf.Sign((_xtile+1.5f)*16-x);
						act[(int)Enum.EnemyDiGyroParameters.ActFlag] = (int)Enum.EnemyDiGyroActs.HorMove; //移動開始
						act[(int)Enum.EnemyDiGyroParameters.ActTime] = Mathf.RoundToInt(Mathf.Abs((_xtile+1.5f)*16-x)); //行動時間
						if(Game_WarpJudge.lap==Enum.Laps.Normal){
							cvx = hoko*2.75f; //横基本移動速度
							act[(int)Enum.EnemyDiGyroParameters.ActTime] = Mathf.RoundToInt(act[(int)Enum.EnemyDiGyroParameters.ActTime]/2.75f);
						}else{
							cvx = hoko*4; //横基本移動速度
							act[(int)Enum.EnemyDiGyroParameters.ActTime] = Mathf.RoundToInt(act[(int)Enum.EnemyDiGyroParameters.ActTime]/4);
						}
					}
				}
				break;
			case Enum.EnemyDiGyroActs.SpinStart: //攻撃-回転開始
				act[(int)Enum.EnemyDiGyroParameters.ActTime]--; //行動時間減少
				if(act[(int)Enum.EnemyDiGyroParameters.ActTime]<=0||
					Game_WarpJudge.lap==Enum.Laps.Extra&&act[(int)Enum.EnemyDiGyroParameters.ActTime]<=8){ //規定時間経過
					//行動設定
					act[(int)Enum.EnemyDiGyroParameters.ActFlag]++; //攻撃-回転中
					if(Game_WarpJudge.lap==Enum.Laps.Normal){
						// The Normal spin lasts 136 calls, which leaves 95 firing calls above 40.
						// Other laps use 112, which leaves 71.
						act[(int)Enum.EnemyDiGyroParameters.ActTime] = 72+64; //行動時間
					}else{
						act[(int)Enum.EnemyDiGyroParameters.ActTime] = 112; //行動時間
					}
				}
				break;
			case Enum.EnemyDiGyroActs.Spin: //攻撃-回転中
				act[(int)Enum.EnemyDiGyroParameters.ActTime]--; //行動時間減少
				if(act[(int)Enum.EnemyDiGyroParameters.ActTime]>40){ //回転中
					if(((int)act[(int)Enum.EnemyDiGyroParameters.ActTime]-40)%4==0){
						soundM.sePlay(Enum.SE.En_Spin,0.075f*Title_ButtonCtrl.sevol);
					}
					if(Game_WarpJudge.lap==Enum.Laps.Normal){
						// On the Normal lap a pair of shots fires every 3 calls. (ActTime-41)*2/3
						// advances by 2 per shot, so the aim turns 2 steps (15 degrees) each time,
						// in a direction set by hoko.
						if(((int)act[(int)Enum.EnemyDiGyroParameters.ActTime]-40)%3==0){
							// With hoko 1 and ActTime 133: 92*2/3 = 61, 61%24 = 13, 23-13 = 10,
							// and 12-10 = 2. The next shot, at 130, gives 0.
							int _rad = 24/2+hoko*-1*(23-(((int)act[(int)Enum.EnemyDiGyroParameters.ActTime]-40-1)*2/3)%24);
							// The inner term is 0 to 23, so _rad starts between -11 and 35, and
							// these checks fold it into 0 to 23.
							if(_rad<0){
								_rad += 24;
							}
							if(_rad<0){
								_rad += 24;
							}
							if(_rad>=24){
								_rad -= 24;
							}
							if(_rad>=24){
								_rad -= 24;
							}
							// The second shot adds 24, half of the 48-step turn, so the two shots
							// leave in opposite directions.
							enpEB.EnemyBorn(-1,null,-1,Enum.EnemyNums.Ee_ShotS,layer,x+obhitx+hoko*15,y+obhity+1,
								new GameObject[2],new float[]{_rad,6,1,80},false);
							enpEB.EnemyBorn(-1,null,-1,Enum.EnemyNums.Ee_ShotS,layer,x+obhitx+hoko*15,y+obhity+1,
								new GameObject[2],new float[]{_rad+24,6,1,80},false);
						}
					}else{
						// Other laps fire every 2 calls and use ActTime-41 unscaled, which keeps
						// the 2-step turn per shot at a faster rate.
						if(((int)act[(int)Enum.EnemyDiGyroParameters.ActTime]-40)%2==0){
							int _rad = 24/2+hoko*-1*(23-(((int)act[(int)Enum.EnemyDiGyroParameters.ActTime]-40-1)*2/2)%24);
							if(_rad<0){
								_rad += 24;
							}
							if(_rad<0){
								_rad += 24;
							}
							if(_rad>=24){
								_rad -= 24;
							}
							if(_rad>=24){
								_rad -= 24;
							}
							enpEB.EnemyBorn(-1,null,-1,Enum.EnemyNums.Ee_ShotS,layer,x+obhitx+hoko*15,y+obhity+1,
								new GameObject[2],new float[]{_rad,6,1,80},false);
							enpEB.EnemyBorn(-1,null,-1,Enum.EnemyNums.Ee_ShotS,layer,x+obhitx+hoko*15,y+obhity+1,
								new GameObject[2],new float[]{_rad+24,6,1,80},false);
						}
					}
				}
				// After the spin the enemy retargets and resumes a vertical move with the same
				// speeds as after StartWait.
				if(act[(int)Enum.EnemyDiGyroParameters.ActTime]<=0||
					Game_WarpJudge.lap==Enum.Laps.Extra&&act[(int)Enum.EnemyDiGyroParameters.ActTime]<=8){ //規定時間経過
					//行動設定
					UpdateTarget(Enum.EnemyTargetUpdates.ANear);
					hoko = (int)Mathf.Sign(myMC[target].GetPosX()-x);
					act[(int)Enum.EnemyDiGyroParameters.ActFlag] = (int)Enum.EnemyDiGyroActs.VerMove; //移動開始
					act[(int)Enum.EnemyDiGyroParameters.ActTime] = Random.Range(4*8,4*24+1); //行動時間
					cvy = Mathf.Sign(Random.Range(-1,1)); //縦基本移動速度
					if(Game_WarpJudge.lap==Enum.Laps.Normal){
						cvy *= 1.25f;
					}else{
						cvy *= Random.Range(8,16+1)*0.125f;
					}
				}
				break;
			case Enum.EnemyDiGyroActs.TackleStart: //攻撃-突進開始
				act[(int)Enum.EnemyDiGyroParameters.ActTime]--; //行動時間減少
				// While more than one call remains, cvx alternates between +2 and -2 times hoko by
				// ActTime parity, which shakes the body in place. The last call before launch
				// moves 1 unit toward hoko.
				if(act[(int)Enum.EnemyDiGyroParameters.ActTime]>1){ //準備中
					if((int)act[(int)Enum.EnemyDiGyroParameters.ActTime]%2==1){
						cvx = hoko*2;
					}else{
						cvx = hoko*-2;
					}
				}else if(act[(int)Enum.EnemyDiGyroParameters.ActTime]==1){ //終了時
					cvx = hoko*1;
				}
				if(act[(int)Enum.EnemyDiGyroParameters.ActTime]<=0||
					Game_WarpJudge.lap==Enum.Laps.Extra&&act[(int)Enum.EnemyDiGyroParameters.ActTime]<=8){ //規定時間経過
					soundM.sePlay(Enum.SE.En_Dash,0.075f*Title_ButtonCtrl.sevol);
					// Facing and aim use the target chosen when the tackle began; no retarget
					// happens here.
					hoko = (int)Mathf.Sign(myMC[target].GetPosX()-x);
					//行動設定
					act[(int)Enum.EnemyDiGyroParameters.ActFlag] = (int)Enum.EnemyDiGyroActs.Tackle; //攻撃-突進
					// The direction is rounded to one of 48 steps before taking cos and sin, so
					// the dash can be off by up to 3.75 degrees.
					int _rad = Mathf.RoundToInt(Mathf.Atan2(myMC[target].GetPosY()-(y+obhity),myMC[target].GetPosX()-(x+obhitx))/Mathf.PI*24);
					if(_rad<0){
						_rad += 24*2;
					}
					cvx = Mathf.Cos(_rad/24f*Mathf.PI); //横基本移動速度
					cvy = Mathf.Sin(_rad/24f*Mathf.PI); //縦基本移動速度
					if(Game_WarpJudge.lap==Enum.Laps.Normal){
						cvx *= 6.5f;
						cvy *= 6.5f;
						// The duration is distance over speed plus 4 calls. A target 130 away
						// gives 20+4 = 24 calls at 6.5, or 13+4 at 9.75, so the dash runs past the
						// point where the target was.
						act[(int)Enum.EnemyDiGyroParameters.ActTime] = Mathf.RoundToInt(Mathf.Sqrt(Mathf.Pow(myMC[target].GetPosY()-(y+obhity),2)+Mathf.Pow(myMC[target].GetPosX()-(x+obhitx),2))/6.5f)+4; //行動時間
					}else{
						cvx *= 9.75f;
						cvy *= 9.75f;
						act[(int)Enum.EnemyDiGyroParameters.ActTime] = Mathf.RoundToInt(Mathf.Sqrt(Mathf.Pow(myMC[target].GetPosY()-(y+obhity),2)+Mathf.Pow(myMC[target].GetPosX()-(x+obhitx),2))/6.5f/1.5f)+4; //行動時間
					}
				}
				break;
			case Enum.EnemyDiGyroActs.Tackle: //攻撃-突進
				act[(int)Enum.EnemyDiGyroParameters.ActTime]--; //行動時間減少
				if(act[(int)Enum.EnemyDiGyroParameters.ActTime]<=0){ //規定時間経過
					//行動設定
					act[(int)Enum.EnemyDiGyroParameters.ActFlag] = (int)Enum.EnemyDiGyroActs.TackleEnd; //攻撃-突進終了
					// TackleEnd keeps the dash velocity and brakes it over its first 16 calls.
					act[(int)Enum.EnemyDiGyroParameters.ActTime] = 40; //行動時間
				}
				break;
			case Enum.EnemyDiGyroActs.TackleEnd: //攻撃-突進終了
				act[(int)Enum.EnemyDiGyroParameters.ActTime]--; //行動時間減少
				if(act[(int)Enum.EnemyDiGyroParameters.ActTime]>24-1){ //静止まで
					// Each call scales the velocity by (t-24)/(t-23), with t the new ActTime. The
					// factors multiply out to (t-24)/16 of the dash speed: 15/16 at 39, 14/16 at
					// 38, and exactly zero at 24.
					cvx = cvx/(act[(int)Enum.EnemyDiGyroParameters.ActTime]-24+1f)*(act[(int)Enum.EnemyDiGyroParameters.ActTime]-24);
					cvy = cvy/(act[(int)Enum.EnemyDiGyroParameters.ActTime]-24+1f)*(act[(int)Enum.EnemyDiGyroParameters.ActTime]-24);
				}
				if(act[(int)Enum.EnemyDiGyroParameters.ActTime]<=0||
					Game_WarpJudge.lap==Enum.Laps.Extra&&act[(int)Enum.EnemyDiGyroParameters.ActTime]<=8){ //規定時間経過
					//行動設定
					UpdateTarget(Enum.EnemyTargetUpdates.ANear);
					hoko = (int)Mathf.Sign(myMC[target].GetPosX()-x);
					act[(int)Enum.EnemyDiGyroParameters.ActFlag] = (int)Enum.EnemyDiGyroActs.VerMove; //移動開始
					act[(int)Enum.EnemyDiGyroParameters.ActTime] = Random.Range(4*8,4*24+1); //行動時間
					cvy = Mathf.Sign(Random.Range(-1,1)); //縦基本移動速度
					if(Game_WarpJudge.lap==Enum.Laps.Normal){
						cvy *= 1.25f;
					}else{
						cvy *= Random.Range(8,16+1)*0.125f;
					}
				}
				break;
			}
			//画面端処理
			if((Enum.EnemyDiGyroActs)act[(int)Enum.EnemyDiGyroParameters.ActFlag]==Enum.EnemyDiGyroActs.VerMove||
				(Enum.EnemyDiGyroActs)act[(int)Enum.EnemyDiGyroParameters.ActFlag]==Enum.EnemyDiGyroActs.VerMoveThrow){
				if(y+vy+cvy<16-obhity+obhith/2.0f){ //上
					cvy = Mathf.Abs(cvy);
				}
				if(y+vy+cvy>=(flpFB.GetRootH()-1)*16-obhity-obhith/2.0f){ //下
					cvy = -Mathf.Abs(cvy);
				}
			}
			//移動
			vx += cvx;
			vy += cvy;
			//壁抜け対策
			x += vx;
			y += vy;
			x = Mathf.Min(Mathf.Max(16-obhitx+obhitw/2.0f,x),(flpFB.GetRootW()-1)*16-obhitx-obhitw/2.0f);
			y = Mathf.Min(Mathf.Max(16-obhity+obhith/2.0f,y),(flpFB.GetRootH()-1)*16-obhity-obhith/2.0f);
			//アニメーション
			antime[0] = (antime[0]+1)%16;
			switch((Enum.EnemyDiGyroActs)act[(int)Enum.EnemyDiGyroParameters.ActFlag]){
			case Enum.EnemyDiGyroActs.StartWait: //開始待機
			case Enum.EnemyDiGyroActs.VerMove: //縦移動
			case Enum.EnemyDiGyroActs.HorMove: //横移動
			case Enum.EnemyDiGyroActs.TackleStart: //攻撃-突進開始
			case Enum.EnemyDiGyroActs.Tackle: //攻撃-突進
			case Enum.EnemyDiGyroActs.TackleEnd: //攻撃-突進終了
				// Movement states cycle sprites 1 to 4, one per 4 calls.
				anchr = antime[0]/4+1;
				break;
			case Enum.EnemyDiGyroActs.WaitToStopThrow: //攻撃-移動停止開始
			case Enum.EnemyDiGyroActs.WaitToVerMoveThrow: //攻撃-縦移動開始
			case Enum.EnemyDiGyroActs.SpinStart: //攻撃-回転開始
				// Wind-up states flicker between sprites 5 and 6.
				anchr = antime[0]/4%2+5;
				break;
			case Enum.EnemyDiGyroActs.StopThrow: //攻撃-停止構え
			case Enum.EnemyDiGyroActs.VerMoveThrow: //攻撃-縦移動構え
				if(act[(int)Enum.EnemyDiGyroParameters.ActTime]>40){ //構え中
					// The phase (ActTime-41)%16 counts down from 15. It gives 4 calls of pose 5
					// starting with the chain sound, 4 of pose 7 starting with the spawn, then 8
					// of pose 9, each with the 0/1 flicker added below.
					if(((int)act[(int)Enum.EnemyDiGyroParameters.ActTime]-40-1)%16>=12){
						anchr = 5;
					}else if(((int)act[(int)Enum.EnemyDiGyroParameters.ActTime]-40-1)%16>=8){
						anchr = 7;
					}else{
						anchr = 9;
					}
				}else if(act[(int)Enum.EnemyDiGyroParameters.ActTime]>40){ //構え終了時間
					anchr = 9;
				}else{
					anchr = 1;
				}
				anchr += antime[0]/4%2;
				break;
			case Enum.EnemyDiGyroActs.Spin: //攻撃-回転中
				// The spin shows 11/12 while firing, 5/6 from 40 down to 29, then 1/2.
				if(act[(int)Enum.EnemyDiGyroParameters.ActTime]>40){ //構え中
					anchr = 11;
				}else if(act[(int)Enum.EnemyDiGyroParameters.ActTime]>28){ //終了時間
					anchr = 5;
				}else{
					anchr = 1;
				}
				anchr += antime[0]/4%2;
				break;
			}
			// anchr keeps the sprite index in its last two digits and the flip flags in the
			// hundreds. The values set in this class stay below 100, so here flipX mirrors the
			// sprite only when hoko is -1.
			if(anchr==-1){ //スプライト変更
				enSR.sprite = noneChr;
				enSR.flipX = false; enSR.flipY = false;
			}else{
				enSR.sprite = Chr[anchr%100];
				enSR.flipX = (anchr/100)%2==1; enSR.flipY = (anchr/200)%2==1;
				enSR.flipX = enSR.flipX^(hoko==-1);
			}
			UpdateSpritePos(0,0);
		}else{ //死亡時
			// Once die is set, the state machine is skipped and each call goes to DeadHumanBoss.
			DeadHumanBoss();
		}
	}
	/*---------------------------------------------------
	EnemyBorn前処理  Initial→Inherit→Unique→(EnemyBehindBorn)→UpdatePos...
	---------------------------------------------------*/
	protected override void EBUnique(ref int _id,ref Game_FieldCtrl _eb_field,ref int _eb_id,ref Enum.EnemyNums _num,
		ref GameObject _layer,ref float _x,ref float _y,ref GameObject[] _parent,ref float[] _settei,ref bool _havekey,ref Sprite[] _Chr){ //EnemyBorn前処理
		//処理個別化
		pffl = 20;
		pffd = 0.25f;
		pfsh = new float[2]{36,54};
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
		UpdateHit(-8,0,7,-16,0,15,0,0,16,32);
		x += 0;
		y += 0;
		// A fresh 10-slot act array is zeroed here; Unique's time-0 block then sets the state and
		// countdown it uses.
		act = new float[10];
		jump = Enum.MyJumps.Jump;
		// Life is 500, raised by half to 750 on the Extra lap.
		life = 4*125;
		if(Game_WarpJudge.lap==Enum.Laps.Extra){
			life *= 3;
			life /= 2;
		}
		// The sprite below is set as Unique sets it, so the enemy appears on its first frame
		// already facing the current target.
		hoko = (int)Mathf.Sign(myMC[target].GetPosX()-x);
		sidewall = 0;
		Chr = _Chr;
		// Starting at -1 makes the first Unique call increment antime to 0, so the animation
		// begins at its first step.
		antime = new int[1]{-1};
		anchr = 1;
		if(anchr==-1){ //スプライト変更
			enSR.sprite = noneChr;
			enSR.flipX = false; enSR.flipY = false;
		}else{
			enSR.sprite = Chr[anchr%100];
			enSR.flipX = (anchr/100)%2==1; enSR.flipY = (anchr/200)%2==1;
			enSR.flipX = enSR.flipX^(hoko==-1);
		}
		UpdateSpritePos(0,0);
		enSR.color = new Color(1,1,1,1); //色リセット
		UpdatePos();
	}
	/*---------------------------------------------------
	敵死亡後のアイテム出現処理
	---------------------------------------------------*/
	protected override void DropItem(int playerid){ //アイテム出現盗難泥棒以外
		// Both spawns use the fixed field point (328, 312), not the enemy's position.
		enpEB.EnemyBorn(-1,null,-1,Enum.EnemyNums.Ef_Clash,layer,328,312,
			new GameObject[2],new float[5]{0,0,3,-1,0},false);
		enpEB.EnemyBorn(-1,null,-1,Enum.EnemyNums.Item,layer,328,312,
			new GameObject[2],new float[3]{0,-100f,0},false);
	}
}
