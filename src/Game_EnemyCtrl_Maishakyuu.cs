/*
 * A fixed turret that shoots Ee_ShotS bullets at its current target after random waits. Its aim is
 * held to the half-turn its mount faces, which act[0] stores. Unique and EBUnique both work out an
 * aim, hoko2, measured in 48ths of a full turn, using Atan2 scaled by 24/PI and wrapped into
 * 0..47. Each clamps that aim to the mount's half and maps it to one of eight sprite sectors. The
 * sprite index and the flip flags are packed into anchr. Unique counts act[2] down, fires, calls
 * UpdateTarget with ANear and draws the next wait. Death is handled by DeadZako.
 */
using UnityEngine;

public class Game_EnemyCtrl_Maishakyuu : Game_EnemyCtrl
{

	protected override void Unique()
	{

		//-----Unique-----
		//	act[  0 ] = 向き
		//	act[  1 ] = 状態(使用しない)
		//	act[  2 ] = 次ショットまでの処理用
		//	act[  3 ] = 次ショットまでのインターバルの最大値
		//	act[  4 ] = 次ショットまでのインターバルの最小値
		//	act[  5 ] = (未使用)
		//	act[  6 ] = (未使用)
		//	act[  7 ] = (未使用)
		//	act[  8 ] = (未使用)
		//	act[  9 ] = (未使用)
		//----------------

		int hoko2 = Mathf.RoundToInt(Mathf.Atan2(myMC[target].GetPosY() - (y + obhity), myMC[target].GetPosX() - (x + obhitx)) / Mathf.PI * 24);
		// hoko2/12 gives the quarter turn, 0..3. Each mount keeps two quarters and snaps the other
		// two to the nearer edge of the allowed arc.
		if (hoko2 < 0) hoko2 += 48;
		switch ((Enum.EnemyMaishakyuuHokos)act[0])
		{
			case Enum.EnemyMaishakyuuHokos.Up:
				// For Up, only quarters 0 and 1 are allowed (0..24). A raw 30 in quarter 2 becomes
				// 24, and a raw 40 in quarter 3 becomes 0.
				if (hoko2 / 12 == 2) hoko2 = 24;
				else if (hoko2 / 12 == 3) hoko2 = 0;
				break;
			case Enum.EnemyMaishakyuuHokos.Down:
				if (hoko2 / 12 == 0) hoko2 = 0;
				else if (hoko2 / 12 == 1) hoko2 = 24;
				break;
			case Enum.EnemyMaishakyuuHokos.Right:
				if (hoko2 / 12 == 1) hoko2 = 12;
				else if (hoko2 / 12 == 2) hoko2 = 36;
				break;
			case Enum.EnemyMaishakyuuHokos.Left:
				if (hoko2 / 12 == 3) hoko2 = 36;
				else if (hoko2 / 12 == 0) hoko2 = 12;
				break;
		}

		//最初のみ通る
		if (time == 0)
		{

			// act[2] starts at 1, so the first decrement reaches 0 and the turret fires on its
			// first frame.
			act[2] = 1;

		}

		vx = 0;
		vy = 0;

		//生きている時
		if (!die)
		{

			--act[2];
			// On the Extra lap it fires once act[2] drops to 8, so each wait is 8 frames shorter.
			if (act[2] <= 0 || (Game_WarpJudge.lap == Enum.Laps.Extra && act[2] <= 8))
			{
				soundM.sePlay(Enum.SE.En_Shot, 0.075f * Title_ButtonCtrl.sevol);
				float spd;
				if(Game_WarpJudge.lap == Enum.Laps.Normal) spd = 4;
				else spd = 4.5f;
				// The bullet starts from the hit-box center and travels along the clamped hoko2.
				// Extra-lap bullets are faster.
				enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ee_ShotS, layer, x + obhitx, y + obhity, new GameObject[2], new float[] { hoko2, spd, 1, 80 });
				UpdateTarget(Enum.EnemyTargetUpdates.ANear);
				// The integer Range is exclusive at the top, so the +1 lets the next wait take any
				// whole value from act[3] up to act[4].
				act[2] = Random.Range((int)act[3], (int)act[4] + 1);
			}

			vx += cvx;
			vy += cvy;

			x += vx;
			y += vy;

			switch ((Enum.EnemyMaishakyuuHokos)act[0])
			{
				case Enum.EnemyMaishakyuuHokos.Up:
					// (hoko2 + 50)/6 % 8 splits the turn into eight 6-step sectors offset by 2.
					// Sector 0 covers 46..47 and 0..3, and sector k covers 6k-2..6k+3. For
					// example, hoko2 = 24 gives 74/6 = 12, and 12 % 8 = 4.
					switch ((hoko2 + 50) / 6 % 8)
					{
						case 0:
							anchr = 0;
							break;
						case 1:
							anchr = 1;
							break;
						case 2:
							anchr = 2;
							break;
						case 3:
							anchr = 100 + 1;
							break;
						case 4:
							anchr = 100;
							break;
						default:
							anchr = -1;
							break;
					}
					break;
				case Enum.EnemyMaishakyuuHokos.Down:
					switch ((hoko2 + 50) / 6 % 8)
					{
						case 4:
							// anchr packs the sprite index in its last two digits, adds 100 for a
							// horizontal flip and adds 200 for a vertical one. So 300 is sprite 0
							// flipped both ways.
							anchr = 200 + 100;
							break;
						case 5:
							anchr = 200 + 100 + 1;
							break;
						case 6:
							anchr = 200 + 2;
							break;
						case 7:
							anchr = 200 + 1;
							break;
						case 0:
							anchr = 200;
							break;
						default:
							anchr = -1;
							break;
					}
					break;
				case Enum.EnemyMaishakyuuHokos.Right:
					switch ((hoko2 + 50) / 6 % 8)
					{
						case 6:
							anchr = 200 + 5;
							break;
						case 7:
							anchr = 200 + 4;
							break;
						case 0:
							anchr = 3;
							break;
						case 1:
							anchr = 4;
							break;
						case 2:
							anchr = 5;
							break;
						default:
							anchr = -1;
							break;
					}
					break;
				case Enum.EnemyMaishakyuuHokos.Left:
					switch ((hoko2 + 50) / 6 % 8)
					{
						case 2:
							anchr = 100 + 5;
							break;
						case 3:
							anchr = 100 + 4;
							break;
						case 4:
							anchr = 100 + 3;
							break;
						case 5:
							anchr = 300 + 4;
							break;
						case 6:
							anchr = 300 + 5;
							break;
						default:
							anchr = -1;
							break;
					}
					break;
			}
			if (anchr == -1)
			{
				enSR.sprite = noneChr;
				enSR.flipX = false; enSR.flipY = false;
			}
			else
			{
				// anchr/100 odd sets flipX and anchr/200 odd sets flipY. For example, 304 gives
				// sprite 4 flipped both ways.
				enSR.sprite = Chr[anchr % 100];
				enSR.flipX = ((anchr / 100) % 2 == 1); enSR.flipY = ((anchr / 200) % 2 == 1);
				// A facing of -1 reverses the horizontal flip. hoko is set to 1 at spawn.
				enSR.flipX ^= hoko == -1;
			}

			UpdateSpritePos(0, 0);

		}

