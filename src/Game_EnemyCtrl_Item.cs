/*
 * Runs a pickup item whose type is in act[0]: Key, LifeS, LifeL, Dougi or VanishKey. It either
 * falls under gravity with background collision or drifts by cvx/cvy, and it cycles its sprites. A
 * VanishKey has a lifetime in act[3]; when that runs out it hurts every enabled player who is not
 * invulnerable, spawns a clash effect and removes itself. EBUnique sizes the hitbox by type and
 * decides from _settei[1] whether the item falls. On its first call, Unique reads act[1] and
 * act[2] as a launch velocity and then clears them.
 */
using UnityEngine;


public class Game_EnemyCtrl_Item : Game_EnemyCtrl {


	protected override void Unique() {
		
		if( time == 0 ) {
			// A falling item is launched on its first frame: act[1] times 0.25 horizontally and
			// act[2] times pffd vertically, so act[2] = 8 gives cvy = 2.
			if( hitbevel ) {
				cvx = act[1] * 0.25f;
				cvy = act[2] * pffd;
				jump = Enum.MyJumps.Jump;
			}
			// Cleared so the launch values are used only once.
			act[1] = 0f;
			act[2] = 0f;
			
			if( act[0] == (float) Enum.EnemyItemTypes.VanishKey ) {
				// The lifetime is 240 frames, 75 less on the Extra lap and 45 less again with both
				// players enabled; Extra with two players gives 120.
				act[3] = 240f;
				if( Game_WarpJudge.lap == Enum.Laps.Extra ) {
					act[3] =act[3] - 75f;
				}
				if( myMC[0].GetEnabled( true ) && myMC[1].GetEnabled( true ) ) {
					act[3] = act[3] - 45f;
				}
			}
		}

		vx = 0;
		vy = 0;

		if( !die ) {

			// Once time reaches the lifetime, the key bursts this frame.
			if( act[0] == (float) Enum.EnemyItemTypes.VanishKey && time >= act[3] ) {
				for( int j = 0; j < 2; j++ ) {
					// A player is hurt only when enabled and no longer invulnerable, and only
					// while this item's own damage counter is 0 or less.
					if( myMC[j].GetEnabled( true ) && myMC[j].GetMutekiDamage() <= 0 && damage <= 0 ) {
						soundM.sePlay( Enum.SE.Pl_Damage, 0.075f * Title_ButtonCtrl.sevol );
						// Life drops by atpower (240) and is clamped at 0.
						Game_WarpJudge.pllife[j] = Mathf.Max(
							Game_WarpJudge.pllife[j] - atpower,
							0
						);
						bgWJ.DrawGuage( j );
						// Any attack in progress is cancelled before the hurt or defeat state is
						// set.
						myMC[j].SetAttackNum( Enum.MyAttackNums.None );
						myMC[j].SetAttackTime( 0 );
						myMC[j].SetAttackWalkLock( false );
						myMC[j].SetAttackDualFallLock( false );
						myMC[j].SetAttackHeat( 0 );

						// A survivor gets 20 frames of damage and 76 of invulnerability; a player
						// at 0 life is set to Jump and Defeat with no horizontal speed.
						if( Game_WarpJudge.pllife[j] > 0 ) {
							myMC[j].SetDamage( 20 );
							myMC[j].SetMutekiDamage( 76 );
						} else {
							myMC[j].SetJump( Enum.MyJumps.Jump );
							myMC[j].SetDie( Enum.MyDies.Defeat );
							myMC[j].SetCVecX( 0f );
						}
					}
				}

				enpEB.EnemyBorn(
					-1, null, -1,
					Enum.EnemyNums.Ef_Clash, layer, x + obhitx, y + obhity,
					new GameObject[]{ null, null },
					new float[]{ 0f, 0f, 3f, -1f, 0f }, false
				);

				DeadShot();

			} else {

				// A falling item runs through AddGravity, HitConv and OffsetLift before the
				// SpHitBG pass; other items just drift by cvx/cvy.
				if( hitbevel ) {
					AddGravity( pffl, pffd );
					HitConv();
					OffsetLift();

					vx += cvx;
					vy += cvy;
					
					SHB.SpHitBG( num,
						x, y, vx, vy, cvx, cvy,
						layer,  hoko,  jump, conv,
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
					
				} else {
					vx += cvx;
					vy += cvy;
					
					x += vx;
					y += vy;
				}

				//チカチカするとこ
				antime[0] = ( antime[0] + 1 ) % 30;
				
				if( act[0] == (float) Enum.EnemyItemTypes.VanishKey ) {
					// The blink rate rises in thirds of the lifetime. With act[3] = 240, frames
					// below 80 show sprite 0 with sprite 1 on 2 of every 30. Frames below 160 show
					// sprite 8 with sprite 1 on 2 of every 15. After that, sprite 9 shows with
					// sprite 1 on 2 of every 10.
					if( time < act[3] / 3f ) {
						if( antime[0] < 28 ) {
							anchr = 0;
						} else {
							anchr = 1;
						}
					} else if( time < act[3] / 3f * 2f ) {
						if( antime[0] % 15 < 13 ) {
							anchr = 8;
						} else {
							anchr = 1;
						}
					} else {
						if( antime[0] % 10 < 8 ) {
							anchr = 9;
						} else {
							anchr = 1;
						}
					}
				} else {
					// This second advance steps antime by 2, so starting from -1 it runs through
					// the odd values 1 to 29. It reaches 28 or more on one frame in 15, and that
					// frame shows sprite type * 2 + 1.
					antime[0] = ( antime[0] + 1 ) % 30;
					anchr = antime[0] / 28 + (int) act[0] * 2;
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
			}

		} else {

			// When killed, it spawns a hit effect and removes itself; no other effect happens
			// here.
			enpEB.EnemyBorn(
				-1, null, -1,
				Enum.EnemyNums.Ef_Hit, layer, x + obhitx, y + obhity,
				new GameObject[]{ null, null },
				new float[]{ 0f, 0f, 3f, 0f }, false
			);

			DeadShot();
		}
	}





	protected override void	EBUnique( ref int _id, ref Game_FieldCtrl _eb_field, ref int _eb_id, ref Enum.EnemyNums _num, ref GameObject _layer, ref float _x, ref float _y, ref GameObject[] _parent, ref float[] _settei, ref bool _havekey, ref Sprite[] _Chr ) { //持ち越し変数をcsに引数として渡す

		pffl = 20f;
		pffd = 0.25f;
		pfsh = new float[]{ 36f, 54f };
		enhittype = Enum.EnemyHits.Enemy;
		athittype = Enum.AttackHits.None;
		// atpower is the damage the VanishKey deals when it expires.
		atpower = 240;
		jumpweight = Enum.EnemyJumpWeights.VLight;
		bodycolor = Enum.EnemyBodyColors.Black;
		bodycolorcnt = 0;
		bodyblackcnt = 0;
		bodywhitecnt = 0;
		// A _settei[1] of -100 marks an item that stays put; any other value makes it fall and
		// collide.
		hitbevel = ( _settei[1] != -100f );
		cliff = Enum.EnemyCliffs.None;
		edge = Enum.EnemyEdges.Field;

		// A type with no case here gets no UpdateHit call.
		switch( (Enum.EnemyItemTypes) _settei[0] ) {
			case Enum.EnemyItemTypes.Key:
			case Enum.EnemyItemTypes.VanishKey:
			UpdateHit( -6f, 0f, 5f, -8f, 0f, 7f, 0f, 0f, 20f, 24f );
			break;
			
			case Enum.EnemyItemTypes.LifeS:
			UpdateHit( -4f, 0f, 3f, -8f, 0f, 4f, 0f, -1.5f, 16f, 21f );
			break;
			
			case Enum.EnemyItemTypes.LifeL:
			UpdateHit( -8f, 0f, 7f, -8f, 0f, 7f, 0f, 0f, 24f, 24f );
			break;
			
			case Enum.EnemyItemTypes.Dougi:
			UpdateHit( -7f, 0f, 6f, -8f, 0f, 7f, 0f, 0f, 22f, 24f );
			break;
		}
		x = x + 0f;
		y = y + 0f;
		
		act = new float[] {
			_settei[0],//キー,LifeS,LifeL,ドウギ
			_settei[1],//落下地面あり
			_settei[2],//かくし設定→落ちないように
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
		
		// Each other type uses sprites type * 2 and type * 2 + 1; VanishKey starts on sprite 0.
		if( _settei[0] == (float) Enum.EnemyItemTypes.VanishKey ) {
			anchr = 0;
		} else {
			anchr = (int) _settei[0] * 2;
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

		// Only falling items get the spawn-time collision pass.
		if( hitbevel ) {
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
		}

		UpdatePos();
	}
}
