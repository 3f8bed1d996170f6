/*
 * Controls a non-attacking object that either falls under gravity with background collision or,
 * when its spawn setting is -100, moves by its fixed velocity alone. When it dies, DeadZako counts
 * act[2] down and, on set values, spawns items and debris, plays a sound and destroys the object.
 * EBUnique maps the spawn settings into act: act[1] and act[2] give the launch speed, act[3] the
 * item setting and act[4] the item count.
 */
using UnityEngine;

public class Game_EnemyCtrl_Cont : Game_EnemyCtrl {
	protected override void Unique(){
		if(time == 0){
			//下とびから復帰したとき
			if(hitbevel){
				// The first-frame launch uses a quarter of act[1] and act[2] scaled by pffd. Both
				// are then cleared to 0.
				cvx = act[1]*1/4;
				cvy = act[2]*pffd;
			}
			
			act[1] = 0;
			act[2] = 0;
		}
		
		vx = 0;
		vy = 0;
		
		if(!die){
			//位置を更新
			if(hitbevel){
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
			}else{
				vx += cvx;
				vy += cvy;
				
				x += vx;
				y += vy;
			}
			
			if(anchr != -1){
				// antime runs 0..29 from its start at -1, and dividing by 28 shows sprite 1 only
				// on steps 28 and 29 of each 30-frame cycle.
				antime[0] = (antime[0] + 1) % 30;
				
				anchr = antime[0] / 28;
			}
			
			if(anchr == -1){
				enSR.sprite = noneChr;
				enSR.flipX = false;
				enSR.flipY = false;
			}else{
				enSR.sprite = Chr[anchr % 100];
				enSR.flipX = ((anchr/100)%2==1);
				enSR.flipY = ((anchr/200)%2==1);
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
		// The object gets 80 life and starts invisible only in stages 0, 15 and 23 with setting 3.
		// Otherwise it gets 1 life and starts on sprite 0.
		bool contSteadyFlag = ( (Game_WarpJudge.stage == 0 || Game_WarpJudge.stage == 15 || Game_WarpJudge.stage == 23)
		                        &&	_settei[0] == 3 );
		
		pffl = 5*4;
		pffd = 0.25f;
		
		pfsh = new float[]{9*4, 13.5f*4};
		
		enhittype = Enum.EnemyHits.None;
		athittype = Enum.AttackHits.Damage;
		atpower = 0;
		jumpweight = Enum.EnemyJumpWeights.VLight;
		
		bodycolor = Enum.EnemyBodyColors.Black;
		
		bodycolorcnt = 6;
		bodyblackcnt = 0;
		bodywhitecnt = 0;
		
		//タートルビートル的な
		if(_settei[2] == -100){
			hitbevel = false;
			_settei[2] = 0;
		}else{
			hitbevel = true;
		}
		
		cliff = Enum.EnemyCliffs.None;

		edge = Enum.EnemyEdges.Screen;
		
		UpdateHit(-2.5f*4,0,2.5f*4-1, -2.5f*4,0,2.5f*4-1, 0,0, 3*4,3*4);
		
		x += 0;
		y += 0.5f*4;
		
		act = new float[]{0, _settei[2],_settei[3],_settei[0],_settei[1],0,0,0,0,0};
		
		jump = Enum.MyJumps.Stand;
		
		if(contSteadyFlag){
			life = 80;
		}else{
			life = 1;
		}
		
		hoko = 1;
		
		sidewall = 0;
		
		Chr = _Chr;
		
		antime = new int[]{-1};

		if(contSteadyFlag){
			anchr = -1;
		}else{
			anchr = 0;
		}

		if(anchr == -1){
			enSR.sprite = noneChr;
			enSR.flipX = false;
			enSR.flipY = false;
		}else{
			enSR.sprite = Chr[anchr % 100];
			enSR.flipX = ((anchr/100)%2==1);
			enSR.flipY = ((anchr/200)%2==1);
		}
		
		UpdateSpritePos(0,0);
		
		enSR.color = new Color(1,1,1,1);
		enSR.sortingOrder = 345;
		
		if(hitbevel){
			SHB.SpHitBG(num, x, y, 0, -pffd, 0, 0, layer, hoko, jump, 0,
			             bghitx, bghity, obhitx, obhity, obhitw, obhith, borningflag);
			x = SHB.ret_x;
			y = SHB.ret_y;
			layer = SHB.ret_layer;
			hoko = SHB.ret_hoko;
			jump = SHB.ret_jump;
			conv = SHB.ret_conv;
		}
		
		UpdatePos();
	}
	
	//死亡時の挙動
	protected override void DeadZako(){
		act[2]--;
		
		// Items and debris appear only on a frame when act[2] drops to exactly 2000 or 1992.
		if(act[2] == 2000 || act[2] == 1992){
			//アイテム出現
			if(lavad){
				soundM.sePlay(Enum.SE.En_Cont, 0.0375f*Title_ButtonCtrl.sevol);
			}else{
				soundM.sePlay(Enum.SE.En_Cont, 0.075f*Title_ButtonCtrl.sevol);
			}
			
			int i;
			
			// A non-negative act[4] spawns that many items. A negative one spawns its magnitude,
			// doubled when both players are enabled. Items sit 4 units apart around the center, so
			// 3 items land at -4, 0 and 4.
			if(act[4] >= 0){
				for(i=0; i<(int)act[4]; i++){
					enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Item, layer,
					                x+obhitx, y+obhity, new GameObject[]{null,null},
					                new float[]{act[3], (i - (act[4]-1)/2) * 1*4, 3*4}, false);
				}
			}else if( myMC[0].GetEnabled(true) && myMC[1].GetEnabled(true) ){
				for(i=0; i<(-((int)act[4]*2)); i++){
					enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Item, layer,
					                x+obhitx, y+obhity, new GameObject[]{null,null},
					                new float[]{act[3], (i - (-(act[4]*2)-1)/2) * 1*4, 3*4}, false);
				}
			}else{
				for(i=0; i<(int)(-act[4]); i++){
					enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Item, layer,
					                x+obhitx, y+obhity, new GameObject[]{null,null},
					                new float[]{act[3], (i - (-act[4]-1)/2) * 1*4, 3*4}, false);
				}
			}
			
			for(i=0; i<bodycolorcnt; i++){
				// Each of the bodycolorcnt pieces gets a random horizontal value of -6 to 6 in
				// eighths, since Random.Range on ints excludes its maximum.
				enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ef_Debris, layer,
				                x+obhitx, y+obhity, new GameObject[]{null,null},
				                new float[]{Random.Range(-12*4, 12*4+1)/8f, Random.Range(10, 34), 0.75f*4, 0},
				                false);
			}
			
			Destroy(gameObject);
		}
	}
}
