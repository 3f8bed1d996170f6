/// <summary>
/// Runs an enemy as a frame-driven state machine. Unique runs every frame. act[1] holds the current
/// state, act[2] a frame countdown and act[3] the spins still to chain. The states run from a start
/// wait through a spin wind-up, spins with pauses between them, a spin end and a shot volley, then
/// either a walk or another wind-up. Each frame it sets velocities for the state, passes movement
/// to SHB.SpHitBG and copies the results back, then picks a sprite from the state and timer.
/// EBUnique sets stats, the hit box, life and the first sprite, and allocates the act and antime
/// arrays that Unique indexes. The Extra lap raises speed, spin count, shot count and life.
/// </summary>
public class Game_EnemyCtrl_Di_SpinTackle : Game_EnemyCtrl
{
	override protected void Unique()
	{
		// Runs on the first frame only. The talk starts only on the Normal lap, outside stage
		// select, and while talk 30 is not marked ended. Its x is the enemy's position 200 units
		// to the left, minus the field scroll.
		if (time == 0)
		{
			bool flag = Game_HelpTalk.endtalkflag[30];
			if (Game_WarpJudge.lap == Enum.Laps.Normal && !Game_WarpJudge.stageselflag && !flag)
			{
				int _x = UnityEngine.Mathf.RoundToInt(x - 200f - Game_FieldScrl.scrollx);
				bgHT.StartTalk(30, _x);
			}
			cvx = 0f;
			cvy = 0f;
			act[1] = (float)Enum.EnemyDiSpinTackleActs.StartWait;
			act[2] = 32f;
			act[3] = 0f;
		}
		// vx and vy are rebuilt every frame, while cvx carries over between frames. That carried
		// cvx is what makes the spin speed ramp up and down.
		vx = 0f;
		vy = 0f;
		if (!die)
		{
			switch ((Enum.EnemyDiSpinTackleActs)(int)act[1])
			{
			case Enum.EnemyDiSpinTackleActs.StartWait:
				act[2]--;
				if (act[2] <= 0f)
				{
					UpdateTarget(Enum.EnemyTargetUpdates.XNear);
					// Mathf.Sign returns 1 for zero, so hoko is always 1 or -1, even when the
					// target shares this x.
					hoko = (int)UnityEngine.Mathf.Sign(myMC[target].GetPosX() - x);
					soundM.sePlay(Enum.SE.En_Chain, 0.075f * Title_ButtonCtrl.sevol);
					act[1] = (float)Enum.EnemyDiSpinTackleActs.SpinStart;
					act[2] = 16f;
				}
				break;
			case Enum.EnemyDiSpinTackleActs.SpinStart:
				act[2]--;
				if (act[2] <= 0f)
				{
					UpdateTarget(Enum.EnemyTargetUpdates.XNear);
					hoko = (int)UnityEngine.Mathf.Sign(myMC[target].GetPosX() - x);
					act[1] = (float)Enum.EnemyDiSpinTackleActs.Spin;
					act[2] = 180f;
					if (Game_WarpJudge.lap == Enum.Laps.Normal)
					{
						// Random.Range with int bounds excludes the maximum. So the extra spins
						// are 0–1 on Normal (1–2 spins in total) and 1–3 on Extra (2–4 in total).
						act[3] = UnityEngine.Random.Range(0, 2);
					}
					else
					{
						act[3] = UnityEngine.Random.Range(1, 4);
					}
					// While spinning, attack power rises to 180, both guards are set and the hit
					// box grows from 16x32 to 24x40 in the last two arguments.
					atpower = 180;
					guard[0] = true;
					guard[1] = true;
					UpdateHit(-8f, 0f, 7f, -16f, 0f, 15f, 0f, 0f, 24f, 40f);
				}
				break;
			case Enum.EnemyDiSpinTackleActs.Spin:
				act[2]--;
				// hoko follows the target chosen at spin start, since the target is not re-picked
				// here. If the target crosses over, the speed reverses gradually.
				hoko = (int)UnityEngine.Mathf.Sign(myMC[target].GetPosX() - x);
				if (Game_WarpJudge.lap == Enum.Laps.Normal)
				{
					if (hoko == -1)
					{
						// Normal accelerates by 0.1875 per frame up to 4.5, which takes 24 frames
						// from rest. Extra uses 0.28125 up to 6.75, also 24 frames. A full
						// reversal takes 48 frames.
						cvx = UnityEngine.Mathf.Max(cvx - 0.1875f, -4.5f);
					}
					else
					{
						cvx = UnityEngine.Mathf.Min(cvx + 0.1875f, 4.5f);
					}
				}
				else if (hoko == -1)
				{
					cvx = UnityEngine.Mathf.Max(cvx - 0.28125f, -6.75f);
				}
				else
				{
					cvx = UnityEngine.Mathf.Min(cvx + 0.28125f, 6.75f);
				}
				// The counter drops 179→0, so the sound plays at 176, 172, … 4, which is 44 times
				// per spin.
				if (act[2] > 0f && act[2] % 4f == 0f)
				{
					soundM.sePlay(Enum.SE.En_Spin, 0.075f * Title_ButtonCtrl.sevol);
				}
				if (act[2] <= 0f)
				{
					if (act[3] <= 0f)
					{
						act[1] = (float)Enum.EnemyDiSpinTackleActs.SpinEnd;
						act[2] = 48f;
					}
					else
					{
						act[3]--;
						UpdateTarget(Enum.EnemyTargetUpdates.XNear);
						hoko = (int)UnityEngine.Mathf.Sign(myMC[target].GetPosX() - x);
						act[1] = (float)Enum.EnemyDiSpinTackleActs.SpinPause;
						act[2] = 36f;
					}
					// Both exits restore attack power 120, clear the guards and return to the
					// 16x32 box used at spawn.
					atpower = 120;
					guard[0] = false;
					guard[1] = false;
					UpdateHit(-8f, 0f, 7f, -16f, 0f, 15f, 0f, 0f, 16f, 32f);
				}
				break;
			case Enum.EnemyDiSpinTackleActs.SpinPause:
				act[2]--;
				hoko = (int)UnityEngine.Mathf.Sign(myMC[target].GetPosX() - x);
				if (Game_WarpJudge.lap == Enum.Laps.Normal)
				{
					// Brakes toward zero by the same step the spin used, clamped so it never
					// crosses zero. From 4.5 this takes 24 frames.
					if (cvx > 0f)
					{
						cvx = UnityEngine.Mathf.Max(cvx - 0.1875f, 0f);
					}
					else if (cvx < 0f)
					{
						cvx = UnityEngine.Mathf.Min(cvx + 0.1875f, 0f);
					}
				}
				else if (cvx > 0f)
				{
					cvx = UnityEngine.Mathf.Max(cvx - 0.28125f, 0f);
				}
				else if (cvx < 0f)
				{
					cvx = UnityEngine.Mathf.Min(cvx + 0.28125f, 0f);
				}
				// The chain sound plays 20 frames into the 36-frame pause.
				if (act[2] == 16f)
				{
					soundM.sePlay(Enum.SE.En_Chain, 0.075f * Title_ButtonCtrl.sevol);
				}
				if (act[2] <= 0f)
				{
					UpdateTarget(Enum.EnemyTargetUpdates.XNear);
					hoko = (int)UnityEngine.Mathf.Sign(myMC[target].GetPosX() - x);
					act[1] = (float)Enum.EnemyDiSpinTackleActs.Spin;
					act[2] = 180f;
					atpower = 180;
					guard[0] = true;
					guard[1] = true;
					UpdateHit(-8f, 0f, 7f, -16f, 0f, 15f, 0f, 0f, 24f, 40f);
				}
				break;
			case Enum.EnemyDiSpinTackleActs.SpinEnd:
				act[2]--;
				hoko = (int)UnityEngine.Mathf.Sign(myMC[target].GetPosX() - x);
				if (Game_WarpJudge.lap == Enum.Laps.Normal)
				{
					if (cvx > 0f)
					{
						cvx = UnityEngine.Mathf.Max(cvx - 0.1875f, 0f);
					}
					else if (cvx < 0f)
					{
						cvx = UnityEngine.Mathf.Min(cvx + 0.1875f, 0f);
					}
				}
				else if (cvx > 0f)
				{
					cvx = UnityEngine.Mathf.Max(cvx - 0.28125f, 0f);
				}
				else if (cvx < 0f)
				{
					cvx = UnityEngine.Mathf.Min(cvx + 0.28125f, 0f);
				}
				// On the Extra lap the spin end is cut 8 frames short, after 40 of its 48 frames.
				if (act[2] <= 0f || (Game_WarpJudge.lap == Enum.Laps.Extra && act[2] <= 8f))
				{
					UpdateTarget(Enum.EnemyTargetUpdates.XNear);
					hoko = (int)UnityEngine.Mathf.Sign(myMC[target].GetPosX() - x);
					act[1] = (float)Enum.EnemyDiSpinTackleActs.Shot;
					act[2] = 56f;
					// The remaining speed is cleared so the shot volley fires from a standstill.
					cvx = 0f;
				}
				break;
			case Enum.EnemyDiSpinTackleActs.Shot:
				act[2]--;
				// The counter starts at 56, so the sound plays on the 4th frame and the shots
				// spawn on the 8th.
				if (act[2] == 52f)
				{
					soundM.sePlay(Enum.SE.En_Shot, 0.075f * Title_ButtonCtrl.sevol);
				}
				if (act[2] == 48f)
				{
					// Shots spawn 12 units from the body centre in the hoko direction. The first
					// setting is 0 when hoko is 1 and 24 when hoko is -1. The two shots differ
					// only in the sign of the third setting.
					enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ee_ShotW, layer, x + obhitx + (float)hoko * 12f, y + obhity + 10f, new UnityEngine.GameObject[2], new float[5]
					{
						(float)hoko * -12f + 12f,
						8f,
						1.5f,
						2f,
						120f
					});
					enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ee_ShotW, layer, x + obhitx + (float)hoko * 12f, y + obhity + 10f, new UnityEngine.GameObject[2], new float[5]
					{
						(float)hoko * -12f + 12f,
						8f,
						-1.5f,
						2f,
						120f
					});
					// The Extra lap adds a second pair with 5.5 instead of 8 as the second
					// setting.
					if (Game_WarpJudge.lap == Enum.Laps.Extra)
					{
						enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ee_ShotW, layer, x + obhitx + (float)hoko * 12f, y + obhity + 10f, new UnityEngine.GameObject[2], new float[5]
						{
							(float)hoko * -12f + 12f,
							5.5f,
							1.5f,
							2f,
							120f
						});
						enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ee_ShotW, layer, x + obhitx + (float)hoko * 12f, y + obhity + 10f, new UnityEngine.GameObject[2], new float[5]
						{
							(float)hoko * -12f + 12f,
							5.5f,
							-1.5f,
							2f,
							120f
						});
					}
				}
				// The Shot state uses the same 8-frame early exit on Extra. Until the timer allows
				// it, the state just keeps counting.
				if (!(act[2] <= 0f) && (Game_WarpJudge.lap != Enum.Laps.Extra || !(act[2] <= 8f)))
				{
					break;
				}
				// Range(0,4) gives 0–3, so three times in four it winds up another spin, and
				// otherwise it walks.
				if (UnityEngine.Random.Range(0, 4) < 3)
				{
					UpdateTarget(Enum.EnemyTargetUpdates.XNear);
					hoko = (int)UnityEngine.Mathf.Sign(myMC[target].GetPosX() - x);
					soundM.sePlay(Enum.SE.En_Chain, 0.075f * Title_ButtonCtrl.sevol);
					act[1] = (float)Enum.EnemyDiSpinTackleActs.SpinStart;
					act[2] = 16f;
					break;
				}
				UpdateTarget(Enum.EnemyTargetUpdates.XNear);
				hoko = (int)UnityEngine.Mathf.Sign(myMC[target].GetPosX() - x);
				soundM.sePlay(Enum.SE.En_Dash, 0.075f * Title_ButtonCtrl.sevol);
				act[1] = (float)Enum.EnemyDiSpinTackleActs.Walk;
				// The walk lasts 32–96 frames, at a fixed speed toward the target with no ramp.
				act[2] = UnityEngine.Random.Range(32, 97);
				if (Game_WarpJudge.lap == Enum.Laps.Normal)
				{
					cvx = (float)hoko * 3.5f;
				}
				else
				{
					cvx = (float)hoko * 4.75f;
				}
				break;
			case Enum.EnemyDiSpinTackleActs.Walk:
				act[2]--;
				if (act[2] <= 0f)
				{
					UpdateTarget(Enum.EnemyTargetUpdates.XNear);
					hoko = (int)UnityEngine.Mathf.Sign(myMC[target].GetPosX() - x);
					soundM.sePlay(Enum.SE.En_Chain, 0.075f * Title_ButtonCtrl.sevol);
					act[1] = (float)Enum.EnemyDiSpinTackleActs.SpinStart;
					act[2] = 16f;
					// The walk speed is cleared so the wind-up starts from rest.
					cvx = 0f;
				}
				break;
			}
			// Gravity and the other adjustments act on vx and vy before cvx and cvy are added.
			// SpHitBG then resolves the combined motion. Every returned field overwrites the local
			// state, including cvx and hoko.
			AddGravity(pffl, pffd);
			HitConv();
			OffsetLift();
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
			// The animation is chosen after movement, from the state and timer as they stand after
			// this frame's transitions.
			switch ((Enum.EnemyDiSpinTackleActs)(int)act[1])
			{
			case Enum.EnemyDiSpinTackleActs.StartWait:
				antime[0] = -1;
				antime[1] = -1;
				anchr = 1;
				break;
			case Enum.EnemyDiSpinTackleActs.SpinStart:
				antime[0] = -1;
				antime[1] = -1;
				// Over the 16-frame wind-up the sprite steps 6→7→8→9, four frames each. SpinPause
				// runs 9→8→7 and then back through 8→9, and SpinEnd unwinds 9→6.
				if (act[2] > 12f)
				{
					anchr = 6;
				}
				else if (act[2] > 8f)
				{
					anchr = 7;
				}
				else if (act[2] > 4f)
				{
					anchr = 8;
				}
				else
				{
					anchr = 9;
				}
				break;
			case Enum.EnemyDiSpinTackleActs.Spin:
				antime[0] = -1;
				// antime[1] is -1 outside the spin, so the first spin frame gives 0. It cycles
				// 0–7, so anchr alternates between 10 and 110 every four frames.
				antime[1] = (antime[1] + 1) % 8;
				anchr = UnityEngine.Mathf.FloorToInt(antime[1] / 4) * 100 + 10;
				break;
			case Enum.EnemyDiSpinTackleActs.SpinPause:
				antime[0] = -1;
				antime[1] = -1;
				if (act[2] > 28f)
				{
					anchr = 9;
				}
				else if (act[2] > 20f)
				{
					anchr = 8;
				}
				else if (act[2] > 8f)
				{
					anchr = 7;
				}
				else if (act[2] > 4f)
				{
					anchr = 8;
				}
				else
				{
					anchr = 9;
				}
				break;
			case Enum.EnemyDiSpinTackleActs.SpinEnd:
				antime[0] = -1;
				antime[1] = -1;
				if (act[2] > 40f)
				{
					anchr = 9;
				}
				else if (act[2] > 32f)
				{
					anchr = 8;
				}
				else if (act[2] > 24f)
				{
					anchr = 7;
				}
				else
				{
					anchr = 6;
				}
				break;
			case Enum.EnemyDiSpinTackleActs.Shot:
				antime[0] = -1;
				antime[1] = -1;
				if (act[2] > 48f)
				{
					anchr = 4;
				}
				else if (act[2] > 44f)
				{
					anchr = 5;
				}
				else if (act[2] > 32f)
				{
					anchr = 6;
				}
				else
				{
					anchr = 1;
				}
				break;
			case Enum.EnemyDiSpinTackleActs.Walk:
				// antime[0] cycles 0–15. Quarter 0 shows sprite 2, quarter 2 shows sprite 3, and
				// quarters 1 and 3 show sprite 1.
				antime[0] = (antime[0] + 1) % 16;
				antime[1] = -1;
				switch (antime[0] / 4)
				{
				case 0:
					anchr = 2;
					break;
				case 2:
					anchr = 3;
					break;
				default:
					anchr = 1;
					break;
				}
				break;
			}
			if (anchr == -1)
			{
				enSR.sprite = noneChr;
				enSR.flipX = false;
				enSR.flipY = false;
			}
			else
			{
				// anchr % 100 picks the sprite, an odd hundreds count sets flipX and an odd count
				// of 200s sets flipY. For example, 110 gives Chr[10] flipped on X. The X flip is
				// then toggled when hoko is -1.
				enSR.sprite = Chr[anchr % 100];
				enSR.flipX = anchr / 100 % 2 == 1;
				enSR.flipY = anchr / 200 % 2 == 1;
				enSR.flipX ^= hoko == -1;
			}
			UpdateSpritePos();
		}
		else
		{
			// Once die is set, movement and animation here stop and only DeadHumanBoss runs.
			DeadHumanBoss();
		}
	}

	override protected void EBUnique(ref int _id, ref Game_FieldCtrl _eb_field, ref int _eb_id, ref Enum.EnemyNums _num, ref UnityEngine.GameObject _layer, ref float _x, ref float _y, ref UnityEngine.GameObject[] _parent, ref float[] _settei, ref bool _havekey, ref UnityEngine.Sprite[] _Chr)
	{
		// pffl and pffd are passed to AddGravity every frame. pffd is also the downward push on
		// the first collision check below.
		pffl = 20f;
		pffd = 0.25f;
		pfsh = new float[2]
		{
			36f,
			54f
		};
		enhittype = Enum.EnemyHits.Enemy;
		athittype = Enum.AttackHits.Damage;
		atpower = 120;
		jumpweight = Enum.EnemyJumpWeights.Light;
		bodycolor = Enum.EnemyBodyColors.Yellow;
		bodycolorcnt = 3;
		bodyblackcnt = 0;
		bodywhitecnt = 1;
		hitbevel = true;
		cliff = Enum.EnemyCliffs.Turn;
		edge = Enum.EnemyEdges.Field;
		// This 16x32 box is the same one restored after each spin.
		UpdateHit(-8f, 0f, 7f, -16f, 0f, 15f, 0f, 0f, 16f, 32f);
		x += 0f;
		y += 8f;
		// All ten act slots start at zero. Unique's first frame sets the state and timers.
		act = new float[10];
		jump = Enum.MyJumps.Stand;
		life = 400;
		// The Extra lap gives 400 * 3 / 2 = 600 life.
		if (Game_WarpJudge.lap == Enum.Laps.Extra)
		{
			life *= 3;
			life /= 2;
		}
		hoko = (int)UnityEngine.Mathf.Sign(myMC[target].GetPosX() - x);
		sidewall = 0;
		Chr = _Chr;
		antime = new int[2]
		{
			-1,
			-1
		};
		anchr = 1;
		if (anchr == -1)
		{
			enSR.sprite = noneChr;
			enSR.flipX = false;
			enSR.flipY = false;
		}
		else
		{
			enSR.sprite = Chr[anchr % 100];
			enSR.flipX = anchr / 100 % 2 == 1;
			enSR.flipY = anchr / 200 % 2 == 1;
			enSR.flipX ^= hoko == -1;
		}
		UpdateSpritePos();
		enSR.color = new UnityEngine.Color(1f, 1f, 1f, 1f);
		// The first collision pass uses only a downward vy of pffd. Its returned velocities are
		// discarded, while position, layer, hoko, jump and conv are kept.
		SHB.SpHitBG(num, x, y, 0f, 0f - pffd, 0f, 0f, layer, hoko, jump, 0, bghitx, bghity, obhitx, obhity, obhitw, obhith, borningflag);
		x = SHB.ret_x;
		y = SHB.ret_y;
		layer = SHB.ret_layer;
		hoko = SHB.ret_hoko;
		jump = SHB.ret_jump;
		conv = SHB.ret_conv;
		UpdatePos();
	}
}
