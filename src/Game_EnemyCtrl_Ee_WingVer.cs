/*
 * Runs a thrown shot with a set horizontal speed and a starting vertical speed, with AddGravity
 * applied using a fixed 0.25 step. EBUnique reads the horizontal speed, the starting vertical
 * speed in gravity steps and the attack power from _settei. Each frame, Unique applies AddGravity,
 * moves through SHB.SpHitBG and ends the shot with Ef_Hit and DeadShot if cvx comes back as 100.
 * Otherwise it picks one of three cells from cvy, or the same cells flipped upside down.
 */
using UnityEngine;
using UnityEngine.UI;

public class Game_EnemyCtrl_Ee_WingVer : Game_EnemyCtrl
{
	protected override void Unique()
	{
		if (time == 0)
		{
			cvx = act[1];
			// With pffd fixed at 0.25, act[2] = 10 starts cvy at 2.5, which falls in the top band
			// (2 or more).
			cvy = act[2] * pffd;
		}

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

			// Thresholds are in gravity steps, 4 to a band. Cells 0 to 2 are shown as the shot
			// slows from +8 steps toward 0, then the same cells mirrored by flipY (the 200 codes)
			// as it falls; the first falling band is cvy from 0 down to -4 steps.
			if (cvy >= 8f * pffd)
			{
				anchr = 0;
			}
			else if (cvy >= 4f * pffd)
			{
				anchr = 1;
			}
			else if (cvy >= 0f)
			{
				anchr = 2;
			}
			else if (cvy >= -4f * pffd)
			{
				anchr = 202;
			}
			else if (cvy >= -8f * pffd)
			{
				// For example, cvy = -1.5 is below -1 but at least -2, so anchr becomes 201, which
				// shows Chr[1] with flipY set.
				anchr = 201;
			}
			else
			{
				anchr = 200;
			}

			if (anchr == -1)
			{
				enSR.sprite = noneChr;
				enSR.flipX = false;
				enSR.flipY = false;
			}
			else
			{
				// For codes of 200 and up, dividing by 200 gives 1, so flipY is set. Dividing by
				// 100 gives 2, which is even, so flipX stays off.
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
		atpower = (int)_settei[2];
		jumpweight =Enum.EnemyJumpWeights.VLight;
		bodycolor =Enum.EnemyBodyColors.Black;
		bodycolorcnt = 0;
		bodyblackcnt = 0;
		bodywhitecnt = 0;
		hitbevel = false;
		cliff =Enum.EnemyCliffs.None;
		edge = Enum.EnemyEdges.Screen;
		UpdateHit(-3f, 0f, 2f, -3f, 0f, 2f, 0f, 0f, 6f, 6f);

		x += 0f;
		y += 0f;
		act = new float[10] { 0, _settei[0], _settei[1],0f,0f,0f,0f,0f,0f,0f };
		jump=Enum.MyJumps.Jump;
		life = 1;
		hoko = 1;
		sidewall = 0;
		// The band codes index Chr[0] to Chr[2], so the passed array needs at least three cells.
		Chr = _Chr;
		antime = new int[1] { -1 };
		// Spawn shows Chr[0] whatever the starting speed, and band selection begins on the first
		// Unique call.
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
