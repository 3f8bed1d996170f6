/*
 * Drives a goal object of type In or Out, held in act[0], as a small state machine: act[1] holds
 * the state and act[2] a frame timer, and each state and timer value is turned into a door sprite.
 * EBUnique sets up an inert hitbox, picks a first sprite from the same global warp state, and
 * spawns an Ee_GoalLock parented to this object. On its first call, Unique picks the starting
 * state from Game_WarpJudge.key against misskey (In) or from warppoint[0] (Out). After that it
 * advances the timer and redraws each frame.
 */
using UnityEngine;


public class Game_EnemyCtrl_Goal : Game_EnemyCtrl {


	protected override void	Unique() {

		// On the first call only the state is chosen; act[2] then counts down from the value set
		// here.
		if( time == 0 ) {

			switch( (Enum.EnemyGoalTypes) act[0] ) {
				case Enum.EnemyGoalTypes.In:
				// In starts locked with a 35-frame timer while key is below misskey; otherwise it
				// opens at once with the timer at 0.
				if( Game_WarpJudge.key < Game_WarpJudge.misskey ) {
					act[1] = (float) Enum.EnemyGoalMoves.InLock;
					act[2] = 35f;
				} else {
					act[1] = (float) Enum.EnemyGoalMoves.Open;
					act[2] = 0f;
				}
				break;
				case Enum.EnemyGoalTypes.Out:
				// OutLock and Close both start at 95, but only Close ever decrements it.
				if( Game_WarpJudge.warppoint[0] == -1 ) { //ワープとして使われてない場合
					act[1] = (float) Enum.EnemyGoalMoves.OutLock;
					act[2] = 95f;
				} else {
					act[1] = (float) Enum.EnemyGoalMoves.Close;
					act[2] = 95f;
				}
				break;
			}
		}

		// The goal has no speed of its own: velocity is cleared each frame, so only cvx/cvy can
		// shift it.
		vx = 0;
		vy = 0;

		switch( (Enum.EnemyGoalMoves) act[1] ) {
			case Enum.EnemyGoalMoves.InLock:
			// InLock freezes its timer until key reaches misskey, then counts 35 frames and
			// switches to Open with the timer at 0.
			if( Game_WarpJudge.key >= Game_WarpJudge.misskey ) {
				act[2]--;

				if( act[2] <= 0f ) {
					act[1] = (float) Enum.EnemyGoalMoves.Open;
					act[2] = 0f;
				}
			}
			break;

			case Enum.EnemyGoalMoves.Open:
			// Open keeps decrementing below 0 and has no end state.
			act[2]--;
			break;

			case Enum.EnemyGoalMoves.Close:
			act[2]--;

			// Starting from the integer 95, the timer hits exactly 70 once, so the close sound
			// plays once, as the closing frames begin.
			if( act[2] == 70f ) {
				soundM.sePlay( Enum.SE.Pl_DoorClose, 0.075f * Title_ButtonCtrl.sevol );
			}
			break;
		}

		vx += cvx;
		vy += cvy;
		x += vx;
		y += vy;
		
		// Sprite selection is skipped once die is set.
		if( !die ) {
			switch( (Enum.EnemyGoalMoves) act[1] ) {
				case Enum.EnemyGoalMoves.InLock:
				// Smoke stays up until the timer is 2 or less, which only happens after the key
				// condition lets it count.
				if( act[2] > 2f ) {
					anchr = (int) Enum.EnemyGoalChrs.Smoke;
				} else {
					anchr = (int) Enum.EnemyGoalChrs.Door;
				}
				break;

				// Show is never assigned in this class; it renders as smoke.
				case Enum.EnemyGoalMoves.Show:
				anchr = (int) Enum.EnemyGoalChrs.Smoke;
				break;

				case Enum.EnemyGoalMoves.Open:
				if( act[2] > 8f ) {
					// Above 8, each sprite lasts four frames: 37 gives (37-8-1)/4 = 7, smoke, and
					// 9 to 12 give 0, Open_2. Values over 40 match no case and keep the previous
					// sprite.
					switch( ((int) act[2] - 8 - 1) / 4 ) { //最初の分＝1
						case 7: anchr = (int) Enum.EnemyGoalChrs.Smoke; break;		case 6: anchr = (int) Enum.EnemyGoalChrs.Open_8; break;
						case 5: anchr = (int) Enum.EnemyGoalChrs.Open_7; break;		case 4: anchr = (int) Enum.EnemyGoalChrs.Open_6; break;
						case 3: anchr = (int) Enum.EnemyGoalChrs.Open_5; break;		case 2: anchr = (int) Enum.EnemyGoalChrs.Open_4; break;
						case 1: anchr = (int) Enum.EnemyGoalChrs.Open_3; break;		case 0: anchr = (int) Enum.EnemyGoalChrs.Open_2; break;
						default: break;
					}
				} else {
					anchr = (int) Enum.EnemyGoalChrs.Open_1;
				}
				break;

				case Enum.EnemyGoalMoves.Close:
				// Close counts down from 95: Open_1 until 70, the closing frames, smoke, the door,
				// then OpenLast_2.
				if( act[2] > 70f ) {
					anchr = (int) Enum.EnemyGoalChrs.Open_1;
				} else if( act[2] > 6f ) {
					// Eight frames per sprite: 50 gives (50-6-1)/8 = 5, Open_3, and 7 to 14 give
					// 0, Open_8.
					switch( ((int)act[2] - 6 - 1) / 8 ) {
						case 7: anchr = (int) Enum.EnemyGoalChrs.Open_1; break;		case 6: anchr = (int) Enum.EnemyGoalChrs.Open_2; break;
						case 5: anchr = (int) Enum.EnemyGoalChrs.Open_3; break;		case 4: anchr = (int) Enum.EnemyGoalChrs.Open_4; break;
						case 3: anchr = (int) Enum.EnemyGoalChrs.Open_5; break;		case 2: anchr = (int) Enum.EnemyGoalChrs.Open_6; break;
						case 1: anchr = (int) Enum.EnemyGoalChrs.Open_7; break;		case 0: anchr = (int) Enum.EnemyGoalChrs.Open_8; break;
						default: break;
					}
					
				} else if( act[2] > 4f ) {
					anchr = (int) Enum.EnemyGoalChrs.Smoke;
				} else if( act[2] > 2f ) {
					anchr = (int) Enum.EnemyGoalChrs.Door;
				} else {
					// The timer keeps falling below 0, so the door rests on OpenLast_2.
					anchr = (int) Enum.EnemyGoalChrs.OpenLast_2;
				}
				break;

				case Enum.EnemyGoalMoves.OutLock:
				anchr = (int) Enum.EnemyGoalChrs.OpenLast_2;
				break;
			}

			if( anchr == -1 ) {
				enSR.sprite = noneChr;
				enSR.flipX = false;
				enSR.flipY = false;
			} else {
				// anchr packs a sprite index with flip bits: anchr % 100 indexes Chr, an odd
				// hundreds digit flips X, and an odd anchr / 200 flips Y.
				enSR.sprite = Chr[anchr % 100];
				enSR.flipX = ( ( anchr / 100 ) % 2 == 1 );
				enSR.flipY = ( ( anchr / 200 ) % 2 == 1 );
			}
			UpdateSpritePos( 0, 0 );
		}
	}





