/*
 * Runs a second boss as a per-frame state machine in act[1] and act[2], after a scripted opening
 * that edits field cells and plays shutter sounds at frames 0, 4, 8 and 12. The loop is: hop,
 * vanish and teleport to one of nine fixed tiles, then either a plain fall or, off the Normal lap,
 * a hovering charge and hard drop that spawns a blaze spread, then a cannon phase that calls fire
 * down from above the screen, sometimes followed by a dash. During HideShow and ChargeToShowDrop
 * the position is integrated directly and gravity and SHB are skipped. Every other action goes
 * through gravity, conveyor, lift and SHB. EBUnique allocates act and the two-slot antime that
 * Unique indexes.
 */
using UnityEngine;

public class Game_EnemyCtrl_Di_Blast : Game_EnemyCtrl//ディブラスト
{
	//毎フレーム実行：ユニーク
	protected override void Unique()
	{
		//ゲーム開始
		if( time == 0 )
		{
			//開く
			for( int i = 0 ; i < 3 ; i++ )
			{
				// On the first frame SetFieldHit is called three times, with the second argument
				// 3, 4 and 5. Then at frames 4, 8 and 12 SetField calls with false follow, each
				// paired with a shutter sound.
				flpFB.GetRoot().SetFieldHit( 1, i+3, 15 );
			}
		}
		//閉める
		if( time == 4 )
		{
			//効果音
			soundM.sePlay( Enum.SE.Bg_Shutter, 0.075f*Title_ButtonCtrl.sevol );

			flpFB.GetRoot().SetField( 1, 5, 2, false );
			flpFB.GetRoot().SetField( 1, 3, 3, false );
		}
		//閉める
		if( time == 4*2 )
		{
			//効果音
			soundM.sePlay( Enum.SE.Bg_Shutter, 0.075f*Title_ButtonCtrl.sevol );

			flpFB.GetRoot().SetField( 1, 5, 1, false );
			flpFB.GetRoot().SetField( 1, 3, 1, false );
		}
		//閉める
		if( time == 4*3 )
		{
			//効果音
			soundM.sePlay( Enum.SE.Bg_Shutter, 0.075f*Title_ButtonCtrl.sevol );

			flpFB.GetRoot().SetField( 1, 4, 1, false );
		}

		//ゲーム開始
		if( time == 0 )
		{
			//１周目 && ステージセレクトなし && 初見
			bool endtf = Game_HelpTalk.endtalkflag[32];
			// The help talk with id 32 opens only on the first frame, on a Normal lap without
			// stage select, and only if it is not yet marked ended.
			if( Game_WarpJudge.lap == Enum.Laps.Normal
			 && !Game_WarpJudge.stageselflag
			 && !endtf
			 )
			{
				//会話開始
				int objrpx = Mathf.RoundToInt( this.x - 200f - Game_FieldScrl.scrollx );
				bgHT.StartTalk( 32, objrpx );
			}

			//宙に浮いた動きを止める
			this.cvx = 0;
			// Velocities are cleared before the 32-frame StartWait countdown is set.
			this.cvy = 0;

			//行動をウェイトに変える
			this.act[1] = (float)Enum.EnemyDiBlastActs.StartWait;

			//ウェイト時間を設定する
			this.act[2] = 32;
		}

		//状態を保存する
		this.vx = 0;
		this.vy = 0;

		//生きている
		if( !this.die )
		{
			//行動別の処理
			Enum.EnemyDiBlastActs acts = (Enum.EnemyDiBlastActs)this.act[1]; switch( acts )
			{
			//出現前のウェイト
			case Enum.EnemyDiBlastActs.StartWait:
				//ウェイト時間を減らす
				this.act[2]--;

				//ウェイト時間を過ぎた
				if( this.act[2] <= 0 )
				{
					//対象を更新する
					UpdateTarget( Enum.EnemyTargetUpdates.XNear );

					//振り向く
					this.hoko = (int)Mathf.Sign( myMC[this.target].GetPosX() - this.x );

					//避ける前のウェイト
					this.act[1] = (float)Enum.EnemyDiBlastActs.JumpToHide;

					//持続時間
					this.act[2] = 9;
				}
				// StartWait leads to JumpToHide with 9 frames.
				break;

			//出現前のウェイト
			case Enum.EnemyDiBlastActs.JumpToHide:
				//地面にいる
				if( this.jump == Enum.MyJumps.Stand )
				{
					//建前
					this.act[2]--;
					// The timer only counts on the ground. The hop starts when act[2]%8 is 1: from
					// 9, the 8th grounded frame reaches 1 and launches with cvy = 20*pffd = 6.25.
					this.cvx = 0;

						//振り向く
					this.hoko = (int)Mathf.Sign( myMC[this.target].GetPosX() - this.x );

					//跳ねる
					if( 1 == this.act[2]%8 )
					{
						//効果音
						soundM.sePlay( Enum.SE.En_Jump, 0.075f*Title_ButtonCtrl.sevol );

						this.cvy = 20*pffd;
						this.jump = Enum.MyJumps.Jump;
					}
				}

				//最高点
				if( this.cvy == 1*pffd )
				{
					//効果音
					soundM.sePlay( Enum.SE.En_Jump, 0.075f*Title_ButtonCtrl.sevol );

					//次へ
					this.act[1] = (float)Enum.EnemyDiBlastActs.HideShow;
					// The hop counts as topped out on the frame cvy equals pffd (0.3125). HideShow
					// then runs 40 frames on a Normal lap and 32 otherwise, with cvy cleared so
					// the boss hangs there.
					if( Enum.Laps.Normal == Game_WarpJudge.lap )
					{
						this.act[2] = 40;
					}
					else
					{
						this.act[2] = 32;
					}

						//振動などを止める
					this.cvy = 0;
					// enBC stays off for all of HideShow and is turned back on when HideShow ends.
					this.enBC.enabled = false;
				}
				break;

			//避ける
			case Enum.EnemyDiBlastActs.HideShow:
				//持続時間
				this.act[2]--;

				//効果音
				if( 32-1-1 == this.act[2] || 14 == this.act[2] )
				{
					//効果音
					soundM.sePlay( Enum.SE.En_Dash, 0.075f*Title_ButtonCtrl.sevol );
				}
				//移動
				if( 16 == this.act[2] )
				{
					// At timer 16 Random.Range(0,9) picks one of nine tiles. The tile (tx,ty) maps
					// to (t+1.5)*16, so case 0 lands at x 72, y 136.
					int tx = 0;
					int ty = 0;
					int random = Random.Range( 0,4+4+1 );
					switch( random )
					{
					//上
					case 0:
						tx = 3;
						ty = 7;
						break;
					case 1:
						tx =  9;
						ty = 7;
						break;
					case 2:
						tx = 15;
						ty = 7;
						break;

					//下
					case 3:
						tx = 18;
						ty = 10;
						break;
					case 4:
						tx = 22;
						ty = 10;
						break;
					case 5:
						tx = 5;
						ty = 13;
						break;
					case 6:
						tx =  7;
						ty = 13;
						break;
					case 7:
						tx = 14;
						ty = 15;
						break;
					case 8:
						tx = 16;
						ty = 15;
						break;
					}
					this.x = (tx+1.5f)*16;
					this.y = (ty+1.5f)*16;
				}

				//持続時間を過ぎた
				if( this.act[2] <= 0 )
				{
					//乱数初期化
					int random;
					// A Normal lap always gives random 0, which is ShowFall. Other laps draw 0..2,
					// and only 2 (1 in 3) gives the charged drop.
					if( Enum.Laps.Normal == Game_WarpJudge.lap )
					{
						random = 0;
					}
					else
					{
						random = Random.Range( 0, 1+2 );
					}

					//逃げ
					if( 2 > random )
					{
						// ShowFall falls from the teleport spot under gravity, and its 5 frames
						// count only after landing.
						this.act[1] = (float)Enum.EnemyDiBlastActs.ShowFall;
						this.act[2] = 5;
					}
					//特殊
					else
					{
						//対象を更新する
						UpdateTarget( Enum.EnemyTargetUpdates.XNear );

						//振り向く
						this.hoko = (int)Mathf.Sign( myMC[this.target].GetPosX() - this.x );

						//充電を見せる
						this.soundM.sePlay( Enum.SE.En_Charge, 0.075f*Title_ButtonCtrl.sevol );
						this.act[1] = (float)Enum.EnemyDiBlastActs.ChargeToShowDrop;
						this.act[2] = 32;
						// The charged drop raises pffl to 40, sets VLight and turns on both guard
						// flags. ShowDrop restores them at its timer 8.
						this.pffl  = 40;
						this.jumpweight = Enum.EnemyJumpWeights.VLight;
						this.guard[0] = true;
						this.guard[1] = true;
					}
					
						//出現
					this.enBC.enabled = true;
				}
				break;

			//避難
			case Enum.EnemyDiBlastActs.ShowFall:
				//地面にいる
				if( this.jump == Enum.MyJumps.Stand )
				{
					//持続時間
					this.act[2]--;
					// When the 5 grounded frames pass, random 0..3 gives a 50/50 split: 0..1 hop
					// away again, 2..3 go to the cannon charge (20 frames on a Normal lap, 12
					// otherwise).
					this.cvx = 0;

						//振り向く
					this.hoko = (int)Mathf.Sign( myMC[this.target].GetPosX() - this.x );

					//持続時間を過ぎた
					if( this.act[2] <= 0 )
					{
						//乱数初期化
						int random = Random.Range( 0, 2+2 );

						//透明化へ
						if( 2 > random )
						{
							//対象を更新する
							UpdateTarget( Enum.EnemyTargetUpdates.XNear );

							//振り向く
							this.hoko = (int)Mathf.Sign( myMC[this.target].GetPosX() - this.x );

							//避ける前のウェイト
							this.act[1] = (float)Enum.EnemyDiBlastActs.JumpToHide;

							//持続時間
							this.act[2] = 9;
						}
						//ため
						else
						{
							//対象を更新する
							UpdateTarget( Enum.EnemyTargetUpdates.XNear );

							//振り向く
							this.hoko = (int)Mathf.Sign( myMC[this.target].GetPosX() - this.x );

							//出している
							this.act[1] = (float)Enum.EnemyDiBlastActs.ChargeToFire;
							if( Enum.Laps.Normal == Game_WarpJudge.lap )
							{
								this.act[2] = 20;
							}
							else
							{
								this.act[2] = 12;
							}
						}
					}
				}
				break;

			//特殊を見せる
			case Enum.EnemyDiBlastActs.ChargeToShowDrop:
				//持続時間
				this.act[2]--;
				// The boss hovers for 32 frames, since cvx is zeroed here, cvy is still 0 from
				// HideShow, and gravity is skipped. It then drops with cvy = -pffl*pffd =
				// -40*0.3125 = -12.5, atpower 180 and timer 17.
				this.cvx = 0f;

					//振り向く
				this.hoko = (int)Mathf.Sign( myMC[this.target].GetPosX() - this.x );

				//持続時間を過ぎた
				if( this.act[2] <= 0 )
				{
					//トラップを撃つ
					this.act[1] = (float)Enum.EnemyDiBlastActs.ShowDrop;
					this.act[2] = 16+1;
					this.cvy = -this.pffl*this.pffd;
					this.atpower = 180;
				}
				break;

			//トラップを撃つ
			case Enum.EnemyDiBlastActs.ShowDrop:
				//地面にいる
				if( this.jump == Enum.MyJumps.Stand )
				{
					//持続時間
					this.act[2]--;
					// This timer only starts on landing, so the first grounded frame takes 17 to
					// 16 and fires the blaze on impact.
					this.cvx = 0f;

						//振り向く
					this.hoko = (int)Mathf.Sign( myMC[this.target].GetPosX() - this.x );

					//射撃
					if( 16 == this.act[2] )
					{
						//効果音
						soundM.sePlay( Enum.SE.At_Bomb, 0.075f*Title_ButtonCtrl.sevol );
						// Two rows (j 0 and 1) of nine blazes each, at i*12 for i -4..4, make 18
						// blazes across 96 units. The rows sit at obhity-8 and obhity+16 and get
						// settei {240, j*4}.
						soundM.sePlay( Enum.SE.At_Fire, 0.075f*Title_ButtonCtrl.sevol );

						//上下
						for( int j = 0 ; j < 2 ; j++ )
						{
							for( int i = -4 ; i <= 4 ; i++ )
							{
								//レベルに応じて間隔を調整
								enpEB.EnemyBorn( -1, null, -1, Enum.EnemyNums.Ee_Blaze, this.layer,
												 this.x+obhitx+i*12, this.y+obhity-8+j*24, new GameObject[2],
												 new float[2] { 4*60, j*4 }, false );
							}
						}
					}

					//通常化
					if( 8 == this.act[2] )
					{
						// Eight frames after impact, the drop's gravity, damage, weight and guard
						// settings return to their EBUnique values.
						this.pffl = 20;
						this.atpower = 120;
						this.jumpweight = Enum.EnemyJumpWeights.Light;
						this.guard[0] = false;
						this.guard[1] = false;
					}

					//持続時間を過ぎた
					if( this.act[2] <= 0 )
					{
						//乱数作成
						int random = Random.Range( 0, 2+2 );

						//透明化へ
						if( 2 > random )
						{
							//対象を更新する
							UpdateTarget( Enum.EnemyTargetUpdates.XNear );

							//振り向く
							this.hoko = (int)Mathf.Sign( myMC[this.target].GetPosX() - this.x );

							//避ける前のウェイト
							this.act[1] = (float)Enum.EnemyDiBlastActs.JumpToHide;

							//持続時間
							this.act[2] = 9;
						}
						//ため
						else
						{
							//対象を更新する
							UpdateTarget( Enum.EnemyTargetUpdates.XNear );

							//振り向く
							this.hoko = (int)Mathf.Sign( myMC[this.target].GetPosX() - this.x );

							//出している
							this.act[1] = (float)Enum.EnemyDiBlastActs.ChargeToFire;
							// The same 50/50 split as after ShowFall, with the same charge
							// lengths.
							if( Enum.Laps.Normal == Game_WarpJudge.lap )
							{
								this.act[2] = 20;
							}
							else
							{
								this.act[2] = 12;
							}
						}
					}
				}
				break;

			//砲撃を撃つ前のウェイト
			case Enum.EnemyDiBlastActs.ChargeToFire:
				//持続時間
				this.act[2]--;

					//振り向く
				this.hoko = (int)Mathf.Sign( myMC[this.target].GetPosX() - this.x );

				//蹴る
				if( 0+4 == this.act[2] )
				{
					//効果音
					soundM.sePlay( Enum.SE.En_Kick, 0.075f*Title_ButtonCtrl.sevol );
				}

				//持続時間を過ぎた
				if( this.act[2] <= 0 )
				{
					//効果音
					soundM.sePlay( Enum.SE.En_Cannon, 0.075f*Title_ButtonCtrl.sevol );

					//次へ
					this.act[1] = (float)Enum.EnemyDiBlastActs.Fire;

					//持続時間
					if( Enum.Laps.Normal == Game_WarpJudge.lap )
					{
						// The kick sound plays at 4 and the cannon sound at 0. Fire then runs 100
						// frames on a Normal lap and 136 otherwise.
						this.act[2] = 100;
					}
					else
					{
						this.act[2] = 136;
					}
				}
				break;

			//砲撃を撃っている時のウェイト
			case Enum.EnemyDiBlastActs.Fire:
				//持続時間
				this.act[2]--;

					//振り向く
				this.hoko = (int)Mathf.Sign( myMC[this.target].GetPosX() - this.x );

				//砲撃
				if( 40 < this.act[2] )
				{
					//効果音
					if( 0 == (this.act[2]-40)%12 )
					{
						//効果音
						soundM.sePlay( Enum.SE.En_Cannon, 0.075f*Title_ButtonCtrl.sevol );
					}
					// A volley spawns whenever act[2]-40 is 8 mod 12 while act[2] is above 40.
					// From 100 that happens at 96, 84, 72, 60 and 48, which is five volleys.
					if( 8 == (this.act[2]-40)%12 )
					{
						// random 1..23 gives a column x of (r+1.5)*16, between 40 and 392.
						int random = Random.Range( 1, 24 );

						float speed;
						//１周目
						if( Enum.Laps.Normal == Game_WarpJudge.lap )
						{
							speed = 5.50f;
						}
						//２周目以降
						else
						{
							speed = 6.00f;
						}

						// Among volley frames only act[2] 48 gives (act-40)/12 = 0. So the last
						// volley drops at the target player's x, and the earlier ones use random
						// columns. Every volley starts at scrolly+248.
						if( ((int)this.act[2]-40)/12 == 0 )
						{
							//基本
							this.enpEB.EnemyBorn( -1, null, -1, Enum.EnemyNums.Ee_Fire, this.layer,
											 	  this.myMC[this.target].GetPosX(), Game_FieldScrl.scrolly+240+8, new GameObject[2],
											 	  new float[2] { speed, 2*60 }, false );
						}
						else
						{
							//補助
							this.enpEB.EnemyBorn( -1, null, -1, Enum.EnemyNums.Ee_Fire, this.layer,
											 	  (random+1.5f)*16, Game_FieldScrl.scrolly+240+8, new GameObject[2],
											 	  new float[2] { speed, 2*60 }, false );
						}
					}

					//２周目以降は単純に連射力が上がる
					if( Enum.Laps.Extra == Game_WarpJudge.lap && 6 == (this.act[2]-40)%12 )
					{
						// On the Extra lap, 4 frames are skipped whenever act[2]-40 hits 6 mod 12,
						// so volleys come every 8 frames. From 136 they fall at act-40 = 92, 80,
						// 68, 56, 44, 32, 20 and 8, which is eight volleys.
						this.act[2] -= 4;
					}
				}

				//終了
				if( 0 >= this.act[2] || Enum.Laps.Extra == Game_WarpJudge.lap && 8 >= this.act[2] )
				{
					//乱数初期化
					int random = Random.Range( 0, 1+2 );

					//さっと
					if( 2 > random )
					{
						//対象を更新する
						UpdateTarget( Enum.EnemyTargetUpdates.XNear );

						//振り向く
						this.hoko = (int)Mathf.Sign( myMC[this.target].GetPosX() - this.x );

						//避ける前のウェイト
						this.act[1] = (float)Enum.EnemyDiBlastActs.JumpToHide;

						//持続時間
						this.act[2] = 9;
					}
					//ダッシュ
					else
					{
						//対象を更新する
						UpdateTarget( Enum.EnemyTargetUpdates.XNear );

						//振り向く
						this.hoko = (int)Mathf.Sign( myMC[this.target].GetPosX() - this.x );

						//効果音
						soundM.sePlay( Enum.SE.En_Dash, 0.075f*Title_ButtonCtrl.sevol );
						// Random 0..2 splits the exit: 0 or 1 (2 in 3) hop away, and 2 dashes
						// toward the target at 3.5 on a Normal lap or 4.75 otherwise, for 24 to 64
						// frames.
						this.act[1] = (float)Enum.EnemyDiBlastActs.Walk;

						//持続時間
						this.act[2] = Random.Range( 24, 64+1 );

						//速度を決める
						if( Enum.Laps.Normal == Game_WarpJudge.lap ) this.cvx = this.hoko*3.50f;
						else                                        this.cvx = this.hoko*4.75f;
					}
				}
				break;

			//走り
			case Enum.EnemyDiBlastActs.Walk:
				//持続時間
				this.act[2]--;

				//持続時間を過ぎた
				if( this.act[2] <= 0 )
				{
					//対象を更新する
					UpdateTarget( Enum.EnemyTargetUpdates.XNear );

					//振り向く
					this.hoko = (int)Mathf.Sign( myMC[this.target].GetPosX() - this.x );

					//主砲へ
					this.act[1] = (float)Enum.EnemyDiBlastActs.ChargeToFire;

					// After the dash the boss stops and charges the cannon again.
					if( Enum.Laps.Normal == Game_WarpJudge.lap )
					{
						this.act[2] = 20;
					}
					else
					{
						this.act[2] = 12;
					}
					
					//止まる
					this.cvx = 0;
				}
				break;
			}

			//出現、砲撃時には動かさない
			if( (Enum.EnemyDiBlastActs.HideShow == (Enum.EnemyDiBlastActs)this.act[1]
			  || Enum.EnemyDiBlastActs.ChargeToShowDrop  == (Enum.EnemyDiBlastActs)this.act[1]
			   )
			)
			{
				//動かす
				this.vx += this.cvx;
				// vx and vy were zeroed at the top of the frame, so here they equal cvx and cvy,
				// and the boss moves with no gravity or collision.
				this.vy += this.cvy;
				this.x  += this.vx;
				this.y  += this.vy;
			}
			else
			{
				//ステージエディタで操作場所指定
				AddGravity( pffl, pffd );
				
				//自分と同じ場所にある摩擦を受ける
				HitConv();

				//有効な場合は乗っている床が動いた分プレイヤーも動かす
				OffsetLift();

				//動かす
				this.vx += this.cvx;
				this.vy += this.cvy;

				//表示する
				this.SHB.SpHitBG( this.num, this.x, this.y, this.vx, this.vy, this.cvx, this.cvy,
								  this.layer, this.hoko, this.jump, this.conv, this.bghitx, this.bghity,
								  this.obhitx, this.obhity, this.obhitw, this.obhith, borningflag );
				// The SHB results are copied back so that the animation and the next frame see the
				// resolved state.
				this.x         = SHB.ret_x;
				this.y         = SHB.ret_y;
				this.vx        = SHB.ret_vx;
				this.vy        = SHB.ret_vy;
				this.cvx       = SHB.ret_cvx;
				this.cvy       = SHB.ret_cvy;
				this.layer     = SHB.ret_layer;
				this.hoko      = SHB.ret_hoko;
				this.jump      = SHB.ret_jump;
				this.conv      = SHB.ret_conv;
			}

			//行動別の処理
			acts = (Enum.EnemyDiBlastActs)this.act[1]; switch( acts )
			{
			//出現前のウェイト
			case Enum.EnemyDiBlastActs.StartWait:
				this.antime[0] = -1;			//足
				this.antime[1] = -1;
				this.anchr     = 1;				//休み
				break;

			//移動、呼び出し、ためを見せる
			case Enum.EnemyDiBlastActs.JumpToHide:
			case Enum.EnemyDiBlastActs.ShowFall:
			case Enum.EnemyDiBlastActs.ShowDrop:
				this.antime[0] = -1;			//足
				this.antime[1] = -1;

				//地面にいる
				if( this.jump == Enum.MyJumps.Stand )
				{
					// These three grounded-or-airborne actions share frames 3 and 4, and the walk
					// cycle resets.
					this.anchr = 3;//跳ねていない
				}
				//空中にいる
				else
				{
					this.anchr = 4;//跳ね中
				}
				break;

			//避ける
			case Enum.EnemyDiBlastActs.HideShow:
				this.antime[0] = -1;			//足
				this.antime[1] = -1;

				// Counting down: above 32 (only on a Normal lap, from 40) (act-33)%8 alternates,
				// e.g. 39 gives 6 and frame 12, 36 gives 3 and frame 11. Then frame 12 for 32..29,
				// 11 for 28..25, 10 for 24..21, 9 for 20..13 (the teleport at 16 falls here), 10
				// for 12..9, 11 for 8..5, and 12 for 4 and below.
				if     ( 32 < this.act[2] )		//消える
				{
					if( 4 <= (this.act[2]-32-1)%8 )
					{
						this.anchr = 12;//強透明
					}
					else
					{
						this.anchr = 11;//中透明
					}
				}
				else if( 28 < this.act[2] )		//逃げ待
				{
					this.anchr = 12;//強透明
				}
				else if( 24 < this.act[2] )		//逃げ開
				{
					this.anchr = 11;//中透明
				}
				else if( 20 < this.act[2] )		//逃げ前
				{
					this.anchr = 10;//薄透明
				}
				else if( 16 < this.act[2] )		//逃げ中
				{
					this.anchr = 9;//非透明
				}
				else if( 12 < this.act[2] )		//出る前
				{
					this.anchr = 9;//非透明
				}
				else if( 8 < this.act[2] )		//開く
				{
					this.anchr = 10;//薄透明
				}
				else if( 4 < this.act[2] )		//撃つ
				{
					this.anchr = 11;//中透明
				}
				else							//出る
				{
					this.anchr = 12;//強透明
				}
				break;

			//特殊を見せる
			case Enum.EnemyDiBlastActs.ChargeToShowDrop:
				this.antime[0] = -1;			//足
				this.antime[1] = (this.antime[1]+1)%(8);//全部で8フレーム

				// antime[1] runs 0..7, starting from -1, and integer /4 gives 0 or 1. So anchr
				// alternates between 4 and 12 every 4 frames.
				this.anchr = Mathf.FloorToInt((float)(this.antime[1]/4))*8+4;//ループ用　前の足　アニメーションの進むスピード固定
				break;

			//トラップを撃つ前のウェイト
			case Enum.EnemyDiBlastActs.ChargeToFire:
				this.antime[0] = -1;			//足
				this.antime[1] = -1;

				//主砲をため
				if     ( 8 < this.act[2] )		//ため
				{
					// Frame 5 shows while act[2] is above 8, frame 6 from 8 down to 5 (the kick
					// sound is at 4), and frame 7 from 4 down.
					this.anchr = 5;
				}
				else if( 4 < this.act[2] )		//蹴る
				{
					this.anchr = 6;
				}
				else							//撃つ
				{
					this.anchr = 7;
				}
				break;

			//主砲を撃っている時のウェイト
			case Enum.EnemyDiBlastActs.Fire:
				this.antime[0] = -1;			//足
				this.antime[1] = -1;

				//主砲
				if( 36 < this.act[2] )
				{
					// Frame 8 holds until 36, shortly after the last volley frame at 48.
					this.anchr = 8;
				}
				else
				{
					this.anchr = 1;
				}
				break;

			//走り
			case Enum.EnemyDiBlastActs.Walk:
				// The same 16-frame cycle as walking: phase 0 is frame 2, phase 2 is frame 3, and
				// phases 1 and 3 are frame 1.
				this.antime[0] = (this.antime[0]+1)%16;//全部で16フレーム
				this.antime[1] = -1;

				//足
				switch( this.antime[0]/4 )//16/4=4*4=16
				{
				case 0://4/4=16/16
					this.anchr = 2;			//右足出す
					break;

				case 2://8/4=32/16
					this.anchr = 3;			//左足出す
					break;

				default://12/4=48/16
					this.anchr = 1;			//休み
					break;
				}
				break;
			}

			//前足
			switch( this.anchr )
			{
			case -1://なし
				this.enSR.sprite = this.noneChr;
				this.enSR.flipX  = false;
				this.enSR.flipY  = false;
				break;

			default://あり
				// The sprite index sits below 100 and the flips in higher digits, with flipX
				// toggled again when facing left.
				this.enSR.sprite = this.Chr[this.anchr%100];//100倍の桁を消す
				this.enSR.flipX  = (this.anchr/100%2 == 1);//100倍の桁が　奇数なら反転　偶数はそのまま
				this.enSR.flipY  = (this.anchr/200%2 == 1);//200倍の桁が　奇数なら反転　偶数はそのまま
				this.enSR.flipX ^= (this.hoko == Enum.Hokos.Left);//左向きだったら反転　右向きだったらそのまま
				break;
			}

			//スプライト修正
			UpdateSpritePos();
		}
		//死んでいる
		else
		{
			// A dead boss skips the state machine and sprite choice, and DeadHumanBoss handles the
			// frame.
			DeadHumanBoss();
		}
	}

