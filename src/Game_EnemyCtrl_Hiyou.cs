/*
 * Moves an enemy in a straight line in one of four directions at a fixed speed, with no background
 * collision. act[0] holds the direction. It is either fixed by settings or, for TargetVer and
 * TargetHor, resolved on the first Unique call toward the target player and stored back as Up,
 * Down, Right or Left. That stored direction also selects the four-sprite animation. EBUnique
 * leaves it invisible until Unique first draws it.
 */
using UnityEngine;


public class Game_EnemyCtrl_Hiyou : Game_EnemyCtrl {

	protected override void	Unique() {

		if( time == 0 ) {

			switch( (Enum.EnemyHiyouHokos) act[0] ) {
				// The target variants take their direction from the sign of the target offset;
				// Mathf.Sign treats 0 as 1, giving Up or Right. The cvx/cvy set here are replaced
				// by the lap switch below.
				case Enum.EnemyHiyouHokos.TargetVer:
				cvx = 0f;
				cvy = Mathf.Sign( myMC[target].GetPosY() - y ) * 2f;
				if( (int) Mathf.Sign( myMC[target].GetPosY() - y ) == 1 ) {
					act[0] = (float) Enum.EnemyHiyouHokos.Up;
				} else {
					act[0] = (float) Enum.EnemyHiyouHokos.Down;
				}
				break;

				case Enum.EnemyHiyouHokos.TargetHor:
				cvx = Mathf.Sign( myMC[target].GetPosX() - x ) * 2f;
				cvy = 0f;
				if( (int) Mathf.Sign( myMC[target].GetPosX() - x ) == 1 ) {
					act[0] = (float) Enum.EnemyHiyouHokos.Right;
				} else {
					act[0] = (float) Enum.EnemyHiyouHokos.Left;
				}
				break;
			}
			
			// Speed is 3 on the Normal lap and 4 otherwise; Up means +y and Right means +x.
			if( Game_WarpJudge.lap == Enum.Laps.Normal ) {
				switch( (Enum.EnemyHiyouHokos) act[0] ) {
					case Enum.EnemyHiyouHokos.Up:
					cvx = 0f;
					cvy = 3f;
					break;

					case Enum.EnemyHiyouHokos.Down:
					cvx = 0f;
					cvy = -3f;
					break;

					case Enum.EnemyHiyouHokos.Right:
					cvx = 3f;
					cvy = 0f;
					break;

					case Enum.EnemyHiyouHokos.Left:
					cvx = -3f;
					cvy = 0f;
					break;
				}
			} else {
				switch( (Enum.EnemyHiyouHokos) act[0] ) {
					case Enum.EnemyHiyouHokos.Up:
					cvx = 0f;
					cvy = 4f;
					break;

					case Enum.EnemyHiyouHokos.Down:
					cvx = 0f;
					cvy = -4f;
					break;

					case Enum.EnemyHiyouHokos.Right:
					cvx = 4f;
					cvy = 0f;
					break;

					case Enum.EnemyHiyouHokos.Left:
					cvx = -4f;
					cvy = 0f;
					break;
				}
			}
		}

		vx = 0;
		vy = 0;

		if( !die ) {
			vx += cvx;
			vy += cvy;

			// Position is moved directly, so walls are not tested.
			x += vx;
			y += vy;

			// In this 16-frame cycle, the first half counts up with antime / 4 from one base and
			// the second half counts back with (15 - antime) / 4 from a flipped base.
			antime[0] = ( antime[0] + 1 ) % 16;

			switch( (Enum.EnemyHiyouHokos) act[0] ) {
				case Enum.EnemyHiyouHokos.Up:
					if( antime[0] < ( 16 / 2 ) ) {
						// Up: antime 0-3 gives sprite 3, 4-7 sprite 4, 8-11 gives 105 (sprite 5
						// flipped X), and 12-15 gives 104 (sprite 4 flipped X).
						anchr = antime[0] / 4 + 3;
					} else {
						anchr = ( 16 - 1 - antime[0] ) / 4 + 104;
					}
				break;

				case Enum.EnemyHiyouHokos.Down:
				if( antime[0] < ( 16 / 2 ) ) {
					// 303 and 304 flip both axes; 205 and 204 flip Y only.
					anchr = antime[0] / 4 + 303;
				} else {
					anchr = (  16 - 1 - antime[0] ) / 4 + 204;
				}
				break;

				case Enum.EnemyHiyouHokos.Right:
				if( antime[0] < ( 16 / 2 ) ) {
					// Right plays 0 and 1, then 202 and 201 flipped Y.
					anchr = antime[0] / 4;
				} else {
					anchr = ( 16 - 1 - antime[0] ) / 4 + 201;
				}
				break;

				case Enum.EnemyHiyouHokos.Left:
				if( antime[0] < ( 16 / 2 ) ) {
					// 300 and 301 flip both axes; 102 and 101 flip X.
					anchr = antime[0] / 4 + 300;
				} else {
					anchr = ( 16 - 1 - antime[0] ) / 4 + 101;
				}
				break;
			}
			if( anchr == -1 ) {
				enSR.sprite = noneChr;
				enSR.flipX = false;
				enSR.flipY = false;
			} else {
				enSR.sprite = Chr[anchr % 100];
				// With hoko at its spawn value of 1, flips come only from anchr.
				enSR.flipX = ( ( ( anchr / 100 ) % 2 == 1 ) ^ ( hoko == -1 ) );
				enSR.flipY = ( ( anchr / 200 ) % 2 == 1 );
			}
			UpdateSpritePos( 0, 0 );
		} else {
			DeadZako();
		}
	}





