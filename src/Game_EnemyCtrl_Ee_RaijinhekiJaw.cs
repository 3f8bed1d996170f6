using UnityEngine;

/// <summary>
/// RaijinhekiBig's jaw: keeps its place on the body parent[0] and takes the body's life, so every
/// hit on it reaches the body (Game_EnemyCtrl.DamageEnemy passes it on). Removed with the body.
/// </summary>
public class Game_EnemyCtrl_Ee_RaijinhekiJaw : Game_EnemyCtrl
{

	protected override void Unique()
	{

		//-----Unique-----
		//	act[  0 ] = 本体からのX
		//	act[  1 ] = 本体からのY
		//	act[  2 ] = (未使用)
		//	act[  3 ] = (未使用)
		//	act[  4 ] = (未使用)
		//	act[  5 ] = (未使用)
		//	act[  6 ] = (未使用)
		//	act[  7 ] = (未使用)
		//	act[  8 ] = (未使用)
		//	act[  9 ] = (未使用)
		//----------------

		if (die || parent[0] == null) { DestroyEnemy(false); return; }
		Game_EnemyCtrl parEC = parent[0].GetComponent<Game_EnemyCtrl>();
		if (parEC.GetDie()) { DestroyEnemy(false); return; }

		x = parEC.GetPosX() + act[0];
		y = parEC.GetPosY() + act[1];
		life = parEC.GetLife();

	}

	protected override void EBUnique(
		ref int _id, ref Game_FieldCtrl _eb_field, ref int _eb_id,
		ref Enum.EnemyNums _num, ref GameObject _layer,
		ref float _x, ref float _y, ref GameObject[] _parent, ref float[] _settei,
		ref bool _havekey, ref Sprite[] _Chr
	)
	{

		Game_EnemyCtrl parEC = _parent[0].GetComponent<Game_EnemyCtrl>();

		pffl = 20;
		pffd = 0.25f;
		pfsh = new float[] { 36, 54 };

		enhittype = Enum.EnemyHits.Enemy;
		athittype = Enum.AttackHits.Damage;
		atpower = 4 * 30;
		jumpweight = Enum.EnemyJumpWeights.VLight;
		bodycolor = Enum.EnemyBodyColors.Black;
		bodycolorcnt = 0; bodyblackcnt = 0; bodywhitecnt = 0;
		hitbevel = false;
		cliff = Enum.EnemyCliffs.None;
		edge = Enum.EnemyEdges.Field;

		// The jaw spans the head's width; the fang is a narrow part beside it.
		if (_num == Enum.EnemyNums.Ee_RaijinhekiFang)
		{
			UpdateHit(-1f, 0f, 0f, -1f, 0f, 0f, 0f, 0f, 8f, 16f);
		}
		else
		{
			UpdateHit(-1f, 0f, 0f, -1f, 0f, 0f, 0f, 0f, 8f * 3f, 16f);
		}

		//Unqueの変数はここで定義
		act = new float[10]{
			//0
			x - parEC.GetPosX(),
			//1
			y - parEC.GetPosY(),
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

		jump = Enum.MyJumps.Stand;
		life = parEC.GetLife();

		hoko = -1;
		sidewall = 0;

		Chr = _Chr;
		antime = new int[] { -1 };
		anchr = 0;
		enSR.sprite = Chr[anchr % 100];
		enSR.flipX = ((anchr / 100) % 2 == 1); enSR.flipY = ((anchr / 200) % 2 == 1);

		UpdateSpritePos(0, 0);
		enSR.color = new Color(1f, 1f, 1f, 1f);
		enSR.sortingOrder = 348;

		UpdatePos();

	}

}
