/*
 * Runs a shot that weaves from side to side while it travels along an angle. EBUnique reads angle,
 * forward speed, a sway step, size and attack power from _settei, and it keeps the sway step in
 * act[4]. Each frame, Unique updates the sideways amount act[3], rebuilds cvx and cvy from the
 * forward and sideways parts, and moves through SHB.SpHitBG. A cvx of 100 spawns Ef_Hit and ends
 * the shot with DeadShot; otherwise a four-cell sprite loop steps on.
 */
using UnityEngine;
using UnityEngine.UI;

public class Game_EnemyCtrl_Ee_ShotW : Game_EnemyCtrl
{
	protected override void Unique()
	{
		if (time == 0)
		{
			// Starting at five sway steps puts the shot at one edge of its sway, so it swings
			// evenly across to the other edge.
			act[3] = act[4] * 5f;

			// The second term points a quarter turn clockwise from the heading (12 units of π/24)
			// and has the length act[3].
			cvx = Mathf.Cos(act[1] / 24f * 3.1415927f) * act[2] + Mathf.Cos((act[1] - 12f) / 24f * 3.1415927f) * act[3];
			cvy = Mathf.Sin(act[1] / 24f * 3.1415927f) * act[2] + Mathf.Sin((act[1] - 12f) / 24f * 3.1415927f) * act[3];
		}

		vx = 0f;
		vy = 0f;

		if (die == false)
		{
			if (cvx != 100f)
			{
				// On frames that are multiples of 11, act[3] stays put; on other frames it moves
				// by act[4]. With act[4] = a and time counting up by one, frames 1 to 10 take it
				// from 5a down to -5a. Frames 12 to 21 bring it back to 5a, and this 22-frame
				// cycle repeats.
				if (time % 11 != 0)
				{
					if (time % (11 * 2) < 11)
					{
						act[3] -= act[4];
					}
					else
					{
						act[3] += act[4];
					}
				}

				// cvx and cvy are rebuilt from act every frame, which discards any change SpHitBG
				// made the frame before. The exception is the 100 marker, which is tested below
				// before the next rebuild.
				cvx = Mathf.Cos(act[1] / 24f * 3.1415927f) * act[2] + Mathf.Cos((act[1] - 12f) / 24f * 3.1415927f) * act[3];
				cvy = Mathf.Sin(act[1] / 24f * 3.1415927f) * act[2] + Mathf.Sin((act[1] - 12f) / 24f * 3.1415927f) * act[3];

				vx += cvx;
				vy += cvy;

				SHB.SpHitBG(num, x, y, vx, vy, cvx, cvy, layer, hoko, jump, conv, bghitx, bghity, obhitx, obhity, obhitw, obhith, borningflag);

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

			if (cvx == 100f)
			{
				enpEB.EnemyBorn
				(
					-1,
					null,
					-1,
					Enum.EnemyNums.Ef_Hit,
					layer,
					x + obhitx,
					y + obhity,
					new GameObject[2],
					new float[4] { 0f, 0f, 2f, 0f },
					false
				);

				DeadShot();

				return;
			}

			// antime[0] starts at -1, so the first frame shows cell 0, and each of the four cells
			// is held for four frames.
			antime[0] = (antime[0] + 1) % (4 * 4);

			anchr = antime[0] / 4;

			if (anchr == -1)
			{
				enSR.sprite = noneChr;
				enSR.flipX = false;
				enSR.flipY = false;
			}
			else
			{
				enSR.sprite = Chr[anchr % 100];
				enSR.flipX = (anchr / 100) % 2 == 1;
				enSR.flipY = (anchr / 200) % 2 == 1;
			}

			UpdateSpritePos(0f, 0f);
		}
		else
		{
			DeadShot();
		}
	}

	protected override void EBUnique
	(
		ref int _id,
		ref Game_FieldCtrl _eb_field,
		ref int _eb_id,
		ref Enum.EnemyNums _num,
		ref GameObject _layer,
		ref float _x,
		ref float _y,
		ref GameObject[] _parent,
		ref float[] _settei,
		ref bool _havekey,
		ref Sprite[] _Chr
	)
	{
		pffl = 20f;
		pffd = 0.25f;
		pfsh = new float[2] { 36f, 54f };
		enhittype =Enum.EnemyHits.Enemy;
		athittype =Enum.AttackHits.DamageKickOnly;
		atpower = (int)_settei[4];
		jumpweight =Enum.EnemyJumpWeights.VLight;
		bodycolor = Enum.EnemyBodyColors.Black;
		bodycolorcnt = 0;
		bodyblackcnt = 0;
		bodywhitecnt = 0;
		hitbevel = false;
		cliff =Enum.EnemyCliffs.None;
		edge = Enum.EnemyEdges.Screen;

		switch ((Enum.EnemyEeShotSSizes)_settei[3])
		{
			case Enum.EnemyEeShotSSizes.XSmall:
				UpdateHit(-3f, 0f, 2f, -3f, 0f, 2f, 0f, 0f, 2f, 2f);
				break;

			case Enum.EnemyEeShotSSizes.Small:
				UpdateHit(-3f, 0f, 2f, -3f, 0f, 2f, 0f, 0f, 6f, 6f);
				break;

			case Enum.EnemyEeShotSSizes.Medium:
				UpdateHit(-3f, 0f, 2f, -3f, 0f, 2f, 0f, 0f, 12f, 12f);
				break;
		}

		x += 0f;
		y += 0f;
		// act[4] takes the sway step from _settei[2]. act[3] stays 0 until the first Unique call
		// sets it to five steps.
		act = new float[10] { 0, _settei[0], _settei[1],0f,_settei[2],0f,0f,0f,0f,0f };
		jump =Enum.MyJumps.Jump;
		life = 1;
		hoko = 1;
		sidewall = 0;

		switch ((Enum.EnemyEeShotSSizes)_settei[3])
		{
			case Enum.EnemyEeShotSSizes.XSmall:
				Chr = new Sprite[4] { _Chr[0], _Chr[1], _Chr[0], _Chr[1] };
				break;

			case Enum.EnemyEeShotSSizes.Small:
				Chr = new Sprite[4] { _Chr[2], _Chr[3], _Chr[4], _Chr[3] };
				break;

			case Enum.EnemyEeShotSSizes.Medium:
				Chr = new Sprite[4] { _Chr[5], _Chr[6], _Chr[7], _Chr[6] };
				break;
		}

		antime = new int[1] { -1 };

		anchr = 0;

		if (anchr == -1)
		{
			enSR.sprite = noneChr;
			enSR.flipX = false;
			enSR.flipY = false;
		}
		else
		{
			enSR.sprite = Chr[anchr % 100];
			enSR.flipX = (anchr / 100) % 2 == 1;
			enSR.flipY = (anchr / 200) % 2 == 1;
			enSR.flipX = enSR.flipX ^ (hoko == -1);
		}

		UpdateSpritePos(0f, 0f);

		enSR.color = new Color(1f, 1f, 1f, 1f);

		UpdatePos();
	}
}
