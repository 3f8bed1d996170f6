using UnityEngine;


// 敵移動制御クラス：小型レーザー（act[0]の角度へ毎フレーム8進み、壁か自機に当たると消える）
// 雷（Game_EnemyCtrl_Ee_Lightning）も共用：LaserLのように残り数act[0]だけ子を作り、hoko（1で上、-1で下）へ毎フレーム16進む

public class Game_EnemyCtrl_Ee_LaserS : Game_EnemyCtrl
{
	/**********************************************************************
	 * [Protected] 個別動作
	 **********************************************************************
	 * 概要：
	 * [adf, act]				
	 **********************************************************************/
	protected override void Unique()
	{
		// 時間がゼロなら
		if ( time == 0 )
		{
			// 方向・スピードから方向ベクトルを算出（act[0]は48分割の角度）
			if ( num == Enum.EnemyNums.Ee_Lightning )
			{
				cvx = 0f;
				cvy = (float)hoko * 16f;
			} else
			{
				cvx = Mathf.Cos( act[ 0 ] / 24f * Mathf.PI ) * 8f;
				cvy = Mathf.Sin( act[ 0 ] / 24f * Mathf.PI ) * 8f;
			}
		}

		// 移動速度を初期化
		vx = 0f;
		vy = 0f;

		// 消えてなければ
		if ( !die )
		{
			// 雷は新しい子を作る（時間0の時のみ）
			if ( time == 0 && num == Enum.EnemyNums.Ee_Lightning && act[ 0 ] > 0 )
			{
				enpEB.EnemyBorn( -1, null, -1, Enum.EnemyNums.Ee_Lightning, layer, x, y, new GameObject[ 2 ], new float[] { act[ 0 ] - 1f, hoko, atpower }, havekey );
			}

			// 消えてないなら
			if ( cvx != 100f )
			{
				// 自分の位置・速度を計算
				vx += cvx;
				vy += cvy;

				SHB.SpHitBG(
					num,
					x, y,
					vx, vy,
					cvx, cvy,
					layer,
					hoko, jump, conv,
					bghitx, bghity,
					obhitx, obhity, obhitw, obhith,
					borningflag );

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
			}

			// 消えているなら
			if ( cvx == 100f )
			{
				// キル
				DeadShot();

				return;
			}

			// 動作時間から当たりと画像を決定
			anchr = 0;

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

		//キル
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
		athittype = Enum.AttackHits.None;				// 攻撃の種類
		atpower = (int)_settei[ _num == Enum.EnemyNums.Ee_Lightning ? 2 : 1 ];				// 攻撃力
		jumpweight = Enum.EnemyJumpWeights.VLight;			// 踏まれた時のジャンプ強さ
		bodycolor = Enum.EnemyBodyColors.Black;			// 体の色
		bodycolorcnt = 0;			// 体の色が変わる支配色数（4以上になると支配色が変わる）
		bodyblackcnt = 0;			// 明るいレイヤー数
		bodywhitecnt = 0;			// 暗いレイヤー数
		hitbevel = false;				// 床が押し戻す時に傾斜を無視して水平方向に押し戻すか(trueだと押し戻し方向が水平になる)
		cliff = Enum.EnemyCliffs.None;				// 足場から落ちた時の処理
		edge = Enum.EnemyEdges.Screen;				// 出現時錯乱

		// 雷は幅8・高さ16
		float h = _num == Enum.EnemyNums.Ee_Lightning ? 8f : 3f;
		UpdateHit(
			-3f, 0f, 2f,	// 被攻撃峰半幅，Δ上中下
			-h, 0f, h - 1f,	// 踏みつけ峰半幅，Δ上中下
			0f, 0f,			// 斬りつけヒットボックスΔ
			_num == Enum.EnemyNums.Ee_Lightning ? 8f : 6f, h * 2f );		// ヒットボックス大きさ

		x += 0f;
		y += 0f;

		act = new float[] { _settei[ 0 ], 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f };			// 行動に関する配列 → { 角度（雷は残り数）, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f }
		jump = Enum.MyJumps.Jump;				// ジャンプ状態
		life = 1;					// 耐久力
		hoko = _num == Enum.EnemyNums.Ee_Lightning ? (int)_settei[ 1 ] : 1;					// 方向（雷は上下）
		sidewall = 0;					// 壁ヒット

		Chr = _Chr;				// 画像の番号

		// アニメーション変数
		antime = new int[] { -1 };

		anchr = 0;		// 表示画像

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

		//色設定
		enSR.color = new Color( 1f, 1f, 1f, 1f );

		UpdatePos();
	}
}
