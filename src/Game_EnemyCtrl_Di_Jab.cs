/*
 * Runs one enemy each frame. On its first frame it may open a help talk, and on stage 22 it can
 * run a short entry sequence. After that a state machine in act[1] uses act[2] as a frame
 * countdown and picks walks, dashes, jumps and aimed or straight shots at random. act[0] holds the
 * spawn variant from _settei[0]; on stage 22, values of 4 and up mark the entry sequence and are
 * reduced by 4 once it ends or is skipped. Unique moves the body through AddGravity, HitConv,
 * OffsetLift and SHB.SpHitBG, then turns the chosen anchr into enSR's sprite. EBUnique sets stats,
 * hit box, life and the first sprite at spawn, then settles the body with one SpHitBG pass.
 */
using UnityEngine;

/// <summary>
/// Subclass of Game_EnemyCtrl; the state it works on (act, antime, anchr, cvx, cvy, hoko, jump,
/// time) is not declared in this class.
/// </summary>
public class Game_EnemyCtrl_Di_Jab : Game_EnemyCtrl {
	/// <summary>
	/// vx and vy are cleared on each call, so the body moves only by cvx, cvy and what AddGravity,
	/// HitConv and OffsetLift add. Every branch that ends an action writes a new act[1] and act[2]
	/// together.
	/// </summary>
	protected override void Unique() {
		// st is true once the talk for this stage and variant has been shown; stages other than 0,
		// 11 and 22 keep it true and never start a talk.
		bool st = true;
		if(time == 0) {
			switch(Game_WarpJudge.stage) {
				case 0 : st = Game_HelpTalk.endtalkflag[0]; break;
				// On stage 11, variant 0 checks flag 19 and any other variant checks flag 21.
				case 11 : if(act[0] == 0.0f) { st = Game_HelpTalk.endtalkflag[19]; }else {



					st = Game_HelpTalk.endtalkflag[21];
				} break;
				case 22 : st = Game_HelpTalk.endtalkflag[40]; break;
			}
			if(Game_WarpJudge.lap == Enum.Laps.Normal && !Game_WarpJudge.stageselflag && !st) {
				// Talk position: enemy x minus scrollx, shifted 200 to the left, rounded to a
				// whole pixel.
				int x_pos = Mathf.RoundToInt(x - 200 - Game_FieldScrl.scrollx);
				switch(Game_WarpJudge.stage) {
					case 0 : bgHT.StartTalk(0, x_pos); break;
					case 11 : if(act[0] == 0.0f) { bgHT.StartTalk(19, x_pos); }else {



						bgHT.StartTalk(21, x_pos);
					} break;
					// On stage 22 only variant 4 opens talk 38 here; other stage 22 variants start
					// no talk in this block.
					case 22 : if(act[0] == 4.0f) { bgHT.StartTalk(38, x_pos); } break;
				}
			}
			// While a talk is pending, the enemy waits in Walk with cvx 0 for 41 frames before any
			// action is rolled, or 22 frames for the stage 22 entry sequence.
			if(Game_WarpJudge.lap == Enum.Laps.Normal && !Game_WarpJudge.stageselflag && !st) {
				if(Game_WarpJudge.stage == 22 && act[0] >= 4.0f) {
					cvx = 0.0f;
					cvy = 0.0f;
					act[1] = (float)Enum.EnemyDiJabActs.Walk;
					act[2] = 22.0f;
				}else {
					cvx = 0.0f;
					cvy = 0.0f;
					act[1] = (float)Enum.EnemyDiJabActs.Walk;
					act[2] = 41.0f;
				}
			}else {
				// No talk: an entry variant drops by 4 at once (5 becomes 1), so the stage 22
				// block below is skipped and normal behaviour starts on this same call.
				if(Game_WarpJudge.stage == 22 && act[0] >= 4.0f) {
					act[0] -= 4.0f;
				}
				cvx = 0.0f;
				cvy = 0.0f;
				act[1] = (float)Enum.EnemyDiJabActs.Walk;
				act[2] = 41.0f;
			}
		}
		vx = 0.0f;
		vy = 0.0f;
		// The stage 22 entry sequence replaces the whole action machine. Example with act[0] 5:
		// act[2] starts at 22 and is 21 after the first call, with the sprite hidden. It reaches
		// 20 on the second call, where the bomb sound plays and the clash effects spawn, then
		// counts down to 0.
		if(Game_WarpJudge.stage == 22 && act[0] >= 4.0f) {
			act[2]--;
			if(act[2] == 20.0f) {
				if(act[0] == 5.0f) { soundM.sePlay(Enum.SE.At_Bomb, 0.075f*Title_ButtonCtrl.sevol); }
				// Five Ef_Clash effects around the hit box offset, parented to flpFB's root
				// object: one at the centre and four at the diagonal corners, 16 px away on each
				// axis.
				if(act[0] >= 5.0f) {
					enpEB.EnemyBorn
					(-1, null, -1, Enum.EnemyNums.Ef_Clash, flpFB.GetRoot().gameObject
					, x+obhitx, y+obhity, new GameObject[] { null, null }, new[] { 0.0f, 0.0f, 2.0f, -1.0f, 0.0f }, false
					);
					enpEB.EnemyBorn
					(-1, null, -1, Enum.EnemyNums.Ef_Clash, flpFB.GetRoot().gameObject
					, x+obhitx-16.0f, y+obhity+16.0f, new GameObject[] { null, null }, new[] { 0.0f, 0.0f, 2.0f, -1.0f, 0.0f }, false
					);
					enpEB.EnemyBorn
					(-1, null, -1, Enum.EnemyNums.Ef_Clash, flpFB.GetRoot().gameObject
					, x+obhitx+16.0f, y+obhity+16.0f, new GameObject[] { null, null }, new[] { 0.0f, 0.0f, 2.0f, -1.0f, 0.0f }, false
					);
					enpEB.EnemyBorn
					(-1, null, -1, Enum.EnemyNums.Ef_Clash, flpFB.GetRoot().gameObject
					, x+obhitx-16.0f, y+obhity-16.0f, new GameObject[] { null, null }, new[] { 0.0f, 0.0f, 2.0f, -1.0f, 0.0f }, false
					);
					enpEB.EnemyBorn
					(-1, null, -1, Enum.EnemyNums.Ef_Clash, flpFB.GetRoot().gameObject
					, x+obhitx+16.0f, y+obhity-16.0f, new GameObject[] { null, null }, new[] { 0.0f, 0.0f, 2.0f, -1.0f, 0.0f }, false
					);
				}
			}
			// End of the entry: variant 4 opens talk 40 if it has not been seen, and the variant
			// drops back by 4. The enemy is left in Walk with act[2] 0, time is set to -1, and the
			// call returns before any movement.
			if(act[2] <= 0.0f) {
				bool ch = Game_HelpTalk.endtalkflag[40];
				if(act[0] == 4.0f && Game_WarpJudge.lap == Enum.Laps.Normal && !Game_WarpJudge.stageselflag && !ch) {
					int x_pos = Mathf.RoundToInt(x - 200 - Game_FieldScrl.scrollx);
					bgHT.StartTalk(40, x_pos);
				}
				act[0] -= 4.0f;
				cvx = 0.0f;
				cvy = 0.0f;
				act[1] = (float)Enum.EnemyDiJabActs.Walk;
				act[2] = 0.0f;
				time = -1;
				return;
			}
			// Variant 4 is visible the whole time. Higher variants stay hidden (noneChr) until
			// act[2] reaches 20, the call on which the clash effects appear.
			if(act[0] == 4.0f || act[2] <= 20.0f) {
				anchr = 1;
			}else {anchr = -1; }
			if(anchr == -1) {
				enSR.sprite = noneChr;
				enSR.flipX = false;
				enSR.flipY = false;
			}else {
				// anchr encodes the sprite: anchr mod 100 indexes Chr, an odd anchr/100 sets flipX
				// and an odd anchr/200 sets flipY. == binds tighter than ^, so flipX is then
				// toggled when hoko is -1. For example, anchr 1 facing left shows Chr[1] mirrored.
				enSR.sprite = Chr[anchr % 100];
				enSR.flipX = anchr/100%2 == 1;
				enSR.flipY = anchr/200%2 == 1;
				enSR.flipX = enSR.flipX ^ hoko == -1;
			}
			// Only the sprite position is updated; the entry sequence skips physics entirely.
			UpdateSpritePos(0.0f, 0.0f);
			return;
		}
		if(!die) {
			switch((Enum.EnemyDiJabActs)act[1]) {
				case Enum.EnemyDiJabActs.Walk :
					// Walk counts down only while stopped. A dash sets cvx and freezes act[2]
					// until the enemy is within 96 px of the target in its direction of travel.
					if(cvx == 0.0f) {
						act[2]--;
						// Dash rolls happen only at act[2] 9 and 1, the values below 16 that leave
						// 1 mod 8. Random.Range(0, 3) yields 0 to 2, so two dashes in three use
						// the slower speed and one in three uses the faster one with the dash
						// sound. The Extra lap raises both speeds.
						if(act[2]%8.0f == 1.0f && act[2] < 16.0f) {
							int _dash = Random.Range(0, 3);
							if(_dash <= 1) {
								if(Game_WarpJudge.lap == Enum.Laps.Normal) {
									cvx = hoko*2.25f;
								}else {
									cvx = hoko*3.5f;
								}
							}else {
								soundM.sePlay(Enum.SE.En_Dash, 0.075f*Title_ButtonCtrl.sevol);
								if(Game_WarpJudge.lap == Enum.Laps.Normal) {
									cvx = hoko*3.5f;
								}else {
									cvx = hoko*4.75f;
								}
							}
						}
						if(act[2] <= 0.0f) {
							// Nine equal outcomes: 0-2 give FastShot (3 in 9) and 3-4 give
							// LowJumpToShot (2 in 9). The rest give one each to FrontJump,
							// BackJump, FrontJumpingShot and BackJumpingShot. Each branch first
							// retargets the player nearest in x and faces it; Mathf.Sign returns 1
							// for 0, so hoko never becomes 0.
							int _dice = Random.Range(0, 9);
							if(_dice < 3) {
								UpdateTarget(Enum.EnemyTargetUpdates.XNear);
								hoko = (int)Mathf.Sign(myMC[target].GetPosX()-x);
								soundM.sePlay(Enum.SE.En_Jab, 0.075f*Title_ButtonCtrl.sevol);
								act[1] = (float)Enum.EnemyDiJabActs.FastShot;
								act[2] = 44.0f;
							}else {if(_dice < 5) {
								UpdateTarget(Enum.EnemyTargetUpdates.XNear);
								hoko = (int)Mathf.Sign(myMC[target].GetPosX()-x);
								act[1] = (float)Enum.EnemyDiJabActs.LowJumpToShot;
								act[2] = 9.0f;
							}else {if(_dice < 6) {
								UpdateTarget(Enum.EnemyTargetUpdates.XNear);
								hoko = (int)Mathf.Sign(myMC[target].GetPosX()-x);
								act[1] = (float)Enum.EnemyDiJabActs.FrontJump;
								act[2] = 9.0f;
							}else {if(_dice < 7) {
								UpdateTarget(Enum.EnemyTargetUpdates.XNear);
								hoko = (int)Mathf.Sign(myMC[target].GetPosX()-x);
								act[1] = (float)Enum.EnemyDiJabActs.BackJump;
								act[2] = 9.0f;
							}else {if(_dice < 8) {
								UpdateTarget(Enum.EnemyTargetUpdates.XNear);
								hoko = (int)Mathf.Sign(myMC[target].GetPosX()-x);
								act[1] = (float)Enum.EnemyDiJabActs.FrontJumpingShot;
								act[2] = 9.0f;
							}else {
								UpdateTarget(Enum.EnemyTargetUpdates.XNear);
								hoko = (int)Mathf.Sign(myMC[target].GetPosX()-x);
								act[1] = (float)Enum.EnemyDiJabActs.BackJumpingShot;
								act[2] = 9.0f;
							}}}}}
						}
					}else {
						// Ends the dash once the target is 96 px or less ahead in the direction of
						// travel, or already behind.
						if((Mathf.Sign(cvx) ==  1 && myMC[target].GetPosX()-96.0f <= x)
						|| (Mathf.Sign(cvx) == -1 && myMC[target].GetPosX()+96.0f >= x)
						) {
							cvx = 0.0f;
						}
					}
					break;
				case Enum.EnemyDiJabActs.FastShot :
					// Counting down from 44, where the jab sound played on entry, the tests on
					// act[2]-20 give a jab sound at 36 and 28 and a shot at 40, 32 and 24. That
					// makes three shots 8 frames apart, followed by 20 frames without shots.
					act[2]--;
					if(act[2] > 20.0f) {
						if((act[2]-20.0f)%8.0f == 0.0f) {
							soundM.sePlay(Enum.SE.En_Jab, 0.075f*Title_ButtonCtrl.sevol);
						}
						if((act[2]-20.0f)%8.0f == 4.0f) {
							// Aim angle in 48 steps per turn (7.5 degrees each, 12 per quarter
							// turn), rounded from atan2 of the target minus the muzzle point,
							// which is the hit box offset moved 4 in y. Negative values are
							// wrapped, so the result lies in 0 to 47.
							int _atan = Mathf.RoundToInt(Mathf.Atan2(myMC[target].GetPosY()-(y+obhity+4.0f), myMC[target].GetPosX()-(x+obhitx))/Mathf.PI*24.0f);
							if(_atan < 0) { _atan += 48; }
							// Clamps the angle to the side the enemy faces. Facing left, 33 to 47
							// become 33 and 0 to 14 become 15. Facing right, 9 to 23 become 9 and
							// 24 to 38 become 39. Example: facing left with the target level
							// behind (angle 0) fires at 15.
							switch(hoko) {
								case -1 : if(_atan/12 == 3 || _atan/ 3 == 11) { _atan = 33; }else {
									if(_atan/12 == 0 || _atan/ 3 ==  4) { _atan = 15; }
								} break;
								case  1 : if(_atan/12 == 1 || _atan/ 3 ==  3) { _atan = 9; }else {
									if(_atan/12 == 2 || _atan/ 3 == 12) { _atan = 39; }
								} break;
							}
							float _speed;
							if(Game_WarpJudge.lap == Enum.Laps.Normal) {
								_speed = 3.25f;
							}else {
								_speed = 3.75f;
							}
							Enum.EnemyEeShotSSizes _num = Enum.EnemyEeShotSSizes.Small;
							int _atpower;
							if(Game_WarpJudge.stage == 22) {
								_atpower = 60;
							}else {_atpower = 80; }
							// The shot starts 12 px out along the aim angle. The array passed
							// carries angle, speed, size and attack power; stage 22 uses the lower
							// power.
							enpEB.EnemyBorn
							(-1, null, -1, Enum.EnemyNums.Ee_ShotS, layer
							, x+obhitx+Mathf.Cos(_atan/24.0f*Mathf.PI)*12.0f, y+obhity+4.0f+Mathf.Sin(_atan/24.0f*Mathf.PI)*12.0f, new GameObject[] { null, null }, new[] { _atan, _speed, (int)_num, _atpower }, false
							);
						}
					}
					// On the Extra lap the action ends 8 frames early. The roll matches the one in
					// Walk, except that outcomes 0-2 return to Walk for 9 frames instead of
					// shooting again.
					if(act[2] <= 0.0f || Game_WarpJudge.lap == Enum.Laps.Extra && act[2] <= 8.0f) {
						int _dice = Random.Range(0, 9);
						if(_dice < 3) {
							UpdateTarget(Enum.EnemyTargetUpdates.XNear);
							hoko = (int)Mathf.Sign(myMC[target].GetPosX()-x);
							act[1] = (float)Enum.EnemyDiJabActs.Walk;
							act[2] = 9.0f;
						}else {if(_dice < 5) {
							UpdateTarget(Enum.EnemyTargetUpdates.XNear);
							hoko = (int)Mathf.Sign(myMC[target].GetPosX()-x);
							act[1] = (float)Enum.EnemyDiJabActs.LowJumpToShot;
							act[2] = 9.0f;
						}else {if(_dice < 6) {
							UpdateTarget(Enum.EnemyTargetUpdates.XNear);
							hoko = (int)Mathf.Sign(myMC[target].GetPosX()-x);
							act[1] = (float)Enum.EnemyDiJabActs.FrontJump;
							act[2] = 9.0f;
						}else {if(_dice < 7) {
							UpdateTarget(Enum.EnemyTargetUpdates.XNear);
							hoko = (int)Mathf.Sign(myMC[target].GetPosX()-x);
							act[1] = (float)Enum.EnemyDiJabActs.BackJump;
							act[2] = 9.0f;
						}else {if(_dice < 8) {
							UpdateTarget(Enum.EnemyTargetUpdates.XNear);
							hoko = (int)Mathf.Sign(myMC[target].GetPosX()-x);
							act[1] = (float)Enum.EnemyDiJabActs.FrontJumpingShot;
							act[2] = 9.0f;
						}else {
							UpdateTarget(Enum.EnemyTargetUpdates.XNear);
							hoko = (int)Mathf.Sign(myMC[target].GetPosX()-x);
							act[1] = (float)Enum.EnemyDiJabActs.BackJumpingShot;
							act[2] = 9.0f;
						}}}}}
					}
					break;
				case Enum.EnemyDiJabActs.LowJumpToShot :
					// This runs only while jump is Stand; in the air, only physics and animation
					// update. Counting from 9, the leap fires at 1, and after landing the
					// countdown reaches 0 and switches to StrongShot.
					if(jump == Enum.MyJumps.Stand) {
						act[2]--;
						cvx = 0.0f;
						hoko = (int)Mathf.Sign(myMC[target].GetPosX()-x);
						if(act[2]%8.0f == 1.0f) {
							soundM.sePlay(Enum.SE.En_Jump, 0.075f*Title_ButtonCtrl.sevol);
							if(Game_WarpJudge.lap == Enum.Laps.Normal) {
								// The leap aims to land 64 px short of the target on the enemy's
								// side: horizontal distance minus hoko*64, divided by 24, clamped
								// to ±4. Example: a target 160 px to the right gives (160-64)/24 =
								// 4. The Extra lap divides by 16, clamps to ±6 and lifts with
								// 8*pffd.
								cvx = Mathf.Min(Mathf.Max(-4.0f, ((myMC[target].GetPosX()-x)-hoko*64.0f)/24.0f), 4.0f);
								cvy = 12.0f*pffd;
							}else {
								cvx = Mathf.Min(Mathf.Max(-6.0f, ((myMC[target].GetPosX()-x)-hoko*64.0f)/16.0f), 6.0f);
								cvy = 8.0f*pffd;
							}
							jump = Enum.MyJumps.Jump;
						}
						if(act[2] <= 0.0f) {
							UpdateTarget(Enum.EnemyTargetUpdates.XNear);
							hoko = (int)Mathf.Sign(myMC[target].GetPosX()-x);
							act[1] = (float)Enum.EnemyDiJabActs.StrongShot;
							// cvx was zeroed above, so Mathf.Sign(cvx) is 1 here and the test
							// becomes target x minus 96 at or below x. Passing gives 48 frames,
							// which include the sound at 44 and the shot at 40; otherwise 16
							// frames pass without that sound or shot.
							if((Mathf.Sign(cvx) ==  1 && myMC[target].GetPosX()-96.0f <= x)
							|| (Mathf.Sign(cvx) == -1 && myMC[target].GetPosX()+96.0f >= x)
							) {
								act[2] = 16.0f*2.0f+16.0f;
							}else {
								act[2] = 16.0f;
							}
						}
					}
					break;
				case Enum.EnemyDiJabActs.StrongShot :
					// From 48, the jab sound plays at 44 and one straight Medium shot fires at 40,
					// then the enemy recovers. The action ends with the same roll as FastShot.
					act[2]--;
					if(act[2] == 44.0f) { soundM.sePlay(Enum.SE.En_Jab, 0.075f*Title_ButtonCtrl.sevol); }
					if(act[2] == 40.0f) {
						float _speed;
						if(Game_WarpJudge.lap == Enum.Laps.Normal) {
							_speed = 4.25f;
						}else {
							_speed = 4.75f;
						}
						Enum.EnemyEeShotSSizes _num = Enum.EnemyEeShotSSizes.Medium;
						int _atpower;
						if(Game_WarpJudge.stage == 22) {
							_atpower = 80;
						}else {_atpower = 120; }
						// An angle of hoko*(-12)+12 is 0 facing right and 24 facing left, straight
						// ahead on the 48-step scale; the shot starts 12 px ahead of the hit box
						// offset.
						enpEB.EnemyBorn
						(-1, null, -1, Enum.EnemyNums.Ee_ShotS, layer
					, x+obhitx+hoko*12, y+obhity+4, new GameObject[] { null, null }, new[] { hoko*(-12)+12, _speed, (int)_num, _atpower }, false
						);
					}
					if(act[2] <= 0.0f || Game_WarpJudge.lap == Enum.Laps.Extra && act[2] <= 8.0f) {
						int _dice = Random.Range(0, 9);
						if(_dice < 3) {
							UpdateTarget(Enum.EnemyTargetUpdates.XNear);
							hoko = (int)Mathf.Sign(myMC[target].GetPosX()-x);
							act[1] = (float)Enum.EnemyDiJabActs.Walk;
							act[2] = 9.0f;
						}else {if(_dice < 5) {
							UpdateTarget(Enum.EnemyTargetUpdates.XNear);
							hoko = (int)Mathf.Sign(myMC[target].GetPosX()-x);
							act[1] = (float)Enum.EnemyDiJabActs.LowJumpToShot;
							act[2] = 9.0f;
						}else {if(_dice < 6) {
							UpdateTarget(Enum.EnemyTargetUpdates.XNear);
							hoko = (int)Mathf.Sign(myMC[target].GetPosX()-x);
							act[1] = (float)Enum.EnemyDiJabActs.FrontJump;
							act[2] = 9.0f;
						}else {if(_dice < 7) {
							UpdateTarget(Enum.EnemyTargetUpdates.XNear);
							hoko = (int)Mathf.Sign(myMC[target].GetPosX()-x);
							act[1] = (float)Enum.EnemyDiJabActs.BackJump;
							act[2] = 9.0f;
						}else {if(_dice < 8) {
							UpdateTarget(Enum.EnemyTargetUpdates.XNear);
							hoko = (int)Mathf.Sign(myMC[target].GetPosX()-x);
							act[1] = (float)Enum.EnemyDiJabActs.FrontJumpingShot;
							act[2] = 9.0f;
						}else {
							UpdateTarget(Enum.EnemyTargetUpdates.XNear);
							hoko = (int)Mathf.Sign(myMC[target].GetPosX()-x);
							act[1] = (float)Enum.EnemyDiJabActs.BackJumpingShot;
							act[2] = 9.0f;
						}}}}}
					}
					break;
				case Enum.EnemyDiJabActs.FrontJump :
					if(jump == Enum.MyJumps.Stand) {
						act[2]--;
						cvx = 0.0f;
						hoko = (int)Mathf.Sign(myMC[target].GetPosX()-x);
						// Same standing countdown as LowJumpToShot, firing at act[2] 1. On the
						// Extra lap one of three arcs is picked at random, and each lower arc has
						// more forward speed.
						if(act[2]%8.0f == 1.0f) {
							soundM.sePlay(Enum.SE.En_Jump, 0.075f*Title_ButtonCtrl.sevol);
							if(Game_WarpJudge.lap == Enum.Laps.Normal) {
								cvx = hoko*3.0f;
								cvy = 26.0f*pffd;
							}else {
								int _rand = Random.Range(0, 3);
								if(_rand < 1) {
									cvx = hoko*3.0f;
									cvy = 26.0f*pffd;
								}else {if(_rand < 2) {
									cvx = hoko*3.75f;
									cvy = 20.0f*pffd;
								}else {
									cvx = hoko*4.5f;
									cvy = 14.0f*pffd;
								}}
							}
							jump = Enum.MyJumps.Jump;
						}
						// After landing: 3 in 5 go to Walk and 2 in 5 go to LowJumpToShot, both
						// for 9 frames.
						if(act[2] <= 0.0f) {
							int _dice = Random.Range(0, 5);
							if(_dice < 3) {
								UpdateTarget(Enum.EnemyTargetUpdates.XNear);
								hoko = (int)Mathf.Sign(myMC[target].GetPosX()-x);
								act[1] = (float)Enum.EnemyDiJabActs.Walk;
								act[2] = 9.0f;
							}else {
								UpdateTarget(Enum.EnemyTargetUpdates.XNear);
								hoko = (int)Mathf.Sign(myMC[target].GetPosX()-x);
								act[1] = (float)Enum.EnemyDiJabActs.LowJumpToShot;
								act[2] = 9.0f;
							}
						}
					}
					break;
				case Enum.EnemyDiJabActs.BackJump :
					if(jump == Enum.MyJumps.Stand) {
						act[2]--;
						cvx = 0.0f;
						hoko = (int)Mathf.Sign(myMC[target].GetPosX()-x);
						if(act[2]%8.0f == 1.0f) {
							soundM.sePlay(Enum.SE.En_Jump, 0.075f*Title_ButtonCtrl.sevol);
							if(Game_WarpJudge.lap == Enum.Laps.Normal) {
								// A negative factor on hoko makes the leap move away from the
								// target while the enemy keeps facing it.
								cvx = hoko*(-2.0f);
								cvy = 26.0f*pffd;
							}else {
								int _rand = Random.Range(0, 3);
								if(_rand < 1) {
									cvx = hoko*(-2.0f);
									cvy = 26.0f*pffd;
								}else {if(_rand < 2) {
									cvx = hoko*(-2.5f);
									cvy = 20.0f*pffd;
								}else {
									cvx = hoko*(-3.0f);
									cvy = 14.0f*pffd;
								}}
							}
							jump = Enum.MyJumps.Jump;
						}
						if(act[2] <= 0.0f) {
							int _dice = Random.Range(0, 5);
							if(_dice < 3) {
								UpdateTarget(Enum.EnemyTargetUpdates.XNear);
								hoko = (int)Mathf.Sign(myMC[target].GetPosX()-x);
								act[1] = (float)Enum.EnemyDiJabActs.Walk;
								act[2] = 9.0f;
							}else {
								UpdateTarget(Enum.EnemyTargetUpdates.XNear);
								hoko = (int)Mathf.Sign(myMC[target].GetPosX()-x);
								act[1] = (float)Enum.EnemyDiJabActs.LowJumpToShot;
								act[2] = 9.0f;
							}
						}
					}
					break;
				case Enum.EnemyDiJabActs.FrontJumpingShot :
					if(jump == Enum.MyJumps.Stand) {
						act[2]--;
						cvx = 0.0f;
						hoko = (int)Mathf.Sign(myMC[target].GetPosX()-x);
						// A higher, slower leap than FrontJump; its shots are handled in the
						// airborne branch below.
						if(act[2]%8.0f == 1.0f) {
							soundM.sePlay(Enum.SE.En_Jump, 0.075f*Title_ButtonCtrl.sevol);
							if(Game_WarpJudge.lap == Enum.Laps.Normal) {
								cvx = hoko*1.5f;
								cvy = 32.0f*pffd;
							}else {
								int _rand = Random.Range(0, 3);
								if(_rand < 1) {
									cvx = hoko*1.5f;
									cvy = 32.0f*pffd;
								}else {if(_rand < 2) {
									cvx = hoko*1.875f;
									cvy = 26.0f*pffd;
								}else {
									cvx = hoko*2.25f;
									cvy = 20.0f*pffd;
								}}
							}
							jump = Enum.MyJumps.Jump;
						}
						if(act[2] <= 0.0f) {
							int _dice = Random.Range(0, 5);
							if(_dice < 3) {
								UpdateTarget(Enum.EnemyTargetUpdates.XNear);
								hoko = (int)Mathf.Sign(myMC[target].GetPosX()-x);
								act[1] = (float)Enum.EnemyDiJabActs.Walk;
								act[2] = 9.0f;
							}else {
								hoko = (int)Mathf.Sign(myMC[target].GetPosX()-x);
								UpdateTarget(Enum.EnemyTargetUpdates.XNear);
								act[1] = (float)Enum.EnemyDiJabActs.LowJumpToShot;
								act[2] = 9.0f;
							}
						}
					}else {
						// In the air, events are tied to exact cvy values, each happening only on
						// a frame whose cvy equals it. With pffd 0.25 the jab sound plays at 3, 1,
						// -1 and -3, and an aimed Small shot fires at 2, 0, -2 and -4.
						if(cvy == 12.0f*pffd
						|| cvy ==  4.0f*pffd
						|| cvy == -4.0f*pffd
						|| cvy ==-12.0f*pffd
						) { soundM.sePlay(Enum.SE.En_Jab, 0.075f*Title_ButtonCtrl.sevol); }
						if(cvy ==  8.0f*pffd
						|| cvy ==  0.0f
						|| cvy == -8.0f*pffd
						|| cvy ==-16.0f*pffd
						) {
							// Aim, clamp and spawn are the same as in FastShot.
							int _atan = Mathf.RoundToInt(Mathf.Atan2(myMC[target].GetPosY()-(y+obhity+4.0f), myMC[target].GetPosX()-(x+obhitx))/Mathf.PI*24.0f);
							if(_atan < 0) { _atan += 48; }
							switch(hoko) {
								case -1 : if(_atan/12 == 3 || _atan/ 3 == 11) { _atan = 33; }else {
									if(_atan/12 == 0 || _atan/ 3 ==  4) { _atan = 15; }
								} break;
								case  1 : if(_atan/12 == 1 || _atan/ 3 ==  3) { _atan = 9; }else {
									if(_atan/12 == 2 || _atan/ 3 == 12) { _atan = 39; }
								} break;
							}
							float _speed;
							if(Game_WarpJudge.lap == Enum.Laps.Normal) {
								_speed = 3.25f;
							}else {
								_speed = 3.75f;
							}
							Enum.EnemyEeShotSSizes _num = Enum.EnemyEeShotSSizes.Small;
							int _atpower;
							if(Game_WarpJudge.stage == 22) {
								_atpower = 60;
							}else {_atpower = 80; }
							enpEB.EnemyBorn
							(-1, null, -1, Enum.EnemyNums.Ee_ShotS, layer
							, x+obhitx+Mathf.Cos(_atan/24.0f*Mathf.PI)*12.0f, y+obhity+4.0f+Mathf.Sin(_atan/24.0f*Mathf.PI)*12.0f, new GameObject[] { null, null }, new[] { _atan, _speed, (int)_num, _atpower }, false
							);
						}
					}
					break;
				case Enum.EnemyDiJabActs.BackJumpingShot :
					if(jump == Enum.MyJumps.Stand) {
						act[2]--;
						cvx = 0.0f;
						hoko = (int)Mathf.Sign(myMC[target].GetPosX()-x);
						if(act[2]%8.0f == 1.0f) {
							soundM.sePlay(Enum.SE.En_Jump, 0.075f*Title_ButtonCtrl.sevol);
							if(Game_WarpJudge.lap == Enum.Laps.Normal) {
								cvx = hoko*(-1.0f);
								cvy = 32.0f*pffd;
							}else {
								int _rand = Random.Range(0, 3);
								if(_rand < 1) {
									cvx = hoko*(-1.0f);
									cvy = 32.0f*pffd;
								}else {if(_rand < 2) {
									cvx = hoko*(-1.25f);
									cvy = 26.0f*pffd;
								}else {
									cvx = hoko*(-1.5f);
									cvy = 20.0f*pffd;
								}}
							}
							jump = Enum.MyJumps.Jump;
						}
						if(act[2] <= 0.0f) {
							int _dice = Random.Range(0, 5);
							if(_dice < 3) {
								UpdateTarget(Enum.EnemyTargetUpdates.XNear);
								hoko = (int)Mathf.Sign(myMC[target].GetPosX()-x);
								act[1] = (float)Enum.EnemyDiJabActs.Walk;
								act[2] = 9.0f;
							}else {
								UpdateTarget(Enum.EnemyTargetUpdates.XNear);
								hoko = (int)Mathf.Sign(myMC[target].GetPosX()-x);
								act[1] = (float)Enum.EnemyDiJabActs.LowJumpToShot;
								act[2] = 9.0f;
							}
						}
					}else {
						if(cvy == 12.0f*pffd
						|| cvy ==  4.0f*pffd
						|| cvy == -4.0f*pffd
						|| cvy ==-12.0f*pffd
						) { soundM.sePlay(Enum.SE.En_Jab, 0.075f*Title_ButtonCtrl.sevol); }
						if(cvy ==  8.0f*pffd
						|| cvy ==  0.0f
						|| cvy == -8.0f*pffd
						|| cvy ==-16.0f*pffd
						) {
							// The aim, clamp and spawn are the same as for the front jumping shot.
							int _atan = Mathf.RoundToInt(Mathf.Atan2(myMC[target].GetPosY()-(y+obhity+4.0f), myMC[target].GetPosX()-(x+obhitx))/Mathf.PI*24.0f);
							if(_atan < 0) { _atan += 48; }
							switch(hoko) {
								case -1 : if(_atan/12 == 3 || _atan/ 3 == 11) { _atan = 33; }else {
									if(_atan/12 == 0 || _atan/ 3 ==  4) { _atan = 15; }
								} break;
								case  1 : if(_atan/12 == 1 || _atan/ 3 ==  3) { _atan = 9; }else {
									if(_atan/12 == 2 || _atan/ 3 == 12) { _atan = 39; }
								} break;
							}
							float _speed;
							if(Game_WarpJudge.lap == Enum.Laps.Normal) {
								_speed = 3.25f;
							}else {
								_speed = 3.75f;
							}
							Enum.EnemyEeShotSSizes _num = Enum.EnemyEeShotSSizes.Small;
							int _atpower;
							if(Game_WarpJudge.stage == 22) {
								_atpower = 60;
							}else {_atpower = 80; }
							enpEB.EnemyBorn
							(-1, null, -1, Enum.EnemyNums.Ee_ShotS, layer
							, x+obhitx+Mathf.Cos(_atan/24.0f*Mathf.PI)*12.0f, y+obhity+4.0f+Mathf.Sin(_atan/24.0f*Mathf.PI)*12.0f, new GameObject[] { null, null }, new[] { _atan, _speed, (int)_num, _atpower }, false
							);
						}
					}
					break;
			}
			// Movement order: gravity, then HitConv and OffsetLift, then cvx and cvy are added to
			// the cleared vx and vy. SpHitBG then resolves background collision, and its results
			// are copied back so the next frame starts from the corrected state.
			AddGravity(pffl, pffd);
			HitConv();
			OffsetLift();
			vx += cvx;
			vy += cvy;
			SHB.SpHitBG
					(num, x, y, vx, vy, cvx, cvy, layer, hoko, jump, conv, bghitx, bghity, obhitx, obhity, obhitw, obhith, borningflag
				);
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

			switch((Enum.EnemyDiJabActs)act[1]) {
				case Enum.EnemyDiJabActs.Walk :
					if(cvx == 0.0f) {
						// Standing in Walk shows frame 1 and resets antime to -1, so the next walk
						// cycle starts at 0.
						antime[0] = -1;
						anchr = 1;
					}else {
						// A 16-frame walk cycle split into 4-frame quarters shows frames 2, 1, 3,
						// 1.
						antime[0]++;
						antime[0] %= 16;
						switch(antime[0]/4) {
							case 0 : anchr = 2; break;
							case 2 : anchr = 3; break;
							default : anchr = 1; break;
						}
					}
					break;
				case Enum.EnemyDiJabActs.FastShot :
					antime[0] = -1;
					if(act[2] > 20.0f) {
						// Using act[2]-21 puts frame 6 on the shot frames. At act[2] 44 to 41 the
						// remainder is 7 down to 4, giving frame 5; at 40, 19 mod 8 is 3, giving
						// frame 6.
						if((act[2]-20.0f-1.0f)%8.0f >= 4.0f) {
							anchr = 5;
						}else {anchr = 6; }
					}else {anchr = 1; }
					break;
				case Enum.EnemyDiJabActs.LowJumpToShot : case Enum.EnemyDiJabActs.FrontJump : case Enum.EnemyDiJabActs.BackJump :
					antime[0] = -1;
					if(jump == Enum.MyJumps.Stand) { anchr = 3; }else {anchr = 4; }
					break;
				case Enum.EnemyDiJabActs.StrongShot :
					antime[0] = -1;
					// Frame 5 above 40, frame 7 from 40 down to 37 (the shot frame), frame 5 again
					// down to 25, then frame 1.
					if(act[2] > 20.0f+20.0f) {
						anchr = 5;
					}else {if(act[2] > 16.0f+20.0f) {
						anchr = 7;
					}else {
						if(act[2] > 4.0f+20.0f) {
							anchr = 5;
						}else {anchr = 1; }
					}}
					break;
				case Enum.EnemyDiJabActs.FrontJumpingShot : case Enum.EnemyDiJabActs.BackJumpingShot :
					antime[0] = -1;
					if(jump == Enum.MyJumps.Stand) { anchr = 3; }else {
						// In the air the frame alternates between 9 and 10 in bands of cvy 4*pffd
						// wide, from 12*pffd down to -20*pffd, and is 4 outside that range. The
						// shot values 8, 0, -8 and -16 times pffd all fall in frame 10 bands.
						if(cvy > 12.0f*pffd) { anchr = 4; }else {if(cvy > 8.0f*pffd) {
							anchr = 9;
						}else {if(cvy > 4.0f*pffd) {
							anchr = 10;
						}else {if(cvy > 0.0f) {
							anchr = 9;
						}else {if(cvy > -4.0f*pffd) {
							anchr = 10;
						}else {if(cvy > -8.0f*pffd) {
							anchr = 9;
						}else {if(cvy > -12.0f*pffd) {
							anchr = 10;
						}else {if(cvy > -16.0f*pffd) {
							anchr = 9;
						}else {if(cvy > -20.0f*pffd) {
							anchr = 10;
						}else {
							anchr = 4;
						}
						}}}}}}}}
					}

					break;
			}
			// Frames 6 and 10 are aiming poses; the same clamped angle adds 0, 1 or 2 to choose
			// one of three sprites. Facing left, 15 gives (65/6)%8 = 2, adding 0; level at 24
			// gives 12%8 = 4, adding 1; 33 gives 13%8 = 5, adding 2. Facing right, 9 adds 0, 0
			// adds 1 and 39 adds 2. This is skipped while act[1] is 3.
			if(anchr == 6 || anchr == 10) {
				if(act[1] != 3.0f) {
					int _atan = Mathf.RoundToInt(Mathf.Atan2(myMC[target].GetPosY()-(y+obhity+4.0f), myMC[target].GetPosX()-(x+obhitx))/Mathf.PI*24.0f);
					if(_atan < 0) { _atan += 48; }
					switch(hoko) {
						case -1 : if(_atan/12 == 3 || _atan/ 3 == 11) { _atan = 33; }else {
							if(_atan/12 == 0 || _atan/ 3 ==  4) { _atan = 15; }
						} break;
						case  1 : if(_atan/12 == 1 || _atan/ 3 ==  3) { _atan = 9; }else {
							if(_atan/12 == 2 || _atan/ 3 == 12) { _atan = 39; }
						} break;
					}
					switch(hoko) {
						case -1 : switch((_atan+50)/6%8) {
							case 2 : anchr = anchr; break;
							case 3 : anchr = anchr; break;
							case 4 : anchr = anchr+1; break;
							case 5 : anchr = anchr+2; break;
							case 6 : anchr = anchr+2; break;
							default : anchr = anchr+1; break;
						} break;
						case  1 : switch((_atan+50)/6%8) {
							case 6 : anchr = anchr+2; break;
							case 7 : anchr = anchr+2; break;
							case 0 : anchr = anchr+1; break;
							case 1 : anchr = anchr; break;
							case 2 : anchr = anchr; break;
							default : anchr = anchr+1; break;
						} break;
					}
				}
			}
			if(anchr == -1) {
				enSR.sprite = noneChr;
				enSR.flipX = false;
				enSR.flipY = false;
			}else {
				// Same anchr decoding as in the entry block.
				enSR.sprite = Chr[anchr % 100];
				enSR.flipX = anchr/100%2 == 1;
				enSR.flipY = anchr/200%2 == 1;
				enSR.flipX = enSR.flipX ^ hoko == -1;
			}
			UpdateSpritePos(0.0f, 0.0f);
		}
		else {
			// Once die is set, this call runs only DeadHumanBoss.
			DeadHumanBoss();
		}
	}

