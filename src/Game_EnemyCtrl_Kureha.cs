/*
 * Drives a boss enemy, one frame at a time. On the first update it stands still, then keeps
 * drawing a random attack from a weighted table; the Extra lap adds four more moves and uses
 * faster numbers. Each frame, Unique runs the current move's step and then moves the body. The
 * ThunderDrop hover skips gravity and collision; every other state goes through AddGravity,
 * HitConv, OffsetLift and SHB.SpHitBG. A second switch then picks the sprite from the same state.
 * act[1] holds the move id and act[2] its countdown or phase marker, and they are shared between
 * the two switches. EBUnique sets up the enemy when it spawns, and DeadHumanBoss runs the scripted
 * defeat once die is set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;




//------０─────────１─────────２─────────３─────────４─────────５─────────６─────────７─────────８─────────９



//------０─────────１─────────２─────────３─────────４─────────５─────────６─────────７─────────８─────────９
public class Game_EnemyCtrl_Kureha : Game_EnemyCtrl {
	/// <summary>
	/// Only EBUnique's UpdateHit call uses these. With both set to 8, the last two values it
	/// receives come out as 16 and 32.
	/// </summary>
	float pffw = 8f, pffh = 8f;	// hitbox unit; 8 gives the common 16x32 human box
	/// <summary>
	/// Per-frame update. The first switch advances the current move and may chain it into a new
	/// one. The body is then moved. The second switch reads act[1] again, after any change of move,
	/// and chooses anchr, which sets the sprite and its flips.
	/// </summary>
	protected override void Unique() {
		// Runs only on the very first update. It starts the opening idle with a longer countdown
		// than later idles, since those restart from 1000.
		if(time==0) {
		
			cvx=0f;
			cvy=0f;
			act[1]=(float)Enum.EnemyKurehaActs.StartWait;
			if(Game_WarpJudge.lap==Enum.Laps.Normal) {
				act[2]=976f+32f;
			}
			else {
				act[2]=976f+8f+32f;
			}
		}
		
		// vx and vy are rebuilt from zero every frame. cvx and cvy carry over between frames and
		// hold the move's own velocity.
		vx=0f;
		vy=0f;
		
		
		
		if(die==false) {
			
			int i,rndrnd;
			// act[1] is a float, so it is cast through int to get the enum value.
			Enum.EnemyKurehaActs kureha_act=(Enum.EnemyKurehaActs)((int)act[1]);
			
			switch(kureha_act) {
			case Enum.EnemyKurehaActs.StartWait:
				//コマンド-初期立ち
				
				act[2]--;
				// act[2] counts down from the idle's starting value. Normal leaves the idle at 976
				// and Extra at 984. First entry: 1008 to 976 in Normal, or 1016 to 984 in Extra,
				// is 32 frames. Later idles start at 1000, so they last 24 frames in Normal and 16
				// in Extra.
				if(976f>=act[2] || Game_WarpJudge.lap==Enum.Laps.Extra && 984f>=act[2]) {
					
					// Normal draws 0..41, so only the first six branches can be reached. Extra
					// draws 0..57 and can reach all ten.
					if(Game_WarpJudge.lap==Enum.Laps.Normal) {
						//通常時の抽選
						rndrnd=UnityEngine.Random.Range(0,42);
					}
					else {
						//エクストラ時の抽選
						rndrnd=UnityEngine.Random.Range(0,58);
					}
					// Weights out of 42 in Normal: dash jab 12, vertical chop 5, forward chop 5,
					// heel kick 6, thunder drop 8, upper wave 6. Extra adds four more moves with 4
					// each, out of 58. Every branch first turns hoko toward the target nearest in
					// X. Mathf.Sign returns 1 at zero difference, so an equal x faces right.
					if(12>rndrnd) {
						UpdateTarget(Enum.EnemyTargetUpdates.XNear);
						hoko=(int)Mathf.Sign(myMC[target].GetPosX()-x);
						act[1]=(float)Enum.EnemyKurehaActs.DashToJab;
						act[2]=8f+1f;
					}
					else if(17>rndrnd) {
						UpdateTarget(Enum.EnemyTargetUpdates.XNear);
						hoko=(int)Mathf.Sign(myMC[target].GetPosX()-x);
						act[1]=(float)Enum.EnemyKurehaActs.MediumVerJumpingChop;
						act[2]=1008f;
					}
					else if(22>rndrnd) {
						UpdateTarget(Enum.EnemyTargetUpdates.XNear);
						hoko=(int)Mathf.Sign(myMC[target].GetPosX()-x);
						act[1]=(float)Enum.EnemyKurehaActs.LowFowJumpingChop;
						act[2]=1008f;
					}
					else if(28>rndrnd) {
						UpdateTarget(Enum.EnemyTargetUpdates.XNear);
						hoko=(int)Mathf.Sign(myMC[target].GetPosX()-x);
						act[1]=(float)Enum.EnemyKurehaActs.WheelHeelKick;
						act[2]=2008f;
					}
					else if(36>rndrnd) {
						UpdateTarget(Enum.EnemyTargetUpdates.XNear);
						hoko=(int)Mathf.Sign(myMC[target].GetPosX()-x);
						act[1]=(float)Enum.EnemyKurehaActs.ThunderDrop;
						act[2]=2008f;
					}
					else if(42>rndrnd) {
						UpdateTarget(Enum.EnemyTargetUpdates.XNear);
						hoko=(int)Mathf.Sign(myMC[target].GetPosX()-x);
						act[1]=(float)Enum.EnemyKurehaActs.SlashUpperWave;
						act[2]=1008f;
					}
					else if(46>rndrnd) {
						UpdateTarget(Enum.EnemyTargetUpdates.XNear);
						hoko=(int)Mathf.Sign(myMC[target].GetPosX()-x);
						act[1]=(float)Enum.EnemyKurehaActs.MediumVerJumpToSlashEarthPunch;
						act[2]=9f;
					}
					else if(50>rndrnd) {
						UpdateTarget(Enum.EnemyTargetUpdates.XNear);
						hoko=(int)Mathf.Sign(myMC[target].GetPosX()-x);
						act[1]=(float)Enum.EnemyKurehaActs.FowStepToBlitzSpinKick;
						act[2]=9f;
					}
					else if(54>rndrnd) {
						UpdateTarget(Enum.EnemyTargetUpdates.XNear);
						hoko=(int)Mathf.Sign(myMC[target].GetPosX()-x);
						act[1]=(float)Enum.EnemyKurehaActs.BlazeSlide;
						act[2]=9f;
					}
					else {
						UpdateTarget(Enum.EnemyTargetUpdates.XNear);
						hoko=(int)Mathf.Sign(myMC[target].GetPosX()-x);
						act[1]=(float)Enum.EnemyKurehaActs.SuperDashToBlitzSpinKick;
						act[2]=9f;
					}
					
				}
				
				
				break;
			// AfterDashToJab is the second dash, which follows a backstep. It runs the same code,
			// but its stop can never roll another backstep.
			case Enum.EnemyKurehaActs.DashToJab:
			case Enum.EnemyKurehaActs.AfterDashToJab:
				//コマンド-ダッシュしてからのジャブ
				
				if(cvx==0f) {
					act[2]--;
					// Starting from 9, the decrement reaches 1 after 8 frames of windup, and then
					// the dash begins. One frame after the dash stops, act[2] drops to 0 and the
					// branch below picks the attack.
					if(act[2]%8f==1f) {
						if(Game_WarpJudge.lap==Enum.Laps.Normal) {
							cvx=hoko*3.5f;
						}
						else {
							cvx=hoko*4.75f;
						}
					}
					
					// Runs on the first still frame after the dash. It chooses Jab or Straight
					// with equal odds and aims at the target again.
					if(act[2]<=0f) {
						rndrnd=UnityEngine.Random.Range(0,2);
						if(rndrnd<1) {//1/2
							UpdateTarget(Enum.EnemyTargetUpdates.XNear);
							hoko=(int)Mathf.Sign(myMC[target].GetPosX()-x);
							soundM.sePlay(Enum.SE.En_Jab,0.075f*Title_ButtonCtrl.sevol);
							act[1]=(float)Enum.EnemyKurehaActs.Jab;
							act[2]=40f;
						}
						else {//1/2
							UpdateTarget(Enum.EnemyTargetUpdates.XNear);
							hoko=(int)Mathf.Sign(myMC[target].GetPosX()-x);
							act[1]=(float)Enum.EnemyKurehaActs.Straight;
							act[2]=24f;
						}
					}
					
				}
				else {
					// The dash ends once Kureha is within 128 units of the target, or past it, on
					// the side she is moving toward. Normal, and any AfterDashToJab, force rndrnd
					// to 0, so they always go straight to the attack. A first dash in Extra
					// backsteps when it draws 2, a 1-in-3 chance.
					if((Mathf.Sign(cvx)==1f && myMC[target].GetPosX()-128f<=x) || (Mathf.Sign(cvx)==-1f && myMC[target].GetPosX()+128f>=x)) {
						//角に到達時-後方バックステップ
						
						if(Game_WarpJudge.lap==Enum.Laps.Normal || (int)act[1]==(int)Enum.EnemyKurehaActs.AfterDashToJab) {
							rndrnd=0;
						}
						else {
							rndrnd=UnityEngine.Random.Range(0,3);
						}
						// act[2] is set to 2 so that the next decrement gives 1, and the jump
						// fires on that frame.
						if(rndrnd>=2) {
							act[1]=(float)Enum.EnemyKurehaActs.BackStepToDash;
							act[2]=2f;
						}
						cvx=0f;
					}
				}
				
				
				break;
			// Hops back to a spot 192 units from the target on Kureha's own side, then dashes
			// again as AfterDashToJab.
			case Enum.EnemyKurehaActs.BackStepToDash:
				//コマンド-後方バックステップからのダッシュ
				
				if((int)jump==(int)Enum.MyJumps.Stand) {
					act[2]--;
					cvx=0f;
					hoko=(int)Mathf.Sign(myMC[target].GetPosX()-x);
					if(act[2]%8f==1f) {
						soundM.sePlay(Enum.SE.En_Jump,0.075f*Title_ButtonCtrl.sevol);
						if(Game_WarpJudge.lap==Enum.Laps.Normal) {
							// Example for Normal: target at 500, x at 400, facing right.
							// (500-400-192)/18 = -5.11, which lies inside ±8, so she hops back
							// about 5 units per frame. Extra divides by 12 and clamps to ±12, so
							// the hop is quicker.
							cvx=Mathf.Min(Mathf.Max(-8f,(myMC[target].GetPosX()-x-hoko*192f)/18f),8f);
							cvy=9f*pffd;
						}
						else {
							cvx=Mathf.Min(Mathf.Max(-12f,(myMC[target].GetPosX()-x-hoko*192f)/12f),12f);
							cvy=6f*pffd;
						}
						jump=Enum.MyJumps.Jump;
					}
					// This runs on the landing frame, when act[2] reaches 0. The new state starts
					// at 2 so that its first still frame starts the dash at once.
					if(act[2]<=0f) {
						act[1]=(float)Enum.EnemyKurehaActs.AfterDashToJab;
						act[2]=2f;
					}
				}
				
				
				break;
			// Three shots. The sound plays on entry and at act[2] 32 and 24. Shots fire at 36, 28
			// and 20, so each sound comes 4 frames before its shot. From 16 down to 1 she stands
			// idle.
			case Enum.EnemyKurehaActs.Jab:
				//コマンド-ジャブ
				
				act[2]--;
				if((act[2]-16f)>0f) {
					if(((act[2]-16f)%8f)==0f) {
						soundM.sePlay(Enum.SE.En_Jab,0.075f*Title_ButtonCtrl.sevol);
					}
					if(((act[2]-16f)%8f)==4f) {
						
						// Angle to the target, in 48 steps of 7.5 degrees each. atan2 gives -π..π,
						// so the result is -24..24. Negative values get 48 added, which maps them
						// onto 24..47.
						rndrnd=Mathf.RoundToInt((Mathf.Atan2(myMC[target].GetPosY()-(y+obhity+4f),myMC[target].GetPosX()-(x+obhitx))/Mathf.PI)*24f);
						if(rndrnd<0) {//該当番地補正
							rndrnd+=48;
						}
						// Keeps the shot in the forward cone. Facing left, indices 0..14 become 15
						// and 33..47 become 33, so only 15..32 pass. Facing right, 9..23 become 9
						// and 24..38 become 39, so only 39..47 and 0..9 pass. Example: a target
						// straight above is 90°, index 12. Facing right, that is clamped to 9.
						switch(hoko) {
						case -1://左向きだった場合
							if(((rndrnd)/12)==3 || ((rndrnd)/3)==11) {
								rndrnd=33;
							}
							else if(((rndrnd)/12)==0 || ((rndrnd)/3)==4) {
								rndrnd=15;
							}
							break;
						case 1://右向きだった場合
							if(((rndrnd)/12)==1 || ((rndrnd)/3)==3) {
								rndrnd=9;
							}
							else if(((rndrnd)/12)==2 || ((rndrnd)/3)==12) {
								rndrnd=39;
							}
							break;
						}
						float shgaku;
						if(Game_WarpJudge.lap==Enum.Laps.Normal) {
							shgaku=3.25f;
						}
						else {
							shgaku=3.75f;
						}
						
						// The shot spawns 12 units out from the arm point along the chosen index,
						// and the same index is passed as the first setting.
						enpEB.EnemyBorn(-1,null,-1,Enum.EnemyNums.Ee_ShotS,layer,         x+obhitx+Mathf.Cos(rndrnd/24f*Mathf.PI)*12f,y+obhity+4f+Mathf.Sin(rndrnd/24f*Mathf.PI)*12f,new GameObject[]{null,null},new float[]{     rndrnd,                                         shgaku,1f,80f},false);//腕から発射
					}
				}
				// When the move ends, Kureha faces the target again and returns to idle with a
				// countdown of 1000.
				if(act[2]<=0f) {
					UpdateTarget(Enum.EnemyTargetUpdates.XNear);
					hoko=(int)Mathf.Sign(myMC[target].GetPosX()-x);
					act[1]=(float)Enum.EnemyKurehaActs.StartWait;
					act[2]=1000f;
				}
				
				
				break;
			// Single shot: sound at act[2] 20, the shot at 16, then idle until 0.
			case Enum.EnemyKurehaActs.Straight:
				//コマンド-ストレート
				
				
				act[2]--;
				if(act[2]==20f) {
					soundM.sePlay(Enum.SE.En_Jab,0.075f*Title_ButtonCtrl.sevol);
				}
				if(act[2]==16f) {
					
					float shgaku;
					if(Game_WarpJudge.lap==Enum.Laps.Normal) {
						shgaku=4.25f;
					}
					else {
						shgaku=4.75f;
					}
					// hoko*-12+12 gives index 0 when facing right and index 24 (180°) when facing
					// left, using the same 48-step direction scheme as the aimed shots.
					enpEB.EnemyBorn(-1,null,-1,Enum.EnemyNums.Ee_ShotS,layer,         x+obhitx+hoko*12f,y+obhity+4f,new GameObject[]{null,null},new float[]{hoko*-12f+12f,                      shgaku/*速*/,2f,120f/*消去時間*/},false);//手から発射
				}
				if(act[2]<=0f) {
					UpdateTarget(Enum.EnemyTargetUpdates.XNear);
					hoko=(int)Mathf.Sign(myMC[target].GetPosX()-x);
					act[1]=(float)Enum.EnemyKurehaActs.StartWait;
					act[2]=1000f;
				}
				
				
				break;
			// Act[2] starts at 1008. Standing frames count it down to 1000, which is the jump
			// frame, and it is then reset to 17. That becomes the landing recovery: on the ground
			// it counts 17 down to 0 before idling.
			case Enum.EnemyKurehaActs.MediumVerJumpingChop:
			case Enum.EnemyKurehaActs.LowFowJumpingChop:
				//コマンド-ジャンプしてチョップ
				
				if((int)jump==(int)Enum.MyJumps.Stand) {
					act[2]--;
					cvx=0f;
					hoko=(int)Mathf.Sign(myMC[target].GetPosX()-x);
					if(act[2]==1000f) {
						soundM.sePlay(Enum.SE.En_Jump,0.075f*Title_ButtonCtrl.sevol);
						// act[1] is a float, compared here against an int enum value. The vertical
						// chop jumps straight up. The forward chop adds a small forward cvx. Extra
						// picks one of three heights at random, and in the forward chop a lower
						// jump goes with a faster drift.
						if(act[1]==(int)Enum.EnemyKurehaActs.MediumVerJumpingChop) {
							if(Game_WarpJudge.lap==Enum.Laps.Normal) {
								cvy=31f*pffd;
							}
							else {
								rndrnd=UnityEngine.Random.Range(0,3);
								if(rndrnd<1) {
									cvy=31f*pffd;
								}
								else if(rndrnd<2) {
									cvy=27f*pffd;
								}
								else {
									cvy=23f*pffd;
								}
							}
						}
						else {
							if(Game_WarpJudge.lap==Enum.Laps.Normal) {
								cvx=hoko*1.5f;
								cvy=25f*pffd;
							}
							else {
								rndrnd=UnityEngine.Random.Range(0,3);
								if(rndrnd<1) {
									cvx=hoko*1.5f;
									cvy=25f*pffd;
								}
								else if(rndrnd<2) {
									cvx=hoko*1.875f;
									cvy=21f*pffd;
								}
								else {
									cvx=hoko*2.25f;
									cvy=17f*pffd;
								}
							}
						}
					
						jump=Enum.MyJumps.Jump;
						act[2]=17f;
					}
					if(act[2]<=0f) {
						UpdateTarget(Enum.EnemyTargetUpdates.XNear);
						hoko=(int)Mathf.Sign(myMC[target].GetPosX()-x);
						act[1]=(float)Enum.EnemyKurehaActs.StartWait;
						act[2]=1000f;
					}
				}
				else {
					// These equality tests only fire if cvy lands exactly on 4*pffd and on 0. All
					// launch values are whole multiples of pffd, which is 0.25 and exact in binary
					// float.
					if(cvy==4f*pffd) {
						soundM.sePlay(Enum.SE.En_Jab,0.075f*Title_ButtonCtrl.sevol);
					}
					// At the top of the jump, cvy is 0. A fan of aimed shots fires from the arm
					// point, using the same angle and cone clamp as Jab.
					if(cvy==0f) {
						
						rndrnd=Mathf.RoundToInt((Mathf.Atan2(myMC[target].GetPosY()-(y+obhity+4f),myMC[target].GetPosX()-(x+obhitx))/Mathf.PI)*24f);
						if(rndrnd<0) {//該当番地補正
							rndrnd+=48;
						}
						switch(hoko) {
						case -1://左向きだった場合
							if(((rndrnd)/12)==3 || ((rndrnd)/3)==11) {
								rndrnd=33;
							}
							else if(((rndrnd)/12)==0 || ((rndrnd)/3)==4) {
								rndrnd=15;
							}
							break;
						case 1://右向きだった場合
							if(((rndrnd)/12)==1 || ((rndrnd)/3)==3) {
								rndrnd=9;
							}
							else if(((rndrnd)/12)==2 || ((rndrnd)/3)==12) {
								rndrnd=39;
							}
							break;
						}
						float shgaku;
						if(Game_WarpJudge.lap==Enum.Laps.Normal) {
							shgaku=3.25f;
						}
						else {
							shgaku=3.75f;
						}
						
						// Normal fans are 3 shots at -3, 0 and +3 steps (±22.5°). The Extra
						// vertical chop fires 5 shots at 2-step spacing (±30°). Adding 48 before
						// %48 keeps negative indices in 0..47. Every shot spawns at the central
						// direction's offset.
						if(act[1]==(int)Enum.EnemyKurehaActs.MediumVerJumpingChop) {
							if(Game_WarpJudge.lap==Enum.Laps.Normal) {
								for(i=-1;i<2;i++) {
									enpEB.EnemyBorn(-1,null,-1,Enum.EnemyNums.Ee_ShotS,layer,         x+obhitx+Mathf.Cos(rndrnd/24f*Mathf.PI)*12f,y+obhity+4f+Mathf.Sin(rndrnd/24f*Mathf.PI)*12f,new GameObject[]{null,null},new float[]{     (rndrnd+(48)+i*3)%48,                          shgaku,1f,80f},false);//腕から発射
								}
							}
							else {
								for(i=-2;i<3;i++) {
									enpEB.EnemyBorn(-1,null,-1,Enum.EnemyNums.Ee_ShotS,layer,         x+obhitx+Mathf.Cos(rndrnd/24f*Mathf.PI)*12f,y+obhity+4f+Mathf.Sin(rndrnd/24f*Mathf.PI)*12f,new GameObject[]{null,null},new float[]{     (rndrnd+(48)+i*2)%48,                          shgaku,1f,80f},false);//腕から発射
								}
							}
						}
						else {
							for(i=-1;i<2;i++) {
								enpEB.EnemyBorn(-1,null,-1,Enum.EnemyNums.Ee_ShotS,layer,         x+obhitx+Mathf.Cos(rndrnd/24f*Mathf.PI)*12f,y+obhity+4f+Mathf.Sin(rndrnd/24f*Mathf.PI)*12f,new GameObject[]{null,null},new float[]{     (rndrnd+(48)+i*3)%48,                          shgaku,1f,80f},false);//腕から発射
							}
						}
					} 
				}
				
				
				break;
			// Jump, then dive at the apex. Act[2] goes 2008 to 2000 (windup), then 1000 while
			// airborne, then 17 during recovery.
			case Enum.EnemyKurehaActs.WheelHeelKick:
				//コマンド-ホイールヒールキック
				
				if((int)jump==(int)Enum.MyJumps.Stand) {
					act[2]--;
					cvx=0f;
					hoko=(int)Mathf.Sign(myMC[target].GetPosX()-x);
					if(act[2]==2000f) {
						soundM.sePlay(Enum.SE.En_Jump,0.075f*Title_ButtonCtrl.sevol);
						cvx=hoko*1.5f;
						cvy=25f*pffd;
						jump=Enum.MyJumps.Jump;
						act[2]=1000f;
					}
					// Landing recovery: at 16, pffl and atpower go back to their spawn values of
					// 20 and 120, after the dive raised them.
					if(act[2]==16f) {
						pffl=20f;
						atpower=120;
					}
					if(act[2]<=0f) {
						
						UpdateTarget(Enum.EnemyTargetUpdates.XNear);
						hoko=(int)Mathf.Sign(myMC[target].GetPosX()-x);
						act[1]=(float)Enum.EnemyKurehaActs.StartWait;
						act[2]=1000f;
					}
				}
				else {
					// At the apex the kick dives toward the target. pffl is passed to AddGravity
					// every frame, and the same value sets the downward cvy here. Example for
					// Normal: a target 400 units to the right gives cvx = 400/20 = 20, clamped to
					// 16, with cvy = -15*0.25 = -3.75.
					if(act[2]==1000f && cvy==0f) {
						soundM.sePlay(Enum.SE.En_Kick,0.075f*Title_ButtonCtrl.sevol);
						act[2]=17f;
						atpower=180;
						hoko=(int)Mathf.Sign(myMC[target].GetPosX()-x);
						if(Game_WarpJudge.lap==Enum.Laps.Normal) {
							pffl=15f;
							cvx=Mathf.Min(Mathf.Max(-16f,(myMC[target].GetPosX()-x)/20f),16f);
							cvy=-pffl*pffd;
						}
						else {
							pffl=25f;
							cvx=Mathf.Min(Mathf.Max(-16f,(myMC[target].GetPosX()-x)/12.5f),16f);
							cvy=-pffl*pffd;
						}
					}
				}
				
				
				break;
			// Jumps straight up, hovers at the apex while the lightning fires, then drops. Act[2]
			// goes 2008 to 2000, then to the hover count, then 17 for landing recovery.
			case Enum.EnemyKurehaActs.ThunderDrop:
				//コマンド-サンダードロップ
				
				if((int)jump==(int)Enum.MyJumps.Stand) {
					act[2]--;
					cvx=0f;
					hoko=(int)Mathf.Sign(myMC[target].GetPosX()-x);
					if(act[2]==2000f) {
						soundM.sePlay(Enum.SE.En_Jump,0.075f*Title_ButtonCtrl.sevol);
						cvy=31f*pffd;
						jump=Enum.MyJumps.Jump;
					}
					if(act[2]<=0f) {
						UpdateTarget(Enum.EnemyTargetUpdates.XNear);
						hoko=(int)Mathf.Sign(myMC[target].GetPosX()-x);
						act[1]=(float)Enum.EnemyKurehaActs.StartWait;
						act[2]=1000f;
					}
				}
				else {
					// The hover countdown only runs inside 1001..1056. This keeps it from ticking
					// while act[2] still reads 2000 on the way up.
					if(1056f>=act[2] && act[2]>1000f) {
						act[2]--;
					}
					if(act[2]==1020f) {
						soundM.sePlay(Enum.SE.En_Lightning,0.075f*Title_ButtonCtrl.sevol);
					}
					// The sound plays at 1020 and the lightning spawns 4 frames later, at 1016. It
					// appears 20 units above the body's hit point and is nudged 2 units behind the
					// facing direction.
					if(act[2]==1016f) {
						enpEB.EnemyBorn(-1,null,-1,Enum.EnemyNums.Ee_Lightning,layer,         x+obhitx+hoko*-2f,y+obhity+20f,new GameObject[]{null,null},new float[]{                       7f,1f,               180f},false);//電撃
					}
					
					// At the apex, cvy is 0, and the hover count starts. Normal counts from 1048
					// down to 1000, about 48 frames. Extra uses 1032, about 32 frames. Reaching
					// 1000 hands over to recovery at 17 and gives gravity back.
					if(act[2]==2000f) {
						if(cvy==0f) {
							if(Game_WarpJudge.lap==Enum.Laps.Normal) {
								act[2]=1048f;
							}
							else {
								act[2]=1032f;
							}
						}
					}
					if(act[2]==1000f) {
						act[2]=17f;
					}
				}
				
				
				break;
			// Jumps forward. A wave leaves the hand while cvy passes 20*pffd on the way up. On
			// landing, act[2] counts 17 down to 0 before idling.
			case Enum.EnemyKurehaActs.SlashUpperWave:
				//コマンド-スラッシュアッパーウェーブ
				
				if((int)jump==(int)Enum.MyJumps.Stand) {
					act[2]--;
					cvx=0f;
					hoko=(int)Mathf.Sign(myMC[target].GetPosX()-x);
					if(act[2]==1000f) {
						soundM.sePlay(Enum.SE.En_Jump,0.075f*Title_ButtonCtrl.sevol);
						soundM.sePlay(Enum.SE.En_Wave,0.075f*Title_ButtonCtrl.sevol);
						cvx=hoko*1.5f;
						cvy=24f*pffd;
						jump=Enum.MyJumps.Jump;
						act[2]=17f;
					}
					if(act[2]<=0f) {
						UpdateTarget(Enum.EnemyTargetUpdates.XNear);
						hoko=(int)Mathf.Sign(myMC[target].GetPosX()-x);
						act[1]=(float)Enum.EnemyKurehaActs.StartWait;
						act[2]=1000f;
					}
				}
				else {
					// Launched at 24*pffd, so the wave spawns at an exact cvy value a few frames
					// into the rise. This depends on cvy stepping exactly through 20*pffd.
					if(cvy==20f*pffd) {
						//ウェーブ発射
						
						float shgaku;
						if(Game_WarpJudge.lap==Enum.Laps.Normal) {
							shgaku=5.5f;
						}
						else {
							shgaku=7f;
						}
						Enum.EnemyEeWaveSizes songaku;
						if(Game_WarpJudge.lap==Enum.Laps.Normal) {
							songaku=Enum.EnemyEeWaveSizes.Medium;
						}
						else {
							songaku=Enum.EnemyEeWaveSizes.Large;
						}
						enpEB.EnemyBorn(-1,null,-1,Enum.EnemyNums.Ee_Wave,layer,         x+obhitx+hoko*12f,y+obhity+4f,new GameObject[]{null,null},new float[]{                       hoko*-12f+12f,                    shgaku,(int)songaku,                          120f},false);//ウェーブ発射
					}
				}
				
				
				break;
			// Both start from 9, with 8 frames of windup before the jump. The vertical one turns
			// into SlashEarthPunch at the apex. The stepping one lands and goes straight into
			// BlitzSpinKick.
			case Enum.EnemyKurehaActs.MediumVerJumpToSlashEarthPunch:
			case Enum.EnemyKurehaActs.FowStepToBlitzSpinKick:
				//コマンド-ジャンプしてスラッシュアースパンチ
				//中方バックステップしてからのブリッツスピンキック
				
				if((int)jump==(int)Enum.MyJumps.Stand) {
					act[2]--;
					cvx=0f;
					hoko=(int)Mathf.Sign(myMC[target].GetPosX()-x);
					if(act[2]%8f==1f) {
						soundM.sePlay(Enum.SE.En_Jump,0.075f*Title_ButtonCtrl.sevol);
						if(act[1]==(int)Enum.EnemyKurehaActs.MediumVerJumpToSlashEarthPunch) {
							if(Game_WarpJudge.lap==Enum.Laps.Normal) {
								cvy=31f*pffd;
							}
							else {
								rndrnd=UnityEngine.Random.Range(0,3);
								if(rndrnd<1) {
									cvy=31f*pffd;
								}
								else if(rndrnd<2) {
									cvy=27f*pffd;
								}
								else {
									cvy=23f*pffd;
								}
							}
						}
						else {
							if(Game_WarpJudge.lap==Enum.Laps.Normal) {
								// Steps toward a spot 128 units short of the target, on Kureha's
								// own side. Example: target at 600, x at 300, facing right.
								// (600-300-128)/18 = 9.56, which clamps to 8. Extra divides by 6,
								// so it reaches the clamp sooner.
								cvx=Mathf.Min(Mathf.Max(-8f,(myMC[target].GetPosX()-x-hoko*128f)/18f),8f);
								cvy=9f*pffd;
							}
							else {
								cvx=Mathf.Min(Mathf.Max(-8f,(myMC[target].GetPosX()-x-hoko*128f)/6f),8f);
								cvy=6f*pffd;
							}
						}
						jump=Enum.MyJumps.Jump;
					}
					// On landing, act[2] drops to 0 and the spin kick starts at 1020 with a
					// forward slide speed. It keeps this speed until the kick's own jump.
					if(act[2]<=0f) {
						UpdateTarget(Enum.EnemyTargetUpdates.XNear);
						hoko=(int)Mathf.Sign(myMC[target].GetPosX()-x);
						soundM.sePlay(Enum.SE.En_Spin,0.075f*Title_ButtonCtrl.sevol);
						act[1]=(float)Enum.EnemyKurehaActs.BlitzSpinKick;
						act[2]=1020f;
						
						if(Game_WarpJudge.lap==Enum.Laps.Normal) {
							cvx=hoko*6f;
						}
						else {
							cvx=hoko*7.5f;
						}
						atpower=180;
					}
				}
				else {
					// Only the vertical jump reacts at the apex. It stops drifting sideways and
					// passes to SlashEarthPunch with a 4-frame pause (1004 down to 1000).
					if(cvy==0f && (int)act[1]==(int)Enum.EnemyKurehaActs.MediumVerJumpToSlashEarthPunch) {
						UpdateTarget(Enum.EnemyTargetUpdates.XNear);
						hoko=(int)Mathf.Sign(myMC[target].GetPosX()-x);
						soundM.sePlay(Enum.SE.En_Wave,0.075f*Title_ButtonCtrl.sevol);
						act[1]=(float)Enum.EnemyKurehaActs.SlashEarthPunch;
						act[2]=1004f;
						cvx=0f;
					}
				}
				
				
				break;
			// Airborne: it counts 1004 to 1000, then dives with a stronger pffl of 30. On landing,
			// act[2] goes 17 to 16 on the first ground frame, which releases a ground wave and
			// restores pffl to 20.
			case Enum.EnemyKurehaActs.SlashEarthPunch:
				//コマンド-スラッシュアースパンチ
				
				if((int)jump==(int)Enum.MyJumps.Stand) {
					act[2]--;
					cvx=0f;
					hoko=(int)Mathf.Sign(myMC[target].GetPosX()-x);
					if(act[2]==16f) {
						//ウェーブ発射
						
						float shgaku;
						if(Game_WarpJudge.lap==Enum.Laps.Normal) {
							shgaku=5.5f;
						}
						else {
							shgaku=7f;
						}
						Enum.EnemyEeWaveSizes srhaba;
						if(Game_WarpJudge.lap==Enum.Laps.Normal) {
							srhaba=Enum.EnemyEeWaveSizes.Medium;
						}
						else {
							srhaba=Enum.EnemyEeWaveSizes.Large;
						}
						enpEB.EnemyBorn(-1,null,-1,Enum.EnemyNums.Ee_Wave,layer,         x+obhitx+hoko*12f,y+obhity+24f,new GameObject[]{null,null},new float[]{                       hoko*-12f+12f,                    shgaku,(int)srhaba,                          120f},false);//ウェーブ発射
						pffl=20f;
					}
					if(act[2]<=0f) {
						UpdateTarget(Enum.EnemyTargetUpdates.XNear);
						hoko=(int)Mathf.Sign(myMC[target].GetPosX()-x);
						act[1]=(float)Enum.EnemyKurehaActs.StartWait;
						act[2]=1000f;
					}
				}
				else {
					if(act[2]>1000f) {
						act[2]--;
					}
					if(act[2]==1000f) {
						act[2]=17f;
						pffl=30f;
						cvy=-pffl*pffd;
					}
				}
				
				
				break;
			// Reached only from the Extra draw. After 8 frames of windup it slides at full speed
			// with atpower 180 and both guard flags set, until it reaches a field edge.
			case Enum.EnemyKurehaActs.BlazeSlide:
				//コマンド-ブレイズスライド
				
				if(cvx==0f) {
					act[2]--;
					if(act[2]%8f==1f) {
						soundM.sePlay(Enum.SE.En_Dash,0.075f*Title_ButtonCtrl.sevol);
						if(Game_WarpJudge.lap==Enum.Laps.Normal) {
							cvx=hoko*4.75f;
						}
						else {
							cvx=hoko*6f;
						}
						atpower=180;
						guard[0]=true;
						guard[1]=true;
					}
					if(act[2]<=0f) {
						UpdateTarget(Enum.EnemyTargetUpdates.XNear);
						hoko=(int)Mathf.Sign(myMC[target].GetPosX()-x);
						act[1]=(float)Enum.EnemyKurehaActs.StartWait;
						act[2]=1000f;
					}
				}
				else {
					
					// antime[0] is advanced by the animation switch further down and cycles 0..7
					// while sliding. So an explosion and a sound fire every 4 frames, at phases 2
					// and 6.
					if(antime[0]%8==2 || antime[0]%8==6) {
						soundM.sePlay(Enum.SE.At_Bomb,0.075f*Title_ButtonCtrl.sevol);
						enpEB.EnemyBorn(-1,null,-1,Enum.EnemyNums.Ef_Clash,layer,         x+obhitx,y+obhity-8f,new GameObject[]{null,null},new float[]{                   0f,                        0f,2f/*エフェクト*/,180f,0f},false);//爆発
					}
					
					// The slide stops 16 units inside the right clamp limit at (GetRootW()-2)*16,
					// or at x 32 on the left. Power and guards return to normal there. The next
					// still frame takes act[2] from 1 to 0 and goes back to idle.
					if((Mathf.Sign(cvx)==1f && (flpFB.GetRootW()-2)*16<=x) || (Mathf.Sign(cvx)==-1f && 32f>=x)) {
						//角に到達時-攻撃終了
						
						cvx=0f;
						atpower=120;
						guard[0]=false;
						guard[1]=false;
					}
				}
				
				
				break;
			// The same windup and dash as BlazeSlide, without the guard or the explosions. It
			// stops within 128 units of the target, then spins.
			case Enum.EnemyKurehaActs.SuperDashToBlitzSpinKick:
				//コマンド-スーパーダッシュしてからのブリッツスピンキック
				
				if(cvx==0f) {
					act[2]--;
					if(act[2]%8f==1f) {
						soundM.sePlay(Enum.SE.En_Dash,0.075f*Title_ButtonCtrl.sevol);
						if(Game_WarpJudge.lap==Enum.Laps.Normal) {
							cvx=hoko*4.75f;
						}
						else {
							cvx=hoko*6f;
						}
					}
					
					if(act[2]<=0f) {
						UpdateTarget(Enum.EnemyTargetUpdates.XNear);
						hoko=(int)Mathf.Sign(myMC[target].GetPosX()-x);
						soundM.sePlay(Enum.SE.En_Spin,0.075f*Title_ButtonCtrl.sevol);
						act[1]=(float)Enum.EnemyKurehaActs.BlitzSpinKick;
						act[2]=1020f;
						
						if(Game_WarpJudge.lap==Enum.Laps.Normal) {
							cvx=hoko*6f;
						}
						else {
							cvx=hoko*7.5f;
						}
						atpower=180;
					}
					
				}
				else {
					if((Mathf.Sign(cvx)==1f && myMC[target].GetPosX()-128f<=x) || (Mathf.Sign(cvx)==-1f && myMC[target].GetPosX()+128f>=x)) {
						//角に到達時-攻撃終了
						
						cvx=0f;
					}
				}
				
				
				break;
			// Standing spin: it counts 1020 down to 1000 while still sliding on the cvx it entered
			// with. At 1000 it launches the final kick, then lands and uses 17 to 0 as recovery.
			case Enum.EnemyKurehaActs.BlitzSpinKick:
				//コマンド-ブリッツスピンキック
				
				if((int)jump==(int)Enum.MyJumps.Stand) {
					act[2]--;
					// hoko changes only during landing recovery. During the spin, facing is
					// locked, so the final kick jumps in the dash direction.
					if(16f>=act[2]) {
						hoko=(int)Mathf.Sign(myMC[target].GetPosX()-x);
					}
					// Spin sounds every 4 frames; each band matches one of the five standing spin
					// sprites.
					if(act[2]==1016f || act[2]==1012f || act[2]==1008f || act[2]==1004f) {
						soundM.sePlay(Enum.SE.En_Spin,0.075f*Title_ButtonCtrl.sevol);
					}
					if(act[2]==1000f) {
						soundM.sePlay(Enum.SE.En_FinalKick,0.075f*Title_ButtonCtrl.sevol);
						if(Game_WarpJudge.lap==Enum.Laps.Normal) {
							cvx=hoko*2f;
						}
						else {
							cvx=hoko*2.5f;
						}
						cvy=24f*pffd;
						jump=Enum.MyJumps.Jump;
						act[2]=17f;
					}
					// The first ground frame after the kick stops any sideways slide left over
					// from the air braking.
					if(act[2]==16f) {
						cvx=0f;
					}
					if(act[2]<=0f) {
						UpdateTarget(Enum.EnemyTargetUpdates.XNear);
						hoko=(int)Mathf.Sign(myMC[target].GetPosX()-x);
						act[1]=(float)Enum.EnemyKurehaActs.StartWait;
						act[2]=1000f;
					}
				}
				else {
					if(cvy==8f*pffd) {
						atpower=120;
					}
					// While cvy lies in (-4*pffd, 8*pffd], around the top of the arc, cvx is
					// pushed against hoko each frame, which slows the forward kick.
					if(8f*pffd>=cvy && cvy>-4f*pffd) {
						if(Game_WarpJudge.lap==Enum.Laps.Normal) {
							cvx+=hoko*-0.5f;
						}
						else {
							cvx+=hoko*-0.625f;
						}
					}
				}
				
				
				break;
			}
			
			
			
			// ThunderDrop's hover window moves the body by cvx and cvy alone, skipping gravity and
			// background collision. Both are 0 at the apex, so she hangs in place.
			if((int)act[1]==(int)Enum.EnemyKurehaActs.ThunderDrop && 1056f>=act[2] && act[2]>1000f) {
				vx+=cvx;
				vy+=cvy;
				x+=vx;
				y+=vy;
			}
			else {
				// SpHitBG returns the collision-corrected state, and every field is copied back.
				// The order matters: gravity and the other adjustments go into the velocities
				// before collision sees them.
				AddGravity(pffl,pffd);
				HitConv();
				OffsetLift();
				vx+=cvx;
				vy+=cvy;
				SHB.SpHitBG(num,x,y, vx,vy, cvx,cvy, layer, hoko,jump,conv, bghitx,bghity, obhitx,obhity,obhitw,obhith, borningflag);
				x=SHB.ret_x;
				y=SHB.ret_y;
				vx=SHB.ret_vx;
				vy=SHB.ret_vy;
				cvx=SHB.ret_cvx;
				cvy=SHB.ret_cvy;
				layer=SHB.ret_layer;
				hoko=SHB.ret_hoko;
				jump=SHB.ret_jump;
				conv=SHB.ret_conv;
			}
			
			
			// Clamps x so that x+obhitx stays half a hit width inside 16 on the left and
			// (GetRootW()-1)*16 on the right.
			x=Mathf.Min(Mathf.Max(16f-obhitx+obhitw/2f,x),(flpFB.GetRootW()-1)*16-obhitx-obhitw/2f);
			
			
			
			//変数anchr,antiに代入する作業
			kureha_act=(Enum.EnemyKurehaActs)((int)act[1]);
			// Sprite selection. Most states reset both antime counters to -1, so a cycle starts
			// again at 0 the next time it is entered.
			switch(kureha_act) {
			case Enum.EnemyKurehaActs.StartWait:
				//シーン開始
				antime[0]=-1;
				antime[1]=-1;
				anchr=(int)Enum.KurehaChrCytNum.StandWait;
				
				break;
			case Enum.EnemyKurehaActs.DashToJab:
			case Enum.EnemyKurehaActs.AfterDashToJab:
				//ダッシュ攻撃
				
				antime[1]=-1;
				if(cvx==0f) {
					antime[0]=-1;
					anchr=(int)Enum.KurehaChrCytNum.Combat;
				}
				else {
					// A walking cycle: antime[0] runs 0..7, so /4 switches between two step frames
					// every 4 frames.
					antime[0]=(antime[0]+1)%8;
					anchr=(int)Enum.KurehaChrCytNum.StepForward1f+(antime[0])/4;
				}
				
				break;
			case Enum.EnemyKurehaActs.BackStepToDash:
				//後方バックステップ
				
				antime[0]=-1;
				antime[1]=-1;
				if((int)jump==(int)Enum.MyJumps.Stand) {
					anchr=(int)Enum.KurehaChrCytNum.Combat;
				}
				else {
					if(cvy>=0f) {
						anchr=(int)Enum.KurehaChrCytNum.Jump;
					}
					else {
						anchr=(int)Enum.KurehaChrCytNum.Fall;
					}
					// The sign of hoko*cvx is -1 when moving against the facing direction.
					if(Mathf.Sign(hoko*cvx)==-1f) {
						anchr+=2;//ジャンプ時は後ろに後退
					}
				}
				
				break;
			case Enum.EnemyKurehaActs.Jab:
				//ジャブ発射
				
				antime[0]=-1;
				antime[1]=-1;
				if((act[2]-16f)>0f) {
					// Example: the shot fires at act[2] 36, and (36-17)%8 = 3, so Handgun2f shows
					// on the firing frame and holds for 33..36. 37..39 and 29..32 show Handgun1f.
					if(((act[2]-16f-1f)%8f)>=4f) {
						anchr=(int)Enum.KurehaChrCytNum.Handgun1f;
					}
					else {
						anchr=(int)Enum.KurehaChrCytNum.Handgun2f;
					}
				}
				else {
					anchr=(int)Enum.KurehaChrCytNum.StandWait;
				}
				
				break;
			case Enum.EnemyKurehaActs.Straight:
				//パンチ発射
				
				antime[0]=-1;
				antime[1]=-1;
				if((act[2]-0f)>16f) {
					anchr=(int)Enum.KurehaChrCytNum.Handgun1f;
				}
				else if((act[2]-0f)>12f) {
					anchr=(int)Enum.KurehaChrCytNum.Handgun2f;
				}
				else if((act[2]-0f)>0f) {
					anchr=(int)Enum.KurehaChrCytNum.Handgun1f;
				}
				else {
					anchr=(int)Enum.KurehaChrCytNum.StandWait;
				}
				
				break;
			case Enum.EnemyKurehaActs.MediumVerJumpingChop:
			case Enum.EnemyKurehaActs.LowFowJumpingChop:
				//チョップ
				
				antime[0]=-1;
				antime[1]=-1;
				if((int)jump==(int)Enum.MyJumps.Stand) {
					if(act[2]>1000f) {
						anchr=(int)Enum.KurehaChrCytNum.Combat;
					}
					else if(act[2]>5f) {
						anchr=(int)Enum.KurehaChrCytNum.Chop;
					}
					else {
						anchr=(int)Enum.KurehaChrCytNum.Combat;
					}
				}
				else {
					// Jump sprites are picked from bands of cvy: above 4*pffd while rising fast,
					// then the upper part of the arc, then falling.
					if(cvy>(1f*4f)*pffd) {
						anchr=(int)Enum.KurehaChrCytNum.ChopJump1f;
					}
					else if(cvy>0f) {
						anchr=(int)Enum.KurehaChrCytNum.ChopJump2f;
					}
					else {
						anchr=(int)Enum.KurehaChrCytNum.ChopFall;
					}
				}
				
				break;
			case Enum.EnemyKurehaActs.WheelHeelKick:
				//ホイールヒールキック
				
				antime[0]=-1;
				antime[1]=-1;
				if((int)jump==(int)Enum.MyJumps.Stand) {
					if(act[2]>1000f) {
						anchr=(int)Enum.KurehaChrCytNum.Combat;
					}
					else if(act[2]>5f) {
						anchr=(int)Enum.KurehaChrCytNum.WheelHeelKick1f;
					}
					else {
						anchr=(int)Enum.KurehaChrCytNum.Combat;
					}
				}
				else {
					if(cvy>(3f*4f)*pffd) {
						anchr=(int)Enum.KurehaChrCytNum.WheelHeelKickJump1f;
					}
					else if(cvy>(2f*4f)*pffd) {
						anchr=(int)Enum.KurehaChrCytNum.WheelHeelKickJump2f;
					}
					else if(cvy>(1f*4f)*pffd) {
						anchr=(int)Enum.KurehaChrCytNum.WheelHeelKickJump3f;
					}
					else if(cvy>0f) {
						anchr=(int)Enum.KurehaChrCytNum.WheelHeelKickJump4f;
					}
					else {
						anchr=(int)Enum.KurehaChrCytNum.WheelHeelKickFall;
					}
				}
				
				break;
			case Enum.EnemyKurehaActs.ThunderDrop:
				//サンダードロップ
				
				antime[0]=-1;
				if((int)jump==(int)Enum.MyJumps.Stand) {
					antime[1]=-1;
					anchr=(int)Enum.KurehaChrCytNum.Combat;
				}
				else {
					if(cvy==0f) {
						// The apex hover (cvy is 0). antime[1] cycles 0..7, and /6 gives frame 1f
						// for six frames and 2f for two. After that, fixed frames 6f, 7f and 8f
						// follow the lightning timing at 1020 and 1016.
						if(act[2]>1024f) {
							antime[1]=(antime[1]+1)%8;
							anchr=(int)Enum.KurehaChrCytNum.ThunderDrop1f+(antime[1])/6;
						}
						else if(act[2]>1020f) {
							antime[1]=-1;
							anchr=(int)Enum.KurehaChrCytNum.ThunderDrop6f;
						}
						else if(act[2]>1016f) {
							antime[1]=-1;
							anchr=(int)Enum.KurehaChrCytNum.ThunderDrop7f;
						}
						else {
							antime[1]=-1;
							anchr=(int)Enum.KurehaChrCytNum.ThunderDrop8f;
						}
					}
					else {
						//通常ジャンプ
						
						antime[1]=-1;
						if(cvy>=0f) {
							anchr=(int)Enum.KurehaChrCytNum.Jump;
						}
						else {
							anchr=(int)Enum.KurehaChrCytNum.Fall;
						}
						if(Mathf.Sign(hoko*cvx)==-1f) {
							anchr+=2;//ジャンプ時は後ろに後退
						}
					}
				}
				
				break;
			case Enum.EnemyKurehaActs.SlashUpperWave:
				//スラッシュアッパーウェーブ
				
				antime[0]=-1;
				antime[1]=-1;
				if((int)jump==(int)Enum.MyJumps.Stand) {
					if(act[2]>1000f) {
						anchr=(int)Enum.KurehaChrCytNum.SlashUpperWaveStand;
					}
					else {
						anchr=(int)Enum.KurehaChrCytNum.Combat;
					}
				}
				else {
					
					if(cvy>=(2f*4f)*pffd) {
						anchr=(int)Enum.KurehaChrCytNum.SlashUpperWaveJump1f;
					}
					else if(cvy>=0f) {
						anchr=(int)Enum.KurehaChrCytNum.SlashUpperWaveJump2f;
					}
					else {
						//通常ジャンプ
						
						anchr=(int)Enum.KurehaChrCytNum.Fall;
						if(Mathf.Sign(hoko*cvx)==-1f) {
							anchr+=2;//ジャンプ時は後ろに後退
						}
					}
				}
				
				break;
			case Enum.EnemyKurehaActs.MediumVerJumpToSlashEarthPunch:
			case Enum.EnemyKurehaActs.FowStepToBlitzSpinKick:
				//ジャンプしてスラッシュアースパンチ
				//中方バックステップしてからのブリッツスピンキック
				
				antime[0]=-1;
				antime[1]=-1;
				if(cvy>=0f) {
					anchr=(int)Enum.KurehaChrCytNum.Jump;
				}
				else {
					anchr=(int)Enum.KurehaChrCytNum.Fall;
				}
				if(Mathf.Sign(hoko*cvx)==-1f) {
					anchr+=2;//ジャンプ時は後ろに後退
				}
				
				break;
			case Enum.EnemyKurehaActs.SlashEarthPunch:
				//スラッシュアースパンチ
				
				antime[0]=-1;
				antime[1]=-1;
				if((int)jump==(int)Enum.MyJumps.Stand) {
					anchr=(int)Enum.KurehaChrCytNum.SlashEarthPunchStand;
				}
				else {
					if(act[2]>1000f) {
						anchr=(int)Enum.KurehaChrCytNum.SlashUpperWaveJump2f;
					}
					else {
						anchr=(int)Enum.KurehaChrCytNum.SlashUpperWaveFall;
					}
				}
				
				break;
			case Enum.EnemyKurehaActs.BlazeSlide:
				//コマンド-ブレイズスライド
				
				antime[1]=-1;
				if(cvx==0f) {
					antime[0]=-1;
					anchr=(int)Enum.KurehaChrCytNum.Combat;
				}
				else {
					// Same two-frame cycle as the dash step. The same antime[0] also times the
					// slide's explosions.
					antime[0]=(antime[0]+1)%8;
					anchr=(int)Enum.KurehaChrCytNum.BlazeSlide1f+(antime[0])/4;
				}
				
				break;
			case Enum.EnemyKurehaActs.SuperDashToBlitzSpinKick:
				//ダッシュしてからのブリッツスピンキック
				
				antime[0]=-1;
				antime[1]=-1;
				if(cvx==0f) {
					anchr=(int)Enum.KurehaChrCytNum.Combat;
				}
				else {
					anchr=(int)Enum.KurehaChrCytNum.BlitzSpinKicnk;
				}
				
				break;
			case Enum.EnemyKurehaActs.BlitzSpinKick:
				//ブリッツスピンキック
				
				antime[0]=-1;
				antime[1]=-1;
				if((int)jump==(int)Enum.MyJumps.Stand) {
					// One sprite per 4-frame band of the spin countdown, lined up with the spin
					// sounds.
					if(act[2]>1016f) {
						anchr=(int)Enum.KurehaChrCytNum.BlitzSpinKickStand1f;
					}
					else if(act[2]>1012f) {
						anchr=(int)Enum.KurehaChrCytNum.BlitzSpinKickStand2f;
					}
					else if(act[2]>1008f) {
						anchr=(int)Enum.KurehaChrCytNum.BlitzSpinKickStand3f;
					}
					else if(act[2]>1004f) {
						anchr=(int)Enum.KurehaChrCytNum.BlitzSpinKickStand4f;
					}
					else if(act[2]>1000f) {
						anchr=(int)Enum.KurehaChrCytNum.BlitzSpinKickStand5f;
					}
					else {
						anchr=(int)Enum.KurehaChrCytNum.Combat;
					}
				}
				else {
					// The air frames reuse the wheel heel kick sprites, 4f down to 2f, as cvy
					// falls through bands of 4*pffd.
					if(cvy>(2f*4f)*pffd) {
						anchr=(int)Enum.KurehaChrCytNum.BlitzSpinKickJump1f;
					}
					else if(cvy>(1f*4f)*pffd) {
						anchr=(int)Enum.KurehaChrCytNum.WheelHeelKickJump4f;
					}
					else if(cvy>0f) {
						anchr=(int)Enum.KurehaChrCytNum.WheelHeelKickJump3f;
					}
					else if(cvy>(-1f*4f)*pffd) {
						anchr=(int)Enum.KurehaChrCytNum.WheelHeelKickJump2f;
					}
					else {
						anchr=(int)Enum.KurehaChrCytNum.Fall;
						if(Mathf.Sign(hoko*cvx)==-1f) {
							anchr+=2;//ジャンプ時は後ろに後退
						}
					}
				}
				
				break;
			}
			
			// anchr packs the sprite index as value%100, with a flipX bit at (anchr/100)%2 and a
			// flipY bit at (anchr/200)%2. Example: 305 gives Chr[5] with both flips. Facing left
			// then XORs flipX, so Chr[5] ends up unflipped in X.
			if(anchr==-1) {
				enSR.sprite=noneChr;
				enSR.flipX=false;
				enSR.flipY=false;
			}
			else {
				enSR.sprite=Chr[anchr%100];
				enSR.flipX=((anchr/100)%2)==1;
				enSR.flipY=((anchr/200)%2)==1;
				
				enSR.flipX=(enSR.flipX)^(hoko==-1);
			}
			
			//位置調整
			UpdateSpritePos(0f,0f);
			
			
			
		}
		else {
			DeadHumanBoss();
		}
	}
	
	
	
	/// <summary>
	/// Spawn setup. It sets physics and hit parameters, life, the hit box and the starting sprite,
	/// then snaps the body onto the background before the first Unique.
	/// </summary>
	protected override void EBUnique
	(ref int _id,ref Game_FieldCtrl _eb_field,ref int _eb_id, ref Enum.EnemyNums _num,ref GameObject _layer,ref float _x,ref float _y, ref GameObject[] _parent,ref float[] _settei, ref bool _havekey, ref Sprite[] _Chr) {//固有の出現関数
		
		
		//変数初期化
		pffl=20f;
		// pffd is 0.25. Every launch speed in Unique is a whole multiple of it, which the exact
		// cvy tests depend on.
		pffd=0.25f;
		pfsh=new float[2]{3f*12f,4.5f*12f};
		enhittype=Enum.EnemyHits.Enemy;
		athittype=Enum.AttackHits.Damage;
		atpower=120;
		jumpweight=Enum.EnemyJumpWeights.Light;
		bodycolor=Enum.EnemyBodyColors.Yellow;
		bodycolorcnt=3;
		bodyblackcnt=0;
		bodywhitecnt=1;
		hitbevel=true;
		cliff=Enum.EnemyCliffs.Turn;
		edge=Enum.EnemyEdges.Field;
		// With pffw and pffh both 8, this passes -8, 0, 7, -16, 0, 15, 0, 0, 16, 32.
		UpdateHit(-(1f*pffw),(0f)*pffh, (1f*pffw)-1f,-(2f*pffw),(0f)*pffh,(2f*pffw)-1f, (0f)*pffh,(0f)*pffw, (2f*pffw),(4f*pffh));
		x+=(0f)*pffw;
		y+=(1f)*pffh;
		
		// A fresh array leaves act[1] and act[2] at 0; the time==0 block in Unique sets the real
		// starting state.
		act=new float[10];
		jump=Enum.MyJumps.Stand;
		life=1200;
		// Extra life is 1200*3/2 = 1800. The multiply is done first, so integer division loses
		// nothing.
		if(Game_WarpJudge.lap==Enum.Laps.Extra) {
			life*=3;
			life/=2;
		}
		// Faces the current target at spawn, and again 1 when x is equal.
		hoko=(int)Mathf.Sign(myMC[target].GetPosX()-x);
		sidewall=0;
		
		Chr=_Chr;
		antime=new int[2]{-1,-1};
		anchr=(int)Enum.KurehaChrCytNum.StandWait;
		
		if(anchr==-1) {
			enSR.sprite=noneChr;
			enSR.flipX=false;
			enSR.flipY=false;
		}
		else {
			enSR.sprite=Chr[anchr%100];
			enSR.flipX=((anchr/100)%2)==1;
			enSR.flipY=((anchr/200)%2)==1;
			
			enSR.flipX=(enSR.flipX)^(hoko==-1);
		}
		UpdateSpritePos(0f,0f);
		enSR.color=new Color(1f,1f,1f,1f);
		
		// One collision pass with a small downward velocity. Only position, layer, facing, jump
		// state and conv are kept, and velocities stay at their defaults.
		SHB.SpHitBG(num,x,y, 0f,-pffd, 0f,0f, layer, hoko,jump,0, bghitx,bghity, obhitx,obhity,obhitw,obhith, borningflag);
		x=SHB.ret_x;
		y=SHB.ret_y;
		layer=SHB.ret_layer;
		hoko=SHB.ret_hoko;
		jump=SHB.ret_jump;
		conv=SHB.ret_conv;
		UpdatePos();
		
		
	}
	
	
	
	/// <summary>
	/// Defeat script, run every frame once die is true. It counts act[2] down and acts only when it
	/// hits exactly 2000, 1910 or 1700. It never sets act[2] itself, so the steps happen only if
	/// act[2] is above those marks when death begins.
	/// </summary>
	protected virtual void DeadHumanBoss() {//ボス死亡時の動き
			
		
		
		act[2]--;
		// If Kureha was holding a key, the global key count drops by one, once, at the moment of
		// defeat.
		if(act[2]==2000f && havekey==true) {
			Game_EnemyBorn.havekeycnt--;
		}
		
		//ボス倒れた瞬間
		if(act[2]==2000f) {
			cvx=0f;
			cvy=0f;
			anchr=(int)Enum.KurehaChrCytNum.ConfusionOrLostOrShortSliedReady;
			
			enSR.sprite=Chr[anchr%100];
			enSR.flipX=((anchr/100)%2)==1;
			enSR.flipY=((anchr/200)%2)==1;
			
			enSR.flipX=(enSR.flipX)^(hoko==-1);
			
			
			soundM.sePlay(Enum.SE.Pl_Lost,0.075f*Title_ButtonCtrl.sevol);
			// Stops BGM channel 0 and clears the stage's stored BGM id.
			soundM.bgmStop(0);
			Game_StageInit.obgm=Enum.BGM.None;
			
			int i;
			// Five explosions in a plus-and-diagonal pattern, parented to the field root, plus 12
			// sparkles at random offsets within ±16. Sparkle first settings are -48..48 /8, so
			// -6..6 in eighths. Second settings are 10..33.
			if(killed==-1) {
				enpEB.EnemyBorn(-1,null,-1,Enum.EnemyNums.Ef_Clash,((Component)flpFB.GetRoot()).gameObject,         x+obhitx,y+obhity,new GameObject[]{null,null},new float[]{                   0f,                        0f,2f,-1f/*花火*/,                  0f},false);//爆発
				enpEB.EnemyBorn(-1,null,-1,Enum.EnemyNums.Ef_Clash,((Component)flpFB.GetRoot()).gameObject,         x+obhitx-16f,y+obhity+16f,new GameObject[]{null,null},new float[]{                   0f,                        0f,2f,-1f/*花火*/,                 0f},false);//爆発
				enpEB.EnemyBorn(-1,null,-1,Enum.EnemyNums.Ef_Clash,((Component)flpFB.GetRoot()).gameObject,         x+obhitx+16f,y+obhity+16f,new GameObject[]{null,null},new float[]{                   0f,                        0f,2f,-1f/*花火*/,                 0f},false);//爆発
				enpEB.EnemyBorn(-1,null,-1,Enum.EnemyNums.Ef_Clash,((Component)flpFB.GetRoot()).gameObject,         x+obhitx-16f,y+obhity-16f,new GameObject[]{null,null},new float[]{                   0f,                        0f,2f,-1f/*花火*/,                 0f},false);//爆発
				enpEB.EnemyBorn(-1,null,-1,Enum.EnemyNums.Ef_Clash,((Component)flpFB.GetRoot()).gameObject,         x+obhitx+16f,y+obhity-16f,new GameObject[]{null,null},new float[]{                   0f,                        0f,2f,-1f/*花火*/,                 0f},false);//爆発
				for(i=0;i<12;i++) {
						enpEB.EnemyBorn(-1,null,-1,Enum.EnemyNums.Ef_ShineF,layer,         x+UnityEngine.Random.Range(-16f,16f),y+UnityEngine.Random.Range(-16f,16f),new GameObject[]{null,null},new float[]{                   UnityEngine.Random.Range(-48,49)/8f, UnityEngine.Random.Range(10,34),2f/*ラメ*/,0f,               128f,0f},false);//爆発
				}
			}
			else {
				// Same burst, except the third setting comes from act[1]%2 instead of 2.
				enpEB.EnemyBorn(-1,null,-1,Enum.EnemyNums.Ef_Clash,((Component)flpFB.GetRoot()).gameObject,         x+obhitx,y+obhity,new GameObject[]{null,null},new float[]{                   0f,                        0f,0f+(act[1]%2),-1f/*花火*/,                  0f},false);//爆発
				enpEB.EnemyBorn(-1,null,-1,Enum.EnemyNums.Ef_Clash,((Component)flpFB.GetRoot()).gameObject,         x+obhitx-16f,y+obhity+16f,new GameObject[]{null,null},new float[]{                   0f,                        0f,0f+(act[1]%2),-1f/*花火*/,                 0f},false);//爆発
				enpEB.EnemyBorn(-1,null,-1,Enum.EnemyNums.Ef_Clash,((Component)flpFB.GetRoot()).gameObject,         x+obhitx+16f,y+obhity+16f,new GameObject[]{null,null},new float[]{                   0f,                        0f,0f+(act[1]%2),-1f/*花火*/,                 0f},false);//爆発
				enpEB.EnemyBorn(-1,null,-1,Enum.EnemyNums.Ef_Clash,((Component)flpFB.GetRoot()).gameObject,         x+obhitx-16f,y+obhity-16f,new GameObject[]{null,null},new float[]{                   0f,                        0f,0f+(act[1]%2),-1f/*花火*/,                 0f},false);//爆発
				enpEB.EnemyBorn(-1,null,-1,Enum.EnemyNums.Ef_Clash,((Component)flpFB.GetRoot()).gameObject,         x+obhitx+16f,y+obhity-16f,new GameObject[]{null,null},new float[]{                   0f,                        0f,0f+(act[1]%2),-1f/*花火*/,                 0f},false);//爆発
				for(i=0;i<12;i++) {
						enpEB.EnemyBorn(-1,null,-1,Enum.EnemyNums.Ef_ShineF,layer,         x+UnityEngine.Random.Range(-16f,16f),y+UnityEngine.Random.Range(-16f,16f),new GameObject[]{null,null},new float[]{                   UnityEngine.Random.Range(-48,49)/8f, UnityEngine.Random.Range(10,34),0f+(act[1]%2)/*ラメ*/,0f,               128f,0f},false);//爆発
				}
			}
		}
		
		//倒れるアニメ終了後
		else if(act[2]==1910f) {
			// 90 frames after the fall, which is 2000 to 1910, the sprite switches to the lying
			// pose.
			anchr=(int)Enum.KurehaChrCytNum.Lost;
		
			enSR.sprite=Chr[anchr%100];
			enSR.flipX=((anchr/100)%2)==1;
			enSR.flipY=((anchr/200)%2)==1;
			
			enSR.flipX=(enSR.flipX)^(hoko==-1);
		}
		
		//ゲームクリア瞬間
		else if(act[2]==1700f) {
			// 300 frames after the fall, this stops BGM channel 1 and sets the global clear flag
			// and counter.
			soundM.bgmStop(1);
			Game_WarpJudge.gameflag=Enum.GameFlags.Clear;
			Game_WarpJudge.clearcnt=1;
		}
		
		
		// Gravity and collision still run during the defeat, so the body can fall and land. It has
		// no hover branch like the one in Unique.
		AddGravity(pffl,pffd);
		HitConv();
		OffsetLift();
		vx+=cvx;
		vy+=cvy;
		SHB.SpHitBG(num,x,y, vx,vy, cvx,cvy, layer, hoko,jump,conv, bghitx,bghity, obhitx,obhity,obhitw,obhith, borningflag);
		x=SHB.ret_x;
		y=SHB.ret_y;
		vx=SHB.ret_vx;
		vy=SHB.ret_vy;
		cvx=SHB.ret_cvx;
		cvy=SHB.ret_cvy;
		layer=SHB.ret_layer;
		hoko=SHB.ret_hoko;
		jump=SHB.ret_jump;
		conv=SHB.ret_conv;
	
	}
	
	
	
	
}





//------０─────────１─────────２─────────３─────────４─────────５─────────６─────────７─────────８─────────９
