using UnityEngine;

/// <summary>
/// Kick hitbox: stays on player parent[0] with the player's own hit box, and hits only while the
/// player is in a kick (step, tornado, sliding, drill, wheel, drop). act[0] follows the player's
/// attack id, so each kick can hit a target again. Removed with the player or when it goes down.
/// </summary>
public class Game_EnemyCtrl_Pe_Kick : Game_EnemyCtrl
{

	protected override void Unique()
	{

		//-----Unique-----
		//	act[  0 ] = 親キャラ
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
		if (!parCtrl.GetEnabled(false) || parCtrl.GetDie() != Enum.MyDies.Live) { DestroyEnemy(false); return; }

		x = parCtrl.GetPosX();
		y = parCtrl.GetPosY();
		hoko = parCtrl.GetHoko();
		act[0] = parCtrl.GetID() * 16 + parCtrl.GetAttackID();
		UpdateHit(-1f, 0f, 0f, -1f, 0f, 0f, parCtrl.GetObjectHitX(), parCtrl.GetObjectHitY(), parCtrl.GetObjectHitW(), parCtrl.GetObjectHitH());

		if (parCtrl.GetAttackNum() >= Enum.MyAttackNums.Step)
		{
			enhittype = Enum.EnemyHits.Attack;
		}
		else
		{
			enhittype = Enum.EnemyHits.None;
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

		enhittype = Enum.EnemyHits.None;
		athittype = Enum.AttackHits.None;
		atpower = 10;
		jumpweight = Enum.EnemyJumpWeights.VLight;
		bodycolor = Enum.EnemyBodyColors.Black;
		bodycolorcnt = 0; bodyblackcnt = 0; bodywhitecnt = 0;
		hitbevel = false;
		cliff = Enum.EnemyCliffs.None;
		edge = Enum.EnemyEdges.Screen;

		UpdateHit(-1f, 0f, 0f, -1f, 0f, 0f, 0f, 0f, 2f, 2f);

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

		// The kick is the player's own pose, so the hitbox shows nothing.
		Chr = _Chr;
		antime = new int[] { -1 };
		anchr = -1;
		enSR.sprite = noneChr;
		enSR.flipX = false; enSR.flipY = false;

		UpdateSpritePos(0, 0);
		enSR.color = new Color(1f, 1f, 1f, 1f);

		UpdatePos();

	}

}