		//死んだとき
		else
		{

			DeadZako();

		}

	}

	protected override void EBUnique(
		ref int _id, ref Game_FieldCtrl _eb_field, ref int _eb_id,
		ref Enum.EnemyNums _num, ref GameObject _layer,
		ref float _x, ref float _y, ref GameObject[] _parent, ref float[] _settei,
		ref bool _havekey, ref Sprite[] _Chr
	)
	{

		// This aims from the raw spawn point, before the mount offset below and without the
		// hit-box offset, so that the first sprite already faces the target.
		int hoko2 = Mathf.RoundToInt(Mathf.Atan2(myMC[target].GetPosY() - y, myMC[target].GetPosX() - x) / Mathf.PI * 24);
		if (hoko2 < 0) hoko2 += 48;
		switch ((Enum.EnemyMaishakyuuHokos)_settei[0])
		{
			case Enum.EnemyMaishakyuuHokos.Up:
				if (hoko2 / 12 == 2) hoko2 = 24;
				else if (hoko2 / 12 == 3) hoko2 = 0;
				break;
			case Enum.EnemyMaishakyuuHokos.Down:
				if (hoko2 / 12 == 0) hoko2 = 0;
				else if (hoko2 / 12 == 1) hoko2 = 24;
				break;
			case Enum.EnemyMaishakyuuHokos.Right:
				if (hoko2 / 12 == 1) hoko2 = 12;
				else if (hoko2 / 12 == 2) hoko2 = 36;
				break;
			case Enum.EnemyMaishakyuuHokos.Left:
				if (hoko2 / 12 == 3) hoko2 = 36;
				else if (hoko2 / 12 == 0) hoko2 = 12;
				break;
		}

		pffl = 20;
		pffd = 0.25f;
		pfsh = new float[] { 36, 54 };

		enhittype = Enum.EnemyHits.Enemy;
		athittype = Enum.AttackHits.Damage;
		atpower = 120;
		jumpweight = Enum.EnemyJumpWeights.VLight;
		bodycolor = Enum.EnemyBodyColors.Yellow;
		bodycolorcnt = 2; bodyblackcnt = 1; bodywhitecnt = 0;
		hitbevel = false;
		cliff = Enum.EnemyCliffs.None;
		edge = Enum.EnemyEdges.Screen;

		UpdateHit(-1f, 0f, 0f, -1f, 0f, 0f, 0f, 0f, 12f, 12f);

		// The body is pushed 4 px along the mount direction.
		switch ((Enum.EnemyMaishakyuuHokos)_settei[0])
		{
			case Enum.EnemyMaishakyuuHokos.Up:
				x += 0f;
				y += 4f;
				break;
			case Enum.EnemyMaishakyuuHokos.Down:
				x += 0f;
				y -= 4f;
				break;
			case Enum.EnemyMaishakyuuHokos.Right:
				x += 4f;
				y += 0f;
				break;
			case Enum.EnemyMaishakyuuHokos.Left:
				x -= 4f;
				y += 0f;
				break;
		}

		//Unqueの変数はここで定義
		act = new float[10]{
			//0
			_settei[0],
			//1
			0,
			//2
			0,
			//3
			_settei[1],
			//4
			_settei[2],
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
		// The turret takes 40 damage before dying and deals 120 on contact.
		life = 40;

		hoko = 1;
		sidewall = 0;

		Chr = _Chr;
		antime = new int[] { -1 };
		// This repeats Unique's sector-to-sprite mapping, so the turret is drawn correctly before
		// its first update.
		switch ((Enum.EnemyMaishakyuuHokos)_settei[0])
		{
			case Enum.EnemyMaishakyuuHokos.Up:
				switch ((hoko2 + 50) / 6 % 8)
				{
					case 0:
						anchr = 0;
						break;
					case 1:
						anchr = 1;
						break;
					case 2:
						anchr = 2;
						break;
					case 3:
						anchr = 100 + 1;
						break;
					case 4:
						anchr = 100;
						break;
					default:
						anchr = -1;
						break;
				}
				break;
			case Enum.EnemyMaishakyuuHokos.Down:
				switch ((hoko2 + 50) / 6 % 8)
				{
					case 4:
						anchr = 200 + 100;
						break;
					case 5:
						anchr = 200 + 100 + 1;
						break;
					case 6:
						anchr = 200 + 2;
						break;
					case 7:
						anchr = 200 + 1;
						break;
					case 0:
						anchr = 200;
						break;
					default:
						anchr = -1;
						break;
				}
				break;
			case Enum.EnemyMaishakyuuHokos.Right:
				switch ((hoko2 + 50) / 6 % 8)
				{
					case 6:
						anchr = 200 + 5;
						break;
					case 7:
						anchr = 200 + 4;
						break;
					case 0:
						anchr = 3;
						break;
					case 1:
						anchr = 4;
						break;
					case 2:
						anchr = 5;
						break;
					default:
						anchr = -1;
						break;
				}
				break;
			case Enum.EnemyMaishakyuuHokos.Left:
				switch ((hoko2 + 50) / 6 % 8)
				{
					case 2:
						anchr = 100 + 5;
						break;
					case 3:
						anchr = 100 + 4;
						break;
					case 4:
						anchr = 100 + 3;
						break;
					case 5:
						anchr = 300 + 4;
						break;
					case 6:
						anchr = 300 + 5;
						break;
					default:
						anchr = -1;
						break;
				}
				break;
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
			enSR.flipX ^= hoko == -1;
		}

		UpdateSpritePos(0, 0);
		enSR.color = new Color(1f, 1f, 1f, 1f);

		UpdatePos();

	}

}