	//復元
	protected override void EBUnique( 	ref int		_id,
										ref Game_FieldCtrl _eb_field,
										ref int		_eb_id,
										ref Enum.EnemyNums _num,
										ref GameObject _layer,
										ref float	_x,
										ref float	_y,
										ref GameObject[] _parent,
										ref float[]	_settei,
										ref bool	_havekey,
										ref Sprite[] _Chr )
	{
		this.pffl  = 20;
		// pffd sets the hop launch (20*pffd), the apex test and the drop speed (-pffl*pffd).
		this.pffd  = 0.3125f;
		this.pfsh  = new float[2] { 36, 54 };

		this.enhittype = Enum.EnemyHits.Enemy;
		this.athittype = Enum.AttackHits.Damage;
		this.atpower = 120;
		this.jumpweight = Enum.EnemyJumpWeights.Light;
		this.bodycolor = Enum.EnemyBodyColors.Yellow;
		this.bodycolorcnt = 3;
		this.bodyblackcnt = 0;
		this.bodywhitecnt = 1;
		this.hitbevel = true;		//斜め
		// Turn stays the cliff setting here, because Unique never changes cliff.
		this.cliff = Enum.EnemyCliffs.Turn;
		this.edge  = Enum.EnemyEdges.Field;
		this.UpdateHit( -8, 0, 7,  -16, 0, 15, 0, 0, 16, 32 );
		this.x += 0f;
		this.y += 8f;

		this.act = new float[10];
		this.jump = Enum.MyJumps.Stand;
		// Life is 550. On the Extra lap it becomes 550*3/2 = 825.
		this.life = 550;

		if( Enum.Laps.Extra == Game_WarpJudge.lap ) this.life = this.life*3/2;//体力1.5倍

		this.hoko = (int)Mathf.Sign( myMC[this.target].GetPosX() - this.x );//振り向く
		this.sidewall = 0;

		this.Chr = _Chr;
		// Slot 0 holds the walk cycle and slot 1 the charge flicker. Each action resets the slot
		// it does not use to -1.
		this.antime = new int[] { -1, -1 };
		this.anchr = 1;//動いていない

		//スプライト修正
		switch( this.anchr )
		{
		case -1://なし
			this.enSR.sprite = this.noneChr;
			this.enSR.flipX  = false;
			this.enSR.flipY  = false;
			break;

		default://あり
			this.enSR.sprite = this.Chr[this.anchr%100];//100倍の桁を消す
			this.enSR.flipX  = (this.anchr/100%2 == 1);//100倍の桁が　奇数なら反転　偶数はそのまま
			this.enSR.flipY  = (this.anchr/200%2 == 1);//200倍の桁が　奇数なら反転　偶数はそのまま
			this.enSR.flipX ^= (this.hoko == Enum.Hokos.Left);//左向きだったら反転　右向きだったらそのまま
			break;
		}
		UpdateSpritePos();
		this.enSR.color = new Color( 1, 1, 1, 1 );

		//表示する
		this.SHB.SpHitBG( this.num, this.x, this.y, 0, -this.pffd, 0, 0,
						  this.layer, this.hoko, this.jump, 0, this.bghitx, this.bghity,
						  this.obhitx, this.obhity, this.obhitw, this.obhith, borningflag );
		// This first SHB pass starts with vy of -pffd. Only position, layer, facing, jump and
		// conveyor are taken from it.
		this.x         = SHB.ret_x;
		this.y         = SHB.ret_y;
		this.layer     = SHB.ret_layer;
		this.hoko      = SHB.ret_hoko;
		this.jump      = SHB.ret_jump;
		this.conv      = SHB.ret_conv;
		//足場が四角い場合ここで補正される

		//判定更新
		UpdatePos();
	}
}
