/*
 * Runs a small enemy that weaves vertically: act[1] cycles through two straight and two turn acts,
 * and each turn ramps cvy from one sign to the other. Movement goes through SHB.SpHitBG, and its
 * results are copied back. EBUnique takes the variant from _settei[0] into act[4]; 1 gives a
 * one-hit self-destruct version with higher contact damage and the second sprite pair, and act[4]
 * decides which death routine runs.
 */
using System;
using UnityEngine;

public class Game_EnemyCtrl_SenkuusuiA : Game_EnemyCtrl
{
	protected override void Unique()
	{
        // act[2] = 1 makes the first straight last one frame before the first turn.
        switch(time){
        case 0:
			#region 0
			{
			cvx = 0;
			cvy = 0.75f;
			act[1] = (float)Enum.EnemySenkuusuiAActs.AStraight;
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

			// cvx equal to 100 acts as a marker: movement is skipped, and with act[4] == 1 the
			// bomb death below runs.
			if (cvx != 100){
				#region 移動

				hoko = (int)Mathf.Sign(myMC[target].GetPosX() - x);

				#region act

				switch ((Enum.EnemySenkuusuiAActs)act[1]){
				case Enum.EnemySenkuusuiAActs.AStraight: //直線移動・攻撃可能
				case Enum.EnemySenkuusuiAActs.BStraight:
					act[2] = act[2] - 1;

					if (act[2] <= 0){
						// Moves act[1] to the next of its four values, wrapping with % 4, and
						// gives the turn a 16-frame start.
						act[1] = (act[1] + 1) % 4;
						act[2] = 16;
					}
				break;
					
				case Enum.EnemySenkuusuiAActs.ATurn:	//直線移動	左へ曲がるための移動
				case Enum.EnemySenkuusuiAActs.BTurn: //直線移動	右へ曲がるための移動
					act[2] = act[2] - 1;

					if (act[1] == (float)Enum.EnemySenkuusuiAActs.ATurn){
						cvx = 0;
						// act[2] runs 15 down to -16, so cvy = 0.75 * act[2] / 16 goes from about
						// 0.70 through 0 to -0.75 in ATurn, and BTurn mirrors the sign; straights
						// leave cvy alone, so the turn's end value carries into the next 2-frame
						// straight.
						cvy = 0.75f * act[2] * 0.0625f;
					}else{
						cvx = 0;
						cvy = 0.75f * act[2] * -0.0625f;
					}

					if (act[2] <= -16){
						act[1] = (act[1] + 1) % 4;
						act[2] = 2;
					}
				break;
				}
				#endregion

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

				// All ten ret_ values are copied back, since SpHitBG may change any of them.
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
				#endregion
			}

			#region 爆破
			
			if (act[4] == 1 && cvx == 100){ //自爆
				act[1] = -1;	//削除
				act[2] = 2001;
				lavad = false;
				die = true;

				DeadBombZako();
				return;
			}
			
			#endregion

			#region 画像表示

			antime[0] = (antime[0] + 1) % 8;
			// antime[0] cycles 0 to 7, so sprite 0 shows for 4 frames, then sprite 1 for 4.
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
			}
			#endregion

			UpdateSpritePos(0, 0);

			#endregion
		}else{
			if (act[4] == 1){ //自爆
				DeadBombZako();
			}else{ //通常 or じゃれあい(味方NPC同士衝突)
				DeadZako();
			}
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
		enhittype = Enum.EnemyHits.Enemy;	//味方NPC含む
		athittype = Enum.AttackHits.Damage;	//ダメージ
		// 1 * (60 * 1) is 60, so atpower is 120 for _settei[0] = 0 and 180 for 1.
		atpower = (int)_settei[0] * (1 * (60 * 1)) + 120;	//あたり判定時のダメージ

		//Hit時の自爆設定
		jumpweight = Enum.EnemyJumpWeights.Light;


		//耐性カラー
		bodycolor		= Enum.EnemyBodyColors.Yellow;
		bodycolorcnt	= 1;
		bodyblackcnt		= 1;
		bodywhitecnt		= 2;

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

		act = new float[]{ 0, 0, 0, 0,	/*Old Move Act*/
									_settei[0], //Hin
									0, 0,	/*4k, jump key, attack key*/
									0, 0, 0 };

		jump = Enum.MyJumps.Jump;


		if (_settei[0] == 1){ //自爆
			life = 1;
		}else{ //通常、じゃれあい(味方NPC同士)
			life = 20;
		}

		hoko = (int)Mathf.Sign(myMC[target].GetPosX() - x);

		sidewall = 0;

		//Sprite
		Chr = new Sprite[2];
		for (int i = 0; i < 2; i++){
			// _settei[0] = 0 takes sprites 0 and 1 from _Chr; 1 takes 2 and 3.
			Chr[i] = _Chr[(int)_settei[0] * 2 + i];
		}
		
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
		}
		
		UpdateSpritePos(0, 0);
		enSR.color = new Color(1, 1, 1, 1);

		UpdatePos();
		#endregion
	}
}
