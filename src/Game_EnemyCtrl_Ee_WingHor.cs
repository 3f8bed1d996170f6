/*
 * Runs a shot that flies straight along an angle and faces its horizontal direction. EBUnique
 * reads angle, speed and attack power from _settei and sets a 6 by 6 hit box. Unique builds cvx
 * and cvy on the first call and moves through SHB.SpHitBG each frame. A cvx of 100 spawns Ef_Hit
 * and ends the shot with DeadShot; otherwise it shows Chr[0], mirrored when the shot moves left.
 */
using UnityEngine;
using UnityEngine.UI;

public class Game_EnemyCtrl_Ee_WingHor : Game_EnemyCtrl
{
	protected override void Unique()
	{
		if (time == 0)
		{
			// The angle unit is π/24. For example, act[1] = 24 gives π, which makes cvx = -act[2]
			// and cvy about 0.
			cvx = Mathf.Cos(act[1] / 24f * 3.1415927f) * act[2];
			cvy = Mathf.Sin(act[1] / 24f * 3.1415927f) * act[2];
		}

		vx = 0f;
		vy = 0f;

		if (die == false)
		{
			if (cvx != 100f)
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

			// Mathf.Sign counts zero as positive, so cvx ≥ 0 gives 0, and cvx < 0 gives 100, which
			// shows Chr[0] with flipX set.
			anchr = (-(int)Mathf.Sign(cvx) + 1) * 50;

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
		atpower = (int)_settei[2];
		jumpweight =Enum.EnemyJumpWeights.VLight;
		bodycolor = Enum.EnemyBodyColors.Black;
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
		// Chr refers to the passed array itself, and only Chr[0] is ever shown.
		Chr = _Chr;
		antime = new int[1] { -1 };
		// Facing is taken from the angle here because cvx is only set on the first Unique call.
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
