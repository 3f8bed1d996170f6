/*
 * Moves a flying enemy that homes on its target player, ignoring gravity and background collision.
 * act[3] holds a heading in 48ths of a turn. EBUnique seeds it from the spawn settings. Every
 * fourth frame Unique turns it toward the target, rebuilds velocity from it and picks a
 * directional sprite.
 */
using UnityEngine;

public class Game_EnemyCtrl_Buen : Game_EnemyCtrl {
	protected override void Unique(){
		float spd;

		if(Game_WarpJudge.lap == Enum.Laps.Normal){
			spd = 2.25f;
		}else{
			spd = 2.5f;
		}

		if(time == 0){
			if(act[3] == -1){
				// Atan2 divided by PI and multiplied by 24 gives 7.5-degree steps, so a target
				// straight above gives 12.
				act[3] = Mathf.RoundToInt( Mathf.Atan2(myMC[target].GetPosY() - y , myMC[target].GetPosX() - x) / Mathf.PI * 24 );
			}
			
			cvx = Mathf.Cos(( Mathf.Round(act[3]) )/24 * Mathf.PI) * spd;
			cvy = Mathf.Sin(( Mathf.Round(act[3]) )/24 * Mathf.PI) * spd;
		}

		vx = 0;
		vy = 0;
		
		if(!die){
			if(time%4 == 0){
				int deg = Mathf.RoundToInt( Mathf.Atan2(myMC[target].GetPosY() - y , myMC[target].GetPosX() - x) / Mathf.PI * 24 );
				if(deg < 0) deg += 48;
				
				// Adding 96 keeps the difference positive before taking it mod 48, and a result
				// below 24 means adding is the shorter turn. Example: a target at 5 and a heading
				// of 45 give 8, so the heading grows and wraps past 48 toward 5.
				if((deg - (int)act[3] + 96)%48 != 0){
					if(Game_WarpJudge.lap == Enum.Laps.Normal){
						if((deg - (int)act[3] + 96)%48 < 24){
							act[3] += 0.875f;
						}else{
							act[3] -= 0.875f;
						}
					}else{
						if((deg - (int)act[3] + 96)%48 < 24){
							act[3] += 1.125f;
						}else{
							act[3] -= 1.125f;
						}
					}

					// Each loop runs at least once, so 48.375 ends at 0.375, while a heading
					// already in 0..47 comes back unchanged.
					do{
						act[3] += 48;
					}while(act[3] < 0);

					do{
						act[3] -= 48;
					}while( 48 <= act[3]);
				}
				
				cvx = Mathf.Cos( Mathf.Round(act[3])/24 * Mathf.PI ) * spd;
				cvy = Mathf.Sin( Mathf.Round(act[3])/24 * Mathf.PI ) * spd;
			}
			
			vx += cvx;
			vy += cvy;

			x += vx;
			y += vy;
			
			// The cvx thresholds split the circle into eight 45-degree bands. In anchr the last
			// two digits pick the sprite, an odd hundreds digit sets flipX and an odd anchr/200
			// sets flipY, so 202 is sprite 2 flipped vertically.
			if(cvx >= Mathf.Cos(22.5f/360 * 2*Mathf.PI) * spd){
				anchr = 0;
				
			}else if(cvx >= Mathf.Cos(67.5f/360 * 2*Mathf.PI) * spd){
				anchr = ((-(int)Mathf.Sign(cvy))+1) * 100 + 2;
				
			}else if(cvx >= Mathf.Cos(112.5f/360 * 2*Mathf.PI) * spd){
				anchr = ((-(int)Mathf.Sign(cvy))+1) * 150 + 4;
				
			}else if(cvx >= Mathf.Cos(157.5f/360 * 2*Mathf.PI) * spd){
				anchr = ((-(int)Mathf.Sign(cvy))+1) * 100 + 102;
				
			}else{
				anchr = 300;
			}
			
			// Adds 0 or 1 on alternate four-frame spans, so each direction alternates between two
			// adjacent sprites.
			anchr += (time/4) % 2;
			
			if(anchr == -1){
				enSR.sprite = noneChr;
				enSR.flipX = false;
				enSR.flipY = false;
			}else{
				enSR.sprite = Chr[anchr % 100];
				enSR.flipX = ((anchr/100)%2==1);
				enSR.flipY = ((anchr/200)%2==1);
				enSR.flipX ^= (hoko == -1);
			}

			UpdateSpritePos(0,0);
		}else{
			DeadZako();
		}
	}
	
	protected override void EBUnique
		(ref int _id, ref Game_FieldCtrl _eb_field, ref int _eb_id, ref Enum.EnemyNums _num, ref GameObject _layer,
		 ref float _x, ref float _y, ref GameObject[] _parent, ref float[] _settei, ref bool _havekey,
		 ref Sprite[] _Chr)
		{
		pffl = 20;
		pffd = 0.25f;
		pfsh = new float[]{9*4, 13.5f*4};
		
		enhittype = Enum.EnemyHits.Enemy;
		athittype = Enum.AttackHits.Damage;
		atpower = 120;
		jumpweight = Enum.EnemyJumpWeights.Light;
		
		bodycolor = Enum.EnemyBodyColors.Yellow;
		
		bodycolorcnt = 2;
		bodyblackcnt = 0;
		bodywhitecnt = 2;
		
		hitbevel = false;
		
		cliff = Enum.EnemyCliffs.None;

		edge = Enum.EnemyEdges.Screen;
		
		UpdateHit(-2*4,0,2*4-1, -2*4,0,2*4-1, 0,0, 4*4,4*4);
		
		x += 0;
		y += 0;
		
		act = new float[]{0,0,0, _settei[0], 0,0,0,0,0,0};
		
		jump = Enum.MyJumps.Jump;
		
		life = 20;
		hoko = 1;
		
		sidewall = 0;
		
		Chr = _Chr;
		
		antime = new int[]{-1};
		anchr = -1;
		
		if(anchr == -1){
			enSR.sprite = noneChr;
			enSR.flipX = false;
			enSR.flipY = false;
		}else{
			enSR.sprite = Chr[anchr % 100];
			enSR.flipX = ((anchr/100)%2==1);
			enSR.flipY = ((anchr/200)%2==1);
			enSR.flipX ^= (hoko == -1);
		}

		UpdateSpritePos(0,0);

		enSR.color = new Color(1,1,1,1);
		
		UpdatePos();
	}
}
