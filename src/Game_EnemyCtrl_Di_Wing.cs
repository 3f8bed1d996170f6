/*
 * Drives a boss as a per-frame state machine whose current state is kept as a float in act[1],
 * with act[2] as that state's frame countdown. EBUnique runs once: it sets physics, hit box, life
 * and the first sprite, then settles the body onto the field through SHB. Unique runs every frame
 * and does four things. It uses time to script field changes and a help talk at the start. It
 * rolls the next move from random numbers and the players' heights, and spawns projectile enemies
 * through enpEB. It moves the body through SHB and then picks a sprite frame from the state. The
 * Extra lap raises life, speeds and spawn rates.
 */
using UnityEngine;
public class Game_EnemyCtrl_Di_Wing : Game_EnemyCtrl
{
	protected override void EBUnique (
	ref int _id,
	ref Game_FieldCtrl _eb_field,
	ref int _eb_id,

	ref Enum.EnemyNums _num,
	ref GameObject _layer,
	ref float _x,
	ref float _y,
	ref GameObject[] _parent,
	ref float[] _settei,
	ref bool _havekey,

	ref Sprite[] _Chr
	) {
		//物理演算
		pffl = 20f;
		pffd = 0.25f;
		pfsh = new float[2]{36f,54f};

		//当たり判定とのやりとり
		enhittype = Enum.EnemyHits.Enemy;
		athittype = Enum.AttackHits.Damage;
		atpower = 120;
		jumpweight = Enum.EnemyJumpWeights.Light;
		bodycolor = Enum.EnemyBodyColors.Yellow;
		bodycolorcnt = 2;
		bodyblackcnt = 1;
		bodywhitecnt = 1;
		hitbevel = true;
		cliff = Enum.EnemyCliffs.Turn;
		edge = Enum.EnemyEdges.Field;
		UpdateHit(-8f,0f,7f,-16f,0f,15f,0f,0f,16f,32f);//上下左右の当たり判定座標を更新

		//アクション
		x += 0f;
		y += 8f;//座標をずらして足場に埋まらないようにしている
		// act[1] holds the current EnemyDiWingActs value as a float and act[2] its countdown;
		// Unique sets both on time 0.
		act = new float[10];
		jump = Enum.MyJumps.Stand;
		life = 450;
		// The Extra lap gives one and a half times the life: 450*3/2 = 675, multiplying first so
		// the integer division loses nothing.
		if(Game_WarpJudge.lap==Enum.Laps.Extra){
			life *= 3;
			life /= 2;
		}
		// hoko is +1 when the target is to the right and -1 to the left; Mathf.Sign returns 1 for
		// zero, so an equal x faces right.
		hoko = (int)Mathf.Sign(myMC[target].GetPosX()-x);
		sidewall = 0;

		//画像

		Chr = _Chr;
		antime = new int[2]{-1,-1};
		anchr = 1;

		//画像を画面にスポーン
		if(anchr == -1){
			//非表示にする
			enSR.sprite = noneChr;
			enSR.flipX = false;
			enSR.flipY = false;
		}else{
			// anchr keeps the sprite index in its low two digits, and its hundreds carry flip
			// flags; for example 305 shows Chr[5] with both flipX and flipY set.
			enSR.sprite = Chr[anchr%100];
			enSR.flipX = anchr/100%2 == 1;
			enSR.flipY = anchr/200%2 == 1;

			//反転
			enSR.flipX = enSR.flipX ^ hoko==-1;
		}
		UpdateSpritePos(0f,0f);
		enSR.color = new Color(1f,1f,1f,1f);

		//敵をフィールドにスポーン
		SHB.SpHitBG(num,x,y,0f,-pffd,0f,0f,layer,hoko,jump,0,bghitx,bghity,obhitx,obhity,obhitw,obhith,borningflag);
		// SpHitBG resolves the spawn with only a downward -pffd step, and its ret_ fields must be
		// copied back before UpdatePos.
		x = SHB.ret_x;
		y = SHB.ret_y;
		layer = SHB.ret_layer;
		hoko = SHB.ret_hoko;
		jump = SHB.ret_jump;
		conv = SHB.ret_conv;
		UpdatePos();
	}

