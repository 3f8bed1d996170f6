/*
 * Holds the shared runtime state and per-frame logic for enemies, and also for items, warp points,
 * goals and attack objects, which are told apart by num. EnemyBorn finds the scene references and
 * resets the state. Each frame Update then carries the object on a moving block, picks a target
 * player, and runs the Unique hook or the hit-stun pose. It also culls objects that leave the
 * field or screen, pushes x/y to the transform, and ticks the stun, invincibility and per-attack
 * timers. The trigger callbacks handle player contact, riders on lift-type enemies and incoming
 * player attacks, which feed DamageEnemy; that sets die and primes act[2] to 2001 for the Dead*
 * countdown methods. DestroyEnemy releases field-block and assist bookkeeping before the object is
 * destroyed.
 */
using UnityEngine;

public class Game_EnemyCtrl : MonoBehaviour {
	/// <summary>
	/// Only stored and returned through SetOldAreaFlag and GetOldAreaFlag in this class; EnemyBorn
	/// clears it to false.
	/// </summary>
	protected bool oldareaflag;
	/*落下速度の上限*/
	protected float pffl;
	/*落下の加速度*/
	protected float pffd;
	/// <summary>
	/// Two entries, written and read by index through SePerfSpringHeight and GetPerfSpringHeight;
	/// nothing else in this class touches them.
	/// </summary>
	protected float[] pfsh = new float[2];
	
	/*ID*/
	protected int id;
	/*エンカウントする敵ブロックの背景ブロック管理*/
	protected Game_FieldCtrl eb_field;
	/*エンカウントする敵ブロックのID*/
	protected int eb_id;
	/*敵の番号*/
	protected Enum.EnemyNums num;
	/*プレイヤーと当たるか*/
	protected Enum.EnemyHits enhittype;
	/*プレイヤーにヒットしての攻撃か*/
	protected Enum.AttackHits athittype;
	/*攻撃力*/
	protected int atpower;
	/*ジャンプ*/
	protected Enum.EnemyJumpWeights jumpweight;
	/*ボディの色*/
	protected Enum.EnemyBodyColors bodycolor;
	/*ボディの数タイプ1*/
	protected int bodycolorcnt;
	/*ボディの数（黒）*/
	protected int bodyblackcnt;
	/*ボディの数（白）*/
	protected int bodywhitecnt;
	/// <summary>
	/// When true the object can ride lift-type enemies: OnTriggerStay2D lands only riders whose
	/// LiftCol_E belongs to a hitbevel object, UHUnique places the LiftCol child from the probe
	/// points, and Update zeroes vx/vy and calls OffsetLift while it is in hit-stun.
	/// </summary>
	protected bool hitbevel;
	/*崖での挙動*/
	protected Enum.EnemyCliffs cliff;
	/*鍵ブロックを持っているか*/
	protected bool havekey;
	/*生成処理中か*/
	protected bool borningflag;
	
	/*状態を表す変数(行動の振り分け)*/
	protected float[] act = new float[10];
	/*経過フレーム*/
	protected int time;
	/*ターゲット*/
	protected int target;
	/*ジャンプしているか*/
	protected Enum.MyJumps jump;
	/*ガード状態*/
	protected bool[] guard = new bool[4];
	/*体力*/
	protected int life;
	/*ダメージカウント*/
	protected int damage;
	/*無敵状態(食らおうが食らわまいがガードしようが減る)*/
	protected int mutekid;
	/*攻撃ごとの無敵時間*/
	protected int[] mutekia = new int[32];
	/*死亡したか*/
	protected bool die;
	
	/*溶岩に落ちたか*/
	protected bool lavad;
	/*死亡した原因(-1は不明、0以上なら撃破したプレイヤー)*/
	protected int killed;
	/*コンベア上か*/
	protected int conv;
	/*向き*/
	protected int hoko;
	/*壁画面端ぎりぎり*/
	protected int sidewall;
	
	/*表示位置*/
	protected float x;
	/*表示位置縦*/
	protected float y;
	/*速度*/
	protected float vx;
	/*縦速度*/
	protected float vy;
	/*作用する速度*/
	protected float cvx;
	/*縦作用する速度*/
	protected float cvy;
	
	/*乗っている足場*/
	protected GameObject layer;
	/*親オブジェクト*/
	protected GameObject[] parent = new GameObject[2];
	
	/*アイテム出現位置*/
	protected float cardx;
	/*アイテム出現位置縦*/
	protected float cardy;
	/*アニメーションの絵番号*/
	protected int anchr;
	/*アニメーションの長さ*/
	protected int[] antime = new int[1] {-1};
	
	/*ブロックとの判定*/
	protected float[] bghitx = new float[9];
	/*ブロックとの判定*/
	protected float[] bghity = new float[9];
	/*画面の判定左*/
	protected float obhitx;
	/*画面の判定上*/
	protected float obhity;
	/*画面の判定横*/
	protected float obhitw;
	/*画面の判定縦*/
	protected float obhith;
	/*画面の外に出たとき*/
	protected Enum.EnemyEdges edge;
	/*消滅します*/
	protected bool destroyflag;
	
	/// <summary>
	/// The two player controllers, found by name in EnemyBorn; target indexes this array, so
	/// UpdateTarget must not run before both slots are filled.
	/// </summary>
	protected Game_MyCtrl[] myMC = new Game_MyCtrl[2];
	
	/*表示用画像*/
	protected Sprite noneChr;
	/*表示用画像*/
	protected Sprite[] Chr;
	
	/// <summary>
	/// Built fresh in EnemyBorn and linked back to this controller; Update calls SpHitBG_Card on
	/// it, and riders' ret_verhitrecord flags are read through GetSHB.
	/// </summary>
	protected Game_SpHitBG SHB;
	/// <summary>
	/// SpriteRenderer of the child named Sprite; only its sprite, flips, colour and local offset
	/// are changed here, so shake and flash leave the root collider where it is.
	/// </summary>
	protected SpriteRenderer enSR;
	/// <summary>
	/// The object's own box collider; Update and the trigger callbacks copy its offset and size
	/// into obhitx to obhith, and UHUnique writes them back.
	/// </summary>
	protected BoxCollider2D enBC;
	/// <summary>
	/// Found under ScrollParent; supplies the field size for the Field edge test and the root
	/// object that boss explosion effects are attached to.
	/// </summary>
	protected Game_FieldBorn flpFB;
	/// <summary>
	/// Spawner used for every drop, debris piece, spark and explosion this class creates.
	/// </summary>
	protected Game_EnemyBorn enpEB;
	/// <summary>
	/// Starts the post-battle talk in DeadHumanBoss.
	/// </summary>
	protected Game_HelpTalk bgHT;
	/// <summary>
	/// Redraws the key, life gauge and lives display after pickups and contact damage.
	/// </summary>
	protected Game_WarpJudge bgWJ;
	/// <summary>
	/// Every sound here goes through sePlay at 0.075 times Title_ButtonCtrl.sevol.
	/// </summary>
	protected SoundManager soundM;
	
