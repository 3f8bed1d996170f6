/*
 * A short marker that sticks to a player-controlled Game_MyCtrl given as its parent. It blinks for
 * 180 frames and then stays invisible. Each frame it removes itself if the parent is gone or
 * disabled, and otherwise copies the parent's position. The blink frame depends on the parent's ID
 * and on that player's plchara entry.
 */
using UnityEngine;

public class Game_EnemyCtrl_Pe_Camera : Game_EnemyCtrl
{

	protected override void Unique()
	{

		//-----Unique-----
		//	act[  0 ] = (未使用)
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
		Game_MyCtrl parCtrl = parent[0].GetComponent<Game_MyCtrl>();
		if (!parCtrl.GetEnabled(false)) { DestroyEnemy(false); return; }

		x = parCtrl.GetPosX();
		y = parCtrl.GetPosY();

		if (time < 180)
		{
			antime[0] = -1;
			// antime[1] cycles 0..3, so anchr = antime[1]/2 alternates between 0 and 1 every two
			// frames.
			antime[1] = (antime[1] + 1) % 4;
			anchr = antime[1] / 2;
			if (parCtrl.GetID() == 1) anchr += 2;
			// Each character takes four sprites, and player ID 1 uses the second pair. For
			// example, ID 1 with plchara 2 shows sprites 10 and 11.
			anchr += (int)Game_WarpJudge.plchara[parCtrl.GetID()] * 4;
		}
		else
		{
			antime[0] = -1;
			antime[1] = -1;
			anchr = -1;
		}

		if (anchr == -1)
		{
			enSR.sprite = noneChr;
			enSR.flipX = false; enSR.flipY = false;
		}
		else
		{
			enSR.sprite = Chr[anchr % 100];
			enSR.flipX = ((anchr / 100) % 2 == 1); enSR.flipY = ((anchr / 200) % 2 == 1);
		}
		UpdateSpritePos(0, 0);

	}

	protected override void EBUnique(
		ref int _id, ref Game_FieldCtrl _eb_field, ref int _eb_id,
		ref Enum.EnemyNums _num, ref GameObject _layer,
		ref float _x, ref float _y, ref GameObject[] _parent, ref float[] _settei,
		ref bool _havekey, ref Sprite[] _Chr
	)
	{

		Game_MyCtrl parCtrl = _parent[0].GetComponent<Game_MyCtrl>();

		pffl = 20;
		pffd = 0.25f;
		pfsh = new float[] { 36, 54 };

		enhittype = Enum.EnemyHits.None;
		athittype = Enum.AttackHits.None;
		atpower = 0;
		jumpweight = Enum.EnemyJumpWeights.VLight;
		bodycolor = Enum.EnemyBodyColors.Black;
		bodycolorcnt = 0; bodyblackcnt = 0; bodywhitecnt = 0;
		hitbevel = false;
		cliff = Enum.EnemyCliffs.None;
		edge = Enum.EnemyEdges.Screen;

		UpdateHit(-1f, 0f, 0f, -1f, 0f, 0f, 0f, 0f, 2f, 2f);

		enBC.enabled = false;

		x += 0f;
		y += 0f;

		//Unqueの変数はここで定義
		act = new float[10]{
			//0
			0,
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

		// The marker takes its facing from the parent at spawn.
		hoko = parCtrl.GetHoko();
		sidewall = 0;

		Chr = _Chr;
		antime = new int[] { -1, -1 };
		anchr = -1;
		if (anchr == -1)
		{
			enSR.sprite = noneChr;
			enSR.flipX = false; enSR.flipY = false;
		}
		else
		{
			enSR.sprite = Chr[anchr % 100];
			enSR.flipX = ((anchr / 100) % 2 == 1); enSR.flipY = ((anchr / 200) % 2 == 1);
		}

		UpdateSpritePos(0, 0);
		enSR.color = new Color(1f, 1f, 1f, 1f);
		// Each player's marker gets its own sorting order, and ID 1 draws just below ID 0.
		enSR.sortingOrder = 380 - parCtrl.GetID();

		UpdatePos();

	}

}