	protected override void Unique(){
		// On the first frame, SetFieldHit is called with the same arguments on field indices 3, 4
		// and 5.
		if(time == 0){
			int i;
			for(i=0;i<3;i++){
				flpFB.GetRoot().SetFieldHit(1,i+3,15);
			}
		}
		// This runs before the die check, so the shutter sequence at frames 4, 8 and 12 plays once
		// even if the boss is already dead.
		if(time == 4){
			soundM.sePlay(Enum.SE.Bg_Shutter,0.075f*Title_ButtonCtrl.sevol);
			flpFB.GetRoot().SetField(1,5,2,false);
			flpFB.GetRoot().SetField(1,3,3,false);
		}else if(time == 8){
			soundM.sePlay(Enum.SE.Bg_Shutter,0.075f*Title_ButtonCtrl.sevol);
			flpFB.GetRoot().SetField(1,5,1,false);
			flpFB.GetRoot().SetField(1,3,1,false);
		}else if(time == 12){
			soundM.sePlay(Enum.SE.Bg_Shutter,0.075f*Title_ButtonCtrl.sevol);
			flpFB.GetRoot().SetField(1,4,1,false);
		}

		//初期化
		if(time == 0){
			//ヘルプトーク開始
			bool END = Game_HelpTalk.endtalkflag[(int)Enum.HelpTalks.Eb_DiWingLap1];
			// The help talk starts only on a Normal lap, outside stage select, and if that talk
			// has not been finished before; scx is a point 200 left of the boss, made
			// screen-relative by subtracting the scroll.
			if(Game_WarpJudge.lap==Enum.Laps.Normal && !Game_WarpJudge.stageselflag && !END){
				int scx = Mathf.RoundToInt(x-200f - Game_FieldScrl.scrollx);
				bgHT.StartTalk((int)Enum.HelpTalks.Eb_DiWingLap1,scx);
			}

			cvx = 0f;
			cvy = 0f;
			// The boss waits 32 frames before its first takeoff.
			act[1] = (float)Enum.EnemyDiWingActs.WaitToFly;
			act[2] = 32f;
		}

		// vx and vy are zeroed each frame and rebuilt from cvx and cvy before SpHitBG; only the
		// carried velocities persist.
		vx = 0f;
		vy = 0f;

		if(!die){
			switch((Enum.EnemyDiWingActs)(int)act[1]){

			case Enum.EnemyDiWingActs.WaitToFly:
				act[2] -= 1f;
				if(act[2] <= 0f){
					// When the wait ends, the target is re-picked with ANear and the boss turns to
					// face it.
					UpdateTarget(Enum.EnemyTargetUpdates.ANear);
					hoko = (int)Mathf.Sign(myMC[target].GetPosX()-x);
					act[1] = (float)Enum.EnemyDiWingActs.FlyStart;
					act[2] = 8f;
				}
				break;

			case Enum.EnemyDiWingActs.FlyStart:
				// FlyStart has two phases. On the ground it counts 8 frames and leaps with cvy =
				// 20*pffd = 5. Once airborne, it waits until cvy is at or below -4*pffd = -1 and
				// then switches to Fly.
				if(jump == Enum.MyJumps.Stand){
					//地上にいたらすぐ飛び立つ
					act[2] -= 1f;
					cvx = 0f;
					hoko = (int)Mathf.Sign(myMC[target].GetPosX()-x);
					if(act[2] <= 0f){
						//SE
						soundM.sePlay(Enum.SE.En_Jump,0.075f*Title_ButtonCtrl.sevol);
						if(Game_WarpJudge.lap==Enum.Laps.Normal){
							// The integer Random.Range excludes its upper bound, so Normal gives 2
							// to 16 eighths (0.25 to 2.0) and Extra gives 3 to 24 eighths (0.375
							// to 3.0), signed by hoko.
							cvx = (float)hoko*Random.Range(2,17)*0.125f;
						}else{
							cvx = (float)hoko*Random.Range(3,25)*0.125f;
						}
						cvy = 20f*pffd;
						jump = Enum.MyJumps.Jump;

					}
				}else if(cvy <= -4f*pffd){
					//空中にいる場合 そのまま飛行する
					act[1] = (float)Enum.EnemyDiWingActs.Fly;
					act[2] = 48f;
					// Fly doubles cvx for 48 frames and clears hitbevel, which selects the
					// movement branch with half gravity and no HitConv or OffsetLift; FlyEnd
					// halves cvx and sets hitbevel back.
					cvx *= 2f;
					hitbevel = false;

				}
				break;
			case Enum.EnemyDiWingActs.Fly:
				act[2] -= 1f;

				//SE
				if(act[2]%4f==0f){
					soundM.sePlay(Enum.SE.En_Spin,0.075f*Title_ButtonCtrl.sevol);
				}

				//エクストラは頻度上がる
				if(act[2]%8f==4f || Game_WarpJudge.lap==Enum.Laps.Extra && act[2]%8f==0f){
					enpEB.EnemyBorn(-1,null,-1,Enum.EnemyNums.Ee_WingVer,
					layer,x+obhitx + Random.Range(-12,13),y+obhity+5f,
					new GameObject[2]{null,null},
					new float[3]{Random.Range(-8,9)*0.125f,16f,80f},false
					);
				}
				if(act[2] <= 0f){
					act[1] = (float)Enum.EnemyDiWingActs.FlyEnd;
					act[2] = 8f;
					cvx /= 2f;
					hitbevel = true;
				}
				break;
			case Enum.EnemyDiWingActs.FlyEnd:
				// FlyEnd waits for landing, then counts 8 frames facing the target before rolling
				// the next move.
				if(jump == Enum.MyJumps.Stand){
					act[2] -= 1f;
					cvx = 0f;
					hoko = (int)Mathf.Sign(myMC[target].GetPosX()-x);
					if(act[2] <= 0f){
						//プレイヤーが目線に比較的近ければ乱射する
						int L;
						// If the target or the other player ((target+1)%2) is within 40 in height,
						// L is drawn from 0..9: 4/10 shoot, 4/10 fly, 2/10 walk. Otherwise L is
						// drawn from 3..9: 1/7 shoot, 4/7 fly, 2/7 walk.
						if(Mathf.Abs(myMC[target].GetPosY()-y)<40f
						|| Mathf.Abs(myMC[(target+1)%2].GetPosY()-y)<40f){
							L = Random.Range(0,10);
						}else{
							L = Random.Range(3,10);
						}
						if(L < 4){
							UpdateTarget(Enum.EnemyTargetUpdates.XNear);
							hoko = (int)Mathf.Sign(myMC[target].GetPosX()-x);
							act[1] = (float)Enum.EnemyDiWingActs.WaitToShot;
							act[2] = 16f;
						}else if(L < 8){
							UpdateTarget(Enum.EnemyTargetUpdates.ANear);
							hoko = (int)Mathf.Sign(myMC[target].GetPosX()-x);
							act[1] = (float)Enum.EnemyDiWingActs.FlyStart;
							act[2] = 8f;

						}else{
							//平行移動
							UpdateTarget(Enum.EnemyTargetUpdates.XNear);
							hoko = (int)Mathf.Sign(myMC[target].GetPosX()-x);
							act[1] = (float)Enum.EnemyDiWingActs.Walk;
							
							//地形の高さでタイマーを設定する
							if(y<80f){
								// Below y 80 the walk lasts a random 16 to 64 frames; otherwise it
								// is fixed at 16.
								act[2] = Random.Range(16,65);
							}else{
								act[2] = 16f;
							}

							//SE
							soundM.sePlay(Enum.SE.En_Dash,0.075f*Title_ButtonCtrl.sevol);

							if(Game_WarpJudge.lap==Enum.Laps.Normal){
								// The walk speed stays constant until the Walk timer ends, at
								// which point it is zeroed.
								cvx = hoko*3.5f;
							}else{
								cvx = hoko*4.75f;
							}
						}
					}
				}
				break;

			case Enum.EnemyDiWingActs.WaitToShot:
				act[2] -= 1f;
				hoko = (int)Mathf.Sign(myMC[target].GetPosX()-x);
				// On Extra the wind-up ends at 12 left instead of 0, so it lasts 4 frames rather
				// than 16.
				if(act[2] <= 0f || Game_WarpJudge.lap==Enum.Laps.Extra && act[2] <= 12f){
					UpdateTarget(Enum.EnemyTargetUpdates.XNear);
					hoko = (int)Mathf.Sign(myMC[target].GetPosX()-x);

					//SE
					soundM.sePlay(Enum.SE.En_Jab,0.075f*Title_ButtonCtrl.sevol);
					act[1] = (float)Enum.EnemyDiWingActs.Shot;
					if(Game_WarpJudge.lap==Enum.Laps.Normal){
						act[2] = 64f;
					}else{
						// Normal fires for 64 frames, which is one 24-frame volley cycle plus a
						// 40-frame tail. Extra fires for 2, 3 or 4 cycles: 88, 112 or 136 frames.
						act[2] = (float)Random.Range(2,5)*24f+40f;
					}
				}
				break;
			case Enum.EnemyDiWingActs.Shot:
				act[2] -= 1f;

				// Only frames with more than 40 left fire. Counting from 40, the jab sound plays
				// when the remainder mod 12 is 0 and a volley spawns when it is 8. On Normal that
				// means volleys at 60 and 48, one of each pattern.
				if(act[2] > 40f){

					//SE
					if((act[2]-40f)%12f == 0f){
						soundM.sePlay(Enum.SE.En_Jab,0.075f*Title_ButtonCtrl.sevol);
					}

					if((act[2]-40f)%12f == 8f){
						float vol;
						int i;

						if(Game_WarpJudge.lap==Enum.Laps.Normal){
							vol = 4.5f;
						}else{
							vol = 5.5f;
						}

						// The first pattern places three shots at y offsets -12, 4, 20; the other
						// places them at 28, 12, -4. Both use x offsets of 16, 8 and 0 times hoko,
						// and the first setting is 0 facing right and 24 facing left.
						if((act[2]-40f)%24f == 8f){
							for(i=0;i<3;i++){
								enpEB.EnemyBorn(-1,null,-1,Enum.EnemyNums.Ee_WingHor,
								layer,x+obhitx + (float)hoko*(16f-i*8f),y+obhity-12f+i*16f,
								new GameObject[2]{null,null},
								new float[3]{(float)hoko*-12f+12f,vol,80f},false
								);
							}
						}else{
							for(i=0;i<3;i++){
								enpEB.EnemyBorn(-1,null,-1,Enum.EnemyNums.Ee_WingHor,
								layer,x+obhitx + (float)hoko*(16f-i*8f),y+obhity+28f+i*-16f,
								new GameObject[2]{null,null},
								new float[3]{(float)hoko*-12f+12f,vol,80f},false
								);
							}
						}
					}

					// On Extra, when the remainder mod 12 is 4, the timer skips 4 extra frames,
					// shrinking each 12-frame step to 8. This lands on a remainder of 0, which the
					// sound check above has already passed, so the sound is checked again here.
					if(Game_WarpJudge.lap==Enum.Laps.Extra && (act[2]-40f)%12f == 4f){
						act[2] -= 4f;

						//再度SE
						if(act[2] > 40f && (act[2]-40f)%12f == 0f){
							soundM.sePlay(Enum.SE.En_Jab,0.075f*Title_ButtonCtrl.sevol);
						}
					}
				}

				// On Extra the 40-frame tail ends at 8 left. L from 0..5 then gives 4/6 fly and
				// 2/6 walk.
				if(act[2] <= 0f || Game_WarpJudge.lap==Enum.Laps.Extra && act[2] <= 8f){
					//射撃が終わったら次の行動が決まる
					int L = Random.Range(0,6);
					if(L < 4){
						UpdateTarget(Enum.EnemyTargetUpdates.ANear);
						hoko = (int)Mathf.Sign(myMC[target].GetPosX()-x);
						act[1] = (float)Enum.EnemyDiWingActs.FlyStart;
						act[2] = 8f;

					}else{
						//平行移動
						UpdateTarget(Enum.EnemyTargetUpdates.XNear);
						hoko = (int)Mathf.Sign(myMC[target].GetPosX()-x);
						act[1] = (float)Enum.EnemyDiWingActs.Walk;
						
						//地形の高さでタイマーを設定する
						if(y<80f){
							act[2] = Random.Range(16,65);
						}else{
							act[2] = 16f;
						}

						//SE
						soundM.sePlay(Enum.SE.En_Dash,0.075f*Title_ButtonCtrl.sevol);

						if(Game_WarpJudge.lap==Enum.Laps.Normal){
							cvx = hoko*3.5f;
						}else{
							cvx = hoko*4.75f;
						}
					}

				}
				break;

			case Enum.EnemyDiWingActs.Walk:
				act[2] -= 1f;
				if(act[2] <= 0f){
					int L;
					// When a player is within 40 in height, L from 0..5 gives 4/6 shoot and 2/6
					// fly. Otherwise L from 3..7 gives 1/5 shoot and 4/5 fly.
					if(Mathf.Abs(myMC[target].GetPosY()-y)<40f
					|| Mathf.Abs(myMC[(target+1)%2].GetPosY()-y)<40f){
						L = Random.Range(0,6);
					}else{
						L = Random.Range(3,8);
					}
					if(L < 4){
						UpdateTarget(Enum.EnemyTargetUpdates.XNear);
						hoko = (int)Mathf.Sign(myMC[target].GetPosX()-x);
						act[1] = (float)Enum.EnemyDiWingActs.WaitToShot;
						act[2] = 16f;

					}else{
						UpdateTarget(Enum.EnemyTargetUpdates.ANear);
						hoko = (int)Mathf.Sign(myMC[target].GetPosX()-x);
						act[1] = (float)Enum.EnemyDiWingActs.FlyStart;
						act[2] = 8f;
					}
					// cvx is cleared after either choice so the walk speed does not carry into the
					// next state.
					cvx = 0f;
				}
				break;
			}

			//CalculateMovePos
			if(hitbevel){

				// The grounded branch applies full gravity, then HitConv and OffsetLift, before
				// adding the carried velocity; all SpHitBG results then replace the movement
				// state.
				AddGravity(pffl,pffd);

				HitConv();
				OffsetLift();

				vx += cvx;
				vy += cvy;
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

			}else{

				// While flying, gravity is -pffd/2, and HitConv and OffsetLift are skipped.
				AddGravity(pffl,-pffd/2);

				vx += cvx;
				vy += cvy;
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

			
			//CalculateSprite
			switch((Enum.EnemyDiWingActs)(int)act[1]){
			case Enum.EnemyDiWingActs.WaitToFly:
				antime[0] = -1;
				antime[1] = -1;
				anchr = 1;
				break;

			case Enum.EnemyDiWingActs.FlyStart:
			case Enum.EnemyDiWingActs.FlyEnd:
				antime[0] = -1;
				antime[1] = -1;
				if(jump==Enum.MyJumps.Stand){
					anchr = 3;
				}else{
					anchr = 4;
				}
				break;
			case Enum.EnemyDiWingActs.Fly:
				antime[0] = -1;
				// Fly loops a 16-step counter and shows frames 9 to 12 for 4 steps each.
				antime[1] = (antime[1]+1)%16;
				anchr = antime[1]/4 + 9;
				break;

			case Enum.EnemyDiWingActs.WaitToShot:
				antime[0] = -1;
				antime[1] = -1;
				anchr = 5;
				break;
			case Enum.EnemyDiWingActs.Shot:

				antime[0] = -1;
				antime[1] = -1;
				if(act[2] > 40f){
					//射撃時間
					if((act[2]-40f-1f)%24f >= 20f){
						anchr = 5;
					}else if((act[2]-40f-1f)%24f >= 16f){
						anchr = 6;
					}else if((act[2]-40f-1f)%24f >= 12f){
						anchr = 7;
					}else if((act[2]-40f-1f)%24f >= 8f){
						anchr = 7;
					}else if((act[2]-40f-1f)%24f >= 4f){
						anchr = 8;
					}else{
						anchr = 5;
					}

				}else if(act[2] > 36f){
					// With 37 to 40 frames left, frame 5 is held; the rest of the tail shows frame
					// 1.
					anchr = 5;
				}else{
					anchr = 1;
				}
				break;
			case Enum.EnemyDiWingActs.Walk:
				if(cvx == 0f){
					antime[0] = -1;
					antime[1] = -1;
					anchr = 1;
				}else{
					// Walking steps 0-3 show frame 2, steps 8-11 show frame 3, and all other steps
					// show frame 1.
					antime[0] = (antime[0]+1)%16;
					antime[1] = -1;
					switch(antime[0]/4){
					case 0:
						anchr=2;
						break;
					case 2:
						anchr=3;
						break;
					default:
						anchr=1;
						break;
					}
				}
				break;
			default:
				break;
			}

			//画像を画面にスポーン
			if(anchr == -1){
				//非表示にする
				enSR.sprite = noneChr;
				enSR.flipX = false;
				enSR.flipY = false;
			}else{
				enSR.sprite = Chr[anchr%100];
				enSR.flipX = anchr/100%2 == 1;
				enSR.flipY = anchr/200%2 == 1;

				//反転
				enSR.flipX = enSR.flipX ^ hoko==-1;
			}
			UpdateSpritePos(0f,0f);
		}else{
			// Once die is set, DeadHumanBoss runs in place of the AI, movement and sprite updates.
			DeadHumanBoss();
		}

	}


}
