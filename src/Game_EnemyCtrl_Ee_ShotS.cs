/*
 * Runs a straight shot that is aimed by an angle setting and uses a fixed 0.25 gravity step.
 * EBUnique reads angle, speed, size and attack power from _settei, sizes the hit box and picks
 * four sprite cells. Unique turns the angle and speed into cvx and cvy on the first call and moves
 * by them each frame. Background checks go through SHB.SpHitBG, except on some stages where the
 * shot passes through. The shot ends with Ef_Hit and DeadShot when cvx comes back as 100, or on
 * stage 12 once time reaches 20.
 */
using UnityEngine;
using UnityEngine.UI;

public class Game_EnemyCtrl_Ee_ShotS : Game_EnemyCtrl
{
	protected override void Unique()
	{
		if (time == 0)
		{
			// The angle unit is π/24, so 48 units make a full turn. For example, act[1] = 12 gives
			// π/2, which makes cvx about 0 and cvy equal to act[2].
			cvx = Mathf.Cos(act[1] / 24f * 3.1415927f) * act[2];
			cvy = Mathf.Sin(act[1] / 24f * 3.1415927f) * act[2];
		}

		vx = 0f;
		vy = 0f;

		if (die == false)
		{
			if (cvx != 100f)
			{
				// On stage 4, and on stage 15 before area 6, the shot moves without SpHitBG, so
				// nothing on this path sets the 100 end marker.
				if (Game_WarpJudge.stage == 4 || (Game_WarpJudge.stage == 15 && Game_WarpJudge.area < 6))
				{
					vx += cvx;
					vy += cvy;

					x += vx;
					y += vy;
				}
				else
				{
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
			}

			// On stage 12 the shot bursts once time reaches 20, whatever cvx holds.
			if (cvx == 100f || (Game_WarpJudge.stage == 12 && time >= 20))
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
			// is held for four frames of a 16-frame loop.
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
				// anchr stays between 0 and 3 here, so both flip tests are always false.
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
		// The _settei order is angle, speed, size, then attack power, and the cast drops any
		// fraction.
		atpower = (int)_settei[3];
		jumpweight =Enum.EnemyJumpWeights.VLight;
		bodycolor = Enum.EnemyBodyColors.Black;
		bodycolorcnt = 0;
		bodyblackcnt = 0;
		bodywhitecnt = 0;
		hitbevel = false;
		cliff =Enum.EnemyCliffs.None;
		edge = Enum.EnemyEdges.Screen;

		switch ((Enum.EnemyEeShotSSizes)_settei[2])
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
		act = new float[10] { 0, _settei[0], _settei[1],0f,0f,0f,0f,0f,0f,0f };
		jump =Enum.MyJumps.Jump;
		life = 1;
		hoko = 1;
		sidewall = 0;

		switch ((Enum.EnemyEeShotSSizes)_settei[2])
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
