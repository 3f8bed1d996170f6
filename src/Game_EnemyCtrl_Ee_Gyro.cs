using UnityEngine;


// 敵移動制御クラス
public class Game_EnemyCtrl_Ee_Gyro : Game_EnemyCtrl
{
	/**********************************************************************
	 * [Protected] 個別動作
	 **********************************************************************
	 * 概要：
	 * [adf, act]				
	 **********************************************************************/
	protected override void Unique()
	{
		// 親がnullなら
		if ( parent[ 0 ] == null )
		{
			// 子は生存しているならキル
			DestroyEnemy( false );
			// A disc whose launcher no longer exists is removed immediately.
			return;
		}

		// 親機のクラス取り込み（１回なので実用上遅くはない）
		Game_EnemyCtrl eccmom;
		eccmom = parent[ 0 ].GetComponent<Game_EnemyCtrl>();

		// 時間が0フレームなら定義
		if ( time == 0 )
		{

			// 方向・スピードから方向ベクトルを算出
			cvx = Mathf.Cos( act[ 3 ] / 24f * Mathf.PI ) * act[ 4 ];
			cvy = Mathf.Sin( act[ 3 ] / 24f * Mathf.PI ) * act[ 4 ];

			// 動作時間
			act[ 1 ] = (float)Enum.EnemyEeGyroActs.Go;
			// The Go phase lasts 59 frames, counted down in act[2], before switching to Back.
			act[ 2 ] = 59f;
		}

		// 移動速度を初期化
		vx = 0f;
		vy = 0f;

		// 消えてなければ
		if ( !die )
		{
			// 消えてないなら
			if ( cvx != 100f )
			{
				// 動作時間状態を元に演算
				switch ( (Enum.EnemyEeGyroActs)(int)act[ 1 ] )
				{
					case Enum.EnemyEeGyroActs.Go:
						act[ 2 ] -= 1f;
						if ( act[ 2 ] <= 0f )
						{
							// 状態を変える
							act[ 1 ] = (float)Enum.EnemyEeGyroActs.Back;
							act[ 2 ] = 0f;
						}
						break;

					// Back re-aims toward the parent every frame, at a point 3 units above its
					// origin.
					case Enum.EnemyEeGyroActs.Back:
						// 親機へ方向
						int angle = Mathf.RoundToInt( Mathf.Atan2( eccmom.GetPosY() + 3 - y, eccmom.GetPosX() - x ) / Mathf.PI * 24f );
						// Negative angles wrap into 0..47; e.g. -12 becomes 36, pointing down.
						if ( angle < 0 ) { angle += 24 * 2; }

						// 方向・スピードから方向ベクトルを算出
						cvx = Mathf.Cos( angle / 24f * Mathf.PI ) * act[ 4 ];
						cvy = Mathf.Sin( angle / 24f * Mathf.PI ) * act[ 4 ];
						break;
				}

				// 自分の位置・速度を計算
				vx += cvx;
				vy += cvy;

				// 背景との当たり判定は行わず移動のみ
				x += vx;
				y += vy;
			}

			// 消えているなら
			if ( cvx == 100f )
			{
				// 消え出現
				enpEB.EnemyBorn( -1, null, -1, Enum.EnemyNums.Ef_Hit, layer, x + obhitx, y + obhity, new GameObject[ 2 ], new float[] { 0f, 0f, 2f, 0f }, false );

				// キル
				DeadShot();

				return;
			}

			// 動作時間から当たりと画像を決定
			antime[ 0 ] = ( antime[ 0 ] + 1 ) % 8;
			// Sprite frames alternate every four frames, with flipX set when cvx is negative.
			anchr = ( -(int)Mathf.Sign( cvx ) + 1 ) * 50 + antime[ 0 ] / 4;

			// 画像表示
			if ( anchr == -1 )
			{
				enSR.sprite = noneChr;		// 当たり判定がないときは透明
				enSR.flipX = false;
				enSR.flipY = false;
			} else
			{
				enSR.sprite = Chr[anchr % 100];		// 当たり判定があるときは画像表示（上下左右反転）
				enSR.flipX = anchr / 100 % 2 == 1;
				enSR.flipY = anchr / 200 % 2 == 1;
			}

			UpdateSpritePos( 0f, 0f );

			return;
		}

		// キル
		DeadShot();
    }





