/*
 * Runs one movable tile field: a w-by-h grid of chip values, with matching per-cell hit,
 * invincibility and "ridden" grids, a list of enemy placement records and a scripted motion.
 * FieldBorn must be called first. It finds the scene objects, fills the grids, spawns goal objects
 * and turns the start velocity into either a straight velocity or a rail speed with one of eight
 * directions. Each frame during play, Update applies timed velocity and chip changes, then calls
 * Loop to run the per-tick scripts indexed by mltime. It then animates some chips, decays per-cell
 * timers and moves the transform by cvx/cvy. The grid accessors ignore out-of-range cells.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Game_FieldCtrl : MonoBehaviour
{
	private bool oldareaflag;
	private int id; //ID

	private int mltime; //ループ経過時間
	private int mlcnt; //ループ周期
	private int w; //フィールドの幅
	private int h; //フィールドの高さ
	/// <summary>
	/// Row-major chip grid indexed y * w + x. The capacity is only a starting size: FieldBorn adds
	/// one zero per entry of the source list before placing the real chips.
	/// </summary>
	private List<int> fld = new List<int>(128 * 128); //フィールドの配置
	private List<int> fldmuteki = new List<int>(128 * 128); //壁の無敵時間
	/// <summary>
	/// Replaced by a copy of the source hit list in FieldBorn. SetField rewrites entries here only
	/// for chips below 7.
	/// </summary>
	private List<int> fldhit = new List<int>(128 * 128); //フィールドの地形の当たり判定
	private List<bool> fldride = new List<bool>(128 * 128); //フィールドの上に何かが乗っているか

	/// <summary>
	/// While Wait, Loop does nothing and the script position is frozen. Update switches to Go once
	/// at least one player is enabled and every enabled player's GetLayer() returns this object.
	/// </summary>
	private Enum.FieldGoWaits loopgw; //一時的に止まるかどうか

	private Enum.FieldStraightRails loopsr; //レールにそって動くかどうか

	/// <summary>
	/// Rail direction 0-7, set from signs in FieldBorn: 0 is +x, 1 is +x+y, 2 is +y, 3 is -x+y, 4
	/// is -x, 5 is -x-y, 6 is -y, 7 is +x-y.
	/// </summary>
	private int railhoko;

	private float x; //位置x
	private float y; //位置y
	private float vx; //速度x
	private float vy; //速度y
	/// <summary>
	/// cvx and cvy are the per-frame displacement. In rail mode they hold cvr projected onto
	/// railhoko, which Loop removes and re-adds every tick.
	/// </summary>
	private float cvx; //基準となる速度x
	private float cvy; //基準となる速度y
	private float cvr; //基準となる速度r
	/// <summary>
	/// Start velocity, added to cvx/cvy (or cvr on rails) when motion begins: in FieldBorn if
	/// already Go, otherwise in Update when Wait ends.
	/// </summary>
	private float firstcvx; //最初の速度x
	private float firstcvy; //最初の速度y
	private float firstcvr; //最初の速度r

	/// <summary>
	/// Set to w * 8 and h * 8, half the field size at 16 pixels per cell. Loop samples the root
	/// field's chip under the point (x + wheelx, y + wheely).
	/// </summary>
	private int wheelx; //車輪の位置x
	private int wheely; //車輪の位置y

	/// <summary>
	/// Each record is read by index: 0 id, 1 number, 2 x, 3 y, 4-9 action values, 10 key (nonzero
	/// means true). enflag and enreborn hold one entry per record, created in FieldBorn.
	/// </summary>
	private List<int[]> en = new List<int[]>(200); //敵の配置
	private List<bool> enflag = new List<bool>(200); //敵の存在，死亡
	private List<int> enreborn = new List<int>(200); //敵の再出現までの時間

	/// <summary>
	/// One entry per script tick, indexed by mltime, so there must be at least mlcnt entries.
	/// Straight mode reads (dx, dy) pairs; rail mode adds only the even-index values to cvr.
	/// </summary>
	private List<float[]> loopvec = new List<float[]>(1024); //ループ毎に加算される速度
	private List<int[]> loopcchip = new List<int[]>(1024); //ループ毎に加算されるチップ
	/// <summary>
	/// Each array is [delay, dx, dy] and its counter is decremented in place. At 0 the offset is
	/// added and at -1 it is removed, so it affects exactly one frame. At -4 the entry is dropped.
	/// Example: [2, 1.5, 0] moves an extra 1.5 on the second frame.
	/// </summary>
	private List<float[]> oncevec = new List<float[]>(1024); //一定時間だけ加算される速度
	/// <summary>
	/// Each array is [delay, x, y, chip]. When the counter reaches 0 the chip is written with a hit
	/// update; the entry is dropped at -4.
	/// </summary>
	private List<int[]> oncecchip = new List<int[]>(1024); //一定時間だけ加算されるチップ

	private Game_MyCtrl[] myMC = new Game_MyCtrl[2];

	/// <summary>
	/// Motion and timers advance only when not paused, not talking and in the Play state. Chip
	/// animation and culling run in every state.
	/// </summary>
	private void Update()
	{
		//条件1
		//ポーズしていない
		//会話していない
		//ゲームが進行中

		if (Game_WarpJudge.pauseflag == false && Game_WarpJudge.talkflag == false && Game_WarpJudge.gameflag == Enum.GameFlags.Play)
		{
			int i;

			//速度リセット
			vx = 0;
			vy = 0;

			//止まるか
			if (loopgw == Enum.FieldGoWaits.Wait)
			{
				//動く
				if (myMC[0].GetEnabled(true) || myMC[1].GetEnabled(true))
				{
					bool b = false;

					// b becomes true if any enabled player's layer is a different object, which
					// keeps the field waiting.
					for (int k = 0; k < 2; k++)
					{
						if (myMC[k].GetEnabled(true) && myMC[k].GetLayer() != gameObject)
						{
							b = true;
						}
					}

					if (b == false)
					{
						loopgw = Enum.FieldGoWaits.Go;

						// Same start as FieldBorn uses for a field born in Go.
						if (loopsr == Enum.FieldStraightRails.Straight)
						{
							cvx += firstcvx;
							cvy += firstcvy;
						}
						else
						{
							cvr += firstcvr;

							// Projects cvr onto the direction. Diagonals add cvr to both axes
							// without scaling, e.g. cvr 2 with railhoko 5 gives cvx -2 and cvy -2.
							switch (railhoko)
							{
								case 0:
									cvx += cvr;
									break;
								case 1:
									cvx += cvr;
									cvy += cvr;
									break;
								case 2:
									cvy += cvr;
									break;
								case 3:
									cvx -= cvr;
									cvy += cvr;
									break;
								case 4:
									cvx -= cvr;
									break;
								case 5:
									cvx -= cvr;
									cvy -= cvr;
									break;
								case 6:
									cvy -= cvr;
									break;
								case 7:
									cvx += cvr;
									cvy -= cvr;
									break;
							}
						}
					}
				}
			}


			for (i = 0; i < oncevec.Count; i++)
			{
				oncevec[i][0]--;

				if (oncevec[i][0] == 0)
				{
					cvx += oncevec[i][1];
					cvy += oncevec[i][2];
				}
				else if (oncevec[i][0] == -1)
				{
					cvx -= oncevec[i][1];
					cvy -= oncevec[i][2];
				}
			}

			for (i = 0; i < oncevec.Count; i++)
			{
				if (oncevec[i][0] == -4)
				{
					oncevec.RemoveAt(i);
				}
			}



			for (i = 0; i < oncecchip.Count; i++)
			{
				oncecchip[i][0]--;

				if (oncecchip[i][0] == 0)
				{
					// Shutter sound only for chip 1 turning into 0 or 2, or chip 2 turning into 0.
					if (GetField(oncecchip[i][1], oncecchip[i][2]) == 1 && oncecchip[i][3] == 0 ||
							GetField(oncecchip[i][1], oncecchip[i][2]) == 1 && oncecchip[i][3] == 2 ||
							GetField(oncecchip[i][1], oncecchip[i][2]) == 2 && oncecchip[i][3] == 0)
					{
						soundM.sePlay(Enum.SE.Bg_Shutter, 0.075f * Title_ButtonCtrl.sevol);
					}

					SetField(oncecchip[i][1], oncecchip[i][2], oncecchip[i][3], true);
				}
			}

			for (i = 0; i < oncecchip.Count; i++)
			{
				if (oncecchip[i][0] == -4)
				{
					oncecchip.RemoveAt(i);
				}
			}


			//移動パターン
			Loop(false);




			// Default palettes draw chips 131/135 and 139/141 offset by half their animation
			// timer, only on even timer values; the stored chip is unchanged. Example: antime[0] =
			// 4 draws 131 as 133.
			switch (Game_StageInit.bpal)
			{
				default:
					//扉とワギャン
					if (Game_FieldBorn.antime[0] % 2 == 0)
					{
						for (int yy = 0; yy < h; yy++)
							for (int xx = 0; xx < w; xx++)
								if (GetField(xx, yy) == 131 || GetField(xx, yy) == 135)
									flBGP.SetChip(xx, yy, GetField(xx, yy) + Game_FieldBorn.antime[0] / 2, 1, 1, 1);
					}
					if (Game_FieldBorn.antime[1] % 2 == 0)
					{
						for (int yy = 0; yy < h; yy++)
							for (int xx = 0; xx < w; xx++)
								if (GetField(xx, yy) == 139 || GetField(xx, yy) == 141)
									flBGP.SetChip(xx, yy, GetField(xx, yy) + Game_FieldBorn.antime[1] / 2, 1, 1, 1);
					}
					break;

				case Enum.FieldPalletes.Entrance:
					break;

				case Enum.FieldPalletes.Mech:
					break;

				case Enum.FieldPalletes.Out:
					break;
			}

			//BGチップ更新
			for (int yy = 0; yy < h; yy++)
			{
				for (int xx = 0; xx < w; xx++)
				{
					// Ride flags last only until the next playing frame clears them here.
					// Invincibility counts down by one and stops at 0.
					SetFieldRide(xx, yy, false);
					SetFieldMuteki(xx, yy, Mathf.Max(GetFieldMuteki(xx, yy) - 1, 0));
				}
			}

			// vx/vy were zeroed above, so the step equals cvx/cvy. Example: cvx 0.5 moves x by 0.5
			// pixels.
			vx += cvx;
			vy += cvy;
			x += vx;
			y += vy;

			UpdatePos();
		}
		else
		{
			// While paused or in another state, only the chip animation runs; position and timers
			// stay put.
			switch (Game_StageInit.bpal)
			{
				default:

					//扉とワギャン
					if (Game_FieldBorn.antime[0] % 2 == 0)
					{
						for (int yy = 0; yy < h; yy++)
							for (int xx = 0; xx < w; xx++)
								if (GetField(xx, yy) == 131 || GetField(xx, yy) == 135)
									flBGP.SetChip(xx, yy, GetField(xx, yy) + Game_FieldBorn.antime[0] / 2, 1, 1, 1);
					}
					if (Game_FieldBorn.antime[1] % 2 == 0)
					{
						for (int yy = 0; yy < h; yy++)
							for (int xx = 0; xx < w; xx++)
								if (GetField(xx, yy) == 139 || GetField(xx, yy) == 141)
									flBGP.SetChip(xx, yy, GetField(xx, yy) + Game_FieldBorn.antime[1] / 2, 1, 1, 1);
					}
					break;

				case Enum.FieldPalletes.Entrance:
					break;

				case Enum.FieldPalletes.Mech:
					break;

				case Enum.FieldPalletes.Out:
					break;
			}
		}

		flBGP.CullingBG();
	}

	public void UpdatePos()
	{
		// Snaps x/y to half pixels and scales by 0.005. Example: x = 10.3 gives Round(20.6) = 21,
		// then 0.105.
		transform.localPosition = new Vector3(Mathf.Round(x * 2) * 0.005f, Mathf.Round(y * 2) * 0.005f, 0);
	}

	private void Loop(bool bornf)
	{
		// field is the root field's chip under the wheel point, using 16-pixel cells. fieldf is
		// true only when the floored coordinates sit at offset 8 in their cell (floor*4 % 64 ==
		// 32). Example: 24 gives 96 % 64 = 32, true; 25 gives 36, false. Rail speeds must land
		// exactly on that pixel for a turn to happen.
		int field = flpFB.GetRoot().GetField((Mathf.FloorToInt(x + wheelx - flpFB.GetRoot().GetPosX()) / 16), (Mathf.FloorToInt(y + wheely - flpFB.GetRoot().GetPosY()) / 16));
		bool fieldf = ((Mathf.FloorToInt(x + wheelx - flpFB.GetRoot().GetPosX()) * 4 % 64 == 32 && Mathf.FloorToInt(y + wheely - flpFB.GetRoot().GetPosY()) * 4 % 64 == 32));

		int i;

		//動作前進
		if (loopgw == Enum.FieldGoWaits.Go)
		{
			// Pairs add to cvx/cvy cumulatively, so each tick's entries act as accelerations.
			if (loopsr == Enum.FieldStraightRails.Straight)
			{
				for (i = 0; i < loopvec[mltime].Length / 2; i++)
				{
					cvx += loopvec[mltime][i * 2];
					cvy += loopvec[mltime][i * 2 + 1];
				}
			}
			else
			{
				// The old projection is removed before turning, so cvx/cvy carry no component of
				// the previous direction once cvr is re-added below.
				switch (railhoko)
				{
					case 0:
						cvx -= cvr;
						break;
					case 1:
						cvx -= cvr;
						cvy -= cvr;
						break;
					case 2:
						cvy -= cvr;
						break;
					case 3:
						cvx += cvr;
						cvy -= cvr;
						break;
					case 4:
						cvx += cvr;
						break;
					case 5:
						cvx += cvr;
						cvy += cvr;
						break;
					case 6:
						cvy += cvr;
						break;
					case 7:
						cvx -= cvr;
						cvy += cvr;
						break;
				}

				// Straight codes 73-80 each reverse one direction, e.g. 73 turns 4 into 0. Each
				// curve code maps two incoming directions, the second being the reverse of the
				// first path, e.g. 81 maps 4 to 1 and 5 to 0. Any other direction passes through
				// unchanged.
				switch (field)
				{
					//直線
					case 73:
						if (railhoko == 4 && fieldf)
							railhoko = 0;
						break;
					case 74:
						if (railhoko == 5 && fieldf)
							railhoko = 1;
						break;
					case 75:
						if (railhoko == 6 && fieldf)
							railhoko = 2;
						break;
					case 76:
						if (railhoko == 7 && fieldf)
							railhoko = 3;
						break;
					case 77:
						if (railhoko == 0 && fieldf)
							railhoko = 4;
						break;
					case 78:
						if (railhoko == 1 && fieldf)
							railhoko = 5;
						break;
					case 79:
						if (railhoko == 2 && fieldf)
							railhoko = 6;
						break;
					case 80:
						if (railhoko == 3 && fieldf)
							railhoko = 7;
						break;

					//カーブ
					case 81:
						if (railhoko == 4 && fieldf)
							railhoko = 1;
						else if (railhoko == 5 && fieldf)
							railhoko = 0;
						break;
					case 82:
						if (railhoko == 4 && fieldf)
							railhoko = 2;
						else if (railhoko == 6 && fieldf)
							railhoko = 0;
						break;
					case 83:
						if (railhoko == 4 && fieldf)
							railhoko = 3;
						else if (railhoko == 7 && fieldf)
							railhoko = 0;
						break;
					case 85:
						if (railhoko == 4 && fieldf)
							railhoko = 5;
						else if (railhoko == 1 && fieldf)
							railhoko = 0;
						break;
					case 86:
						if (railhoko == 4 && fieldf)
							railhoko = 6;
						else if (railhoko == 2 && fieldf)
							railhoko = 0;
						break;
					case 87:
						if (railhoko == 4 && fieldf)
							railhoko = 7;
						else if (railhoko == 3 && fieldf)
							railhoko = 0;
						break;
					case 88:
						if (railhoko == 5 && fieldf)
							railhoko = 2;
						else if (railhoko == 6 && fieldf)
							railhoko = 1;
						break;
					case 89:
						if (railhoko == 5 && fieldf)
							railhoko = 3;
						else if (railhoko == 7 && fieldf)
							railhoko = 1;
						break;
					case 90:
						if (railhoko == 5 && fieldf)
							railhoko = 4;
						else if (railhoko == 0 && fieldf)
							railhoko = 1;
						break;
					case 92:
						if (railhoko == 5 && fieldf)
							railhoko = 6;
						else if (railhoko == 2 && fieldf)
							railhoko = 1;
						break;
					case 93:
						if (railhoko == 5 && fieldf)
							railhoko = 7;
						else if (railhoko == 3 && fieldf)
							railhoko = 1;
						break;
					case 94:
						if (railhoko == 6 && fieldf)
							railhoko = 3;
						else if (railhoko == 7 && fieldf)
							railhoko = 2;
						break;
					case 95:
						if (railhoko == 6 && fieldf)
							railhoko = 4;
						else if (railhoko == 0 && fieldf)
							railhoko = 2;
						break;
					case 96:
						if (railhoko == 6 && fieldf)
							railhoko = 5;
						else if (railhoko == 1 && fieldf)
							railhoko = 2;
						break;
					case 98:
						if (railhoko == 6 && fieldf)
							railhoko = 7;
						else if (railhoko == 3 && fieldf)
							railhoko = 2;
						break;
					case 99:
						if (railhoko == 7 && fieldf)
							railhoko = 4;
						else if (railhoko == 0 && fieldf)
							railhoko = 3;
						break;
					case 100:
						if (railhoko == 7 && fieldf)
							railhoko = 5;
						else if (railhoko == 1 && fieldf)
							railhoko = 3;
						break;
					case 101:
						if (railhoko == 7 && fieldf)
							railhoko = 6;
						else if (railhoko == 2 && fieldf)
							railhoko = 3;
						break;
					case 103:
						if (railhoko == 0 && fieldf)
							railhoko = 5;
						else if (railhoko == 1 && fieldf)
							railhoko = 4;
						break;
					case 104:
						if (railhoko == 0 && fieldf)
							railhoko = 6;
						else if (railhoko == 2 && fieldf)
							railhoko = 4;
						break;
					case 105:
						if (railhoko == 0 && fieldf)
							railhoko = 7;
						else if (railhoko == 3 && fieldf)
							railhoko = 4;
						break;
					case 106:
						if (railhoko == 1 && fieldf)
							railhoko = 6;
						else if (railhoko == 2 && fieldf)
							railhoko = 5;
						break;
					case 107:
						if (railhoko == 1 && fieldf)
							railhoko = 7;
						else if (railhoko == 3 && fieldf)
							railhoko = 5;
						break;
					case 108:
						if (railhoko == 2 && fieldf)
							railhoko = 7;
						else if (railhoko == 3 && fieldf)
							railhoko = 6;
						break;
				}

				// Only the even-index (first) value of each pair changes the rail speed.
				for (i = 0; i < loopvec[mltime].Length / 2; i++)
				{
					cvr += loopvec[mltime][i * 2];
				}

				switch (railhoko)
				{
					case 0:
						cvx += cvr;
						break;
					case 1:
						cvx += cvr;
						cvy += cvr;
						break;
					case 2:
						cvy += cvr;
						break;
					case 3:
						cvx -= cvr;
						cvy += cvr;
						break;
					case 4:
						cvx -= cvr;
						break;
					case 5:
						cvx -= cvr;
						cvy -= cvr;
						break;
					case 6:
						cvy -= cvr;
						break;
					case 7:
						cvx += cvr;
						cvy -= cvr;
						break;
				}
			}

			// Applies this tick's (x, y, chip) triples with hit updates. mltime then wraps at
			// mlcnt, e.g. with mlcnt 60 tick 59 is followed by 0.
			for (i = 0; i < loopcchip[mltime].Length / 3; i++)
			{
				SetField(loopcchip[mltime][i * 3], loopcchip[mltime][i * 3 + 1], loopcchip[mltime][i * 3 + 2], true);
			}

			//移動ループカウンタ
			mltime = (mltime + 1) % mlcnt;
		}
	}

	/// <summary>
	/// Its root field supplies the rail chips and the reference position used by Loop.
	/// </summary>
	private Game_FieldBorn flpFB;

	private BGParent flBGP;

	private Game_EnemyBorn enpEB;

	/// <summary>
	/// Initialises the field; Update depends on the references and grids it sets. _fld is read
	/// row-major and must hold at least w * h chips. Chips go in with changehitflag false, so
	/// _fldhit stays exactly as given.
	/// </summary>
	public void FieldBorn(int _id, int _w, int _h, List<int> _fld, List<int> _fldhit, float _x, float _y, int _orderlayer, int _mltimestart, List<int[]> _en, Enum.FieldGoWaits _loopgw, Enum.FieldStraightRails _loopsr, int _mlcnt, float _cvx, float _cvy, List<float[]> _loopvec, List<int[]> _loopcchip)
	{
		flBGP = GetComponent<BGParent>();
		flpFB = GameObject.Find("ScrollParent").transform.Find("FieldParent").GetComponent<Game_FieldBorn>();

		myMC[0] = GameObject.Find("ScrollParent").transform.Find("My_1P").GetComponent<Game_MyCtrl>();
		myMC[1] = GameObject.Find("ScrollParent").transform.Find("My_2P").GetComponent<Game_MyCtrl>();

		enpEB = GameObject.Find("ScrollParent").transform.Find("EnemyParent").GetComponent<Game_EnemyBorn>();

		soundM = GameObject.Find("SoundManager").GetComponent<SoundManager>();

		//フィールド情報

		oldareaflag = false;
		id = _id;

		mltime = 0;
		mlcnt = _mlcnt;

		w = _w;
		h = _h;

		for (int i = 0; i < _fld.Count; i++)
		{
			fld.Add(0);
			fldmuteki.Add(0);
			fldride.Add(false);
		}

		fldhit = new List<int>(_fldhit);

		en = new List<int[]>(_en);

		for (int i = 0; i < en.Count; i++)
		{
			enflag.Add(false);
			enreborn.Add(0);
		}

		loopgw = _loopgw;
		loopsr = _loopsr;
		loopvec = new List<float[]>(_loopvec);
		loopcchip = new List<int[]>(_loopcchip);

		if (loopsr == Enum.FieldStraightRails.Straight)
		{
			firstcvx = _cvx;
			firstcvy = _cvy;
		}
		else
		{
			// Direction comes from the signs. Speed is the magnitude of _cvy, or of _cvx when _cvy
			// is 0, so diagonals take their speed from y. Example: (-1, -1) gives railhoko 5 and
			// speed 1; (3, 0) gives 0 and 3; (0, 0) gives 0 and 0.
			if (_cvy < 0)
			{
				if (_cvx < 0)
				{
					railhoko = 5;
				}
				else if (_cvx == 0)
				{
					railhoko = 6;
				}
				else
				{
					railhoko = 7;
				}

				firstcvr = -_cvy;
			}
			else if (_cvy == 0)
			{
				if (_cvx < 0)
				{
					railhoko = 4;
					firstcvr = -_cvx;
				}
				else
				{
					railhoko = 0;
					firstcvr = _cvx;
				}
			}
			else
			{
				if (_cvx < 0)
				{
					railhoko = 3;
				}
				else if (_cvx == 0)
				{
					railhoko = 2;
				}
				else
				{
					railhoko = 1;
				}

				firstcvr = _cvy;
			}
		}

		//変動変数初期化

		x = _x;
		y = _y;

		// Velocities start at zero. A field in Wait gets its start velocity later, from Update.
		vx = 0;
		vy = 0;
		cvx = 0;
		cvy = 0;
		cvr = 0;

		if (loopgw == Enum.FieldGoWaits.Go)
		{
			if (loopsr == Enum.FieldStraightRails.Straight)
			{
				cvx += firstcvx;
				cvy += firstcvy;
			}
			else
			{
				cvr += firstcvr;

				switch (railhoko)
				{
					case 0:
						cvx += cvr;
						break;
					case 1:
						cvx += cvr;
						cvy += cvr;
						break;
					case 2:
						cvy += cvr;
						break;
					case 3:
						cvx -= cvr;
						cvy += cvr;
						break;
					case 4:
						cvx -= cvr;
						break;
					case 5:
						cvx -= cvr;
						cvy -= cvr;
						break;
					case 6:
						cvy -= cvr;
						break;
					case 7:
						cvx += cvr;
						cvy -= cvr;
						break;
				}
			}
		}

		wheelx = w * 8;
		wheely = h * 8;

		//フィールドを配置

		//背景を用意
		flBGP.ChangeScr(w, h, (int)Game_StageInit.bpal);

		//フィールドと敵の生成を同時に行う
		for (int yy = 0; yy < h; yy++)
		{
			// Goal objects spawn for chips 8 (argument 1) and 9 (argument 0), and in default
			// palettes also for 15 and 16. The spawn point is the cell centre three cells up, e.g.
			// cell (2, 5) gives (40, 40).
			for (int xx = 0; xx < w; xx++)
			{
				//フィールドを配置！
				SetField(xx, yy, _fld[yy * w + xx], false);

				switch (Game_StageInit.bpal)
				{
					case Enum.FieldPalletes.Entrance:
						break;

					case Enum.FieldPalletes.Mech:

						if (_fld[yy * w + xx] == 8)
						{
							enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Goal, gameObject, xx * 16 + 8, (yy - 3) * 16 + 8, new GameObject[] { null, null }, new[] { 1f }, false);
						}

						if (_fld[yy * w + xx] == 9)
						{
							enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Goal, gameObject, xx * 16 + 8, (yy - 3) * 16 + 8, new GameObject[] { null, null }, new[] { 0f }, false);
						}

						break;

					case Enum.FieldPalletes.Out:

						if (_fld[yy * w + xx] == 8)
						{
							enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Goal, gameObject, xx * 16 + 8, (yy - 3) * 16 + 8, new GameObject[] { null, null }, new[] { 1f }, false);
						}

						if (_fld[yy * w + xx] == 9)
						{
							enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Goal, gameObject, xx * 16 + 8, (yy - 3) * 16 + 8, new GameObject[] { null, null }, new[] { 0f }, false);
						}


						break;

					default:

						if (_fld[yy * w + xx] == 8 || _fld[yy * w + xx] == 15)
						{
							enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Goal, gameObject, xx * 16 + 8, (yy - 3) * 16 + 8, new GameObject[] { null, null }, new[] { 1f }, false);
						}

						if (_fld[yy * w + xx] == 9 || _fld[yy * w + xx] == 16)
						{
							enpEB.EnemyBorn(-1, null, -1, Enum.EnemyNums.Goal, gameObject, xx * 16 + 8, (yy - 3) * 16 + 8, new GameObject[] { null, null }, new[] { 0f }, false);
						}
						break;
				}
			}
		}

		// Draw order is offset by 250 from the given layer.
		flBGP.PrioBG(_orderlayer + 250);



		//移動ループ進度
		if (loopgw == Enum.FieldGoWaits.Go)
		{
			// Runs the motion _mltimestart times, so the field starts mid-cycle as if it had
			// already moved. Timed once-effects and sounds are not run here.
			for (int i = 0; i < _mltimestart; i++)
			{
				vx = 0;
				vy = 0;
				Loop(true);
				vx += cvx;
				vy += cvy;
				x += vx;
				y += vy;
			}

			vx = 0;
			vy = 0;
		}
		else
		{
			// A waiting field only sets its script position; mlcnt must be nonzero for the modulo.
			mltime = _mltimestart % mlcnt;
		}

		UpdatePos();
	}

	private SoundManager soundM;

	//---数値---

	//-設定-

	public void SetOldAreaFlag(bool val)
	{
		oldareaflag = val;
	}

	public void SetID(int val)
	{
		id = val;
	}

	public void SetMoveLoopTime(int val)
	{
		mltime = val;
	}

	public void SetMoveLoopCount(int val)
	{
		mlcnt = val;
	}

	public void SetFieldW(int val)
	{
		w = val;
	}

	public void SetFieldH(int val)
	{
		h = val;
	}

	/// <summary>
	/// Writes and redraws the chip. With changehitflag set, chip 0 clears the hit and other chips
	/// below 7 set it to 15; chips 7 and above keep the existing hit. Out-of-range cells are
	/// ignored.
	/// </summary>
	public void SetField(int x, int y, int val, bool changehitflag)
	{
		if (0 <= x && x < w && 0 <= y && y < h)
		{
			fld[y * w + x] = val;

			flBGP.SetChip(x, y, val, 1f, 1f, 1f);

			if (changehitflag == true && val < 7)
			{
				if (val == 0)
				{
					SetFieldHit(x, y, 0);
				}
				else
				{
					SetFieldHit(x, y, 15);
				}
			}
		}
	}

	/// <summary>
	/// The bounded setters below drop out-of-range cells without effect.
	/// </summary>
	public void SetFieldMuteki(int x, int y, int val)
	{
		if (0 <= x && x < w && 0 <= y && y < h)
		{
			fldmuteki[y * w + x] = val;
		}
	}

	public void SetFieldHit(int x, int y, int val)
	{
		if (0 <= x && x < w && 0 <= y && y < h)
		{
			fldhit[y * w + x] = val;
		}
	}

	public void SetFieldRide(int x, int y, bool val)
	{
		if (0 <= x && x < w && 0 <= y && y < h)
		{
			fldride[y * w + x] = val;
		}
	}


	/// <summary>
	/// No bounds check: pt must be below the enemy record count.
	/// </summary>
	public void SetEnemyFlag(int pt, bool val)
	{
		enflag[pt] = val;
	}

	public void SetEnemyReborn(int pt, int val)
	{
		enreborn[pt] = val;
	}

	/// <summary>
	/// The array is stored and its counter decremented in place, so the caller's array changes too.
	/// </summary>
	public void AddOnceVec(float[] val)
	{
		oncevec.Add(val);
	}

	public void AddOnceChangeChip(int[] val)
	{
		oncecchip.Add(val);
	}

	/// <summary>
	/// Loop removes cvr along the direction stored here, so cvx and cvy are expected to match it.
	/// </summary>
	public void SetRailHoko(int val)
	{
		railhoko = val;
	}

	public void SetPosX(float val)
	{
		x = val;
	}

	public void SetPosY(float val)
	{
		y = val;
	}

	public void SetVecX(float val)
	{
		vx = val;
	}

	public void SetVecY(float val)
	{
		vy = val;
	}


	/// <summary>
	/// In rail mode Loop adds and subtracts cvr projections on top of this value every tick.
	/// </summary>
	public void SetCVecX(float val)
	{
		cvx = val;
	}

	public void SetCVecY(float val)
	{
		cvy = val;
	}

	public void SetCVecR(float val)
	{
		cvr = val;
	}

	//-取得-

	public bool GetOldAreaFlag()
	{
		return oldareaflag;
	}

	public int GetID()
	{
		return id;
	}

	public int GetMoveLoopTime()
	{
		return mltime;
	}

	public int GetMoveLoopCount()
	{
		return mlcnt;
	}

	public int GetFieldW()
	{
		return w;
	}

	public int GetFieldH()
	{
		return h;
	}

	/// <summary>
	/// Outside the grid it returns 0, the same value as an empty chip, so edges read as empty.
	/// </summary>
	public int GetField(int x, int y)
	{
		if (0 <= x && x < w && 0 <= y && y < h)
		{
			return fld[y * w + x];
		}
		else
		{
			return 0;
		}
	}

	public int GetFieldMuteki(int x, int y)
	{
		if (0 <= x && x < w && 0 <= y && y < h)
		{
			return fldmuteki[y * w + x];
		}
		else
		{
			return 0;
		}
	}

	public int GetFieldHit(int x, int y)
	{
		if (0 <= x && x < w && 0 <= y && y < h)
		{
			return fldhit[y * w + x];
		}
		else
		{
			return 0;
		}
	}

	public bool GetFieldRide(int x, int y)
	{
		if (0 <= x && x < w && 0 <= y && y < h)
		{
			return fldride[y * w + x];
		}
		else
		{
			return false;
		}
	}

	public int GetEnemyCount()
	{
		return en.Count;
	}

	public int GetEnemyID(int pt)
	{
		return en[pt][0];
	}

	public int GetEnemyNum(int pt)
	{
		return en[pt][1];
	}

	public int GetEnemyX(int pt)
	{
		return en[pt][2];
	}

	public int GetEnemyY(int pt)
	{
		return en[pt][3];
	}

	public int GetEnemyAction0(int pt)
	{
		return en[pt][4];
	}

	public int GetEnemyAction1(int pt)
	{
		return en[pt][5];
	}

	public int GetEnemyAction2(int pt)
	{
		return en[pt][6];
	}

	public int GetEnemyAction3(int pt)
	{
		return en[pt][7];
	}

	public int GetEnemyAction4(int pt)
	{
		return en[pt][8];
	}

	public int GetEnemyAction5(int pt)
	{
		return en[pt][9];
	}

	/// <summary>
	/// Any nonzero value in slot 10 counts as having a key.
	/// </summary>
	public bool GetEnemyHaveKey(int pt)
	{
		if (en[pt][10] == 0)
		{
			return false;
		}
		else
		{
			return true;
		}
	}


	public bool GetEnemyFlag(int pt)
	{
		return enflag[pt];
	}

	public int GetEnemyReborn(int pt)
	{
		return enreborn[pt];
	}

	public int GetRailHoko()
	{
		return railhoko;
	}

	/// <summary>
	/// Position in pixel units, before the 0.005 scaling in UpdatePos.
	/// </summary>
	public float GetPosX()
	{
		return x;
	}

	public float GetPosY()
	{
		return y;
	}

	public float GetVecX()
	{
		return vx;
	}

	public float GetVecY()
	{
		return vy;
	}

	public float GetCVecX()
	{
		return cvx;
	}

	public float GetCVecY()
	{
		return cvy;
	}

	public float GetCVecR()
	{
		return cvr;
	}
}
