/*
 * Moves a small block in a straight line at a fixed angle and speed, passing its position and
 * velocity through SHB.SpHitBG each frame and taking back the results. EBUnique runs first and
 * fills act, hoko, atpower and the hit box from the spawn settings. On frame zero, Unique turns
 * act[1] and act[2] into the constant vector cvx, cvy. A cvx of exactly 100 marks the block as
 * vanished, so cvx is checked again after the background call. When vanished, or once die is set,
 * the block plays its sound, throws four debris pieces and calls DeadShot.
 */
using UnityEngine;


// 敵移動制御クラス
public class Game_EnemyCtrl_Ee_BlockMini : Game_EnemyCtrl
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
			// 方向・スピードから方向ベクトルを算出
			cvx = Mathf.Cos( act[ 1 ] / 24f * Mathf.PI ) * act[ 2 ];
			// Angles are in units where 24 equals pi, so a full turn is 48. For example, act[1] =
			// 12 with act[2] = 3 gives cvx ≈ 0 and cvy = 3. The vector is set only on this frame;
			// after that only the background call can change it.
			cvy = Mathf.Sin( act[ 1 ] / 24f * Mathf.PI ) * act[ 2 ];
		}

		// 移動速度を初期化
		vx = 0f;
		// vx and vy are rebuilt from cvx and cvy every frame, so nothing carries over between
		// frames.
		vy = 0f;

		// 消えてなければ
		if ( !die )
		{
			// 消えてないなら
			if ( cvx != 100f )
			{
				// 自分の位置・速度を計算
				vx += cvx;
				vy += cvy;

				// Every piece of movement state goes in here, and the ret_ fields are copied back
				// below. Leaving out any copy would keep that field at its value from before the
				// call.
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
				// 音再生
				soundM.sePlay( Enum.SE.At_Block, 0.075f * Title_ButtonCtrl.sevol );

				// 岩片出現
				for ( int h = -1; h < 2; h += 2 )
				{
					for ( int w = -1; w < 2; w += 2 )
					{
						// h and w only take -1 and 1, so four pieces appear at ±4 around the hit
						// box offset. Random.Range with ints excludes its upper bound. The first
						// setting is therefore -6 to 6 in steps of 0.125, and the second is 10 to
						// 33.
						enpEB.EnemyBorn( -1, null, -1, Enum.EnemyNums.Ef_Debris, layer, x + obhitx + w * 4f, y + obhity + h * 4f, new GameObject[ 2 ], new float[] { Random.Range( -48, 49 ) / 8f, Random.Range( 10, 35 - 1 ), 2f, 0f }, false );
					}
				}
				// 消え出現
				enpEB.EnemyBorn( -1, null, -1, Enum.EnemyNums.Ef_Hit, layer, x + obhitx, y + obhity, new GameObject[ 2 ], new float[] { 0f, 0f, 2f, 0f }, false );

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
				// With anchr 0 this always shows Chr[0] unflipped. Because == binds tighter than
				// ^, the last line reads flipX ^ (hoko == -1), which mirrors the sprite when hoko
				// is -1.
				enSR.sprite = Chr[anchr % 100];		// 当たり判定があるときは画像表示（上下左右反転）
				enSR.flipX = anchr / 100 % 2 == 1;
				enSR.flipY = anchr / 200 % 2 == 1;
				enSR.flipX = enSR.flipX ^ hoko == -1;
			}

			UpdateSpritePos( 0f, 0f );

			return;
		}

		// 音再生
		soundM.sePlay( Enum.SE.At_Block, 0.075f * Title_ButtonCtrl.sevol );

		// 岩片出現
		for ( int h = -1; h < 2; h += 2 )
		{
			for ( int w = -1; w < 2; w += 2 )
			{
				// This path runs only when die is already set. It gives the same sound and debris
				// as the vanish path, but no Ef_Hit effect.
				enpEB.EnemyBorn( -1, null, -1, Enum.EnemyNums.Ef_Debris, layer, x + obhitx + w * 4f, y + obhity + h * 4f, new GameObject[ 2 ], new float[] { Random.Range( -48, 49 ) / 8f, Random.Range( 10, 35 - 1 ), 2f, 0f }, false );
			}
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
		athittype = Enum.AttackHits.DamageKickOnly;				// 攻撃の種類
		// _settei is read at indexes 0 to 3 (hoko, angle, speed, attack power), so it needs at
		// least four entries.
		atpower = (int)_settei[ 3 ];				// 攻撃力
		jumpweight = Enum.EnemyJumpWeights.VLight;			// 踏まれた時のジャンプ強さ
		bodycolor = Enum.EnemyBodyColors.Black;			// 体の色
		bodycolorcnt = 0;			// 体の色が変わる支配色数（4以上になると支配色が変わる）
		bodyblackcnt = 0;			// 明るいレイヤー数
		bodywhitecnt = 0;			// 暗いレイヤー数
		hitbevel = false;				// 床が押し戻す時に傾斜を無視して水平方向に押し戻すか(trueだと押し戻し方向が水平になる)
		cliff = Enum.EnemyCliffs.None;				// 足場から落ちた時の処理
		edge = Enum.EnemyEdges.Screen;				// 出現時錯乱

		UpdateHit(
			-7f, 0f, 6f,	// 被攻撃峰半幅，Δ上中下
			-7f, 0f, 6f,	// 踏みつけ峰半幅，Δ上中下
			0f, 0f,			// 斬りつけヒットボックスΔ
			14f, 14f );		// ヒットボックス大きさ

		x += 0f;
		y += 0f;

		act = new float[] { 0f, _settei[ 1 ], _settei[ 2 ], 0f, 0f, 0f, 0f, 0f, 0f, 0f };			// 行動に関する配列 →　{ 0f, 向き, スピード}
		jump = Enum.MyJumps.Jump;				// ジャンプ状態
		life = 1;					// 耐久力
		// hoko is passed to SHB.SpHitBG and also decides whether the sprite is flipped
		// horizontally.
		hoko = (int)_settei[ 0 ];					// 方向（変な初期値にしておくと初回反転する）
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
			enSR.flipX = enSR.flipX ^ hoko == -1;
		}
		UpdateSpritePos( 0f, 0f );

		//色設定
		enSR.color = new Color( 1f, 1f, 1f, 1f );

		UpdatePos();
	}
}
