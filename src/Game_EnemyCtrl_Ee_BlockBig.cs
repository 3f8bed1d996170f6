/*
 * Runs a large block projectile in one of two modes set by act[0]. Mode 0 flies in a straight line
 * without terrain checks and is destroyed after 20 frames. Any other mode moves through SHB. When
 * cvx comes back as a Goal or HitSound exchange value, the block plays a sound, spawns four
 * Ee_BlockPiece fragments with staggered delays, and removes itself. If die is set, it bursts into
 * 16 Ef_Debris instead.
 */
using UnityEngine;
public class Game_EnemyCtrl_Ee_BlockBig : Game_EnemyCtrl
{
	protected override void Unique(){
		if(time == 0){
			// act[1] counts steps of PI/24 and act[2] is the speed; for example act[1]=12 gives
			// PI/2, so cvx is 0 and cvy equals act[2].
			cvx = Mathf.Cos(act[1]/24f*Mathf.PI)*act[2];
			cvy = Mathf.Sin(act[1]/24f*Mathf.PI)*act[2];
		}

		vx = 0f;
		vy = 0f;

		if(!die){
			if(act[0]==0f){
				//CalculateMove
				vx += cvx;
				vy += cvy;
				x += vx;
				y += vy;
				if(time >= 20){
					// Mode 0 ends here after 20 frames, without pieces or sound.
					DestroyEnemy(false);
					return;
				}

			}else{
				//CalculateMovePos
				if(cvx != (float)Enum.MyEnemyExchanges.Goal){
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
				// Each of these values breaks the block; they differ only in the delay order given
				// to the pieces.
				if(cvx == (float)Enum.MyEnemyExchanges.Goal
				|| cvx == (float)Enum.MyEnemyExchanges.GoalSound
				|| cvx == (float)Enum.MyEnemyExchanges.GoalAvoid
				|| cvx == (float)Enum.MyEnemyExchanges.HitSound
				|| cvx == (float)Enum.MyEnemyExchanges.HitSoundAmbush
				){
					//SE
					soundM.sePlay(Enum.SE.At_Block,0.075f*Title_ButtonCtrl.sevol);

					int i,j;
					for(i=-1;i<2;i+=2){
						for(j=-1;j<2;j+=2){
							// i and j each take -1 and 1, so off is 0 to 3, one per quadrant, and
							// each piece sits 8 off centre on both axes.
							int off = Mathf.Max(i,0)*2+Mathf.Max(j,0);
							int tim = 0;

							// Each exchange value assigns the four quadrants a different order of
							// delay slots; Goal matches no case, so every piece gets slot 0.
							switch(cvx){
							case (float)Enum.MyEnemyExchanges.GoalSound:
								switch(off){
								case 0:
									tim = 3;
									break;
								case 1:
									tim = 0;
									break;
								case 2:
									tim = 2;
									break;
								case 3:
									tim = 1;
									break;
								default:
									break;
								}
								break;
							case (float)Enum.MyEnemyExchanges.GoalAvoid:
								switch(off){
								case 0:
									tim = 5;
									break;
								case 1:
									tim = 6;
									break;
								case 2:
									tim = 4;
									break;
								case 3:
									tim = 7;
									break;
								default:
									break;
								}
								break;
							case (float)Enum.MyEnemyExchanges.HitSound:
								switch(off){
								case 0:
									tim = 6;
									break;
								case 1:
									tim = 7;
									break;
								case 2:
									tim = 1;
									break;
								case 3:
									tim = 0;
									break;
								default:
									break;
								}
								break;
							case (float)Enum.MyEnemyExchanges.HitSoundAmbush:
								switch(off){
								case 0:
									tim = 4;
									break;
								case 1:
									tim = 5;
									break;
								case 2:
									tim = 3;
									break;
								case 3:
									tim = 2;
									break;
								default:
									break;
								}
								break;
							default:
								break;
							}
							// Each slot is 6 frames wide plus a random 1 to 5; for example slot 3
							// gives 19 to 23.
							tim = tim*6+Random.Range(1,6);

							float spd;
							if(Game_WarpJudge.lap==Enum.Laps.Normal){
								spd = 5f;
							}else{
								spd = 6.5f;
							}

							// Each piece receives its quadrant index, delay, lap-dependent speed
							// and 80 as its settings.
							enpEB.EnemyBorn(-1,null,-1,Enum.EnemyNums.Ee_BlockPiece,
							layer,x+obhitx+j*8f,y+obhity+i*8f,
							new GameObject[2]{null,null},
							new float[4]{(float)off,(float)tim,spd,80f},false
							);
						}
					}
					DeadShot();//弾を削除する
					return;
				}
			}

			//CalculateSprite
			anchr = 0;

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
			}
			UpdateSpritePos(0f,0f);

		}else{
			//SE
			soundM.sePlay(Enum.SE.At_Block,0.075f*Title_ButtonCtrl.sevol);

			//破片を16個表示して自壊
			int i,j;
			// i and j take -3, -1, 1 and 3, giving a 4 by 4 grid of debris spaced 8 apart.
			for(i=-3;i<4;i+=2){
				for(j=-3;j<4;j+=2){
					enpEB.EnemyBorn(-1,null,-1,Enum.EnemyNums.Ef_Debris,
					layer,x+obhitx + j*4f,y+obhity+i*4f,
					new GameObject[2]{null,null},
					new float[4]{Random.Range(-48,49)*0.125f,Random.Range(10,34),2f,0f},false
					);
				}
			}
			DeadShot();
		}

	}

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
		if(_settei[3] == 0f){
			// Mode 0 gets hit type None; every other mode gets Enemy.
			enhittype = Enum.EnemyHits.None;
		}else{
			enhittype = Enum.EnemyHits.Enemy;
		}
		athittype = Enum.AttackHits.None;
		atpower = (int)_settei[2];
		jumpweight = Enum.EnemyJumpWeights.VLight;
		bodycolor = Enum.EnemyBodyColors.Black;
		bodycolorcnt = 0;
		bodyblackcnt = 0;
		bodywhitecnt = 0;
		hitbevel = false;
		cliff = Enum.EnemyCliffs.None;
		edge = Enum.EnemyEdges.Screen;
		UpdateHit(-15f,0f,14f,-15f,0f,14f,0f,0f,30f,30f);//上下左右の当たり判定座標を更新

		//アクション
		x += 0f;
		y += 0f;
		// act[0] is the mode from _settei[3], act[1] the angle step from _settei[0], and act[2]
		// the speed from _settei[1]; _settei[2] was used above as the attack power.
		act = new float[10]{_settei[3],_settei[0],_settei[1],0f,0f,0f,0f,0f,0f,0f};
		jump = Enum.MyJumps.Jump;
		life = 1;
		hoko = 1;
		sidewall = 0;

		//画像

		Chr = _Chr;
		antime = new int[1]{-1};
		anchr = 0;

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
		}
		UpdateSpritePos(0f,0f);
		enSR.color = new Color(1f,1f,1f,1f);
		UpdatePos();

	}

}
