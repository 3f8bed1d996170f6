/*
 * Moves an enemy 1 unit per frame in its facing direction while steering vertically toward the
 * target player's height, using the shared SpHitBG background collision. EBUnique sets its stats,
 * takes its facing from settings and snaps it once through SpHitBG. Unique aims on its first call
 * and re-aims every 90 frames while in the Stand jump state. It also alternates two sprites.
 */
using UnityEngine;


public class Game_EnemyCtrl_Hecchi : Game_EnemyCtrl {

	protected override void	Unique() {

		if( time == 0 ) {
			cvx = 0f;
			if( Game_WarpJudge.lap == Enum.Laps.Normal ) {
				// Mathf.Sign returns 1 for zero or above, so a target at the same height still
				// sends it toward +y; speed is 2 on the Normal lap and 2.5 otherwise.
				cvy = Mathf.Sign( myMC[target].GetPosY() - y ) * 2f;
			} else {
				cvy = Mathf.Sign( myMC[target].GetPosY() - y ) * 2.5f;
			}
			act[2] = 0f;
		}

		vx = 0;
		vy = 0;

		if( !die ) {
			
			// Speed is corrected and re-aiming is done only in the Stand jump state.
			if( (int) jump == (int) Enum.MyJumps.Stand ) {

				if( Game_WarpJudge.lap == Enum.Laps.Normal ) {
					// If collision changed cvy's size, this restores it and keeps the sign; a cvy
					// of 0 becomes +2.
					if( Mathf.Abs( cvy ) != 2f ) {
						cvy = Mathf.Sign( cvy ) * 2f;
					}
				} else {
					if( Mathf.Abs( cvy ) != 2.5f ) {
						cvy = Mathf.Sign( cvy ) * 2.5f;
					}
				}

				// Re-aims at time 90, 180, 270 and so on.
				if( time > 0 && time % 90 == 0 ) {
					if( Game_WarpJudge.lap == Enum.Laps.Normal ) {
						cvy = Mathf.Sign( myMC[target].GetPosY() - y ) * 2f;
					} else {
						cvy = Mathf.Sign( myMC[target].GetPosY() - y ) * 2.5f;
					}
				}
			}

			// Horizontal speed is rebuilt from hoko each frame, so a turn returned by SpHitBG
			// shows up on the next frame.
			cvx = 1f * hoko;

			vx += cvx;
			vy += cvy;

			// SpHitBG resolves the move against the background and returns every kinematic value
			// through its ret_ fields, which must all be copied back.
			SHB.SpHitBG( num,
				x, y, vx, vy, cvx, cvy,
				layer, hoko, jump, conv,
				bghitx, bghity, obhitx, obhity, obhitw, obhith,
				borningflag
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

			// antime cycles 0 to 11, giving sprite 0 for six frames and then sprite 1 for six.
			antime[0] = ( antime[0] + 1 ) % 12;
			anchr = antime[0] / 6;

			if( anchr == -1 ) {
				enSR.sprite = noneChr;
				enSR.flipX = false;
				enSR.flipY = false;
			} else {
				enSR.sprite = Chr[anchr % 100];
				// Facing left (hoko -1) toggles the X flip.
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
		bodycolorcnt = 2;
		bodyblackcnt = 0;
		bodywhitecnt = 2;
		hitbevel = false;
		cliff = Enum.EnemyCliffs.Turn;
		edge = Enum.EnemyEdges.Screen;

		UpdateHit( -8f, 0f, 7f, -12f, 0f, 11f, 0f, 0f, 16f, 24f );

		x = x + 0f;
		y = y + 0f;
		
		act = new float[] {
			0f,
			0f,
			0f,
			0f,
			0f,
			0f,
			0f,
			0f,
			0f,
			0f,
		};
		jump = Enum.MyJumps.Stand;

		life = 40;
		// Facing comes from _settei[0]; only -1 flips the sprite.
		hoko = (int) _settei[0];
		sidewall = 0;

		//___________________________________________________________________

		Chr = _Chr;
		antime = new int[] { -1 };
		anchr = 0;
		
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

		// One collision pass, with zero horizontal speed and vertical speed -pffd, places it
		// against the background at spawn; only position, layer, facing, jump state and conv are
		// kept.
		SHB.SpHitBG( num,
			x, y, 0, -pffd, 0, 0,
			layer,  hoko,  jump, 0,
			bghitx, bghity, obhitx, obhity, obhitw, obhith,
			borningflag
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
