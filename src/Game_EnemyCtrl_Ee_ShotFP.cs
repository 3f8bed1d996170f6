/*
 * Runs a shot that starts from its spawn settings and has AddGravity applied every frame. EBUnique
 * runs at spawn. It reads horizontal speed, vertical speed, the gravity step, a size and an attack
 * power from _settei, then sizes the hit box and picks a four-cell sprite loop. Unique builds cvx
 * and cvy on the first call and then moves through SHB.SpHitBG. When cvx comes back as 100, it
 * spawns an Ef_Hit effect and ends with DeadShot.
 */
using UnityEngine;
using UnityEngine.UI;

public class Game_EnemyCtrl_Ee_ShotFP : Game_EnemyCtrl
{
	protected override void Unique()
	{
		if (time == 0)
		{
			cvx = act[1];
			// The vertical setting counts gravity steps. With act[2] = 8 and pffd = 0.25, cvy
			// starts at 2.
			cvy = act[2] * pffd;
		}

		// vx and vy hold only this frame's move, and they are rebuilt from cvx and cvy on each
		// call.
		vx = 0f;
		vy = 0f;

		if (die == false)
		{
			if (cvx != 100f)
			{
				AddGravity(pffl, pffd);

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

			// A cvx of 100 marks the end of the shot, and it can arrive through SHB.ret_cvx. The
			// test comes after the move, so the hit effect is placed at the final position.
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

			// antime[0] starts at -1, so the first frame shows cell 0. The count wraps at 16, and
			// dividing by 4 holds each of the four cells for four frames.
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
		// The gravity step is a spawn setting here, and Unique also uses it to scale the starting
		// vertical speed.
		pffd = _settei[2];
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
		act = new float[10] { 0, _settei[0], _settei[1],0f,0f,0f,0f,0f,0f,0f };
		jump =Enum.MyJumps.Jump;
		life = 1;
		hoko = 1;
		sidewall = 0;

		switch ((Enum.EnemyEeShotSSizes)_settei[3])
		{
			case Enum.EnemyEeShotSSizes.XSmall:
				// The cells play in order, so Small shows 2, 3, 4, 3 and then loops, while XSmall
				// alternates two cells.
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
			// hoko was set to 1 just above, so this XOR leaves flipX unchanged at spawn.
			enSR.flipX = enSR.flipX ^ (hoko == -1);
		}

		UpdateSpritePos(0f, 0f);

		enSR.color = new Color(1f, 1f, 1f, 1f);

		UpdatePos();
	}
}