	/**********************************************************************
	 * [Protected] 子機の初期化
	 **********************************************************************/
	protected override void EBUnique(
		ref int _id,					// [in] 子機のID
		ref Game_FieldCtrl _eb_field,	// [in] 子機の生成先のフィールド
		ref int _eb_id,					// [in] 子機の生成先のフィールドのID
		ref Enum.EnemyNums _num,		// [in] 子機の番号
		ref GameObject _layer,			// [in] 子機の生成時に属するレイヤー（空の場合はinit_layer）
		ref float _x,					// [in] 子機の生成座標X
		ref float _y,					// [in] 子機の生成座標Y
		ref GameObject[] _parent,		// [in] 子機の生成時に親のオブジェクトを渡す
		ref float[] _settei,			// [in] 子機の生成時に渡す設定のデータ
		ref bool _havekey,				// [in] 子機の生成時に指定されたレイヤーが鍵レイヤーか
		ref Sprite[] _Chr 				// [in] 子機の画像
		)
	{
		pffl = 20f;				// 床の摩擦
		pffd = 0.25f;			// 床の滑り度合
		pfsh = new float[] { 36f, 54f };	// 空気床のhitimmeの設定
		enhittype = Enum.EnemyHits.Enemy;				// 敵の当たり判定の種類
		// Guard attack type, unlike the DamageKickOnly used by the other projectiles.
		athittype = Enum.AttackHits.Guard;				// 攻撃の種類
		atpower = (int)_settei[ 2 ];				// 攻撃力
		jumpweight = Enum.EnemyJumpWeights.VLight;			// 踏まれた時のジャンプ強さ
		bodycolor = Enum.EnemyBodyColors.Black;			// 体の色
		bodycolorcnt = 0;			// 体の色が変わる支配色数（4以上になると支配色が変わる）
		bodyblackcnt = 0;			// 明るいレイヤー数
		bodywhitecnt = 0;			// 暗いレイヤー数
		hitbevel = false;				// 床が押し戻す時に傾斜を無視して水平方向に押し戻すか(trueだと押し戻し方向が水平になる)
		cliff = Enum.EnemyCliffs.None;				// 足場から落ちた時の処理
		edge = Enum.EnemyEdges.Screen;				// 出現時錯乱

		UpdateHit(
			-3f, 0f, 2f,	// 被攻撃峰半幅，Δ上中下
			-3f, 0f, 2f,	// 踏みつけ峰半幅，Δ上中下
			0f, 0f,			// 斬りつけヒットボックスΔ
			28f, 28f );		// ヒットボックス大きさ

		x += 0f;
		y += 0f;

		// settei is { direction, speed, attack power }, stored in act[3] and act[4].
		act = new float[] { 0f, 0f, 0f, _settei[ 0 ], _settei[ 1 ], 0f, 0f, 0f, 0f, 0f };			// 行動に関する配列 → { 0f, 0f, 0f, 向き, スピード, 0f, 0f, 0f, 0f, 0f }
		jump = Enum.MyJumps.Jump;				// ジャンプ状態
		life = 1;					// 耐久力
		hoko = 1;					// 方向（変な初期値にしておくと初回反転する）
		sidewall = 0;					// 壁ヒット

		Chr = _Chr;				// 画像の番号

		// アニメーション変数
		antime = new int[] { -1 };

		anchr = (-(int)Mathf.Sign( Mathf.Cos( _settei[ 0 ] / 24f * Mathf.PI ) ) + 1) * 50;		// 表示画像

		// 画像表示
		if ( anchr == -1 )
		{
			enSR.sprite = noneChr;		// 当たり判定がないときは透明
			enSR.flipX = false;
			enSR.flipY = false;
		} else
		{
			enSR.sprite = Chr[anchr % 100];		// 当たり判定があるときは画像表示（上下左右反転）
			enSR.flipX = anchr / 100 % 2 == 1;
			enSR.flipY = anchr / 200 % 2 == 1;
			enSR.flipX = enSR.flipX ^ hoko == -1;
		}
		UpdateSpritePos( 0f, 0f );

		//色設定
		enSR.color = new Color( 1f, 1f, 1f, 1f );

		UpdatePos();
	}
}
