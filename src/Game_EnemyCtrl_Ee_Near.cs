using UnityEngine;

/// <summary>
/// One of the eight links of Di_Chain's chain (parent[0]). Link act[0] sits (act[0] + 1) / 8 of the
/// way from the boss's centre to the chain's tip, 19 + the boss's act[4] out along the boss's angle
/// act[3] (48 steps a turn). Removed when the boss draws the chain in (act[4] below 0) or is gone.
/// </summary>
public class Game_EnemyCtrl_Ee_Near : Game_EnemyCtrl
{

	protected override void Unique()
	{

		//-----Unique-----
		//	act[  0 ] = 鎖の何番目か
		//	act[  1 ] = (未使用)
		//	act[  2 ] = (未使用)
		//	act[  3 ] = (未使用)
		//	act[  4 ] = (未使用)
		//	act[  5 ] = (未使用)
		//	act[  6 ] = (未使用)
		//	act[  7 ] = (未使用)
		//	act[  8 ] = (未使用)
		//	act[  9 ] = (未使用)
		//----------------

		if (parent[0] == null) { DestroyEnemy(false); return; }
		Game_EnemyCtrl parEC = parent[0].GetComponent<Game_EnemyCtrl>();
		if (parEC.GetDie() || parEC.GetAction(4) < 0) { DestroyEnemy(false); return; }

		float len = (19f + parEC.GetAction(4)) * (act[0] + 1f) / 8f;
		x = parEC.GetPosX() + parEC.GetObjectHitX() + Mathf.Cos(parEC.GetAction(3) / 24f * Mathf.PI) * len;
		y = parEC.GetPosY() + parEC.GetObjectHitY() + Mathf.Sin(parEC.GetAction(3) / 24f * Mathf.PI) * len;

		anchr = 0;
		enSR.sprite = Chr[anchr % 100];
		enSR.flipX = ((anchr / 100) % 2 == 1); enSR.flipY = ((anchr / 200) % 2 == 1);
		UpdateSpritePos(0, 0);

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

		enhittype = Enum.EnemyHits.Enemy;
		athittype = Enum.AttackHits.None;
		atpower = 120;
		jumpweight = Enum.EnemyJumpWeights.VLight;
		bodycolor = Enum.EnemyBodyColors.Black;
		bodycolorcnt = 0; bodyblackcnt = 0; bodywhitecnt = 0;
		hitbevel = false;
		cliff = Enum.EnemyCliffs.None;
		edge = Enum.EnemyEdges.Field;

		UpdateHit(-2f, 0f, 1f, -2f, 0f, 1f, 0f, 0f, 8f, 8f);

		//Unqueの変数はここで定義
		act = new float[10]{
			//0
			_settei[0],
			//1
			0,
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

		hoko = 1;
		sidewall = 0;

		Chr = _Chr;
		antime = new int[] { -1 };
		anchr = 0;
		enSR.sprite = Chr[anchr % 100];
		enSR.flipX = ((anchr / 100) % 2 == 1); enSR.flipY = ((anchr / 200) % 2 == 1);

		UpdateSpritePos(0, 0);
		enSR.color = new Color(1f, 1f, 1f, 1f);

		UpdatePos();

	}

}
