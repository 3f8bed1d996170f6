/*
 * Runs a ground enemy that waits on the floor, then leaps toward the target player's horizontal
 * position, with gravity and background collision handled through SHB. While standing, act[2] is
 * the wait countdown and also picks the crouch frame and hit box. EBUnique picks gravity values by
 * lap and by whether _id is -10 or less, then passes the enemy through SHB once before the first
 * frame.
 */
using UnityEngine;

public class Game_EnemyCtrl_Chouyakusenrin : Game_EnemyCtrl {
	protected override void Unique(){
		if(time == 0){
			cvx = 0;
			cvy = 0;
			
			act[1] = 0;
			act[2] = 8;
		}
		
		vx = 0;
		vy = 0;
		
		if(!die){
			if(jump == Enum.MyJumps.Stand){
				act[2]--;
				
				if(Game_WarpJudge.lap == Enum.Laps.Normal){
					// The lighter profile chosen in EBUnique for _id <= -10 is replaced by the
					// regular one on the first frame the enemy stands.
					if(pffd == 3f/16){
						pffl = 7.5f*4;
						pffd = 0.25f;
					}
				}else{
					if(pffd == 0.25f){
						pffl = 7.5f*4;
						pffd = 5f/16;
					}
				}

				// In the Extra lap any value that is 3 mod 4 is skipped, so a wait starting at 8
				// lasts 6 frames instead of 8.
				if(Game_WarpJudge.lap == Enum.Laps.Extra && act[2]%4 == 3) act[2]--;
				
				if(act[2] <= 0){
					soundM.sePlay(Enum.SE.En_Jump, 0.075f*Title_ButtonCtrl.sevol);

					if(Game_WarpJudge.lap == Enum.Laps.Normal){
						// Horizontal speed is the distance to the target divided by 52 and clamped
						// to ±3, so a target 104 units to the right gives 2. Mathf.Sign then faces
						// the enemy right when cvx is 0.
						cvx = Mathf.Min( Mathf.Max(-0.75f*4, (myMC[target].GetPosX() - x)/(13f*4)) , 0.75f*4);
						cvy = 6.5f*4 * pffd;
					}else{
						cvx = Mathf.Min( Mathf.Max(-15f/16*4, (myMC[target].GetPosX() - x)/(11.5f*4)) , 15f/16*4);
						cvy = 5.75f*4 * pffd;
					}
					
					hoko = (int) Mathf.Sign(cvx);
					
					jump = Enum.MyJumps.Jump;
					
					act[2] = 12;
				}
			}
			
			AddGravity(pffl, pffd);
			
			HitConv();
			OffsetLift();
			
			vx += cvx;
			vy += cvy;
			
			//落下死しないように変更
			SHB.SpHitBG(num, x, y, vx, vy, cvx, cvy, layer, hoko, jump, conv,
			             bghitx, bghity, obhitx, obhity, obhitw, obhith, borningflag);
			x = SHB.ret_x;				y = SHB.ret_y;
			vx = SHB.ret_vx;			vy = SHB.ret_vy;
			cvx = SHB.ret_cvx;			cvy = SHB.ret_cvy;
			layer = SHB.ret_layer;		hoko = SHB.ret_hoko;
			jump = SHB.ret_jump;		conv = SHB.ret_conv;
			
			if(jump == Enum.MyJumps.Stand){
				// While standing, an act[2] of 1-4, 5-8 or 9-12 selects sprite 1, 0 or 1 with its
				// matching hit box. There is no default case, so any other value keeps the
				// previous anchr.
				switch(((int)act[2]-1) / 4){
				case 0:
					anchr = 1;
					
					UpdateHit(-2*4,0,2*4-1, -4*4,0,4*4-1, 0,-1*4, 4*4,6*4);
					
					break;
				case 1:
					anchr = 0;
					
					UpdateHit(-2*4,0,2*4-1, -4*4,0,4*4-1, 0,-2*4, 4*4,4*4);
					
					break;
				case 2:
					anchr = 1;
					
					UpdateHit(-2*4,0,2*4-1, -4*4,0,4*4-1, 0,-1*4, 4*4,6*4);
					
					break;
				}
			}else{
				anchr = 2;
				
				UpdateHit(-2*4,0,2*4-1, -4*4,0,4*4-1, 0,0, 4*4,8*4);
			}
			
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
		if(Game_WarpJudge.lap == Enum.Laps.Normal){
			if(_id <= -10){
				pffl = 5*4;
				pffd = 3f/16;
			}else{
				pffl = 7.5f*4;
				pffd = 0.25f;
			}
		}else{
			if(_id <= -10){
				pffl = 5*4;
				pffd = 0.25f;
			}else{
				pffl = 7.5f*4;
				pffd = 5f/16;
			}
		}

		pfsh = new float[]{9*4, 13.5f*4};
		
		enhittype = Enum.EnemyHits.Enemy;
		athittype = Enum.AttackHits.Damage;
		atpower = 120;
		jumpweight = Enum.EnemyJumpWeights.Light;
		
		bodycolor = Enum.EnemyBodyColors.Yellow;
		
		bodycolorcnt = 3;
		bodyblackcnt = 1;
		bodywhitecnt = 0;
		
		hitbevel = true;
		
		cliff = Enum.EnemyCliffs.None;

		edge = Enum.EnemyEdges.Screen;
		
		UpdateHit(-2*4,0,2*4-1, -4*4,0,4*4-1 ,0,-2*4, 4*4,4*4);
		
		x += 0;
		// The enemy starts 8 units lower and is passed to SHB with a downward speed of pffd. The
		// results set its position, layer, facing and jump state.
		y += 2*4;
		
		act = new float[10];
		
		jump = Enum.MyJumps.Stand;
		
		life = 40;
		hoko = (int) Mathf.Sign(myMC[target].GetPosX() - x);
		
		sidewall = 0;
		
		Chr = _Chr;

		antime = new int[]{-1};
		anchr = 0;
		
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
		
		SHB.SpHitBG(num, x, y, 0, -pffd, 0, 0, layer, hoko, jump, 0,
		             bghitx, bghity, obhitx, obhity, obhitw, obhith, borningflag);
		x = SHB.ret_x;
		y = SHB.ret_y;
		layer = SHB.ret_layer;
		hoko = SHB.ret_hoko;
		jump = SHB.ret_jump;
		conv = SHB.ret_conv;
		
		UpdatePos();
	}
}
