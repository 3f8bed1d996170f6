/*
 * Runs a ground enemy that moves at a fixed horizontal speed and fires Ee_LaserS at random
 * intervals. EBUnique sets hoko from _settei[0], or toward the target when that is 0, and stores
 * the interval bounds _settei[1] and _settei[2] in act[3] and act[4]. Unique adds cvx and cvy to x
 * and y directly, without SHB.SpHitBG, and does not change hoko after spawn.
 */
using System;
using UnityEngine;

public class Game_EnemyCtrl_SenshasuiA : Game_EnemyCtrl
{
	protected override void Unique()
	{
        switch(time){
        case 0:
			#region 0
			{
			if (Game_WarpJudge.lap == Enum.Laps.Normal){
				// Speed is 1.5 on Normal and 2 on any other lap, signed by hoko.
				cvx = hoko * 1.5f;
			}else{
				cvx = hoko * 2;
			}
			cvy = 0;
			
			// The first decrement takes act[2] to 0, so the first laser fires on the first frame.
			act[2] = 1;
			}
			#endregion
        break;
		}

		///////////////////

		vx = 0;
		vy = 0;

		if (!die){
			#region update

			act[2] = act[2] - 1;
			
			// On Extra it fires once 8 or fewer frames remain. The next interval runs from act[3]
			// to act[4] inclusive, because the int Range excludes its upper bound: 60 and 90 give
			// 60 to 90.
			if (act[2] <= 0 || (Game_WarpJudge.lap == Enum.Laps.Extra && act[2] <= 8)){
				soundM.sePlay(Enum.SE.En_Laser_Low, 0.075f * Title_ButtonCtrl.sevol);
				enpEB.EnemyBorn(-1, null, -1,
									Enum.EnemyNums.Ee_LaserS, layer, x + obhitx, y + obhity - 12,
									new GameObject[]{ null, null },
									new float[] { 36, 120 }, false);
				act[2] = UnityEngine.Random.Range( (int)act[3], (int)act[4] + 1 );
			}

			vx += cvx;
			vy += cvy;

			x += vx;
			y += vy;

			#region 画像表示
			
			antime[0] = (antime[0] + 1) % 8;
			anchr = (antime[0] / 4);

			if (anchr == -1){
				//Invisible Char
				enSR.sprite = noneChr;
				enSR.flipX = false;
				enSR.flipY = false;
			}else{
				enSR.sprite = Chr[anchr % 100];
				enSR.flipX = (anchr / 100) % 2 == 1;
				enSR.flipY = (anchr / 200) % 2 == 1;

				// hoko == -1 mirrors the sprite.
				enSR.flipX = enSR.flipX ^ (hoko == -1);
			}
			#endregion

			UpdateSpritePos(0, 0);

			#endregion
		}else{
			DeadZako();
		}
	}

	protected override void EBUnique(ref int _id, ref Game_FieldCtrl _eb_field, ref int _eb_id, ref Enum.EnemyNums _num, ref UnityEngine.GameObject _layer, ref float _x, ref float _y, ref UnityEngine.GameObject[] _parent, ref float[] _settei, ref bool _havekey, ref UnityEngine.Sprite[] _Chr)
	{
/////////////////////////////////
		#region パラメーター
		//ひるみ弱点（0~無敵20, 0.25死）
		pffl = 20;
		pffd = 0.25f;

		//ふっ飛ばし数値
		pfsh = new float[]{ 36, 54 };

		//id			- 敵の番号
		//field			- 存在するフィールド
		//hoko			- 向き
		//hittype		- Hit設定
		//jumpweight	- 自爆設定
		//bodycolor		- 耐性カラー
		//cliff		- 崖下りるか


		//Hit設定
		enhittype = Enum.EnemyHits.Enemy;
		athittype = Enum.AttackHits.Damage;
		atpower = 120;	//あたり判定時のダメージ

		//Hit時の自爆設定
		jumpweight = Enum.EnemyJumpWeights.Light;


		//耐性カラー
		bodycolor		= Enum.EnemyBodyColors.Yellow;
		bodycolorcnt	= 2;
		bodyblackcnt		= 1;
		bodywhitecnt		= 1;

		hitbevel		= false;
		cliff			= Enum.EnemyCliffs.None;
		edge			= Enum.EnemyEdges.Screen;

		#endregion
/////////////////////////////////

		#region 初期化
		UpdateHit(-8, 0, 7, -8, 0, 7,	//Low Move
						0, 0,		//Middle --> -8, -20
						16, 16);

		x = x + 0;
		y = y + 0;

		act = new float[]{ 0, 0, 0, 
									_settei[1],
									_settei[2],
									0, 0, 0, 0, 0 };
		
		
		jump = Enum.MyJumps.Jump;

		life = 30;

		if (_settei[0] == 0){
			hoko = (int)Mathf.Sign(myMC[target].GetPosX() - x);
		}else{
			// A non-zero _settei[0] becomes hoko as is, e.g. 1 or -1.
			hoko = (int)_settei[0];
		}

		sidewall = 0;

		//Sprite
		Chr = _Chr;
		
		antime = new int[]{ -1 };
		anchr = 0;

		if (anchr == -1){
            //Invisible Char
            enSR.sprite = noneChr;
			enSR.flipX = false;
			enSR.flipY = false;
		}else{
			enSR.sprite = Chr[anchr % 100];
			enSR.flipX = (anchr / 100) % 2 == 1;
			enSR.flipY = (anchr / 200) % 2 == 1;

			enSR.flipX = enSR.flipX ^ (hoko == -1);
		}

		
		UpdateSpritePos(0, 0);
		enSR.color = new Color(1, 1, 1, 1);

		UpdatePos();
		#endregion
	}
}
