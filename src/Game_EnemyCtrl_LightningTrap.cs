/*
 * An invisible hazard that keeps calling down three lightning bolts on three different columns of
 * an 11-column strip, each column 16 px wide. Unique counts act[2] down once per frame. On the
 * warning tick it picks the columns, aiming at the players that are enabled and filling the rest
 * at random. It flashes Ef_Hit markers on later ticks, plays thunder at tick 4, spawns three
 * Ee_Lightning at tick 0 and then reloads a shorter wait. About 3600 frames after the opening wait
 * it sets die, and DeadZako then drops an item at a fixed point and removes the object. EBUnique
 * sets it up with no hits, no collider and no sprite.
 */
using UnityEngine;

public class Game_EnemyCtrl_LightningTrap : Game_EnemyCtrl
{

	protected override void Unique()
	{

		//-----Unique-----
		//	act[ 0 ] = 自分の向き
		//	act[ 1 ] = 状態
		//	act[ 2 ] = タイマー
		//	act[ 3 ] = 次の落下場所
		//	act[ 4 ] = 次の落下場所
		//	act[ 5 ] = 次の落下場所
		//----------------

		//最初のみ通る
		if (time == 0)
		{

			// The first strike comes 128 frames in. The starting columns 0, 1 and 2 are already
			// distinct, so a strike that fires before any warning pick still lands on three
			// separate columns.
			act[1] = 0;
			act[2] = 128;
			act[3] = 0;
			act[4] = 1;
			act[5] = 2;

		}

		vx = 0;
		vy = 0;

		//生きている時
		if (!die)
		{
			// Strikes run only while fewer than 3600 frames have passed since the 128-frame
			// opening. During the opening itself, time - 128 is negative, so this test passes.
			if (time - 128 < 60 * 60) {
				//タイマー処理
				--act[2];

				//雷鳴
				if (act[2] == 4) soundM.sePlay(Enum.SE.En_Lightning, 0.075f * Title_ButtonCtrl.sevol);
				//警告出現
				if (Game_WarpJudge.lap == Enum.Laps.Normal && act[2] == 35 || (Game_WarpJudge.lap == Enum.Laps.Extra && act[2] == 19))
				{
					// The warning tick is 35 on the Normal lap and 19 on the Extra lap. The
					// columns are fixed here, so that the markers and the bolts use the same
					// act[3..5].
					if (myMC[0].GetEnabled(true))
					{
						if (myMC[1].GetEnabled(true))
						{
							act[3] = Mathf.Min(Mathf.Max(0, Mathf.RoundToInt(myMC[0].GetPosX() / 16 - 8.5f)), 10);
							act[4] = Mathf.Min(Mathf.Max(0, Mathf.RoundToInt(myMC[1].GetPosX() / 16 - 8.5f)), 10);
							if (act[3] == act[4])
							{
								// The two players stand in the same column, so a second distinct
								// column is picked. Range(0,10) yields 0..9, and bumping any value
								// at or above act[3] skips that column. The result is 0..10
								// without act[3].
								act[4] = Random.Range(0, 10);
								if (act[3] <= act[4]) ++act[4];
							}
							// Range(0,9) yields 0..8, and the value is bumped past the lower taken
							// column first, then past the higher one. With taken columns 4 and 7,
							// a raw 5 becomes 6. A raw 6 becomes 7 and then 8. The result never
							// equals either taken column.
							act[5] = Random.Range(0, 9);
							if (act[3] <= act[4])
							{
								if (act[3] <= act[5]) ++act[5];
								if (act[4] <= act[5]) ++act[5];
							}
							else
							{
								if (act[4] <= act[5]) ++act[5];
								if (act[3] <= act[5]) ++act[5];
							}
						}
						else
						{
							act[3] = Mathf.Min(Mathf.Max(0, Mathf.RoundToInt(myMC[0].GetPosX() / 16 - 8.5f)), 10);
							act[4] = Random.Range(0, 10);
							if (act[3] <= act[4]) ++act[4];
							act[5] = Random.Range(0, 9);
							if (act[3] <= act[4])
							{
								if (act[3] <= act[5]) ++act[5];
								if (act[4] <= act[5]) ++act[5];
							}
							else
							{
								if (act[4] <= act[5]) ++act[5];
								if (act[3] <= act[5]) ++act[5];
							}
						}
					}
					else if (myMC[1].GetEnabled(true))
					{
						act[3] = Mathf.Min(Mathf.Max(0, Mathf.RoundToInt(myMC[1].GetPosX() / 16 - 8.5f)), 10);
						act[4] = Random.Range(0, 10);
						if (act[3] <= act[4]) ++act[4];
						act[5] = Random.Range(0, 9);
						if (act[3] <= act[4])
						{
							if (act[3] <= act[5]) ++act[5];
							if (act[4] <= act[5]) ++act[5];
						}
						else
						{
							if (act[4] <= act[5]) ++act[5];
							if (act[3] <= act[5]) ++act[5];
						}
					}
					else
					{
						// With no player enabled, all three columns are random, and the same bump
						// method keeps them distinct.
						act[3] = Random.Range(0, 11);
						act[4] = Random.Range(0, 10);
						if (act[3] <= act[4]) ++act[4];
						act[5] = Random.Range(0, 9);
						if (act[3] <= act[4])
						{
							if (act[3] <= act[5]) ++act[5];
							if (act[4] <= act[5]) ++act[5];
						}
						else
						{
							if (act[4] <= act[5]) ++act[5];
							if (act[3] <= act[5]) ++act[5];
						}
					}
				}
				// Markers flash on ticks 19, 11 and 3 on every lap. The Normal lap adds ticks 35
				// and 27, so its warning starts earlier.
				if (((Game_WarpJudge.lap == Enum.Laps.Normal) && (act[2] == 35 || act[2] == 27)) || (act[2] == 19 || act[2] == 11 || act[2] == 3))
				{
					enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ef_Hit, layer, (act[3] + 8.5f) * 16, 232, new GameObject[2], new float[] { 0, 0, 2, 0 });
					enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ef_Hit, layer, (act[4] + 8.5f) * 16, 232, new GameObject[2], new float[] { 0, 0, 2, 0 });
					enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ef_Hit, layer, (act[5] + 8.5f) * 16, 232, new GameObject[2], new float[] { 0, 0, 2, 0 });
				}

