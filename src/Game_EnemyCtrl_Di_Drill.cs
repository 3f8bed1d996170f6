/*
 * Runs one boss enemy as a state machine. Unique picks an action from act[1], with act[2] as its
 * countdown. It then moves the body through SpHitBG and chooses a sprite for the current action.
 * Jumps, a dash and two kinds of drill shots follow one another at random, and their timings and
 * speeds change when the lap is not Normal. EBUnique sets stats, the hit box, life and the first
 * sprite, and places the body with one collision pass. Once die is set, only DeadHumanBoss runs.
 */
using UnityEngine;

public class Game_EnemyCtrl_Di_Drill : Game_EnemyCtrl{
	protected override void Unique(){
		// On the first tick, the talk starts only on a Normal lap, outside stage select, and while
		// talk 35 is not marked finished. xx places the talk 200 left of the enemy in screen space
		// by subtracting scrollx.
		if(time==0){
			bool tf=Game_HelpTalk.endtalkflag[35];
			if( Game_WarpJudge.lap==Enum.Laps.Normal && !Game_WarpJudge.stageselflag && !tf ){
				int xx=Mathf.RoundToInt(x-200-Game_FieldScrl.scrollx);
				bgHT.StartTalk(35,xx);
			}
			cvx=0;
			cvy=0;
			// StartWait counts act[2] down from 32, so the first move comes 32 ticks in.
			act[1]=(float)Enum.EnemyDiDrillActs.StartWait;
			act[2]=32;
		}
		// vx and vy are rebuilt every tick from the calls below plus cvx and cvy; only cvx and cvy
		// carry over between ticks.
		vx=0;
		vy=0;
		if(!die){
			switch((Enum.EnemyDiDrillActs)act[1]){
			case Enum.EnemyDiDrillActs.StartWait:
				act[2]--;
				if(act[2]<=0){
					UpdateTarget(Enum.EnemyTargetUpdates.XNear);
					hoko=(int)Mathf.Sign(myMC[target].GetPosX()-x);
					act[1]=(float)Enum.EnemyDiDrillActs.HighJump;
					if( Game_WarpJudge.lap==Enum.Laps.Normal ){
						// act[2] is always odd here. HighJump jumps on each odd value it reaches,
						// so 7 gives 3 jumps, and the other-lap values 5, 7 or 9 give 2, 3 or 4.
						act[2]=7;
					}else{
						act[2]=Random.Range(2,5)*2+1;
					}
				}
				break;
			case Enum.EnemyDiDrillActs.HighJump:
				// act[2] moves only while standing, so time in the air pauses the count. Trace
				// from 7: 6 waits, 5 jumps, 4 waits, 3 jumps, 2 waits, 1 jumps, and 0 picks the
				// next action.
				if(jump==Enum.MyJumps.Stand){
					act[2]--;
					cvx=0;
					hoko=(int)Mathf.Sign(myMC[target].GetPosX()-x);
					if(act[2]%2==1){
						soundM.sePlay(Enum.SE.En_Jump, 0.075f*Title_ButtonCtrl.sevol);
						if( Game_WarpJudge.lap==Enum.Laps.Normal ){
							// The horizontal push scales with distance and is clamped to ±8. A
							// target 230 to the right gives 230/46 = 5, while one 500 away gives
							// 10.9, clipped to 8. Other laps pick one of three arcs, from /54 with
							// 27 to /38 with 19.
							cvx=Mathf.Min(Mathf.Max(-8,(myMC[target].GetPosX()-x)/46),8);
							cvy=23*pffd;
						}else{
							int mode = Random.Range(0, 3);
							if(mode<1){
								cvx=Mathf.Min(Mathf.Max(-8,(myMC[target].GetPosX()-x)/54),8);
								cvy=27*pffd;
							}
							else if(mode<2){
								cvx=Mathf.Min(Mathf.Max(-8,(myMC[target].GetPosX()-x)/46),8);
								cvy=23*pffd;
							}
							else{
								cvx=Mathf.Min(Mathf.Max(-8,(myMC[target].GetPosX()-x)/38),8);
								cvy=19*pffd;
							}
						}
						jump=Enum.MyJumps.Jump;
					}
					if(act[2]<=0){
						// The next action is LowJump with odds 1/3. Otherwise it is Dash 2/4,
						// StrongShot 1/4 or RapidShot 1/4, which makes 1/3, 1/3, 1/6 and 1/6
						// overall.
						if(Random.Range(0,3)==0){
							UpdateTarget(Enum.EnemyTargetUpdates.XNear);
							hoko=(int)Mathf.Sign(myMC[target].GetPosX()-x);
							act[1]=(float)Enum.EnemyDiDrillActs.LowJump;
							act[2]=3;
						}else{
							int mode = Random.Range(0, 4);
							if(mode<2){
								UpdateTarget(Enum.EnemyTargetUpdates.XNear);
								hoko=(int)Mathf.Sign(myMC[target].GetPosX()-x);
								soundM.sePlay(Enum.SE.En_Dash, 0.075f*Title_ButtonCtrl.sevol);
								act[1]=(float)Enum.EnemyDiDrillActs.Dash;
								// Dash keeps cvx fixed and ends only when SpHitBG hands back a cvx
								// of 0.
								act[2]=0;
								if( Game_WarpJudge.lap==Enum.Laps.Normal ){
									cvx=hoko*6.5f;
								}else{
									cvx=hoko*7.75f;
								}
							}
							else if(mode<3){
								UpdateTarget(Enum.EnemyTargetUpdates.XNear);
								hoko=(int)Mathf.Sign(myMC[target].GetPosX()-x);
								act[1]=(float)Enum.EnemyDiDrillActs.StrongShot;
								act[2]=40;
							}
							else{
								UpdateTarget(Enum.EnemyTargetUpdates.XNear);
								hoko=(int)Mathf.Sign(myMC[target].GetPosX()-x);
								soundM.sePlay(Enum.SE.En_Cannon, 0.075f*Title_ButtonCtrl.sevol);
								act[1]=(float)Enum.EnemyDiDrillActs.RapidShot;
								if( Game_WarpJudge.lap==Enum.Laps.Normal ){
									act[2]=68;
								}else{
									act[2]=104;
								}
							}
						}
					}
				}
				break;
			case Enum.EnemyDiDrillActs.LowJump:
				if(jump==Enum.MyJumps.Stand){
					act[2]--;
					cvx=0;
					hoko=(int)Mathf.Sign(myMC[target].GetPosX()-x);
					// Starting from 3, this gives one hop: 2 waits, 1 hops with a small 1.25 push
					// toward the target, and 0 picks Dash, StrongShot or RapidShot at 2:1:1, never
					// another jump.
					if(act[2]%2==1){
						soundM.sePlay(Enum.SE.En_Jump, 0.075f*Title_ButtonCtrl.sevol);
						cvx=hoko*1.25f;
						cvy=8*pffd;
						jump=Enum.MyJumps.Jump;
					}
					if(act[2]<=0){
						int mode = Random.Range(0, 4);
						if(mode<2){
							UpdateTarget(Enum.EnemyTargetUpdates.XNear);
							hoko=(int)Mathf.Sign(myMC[target].GetPosX()-x);
							soundM.sePlay(Enum.SE.En_Dash, 0.075f*Title_ButtonCtrl.sevol);
							act[1]=(float)Enum.EnemyDiDrillActs.Dash;
							act[2]=0;
							if( Game_WarpJudge.lap==Enum.Laps.Normal ){
								cvx=hoko*6.5f;
							}else{
								cvx=hoko*7.75f;
							}
						}
						else if(mode<3){
							UpdateTarget(Enum.EnemyTargetUpdates.XNear);
							hoko=(int)Mathf.Sign(myMC[target].GetPosX()-x);
							act[1]=(float)Enum.EnemyDiDrillActs.StrongShot;
							act[2]=40;
						}
						else{
							UpdateTarget(Enum.EnemyTargetUpdates.XNear);
							hoko=(int)Mathf.Sign(myMC[target].GetPosX()-x);
							soundM.sePlay(Enum.SE.En_Cannon, 0.075f*Title_ButtonCtrl.sevol);
							act[1]=(float)Enum.EnemyDiDrillActs.RapidShot;
							if( Game_WarpJudge.lap==Enum.Laps.Normal ){
								act[2]=68;
							}else{
								act[2]=104;
							}
						}
					}
				}
				break;
			case Enum.EnemyDiDrillActs.Dash:
				// cvx is the value SpHitBG returned last tick; a zero here moves to Crush.
				if(cvx==0){
					soundM.sePlay(Enum.SE.En_Crush, 0.075f*Title_ButtonCtrl.sevol);
					act[1]=(float)Enum.EnemyDiDrillActs.Crush;
					if( Game_WarpJudge.lap==Enum.Laps.Normal ){
						act[2]=28;
					}else{
						act[2]=20;
					}
				}
				break;
			case Enum.EnemyDiDrillActs.Crush:
				act[2]--;
				// In the last 8 ticks of Crush, hoko is re-aimed at the target every tick before
				// the next jump.
				if(act[2]<=8){
					hoko=(int)Mathf.Sign(myMC[target].GetPosX()-x);
				}
				if(act[2]<=0){
					if(Random.Range(0,3)==0){
						UpdateTarget(Enum.EnemyTargetUpdates.XNear);
						hoko=(int)Mathf.Sign(myMC[target].GetPosX()-x);
						act[1]=(float)Enum.EnemyDiDrillActs.LowJump;
						act[2]=3;
					}else{
						UpdateTarget(Enum.EnemyTargetUpdates.XNear);
						hoko=(int)Mathf.Sign(myMC[target].GetPosX()-x);
						act[1]=(float)Enum.EnemyDiDrillActs.HighJump;
						if( Game_WarpJudge.lap==Enum.Laps.Normal ){
							act[2]=7;
						}else{
							act[2]=Random.Range(2,5)*2+1;
						}
					}
				}
				break;
			case Enum.EnemyDiDrillActs.StrongShot:
				act[2]--;
				// Timeline from 40: the sound plays at 36 and three drills appear at 32. The
				// action then waits until 0, or until 8 on the Extra lap, before choosing a jump.
				if(act[2]==36){
					soundM.sePlay(Enum.SE.En_Cannon, 0.075f*Title_ButtonCtrl.sevol);
				}
				if(act[2]==32){
					float bce;
					if( Game_WarpJudge.lap==Enum.Laps.Normal ){
						bce=0.375f*20;
					}else{
						bce=0.375f*24;
					}
					// The first settei value is 0 when hoko is 1 and 24 when hoko is -1. The
					// second is 7.5 on a Normal lap and 9 otherwise.
					enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ee_Drill, layer, x+obhitx+hoko*12, y+obhity+8, new GameObject[2], new float[3]{hoko*(-12)+12,bce,120}, false);
					enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ee_Drill, layer, x+obhitx+hoko*18, y+obhity, new GameObject[2], new float[3]{hoko*(-12)+12,bce,120}, false);
					enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ee_Drill, layer, x+obhitx+hoko*12, y+obhity-8, new GameObject[2], new float[3]{hoko*(-12)+12,bce,120}, false);
				}
				// The Extra lap leaves 8 ticks early. Afterwards there is a 1/3 chance of LowJump
				// and otherwise HighJump, the same rule Crush and RapidShot use.
				if( (Game_WarpJudge.lap!=Enum.Laps.Extra && act[2]<=0) || (Game_WarpJudge.lap==Enum.Laps.Extra && act[2]<=8) ){
					if(Random.Range(0,3)==0){
						UpdateTarget(Enum.EnemyTargetUpdates.XNear);
						hoko=(int)Mathf.Sign(myMC[target].GetPosX()-x);
						act[1]=(float)Enum.EnemyDiDrillActs.LowJump;
						act[2]=3;
					}else{
						UpdateTarget(Enum.EnemyTargetUpdates.XNear);
						hoko=(int)Mathf.Sign(myMC[target].GetPosX()-x);
						act[1]=(float)Enum.EnemyDiDrillActs.HighJump;
						if( Game_WarpJudge.lap==Enum.Laps.Normal ){
							act[2]=7;
						}else{
							act[2]=Random.Range(2,5)*2+1;
						}
					}
				}
				break;
			case Enum.EnemyDiDrillActs.RapidShot:
				act[2]--;
				// Shots happen while act[2] is above 32, one per 12-step cycle: the sound at
				// remainder 0 and a drill at remainder 8. Starting from 68, drills fire at 64, 52
				// and 40 (3 drills); from 104 they fire at 100, 88 and so on down to 40 (6
				// drills).
				if(act[2]>32){
					if((act[2]-32)%12==0){
						soundM.sePlay(Enum.SE.En_Cannon, 0.075f*Title_ButtonCtrl.sevol);
					}
					if((act[2]-32)%12==8){
						float cce;
						if( Game_WarpJudge.lap==Enum.Laps.Normal ){
							cce=6.5f;
						}else{
							cce=7f;
						}
						enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ee_Drill, layer, x+obhitx+hoko*18, y+obhity, new GameObject[2], new float[3]{hoko*(-12)+12,cce,80}, false);
					}
					// On the Extra lap, jumping from remainder 6 to 2 trims each cycle to 8 ticks,
					// so the same 6 drills come faster.
					if(Game_WarpJudge.lap==Enum.Laps.Extra && (act[2]-32)%12==6){
						act[2]-=4;
					}
				}
				if( (Game_WarpJudge.lap!=Enum.Laps.Extra && act[2]<=0) || (Game_WarpJudge.lap==Enum.Laps.Extra && act[2]<=8) ){
					if(Random.Range(0,3)==0){
						UpdateTarget(Enum.EnemyTargetUpdates.XNear);
						hoko=(int)Mathf.Sign(myMC[target].GetPosX()-x);
						act[1]=(float)Enum.EnemyDiDrillActs.LowJump;
						act[2]=3;
					}else{
						UpdateTarget(Enum.EnemyTargetUpdates.XNear);
						hoko=(int)Mathf.Sign(myMC[target].GetPosX()-x);
						act[1]=(float)Enum.EnemyDiDrillActs.HighJump;
						if( Game_WarpJudge.lap==Enum.Laps.Normal ){
							act[2]=7;
						}else{
							act[2]=Random.Range(2,5)*2+1;
						}
					}
				}
				break;
			}
			// The collision call gets vx and vy with cvx and cvy already added. Every ret_ value
			// must be copied back, because a field left uncopied keeps its pre-collision value.
			AddGravity(pffl, pffd);
			HitConv();
			OffsetLift();
			vx+=cvx;
			vy+=cvy;
			SHB.SpHitBG(num, x, y, vx, vy, cvx, cvy, layer, hoko, jump, conv, bghitx, bghity, obhitx, obhity, obhitw, obhith, borningflag);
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
			// This switch reads act[1] after the state may have changed above, so a new action
			// shows its own sprite on the tick it starts.
			switch((Enum.EnemyDiDrillActs)act[1]){
			case Enum.EnemyDiDrillActs.StartWait:
				antime[0]=-5;
				antime[1]=-1;
				anchr=1;
				break;
			case Enum.EnemyDiDrillActs.HighJump:
			case Enum.EnemyDiDrillActs.LowJump:
				antime[0]=-5;
				antime[1]=-1;
				if(jump==Enum.MyJumps.Stand){
					anchr=2;
				}else{
					anchr=3;
				}
				break;
			case Enum.EnemyDiDrillActs.Dash:
				// antime[0] arrives as -5 from a jump, and C# % keeps the sign. It therefore runs
				// -4 to -1 (sprite 8 for 4 ticks) before cycling 0 to 7, which alternates sprites
				// 9 and 10 every 4 ticks.
				antime[0]=(antime[0]+1)%8;
				antime[1]=-1;
				if(antime[0]<0){
					anchr=8;
				}else{
					anchr=9+antime[0]/4;
				}
				break;
			case Enum.EnemyDiDrillActs.Crush:
				antime[1]=-1;
				// Crush keeps the spinning frames while act[2] is above 12, shows sprite 4 down to
				// 5, then sprite 1 for the last 4 ticks.
				if(act[2]>12){
					antime[0]=(antime[0]+1)%8;
					anchr=9+antime[0]/4;
				}
				else if(act[2]>4){
					antime[0]=-5;
					anchr=4;
				}
				else{
					antime[0]=-5;
					anchr=1;
				}
				break;
			case Enum.EnemyDiDrillActs.StrongShot:
				antime[0]=-5;
				antime[1]=-1;
				// Against the 40 countdown, sprite 4 shows until 33, 5 for 32 to 29 (covering the
				// tick the drills appear), 6 for 28 to 21, 7 for 20 to 17, and 4 after that.
				if(act[2]>32){
					anchr=4;
				}else if(act[2]>28){
					anchr=5;
				}else if(act[2]>20){
					anchr=6;
				}else if(act[2]>16){
					anchr=7;
				}else{
					anchr=4;
				}
				break;
			case Enum.EnemyDiDrillActs.RapidShot:
				antime[0]=-5;
				if(act[2]>32){
					// antime[1] stays -1 only until the first cycle passes below remainder 8. So
					// the opening of the first cycle shows sprite 5, and later cycles show 6
					// there.
					if((act[2]-32-1)%12>=8){
						if(antime[1]==-1){
							anchr=5;
						}else{
							anchr=6;
						}
					}else if((act[2]-32-1)%12>=4){
						antime[1]=0;
						anchr=6;
					}else{
						antime[1]=0;
						anchr=7;
					}
				}else{
					antime[1]=0;
					anchr=4;
				}
				break;
			}
			if(anchr==-1){
				enSR.sprite=noneChr;
				enSR.flipX=false;
				enSR.flipY=false;
			}else{
				// anchr%100 picks the sprite, an odd anchr/100 sets flipX, an odd anchr/200 sets
				// flipY, and a hoko of -1 toggles flipX again. For example, anchr 1 with hoko -1
				// draws Chr[1] mirrored.
				enSR.sprite=Chr[anchr%100];
				enSR.flipX=anchr/100%2==1;
				enSR.flipY=anchr/200%2==1;
				enSR.flipX=enSR.flipX^(hoko==-1);
			}
			UpdateSpritePos(0, 0);
		}else{
			// With die set, movement, actions and the sprite choice above are all skipped.
			DeadHumanBoss();
		}
	}
	/// <summary>
	/// Sets the spawn state: physics constants, the hit box, life, the first sprite, and then one
	/// collision pass to settle the position.
	/// </summary>
	protected override void EBUnique(ref int _id, ref Game_FieldCtrl _eb_field, ref int _eb_id, ref Enum.EnemyNums _num, ref GameObject _layer, ref float _x, ref float _y, ref GameObject[] _parent, ref float[] _settei, ref bool _havekey, ref Sprite[] _Chr){
		pffl=20;
		pffd=0.3125f;
		pfsh=new float[2]{36,54};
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
		UpdateHit(-8, 0, 7, -16, 0, 15, 0, 0, 16, 32);
		x+=0;
		y+=8;
		act=new float[10];
		jump=Enum.MyJumps.Stand;
		// The Extra lap multiplies before dividing, giving 350*3/2 = 525.
		life=350;
		
		if(Game_WarpJudge.lap==Enum.Laps.Extra){
			life*=3;
			life/=2;
		}
		// Mathf.Sign returns 1 for 0, so a target at the same x gives a hoko of 1.
		hoko=(int)Mathf.Sign(myMC[target].GetPosX()-x);
		sidewall=0;
		Chr=_Chr;
		antime=new int[2]{-1,-1};
		anchr=1;
		if(anchr==-1){
			enSR.sprite=noneChr;
			enSR.flipX=false;
			enSR.flipY=false;
		}else{
			enSR.sprite=Chr[anchr%100];
			enSR.flipX=anchr/100%2==1;
			enSR.flipY=anchr/200%2==1;
			enSR.flipX=enSR.flipX^(hoko==-1);
		}
		UpdateSpritePos(0, 0);
		enSR.color=new Color(1,1,1,1);

		// One pass with vy of -pffd and no cvx or cvy settles the starting position. Only
		// position, layer, hoko, jump and conv are taken back from it.
		SHB.SpHitBG(num, x, y, 0, -pffd, 0, 0, layer, hoko, jump, 0, bghitx, bghity, obhitx, obhity, obhitw, obhith, borningflag);
		x=SHB.ret_x;
		y=SHB.ret_y;
		layer=SHB.ret_layer;
		hoko=SHB.ret_hoko;
		jump=SHB.ret_jump;
		conv=SHB.ret_conv;
		UpdatePos();
	}
}
