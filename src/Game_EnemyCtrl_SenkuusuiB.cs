/*
 * Runs a small enemy that shuttles back and forth along one of eight directions. _settei[0] sets
 * the direction in act[0], _settei[1] the straight length in act[3], and _settei[2] the variant in
 * act[4], where 1 is a one-hit self-destruct version. Unique uses the same four-value
 * straight-and-turn cycle as a weave, rebuilding the direction vector on turn frames and scaling
 * it so each turn reverses the heading. Movement passes through SHB.SpHitBG and is copied back;
 * death picks DeadBombZako or DeadZako by act[4].
 */
using System;
using UnityEngine;

public class Game_EnemyCtrl_SenkuusuiB : Game_EnemyCtrl
{
    protected override void Unique()
	{
        switch(time){
        case 0:
			#region 0
			{
				//速度設定
				switch ((Enum.EnemySenkuusuiAHokos)act[0]){
                case Enum.EnemySenkuusuiAHokos.Right:
					//右
                    cvx = 1;
                    cvy = 0;
                    break;
                case Enum.EnemySenkuusuiAHokos.UpRight:
					//右上
                    cvx = 1;
                    cvy = 1;
                    break;
                case Enum.EnemySenkuusuiAHokos.Up:
					//上
                    cvx = 0;
                    cvy = 1;
                    break;
                case Enum.EnemySenkuusuiAHokos.UpLeft:
					//左上
                    cvx = -1;
                    cvy = 1;
                    break;
                case Enum.EnemySenkuusuiAHokos.Left:
					//左
                    cvx = -1;
                    cvy = 0;
                    break;
                case Enum.EnemySenkuusuiAHokos.DownLeft:
					//左下
                    cvx = -1;
                    cvy = -1;
                    break;
                case Enum.EnemySenkuusuiAHokos.Down:
				 	//下
                    cvx = 0;
                    cvy = -1;
                    break;
                case Enum.EnemySenkuusuiAHokos.DownRight:
					//右下
                    cvx = 1;
                    cvy = -1;
                    break;
                }

				cvx *= 1;
				cvy *= 1;

				act[1] = (float)Enum.EnemySenkuusuiAActs.AStraight;
				// The first straight is half of act[3], truncated: 20 frames for act[3] = 40.
				// Below 2 it is 0, and the turn starts on the first frame.
				act[2] = (int)(act[3] / 2);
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
				#region 移動及び回避

				hoko = (int)Mathf.Sign(myMC[target].GetPosX() - x);

				#region act

				switch ((Enum.EnemySenkuusuiAActs)act[1]){
				case Enum.EnemySenkuusuiAActs.AStraight: //直線移動・攻撃可能
				case Enum.EnemySenkuusuiAActs.BStraight:
					act[2] = act[2] - 1;

					if (act[2] <= 0){
						act[1] = (act[1] + 1) % 4;
						act[2] = 16;
					}
				break;
					
				case Enum.EnemySenkuusuiAActs.ATurn:	//直線移動	左へ曲がるための移動
				case Enum.EnemySenkuusuiAActs.BTurn: //直線移動	右へ曲がるための移動
					act[2] = act[2] - 1;

					//移動速度設定
					switch ((Enum.EnemySenkuusuiAHokos)act[0]){
					case Enum.EnemySenkuusuiAHokos.Right:
						//右
						cvx = 1;
						cvy = 0;
						break;
					case Enum.EnemySenkuusuiAHokos.UpRight:
						//右上
						cvx = 1;
						cvy = 1;
						break;
					case Enum.EnemySenkuusuiAHokos.Up:
						//上
						cvx = 0;
						cvy = 1;
						break;
					case Enum.EnemySenkuusuiAHokos.UpLeft:
						//左上
						cvx = -1;
						cvy = 1;
						break;
					case Enum.EnemySenkuusuiAHokos.Left:
						//左
						cvx = -1;
						cvy = 0;
						break;
					case Enum.EnemySenkuusuiAHokos.DownLeft:
						//左下
						cvx = -1;
						cvy = -1;
						break;
					case Enum.EnemySenkuusuiAHokos.Down:
						//下
						cvx = 0;
						cvy = -1;
						break;
					case Enum.EnemySenkuusuiAHokos.DownRight:
						//右下
						cvx = 1;
						cvy = -1;
						break;
					}

					if (act[1] == (float)Enum.EnemySenkuusuiAActs.ATurn){
						// act[2] runs 15 down to -16, so the scale goes from 0.94 through 0 to -1:
						// ATurn ends fully reversed, and BTurn, with the sign flipped, ends on the
						// original heading.
						cvx *= 1 *  act[2] * 0.0625f;
                        cvy *= 1 *  act[2] * 0.0625f;
					}else{
						cvx *= 1 * act[2] * -0.0625f;
                        cvy *= 1 * act[2] * -0.0625f;
					}

					if (act[2] <= -16){
						act[1] = (act[1] + 1) % 4;
						// Later straights use the full act[3] and keep the turn's end vector: with
						// act[3] = 40 it goes 20 out, turns, 40 back, turns, 40 out.
						act[2] = (int)act[3];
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
			// antime[0] cycles 0 to 7, giving sprite 0 and sprite 1 for 4 frames each.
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
		// atpower is 120, or 180 when _settei[2] is 1.
		atpower = (int)_settei[2] * (1 * (60 * 1)) + 120;	//あたり判定時のダメージ

		//Hit時の自爆設定
		jumpweight = Enum.EnemyJumpWeights.Light;


		//耐性カラー
		bodycolor		= Enum.EnemyBodyColors.Yellow;
		bodycolorcnt	= 1;
		bodyblackcnt		= 3;
		bodywhitecnt		= 0;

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

		// act[1] and act[2] stay 0 here and are filled on the first Unique frame.
		act = new float[]{ _settei[0] * 1,
									0,
									0, 
									_settei[1], 
									_settei[2], 
									0, 
									0, 0, 	/*4k, jump key, attack key*/
									0, 0 };

		jump = Enum.MyJumps.Jump;


		if (_settei[2] == 1){ //自爆
			life = 1;
		}else{ //通常、じゃれあい(味方NPC同士)
			life = 20;
		}

		hoko = (int)Mathf.Sign(myMC[target].GetPosX() - x);

		sidewall = 0;

		//Sprite
		Chr = new Sprite[2];
		for (int i = 0; i < 2; i++){
			// _settei[2] = 0 takes sprites 0 and 1 from _Chr; 1 takes 2 and 3.
			Chr[i] = _Chr[(int)_settei[2] * 2 + i];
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