	/// <summary>
	/// act[0] takes the variant from _settei[0] and the other act slots start at 0. The talk check
	/// mirrors Unique's first frame, except that stage 22 tests flag 38 here.
	/// </summary>
	protected override void EBUnique(ref int _id, ref Game_FieldCtrl _eb_field, ref int _eb_id, ref Enum.EnemyNums _num, ref GameObject _layer, ref float _x, ref float _y, ref GameObject[] _parent, ref float[] _settei, ref bool _havekey, ref Sprite[] _Chr) {
		pffl = 20.0f;
		// pffd also scales every jump speed in Unique and the cvy values the jumping shots are
		// tied to.
		pffd = 0.25f;
		pfsh = new[] { 36.0f, 54.0f };
		//判定
			enhittype = Enum.EnemyHits.Enemy;
			athittype = Enum.AttackHits.Damage;
		// Contact attack power; stage 22 uses the lower value, as it does for the shots.
		if(Game_WarpJudge.stage == 22) {
			atpower = 80;
		}else {atpower = 120; }
			jumpweight = Enum.EnemyJumpWeights.Light;
			bodycolor = Enum.EnemyBodyColors.Yellow;
			bodycolorcnt = 3;
			bodyblackcnt = 0;
			bodywhitecnt = 1;
			hitbevel = true;
		//周囲環境
			cliff = Enum.EnemyCliffs.Turn;
			edge = Enum.EnemyEdges.Field;
		UpdateHit(-8.0f, 0.0f, 7.0f, -16.0f, 0.0f, 15.0f, 0.0f, 0.0f, 16.0f, 32.0f);
		x += 0.0f;
		// Shifts the spawn point by 8 in y before the settling pass below.
		y += 8.0f;
		act = new[] { _settei[0], 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f };
		jump = Enum.MyJumps.Stand;
		// Life by stage: 600 on stage 11, 200 on stage 22, 400 elsewhere. The Extra lap multiplies
		// by 3/2 in integer steps, for example 400 becomes 1200 and then 600.
		if(Game_WarpJudge.stage == 11) {
			life = 600;
		}else {if(Game_WarpJudge.stage == 22) {
			life = 200;
		}else {
			life = 400;
		}}
		if(Game_WarpJudge.lap == Enum.Laps.Extra) { life *= 3; life /= 2; }
		hoko = (int)Mathf.Sign(myMC[target].GetPosX()-x);
		sidewall = 0;
		Chr = _Chr;
		// A single animation counter, set to -1 so the first walk cycle starts at 0.
		antime = new[] { -1 };
		bool ch = true;
		switch(Game_WarpJudge.stage) {
			case 0 : ch = Game_HelpTalk.endtalkflag[0]; break;
			case 11 : if(_settei[0] == 0.0f) { ch = Game_HelpTalk.endtalkflag[19]; }else {



				ch = Game_HelpTalk.endtalkflag[21];
			} break;
			case 22 : ch = Game_HelpTalk.endtalkflag[38]; break;
		}
		// Hidden at spawn only for stage 22 variants of 5 and up while their talk is pending,
		// which matches the hidden frames of the entry sequence in Unique.
		if(Game_WarpJudge.lap == Enum.Laps.Normal && !Game_WarpJudge.stageselflag && !ch) {
			if(Game_WarpJudge.stage == 22 && _settei[0] >= 5.0f) {
				anchr = -1;
			}else {
				anchr = 1;
			}
		}else {
			anchr = 1;
		}
		if(anchr == -1) {
			enSR.sprite = noneChr;
			enSR.flipX = false;
			enSR.flipY = false;
		}else {
			enSR.sprite = Chr[anchr % 100];
			enSR.flipX = anchr/100%2 == 1;
			enSR.flipY = anchr/200%2 == 1;
			enSR.flipX = enSR.flipX ^ hoko == -1;
		}
		UpdateSpritePos(0.0f, 0.0f);

		enSR.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		// Settling pass with no horizontal speed, vy of -pffd and conv 0. Only position, layer,
		// facing, jump and conv are taken back before UpdatePos is called.
		SHB.SpHitBG
				(num, x, y, 0.0f, -pffd, 0.0f, 0.0f, layer, hoko, jump, 0, bghitx, bghity, obhitx, obhity, obhitw, obhith, borningflag
			);
		x = SHB.ret_x;
		y = SHB.ret_y;
		layer = SHB.ret_layer;
		hoko = SHB.ret_hoko;
		jump = SHB.ret_jump;
		conv = SHB.ret_conv;
		UpdatePos();
	}
}
