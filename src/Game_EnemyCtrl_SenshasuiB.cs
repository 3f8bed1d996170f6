/*
 * Runs a ground enemy that walks toward the target and turns to face it every 60 frames. It fires
 * Ee_LaserS only while its hitbox is inside the vertical view band and one of the two myMC entries
 * is within 32 in X. Movement goes through SHB.SpHitBG, and its results are copied back. EBUnique
 * stores the interval bounds _settei[0] and _settei[1] in act[3] and act[4], and the first shot
 * can come after 30 frames.
 */
using System;
using UnityEngine;

public class Game_EnemyCtrl_SenshasuiB : Game_EnemyCtrl
{
	protected override void Unique()
	{
        switch(time){
        case 0:
			#region 0
			{
			cvx = hoko * 1.5f;
			cvy = 0;
			
			act[2] = 30;
			}
			#endregion
        break;
		}

		///////////////////

		vx = 0;
		vy = 0;

		if (!die){
			#region update

			//プレイヤーに体を向ける
			if (time > 0 && time % (60 * 1) == 0){
				hoko = (int)Mathf.Sign(myMC[target].GetPosX() - x);

				cvx = hoko * 1.5f;
			}

			act[2] = act[2] - 1;
			
			// The hitbox, centred at y + obhity with height obhith, must lie within 0..240 above
			// Game_FieldScrl.scrolly.
			if (0 <= y + obhity - obhith / 2f - Game_FieldScrl.scrolly && y + obhity + obhith / 2f - Game_FieldScrl.scrolly <= 240){
				if (act[2] <= 0 || (Game_WarpJudge.lap == Enum.Laps.Extra && act[2] <= 8)){
					// Checks target and (target + 1) % 2. While no shot fires, act[2] keeps
					// falling below 0, so a shot fires as soon as both conditions hold.
					if (Mathf.Abs(myMC[target].GetPosX() - x) < 32 || Mathf.Abs(myMC[(target + 1) % 2].GetPosX() - x) < 32){
						UpdateTarget(Enum.EnemyTargetUpdates.XNear);

						soundM.sePlay(Enum.SE.En_Laser_Low, 0.075f * Title_ButtonCtrl.sevol);
						enpEB.EnemyBorn(-1, null, -1,
											Enum.EnemyNums.Ee_LaserS, layer, x + obhitx, y + obhity - 12,
											new GameObject[]{ null, null },
											new float[] { 36, 120 }, false);
						// Inclusive range act[3]..act[4]; on Extra the shot comes 8 frames sooner.
						act[2] = UnityEngine.Random.Range( (int)act[3], (int)act[4] + 1 );
					}
				}
			}

			vx += cvx;
			vy += cvy;
		

			#region SpHitBattle

			SHB.SpHitBG(
				num,
				x, y, vx, vy, cvx, cvy, layer, hoko, jump, conv,
				bghitx, bghity,
				obhitx, obhity,
				obhitw, obhith,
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

			#endregion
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
			_settei[0],
			_settei[1],
			0, 0, 0, 0, 0 };

		jump = Enum.MyJumps.Jump;

		life = 30;

		hoko = (int)Mathf.Sign(myMC[target].GetPosX() - x);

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