	/// <summary>
	/// Nothing runs outside the Play state, and while paused or talking only the hitbox copy below
	/// is refreshed, so timers, movement and culling freeze.
	/// </summary>
	protected void Update() {
		if (Game_WarpJudge.gameflag == Enum.GameFlags.Play) {
			// The world-size hitbox is refreshed from the collider each frame. Scale 0.01 is the
			// base: at that scale the factor would be 1, and at 0.02 the width doubles (0.02 × 100
			// = 2).
			obhitx = enBC.offset.x;
			obhity = enBC.offset.y;
			obhitw = enBC.size.x;
			obhith = enBC.size.y;
			if (transform.localScale.x != 0.01f) {
				obhitw *= transform.localScale.x * 100f;
			}
			if (transform.localScale.y != 0.01f) {
				obhith *= transform.localScale.y * 100f;
			}
			
			if (!Game_WarpJudge.pauseflag && !Game_WarpJudge.talkflag) {
				/*足場の移動に合わせる*/
				if (jump != Enum.MyJumps.Jump && layer != null && layer.tag == "Field") {
					// While not jumping on a Field-tagged block, the block's per-frame shift is
					// added to the position. A shift of 128 or more on either axis sets jump to
					// Jump instead, so a block that moves 200 in one frame leaves the object
					// airborne rather than carrying it.
					float fieldx = layer.GetComponent<Game_FieldCtrl>().GetVecX();
					float fieldy = layer.GetComponent<Game_FieldCtrl>().GetVecY();
					if (Mathf.Abs(fieldx) < 128f && Mathf.Abs(fieldy) < 128f) {
						x += fieldx;
						y += fieldy;
					} else {
						jump = Enum.MyJumps.Jump;
					}
				}
				
				// The stored target is cast to EnemyTargetUpdates and passed back as the mode;
				// when only one player is enabled, UpdateTarget ignores the mode and picks that
				// player.
				UpdateTarget((Enum.EnemyTargetUpdates)target);
				
				// With no hit-stun the subclass behaviour runs through Unique; during hit-stun a
				// living object is held on its lift instead, and the listed bosses are shown on
				// frame 0.
				if (damage <= 0) {
					Unique();
				} else if (!die) {
					if (hitbevel) {
						vx = 0f;
						vy = 0f;
						OffsetLift();
					}
					switch (num) {
						case Enum.EnemyNums.Di_Jab :
						case Enum.EnemyNums.Di_Jet :
						case Enum.EnemyNums.Di_Beam :
						case Enum.EnemyNums.Di_Chain :
						case Enum.EnemyNums.Di_Wing :
						case Enum.EnemyNums.Di_Gyro :
						case Enum.EnemyNums.Di_Saw :
						case Enum.EnemyNums.Di_SpinTackle :
						case Enum.EnemyNums.Di_Blast :
						case Enum.EnemyNums.Di_Drill :
						case Enum.EnemyNums.Kureha :
							// Sprite choice follows the anchr encoding: frame anchr % 100, flipX
							// when anchr / 100 is odd, flipY when anchr / 200 is odd, then flipX
							// toggled when hoko is -1. For 305 that gives frame 5 with both flips;
							// here anchr is 0, so it is frame 0 flipped only when facing left.
							anchr = 0;
							enSR.sprite = Chr[(anchr ) % 100];
							enSR.flipX = (anchr / 100) % 2 == 1;
							enSR.flipY = (anchr / 200) % 2 == 1;
							enSR.flipX = enSR.flipX ^ (hoko == -1);
							break;
						case Enum.EnemyNums.Di_Block :
							// Frames 5 and 6 are left alone for Di_Block, so hit-stun does not
							// overwrite those frames.
							if (anchr != 5 && anchr != 6) {
								anchr = 0;
								enSR.sprite = Chr[(anchr ) % 100];
								enSR.flipX = (anchr / 100) % 2 == 1;
								enSR.flipY = (anchr / 200) % 2 == 1;
								enSR.flipX = enSR.flipX ^ (hoko == -1);
							}
							break;
						// Same frame-0 reset without the facing toggle, so these two keep flipX
						// false.
						case Enum.EnemyNums.RaijinhekiBig :
						case Enum.EnemyNums.Raiunten :
							anchr = 0;
							enSR.sprite = Chr[(anchr ) % 100];
							enSR.flipX = (anchr / 100) % 2 == 1;
							enSR.flipY = (anchr / 200) % 2 == 1;
							break;
					}
				}
				
				// An object already flagged for destruction skips the card, culling, movement and
				// timer steps.
				if (destroyflag) {
					return;
				}
				
				// cardx/cardy keep the last point, 4 above x/y, where SpHitBG_Card returned false;
				// DropItem places a key from num 50 to 63 there instead of at the body.
				if (!SHB.SpHitBG_Card(x, y + 4f)) {
					cardx = x;
					cardy = y + 4f;
				}
				// Culling by edge mode tests the hitbox edges (x + obhitx ± obhitw / 2, and the
				// same in y) against a band outside the area: 144 wide in general and 288 for
				// Shinsharin. num 50 to 63, Pe_Kick, Ee_Near, Ee_Gyro, the Raijinheki jaw and
				// fang, Ee_GoalLock and an Ee_BlockBig with act[0] at 0 are never culled here.
				switch (edge) {
					case Enum.EnemyEdges.Field :
						if (num == Enum.EnemyNums.Shinsharin) {
							// Field limits come from the root size times 16; e.g. GetRootW() 20
							// gives a right limit of 20 × 16 + 288 = 608 here, or 464 with the 144
							// band in the general branch.
							if (flpFB.GetRootW() * 16 + 288 < x + obhitx + obhitw / 2f || x + obhitx - obhitw / 2f < -288 || flpFB.GetRootH() * 16 + 288 < y + obhity + obhith / 2f || y + obhity - obhith / 2f < -288) {
								DestroyEnemy(false);
								return;
							}
						} else if (50 <= (int)num && (int)num <= 63) {
						} else if (num == Enum.EnemyNums.Pe_Kick || num == Enum.EnemyNums.Ee_Near) {
						} else if (num == Enum.EnemyNums.Ee_BlockBig &&  act[0] == 0f) {
						} else if (num == Enum.EnemyNums.Ee_Gyro || num == Enum.EnemyNums.Ee_RaijinhekiJaw || num == Enum.EnemyNums.Ee_RaijinhekiFang || num == Enum.EnemyNums.Ee_GoalLock) {
						} else if (flpFB.GetRootW() * 16 + 144 < x + obhitx + obhitw / 2f || x + obhitx - obhitw / 2f < -144 || flpFB.GetRootH() * 16 + 144 < y + obhity + obhith / 2f || y + obhity - obhith / 2f < -144) {
							// Culling is not a kill: DestroyEnemy(false) frees the field slot
							// without scheduling a respawn, and return skips the rest of the
							// frame.
							DestroyEnemy(false);
							return;
						}
						break;
					case Enum.EnemyEdges.Screen :
						if (num == Enum.EnemyNums.Shinsharin) {
							// Screen limits are taken relative to the scroll: the general branch
							// uses 544 and 384 with -144, this one 688 and 528 with -288, so both
							// surround the same 0..400 by 0..240 rectangle, widened by 144 or by
							// 288.
							if (688f < x + obhitx + obhitw / 2f - Game_FieldScrl.scrollx || x + obhitx - obhitw / 2f - Game_FieldScrl.scrollx < -288f || 528f < y + obhity + obhith / 2f  - Game_FieldScrl.scrolly || y + obhity - obhith / 2f - Game_FieldScrl.scrolly < -288) {
								DestroyEnemy(false);
								return;
							}
						} else if (50 <= (int)num && (int)num <= 63) {
						} else if (num == Enum.EnemyNums.Pe_Kick || num == Enum.EnemyNums.Ee_Near) {
						} else if (num == Enum.EnemyNums.Ee_BlockBig &&  act[0] == 0f) {
						} else if (num == Enum.EnemyNums.Ee_Gyro || num == Enum.EnemyNums.Ee_RaijinhekiJaw || num == Enum.EnemyNums.Ee_RaijinhekiFang || num == Enum.EnemyNums.Ee_GoalLock) {
						} else if (544f < x + obhitx + obhitw / 2f - Game_FieldScrl.scrollx || x + obhitx - obhitw / 2f - Game_FieldScrl.scrollx < -144f || 384f < y + obhity + obhith / 2f  - Game_FieldScrl.scrolly || y + obhity - obhith / 2f - Game_FieldScrl.scrolly < -144) {
							DestroyEnemy(false);
							return;
						}
						break;
				}
				
				// Position reaches the transform before the sprite offset is set; Pe_Camera keeps
				// whatever sprite offset it already has.
				UpdatePos();
				if (num != Enum.EnemyNums.Pe_Camera) {
					// Without hit-stun, and for the Raijinheki objects listed, the sprite sits at
					// its origin; otherwise it jitters on even damage counts by -1, 0 or 1 per
					// axis, because the integer Random.Range excludes its upper bound of 2.
					if (damage <= 0 || num == Enum.EnemyNums.RaijinhekiBig || num == Enum.EnemyNums.Ee_RaijinhekiJaw || num == Enum.EnemyNums.Ee_RaijinhekiJaw) {
						UpdateSpritePos(0f, 0f);
					} else if (damage % 2 == 0) {
						UpdateSpritePos(Random.Range(-1, 2), Random.Range(-1, 2));
					}
				}
				
				// time counts only stun-free frames, so a hit pauses the object's own clock;
				// OnTriggerStay2D ignores most contacts while time is still 0.
				if (damage <= 0) {
					time++;
				}
				// Hit-stun and invincibility run back to back: mutekid counts down only once
				// damage has reached 0.
				if (damage > 0) {
					damage--;
				} else if (mutekid > 0) {
					mutekid--;
					// Flash cycle of 8 frames from mutekid / 2 % 4: 9 or 8 gives 0 (white), 7 or 6
					// gives 3 (0.75 grey), 5 or 4 gives 2 (0.5 grey), 3 or 2 gives 1 (0.75 grey).
					// The last value tested is 0, so the flash always ends on white.
					if (mutekid / 2 % 4 == 0) {
						enSR.color = new Color(1f, 1f, 1f, 1f);
					} else if (mutekid / 2 % 4 == 2) {
						enSR.color = new Color(0.5f, 0.5f, 0.5f, 1f);
					} else {
						enSR.color = new Color(0.75f, 0.75f, 0.75f, 1f);
					}
				}
				// Each of the 32 per-attack lockout slots counts down to 0 on its own;
				// OnTriggerStay2D sets a slot to 48 when that attack lands.
				for (int i = 0; i < 32; i++) {
					if (mutekia[i] > 0) {
						mutekia[i]--;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Per-frame behaviour hook for subclasses, called from Update only while damage is 0; empty
	/// here.
	/// </summary>
	protected virtual void Unique() {
	}
	
	/// <summary>
	/// The parameters shadow the fields of the same name. A non-negative step lowers cvy by pffd
	/// per call, clamped at -pffl × pffd; e.g. pffl 8 and pffd 0.5 stop it at -4. A negative step
	/// raises cvy instead, clamped at the positive value -pffl × pffd.
	/// </summary>
	protected virtual void AddGravity(float pffl, float pffd) {
		if (pffd >= 0f) {
			cvy -= pffd;
			if (cvy < -pffl * pffd) {
				cvy = -pffl * pffd;
			}
		} else {
			cvy -= pffd;
			if (cvy > -pffl * pffd) {
				cvy = -pffl * pffd;
			}
		}
	}
	
	/// <summary>
	/// Adds the conveyor value to vx and clears conv, so conv must be set again before the next
	/// call to keep pushing.
	/// </summary>
	protected virtual void HitConv() {
		vx += conv * 16f / 16f;
		conv = 0;
	}
	
	/// <summary>
	/// Acts only while standing on an Enemy-tagged layer. The foot centre, x + (bghitx[0] +
	/// bghitx[1]) / 2, is compared with the carrier's x ± half its hitbox width, 1 unit inside, to
	/// detect either edge; the cliff mode then decides between turning and hopping off. Finally vx
	/// and vy become the carrier's velocities, while cvx/cvy keep the rider's own part.
	/// </summary>
	protected virtual void OffsetLift() {
		bool killmynow = false;
		bool idlema = jump == Enum.MyJumps.Stand;
		
		if (layer != null && layer.tag == "Enemy" && jump == Enum.MyJumps.Stand) {
			switch  (num) {
				// Chouyakusenrin and Item lose their own horizontal motion while carried.
				case Enum.EnemyNums.Chouyakusenrin :
				case Enum.EnemyNums.Item :
					cvx = 0;
					vx = 0;
					break;
			}
			switch (cliff) {
				case Enum.EnemyCliffs.Drop :
				case Enum.EnemyCliffs.VDrop :
					// Right edge: with the target to the right and cvx positive, the rider hops
					// off at cvx 2.5 with cvy 1 × pffd, becomes airborne and is detached below.
					// With the target to the right but cvx not positive nothing changes. Otherwise
					// it turns left, and VDrop then sets cvx to -0.25 (-4 / 16).
					if (x + (bghitx[0] + bghitx[1]) / 2f > layer.GetComponent<Game_EnemyCtrl>().GetPosX() + layer.GetComponent<Game_EnemyCtrl>().GetObjectHitW() / 2f - 1f) {
						if (Mathf.Sign(myMC[target].GetPosX() - x) == 1) {
							if (cvx > 0) {
								if (jumpweight == Enum.EnemyJumpWeights.Light) {
									soundM.sePlay(Enum.SE.En_Stand, 0.075f * Title_ButtonCtrl.sevol);
								}
								cvx = 2.5f;
								vx = cvx;
								hoko = 1;
								cvy = 1f * pffd;
								vy = cvy;
								jump = Enum.MyJumps.Jump;
								killmynow = true;
							}
						} else {
							cvx = - Mathf.Abs(cvx);
							vx = cvx;
							hoko = -1;
							if (cliff == Enum.EnemyCliffs.VDrop) {
								cvx = -4f / 16f;
							}
						}
					} else if (x + (bghitx[0] + bghitx[1]) / 2f < layer.GetComponent<Game_EnemyCtrl>().GetPosX() - layer.GetComponent<Game_EnemyCtrl>().GetObjectHitW() / 2f + 1f) {
						// Left edge mirrors the right: target on the left with cvx negative hops
						// off at -2.5, otherwise the rider turns right. Mathf.Sign returns 1 for
						// 0, so a target at exactly the same x counts as being to the right.
						if (Mathf.Sign(myMC[target].GetPosX() - x) == 1) {
							cvx = Mathf.Abs(cvx);
							vx = cvx;
							hoko = 1;
							if (cliff == Enum.EnemyCliffs.VDrop) {
								cvx = 4f / 16f;
							}
						} else if (cvx < 0) {
							if (jumpweight == Enum.EnemyJumpWeights.Light) {
								soundM.sePlay(Enum.SE.En_Stand, 0.075f * Title_ButtonCtrl.sevol);
							}
							cvx = -2.5f;
							vx = cvx;
							hoko = -1;
							cvy = 1f * pffd;
							vy = cvy;
							jump = Enum.MyJumps.Jump;
							killmynow = true;
						}
					}
					break;
				
				// Same edge rules as Drop, but the hop uses cvy 20 × pffd instead of 1 × pffd, and
				// VJump sets the turned speed to ±0.25.
				case Enum.EnemyCliffs.Jump :
				case Enum.EnemyCliffs.VJump :
					if (x + (bghitx[0] + bghitx[1]) / 2f > layer.GetComponent<Game_EnemyCtrl>().GetPosX() + layer.GetComponent<Game_EnemyCtrl>().GetObjectHitW() / 2f - 1f) {
						if (Mathf.Sign(myMC[target].GetPosX() - x) == 1) {
							if (cvx > 0) {
								if (jumpweight == Enum.EnemyJumpWeights.Light) {
									soundM.sePlay(Enum.SE.En_Stand, 0.075f * Title_ButtonCtrl.sevol);
								}
								cvx = 2.5f;
								vx = cvx;
								hoko = 1;
								cvy = 20f * pffd;
								vy = cvy;
								jump = Enum.MyJumps.Jump;
								killmynow = true;
							}
						} else {
							cvx = - Mathf.Abs(cvx);
							vx = cvx;
							hoko = -1;
							if (cliff == Enum.EnemyCliffs.VJump) {
								cvx = -4f / 16f;
							}
						}
					} else if (x + (bghitx[0] + bghitx[1]) / 2f < layer.GetComponent<Game_EnemyCtrl>().GetPosX() - layer.GetComponent<Game_EnemyCtrl>().GetObjectHitW() / 2f + 1f) {
						if (Mathf.Sign(myMC[target].GetPosX() - x) == 1) {
							cvx = Mathf.Abs(cvx);
							vx = cvx;
							hoko = 1;
							if (cliff == Enum.EnemyCliffs.VJump) {
								cvx = 4f / 16f;
							}
						} else if (cvx < 0) {
							if (jumpweight == Enum.EnemyJumpWeights.Light) {
								soundM.sePlay(Enum.SE.En_Stand, 0.075f * Title_ButtonCtrl.sevol);
							}
							cvx = -2.5f;
							vx = cvx;
							hoko = -1;
							cvy = 20f * pffd;
							vy = cvy;
							jump = Enum.MyJumps.Jump;
							killmynow = true;
						}
					}
					break;
				
				// Turn modes reverse at either edge whatever the target's position; VTurn then
				// sets cvx to ±0.25.
				case Enum.EnemyCliffs.Turn :
				case Enum.EnemyCliffs.VTurn :
					if (x + (bghitx[0] + bghitx[1]) / 2f > layer.GetComponent<Game_EnemyCtrl>().GetPosX() + layer.GetComponent<Game_EnemyCtrl>().GetObjectHitW() / 2f - 1f) {
						cvx = - Mathf.Abs(cvx);
						vx = cvx;
						hoko = -1;
						if (cliff == Enum.EnemyCliffs.VTurn) {
							cvx = -4f / 16f;
						}
					} else if (x + (bghitx[0] + bghitx[1]) / 2f < layer.GetComponent<Game_EnemyCtrl>().GetPosX() - layer.GetComponent<Game_EnemyCtrl>().GetObjectHitW() / 2f + 1f) {
						cvx = Mathf.Abs(cvx);
						vx = cvx;
						hoko = 1;
						if (cliff == Enum.EnemyCliffs.VTurn) {
							cvx = 4f / 16f;
						}
					}
					break;
			}
			// Unless hopping off, a cvy at or below 0 is reset to 0 while upward cvy is kept.
			if (!killmynow) {
				if (!idlema && jumpweight == Enum.EnemyJumpWeights.Light) {
					soundM.sePlay(Enum.SE.En_Stand, 0.075f * Title_ButtonCtrl.sevol);
				}
				if (cvy <= 0f) {
					cvy = 0f;
				}
			}
			// The carrier's velocity is copied even during a hop; layer is cleared only afterwards
			// because these reads need it.
			vx = layer.GetComponent<Game_EnemyCtrl>().GetVecX();
			vy = layer.GetComponent<Game_EnemyCtrl>().GetVecY();
			if (killmynow) {
				layer = null;
			}
		}
	}
	
	/// <summary>
	/// Key holders spawn a key item while fewer than misskey keys are held, and fall through to a
	/// random drop once the count is full. Otherwise each enabled player gets one roll with a 1 in
	/// ((int)lap × 12 + 8) chance: 1 in 8 when lap is 0, 1 in 20 when it is 1.
	/// </summary>
	protected virtual void DropItem(int playerid) {
		int killprice = 0;
		// Drop point is the hitbox centre raised by 4.
		float dpx = x + obhitx;
		float dpy = y + obhity + 4f;
		
		if (havekey && Game_WarpJudge.key < Game_WarpJudge.misskey) {
			if (50 <= (int)num && (int)num <= 63) {
				dpx = cardx;
				dpy = cardy;
			}
			enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Item, layer, dpx, dpy, new GameObject[2], new float[] {0f, 0f, 12f}, false);
			return;
		}
		
		if (myMC[0].GetEnabled(true)) {
			if (myMC[1].GetEnabled(true)) {
				// With both players in, two rolls are made; killprice counts successes, so a
				// second item gets a settei value of -4 × hoko where the first gets 0, and after a
				// failed first roll the second also gets 0.
				for (int i = 0; i < 2; i++) {
					if (Random.Range(0, (int)Game_WarpJudge.lap * 12 + 8) == 0) {
						enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Item, layer, dpx, dpy, new GameObject[2], new float[] {1f, killprice * hoko * -4f, 12f}, false);
						killprice++;
					}
				}
			} else if (Random.Range(0, (int)Game_WarpJudge.lap * 12 + 8) == 0) {
				enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Item, layer, dpx, dpy, new GameObject[2], new float[] {1f, 0f, 12f}, false);
			}
		} else if (myMC[1].GetEnabled(true)) {
			if (Random.Range(0, (int)Game_WarpJudge.lap * 12 + 8) == 0) {
				enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Item, layer, dpx, dpy, new GameObject[2], new float[] {1f, 0f, 12f}, false);
			}
		}
	}
	
	/// <summary>
	/// Advances an ordinary death by one step per call. DamageEnemy leaves act[2] at 2001, so the
	/// first call reaches 2000 and does everything at once: key count released, drop when a player
	/// got the kill without the shot flag (act[1] below 2), explosion, debris, destruction. If
	/// act[2] starts higher, the body drifts by its velocities until the count reaches 2000.
	/// </summary>
	protected virtual void DeadZako() {
		act[2]--;
		// havekeycnt was raised in EnemyBorn for each key holder and is lowered here at the moment
		// of the burst.
		if (act[2] == 2000f && havekey) {
			Game_EnemyBorn.havekeycnt--;
		}
		if (act[2] == 2000f) {
			if (killed != -1) {
				if (act[1] < 2f) {
					DropItem(killed);
				}
			}
			cvx = 0f;
			cvy = 0f;
			soundM.sePlay(Enum.SE.En_Lost, 0.075f * Title_ButtonCtrl.sevol);
			if (killed == -1) {
				// Explosion value is 2 when no player is credited, else act[1] % 2, which removes
				// the +2 shot flag and keeps the character number's parity.
				enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ef_Clash, layer, x + obhitx, y + obhity, new GameObject[2], new float[] {0, 0, 2, -1, 0}, false);
			} else {
				enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ef_Clash, layer, x + obhitx, y + obhity, new GameObject[2], new float[] {0, 0, 0 + (int)act[1] % 2, -1, 0}, false);
			}
			// One debris piece per body count: colour pieces use bodycolor, black pieces 1, white
			// pieces 0. Each gets a horizontal value from -6 to 6 in steps of 1/8 (integer -48..48
			// divided by 8) and a second value from 10 to 33.
			for (int i = 0; i < (bodycolorcnt); i++) {
				enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ef_Debris, layer, x + obhitx, y + obhity, new GameObject[2], new float[] {Random.Range(-48, 49) / 8f, Random.Range( 10, 34), 0 + (int)bodycolor, 0}, false);
			}
			for (int i = 0; i < (bodyblackcnt); i++) {
				enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ef_Debris, layer, x + obhitx, y + obhity, new GameObject[2], new float[] {Random.Range(-48, 49) / 8f, Random.Range( 10, 34), 1, 0}, false);
			}
			for (int i = 0; i < (bodywhitecnt); i++) {
				enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ef_Debris, layer, x + obhitx, y + obhity, new GameObject[2], new float[] {Random.Range(-48, 49) / 8f, Random.Range( 10, 34), 0, 0}, false);
			}
			// A kill credited to a player counts as beaten, which for a non-key field enemy
			// schedules its respawn in DestroyEnemy.
			DestroyEnemy(killed != -1);
		} else {
			vx += cvx;
			vy += cvy;
			x += vx;
			y += vy;
			UpdatePos();
		}
	}
	
	/// <summary>
	/// Bomb variant of DeadZako: items drop only from key holders. The burst adds a bomb sound and
	/// twelve Ef_Clash objects at x, y whose first settei value runs 0, 4, 8 … 44 and which carry
	/// this object's atpower.
	/// </summary>
	protected virtual void DeadBombZako() {
		act[2]--;
		if (act[2] == 2000f && havekey) {
			Game_EnemyBorn.havekeycnt--;
		}
		if (act[2] == 2000f) {
			if (killed != -1) {
				if (act[1] < 2f && havekey) {
					DropItem(killed);
				}
			}
			cvx = 0f;
			cvy = 0f;
			soundM.sePlay(Enum.SE.En_Lost, 0.075f * Title_ButtonCtrl.sevol);
			soundM.sePlay(Enum.SE.At_Bomb, 0.075f * Title_ButtonCtrl.sevol);
			for (int i = 0; i < 6; i++) {
				enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ef_Clash, layer, x, y, new GameObject[2], new float[] {i * 8f + 4, 3, 2, atpower, 0}, false);
				enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ef_Clash, layer, x, y, new GameObject[2], new float[] {i * 8f + 0, 2, 2, atpower, 0}, false);
			}
			
			for (int i = 0; i < (bodycolorcnt); i++) {
				enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ef_Debris, layer, x + obhitx, y + obhity, new GameObject[2], new float[] {Random.Range(-48, 49) / 8f, Random.Range( 10, 34), 0 + (int)bodycolor, 0}, false);
			}
			for (int i = 0; i < (bodyblackcnt); i++) {
				enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ef_Debris, layer, x + obhitx, y + obhity, new GameObject[2], new float[] {Random.Range(-48, 49) / 8f, Random.Range( 10, 34), 1, 0}, false);
			}
			for (int i = 0; i < (bodywhitecnt); i++) {
				enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ef_Debris, layer, x + obhitx, y + obhity, new GameObject[2], new float[] {Random.Range(-48, 49) / 8f, Random.Range( 10, 34), 0, 0}, false);
			}
			DestroyEnemy(killed != -1);
		} else {
			vx += cvx;
			vy += cvy;
			x += vx;
			y += vy;
			UpdatePos();
		}
	}
	
	/// <summary>
	/// Boss death with an optional talk. isendtalk is looked up per boss, Di_Jab by stage 0, 11 or
	/// 22; other stages and unlisted nums leave it true. When the talk is skipped, the first call
	/// drops act[2] from 2000 to 1940 and explodes at once. Otherwise frame 0 is shown, the talk
	/// starts on the 60th call (1941), and the explosion follows on the 61st (1940).
	/// </summary>
	protected virtual void DeadHumanBoss() {
		int talkpt = 0;
		bool isendtalk = true;
		switch (num) {
			case Enum.EnemyNums.Di_Jab :
				switch (Game_WarpJudge.stage) {
					case 0 :
						isendtalk = Game_HelpTalk.endtalkflag[ 2];
						break;
					case 11 :
						isendtalk = Game_HelpTalk.endtalkflag[23];
						break;
					case 22 :
						isendtalk = Game_HelpTalk.endtalkflag[42];
						break;
				}
				break;
			case Enum.EnemyNums.Di_Jet :			isendtalk = Game_HelpTalk.endtalkflag[6];	break;
			case Enum.EnemyNums.Di_Block :		isendtalk = Game_HelpTalk.endtalkflag[9];	break;
			case Enum.EnemyNums.Di_Beam :			isendtalk = Game_HelpTalk.endtalkflag[12];	break;
			case Enum.EnemyNums.Di_Chain :		isendtalk = Game_HelpTalk.endtalkflag[15];	break;
			case Enum.EnemyNums.Di_Wing :			isendtalk = Game_HelpTalk.endtalkflag[18];	break;
			case Enum.EnemyNums.Di_Gyro :		isendtalk = Game_HelpTalk.endtalkflag[27];	break;
			case Enum.EnemyNums.Di_Saw :			isendtalk = Game_HelpTalk.endtalkflag[29];	break;
			case Enum.EnemyNums.Di_SpinTackle :	isendtalk = Game_HelpTalk.endtalkflag[31];	break;
			case Enum.EnemyNums.Di_Blast :		isendtalk = Game_HelpTalk.endtalkflag[34];	break;
			case Enum.EnemyNums.Di_Drill :		isendtalk = Game_HelpTalk.endtalkflag[37];	break;
		}
		
		act[2]--;
		if (act[2] == 2000f && havekey) {
			Game_EnemyBorn.havekeycnt--;
		}
		if (act[2] == 2000f) {
			// Subtracting 60 lands on 1940, so the explosion branch below runs in this same call.
			if (Game_WarpJudge.lap == Enum.Laps.Extra || Game_WarpJudge.stageselflag || isendtalk || Game_EnemyBorn.havekeycnt > 0) {
				act[2] = act[2] - 60f;
			}
		}
		if (act[2] == 2000f) {
			cvx = 0f;
			cvy = 0f;
			switch (num) {
				case Enum.EnemyNums.Di_Jab :
				case Enum.EnemyNums.Di_Jet :
				case Enum.EnemyNums.Di_Block :
				case Enum.EnemyNums.Di_Beam :
				case Enum.EnemyNums.Di_Chain :
				case Enum.EnemyNums.Di_Wing :
				case Enum.EnemyNums.Di_Gyro :
				case Enum.EnemyNums.Di_Saw :
				case Enum.EnemyNums.Di_SpinTackle :
				case Enum.EnemyNums.Di_Blast :
				case Enum.EnemyNums.Di_Drill :
				case Enum.EnemyNums.Kureha :
					anchr = 0;
					enSR.sprite = Chr[(anchr ) % 100];
					enSR.flipX = (anchr / 100) % 2 == 1;
					enSR.flipY = (anchr / 200) % 2 == 1;
					enSR.flipX = enSR.flipX ^ (hoko  == -1);
					break;
				case Enum.EnemyNums.RaijinhekiBig :
				case Enum.EnemyNums.Raiunten :
					anchr = 0;
					enSR.sprite = Chr[(anchr ) % 100];
					enSR.flipX = (anchr / 100) % 2 == 1;
					enSR.flipY = (anchr / 200) % 2 == 1;
					break;
			}
		} else if (act[2] == 1941f) {
			if (Game_WarpJudge.lap != Enum.Laps.Normal || Game_WarpJudge.stageselflag || isendtalk || Game_EnemyBorn.havekeycnt > 0) {
				/*この場合は会話を挟まない*/
			} else {
				// Talk position is x relative to the scroll minus 200, rounded; e.g. x 600 with
				// scrollx 350 gives 50.
				talkpt = Mathf.RoundToInt(x - 200 - Game_FieldScrl.scrollx);
				switch (num) {
					case Enum.EnemyNums.Di_Jab :
						switch (Game_WarpJudge.stage) {
							case 0 :
								bgHT.StartTalk(2, talkpt);
								break;
							case 11 :
								bgHT.StartTalk(23, talkpt);
								break;
							case 22 :
								bgHT.StartTalk(42, talkpt);
								break;
						}
						break;
					case Enum.EnemyNums.Di_Jet :			bgHT.StartTalk( 6, talkpt);	break;
					case Enum.EnemyNums.Di_Block :		bgHT.StartTalk( 9, talkpt);	break;
					case Enum.EnemyNums.Di_Beam :			bgHT.StartTalk(12, talkpt);	break;
					case Enum.EnemyNums.Di_Chain :		bgHT.StartTalk(15, talkpt);	break;
					case Enum.EnemyNums.Di_Wing :			bgHT.StartTalk(18, talkpt);	break;
					case Enum.EnemyNums.Di_Gyro :			bgHT.StartTalk(27, talkpt);	break;
					case Enum.EnemyNums.Di_Saw :			bgHT.StartTalk(29, talkpt);	break;
					case Enum.EnemyNums.Di_SpinTackle :	bgHT.StartTalk(31, talkpt);	break;
					case Enum.EnemyNums.Di_Blast :		bgHT.StartTalk(34, talkpt);	break;
					case Enum.EnemyNums.Di_Drill :		bgHT.StartTalk(37, talkpt);	break;
				}
			}
		} else if (act[2] == 1940f) {
			// Drop rule as in DeadZako; the burst is five Ef_Clash at the hitbox centre and its
			// four diagonals 16 away, attached to the field root rather than layer, plus 12
			// Ef_ShineF sparks within 16 of x, y.
			if (killed != -1) {
				if (act[1] < 2f) {
					DropItem(killed);
				}
			}
			soundM.sePlay(Enum.SE.Pl_Lost, 0.075f * Title_ButtonCtrl.sevol);
			
			/*撃破した演出*/
			if (killed == -1) {
				enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ef_Clash, flpFB.GetRoot().gameObject, x + obhitx, y + obhity, new GameObject[2], new float[] {0, 0, 2, -1, 0}, false);
				enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ef_Clash, flpFB.GetRoot().gameObject, x + obhitx - 16, y + obhity + 16, new GameObject[2], new float[] {0, 0, 2, -1, 0}, false);
				enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ef_Clash, flpFB.GetRoot().gameObject, x + obhitx + 16, y + obhity + 16, new GameObject[2], new float[] {0, 0, 2, -1, 0}, false);
				enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ef_Clash, flpFB.GetRoot().gameObject, x + obhitx - 16, y + obhity - 16, new GameObject[2], new float[] {0, 0, 2, -1, 0}, false);
				enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ef_Clash, flpFB.GetRoot().gameObject, x + obhitx + 16, y + obhity - 16, new GameObject[2], new float[] {0, 0, 2, -1, 0}, false);
				for (int i = 0; i < 12; i++) {
					enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ef_ShineF, layer, x + Random.Range(-16f, 16f), y + Random.Range(-16f, 16f), new GameObject[2], new float[]{Random.Range(-48, 49) / 8f, Random.Range(10, 34), 2, 0, 128, 0}, false);
				}
				
			} else {
				enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ef_Clash, flpFB.GetRoot().gameObject, x + obhitx, y + obhity, new GameObject[2], new float[] {0, 0, 0 + (int)act[1] % 2, -1, 0}, false);
				enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ef_Clash, flpFB.GetRoot().gameObject, x + obhitx - 16, y + obhity + 16, new GameObject[2], new float[] {0, 0, 0 + (int)act[1] % 2, -1, 0}, false);
				enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ef_Clash, flpFB.GetRoot().gameObject, x + obhitx + 16, y + obhity + 16, new GameObject[2], new float[] {0, 0, 0 + (int)act[1] % 2, -1, 0}, false);
				enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ef_Clash, flpFB.GetRoot().gameObject, x + obhitx - 16, y + obhity - 16, new GameObject[2], new float[] {0, 0, 0 + (int)act[1] % 2, -1, 0}, false);
				enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ef_Clash, flpFB.GetRoot().gameObject, x + obhitx + 16, y + obhity - 16, new GameObject[2], new float[] {0, 0, 0 + (int)act[1] % 2, -1, 0}, false);
				for (int i = 0; i < 12; i++) {
					enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ef_ShineF, layer, x + Random.Range(-16f, 16f), y + Random.Range(-16f, 16f), new GameObject[2], new float[]{Random.Range(-48, 49) / 8f, Random.Range(10, 34), 0 + (int)act[1] % 2, 0, 128, 0}, false);
				}
			}
			
			// return skips the drift step, so the destroyed boss is not moved again in this call.
			DestroyEnemy(killed != -1);
			return;
		}
		vx += cvx;
		vy += cvy;
		x += vx;
		y += vy;
		UpdatePos();
	}
	
	/// <summary>
	/// Same single-step burst and drop rule as DeadZako, but with the five-point Ef_Clash pattern
	/// on the field root and no talk.
	/// </summary>
	protected virtual void DeadMechBoss() {
		act[2]--;
		if (act[2] == 2000f && havekey) {
			Game_EnemyBorn.havekeycnt--;
		}
		if (act[2] == 2000f) {
			if (killed != -1) {
				if (act[1] < 2f) {
					DropItem(killed);
				}
			}
			cvx = 0f;
			cvy = 0f;
			soundM.sePlay(Enum.SE.En_Lost, 0.075f * Title_ButtonCtrl.sevol);
			if (killed == -1) {
				enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ef_Clash, flpFB.GetRoot().gameObject, x + obhitx, y + obhity, new GameObject[2], new float[] {0, 0, 2, -1, 0}, false);
				enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ef_Clash, flpFB.GetRoot().gameObject, x + obhitx - 16, y + obhity + 16, new GameObject[2], new float[] {0, 0, 2, -1, 0}, false);
				enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ef_Clash, flpFB.GetRoot().gameObject, x + obhitx + 16, y + obhity + 16, new GameObject[2], new float[] {0, 0, 2, -1, 0}, false);
				enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ef_Clash, flpFB.GetRoot().gameObject, x + obhitx - 16, y + obhity - 16, new GameObject[2], new float[] {0, 0, 2, -1, 0}, false);
				enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ef_Clash, flpFB.GetRoot().gameObject, x + obhitx + 16, y + obhity - 16, new GameObject[2], new float[] {0, 0, 2, -1, 0}, false);
			} else {
				enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ef_Clash, flpFB.GetRoot().gameObject, x + obhitx, y + obhity, new GameObject[2], new float[] {0, 0, 0 + (int)act[1] % 2, -1, 0}, false);
				enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ef_Clash, flpFB.GetRoot().gameObject, x + obhitx - 16, y + obhity + 16, new GameObject[2], new float[] {0, 0, 0 + (int)act[1] % 2, -1, 0}, false);
				enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ef_Clash, flpFB.GetRoot().gameObject, x + obhitx + 16, y + obhity + 16, new GameObject[2], new float[] {0, 0, 0 + (int)act[1] % 2, -1, 0}, false);
				enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ef_Clash, flpFB.GetRoot().gameObject, x + obhitx - 16, y + obhity - 16, new GameObject[2], new float[] {0, 0, 0 + (int)act[1] % 2, -1, 0}, false);
				enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ef_Clash, flpFB.GetRoot().gameObject, x + obhitx + 16, y + obhity - 16, new GameObject[2], new float[] {0, 0, 0 + (int)act[1] % 2, -1, 0}, false);
			}
			
			for (int i = 0; i < (bodycolorcnt); i++) {
				enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ef_Debris, layer, x + obhitx, y + obhity, new GameObject[2], new float[] {Random.Range(-48, 49) / 8f, Random.Range( 10, 34), 0 + (int)bodycolor, 0}, false);
			}
			for (int i = 0; i < (bodyblackcnt); i++) {
				enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ef_Debris, layer, x + obhitx, y + obhity, new GameObject[2], new float[] {Random.Range(-48, 49) / 8f, Random.Range( 10, 34), 1, 0}, false);
			}
			for (int i = 0; i < (bodywhitecnt); i++) {
				enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ef_Debris, layer, x + obhitx, y + obhity, new GameObject[2], new float[] {Random.Range(-48, 49) / 8f, Random.Range( 10, 34), 0, 0}, false);
			}
			DestroyEnemy(killed != -1);
		} else {
			vx += cvx;
			vy += cvy;
			x += vx;
			y += vy;
			UpdatePos();
		}
	}
	
	/// <summary>
	/// Shots are removed on the first call, with no effect or drop from this method.
	/// </summary>
	protected virtual void DeadShot() {
		DestroyEnemy(killed != -1);
	}
	
	/// <summary>
	/// Also reached from OnTriggerEnter2D. Enemy-to-enemy contact waits until both objects have
	/// time above 0, and any other contact except LiftCol_E waits for this object's time, so riders
	/// can land on a lift in its first frame. The order is: returning Ee_Gyro caught, player
	/// contact, lift riders, then attacks from Enemy-tagged objects.
	/// </summary>
	protected void OnTriggerStay2D(Collider2D col) {
		int a = 1, b = 1;
		bool enemyflag = false;
		Game_MyCtrl MC;
		if (col.gameObject == null) {
			return;
		}
		
		if (col.gameObject.tag == "Enemy") {
			if (col.gameObject.GetComponent<Game_EnemyCtrl>().GetTime() <= 0) {
				return;
			}
			if (time <= 0) {
				return;
			}
		} else if (col.gameObject.tag != "LiftCol_E") {
			if (time <= 0) {
				return;
			}
		}
		
		if (Game_WarpJudge.gameflag == Enum.GameFlags.Play) {
			// Same hitbox refresh as Update, because physics triggers can run before Update in a
			// frame and the hit-effect midpoints read obhitx/obhity.
			obhitx = enBC.offset.x;
			obhity = enBC.offset.y;
			obhitw = enBC.size.x;
			obhith = enBC.size.y;
			if (transform.localScale.x != 0.01f) {
				obhitw *= transform.localScale.x * 100f;
			}
			if (transform.localScale.y != 0.01f) {
				obhith *= transform.localScale.y * 100f;
			}
			
			if (!Game_WarpJudge.pauseflag && !Game_WarpJudge.talkflag) {
				/*持ち主に戻った*/
				if (num == Enum.EnemyNums.Ee_Gyro && act[1] == 1f) {
					// An Ee_Gyro with act[1] at 1 is removed on touching parent[0], without a kill
					// credit.
					if (col.gameObject == parent[0]) {
						soundM.sePlay(Enum.SE.En_BlockCatch, 0.075f * Title_ButtonCtrl.sevol);
						DestroyEnemy(false);
						return;
					}
				}
				/*自機との接触*/
				if (enhittype == Enum.EnemyHits.Enemy) {
					// Player contact needs a player that is alive, not leaving through a door, not
					// cleared and not coming back.
					if (col.gameObject.tag == "1P" || col.gameObject.tag == "2P") {
						MC = col.gameObject.GetComponent<Game_MyCtrl>();
						if (MC.GetDie() == 0 && MC.GetDoorOut() <= 0 && MC.GetClear() == 0 && MC.GetComeBack() <= 0) {
							
							if (num == Enum.EnemyNums.Item) {
								/*アイテムを取ったときの処理*/
								if (time >= 10) {
									// Items cannot be taken before time reaches 10, so a fresh
									// drop is safe from pickup for its first 10 stun-free frames;
									// act[0] holds the item type.
									switch ((Enum.EnemyItemTypes)(int)(act[0])) {
										case Enum.EnemyItemTypes.Key :
										case Enum.EnemyItemTypes.VanishKey :
											// destroyflag stops a second count if the same key is
											// touched again before Unity destroys it at the end of
											// the frame; the count never passes misskey, and a
											// completion sound plays on reaching it.
											if (!destroyflag) {
												soundM.sePlay(Enum.SE.Pl_Key, 0.075f * Title_ButtonCtrl.sevol);
												if (Game_WarpJudge.key < Game_WarpJudge.misskey) {
													Game_WarpJudge.key = Mathf.Min(Game_WarpJudge.key + 1, Game_WarpJudge.misskey);
													bgWJ.DrawKey(0);
													if (Game_WarpJudge.key >= Game_WarpJudge.misskey) {
														soundM.sePlay(Enum.SE.Pl_KeyComplete, 0.075f * Title_ButtonCtrl.sevol);
													}
												}
												destroyflag = true;
											}
											break;
										case Enum.EnemyItemTypes.LifeS :
											soundM.sePlay(Enum.SE.Pl_Item, 0.075f * Title_ButtonCtrl.sevol);
											
											// Life is capped at 720: LifeS adds 60, so 700 becomes
											// 720 rather than 760; LifeL adds 240, and Dougi adds
											// one life up to 100.
											Game_WarpJudge.pllife[MC.GetID()] = Mathf.Min(Game_WarpJudge.pllife[MC.GetID()] + 60, 720);
											bgWJ.DrawGuage(MC.GetID());
											break;
										case Enum.EnemyItemTypes.LifeL :
											soundM.sePlay(Enum.SE.Pl_Item, 0.075f * Title_ButtonCtrl.sevol);
											Game_WarpJudge.pllife[MC.GetID()] = Mathf.Min(Game_WarpJudge.pllife[MC.GetID()] + 240, 720);
											bgWJ.DrawGuage(MC.GetID());
											break;
										case Enum.EnemyItemTypes.Dougi :
											soundM.sePlay(Enum.SE.Pl_Item, 0.075f * Title_ButtonCtrl.sevol);
											Game_WarpJudge.plzanki[MC.GetID()] = Mathf.Min(Game_WarpJudge.plzanki[MC.GetID()] + 1, 100);
											bgWJ.DrawZanki(MC.GetID());
											break;
									}
									// Every accepted pickup ends with three sparks and removal,
									// including types not listed above.
									enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ef_ShineS, layer, x + obhitx + 1, y + obhity + 9, new GameObject[2], new float[]{0, 0, 3, 0, 1, 0}, false);
									enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ef_ShineS, layer, x + obhitx - 6, y + obhity - 6, new GameObject[2], new float[]{0, 0, 3, 0, 1, 2}, false);
									enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ef_ShineS, layer, x + obhitx + 8, y + obhity - 8, new GameObject[2], new float[]{0, 0, 3, 0, 1, 4}, false);
									Destroy(gameObject);
									return;
								}
							} else if (num == Enum.EnemyNums.WarpPoint) {
								/*ワープポイントに入ったときの処理*/
								if (act[1] == 0f) {
									// The warp point arms once: act[1] goes from 0 to 1 and act[2]
									// to 1, and later touches change nothing here.
									act[1] = 1;
									act[2] = 1f;
								}
								
							} else if (num == Enum.EnemyNums.Goal) {
								/*ゴールに入ったときの処理*/
								if ((int)MC.GetJump() == 0 && (act[1] == 1 || act[1] == 2) && MC.GetButtonHojoCount(0) > 0) {
									// Entry needs a standing player (jump value 0), the goal at
									// act[1] 1 or 2, and button counter 0 above 0. The first entry
									// opens it (act[1] 2, act[2] 41); each accepted contact snaps
									// the player onto the goal, stops it, cancels its attack and
									// uses up the button count.
									if (act[1] == 1f) {
										soundM.sePlay(Enum.SE.Pl_DoorOpen, 0.075f * Title_ButtonCtrl.sevol);
										act[1] = 2;
										act[2] = 41;
									}
									MC.SetClear(Enum.MyClears.In);
									MC.SetLayer(layer);
									MC.SetPosX(x);
									MC.SetPosY(y);
									MC.SetCVecX(0);
									MC.SetCVecY(0);
									MC.SetAttackNum(Enum.MyAttackNums.None);
									MC.SetAttackTime(0);
									MC.SetAttackWalkLock(false);
									MC.SetAttackDualFallLock(false);
									MC.SetAttackHeat(0);
									MC.SetButtonHojoCount(0, 0);
									// Once clearspinflag is set, contact damage below stops for
									// both players.
									Game_FieldScrl.clearspinflag = true;
								}

							} else if (!die) {
								// Contact damage needs the player out of damage invincibility and
								// this object out of hit-stun. A player with attack invincibility
								// is still hurt only when this hit type is neither Damage nor
								// DamageKickOnly and num lies outside 90 to 113.
								if (!Game_FieldScrl.clearspinflag) {
									if (MC.GetMutekiDamage() <= 0 && damage <= 0) {
										if (MC.GetMutekiDamageAttack() <= 0 || (athittype != Enum.AttackHits.Damage && athittype != Enum.AttackHits.DamageKickOnly && (90 > (int)num || (int)num > 113))) {
											soundM.sePlay(Enum.SE.Pl_Damage, 0.075f * Title_ButtonCtrl.sevol);
											// atpower of 1200 or more defeats at once regardless
											// of life; below that life drops by atpower, floored
											// at 0. E.g. 100 life hit for 30 leaves 70 with 20
											// stun and 76 invincibility frames, while a hit for
											// 150 defeats.
											if (atpower >= 1200) {
												MC.SetAttackNum(Enum.MyAttackNums.None);
												MC.SetAttackTime(0);
												MC.SetAttackWalkLock(false);
												MC.SetAttackDualFallLock(false);
												MC.SetAttackHeat(0);
												Game_WarpJudge.pllife[MC.GetID()] = 0;
												bgWJ.DrawGuage(MC.GetID());
												MC.SetJump(Enum.MyJumps.Jump);
												MC.SetDie(Enum.MyDies.Defeat);
												MC.SetCVecX(0);
											} else {
												Game_WarpJudge.pllife[MC.GetID()] = Mathf.Max(Game_WarpJudge.pllife[MC.GetID()] - atpower, 0);
												bgWJ.DrawGuage(MC.GetID());
												MC.SetAttackNum(Enum.MyAttackNums.None);
												MC.SetAttackTime(0);
												MC.SetAttackWalkLock(false);
												MC.SetAttackDualFallLock(false);
												MC.SetAttackHeat(0);
												if (Game_WarpJudge.pllife[MC.GetID()] > 0) {
													MC.SetDamage(20);
													MC.SetMutekiDamage(76);
												} else {
													MC.SetJump(Enum.MyJumps.Jump);
													MC.SetDie(Enum.MyDies.Defeat);
													MC.SetCVecX(0);
												}
											}
										}
									}
									
									// These cvx changes run on any qualifying player contact, even
									// when no damage was dealt above.
									if (num == Enum.EnemyNums.SenkuusuiA || num == Enum.EnemyNums.SenkuusuiB) {
										if (act[4] == 1) {
											cvx = 100 * 16f / 16f;
										}
									}
									if (num == Enum.EnemyNums.Ee_ShotS || num == Enum.EnemyNums.Ee_ShotFP || num == Enum.EnemyNums.Ee_ShotB || num == Enum.EnemyNums.Ee_ShotFD || num == Enum.EnemyNums.Ee_ShotW || num == Enum.EnemyNums.Ee_LaserS || num == Enum.EnemyNums.Ee_WingHor || num == Enum.EnemyNums.Ee_WingVer || num == Enum.EnemyNums.Ee_SawS || num == Enum.EnemyNums.Ee_SawFP || num == Enum.EnemyNums.Ee_SawB || num == Enum.EnemyNums.Ee_SawFD || num == Enum.EnemyNums.Ee_SawW || num == Enum.EnemyNums.Ee_Fire || num == Enum.EnemyNums.Ee_Drill) {
										cvx = 100 * 16f / 16f;
									}
								}
							}
						}
					}
				}
				
				/*リフトモードと攻撃判定*/
				if (enhittype == Enum.EnemyHits.Lift) {
					// A rider not yet standing here lands only if its vy is at or below this
					// lift's vy, so one rising faster passes through; it is set to y minus its
					// GetLiftHeight and attached as layer. A rider already standing here is
					// re-snapped on every contact unless both its vertical hit records are set and
					// this lift's vy is exactly 0.
					if (col.gameObject.tag == "LiftCol_E") {
						Game_EnemyCtrl hiEC = col.gameObject.transform.parent.GetComponent<Game_EnemyCtrl>();
						if (!hiEC.GetDie() && hiEC.GetHitBevel()) {
							if (hiEC.GetLayer() != gameObject || hiEC.GetJump() != Enum.MyJumps.Stand) {
								/*接地*/
								if (hiEC.GetVecY() <= vy) {
									if (hiEC.GetJump() != Enum.MyJumps.Stand && hiEC.GetJumpWeight() == Enum.EnemyJumpWeights.Light) {
										soundM.sePlay(Enum.SE.En_Stand, 0.075f * Title_ButtonCtrl.sevol);
									}
									hiEC.SetJump(Enum.MyJumps.Stand);
									hiEC.SetPosY(y - hiEC.GetLiftHeight());
									hiEC.SetLayer(gameObject);
									hiEC.UpdatePos();
								}
							} else if (hiEC.GetLayer() == gameObject && hiEC.GetJump() == Enum.MyJumps.Stand && (!hiEC.GetSHB().ret_verhitrecord[0] || vy > 0f || !hiEC.GetSHB().ret_verhitrecord[1] || vy < 0f)) {
								hiEC.SetPosY(y - hiEC.GetLiftHeight());
								hiEC.UpdatePos();
							}
						}
					} else if (col.gameObject.tag == "LiftCol_1" || col.gameObject.tag == "LiftCol_2") {
						// Player riders follow the same landing and re-snap rules, with a squat
						// animation and landing sound when they arrive airborne.
						MC = col.gameObject.transform.parent.GetComponent<Game_MyCtrl>();
						if (MC.GetDie() == 0 && MC.GetDoorOut() <= 0 && MC.GetClear() == 0 && MC.GetComeBack() <= 0) {
							if (MC.GetLayer() != gameObject || MC.GetJump() != Enum.MyJumps.Stand) {
								/*接地*/
								if (MC.GetVecY() <= vy) {
									if (MC.GetJump() != Enum.MyJumps.Stand) {
										MC.SetAnit_Squat();
										soundM.sePlay(Enum.SE.Pl_Stand, 0.075f * Title_ButtonCtrl.sevol);
									}
									MC.SetJump(Enum.MyJumps.Stand);
									MC.SetPosY(y - MC.GetLiftHeight());
									MC.SetLayer(gameObject);
									MC.UpdatePos();
								}
							} else if (MC.GetLayer() == gameObject && MC.GetJump() == Enum.MyJumps.Stand && (!MC.GetSHB().ret_verhitrecord[0] || vy > 0f || !MC.GetSHB().ret_verhitrecord[1] || vy < 0f)) {
								MC.SetPosY(y - MC.GetLiftHeight());
								MC.UpdatePos();
							}
						}
					}
				}
				
				// Attack judgment runs only for a living object with a hit type other than None,
				// and only against Enemy-tagged objects.
				if ((athittype != Enum.AttackHits.None) && !die) {
					/*攻撃判定*/
					if (col.gameObject.tag == "Enemy") {
						Game_EnemyCtrl heEC = col.gameObject.GetComponent<Game_EnemyCtrl>();
						
						// A Damage-type object, other than num 50 to 63 and Ee_RaijinhekiJaw, hit
						// by SphereRoll or Ef_Clash takes 1200 with no player credited (killed
						// -1). a and b come from the sign of the other's velocity, or from
						// relative position when that velocity is 0.
						if (athittype == Enum.AttackHits.Damage) {
							if (!(50 <= (int)num && (int)num <= 63) && num != Enum.EnemyNums.Ee_RaijinhekiJaw) {
								if (heEC.GetNum() == Enum.EnemyNums.SphereRoll || heEC.GetNum() == Enum.EnemyNums.Ef_Clash) {
									if (heEC.GetVecX() == 0) {
										a = (int)Mathf.Sign(x - heEC.GetPosX());
									} else {
										a = (int)Mathf.Sign(heEC.GetVecX());
									}
									if (heEC.GetVecY() == 0) {
										b = (int)Mathf.Sign(y - heEC.GetPosY());
									} else {
										b = (int)Mathf.Sign(heEC.GetVecY());
									}
									enemyflag = true;
									// The hit effect sits halfway between the two hitbox centres.
									float EnemyHitX = ((heEC.GetPosX() + heEC.GetObjectHitX() + x + obhitx) / 2);
									float EnemyHitY = ((heEC.GetPosY() + heEC.GetObjectHitY() + y + obhity) / 2);
									enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ef_Hit, layer, EnemyHitX, EnemyHitY, new GameObject[2], new float[] {0, 0, 2, 0}, false);
									if (die) {
										return;
									}
									killed = -1;
									DamageEnemy(heEC, Enum.PlCharas.Kiori, a, enemyflag, 1200);
									return;
								}
							}
						}
						
						// The other must be Attack type; a DamageKickOnly target accepts only
						// Pe_Kick or a Pe_Wave with act[1] at least 0. The attacker's act[0] is
						// its lockout slot, 0 to 31, and slot / 16 is the player index, e.g. slot
						// 18 belongs to player 1.
						if (heEC.GetEnemyHitType() == Enum.EnemyHits.Attack && (athittype != Enum.AttackHits.DamageKickOnly || (((heEC.GetNum() == Enum.EnemyNums.Pe_Wave && heEC.GetAction(1) >= 0f) || heEC.GetNum() == Enum.EnemyNums.Pe_Kick)))) {
							if (mutekia[(int)(heEC.GetAction(0))] <= 0) {
								// A kick's direction comes from the kicking player's facing and
								// its height relative to this object.
								if (heEC.GetNum() == Enum.EnemyNums.Pe_Kick) {
									a = heEC.GetParent(0).GetComponent<Game_MyCtrl>().GetHoko();
									b = (int)Mathf.Sign(y - heEC.GetParent(0).GetComponent<Game_MyCtrl>().GetPosY());
								} else {
									if (heEC.GetVecX() == 0) {
										a = (int)Mathf.Sign(x - heEC.GetPosX());
									} else {
										a = (int)Mathf.Sign(heEC.GetVecX());
									}
									if (heEC.GetVecY() == 0) {
										b = (int)Mathf.Sign(y - heEC.GetPosY());
									} else {
										b = (int)Mathf.Sign(heEC.GetVecY());
									}
								}
								
								enemyflag = false;
								float EnemyHitX = ((heEC.GetPosX() + heEC.GetObjectHitX() + x + obhitx) / 2);
								float EnemyHitY = ((heEC.GetPosY() + heEC.GetObjectHitY() + y + obhity) / 2);
								enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ef_Hit, layer, EnemyHitX, EnemyHitY, new GameObject[2], new float[] {0, 0, 0 + (int)Game_WarpJudge.plchara[(int)(heEC.GetAction(0)) / 16], 0}, false);
								
								// The 48-frame lockout is set before the guard test, so a guarded
								// or invincible hit still blocks that attack slot.
								mutekia[(int)(heEC.GetAction(0))] = 24 * 2;
								// guard[0] blocks b 1, guard[1] b -1, guard[2] a 1, guard[3] a -1,
								// and the Guard hit type blocks all. The guard sound plays only
								// without invincibility, and mutekid above 0 otherwise ignores the
								// hit.
								if ((guard[0] && b == 1) || (guard[1] && b == -1) || (guard[2] && a == 1) || (guard[3] && a == -1) || athittype == Enum.AttackHits.Guard) {
									if (mutekid <= 0) {
										soundM.sePlay(Enum.SE.En_Guard, 0.075f * Title_ButtonCtrl.sevol);
									}
								} else if (!die && (mutekid <= 0)) {
									killed = (int)(heEC.GetAction(0)) / 16;
									// With both players enabled, num 50 to 63 take three fifths
									// with integer division (power 10 gives 6, power 4 gives 0).
									// Otherwise a kick deals double to other objects and normal
									// power to num 50 to 63.
									if (myMC[0].GetEnabled(false) && myMC[1].GetEnabled(false) && 50 <= (int)num && (int)num <= 63) {
										DamageEnemy(heEC, Game_WarpJudge.plchara[(int)(heEC.GetAction(0)) / 16], a, enemyflag, heEC.GetAttackPower() / 5 * 3);
									} else {
										if (heEC.GetNum() == Enum.EnemyNums.Pe_Kick) {
											if (!(50 <= (int)num && (int)num <= 63)) {
												DamageEnemy(heEC, Game_WarpJudge.plchara[(int)(heEC.GetAction(0)) / 16], a, enemyflag, heEC.GetAttackPower() * 2);
											} else {
												DamageEnemy(heEC, Game_WarpJudge.plchara[(int)(heEC.GetAction(0)) / 16], a, enemyflag, heEC.GetAttackPower());
											}
										} else {
											DamageEnemy(heEC, Game_WarpJudge.plchara[(int)(heEC.GetAction(0)) / 16], a, enemyflag, heEC.GetAttackPower());
										}
									}
								}
								
								// The attack object is removed after hitting, except a kick, a
								// Pe_Wave at act[1] 2, and a Pe_Wave at 0 or 1 hitting a
								// DamageKickOnly target.
								switch (heEC.GetNum()) {
									case Enum.EnemyNums.Pe_Kick :
										break;
									case Enum.EnemyNums.Pe_Wave :
										switch ((int)(heEC.GetAction(1))) {
											case 0 :
											case 1 :
												if (athittype != Enum.AttackHits.DamageKickOnly) {
													heEC.DestroyEnemy(false);
												}
												break;
											case 2 :
												break;
										}
										break;
									default :
										heEC.DestroyEnemy(false);
										break;
								}
							}
						}
					}
				}
			}
		}
	}
	
	/*ダメージを受けたときの処理*/
	public void DamageEnemy(Game_EnemyCtrl clEC, Enum.PlCharas beatpn, int beatph, bool shotf, int minusl) {
		// bflife keeps the life before this hit for forwarding to parent[0]. clEC is null when a
		// Raijinheki part forwards damage; beatpn, beatph and shotf matter only if this hit leaves
		// life at 0 or below.
		int bflife = life;
		life -= minusl;
		/*攻撃の種類ごとの効果音*/
		if (num != Enum.EnemyNums.RaijinhekiBig) {
			switch (clEC.GetNum()) {
				case Enum.EnemyNums.Pe_Kick :
					soundM.sePlay(Enum.SE.En_Damage_Kick, 0.075f * Title_ButtonCtrl.sevol);
					break;
				case Enum.EnemyNums.Pe_Jab :
					soundM.sePlay(Enum.SE.En_Damage_Jab, 0.075f * Title_ButtonCtrl.sevol);
					break;
				case Enum.EnemyNums.Pe_Straight :
					soundM.sePlay(Enum.SE.En_Damage_Straight, 0.075f * Title_ButtonCtrl.sevol);
					break;
				case Enum.EnemyNums.Pe_Hook :
					soundM.sePlay(Enum.SE.En_Damage_Hook, 0.075f * Title_ButtonCtrl.sevol);
					break;
				case Enum.EnemyNums.Pe_Wave :
					switch (clEC.GetAction(1)) {
						case 0f :
							soundM.sePlay(Enum.SE.En_Damage_Jab, 0.075f * Title_ButtonCtrl.sevol);
							break;
						case 1f :
							soundM.sePlay(Enum.SE.En_Damage_Straight, 0.075f * Title_ButtonCtrl.sevol);
							break;
						case 2f :
							soundM.sePlay(Enum.SE.En_Damage_Hook, 0.075f * Title_ButtonCtrl.sevol);
							break;
					}
					break;
			}
		}
		// Survivors get hit-stun. Raiunten takes none and sets act[9] to 32. Jaw and fang pass the
		// life they lost (bflife - life, equal to minusl) and the killer to parent[0], and a jaw
		// also sets the parent's act[9] to 32.
		if (life > 0) {
			switch (num) {
				case Enum.EnemyNums.Raiunten :
					damage = 0;
					mutekid = 0;
					act[9] = 32f;
					break;
				case Enum.EnemyNums.Ee_RaijinhekiJaw :
				case Enum.EnemyNums.Ee_RaijinhekiFang :
					parent[0].GetComponent<Game_EnemyCtrl>().SetKilled(killed);
					parent[0].GetComponent<Game_EnemyCtrl>().DamageEnemy(null, beatpn, beatph, shotf, bflife - life);
					damage = 0;
					mutekid = 0;
					if (num == Enum.EnemyNums.Ee_RaijinhekiJaw) {
						parent[0].GetComponent<Game_EnemyCtrl>().SetAction(9, 32f);
					}
					break;
				default :
					// Stun by attack never shortens a longer one already running: Jab 2, Straight
					// 4, Hook 6, Pe_Wave 12, 20 or 28 by act[1], and 24 for kicks during Step,
					// Tornado, Sliding, Drill, Wheel or Drop. Other kicks and a null clEC add
					// none. Any invincibility is cancelled.
					if (clEC != null) {
						switch (clEC.GetNum()) {
							case Enum.EnemyNums.Pe_Kick :
								switch (clEC.GetParent(0).GetComponent<Game_MyCtrl>().GetAttackNum()) {
									case Enum.MyAttackNums.Step :
										damage = Mathf.Max(24, damage);
										break;
									case Enum.MyAttackNums.Tornado :
										damage = Mathf.Max(24, damage);
										break;
									case Enum.MyAttackNums.Sliding :
										damage = Mathf.Max(24, damage);
										break;
									case Enum.MyAttackNums.Drill :
										damage = Mathf.Max(24, damage);
										break;
									case Enum.MyAttackNums.Wheel :
										damage = Mathf.Max(24, damage);
										break;
									case Enum.MyAttackNums.Drop :
										damage = Mathf.Max(24, damage);
										break;
								}
								break;
							case Enum.EnemyNums.Pe_Jab :
								damage = Mathf.Max(2, damage);
								break;
							case Enum.EnemyNums.Pe_Straight :
								damage = Mathf.Max(4, damage);
								break;
							case Enum.EnemyNums.Pe_Hook :
								damage = Mathf.Max(6, damage);
								break;
							case Enum.EnemyNums.Pe_Wave :
								switch (clEC.GetAction(1)) {
									case 0f :
										damage = Mathf.Max(12, damage);
										break;
									case 1f :
										damage = Mathf.Max(20, damage);
										break;
									case 2f :
										damage = Mathf.Max(28, damage);
										break;
								}
								break;
						}
					}
					
					mutekid = 0;
					break;
			}
		}
		switch (num) {
			default :
				if (life > 0) {
					break;
				}
				switch (num) {
					case Enum.EnemyNums.Ee_RaijinhekiJaw :
					case Enum.EnemyNums.Ee_RaijinhekiFang :
						// A dying part forwards bflife, the life it had before this hit: a part on
						// 30 hit for 40 passes 30, not 40.
						parent[0].GetComponent<Game_EnemyCtrl>().SetKilled(killed);
						parent[0].GetComponent<Game_EnemyCtrl>().DamageEnemy(null, beatpn, beatph, shotf, bflife);
						break;
				}
				
				// act[1] holds the character number, plus 2 for a shot kill, which the Dead*
				// methods test with < 2 and % 2. act[2] = 2001 starts their countdown, and hoko
				// faces opposite to beatph.
				act[1] = (int)beatpn;
				if (shotf) {
					act[1] += 2f;
				}
				act[2] = 2001f;
				hoko = -beatph;
				lavad = false;
				die = true;
				break;
		}
	}
	
	/// <summary>
	/// The first frame of contact is handled exactly like a continuing one.
	/// </summary>
	protected void OnTriggerEnter2D(Collider2D col) {
		if (col.gameObject == null) {
			return;
		}
		OnTriggerStay2D(col);
	}
	
	/// <summary>
	/// A rider that leaves the lift trigger while attached and standing becomes airborne.
	/// </summary>
	protected void OnTriggerExit2D(Collider2D col) {
		Game_MyCtrl MC;
		if (col.gameObject == null) {
			return;
		}
		if (Game_WarpJudge.gameflag == Enum.GameFlags.Play) {
			obhitx = enBC.offset.x;
			obhity = enBC.offset.y;
			obhitw = enBC.size.x;
			obhith = enBC.size.y;
			if (transform.localScale.x != 0.01f) {
				obhitw *= transform.localScale.x * 100f;
			}
			if (transform.localScale.y != 0.01f) {
				obhith *= transform.localScale.y * 100f;
			}
			
			if (!Game_WarpJudge.pauseflag && !Game_WarpJudge.talkflag) {
				if (enhittype == Enum.EnemyHits.Lift) {
					/*リフトモード*/
					if (col.gameObject.tag == "LiftCol_E") {
						Game_EnemyCtrl hiEC = col.gameObject.transform.parent.GetComponent<Game_EnemyCtrl>();
						if (!hiEC.GetDie() && hiEC.GetHitBevel()) {
							if (hiEC.GetLayer() == gameObject && hiEC.GetJump() == Enum.MyJumps.Stand) {
								hiEC.SetJump(Enum.MyJumps.Jump);
							}
						}
					} else if (col.gameObject.tag == "LiftCol_1" || col.gameObject.tag == "LiftCol_2") {
						MC = col.gameObject.transform.parent.GetComponent<Game_MyCtrl>();
						if (MC.GetDie() == 0 && MC.GetDoorOut() <= 0 && MC.GetClear() == 0 && MC.GetComeBack() <= 0) {
							if (MC.GetLayer() == gameObject && MC.GetJump() == Enum.MyJumps.Stand) {
								MC.SetJump(Enum.MyJumps.Jump);
								// The player's run state carries into the jump: run if set, else
								// run-attack, else none; run is then cleared.
								if (MC.GetRun() != (int)Enum.MyRuns.None) {
									MC.SetRunJump(MC.GetRun());
								} else if (MC.GetRunAttack() != (int)Enum.MyRuns.None) {
									MC.SetRunJump(MC.GetRunAttack());
								} else {
									MC.SetRunJump((int)Enum.MyRuns.None);
								}
								MC.SetRun((int)Enum.MyRuns.None);
							}
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Scene references are found first because UpdateTarget reads both player controllers.
	/// EBUnique may change any argument by ref before id, num, havekey and parent are stored, so
	/// its changes take effect; _settei and _Chr reach only EBUnique here. borningflag stays true
	/// until the end.
	/// </summary>
	public void EnemyBorn(int _id, Game_FieldCtrl _eb_field, int _eb_id, Enum.EnemyNums _num, GameObject _layer, float _x, float _y, GameObject[] _parent, float[] _settei, bool _havekey, Sprite[] _Chr) {
		// Each object gets its own Game_SpHitBG linked back to it.
		SHB = new Game_SpHitBG();
		SHB.SetEC(this);
		int ci;
		enSR = transform.Find("Sprite").GetComponent<SpriteRenderer>();
		enBC = GetComponent<BoxCollider2D>();
		enBC.enabled = true;
		/*各クラスに接続*/
		GameObject maingamebg = GameObject.Find("ScrollParent");
		// Lookups go by object name under ScrollParent.
		flpFB = maingamebg.transform.Find("FieldParent").GetComponent<Game_FieldBorn>();
		myMC[0] = maingamebg.transform.Find("My_1P").GetComponent<Game_MyCtrl>();
		myMC[1] = maingamebg.transform.Find("My_2P").GetComponent<Game_MyCtrl>();
		enpEB = maingamebg.transform.Find("EnemyParent").GetComponent<Game_EnemyBorn>();
		bgHT = maingamebg.GetComponent<Game_HelpTalk>();
		bgWJ = maingamebg.GetComponent<Game_WarpJudge>();
		soundM = GameObject.Find("SoundManager").GetComponent<SoundManager>();
		
		oldareaflag = false;
		borningflag = true;
		
		/*敵の設置*/
		x = _x;
		y = _y;
		cardx = x;
		cardy = y + 4f;
		layer = _layer;
		UpdateTarget(Enum.EnemyTargetUpdates.ANear);
		EBUnique(ref _id, ref _eb_field, ref _eb_id, ref _num, ref _layer, ref _x, ref _y, ref _parent, ref _settei, ref _havekey, ref _Chr);
		
		id = _id;
		eb_field = _eb_field;
		eb_id = _eb_id;
		num = _num;
		havekey = _havekey;
		/*スポーンのたびに数える*/
		if (_havekey) {
			// Counted per spawn and released by the Dead* methods when the death burst fires.
			Game_EnemyBorn.havekeycnt++;
		}
		
		time = 0;
		for (int ii = 0; ii < guard.Length; ii++) {
			guard[ii] = false;
		}
		damage = 0;
		mutekid = 0;
		for (int ii = 0; ii < mutekia.Length; ii++) {
			mutekia[ii] = 0;
		}
		lavad = false;
		die = false;
		killed = -1;
		
		conv = 0;
		vx = 0f;
		vy = 0f;
		cvx = 0f;
		cvy = 0f;
		
		// parent is copied element by element, so _parent needs at least two entries.
		for (ci = 0; ci < parent.Length; ci++) {
			parent[ci] = _parent[ci];
		}

		destroyflag = false;
		// Position is pushed to the transform once before borningflag clears.
		UpdatePos();
		borningflag = false;
	}
	
	/// <summary>
	/// Empty hook for subclasses; every argument is by ref, so a subclass may replace values such
	/// as _num or _havekey before EnemyBorn stores them.
	/// </summary>
	protected virtual void EBUnique(ref int _id, ref Game_FieldCtrl _eb_field, ref int _eb_id, ref Enum.EnemyNums _num, ref GameObject _layer, ref float _x, ref float _y, ref GameObject[] _parent, ref float[] _settei, ref bool _havekey, ref Sprite[] _Chr) {
	}

	/*敵の補助命令*/
	public void UpdatePos() {
		// Game units map to world units at 0.01 each, rounded to half a unit: x 10.3 gives
		// round(20.6) = 21, so 0.105.
		transform.localPosition = new Vector3(Mathf.Round(x * 2f) * 0.005f, Mathf.Round(y * 2f) * 0.005f, 0f);
	}
	
	/// <summary>
	/// Moves only the Sprite child; the parameters shadow the fields x and y.
	/// </summary>
	public void UpdateSpritePos(float x = 0, float y = 0) {
		enSR.transform.localPosition = new Vector3(x, y, 0f); 
	}
	
	public void UpdateHit(float _bghitsx, float _bghitcx, float _bghitex, float _bghitsy, float _bghitcy, float _bghitey, float _obhitx, float _obhity, float _obhitw, float _obhith) {
		// Nine probe points: 0 and 1 are start and end x at start y, 2 and 3 the same at end y, 4
		// and 5 start x at start and end y, 6 and 7 end x at start and end y, and 8 the centre.
		// UHUnique then insets them.
		bghitx = new float[]{_bghitsx, _bghitex, _bghitsx, _bghitex, _bghitsx, _bghitsx, _bghitex, _bghitex, _bghitcx};
		bghity = new float[]{_bghitsy, _bghitsy, _bghitey, _bghitey, _bghitsy, _bghitey, _bghitsy, _bghitey, _bghitcy};
		obhitx = _obhitx;
		obhity = _obhity;
		obhitw = _obhitw;
		obhith = _obhith;
		
		UHUnique();
	}
	
	/// <summary>
	/// With hitbevel the top probes are inset by 2 and the rest by 4. LiftCol becomes a strip 1
	/// tall, 1 below the start y; e.g. start x -8 and end x 8 become -6 and 6, giving a strip
	/// centred at x 0.5 and 13 wide.
	/// </summary>
	public virtual void UHUnique() {
		if (hitbevel) {
			bghitx[0] += 2f;
			bghitx[1] -= 2f;
			bghitx[2] += 4f;
			bghitx[3] -= 4f;
			bghity[4] += 4f;
			bghity[5] -= 4f;
			bghity[6] += 4f;
			bghity[7] -= 4f;
			transform.Find("LiftCol").localPosition = new Vector3((bghitx[0] + bghitx[1] + 1f) / 2f, (bghity[0] + bghity[1]) / 2f - 1f, 0f);
			transform.Find("LiftCol").GetComponent<BoxCollider2D>().size = new Vector2(Mathf.Abs(-bghitx[0] + bghitx[1]) + 1f, 1f);
		} else {
			// Without hitbevel all probes are inset by 4. A pair that crosses is stepped back by 1
			// each until it meets or just passes: -2 and 2 become 2 and -2, then 1 and -1, then 0
			// and 0.
			bghitx[0] += 4f;
			bghitx[1] -= 4f;
			bghitx[2] += 4f;
			bghitx[3] -= 4f;
			bghity[4] += 4f;
			bghity[5] -= 4f;
			bghity[6] += 4f;
			bghity[7] -= 4f;
			while (bghitx[0] > bghitx[1]) {
				bghitx[0]--;
				bghitx[1]++;
			}
			while (bghitx[2] > bghitx[3]) {
				bghitx[2]--;
				bghitx[3]++;
			}
			while (bghity[4] > bghity[5]) {
				bghity[4]--;
				bghity[5]++;
			}
			while (bghity[6] > bghity[7]) {
				bghity[6]--;
				bghity[7]++;
			}
		}
		// The collider takes the object hitbox passed to UpdateHit.
		enBC.offset = new Vector2(obhitx, obhity);
		enBC.size = new Vector2(obhitw,obhith);
	}

	/// <summary>
	/// A single enabled player is always the target. With both enabled, XNear, YNear and ANear pick
	/// the closer by x, by y or by squared distance, with ties going to player 0; any other value
	/// becomes the index itself. With neither enabled, target is left unchanged.
	/// </summary>
	public void UpdateTarget(Enum.EnemyTargetUpdates val) {
		if (myMC[0].GetEnabled(true) && !myMC[1].GetEnabled(true)) {
			target = 0;
		} else if (!myMC[0].GetEnabled(true) && myMC[1].GetEnabled(true)) {
			target = 1;
		} else if (myMC[0].GetEnabled(true) && myMC[1].GetEnabled(true)) {
			switch (val) {
				case Enum.EnemyTargetUpdates.XNear :
					if (Mathf.Abs(myMC[0].GetPosX() - x) <= Mathf.Abs(myMC[1].GetPosX() - x)) {
						target = 0;
					} else {
						target = 1;
					}
					break;
				case Enum.EnemyTargetUpdates.YNear :
					if (Mathf.Abs(myMC[0].GetPosY() - y) <= Mathf.Abs(myMC[1].GetPosY() - y)) {
						target = 0;
					} else {
						target = 1;
					}
					break;
				case Enum.EnemyTargetUpdates.ANear :
					if (Mathf.Abs(Mathf.Pow(myMC[0].GetPosY() - y, 2) + Mathf.Pow(myMC[0].GetPosX() - x, 2)) <= Mathf.Abs(Mathf.Pow(myMC[1].GetPosY() - y, 2) + Mathf.Pow(myMC[1].GetPosX() - x, 2))) {
						target = 0;
					} else {
						target = 1;
					}
					break;
				default :
					target = (int)val;
					break;
			}
		}
	}
	
	/*getter and setter部*/
	public void SetOldAreaFlag(bool val) {
		oldareaflag = val;
	}
	
	public bool GetOldAreaFlag() {
		return oldareaflag;
	}
	
	public void SetPerfFallLimit(float val) {
		pffl = val;
	}

	public float GetPerfFallLimit() {
		return pffl;
	}

	public void SetPerfFallDash(float val) {
		pffd = val;
	}

	public float GetPerfFallDash() {
		return pffd;
	}
	
	/// <summary>
	/// pt is 0 or 1.
	/// </summary>
	public void SePerfSpringHeight(int pt, float val) {
		pfsh[pt] = val;
	}

	public float GetPerfSpringHeight(int pt) {
		return pfsh[pt];
	}

	public void SetID(int val) {
		id = val;
	}

	public int GetID() {
		return id;
	}

	public void SetNum(Enum.EnemyNums val) {
		num = val;
	}
	
	public Enum.EnemyNums GetNum() {
		return num;
	}

	public void SetEnemyHitType(Enum.EnemyHits val) {
		enhittype = val;
	}
	
	public Enum.EnemyHits GetEnemyHitType() {
		return enhittype;
	}

	public void SetAttackHitType(Enum.AttackHits val) {
		athittype = val;
	}
	
	public Enum.AttackHits GetAttackHitType() {
		return athittype;
	}

	public void SetAttackPower(int val) {
		atpower = val;
	}
	
	public int GetAttackPower() {
		return atpower;
	}

	public void SetJumpWeight(Enum.EnemyJumpWeights val) {
		jumpweight = val;
	}
	
	public Enum.EnemyJumpWeights GetJumpWeight() {
		return jumpweight;
	}

	public void SetBodyColor(Enum.EnemyBodyColors val) {
		bodycolor = val;
	}
	
	public Enum.EnemyBodyColors GetBodyColor() {
		return bodycolor;
	}

	public void SetBodyColorCount(int val) {
		bodycolorcnt = val;
	}
	
	public int GetBodyColorCount() {
		return bodycolorcnt;
	}

	public void SetBodyBlackCount(int val) {
		bodyblackcnt = val;
	}
	
	public int GetBodyBlackCount() {
		return bodyblackcnt;
	}

	public void SetBodyWhiteCount(int val) {
		bodywhitecnt = val;
	}
	
	public int GetBodyWhiteCount() {
		return bodywhitecnt;
	}

	public void SetHitBevel(bool val) {
		hitbevel = val;
	}
	
	public bool GetHitBevel() {
		return hitbevel;
	}

	public void SetCliff(Enum.EnemyCliffs val) {
		cliff = val;
	}

	public Enum.EnemyCliffs GetCliff() {
		return cliff;
	}

	public void SetHaveKey(bool val) {
		havekey = val;
	}
	
	public bool GetHaveKey() {
		return havekey;
	}

	public void SetTime(int val) {
		time = val;
	}
	
	public int GetTime() {
		return time;
	}

	public void SetTarget(int val) {
		target = val;
	}
	
	public int GetTarget() {
		return target;
	}


	/// <summary>
	/// pt indexes the ten act slots, 0 to 9.
	/// </summary>
	public void SetAction(int pt, float val) {
		act[pt] = val;
	}
	
	public float GetAction(int pt) {
		return act[pt];
	}

	public void SetJump(Enum.MyJumps val) {
		jump = val;
	}
	
	public Enum.MyJumps GetJump() {
		return jump;
	}

	public void SetLife(int val) {
		life = val;
	}
	
	public int GetLife() {
		return life;
	}

	/// <summary>
	/// pt is 0 to 3; the guard test in OnTriggerStay2D shows which direction each entry blocks.
	/// </summary>
	public void SetGuard(int pt, bool val) {
		guard[pt] = val;
	}
	
	public bool GetGuard(int pt) {
		return guard[pt];
	}

	public void SetDamage(int val) {
		damage = val;
	}
	
	public int GetDamage() {
		return damage;
	}

	public void SetMutekiDamage(int val) {
		mutekid = val;
	}
	
	public int GetMutekiDamage() {
		return mutekid;
	}

	/// <summary>
	/// pt is 0 to 31, the attacker's slot number.
	/// </summary>
	public void SetMutekiAttack(int pt, int val) {
		mutekia[pt] = val;
	}
	
	public int GetMutekiAttack(int pt) {
		return mutekia[pt];
	}

	public void SetDie(bool val) {
		die = val;
	}
	
	public bool GetDie() {
		return die;
	}

	public void SetLavad(bool val) {
		lavad = val;
	}

	public bool GetLavad() {
		return lavad;
	}

	public void SetKilled(int val) {
		killed = val;
	}
	
	public int GetKilled() {
		return killed;
	}

	public void SetConveyor(int val) {
		conv = val;
	}
	
	public int GetConveyor() {
		return conv;
	}

	public void SetHoko(int val) {
		hoko = val;
	}
	
	public int GetHoko() {
		return hoko;
	}

	public void SetSideWall(int val) {
		sidewall = val;
	}
	
	public int GetSideWall() {
		return sidewall;
	}
	
	/*システム変数*/
	public void SetPosX(float val) {
		x = val;
	}
	
	public float GetPosX() {
		return x;
	}

	public void SetPosY(float val) {
		y = val;
	}
	
	public float GetPosY() {
		return y;
	}

	public void SetVecX(float val) {
		vx = val;
	}
	
	public float GetVecX() {
		return vx;
	}

	public void SetVecY(float val) {
		vy = val;
	}
	
	public float GetVecY() {
		return vy;
	}

	public void SetCVecX(float val) {
		cvx = val;
	}
	
	public float GetCVecX() {
		return cvx;
	}

	public void SetCVecY(float val) {
		cvy = val;
	}
	
	public float GetCVecY() {
		return cvy;
	}
	
	public void SetLayer(GameObject val) {
		layer = val;
	}
	
	public GameObject GetLayer() {
		return layer;
	}
	
	public void SetParent(int pt, GameObject val) {
		parent[pt] = val;
	}
	
	public GameObject GetParent(int pt) {
		return parent[pt];
	}

	public void SetPosCardX(float val) {
		cardx = val;
	}
	
	public float GetPosCardX() {
		return cardx;
	}

	public void SetPosCardY(float val) {
		cardy = val;
	}
	
	public float GetPosCardY() {
		return cardy;
	}

	public void SetAnimeChara(int val) {
		anchr = val;
	}

	public int GetAnimeChara() {
		return anchr;
	}

	/// <summary>
	/// antime has a single entry, so pt must be 0.
	/// </summary>
	public void SetAnimeTime(int pt, int val) {
		antime[pt] = val;
	}
	
	public int GetAnimeTime(int pt) {
		return antime[pt];
	}
	
	/// <summary>
	/// pt is 0 to 8 as laid out in UpdateHit, which replaces the whole array.
	/// </summary>
	public void SetBGHitX(int pt, float val) {
		bghitx[pt] = val;
	}
	
	public float GetBGHitX(int pt) {
		return bghitx[pt];
	}
	
	public void SetBGHitY(int pt, float val) {
		bghity[pt] = val;
	}
	
	public float GetBGHitY(int pt) {
		return bghity[pt];
	}
	
	public void SetObjectHitX(float val) {
		obhitx = val;
	}
	
	public float GetObjectHitX() {
		return obhitx;
	}
	
	public void SetObjectHitY(float val) {
		obhity = val;
	}

	public float GetObjectHitY() {
		return obhity;
	}

	public void SetObjectHitW(float val) {
		obhitw = val;
	}
	
	public float GetObjectHitW() {
		return obhitw;
	}

	public void SetObjectHitH(float val) {
		obhith = val;
	}
	
	public float GetObjectHitH() {
		return obhith;
	}

	public void SetEdge(Enum.EnemyEdges val) {
		edge = val;
	}
	
	public Enum.EnemyEdges GetEdge() {
		return edge;
	}

	public Game_SpHitBG GetSHB() {
		return SHB;
	}
	
	/// <summary>
	/// Mid-height of probes 0 and 1, which UpdateHit sets both to the start y, so this equals that
	/// start y; riders are placed at lift y minus this.
	/// </summary>
	public float GetLiftHeight() {
		return (bghity[0] + bghity[1]) / 2f;
	}

	/// <summary>
	/// id -10 or lower marks an assist object: counter -(id + 10) is lowered but not below 0, so id
	/// -12 uses slot 2. id -1 has no bookkeeping. Other ids belong to field block eb_id: a key
	/// holder frees its block only when not beaten, and the rest always free it and, when beaten,
	/// set a respawn value of 300 (5 × 60).
	/// </summary>
	public void DestroyEnemy(bool beatf) {
		if (id <= -10) {
			Game_EnemyBorn.assistobcnt[-(id + 10)] = Mathf.Max(Game_EnemyBorn.assistobcnt[-(id + 10)] - 1, 0);
		} else if (id != -1) {
			if (havekey) {
				if (!beatf) {
					eb_field.SetEnemyFlag(eb_id, false);
				}
			} else {
				eb_field.SetEnemyFlag(eb_id, false);
				if (beatf) {
					/*何秒待ってから再出現するか*/
					eb_field.SetEnemyReborn(eb_id, 5 * 60);
				}
			}
		}
		
		// destroyflag lets Update and the key pickup skip an object already queued for
		// destruction.
		destroyflag = true;
		Destroy(gameObject);
	}
}