	/// <summary>
	/// Per-spawn setup: a 2 by 2 hitbox that deals no damage, one life, and a position raised 8
	/// above the spawn point.
	/// </summary>
	protected override void	EBUnique( ref int _id, ref Game_FieldCtrl _eb_field, ref int _eb_id, ref Enum.EnemyNums _num, ref GameObject _layer, ref float _x, ref float _y, ref GameObject[] _parent, ref float[] _settei, ref bool _havekey, ref Sprite[] _Chr ) { //持ち越し変数をcsに引数として渡す

		pffl = 20f;
		pffd = 0.25f;
		pfsh = new float[]{ 36f, 54f };
		enhittype = Enum.EnemyHits.Enemy;
		athittype = Enum.AttackHits.None;
		atpower = 0;
		jumpweight = Enum.EnemyJumpWeights.VLight;
		bodycolor = Enum.EnemyBodyColors.Black;
		bodycolorcnt = 0;
		bodyblackcnt = 0;
		bodywhitecnt = 0;
		hitbevel = false;
		cliff = Enum.EnemyCliffs.None;
		edge = Enum.EnemyEdges.Field;

		UpdateHit( -1f, 0f, 0f, -1f, 0f, 0f, 0f, 0f, 2f, 2f );

		x = x + 0f;
		y = y + 8f;
		
		// act[0] keeps the In/Out type from settings; act[1] and act[2] are filled in by the first
		// Unique call.
		act = new float[] {
			_settei[0],//In,Out
			0f, //何状態か
			0f, //時間管理
			0f,
			0f,
			0f,
			0f,
			0f,
			0f,
			0f,
		};
		jump = Enum.MyJumps.Stand;

		life = 1;
		hoko = 1;
		sidewall = 0;

		//___________________________________________________________________

		Chr = _Chr;
		antime = new int[] { -1 };

		// The first sprite comes from the type and warp state: Out shows Open_1 when warppoint[0]
		// is -1 and OpenLast_2 otherwise, until Unique redraws it.
		switch( (Enum.EnemyGoalTypes) _settei[0] ) {
			case Enum.EnemyGoalTypes.In:
			anchr = (int) Enum.EnemyGoalChrs.Smoke;
			break;

			case Enum.EnemyGoalTypes.Out:
			if( Game_WarpJudge.warppoint[0] == -1 ) { //ワープとして使われてない場合
				anchr = (int) Enum.EnemyGoalChrs.Open_1;
			} else {
				anchr = (int) Enum.EnemyGoalChrs.OpenLast_2;
			}
			break;
		}

		if( anchr == -1 ) {
			enSR.sprite = noneChr;
			enSR.flipX = false;
			enSR.flipY = false;
		} else {
			enSR.sprite = Chr[anchr % 100];
			enSR.flipX = ( ( anchr / 100 ) % 2 == 1 );
			enSR.flipY = ( ( anchr / 200 ) % 2 == 1 );
		}
		UpdateSpritePos( 0, 0 );
		enSR.color = new Color( 1f, 1f, 1f, 1f );
		enSR.sortingOrder =  347;

		// Spawns an Ee_GoalLock whose first parent is this object, placed at the hitbox offset
		// plus 8 more above the already raised y.
		enpEB.EnemyBorn( -1, null, -1, Enum.EnemyNums.Ee_GoalLock, layer, x + obhitx, y + obhity + 8f, new GameObject[]{ gameObject, null }, new float[1], false );

		UpdatePos();
	}
}
