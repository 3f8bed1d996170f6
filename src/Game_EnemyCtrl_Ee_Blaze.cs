/*
 * Runs a short-lived shot that does nothing for a delay of _settei[1] frames. At launch it resets
 * its velocity and turns on its collider. For the next 16 frames it applies cvx and cvy and loops
 * a four-frame sprite, then removes itself. If cvx carries the Goal value, it spawns an Ef_Hit
 * spark and is removed at once.
 */
using UnityEngine;
public class Game_EnemyCtrl_Ee_Blaze : Game_EnemyCtrl
{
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
		enhittype = Enum.EnemyHits.Enemy;
		athittype = Enum.AttackHits.None;
		atpower = (int)_settei[0];
		jumpweight = Enum.EnemyJumpWeights.VLight;
		bodycolor = Enum.EnemyBodyColors.Black;
		bodycolorcnt = 0;
		bodyblackcnt = 0;
		bodywhitecnt = 0;
		hitbevel = false;
		cliff = Enum.EnemyCliffs.None;
		edge = Enum.EnemyEdges.Screen;
		UpdateHit(-3f,0f,2f,-3f,0f,2f,0f,0f,12f,12f);//上下左右の当たり判定座標を更新

		//アクション
		enBC.enabled = _settei[1]<=0f;
		x += 0f;
		y += 0f;
		// act[5] stores the launch delay that Unique compares with time.
		act = new float[10]{0f,0f,0f,0f,0f,_settei[1],0f,0f,0f,0f};
		jump = Enum.MyJumps.Jump;
		life = 1;
		hoko = 1;
		sidewall = 0;

		//画像

		Chr = _Chr;
		antime = new int[1]{-1};
		anchr = -1;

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

			//反転
			enSR.flipX = enSR.flipX ^ hoko==-1;
		}
		UpdateSpritePos(0f,0f);
		enSR.color = new Color(1f,1f,1f,1f);
		UpdatePos();
	}


	protected override void Unique(){
		//発射
		if(time-act[5] == 0f){
			cvx = 0f;
			cvy = 0f;
			enBC.enabled = true;
		}

		vx = 0f;
		vy = 0f;

		//発射準備
		if(time-act[5] < 0f){
			// Before launch nothing else runs, not even the die check.
			return;
		}

		if(!die){
			//CalculateMove
			if(cvx != (float)Enum.MyEnemyExchanges.Goal){
				vx += cvx;
				vy += cvy;
				x += vx;
				y += vy;
			}

			if(cvx == (float)Enum.MyEnemyExchanges.Goal){
				//火花を発生させる
				enpEB.EnemyBorn(-1,null,-1,Enum.EnemyNums.Ef_Hit,
				layer,x+obhitx,y+obhity,
				new GameObject[2]{null,null},
				new float[4]{0f,0f,2f,0f},false
				);

				DeadShot();
				return;

			}else if(time-act[5] >= 16f){
				// Without a Goal, the shot is removed 16 frames after launch.
				DeadShot();
				return;

			}

			// The counter cycles 0 to 15, so anchr steps through sprites 0 to 3, holding each for
			// 4 frames.
			antime[0] = (antime[0]+1)%16;
			
			//CalculateSprite
			anchr = antime[0]/4;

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
			DeadShot();
		}

	}


}
