/*
 * Runs a wave shot whose hit area widens soon after it appears. EBUnique reads angle, speed, a
 * size index and attack power from _settei. It sets a tall hit box offset by the travel direction
 * and picks two sprite cells by size. Unique moves the shot along the angle through SHB.SpHitBG
 * (except on stage 4) and widens the hit width to 16 at time 4. A cvx of 100 spawns Ef_Hit and
 * ends the shot with DeadShot.
 */
using UnityEngine;
using UnityEngine.UI;

public class Game_EnemyCtrl_Ee_Wave : Game_EnemyCtrl
{
	protected override void Unique()
	{
		if (time == 0)
		{
			cvx = Mathf.Cos(act[1] / 24f * 3.1415927f) * act[2];
			cvy = Mathf.Sin(act[1] / 24f * 3.1415927f) * act[2];
		}

		vx = 0f;
		vy = 0f;

		if (die == false)
		{
			if (cvx != 100f)
			{
				if (time == 4)
				{
					// Only the width changes here, because passing obhith keeps the height set at
					// spawn. The width test below then switches to the second cell.
					UpdateHit(-3f, 0f, 2f, -3f, 0f, 2f, 0f, 0f, 16f, obhith);
				}

				if (Game_WarpJudge.stage == 4)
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

			// Mathf.Sign gives 1 for zero or more. So cvx ≥ 0 gives 0, and cvx < 0 gives 100,
			// which is the same cell mirrored by flipX. Once the shot has widened, these become 1
			// or 101 and select Chr[1].
			anchr = (-(int)Mathf.Sign(cvx) + 1) * 50;
			if (obhitw == 16f)
			{
				anchr++;
			}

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
		athittype =Enum.AttackHits.None;
		atpower = (int)_settei[3];
		jumpweight =Enum.EnemyJumpWeights.VLight;
		bodycolor =Enum.EnemyBodyColors.Black;
		bodycolorcnt = 0;
		bodyblackcnt = 0;
		bodywhitecnt = 0;
		hitbevel = false;
		cliff =Enum.EnemyCliffs.None;
		edge = Enum.EnemyEdges.Screen;
		// The height grows with the size index: for example, _settei[2] = 1 gives 44. The seventh
		// argument is -4 for a rightward angle and 4 for a leftward one.
		UpdateHit(-3f, 0f, 2f, -3f, 0f, 2f, -(int)Mathf.Sign(Mathf.Cos(_settei[0] / 24f * 3.1415927f)) * 4, 0f, 8f, _settei[2] * 16f + 28f);

		x += 0f;
		y += 0f;
		act = new float[10] { 0, _settei[0], _settei[1],0f,0f,0f,0f,0f,0f,0f };
		jump=Enum.MyJumps.Jump;
		life = 1;
		hoko = 1;
		sidewall = 0;
		// Each size index owns two adjacent cells, so index 1 uses _Chr[2] and _Chr[3].
		Chr = new Sprite[2] { _Chr[(int)_settei[2] * 2], _Chr[(int)_settei[2] * 2 + 1] };
		antime = new int[1] { -1 };
		// This is the same facing rule as in Unique, but it is taken from the angle because cvx is
		// only set on the first Unique call.
		anchr = (-(int)Mathf.Sign(Mathf.Cos(_settei[0] / 24f * 3.1415927f)) + 1) * 50;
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
