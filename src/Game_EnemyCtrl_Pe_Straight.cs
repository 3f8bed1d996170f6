using UnityEngine;

/// <summary>
/// Straight hitbox: between the jab and the hook (power 20, 12 frames), thrown along the punch
/// direction act[1] (front, up, down, sit, front-up, front-down); act[0] / 16 selects the owner.
/// Pe_Wave shares it (Game_EnemyCtrl_Pe_Wave): ahead at 4 a frame until it strikes something, its
/// size and power set by the charge level act[1].
/// </summary>
public class Game_EnemyCtrl_Pe_Straight : Game_EnemyCtrl
{

	protected override void Unique()
	{

		//-----Unique-----
		//	act[  0 ] = 親キャラ
		//	act[  1 ] = 攻撃方向（波動はチャージ段階）
		//	act[  2 ] = (未使用)
		//	act[  3 ] = (未使用)
		//	act[  4 ] = (未使用)
		//	act[  5 ] = (未使用)
		//	act[  6 ] = (未使用)
		//	act[  7 ] = (未使用)
		//	act[  8 ] = (未使用)
		//	act[  9 ] = (未使用)
		//----------------

		//最初のみ通る
		if (time == 0)
		{

			// A wave goes ahead at 4. A straight: Front and Sit ahead, the diagonals at 45 degrees,
			// Up and Down straight.
			if (num == Enum.EnemyNums.Pe_Wave) { cvx = hoko * 4; cvy = 0; }
			else switch ((Enum.MyAttackHokos)act[1])
			{
				case Enum.MyAttackHokos.Up: cvx = 0; cvy = 8; break;
				case Enum.MyAttackHokos.Down: cvx = 0; cvy = -8; break;
				case Enum.MyAttackHokos.FrontUp: cvx = hoko * 6; cvy = 6; break;
				case Enum.MyAttackHokos.FrontDown: cvx = hoko * 6; cvy = -6; break;
				default: cvx = hoko * 8; cvy = 0; break;
			}

		}

		vx = 0;
		vy = 0;

		vx += cvx;
		vy += cvy;
		SHB.SpHitBG(num, x, y, vx, vy, cvx, cvy, layer, hoko, jump, conv,
			bghitx, bghity, obhitx, obhity, obhitw, obhith, borningflag);
		x = SHB.ret_x; y = SHB.ret_y; vx = SHB.ret_vx; vy = SHB.ret_vy; cvx = SHB.ret_cvx; cvy = SHB.ret_cvy;
		layer = SHB.ret_layer; hoko = SHB.ret_hoko; jump = SHB.ret_jump; conv = SHB.ret_conv;

		// SpHitBG reports a hit as cvx == 100; show the owner's hit effect and remove the hitbox.
		if (cvx == 100)
		{
			enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ef_Hit, layer, x + obhitx, y + obhity, new GameObject[2], new float[] { 0, 0, 0 + (int)Game_WarpJudge.plchara[(int)act[0] / 16], 0 });
			DestroyEnemy(false);
			return;
		}
		if (time >= 12 && num == Enum.EnemyNums.Pe_Straight) { DestroyEnemy(false); return; }

		//生きている時
		if (!die)
		{
			// Sprite index is the owner's character, flipped to face the punch direction.
			anchr = (int)Game_WarpJudge.plchara[(int)act[0] / 16];
			if (anchr == -1)
			{
				enSR.sprite = noneChr;
				enSR.flipX = false; enSR.flipY = false;
			}
			else
			{
				enSR.sprite = Chr[anchr % 100];
				enSR.flipX = ((anchr / 100) % 2 == 1); enSR.flipY = ((anchr / 200) % 2 == 1);
				enSR.flipX ^= hoko == -1;
			}

			UpdateSpritePos(0, 0);

		}

	}

	protected override void EBUnique(
		ref int _id, ref Game_FieldCtrl _eb_field, ref int _eb_id,
		ref Enum.EnemyNums _num, ref GameObject _layer,
		ref float _x, ref float _y, ref GameObject[] _parent, ref float[] _settei,
		ref bool _havekey, ref Sprite[] _Chr
	)
	{

		pffl = 20;
		pffd = 0.25f;
		pfsh = new float[] { 36, 54 };

		enhittype = Enum.EnemyHits.Attack;
		athittype = Enum.AttackHits.None;
		atpower = _num == Enum.EnemyNums.Pe_Wave ? 20 + 20 * (int)_settei[2] : 20;
		jumpweight = Enum.EnemyJumpWeights.VLight;
		bodycolor = Enum.EnemyBodyColors.Black;
		bodycolorcnt = 0; bodyblackcnt = 0; bodywhitecnt = 0;
		hitbevel = false;
		cliff = Enum.EnemyCliffs.None;
		edge = Enum.EnemyEdges.Screen;

		// A level 0 wave is 16 × 16, each level adds 8; a straight is 24 × 24.
		float s = _num == Enum.EnemyNums.Pe_Wave ? 8f + 4f * _settei[2] : 12f;
		UpdateHit(-s / 2f, 0f, s / 2f - 1, -s / 2f, 0f, s / 2f - 1, 0f, 0f, s * 2f, s * 2f);

		x += 0f;
		y += 0f;

		//Unqueの変数はここで定義
		act = new float[10]{
			//0
			_settei[0],
			//1
			_settei[2],
			//2
			0,
			//3
			0,
			//4
			0,
			//5
			0,
			//6
			0,
			//7
			0,
			//8
			0,
			//9
			0,
		};

		jump = Enum.MyJumps.Jump;
		life = 1;

		hoko = (int)_settei[1];
		sidewall = 0;

		Chr = _Chr;
		antime = new int[] { -1 };
		anchr = (int)Game_WarpJudge.plchara[(int)act[0] / 16];

		if (anchr == -1)
		{
			enSR.sprite = noneChr;
			enSR.flipX = false; enSR.flipY = false;
		}
		else
		{
			enSR.sprite = Chr[anchr % 100];
			enSR.flipX = ((anchr / 100) % 2 == 1); enSR.flipY = ((anchr / 200) % 2 == 1);
			enSR.flipX ^= hoko == -1;
		}

		UpdateSpritePos(0, 0);
		enSR.color = new Color(1f, 1f, 1f, 1f);

		UpdatePos();

	}

}
