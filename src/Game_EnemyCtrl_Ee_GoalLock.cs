using UnityEngine;


// 敵移動制御クラス
public class Game_EnemyCtrl_Ee_GoalLock : Game_EnemyCtrl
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
			// When the parent is gone, the lock is destroyed at once and nothing else runs this
			// frame.
			return;
		}

		// 親機のクラス取り込み（１回なので実用上遅くはない）
		Game_EnemyCtrl eccmom;
		eccmom = parent[ 0 ].GetComponent<Game_EnemyCtrl>();

		// 時間が0フレームなら定義
		if ( time == 0 )
		{
			cvx = 0f;
			cvy = 0f;

			// 動作時間
			act[ 1 ] = 0f;

			//ランダムで決める
			act[ 2 ] = Random.Range(120, 300 + 1);
		}

		// 移動速度を初期化
		vx = 0f;
		vy = 0f;

		// 親機が生きているなら
		if ( !eccmom.GetDie() )
		{
			//速度を加算
			vx += cvx;
			vy += cvy;
			x += vx;
			y += vy;

			// 親機の行動によって画像を決定
			if ( (int)eccmom.GetAction( 1 ) == (int)Enum.EnemyGoalMoves.InLock )
			{
				// While the parent's act[1] is 0, the lock shows only when the parent's act[2]
				// exceeds 34; between 3 and 34 it shows Chr[0], and at 2 or below it is hidden.
				if ( eccmom.GetAction( 2 ) > 34 )
				{
					// 画像はgore_edgeの行動依存
					anchr = Mathf.Min( Mathf.Max( 0, Game_WarpJudge.misskey - Game_WarpJudge.key ), 24 );
				} else if ( eccmom.GetAction( 2 ) > 2 )
				{
					// 画像はgore_edgeの行動依存
					anchr = 0;
				} else
				{
					// 画像はgore_edgeの行動依存
					anchr = -1;
				}
			} else
			{
				// 画像はgore_edgeの行動依存
				anchr = -1;
			}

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

			return;
		}

		//親機が死んだなら
		if ( !die )
		{
			//親機の状態を引き継ぐ
			act[ 1 ] = eccmom.GetAction( 1 );
			// The parent's act values and facing are copied once, before die is set, so the death
			// handling below works from the parent's last state.
			act[ 2 ] = eccmom.GetAction( 2 );
			hoko = eccmom.GetHoko();

			//陥落死判定を受けない
			lavad = false;

			//死んだということにする
			die = true;
		}

		//親機の死にともない、死ぬ
		DeadZako();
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
		// 指定された親機のEnemyCtrlクラスを一時取得
		Game_EnemyCtrl m_script = _parent[ 0 ].GetComponent<Game_EnemyCtrl>();

		pffl = 20f;				// 床の摩擦
		pffd = 0.25f;			// 床の滑り度合
		pfsh = new float[] { 36f, 54f };	// 空気床のhitimmeの設定
		enhittype = Enum.EnemyHits.None;				// 敵の当たり判定の種類
		athittype = Enum.AttackHits.None;				// 攻撃の種類
		atpower = 120;				// 攻撃力
		jumpweight = Enum.EnemyJumpWeights.VLight;			// 踏まれた時のジャンプ強さ
		bodycolor = Enum.EnemyBodyColors.White;			// 体の色
		bodycolorcnt = 0;			// 体の色が変わる支配色数（4以上になると支配色が変わる）
		bodyblackcnt = 0;			// 明るいレイヤー数
		bodywhitecnt = 0;			// 暗いレイヤー数
		hitbevel = false;				// 床が押し戻す時に傾斜を無視して水平方向に押し戻すか(trueだと押し戻し方向が水平になる)
		cliff = Enum.EnemyCliffs.None;				// 足場から落ちた時の処理
		edge = Enum.EnemyEdges.Field;				// 出現時錯乱

		UpdateHit(
			-1f, 0f, 0f,	// 被攻撃峰半幅，Δ上中下
			-1f, 0f, 0f,	// 踏みつけ峰半幅，Δ上中下
			0f, 0f,			// 斬りつけヒットボックスΔ
			2f, 2f );		// ヒットボックス大きさ

		// The collider is turned off because the lock neither hits nor is hit.
		enBC.enabled = false;		//当たり判定のオンオフ

		x += 0f;
		y += 0f;

		act = new float[] { 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f };			// 行動に関する配列 → 	{ 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f }
		jump = Enum.MyJumps.Jump;				// ジャンプ状態
		life = 1;					// 耐久力
		hoko = 1;					// 方向（変な初期値にしておくと初回反転する）
		sidewall = 0;					// 壁ヒット

		Chr = _Chr;				// 画像の番号

		// アニメーション変数
		antime = new int[] { -1 };

		// The lock sign is only visible for an In goal that still has keys missing; an Out goal
		// never shows it.
		switch ( (Enum.EnemyGoalTypes)(int)m_script.GetAction( 0 ) )
		{
			case Enum.EnemyGoalTypes.In:
				// Zero or negative missing keys hide the sign from the first frame.
				if ( Game_WarpJudge.misskey - Game_WarpJudge.key > 0 )
				{
					// 画像はgore_edgeの行動依存
					anchr = Mathf.Min( Mathf.Max( 0, Game_WarpJudge.misskey - Game_WarpJudge.key ), 24 );
				} else
				{
					// 画像はgore_edgeの行動依存
					anchr = -1;
				}
				break;

			case Enum.EnemyGoalTypes.Out:
				// 画像はnone
				anchr = -1;
				break;
		}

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

		//描画順を下に
		enSR.sortingOrder = 348;

		UpdatePos();
	}
}
