/*
 * Runs this boss as a per-frame state machine: act[1] holds the current action (WaitToWalk, Walk,
 * Shot or Wave) and act[2] counts that action's frames down. Each Unique call first advances the
 * machine, then applies gravity, conveyor and lift, then resolves movement through SHB, and
 * finally picks a sprite from the action and its timer. Unique indexes the act and antime arrays
 * that EBUnique allocates, and EBUnique also sets the stats, hitbox and first sprite. Targets come
 * from UpdateTarget and myMC, which the walk logic reads as a pair through (target+1)%2. Bullets
 * and waves are spawned through enpEB.EnemyBorn.
 */
using UnityEngine;

public class Game_EnemyCtrl_Di_Beam : Game_EnemyCtrl//ディビーム
{
	//毎フレーム実行：ユニーク
	protected override void Unique()
	{
		//ゲーム開始
		if( time == 0 )
		{
			//１周目 && ステージセレクトなし && 初見
			bool endtf = Game_HelpTalk.endtalkflag[10];
			// The help talk with id 10 opens only on the first frame, only on a Normal lap reached
			// without stage select, and only if that talk is not yet marked ended. objrpx is the
			// enemy's screen x shifted 200 to the left.
			if( Game_WarpJudge.lap == Enum.Laps.Normal
			 && !Game_WarpJudge.stageselflag
			 && !endtf
			 )
			{
				//会話開始
				int objrpx = Mathf.RoundToInt( this.x - 200f - Game_FieldScrl.scrollx );
				bgHT.StartTalk( 10, objrpx );
			}

			//宙に浮いた動きを止める
			this.cvx = 0;
			// Both carried velocities are cleared before the 32-frame WaitToWalk countdown is set,
			// so the boss keeps no drift from spawning.
			this.cvy = 0;

			//行動をウェイトに変える
			this.act[1] = (float)Enum.EnemyDiBeamActs.WaitToWalk;

			//ウェイト時間を設定する
			this.act[2] = 32;
		}

		//状態を保存する
		this.vx = 0;
		// vx and vy are rebuilt every frame from gravity, conveyor, lift and cvx/cvy, so they must
		// start at zero.
		this.vy = 0;

		//生きている
		if( !this.die )
		{
			//行動別の処理
			Enum.EnemyDiBeamActs acts = (Enum.EnemyDiBeamActs)this.act[1]; switch( acts )
			{
			//歩き始める前のウェイト
			case Enum.EnemyDiBeamActs.WaitToWalk:
				//ウェイト時間を減らす
				this.act[2]--;

				//ウェイト時間を過ぎた
				if( this.act[2] <= 0 )
				{
					//対象を更新する
					UpdateTarget( Enum.EnemyTargetUpdates.XNear );

					//振り向く
					this.hoko = (int)Mathf.Sign( myMC[this.target].GetPosX() - this.x );

					//歩き
					this.act[1] = (float)Enum.EnemyDiBeamActs.Walk;

					//持続時間
					this.act[2] = Random.Range( 60, 241 );

					//崖判定を作る
					this.cliff = Enum.EnemyCliffs.DiBeam;
				}
				// After 32 frames the boss faces the X-nearest target and walks for 60 to 240
				// frames, because the integer Random.Range excludes 241.
				break;

			//走り
			case Enum.EnemyDiBeamActs.Walk:
				//持続時間
				this.act[2]--;

				//地面にいる
				if( this.jump == Enum.MyJumps.Stand )
				{
					//速度を決める
					if( Enum.Laps.Normal == Game_WarpJudge.lap )
					{
						// Speed is only rewritten when its magnitude differs: 2.25 on a Normal lap
						// and 3.5 otherwise, signed by hoko. The timer drops every frame, but this
						// whole branch waits for the ground, so an expiry in the air is handled on
						// landing.
						if( 2.25f != Mathf.Abs( this.cvx ) )
						{
							this.cvx = this.hoko * 2.25f;
						}
					}
					else
					{
						if( 3.50f != Mathf.Abs( this.cvx ) )
						{
							this.cvx = this.hoko * 3.50f;
						}
					}

					//持続時間を過ぎた
					if( this.act[2] <= 0 )
					{
						//乱数作成
						int random;

						//近くにいる
						if( 32f > Mathf.Abs( this.myMC[this.target].GetPosY() - this.y )
						 || 32f > Mathf.Abs( this.myMC[(this.target+1)%2].GetPosY() - this.y )
						 )
						{
							//衝撃波へ移行する確率が高い
							random = Random.Range( 2, 2+4 );
						}
						//遠くにいる
						else
						{
							//射撃へ移行する確率が高い
							random = Random.Range( 0, 2+2 );
						}

						//射撃へ
						if( 3 > random )
						{
							//対象を更新する
							UpdateTarget( Enum.EnemyTargetUpdates.ANear );

							//振り向く
							this.hoko = (int)Mathf.Sign( myMC[this.target].GetPosX() - this.x );

							//射撃
							this.act[1] = (float)Enum.EnemyDiBeamActs.Shot;

							//持続時間
							this.act[2] = 80;
						}
						//衝撃波へ
						else
						{
							//対象を更新する
							UpdateTarget( Enum.EnemyTargetUpdates.YNear );

							//振り向く
							this.hoko = (int)Mathf.Sign( myMC[this.target].GetPosX() - this.x );

							//衝撃波
							this.act[1] = (float)Enum.EnemyDiBeamActs.Wave;

							//持続時間
							this.act[2] = 48;
						}

						//速度を止める
						this.cvx = 0;
						// This stop ends the attack pick made just above. If either player is
						// within 32 units vertically, random is 2..5 and only 2 gives Shot (1 in
						// 4, otherwise Wave). If not, random is 0..3 and 0..2 give Shot (3 in 4).
						// Shot runs 80 frames and Wave runs 48.
						this.cvy = 0;

						//崖判定を削除する
						this.cliff = Enum.EnemyCliffs.None;
					}
				}
				break;

			//射撃
			case Enum.EnemyDiBeamActs.Shot:
				//持続時間
				this.act[2]--;

				//射撃まで
				if( 68 == this.act[2] )
				{
					//効果音
					soundM.sePlay( Enum.SE.En_Shot, 0.075f * Title_ButtonCtrl.sevol );
				}

				//射撃
				if( 64 == this.act[2] )
				{
					//対象考慮

					//向かう方向
					int idou = (int)Mathf.Round( (Mathf.Atan2
									( this.myMC[this.target].GetPosY() - (this.y+this.obhity)
									, this.myMC[this.target].GetPosX() - (this.x+this.obhitx+this.hoko*12)
									) / Mathf.PI) * 24 );
					
					//誤差修正
					if( 0 > idou ) idou += 48;

					//3方向にする（上下はいらないので除く）
					switch( this.hoko )
					{
					//左向き
					case Enum.Hokos.Left:
						// idou is atan2 scaled to 48 steps per turn (7.5° each) and wrapped to
						// 0..47. Facing left keeps only 15..33, which is within 9 steps of 24:
						// 33..47 become 33 and 0..14 become 15. Example: 40/12 = 3 gives 33.
						if( 3 == idou/12
						 || 11 == idou/ 3
						 )
						{
							idou = 33;
						}
						else if( 0 == idou/12
							  || 4 == idou/ 3
							  )
						{
							idou = 15;
						}
						break;

					//右向き
					case Enum.Hokos.Right:
						// Facing right keeps 0..9 and 39..47. 9..23 become 9 and 24..38 become 39.
						// Example: idou 20 gives 20/12 = 1, so the aim becomes 9.
						if( 1 == idou/12
						 || 3 == idou/ 3
						 )
						{
							idou = 9;
						}
						else if( 2 == idou/12
							  || 12 == idou/ 3
							  )
						{
							idou = 39;
						}
						break;
					}

					//１周目
					float speed;
					// speed is 3.5 on every lap. The main fan is five bullets at offsets -8, -4,
					// 0, 4 and 8 steps (30° apart). Laps other than Normal add four bullets at 2.0
					// speed on offsets -6, -2, 2 and 6. Adding 48 before %48 keeps the direction
					// non-negative.
					if( Enum.Laps.Normal == Game_WarpJudge.lap )
					{
						speed = 3.50f;
					}
					//２周目以降
					else
					{
						speed = 3.50f;
					}
					
					//１周目
					if( Enum.Laps.Normal == Game_WarpJudge.lap )
					{
						//3方向
						for( int i = -2*2 ; i <= 2*2 ; i+=2 )
						{
							//レベルに応じて間隔を調整
							enpEB.EnemyBorn( -1, null, -1, Enum.EnemyNums.Ee_ShotS, this.layer,
											 this.x+obhitx+this.hoko*12, this.y+obhity, new GameObject[2],
											 new float[4] { (idou+48+i*2)%48, speed, 1, 80 }, false );
						}
					}
					//２周目以降
					else
					{
						//3方向
						for( int i = -2*2 ; i <= 2*2 ; i+=2 )
						{
							//基本
							enpEB.EnemyBorn( -1, null, -1, Enum.EnemyNums.Ee_ShotS, this.layer,
											 this.x+obhitx+this.hoko*12, this.y+obhity, new GameObject[2],
											 new float[4] { (idou+48+i*2)%48, speed, 1, 80 }, false );
						}
						//補助
						for( int i = -3 ; i <= 3 ; i+=2 )
						{
							//基本
							enpEB.EnemyBorn( -1, null, -1, Enum.EnemyNums.Ee_ShotS, this.layer,
											 this.x+obhitx+this.hoko*12, this.y+obhity, new GameObject[2],
											 new float[4] { (idou+48+i*2)%48, speed-1.5f, 1, 80 }, false );
						}
					}
				}

				//終了
				if( 0 >= this.act[2] || Enum.Laps.Extra == Game_WarpJudge.lap && 12 >= this.act[2] )
				{
					//対象を更新する
					UpdateTarget( Enum.EnemyTargetUpdates.XNear );

					//振り向く
					this.hoko = (int)Mathf.Sign( myMC[this.target].GetPosX() - this.x );

					//歩き
					this.act[1] = (float)Enum.EnemyDiBeamActs.Walk;

					//持続時間
					this.act[2] = Random.Range( 60, 241 );

					//崖判定を作る
					this.cliff = Enum.EnemyCliffs.DiBeam;
				}
				// The exit test above runs at 0, or at 12 on the Extra lap, because && binds
				// before ||. That cuts 12 recovery frames before the return to Walk.
				break;

			//衝撃波
			case Enum.EnemyDiBeamActs.Wave:
				//持続時間
				this.act[2]--;

				//砲撃まで
				if( 44 == this.act[2] )
				{
					//効果音
					soundM.sePlay( Enum.SE.En_Wave, 0.075f * Title_ButtonCtrl.sevol );
				}

				//砲撃
				if( 40 == this.act[2] )
				{
					//１周目
					float speed;
					// The wave leaves at timer 40, four frames after its sound. Speed is 5.0 on a
					// Normal lap and 6.5 otherwise.
					if( Enum.Laps.Normal == Game_WarpJudge.lap )
					{
						speed = 5.00f;
					}
					//２周目以降
					else
					{
						// The direction hoko*-12+12 gives 0 when facing right (hoko 1) and 24 when
						// facing left (hoko -1), on the same 48-step scale as the shots. Other
						// laps send three waves at 6.5, 5.0 and 3.5.
						speed = 6.50f;
					}
					
					//１周目
					if( Enum.Laps.Normal == Game_WarpJudge.lap )
					{
						//基本
						enpEB.EnemyBorn( -1, null, -1, Enum.EnemyNums.Ee_Wave, this.layer,
										 this.x+obhitx+this.hoko*12, this.y+obhity, new GameObject[2],
										 new float[4] { this.hoko*-12+12, speed, 0, 120 }, false );
					}
					//２周目以降
					else
					{
						//補助
						for( int i = 0 ; i < 3 ; i++ )//左向きで3発
						{
							//基本
							enpEB.EnemyBorn( -1, null, -1, Enum.EnemyNums.Ee_Wave, this.layer,
											 this.x+obhitx+this.hoko*12, this.y+obhity, new GameObject[2],
											 new float[4] { this.hoko*-12+12, speed-i*1.5f, 0, 120 }, false );
						}
					}
				}

				//終了
				if( 0 >= this.act[2] || Enum.Laps.Extra == Game_WarpJudge.lap && 8 >= this.act[2] )
				{
					//対象を更新する
					UpdateTarget( Enum.EnemyTargetUpdates.XNear );

					//振り向く
					this.hoko = (int)Mathf.Sign( myMC[this.target].GetPosX() - this.x );

					//歩き
					this.act[1] = (float)Enum.EnemyDiBeamActs.Walk;

					//持続時間
					this.act[2] = Random.Range( 60, 241 );

					//崖判定を作る
					this.cliff = Enum.EnemyCliffs.DiBeam;
				}
				// As with Shot, the Extra lap leaves this action 8 frames early.
				break;
			}

			//ステージエディタで操作場所指定
			AddGravity( pffl, pffd );

			//自分と同じ場所にある摩擦を受ける
			HitConv();

			//有効な場合は乗っている床が動いた分プレイヤーも動かす
			OffsetLift();

			//動かす
			this.vx += this.cvx;
			// The action's carried velocity is added on top of whatever the three calls above
			// wrote into vx and vy.
			this.vy += this.cvy;

			//表示する
			this.SHB.SpHitBG( this.num, this.x, this.y, this.vx, this.vy, this.cvx, this.cvy,
							  this.layer, this.hoko, this.jump, this.conv, this.bghitx, this.bghity,
							  this.obhitx, this.obhity, this.obhitw, this.obhith, borningflag );
			// SHB resolves the move against the background. Every returned value is copied back,
			// so the next frame and the animation below use the corrected position, facing and
			// jump state.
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

			//行動別の処理
			acts = (Enum.EnemyDiBeamActs)this.act[1]; switch( acts )
			{
			//歩き始める前のウェイト
			case Enum.EnemyDiBeamActs.WaitToWalk:
				// Holding antime[0] at -1 makes the walk cycle restart at step 0 when walking
				// resumes.
				this.antime[0] = -1;			//足
				this.anchr     = 1;				//休み
				break;

			//走り
			case Enum.EnemyDiBeamActs.Walk:
				//地面にいる
				if( this.jump == Enum.MyJumps.Stand )
				{
					//止まっている
					if( 0 == this.cvx )
					{
						// cvx can be zero in Walk when SHB returns it that way, and then the idle
						// frame is shown.
						this.antime[0] = -1;		//足
						this.anchr     = 1;			//休み
					}
					//動いている
					else
					{
						//プレイヤーの移動距離に応じてアニメーションの進むスピードを変える
						this.antime[0] = (this.antime[0]+1)%16;//全部で16フレーム

						//足
						switch( this.antime[0]/4 )//16/4=4*4=16
						{
						// antime[0] runs 0..15. Dividing by 4 gives four 4-frame phases, and
						// phases 1 and 3 share the default frame.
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
					}
				}
				//空中にいる
				else
				{
					// While airborne the cycle is reset, so landing starts it from step 0.
					this.antime[0] = -1;			//足
					this.anchr     = 4;				//ジャンプ
				}
				break;

			//射撃
			case Enum.EnemyDiBeamActs.Shot:
				this.antime[0] = -1;
				// Counting down from 80: frame 5 for 79..65, frame 6 for 64..61 (the volley leaves
				// at 64), frame 7 for 60..49, then frame 1.
				if     ( 64 < this.act[2] )			//ため
				{
					this.anchr = 5;
				}
				else if( 60 < this.act[2] )			//開く
				{
					this.anchr = 6;
				}
				else if( 48 < this.act[2] )			//撃つ
				{
					this.anchr = 7;
				}
				else								//停止
				{
					this.anchr = 1;
				}
				break;

			//衝撃波
			case Enum.EnemyDiBeamActs.Wave:
				this.antime[0] = -1;
				// Counting down from 48: frame 8 for 47..41, frame 9 for 40..37 (the wave leaves
				// at 40), frame 10 for 36..25, then frame 1.
				if     ( 40 < this.act[2] )			//ため
				{
					this.anchr = 8;
				}
				else if( 36 < this.act[2] )			//開く
				{
					this.anchr = 9;
				}
				else if( 24 < this.act[2] )			//撃つ
				{
					this.anchr = 10;
				}
				else								//停止
				{
					this.anchr = 1;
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
				// anchr packs the sprite index below 100 and flip flags in the higher digits.
				// Example: anchr 105 facing left gives sprite 5 with flipX true, which the facing
				// XOR turns back to false.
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
		// pffl and pffd are the pair handed to AddGravity every frame.
		this.pffl  = 20;
		this.pffd  = 0.25f;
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
		this.cliff = Enum.EnemyCliffs.DiBeam;
		this.edge  = Enum.EnemyEdges.Field;
		// The hitbox is set before the spawn shift below and before the first SHB call that uses
		// obhit and bghit.
		this.UpdateHit( -8, 0, 7,  -16, 0, 15, 0, 0, 16, 32 );
		this.x += 0f;
		this.y += 8f;

		this.act = new float[10];
		this.jump = Enum.MyJumps.Stand;
		// Life is 350. On the Extra lap it becomes 350*3/2 = 525 in integer math.
		this.life = 350;

		if( Enum.Laps.Extra == Game_WarpJudge.lap ) this.life = this.life*3/2;//体力1.5倍

		// The first facing is toward whichever target is current when the enemy is created.
		this.hoko = (int)Mathf.Sign( myMC[this.target].GetPosX() - this.x );//振り向く
		this.sidewall = 0;

		this.Chr = _Chr;
		// One slot only, for the walk cycle.
		this.antime = new int[] { -1 };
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
			this.enSR.flipX ^= (this.hoko == Enum.Hokos.Left);//左向きなら反転　右向きならそのまま
			break;
		}
		UpdateSpritePos();
		// Opaque white leaves the sprite's own colors unchanged.
		this.enSR.color = new Color( 1, 1, 1, 1 );

		//表示する
		this.SHB.SpHitBG( this.num, this.x, this.y, 0, -this.pffd, 0, 0,
						  this.layer, this.hoko, this.jump, 0, this.bghitx, this.bghity,
						  this.obhitx, this.obhity, this.obhitw, this.obhith, borningflag );
		// This first SHB pass starts from zero velocities with vy of -pffd and zero conveyor. Only
		// position, layer, facing, jump and conveyor are taken from its result.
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
