/*
 * Runs one boss enemy as a per-frame state machine: act[1] holds the current EnemyDiJetActs state
 * and act[2] counts frames within it. EBUnique sets stats, the hit box and the first sprite when
 * the enemy is born. Unique then runs each frame: it picks a velocity in cvx/cvy, may spawn
 * Ee_ShotS bullets through enpEB, moves the body, and chooses a sprite code in anchr. On the Extra
 * lap the boss moves and shoots faster, waits less, fires more bullets and gets half again as much
 * life.
 */
using System;
using UnityEngine;


public class Game_EnemyCtrl_Di_Jet : Game_EnemyCtrl
{
	//********固有の処理********
	protected override void Unique()
	{
		int i;
		// Only on the first frame: start the help talk, stop all motion and wait 32 frames in
		// StartWait.
		if (this.time == 0)
		{
			bool talkEnded = Game_HelpTalk.endtalkflag[4];
			// Talk 4 plays only on the Normal lap, outside stage select, and only until its end
			// flag is set.
			if (Game_WarpJudge.lap == Enum.Laps.Normal && !Game_WarpJudge.stageselflag && !talkEnded)
			{
				// Converts the enemy's field position, shifted 200 to the left, into a screen X by
				// subtracting the field scroll.
				int talkX = Mathf.RoundToInt(this.x - 200f - Game_FieldScrl.scrollx);
				this.bgHT.StartTalk(4, talkX);
			}
			this.cvx = 0f;
			this.cvy = 0f;
			this.act[1] = (float)Enum.EnemyDiJetActs.StartWait;
			this.act[2] = 32f;
		}
		// vx and vy are cleared each frame, so the movement added below comes only from cvx and
		// cvy.
		this.vx = 0f;
		this.vy = 0f;
		if (this.die)
		{
			this.DeadHumanBoss();
			return;
		}
		// Each state counts act[2] down and on its end sets act[1] and act[2] for the next state;
		// most states return to FastMove.
		switch ((Enum.EnemyDiJetActs)this.act[1])
		{
		case Enum.EnemyDiJetActs.StartWait:
			this.act[2] -= 1f;
			if (this.act[2] <= 0f)
			{
				this.UpdateTarget(Enum.EnemyTargetUpdates.ANear);
				this.hoko = (int)Mathf.Sign(this.myMC[this.target].GetPosX() - this.x);
				this.act[1] = (float)Enum.EnemyDiJetActs.FastMove;
				if (Game_WarpJudge.lap == Enum.Laps.Normal)
				{
					this.act[2] = 193f;
				}
				else
				{
					// Extra lap: 3 to 6 cycles of 64 frames plus one, e.g. 4 gives 257, against a
					// fixed 3 cycles (193) on Normal.
					this.act[2] = (float)(UnityEngine.Random.Range(3, 7) * 64 + 1);
				}
			}
			break;
		case Enum.EnemyDiJetActs.FastMove:
			this.act[2] -= 1f;
			// The extra frame in 193 or k*64+1 makes the first decrement land on a multiple of 64,
			// so every cycle begins by aiming.
			if (this.act[2] > 0f)
			{
				if (this.act[2] % 64f == 0f)
				{
					// Turns the direction from the hit-box center to the target into one of 48
					// steps: atan2/π*24 gives -24..24, and negative values get +48 below, so -6
					// becomes 42.
					int angle = Mathf.RoundToInt(Mathf.Atan2(this.myMC[this.target].GetPosY() - (this.y + this.obhity), this.myMC[this.target].GetPosX() - (this.x + this.obhitx)) / 3.1415927f * 24f);
					if (angle < 0)
					{
						angle += 48;
					}
					this.hoko = (int)Mathf.Sign(this.myMC[this.target].GetPosX() - this.x);
					// Unit vector for that step, scaled to speed 4, or 5.25 on the Extra lap.
					this.cvx = Mathf.Cos((float)angle / 24f * 3.1415927f);
					this.cvy = Mathf.Sin((float)angle / 24f * 3.1415927f);
					if (Game_WarpJudge.lap == Enum.Laps.Normal)
					{
						this.cvx *= 4f;
						this.cvy *= 4f;
					}
					else
					{
						this.cvx *= 5.25f;
						this.cvy *= 5.25f;
					}
				}
				// 16 frames into each 64-frame cycle the dash stops, leaving 48 still frames.
				if (this.act[2] % 64f == 48f)
				{
					this.cvx = 0f;
					this.cvy = 0f;
				}
				// Extra lap cuts the still time from 48 to 32 frames by skipping 16 counts.
				if (Game_WarpJudge.lap == Enum.Laps.Extra && this.act[2] % 64f == 48f)
				{
					this.act[2] -= 16f;
				}
			}
			if (this.act[2] <= 0f)
			{
				int choice;
				// If either player is within 40 of the boss's height, the draw starts at 4, so no
				// tackle can be picked.
				if (Mathf.Abs(this.myMC[this.target].GetPosY() - this.y) < 40f || Mathf.Abs(this.myMC[(this.target + 1) % 2].GetPosY() - this.y) < 40f)
				{
					if (Game_WarpJudge.lap == Enum.Laps.Normal)
					{
						choice = UnityEngine.Random.Range(4, 12);
					}
					else
					{
						choice = UnityEngine.Random.Range(4, 15);
					}
				}
				else if (Game_WarpJudge.lap == Enum.Laps.Normal)
				{
					choice = UnityEngine.Random.Range(0, 12);
				}
				else
				{
					choice = UnityEngine.Random.Range(0, 15);
				}
				// Normal draws 0–11: 0–3 tackle, 4–6 slow move, 7–11 spread shot. Extra draws up
				// to 14, and 12–14 give AllRangeShot, which only the Extra lap reaches.
				if (choice < 4)
				{
					this.UpdateTarget(Enum.EnemyTargetUpdates.YNear);
					this.hoko = (int)Mathf.Sign(this.myMC[this.target].GetPosX() - this.x);
					this.act[1] = (float)Enum.EnemyDiJetActs.TackleStart;
					this.act[2] = 0f;
					this.cvx = 0f;
					// Before tackling, move only vertically, toward the target chosen as nearest
					// in Y.
					if (Game_WarpJudge.lap == Enum.Laps.Normal)
					{
						this.cvy = Mathf.Sign(this.myMC[this.target].GetPosY() - this.y) * 2f;
					}
					else
					{
						this.cvy = Mathf.Sign(this.myMC[this.target].GetPosY() - this.y) * 3.25f;
					}
				}
				else if (choice < 7)
				{
					this.UpdateTarget(Enum.EnemyTargetUpdates.XNear);
					this.hoko = (int)Mathf.Sign(this.myMC[this.target].GetPosX() - this.x);
					this.act[1] = (float)Enum.EnemyDiJetActs.SlowMove;
					// The first decrement gives 88, which starts the horizontal walk; the walk
					// stops at 24.
					this.act[2] = 89f;
				}
				else if (choice < 12)
				{
					this.UpdateTarget(Enum.EnemyTargetUpdates.ANear);
					this.hoko = (int)Mathf.Sign(this.myMC[this.target].GetPosX() - this.x);
					this.UpdateHit(-8f, 0f, 7f, -16f, 0f, 15f, 0f, 0f, 16f, 16f);
					this.act[1] = (float)Enum.EnemyDiJetActs.SpreadShot;
					this.act[2] = 49f;
				}
				else
				{
					this.UpdateTarget(Enum.EnemyTargetUpdates.ANear);
					this.hoko = (int)Mathf.Sign(this.myMC[this.target].GetPosX() - this.x);
					this.UpdateHit(-8f, 0f, 7f, -16f, 0f, 15f, 0f, 0f, 16f, 16f);
					this.act[1] = (float)Enum.EnemyDiJetActs.AllRangeShot;
					this.act[2] = 65f;
				}
			}
			break;
		case Enum.EnemyDiJetActs.SlowMove:
			this.act[2] -= 1f;
			if (this.act[2] == 88f)
			{
				this.hoko = (int)Mathf.Sign(this.myMC[this.target].GetPosX() - this.x);
				if (Game_WarpJudge.lap == Enum.Laps.Normal)
				{
					this.cvx = (float)this.hoko * 2.25f;
				}
				else
				{
					this.cvx = (float)this.hoko * 3.5f;
				}
			}
			if (this.act[2] == 24f)
			{
				this.cvx = 0f;
			}
			// On the Extra lap this state and the later ones end 8 frames early.
			if (this.act[2] <= 0f || (Game_WarpJudge.lap == Enum.Laps.Extra && this.act[2] <= 8f))
			{
				this.UpdateTarget(Enum.EnemyTargetUpdates.ANear);
				this.hoko = (int)Mathf.Sign(this.myMC[this.target].GetPosX() - this.x);
				this.act[1] = (float)Enum.EnemyDiJetActs.FastMove;
				if (Game_WarpJudge.lap == Enum.Laps.Normal)
				{
					this.act[2] = 193f;
				}
				else
				{
					this.act[2] = (float)(UnityEngine.Random.Range(3, 7) * 64 + 1);
				}
			}
			break;
		case Enum.EnemyDiJetActs.TackleStart:
			// Starts the dash once the boss is within 8 of the target's height, or after passing
			// it, when the sign of the gap no longer matches the sign of cvy.
			if (Mathf.Abs(this.myMC[this.target].GetPosY() - this.y) < 8f || Mathf.Sign(this.myMC[this.target].GetPosY() - this.y) != Mathf.Sign(this.cvy))
			{
				this.soundM.sePlay(Enum.SE.En_Dash, 0.075f * Title_ButtonCtrl.sevol);
				// The dash swaps the last two hit-box values, 16,32 becoming 32,16; Tackle's end
				// puts them back.
				this.UpdateHit(-8f, 0f, 7f, -16f, 0f, 15f, 0f, 0f, 32f, 16f);
				this.act[1] = (float)Enum.EnemyDiJetActs.Tackle;
				this.act[2] = 0f;
				if (Game_WarpJudge.lap == Enum.Laps.Normal)
				{
					this.cvx = (float)this.hoko * 6.5f;
				}
				else
				{
					// 6.5 speed, times 1.5 on the Extra lap, giving 9.75.
					this.cvx = (float)this.hoko * 6.5f * 1.5f;
				}
				this.cvy = 0f;
			}
			break;
		case Enum.EnemyDiJetActs.Tackle:
			// The dash ends only once the target is at least 80 behind the facing direction, so a
			// target ahead or close keeps it going.
			if (Mathf.Abs(this.myMC[this.target].GetPosX() - this.x) >= 80f && Mathf.Sign(this.myMC[this.target].GetPosX() - this.x) != (float)this.hoko)
			{
				this.UpdateHit(-8f, 0f, 7f, -16f, 0f, 15f, 0f, 0f, 16f, 32f);
				this.act[1] = (float)Enum.EnemyDiJetActs.TackleEnd;
				this.act[2] = 24f;
			}
			break;
		case Enum.EnemyDiJetActs.TackleEnd:
			// Slows first, then counts down 24 frames once stopped.
			if (this.cvx == 0f)
			{
				this.act[2] -= 1f;
				if (this.act[2] <= 0f || (Game_WarpJudge.lap == Enum.Laps.Extra && this.act[2] <= 8f))
				{
					this.UpdateTarget(Enum.EnemyTargetUpdates.ANear);
					this.hoko = (int)Mathf.Sign(this.myMC[this.target].GetPosX() - this.x);
					this.act[1] = (float)Enum.EnemyDiJetActs.FastMove;
					if (Game_WarpJudge.lap == Enum.Laps.Normal)
					{
						this.act[2] = 193f;
					}
					else
					{
						this.act[2] = (float)(UnityEngine.Random.Range(3, 7) * 64 + 1);
					}
				}
			}
			else
			{
				if (Game_WarpJudge.lap == Enum.Laps.Normal)
				{
					// Takes 1/16 of the dash speed away each frame, so 16 frames bring cvx to
					// exactly zero. 6.5/16 and its 1.5 multiple are exact binary fractions, which
					// keeps the == 0 test above reachable.
					this.cvx -= (float)this.hoko * 6.5f / 16f;
				}
				else
				{
					this.cvx -= (float)this.hoko * 6.5f / 16f * 1.5f;
				}
			}
			break;
		case Enum.EnemyDiJetActs.SpreadShot:
		{
			this.act[2] -= 1f;
			// The count starts at 49 and is decremented first, so the sound plays at the fifth
			// frame and the shots at the ninth.
			if (this.act[2] == 44f)
			{
				this.soundM.sePlay(Enum.SE.En_Kick, 0.075f * Title_ButtonCtrl.sevol);
			}
			if (this.act[2] == 40f)
			{
				int angle = Mathf.RoundToInt(Mathf.Atan2(this.myMC[this.target].GetPosY() - (this.y + this.obhity), this.myMC[this.target].GetPosX() - (this.x + this.obhitx)) / 3.1415927f * 24f);
				if (angle < 0)
				{
					angle += 48;
				}
				// hoko is ±1 because Mathf.Sign returns 1 for zero. Facing right, aims at steps
				// 9–23 become 9 and 24–38 become 39. Facing left, 33–47 become 33 and 0–14 become
				// 15.
				int dir = this.hoko;
				if (dir != -1)
				{
					if (dir == 1)
					{
						if (angle / 12 == 1 || angle / 3 == 3)
						{
							angle = 9;
						}
						else if (angle / 12 == 2 || angle / 3 == 12)
						{
							angle = 39;
						}
					}
				}
				else if (angle / 12 == 3 || angle / 3 == 11)
				{
					angle = 33;
				}
				else if (angle / 12 == 0 || angle / 3 == 4)
				{
					angle = 15;
				}
				float speed;
				if (Game_WarpJudge.lap == Enum.Laps.Normal)
				{
					speed = 3.25f;
				}
				else
				{
					speed = 3.75f;
				}
				if (Game_WarpJudge.lap == Enum.Laps.Normal)
				{
					// Normal fires 3 bullets 4 steps apart; Extra fires 5 bullets 3 steps apart.
					// Adding 48 before % 48 keeps negative offsets in range, e.g. 2 - 6 gives 44.
					for (i = -1; i < 2; i++)
					{
						// The float array gives the bullet's angle step, speed and two further
						// settings taken by the shot enemy.
						this.enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ee_ShotS, this.layer, this.x + this.obhitx, this.y + this.obhity, new GameObject[2], new float[]
						{
							((float)angle + 48f + (float)(i * 4)) % 48f,
							speed,
							1f,
							80f
						}, false);
					}
				}
				else
				{
					for (i = -2; i < 3; i++)
					{
						this.enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ee_ShotS, this.layer, this.x + this.obhitx, this.y + this.obhity, new GameObject[2], new float[]
						{
							((float)angle + 48f + (float)(i * 3)) % 48f,
							speed,
							1f,
							80f
						}, false);
					}
				}
			}
			// Restores the normal hit box at 32, after the shooting pose ends.
			if (this.act[2] == 32f)
			{
				this.UpdateHit(-8f, 0f, 7f, -16f, 0f, 15f, 0f, 0f, 16f, 32f);
			}
			if (this.act[2] <= 0f || (Game_WarpJudge.lap == Enum.Laps.Extra && this.act[2] <= 8f))
			{
				this.UpdateTarget(Enum.EnemyTargetUpdates.ANear);
				this.hoko = (int)Mathf.Sign(this.myMC[this.target].GetPosX() - this.x);
				this.act[1] = (float)Enum.EnemyDiJetActs.FastMove;
				if (Game_WarpJudge.lap == Enum.Laps.Normal)
				{
					this.act[2] = 193f;
				}
				else
				{
					this.act[2] = (float)(UnityEngine.Random.Range(3, 7) * 64 + 1);
				}
			}
			break;
		}
		case Enum.EnemyDiJetActs.AllRangeShot:
			this.act[2] -= 1f;
			if (this.act[2] == 60f)
			{
				this.soundM.sePlay(Enum.SE.En_Kick, 0.075f * Title_ButtonCtrl.sevol);
			}
			// Fires one bullet a frame while act[2] runs from 56 down to 41, 16 bullets in all.
			if (this.act[2] <= 56f && this.act[2] > 40f)
			{
				// The sweep starts at 36 - 6*hoko and moves 3 steps a frame in the hoko direction.
				// Facing right: 30, 33, … 75, wrapped to 27. Facing left: 42, 39, … -3, wrapped to
				// 45.
				int angle = 36 - this.hoko * 6 + this.hoko * 3 * (15 - ((int)this.act[2] - 40 - 1));
				if (angle < 0)
				{
					angle += 48;
				}
				if (angle < 0)
				{
					angle += 48;
				}
				if (angle >= 48)
				{
					angle -= 48;
				}
				if (angle >= 48)
				{
					angle -= 48;
				}
				float speed;
				if (Game_WarpJudge.lap == Enum.Laps.Normal)
				{
					speed = 2.25f;
				}
				else
				{
					speed = 2.75f;
				}
				this.enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Ee_ShotS, this.layer, this.x + this.obhitx, this.y + this.obhity, new GameObject[2], new float[]
				{
					(float)angle,
					speed,
					1f,
					80f
				}, false);
			}
			if (this.act[2] == 40f)
			{
				this.UpdateHit(-8f, 0f, 7f, -16f, 0f, 15f, 0f, 0f, 16f, 32f);
			}
			if (this.act[2] <= 0f || (Game_WarpJudge.lap == Enum.Laps.Extra && this.act[2] <= 8f))
			{
				this.UpdateTarget(Enum.EnemyTargetUpdates.ANear);
				this.hoko = (int)Mathf.Sign(this.myMC[this.target].GetPosX() - this.x);
				this.act[1] = (float)Enum.EnemyDiJetActs.FastMove;
				if (Game_WarpJudge.lap == Enum.Laps.Normal)
				{
					this.act[2] = 193f;
				}
				else
				{
					this.act[2] = (float)(UnityEngine.Random.Range(3, 7) * 64 + 1);
				}
			}
			break;
		}
		// vx and vy were zeroed above, so each frame's move is exactly cvx and cvy.
		this.vx += this.cvx;
		this.vy += this.cvy;
		this.x += this.vx;
		this.y += this.vy;
		// antime[0] loops 0–15; 4-frame steps drive the sprite frames below.
		this.antime[0] = (this.antime[0] + 1) % 16;
		switch ((Enum.EnemyDiJetActs)this.act[1])
		{
		case Enum.EnemyDiJetActs.StartWait:
		case Enum.EnemyDiJetActs.FastMove:
		case Enum.EnemyDiJetActs.SlowMove:
		case Enum.EnemyDiJetActs.TackleStart:
			// Flips between sprites 1 and 2 every 4 frames; the Tackle case uses sprites 8 and 9.
			this.anchr = this.antime[0] / 4 % 2 + 1;
			break;
		case Enum.EnemyDiJetActs.Tackle:
			this.anchr = this.antime[0] / 4 % 2 + 8;
			break;
		case Enum.EnemyDiJetActs.TackleEnd:
			// Holds sprite 5 for the first 4 stopped frames, then steps through sprites 1–4.
			if (this.act[2] > 20f)
			{
				this.anchr = 5;
			}
			else
			{
				this.anchr = this.antime[0] / 4 + 1;
			}
			break;
		case Enum.EnemyDiJetActs.SpreadShot:
			// Pose frames match the shot timing: sprites 5, 6 and 7, then 306 and 307, whose
			// hundreds digit sets the flip bits.
			if (this.act[2] > 40f)
			{
				this.anchr = 5;
			}
			else if (this.act[2] > 38f)
			{
				this.anchr = 6;
			}
			else if (this.act[2] > 36f)
			{
				this.anchr = 7;
			}
			else if (this.act[2] > 34f)
			{
				this.anchr = 306;
			}
			else if (this.act[2] > 32f)
			{
				this.anchr = 307;
			}
			else
			{
				this.anchr = this.antime[0] / 4 + 1;
			}
			break;
		case Enum.EnemyDiJetActs.AllRangeShot:
			if (this.act[2] > 56f)
			{
				this.anchr = 5;
			}
			else if (this.act[2] > 52f)
			{
				this.anchr = 6;
			}
			else if (this.act[2] > 48f)
			{
				this.anchr = 7;
			}
			else if (this.act[2] > 44f)
			{
				this.anchr = 306;
			}
			else if (this.act[2] > 40f)
			{
				this.anchr = 307;
			}
			else
			{
				this.anchr = this.antime[0] / 4 + 1;
			}
			break;
		}
		if (this.anchr == -1)
		{
			this.enSR.sprite = this.noneChr;
			this.enSR.flipX = false;
			this.enSR.flipY = false;
		}
		else
		{
			// anchr % 100 picks the sprite. The hundreds digit sets the flips: 306 gives sprite 6
			// with flipX, since 306/100 = 3 is odd, and flipY, since 306/200 = 1. flipX is then
			// inverted when facing left.
			this.enSR.sprite = this.Chr[this.anchr % 100];
			this.enSR.flipX = (this.anchr / 100 % 2 == 1);
			this.enSR.flipY = (this.anchr / 200 % 2 == 1);
			this.enSR.flipX = (this.enSR.flipX ^ this.hoko == -1);
		}
		this.UpdateSpritePos(0f, 0f);
	}

	//********生成時の固有の処理********
	protected override void EBUnique(ref int _id, ref Game_FieldCtrl _eb_field, ref int _eb_id, ref Enum.EnemyNums _num, ref GameObject _layer, ref float _x, ref float _y, ref GameObject[] _parent, ref float[] _settei, ref bool _havekey, ref Sprite[] _Chr)
	{
		this.pffl = 20f;
		this.pffd = 0.25f;
		this.pfsh = new float[]
		{
			36f,
			54f
		};
		this.enhittype = Enum.EnemyHits.Enemy;
		this.athittype = Enum.AttackHits.Damage;
		this.atpower = 120;
		this.jumpweight = Enum.EnemyJumpWeights.Light;
		this.bodycolor = Enum.EnemyBodyColors.Yellow;
		this.bodycolorcnt = 2;
		this.bodyblackcnt = 1;
		this.bodywhitecnt = 1;
		this.hitbevel = false;
		this.cliff = Enum.EnemyCliffs.None;
		this.edge = Enum.EnemyEdges.Field;
		// Starts with the standing hit box, the one the shot and tackle states restore.
		this.UpdateHit(-8f, 0f, 7f, -16f, 0f, 15f, 0f, 0f, 16f, 32f);
		this.x += 0f;
		this.y += 0f;
		// act[1] starts at 0 and act[2] is set on the first frame of Unique, where time is 0.
		this.act = new float[10];
		this.jump = Enum.MyJumps.Jump;
		this.life = 400;
		if (Game_WarpJudge.lap == Enum.Laps.Extra)
		{
			// Multiplying before dividing keeps integer math exact: 400 gives 1200, then 600.
			this.life *= 3;
			this.life /= 2;
		}
		// Faces the current target from birth, so the first sprite's flip is correct.
		this.hoko = (int)Mathf.Sign(this.myMC[this.target].GetPosX() - this.x);
		this.sidewall = 0;
		this.Chr = _Chr;
		// Starting at -1 makes the first frame of Unique wrap it to 0.
		this.antime = new int[]
		{
			-1
		};
		// Same sprite selection as at the end of Unique, so the enemy shows sprite 1 before its
		// first update.
		this.anchr = 1;
		if (this.anchr == -1)
		{
			this.enSR.sprite = this.noneChr;
			this.enSR.flipX = false;
			this.enSR.flipY = false;
		}
		else
		{
			this.enSR.sprite = this.Chr[this.anchr % 100];
			this.enSR.flipX = (this.anchr / 100 % 2 == 1);
			this.enSR.flipY = (this.anchr / 200 % 2 == 1);
			this.enSR.flipX = (this.enSR.flipX ^ this.hoko == -1);
		}
		this.UpdateSpritePos(0f, 0f);
		this.enSR.color = new Color(1f, 1f, 1f, 1f);
		this.UpdatePos();
	}
}