				//雷生成
				if (act[2] <= 0)
				{
					enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ee_Lightning, layer, (act[3] + 8.5f) * 16, 232, new GameObject[2], new float[] { 7, -1, 180 });
					enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ee_Lightning, layer, (act[4] + 8.5f) * 16, 232, new GameObject[2], new float[] { 7, -1, 180 });
					enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ee_Lightning, layer, (act[5] + 8.5f) * 16, 232, new GameObject[2], new float[] { 7, -1, 180 });
					if(Game_WarpJudge.lap == Enum.Laps.Normal) act[2] = 30 - (time - 128) / 60 / 3 + 20 + 8;
					else act[2] = 30 - (time - 128) / 60 / 2 + 20;
					act[2] = Mathf.Max(act[2], 20);
				}
			}

			// From here on, the movement and sprite steps below still run for this frame. DeadZako
			// takes over from the next frame.
			if (time - 128 >= 60 * 60) {

				soundM.sePlay(Enum.SE.Sy_Decision_B, 0.075f * Title_ButtonCtrl.sevol);

				act[1] = 0;
				// act[2] is set to 2001 so that DeadZako's first decrement lands on 2000 and
				// finishes at once. killed = 0 makes that finish count as a kill.
				act[2] = 2001;
				killed = 0;
				lavad = false;
				die = true;

			}

			vx += cvx;
			vy += cvy;

			x += vx;
			y += vy;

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

		}

		//死んだとき
		else
		{

			DeadZako();

		}

	}

	//転がる死
	protected override void DeadZako()
	{

		// act[2] is the finish counter. The object ends on the frame it reaches 2000.
		--act[2];

		//死に切りかた判定
		//キー敵の処理
		if (act[2] == 2000 && havekey)
		{
			// When this enemy holds a key, the global key count goes down once as it ends.
			--Game_EnemyBorn.havekeycnt;
		}

		//死に切り
		//----------------
		//	killed
		//		-1 = 倒されず戦闘不能
		//		0以上 = last[killed]の奴が倒した
		//----------------
		if (act[2] == 2000)
		{

			//アイテムの抽選
			if (killed != -1 && act[1] < 2)
			{
				// Runs only when the enemy was killed and act[1] is below 2. The trap always sets
				// act[1] to 0 before dying.
				DropItem(killed);
			}

			cvx = 0;
			cvy = 0;

			// Until the end frame, the object keeps drifting by cvx/cvy.
			DestroyEnemy(killed != -1);
			return;
		}

		vx += cvx;
		vy += cvy;
		x += vx;
		y += vy;
		UpdatePos();

	}

	//分解死にのパーツがアイテムドロップ
	protected override void DropItem(int playerid)
	{
		// playerid is not used here. The clash effect and the item always appear at (216, 184).
		enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ef_Clash, layer, 13 * 16 + 8f, 12 * 16 - 8f, new GameObject[2], new float[] { 0, 0, 3, -1, 0 });
		enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Item, layer, 13 * 16 + 8f, 12 * 16 - 8f, new GameObject[2], new float[] { 0, 0, 12 });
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

		// The trap neither takes nor deals contact hits. The bolts it spawns are separate objects.
		enhittype = Enum.EnemyHits.None;
		athittype = Enum.AttackHits.None;
		atpower = 0;
		jumpweight = Enum.EnemyJumpWeights.VLight;
		bodycolor = Enum.EnemyBodyColors.Black;
		bodycolorcnt = 0; bodyblackcnt = 0; bodywhitecnt = 0;
		hitbevel = false;
		cliff = Enum.EnemyCliffs.None;
		edge = Enum.EnemyEdges.Field;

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

		jump = Enum.MyJumps.Stand;
		life = 1;

		hoko = 1;
		sidewall = 0;

		Chr = _Chr;
		antime = new int[] { -1 };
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

		UpdatePos();

	}

}
