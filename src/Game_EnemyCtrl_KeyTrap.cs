/*
 * An invisible spawner with no collider that, from frame 128 on, keeps one VanishKey in play while
 * key is below misskey. It picks one of ten fixed tile spots at random, avoiding spots near an
 * enabled player, and spawns a clash effect and the key there. It keeps the key's GameObject in
 * parent[0]. Its DeadZako override counts act[2] down and cleans up only when act[2] equals 2000.
 */
using UnityEngine;


public class Game_EnemyCtrl_KeyTrap : Game_EnemyCtrl {

	protected override void	Unique() {
		
		if( time == 0 ) {
			act[1] = 0f;
			act[2] = 0f;
		}

		vx = 0;
		vy = 0;

		if( !die ) {

			if( time >= 128 ) {
				// parent[0] holds the last spawned key; Unity's == treats a destroyed object as
				// null, so a new key appears once that one is gone.
				if( Game_WarpJudge.key < Game_WarpJudge.misskey && parent[0] == null ) {

					int i, j;
					int tx = 0;
					int ty = 0;
					// Up to 1024 random draws are made; if none is accepted, the last one drawn is
					// used.
					for( i = 0; i < 1024; i++ ) {
						j = Random.Range( 0, 10 );
						switch( j ) {
							// These are tile coordinates; a spot's centre is (t + 1.5) * 16, so tx
							// 2, ty 11 is (56, 200).
							case 0: tx = 2; ty = 11; break;	case 1: tx = 5; ty = 8;  break;
							case 2: tx = 8; ty = 12; break;	case 3: tx = 3; ty = 3;  break;
							case 4: tx = 13; ty = 5; break;	case 5: tx = 17; ty = 9;  break;
							case 6: tx = 20; ty = 12; break;	case 7: tx = 22; ty = 7;  break;
							case 8: tx = 18; ty = 3; break;	case 9: tx = 9;  ty = 3;  break;
						}

						// When every enabled player is within 32 of (344, 216), spots 0 and 2 are
						// redrawn; a disabled player counts as inside.
						if( !myMC[0].GetEnabled( true ) || ( Mathf.Abs( myMC[0].GetPosX() - 344f ) < 32f && Mathf.Abs( myMC[0].GetPosY() - 216f ) < 32f ) ) {
							if( !myMC[1].GetEnabled( true ) || ( Mathf.Abs( myMC[1].GetPosX() - 344f ) < 32f && Mathf.Abs( myMC[1].GetPosY() - 216f ) < 32f ) ) {
								switch( j ) {
									case 0: continue; case 2: continue;
								}
							}
						}

						// The spot is accepted when every enabled player is at least 32 from its
						// centre on the X or the Y axis.
						if( ( !myMC[0].GetEnabled( true ) || Mathf.Abs( myMC[0].GetPosX() - ( (float) tx + ( 1.5f ) ) * 16f ) >= 32f || Mathf.Abs( myMC[0].GetPosY() - ( (float) ty + ( 1.5f ) ) * 16f ) >= 32f ) && ( !myMC[1].GetEnabled( true ) || Mathf.Abs( myMC[1].GetPosX() - ( (float) tx + ( 1.5f ) ) * 16f ) >= 32f || Mathf.Abs( myMC[1].GetPosY() - ( (float) ty + ( 1.5f ) ) * 16f ) >= 32f ) ) {
							break;
						}
					}

					enpEB.EnemyBorn(
						-1, null, -1,
						Enum.EnemyNums.Ef_Clash, layer, ( (float)tx + ( 1.5f ) ) * 16f, ( (float) ty + ( 1.5f ) ) * 16f,
						new GameObject[]{ null, null },
						new float[]{ 0f, 0f, 3f, -1f, 0f }, false
					);

					// A _settei[1] of -100 makes the key stay in place instead of falling.
					parent[0] = enpEB.EnemyBorn(
						-1, null, -1,
						Enum.EnemyNums.Item, layer, ( (float)tx + ( 1.5f ) ) * 16f, ( (float) ty + ( 1.5f ) ) * 16f,
						new GameObject[]{ null, null },
						new float[]{ (float) Enum.EnemyItemTypes.VanishKey, -100f, 0f }, false
					);
				}
			}

			vx += cvx;
			vy += cvy;

			x += vx;
			y += vy;

			// The trap is never drawn.
			anchr = -1;
			if( anchr == -1 ) {
				enSR.sprite = noneChr;
				enSR.flipX = false;
				enSR.flipY = false;
				return;
			}
			enSR.sprite = Chr[anchr % 100];
			enSR.flipX = ( ( anchr / 100 ) % 2 == 1 );
			enSR.flipY = ( ( anchr / 200 ) % 2 == 1 );

		} else {
			DeadZako();
		}
	}



	protected override void	EBUnique( ref int _id, ref Game_FieldCtrl _eb_field, ref int _eb_id, ref Enum.EnemyNums _num, ref GameObject _layer, ref float _x, ref float _y, ref GameObject[] _parent, ref float[] _settei, ref bool _havekey, ref Sprite[] _Chr ) { //持ち越し変数をcsに引数として渡す

		pffl = 20f;
		pffd = 0.25f;
		pfsh = new float[]{ 36f, 54f };
		enhittype = Enum.EnemyHits.None;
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

		// The collider component is disabled, on top of hit type None.
		enBC.enabled = false;

		x = x + 0f;
		y = y + 0f;
		
		act = new float[] {
			0f, //ない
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

		life = 1;
		hoko = 1;
		sidewall = 0;

		//___________________________________________________________________

		Chr = _Chr;
		antime = new int[] { -1 };
		
		anchr = -1;
		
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

		UpdatePos();
	}




	/// <summary>
	/// act[2] drops by one per call; removal happens only on the call where it equals exactly 2000,
	/// and otherwise the trap keeps drifting by cvx/cvy.
	/// </summary>
	protected override void	DeadZako() {
		act[2] = act[2] - 1;
		if( act[2] == 2000f && havekey ) {
			Game_EnemyBorn.havekeycnt = Game_EnemyBorn.havekeycnt - 1; //一致したらフラグオフ
		}

		if( act[2] == 2000f ) {
			// An item drops only when a killer is recorded and act[1] is below 2.
			if( killed != -1 && act[1] < 2f ) {
				DropItem( killed );
			}
			cvx = 0;
			cvy = 0;
			
			// DestroyEnemy is told whether the trap was killed; the return skips the movement
			// below.
			DestroyEnemy( ( killed != -1 ) );

			return;
		}

		vx = vx + cvx;
		vy = vy + cvy;
		
		x = x + vx;
		y = y + vy;
		
		UpdatePos();
	}
}