	protected override void	EBUnique( ref int _id, ref Game_FieldCtrl _eb_field, ref int _eb_id, ref Enum.EnemyNums _num, ref GameObject _layer, ref float _x, ref float _y, ref GameObject[] _parent, ref float[] _settei, ref bool _havekey, ref Sprite[] _Chr ) { //持ち越し変数をcsに引数として渡す

		pffl = 20f;
		pffd = 0.25f;
		pfsh = new float[]{ 36f, 54f };
		enhittype = Enum.EnemyHits.Enemy;
		athittype = Enum.AttackHits.Damage;
		atpower = 120;
		jumpweight = Enum.EnemyJumpWeights.Light;
		bodycolor = Enum.EnemyBodyColors.Yellow;
		bodycolorcnt = 1;
		bodyblackcnt = 0;
		bodywhitecnt = 2;
		hitbevel = false;
		cliff = Enum.EnemyCliffs.None;
		edge = Enum.EnemyEdges.Screen;

		UpdateHit( -8f, 0f, 7f, -8f, 0f, 7f, 0f, 0f, 16f, 16f );

		x = x + 0f;
		y = y + 0f;
		
		act = new float[] {
			_settei[0],//0Up,1Down,2Right,3Left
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
		jump = Enum.MyJumps.Jump;

		life = 20;
		hoko = 1;
		sidewall = 0;

		//___________________________________________________________________

		Chr = _Chr;
		antime = new int[] { -1 };
		// anchr -1 draws noneChr, so nothing shows until Unique sets a sprite.
		anchr = -1;

		if( anchr == -1 ) {
			enSR.sprite = noneChr;
			enSR.flipX = false;
			enSR.flipY = false;
		} else {
			enSR.sprite = Chr[anchr % 100];
			enSR.flipX = ( ( ( anchr / 100 ) % 2 == 1 ) ^ ( hoko == -1 ) );
			enSR.flipY = ( ( anchr / 200 ) % 2 == 1 );
		}
		UpdateSpritePos( 0, 0 );
		enSR.color = new Color( 1f, 1f, 1f, 1f );

		UpdatePos();
	}
}
