/*
 * Tile-grid collision for a player or an enemy against every field layer. SpHitBG takes the
 * current position, velocity and probe rectangle, finds the resolved position and new speeds, and
 * writes them into the public ret_ fields. It also applies side effects such as damage, death,
 * conveyor pickup and ledge behaviour. SetEC must run first, because it caches the field
 * container, both player controllers, the warp judge and the sound manager that the other methods
 * use. SpHitBG_Card and SpHitBG_Point read the hit bits of one tile cell at a world point, and
 * SpHitBG calls SpHitBG_Point for beam-enemy wall decisions. SpHitBG_Shinsharin moves a crawler
 * around the faces of one layer, and DamagePlayer and KillZako are the shared outcome paths; since
 * these also write ret_ fields, results should be read only after the outer call returns.
 */
using UnityEngine;

/// <summary>
/// One instance serves either the enemy given to SetEC or one of the two players. Results come back
/// through the public ret_ fields rather than return values, so each call overwrites the previous
/// call's results.
/// </summary>
public class Game_SpHitBG : MonoBehaviour
{
	
	//------------------------------------------------
	//　　変数
	//------------------------------------------------

	// 返り値　自分
	public float ret_x;				// 自分-x
	/// <summary>
	/// SpHitBG sets ret_x and ret_y to the resolved position ax/ay. The vx/vy and cvx/cvy outputs
	/// start as copies of the inputs and change only where a contact rule applies.
	/// </summary>
	public float ret_y;				// 自分-y
	public float ret_vx;			// 自分-vx
	public float ret_vy;			// 自分-vy
	public float ret_cvx;			// 自分-cvx
	public float ret_cvy;			// 自分-cvy
	/// <summary>
	/// Field the object stands on after the call: the floor field's GameObject on landing,
	/// otherwise the input layer.
	/// </summary>
	public GameObject ret_layer;	// 足場-layerobj
	/// <summary>
	/// Facing sign, +1 or -1. Hazard walls, enemy wall bounces and cliff rules set it.
	/// </summary>
	public int ret_hoko = 1;		// 自分-方向
	/// <summary>
	/// Written only by SpHitBG_Shinsharin: 0 on a floor, 1 on a ceiling, 2 or 3 on a wall, as its
	/// face rules choose.
	/// </summary>
	public int ret_sidewall;		// 自分-壁ずりの面
	public Enum.MyJumps ret_jump;	// 自分-jump
	/// <summary>
	/// Conveyor code taken from the floor tile (-1, -2, 1 or 2). It keeps the input value when no
	/// conveyor floor is stood on.
	/// </summary>
	public int ret_conv;			// 自分-convエレベーター効果
	/// <summary>
	/// Element 0 is true when a floor contact was resolved and element 1 when a ceiling contact
	/// was. SpHitBG replaces the array on every call.
	/// </summary>
	public bool[] ret_verhitrecord = new bool[2];	// 垂直接触記録
	/// <summary>
	/// ret_canstand and ret_cansit are written only for the two players.
	/// </summary>
	public bool ret_canstand;		// 自分立てるフラグ
	public bool ret_cansit;			// 自分座れるフラグ
	/// <summary>
	/// Set by SpHitBG_Shinsharin to true when a face change happened during the call.
	/// </summary>
	public bool ret_rotchangeflag;	// 見た目変更フラグ

	// フィールド生成スクリプト取得用
	private Game_FieldBorn flpFB;

	// 敵生成スクリプト取得用
	private Game_EnemyBorn enpEB;
	/// <summary>
	/// Enemy controller passed to SetEC. It is read on every non-player path, so it must be set
	/// before SpHitBG runs for an enemy.
	/// </summary>
	private Game_EnemyCtrl enEC;	// 自分

	/// <summary>
	/// A player num maps to index -(int)num - 1, which must be 0 or 1 here. Enemy cliff rules also
	/// index this array with enEC.GetTarget().
	/// </summary>
	private Game_MyCtrl[] myMC = new Game_MyCtrl[2];

	private Game_WarpJudge bgWJ;
	private SoundManager soundM;


	//------------------------------------------------
	//　　カードTRIGGER判定
	//------------------------------------------------
	public bool SpHitBG_Card(float x, float y)
	{
		// Returns true as soon as any field's cell at the world point has any of bits 0–3 set and
		// bit 4 clear. Later fields are not checked after a match.
		int i;
		Game_FieldCtrl[] flpFC = flpFB.GetFieldArray();
		for (i = 0; i < flpFC.Length; ++i)
		{
			// 場所を計算
			int tx;
			int ty;
			// Field ID 0 clamps the cell to its grid, while other fields pass the raw cell, which
			// can be negative or past the edge.
			if (flpFC[i].GetID() == 0)
			{
				// With posX 32 and x 100, (100 - 32) / 16 = 4.25 floors to column 4. With x 10 the
				// result is -1.375, which floors to -2 and clamps to 0.
				tx = (int)Mathf.Min(Mathf.Max(0, Mathf.Floor((x - flpFC[i].GetPosX()) / 16)), flpFC[i].GetFieldW() - 1);
				ty = (int)Mathf.Min(Mathf.Max(0, Mathf.Floor((y - flpFC[i].GetPosY()) / 16)), flpFC[i].GetFieldH() - 1);
			}
			else
			{
				tx = (int)Mathf.Floor((x - flpFC[i].GetPosX()) / 16);
				ty = (int)Mathf.Floor((y - flpFC[i].GetPosY()) / 16);
			}

			int hit = flpFC[i].GetFieldHit(tx, ty);
			if ((hit & 15) != 0 && (hit & 16) == 0)
			{
				return true;
			}

		}
		// No field matched; this is also the result when the field array is empty.
		return false;
	}



	//------------------------------------------------
	//　　点TRIGGER判定
	//------------------------------------------------
	public int SpHitBG_Point(GameObject layer, float x, float y)
	{
		// Uses the same cell mapping as SpHitBG_Card but for one given layer, and returns the raw
		// hit bits so the caller can test any mask. The layer must carry a Game_FieldCtrl.
		Game_FieldCtrl flpFC = layer.GetComponent<Game_FieldCtrl>();

		// 場所を計算
		int tx;
		int ty;
		if (flpFC.GetID() == 0)
		{
			tx = (int)Mathf.Min(Mathf.Max(0, Mathf.Floor((x - flpFC.GetPosX()) / 16)), flpFC.GetFieldW() - 1);
			ty = (int)Mathf.Min(Mathf.Max(0, Mathf.Floor((y - flpFC.GetPosY()) / 16)), flpFC.GetFieldH() - 1);
		}
		else
		{
			tx = (int)Mathf.Floor((x - flpFC.GetPosX()) / 16);
			ty = (int)Mathf.Floor((y - flpFC.GetPosY()) / 16);
		}

		int hit = flpFC.GetFieldHit(tx, ty);

		return hit;
	}



	//========================================================
	//　　スペシャル　当たり判定
	//====　　　　　　　　　　　　　　　　　　　　　　　　====
	//--------------------------------------------------------
	//　　移動、落下
	//--------------------------------------------------------	
	public void SpHitBG(Enum.EnemyNums num, float x, float y, float vx, float vy, float cvx, float cvy, GameObject layer, int hoko, Enum.MyJumps jump, int conv, float[] bghitx_i, float[] bghity_i,  float obhitx, float obhity, float obhitw, float obhith, bool borningflag)
	{

		//------------------------------------------------
		//　　各種初期化
		//------------------------------------------------
		int t;				// 走査用カウンタ



		// フラグメント＆フィールドデータ取得
		Game_FieldCtrl[] flpFC = flpFB.GetFieldArray();

		//------------------------------------------------
		//　　等速度直線接続床フラグ
		//------------------------------------------------
		bool svel = false;
		// SpHitBG resolves one movement step: it probes every field at the old and new positions,
		// finds the nearest floor, ceiling and wall faces, snaps ax/ay to them, and then applies
		// per-kind reactions. svel marks standing on an Enemy-tagged object; later it blocks the
		// switch to Jump when no floor is found, because such support is never found among the
		// field tiles.
		if(jump != Enum.MyJumps.Jump && layer != null && layer.tag == "Enemy")
		{
			svel = true;
		}


		//------------------------------------------------
		//　　核心のための下準備
		//------------------------------------------------
		ret_x = x;
		// The defaults are the unchanged inputs, and later steps overwrite only what a contact
		// changes.
		ret_y = y;
		ret_vx = vx;
		ret_vy = vy;
		ret_cvx = cvx;
		ret_cvy = cvy;
		ret_layer = layer;
		ret_hoko = hoko;
		ret_jump = jump;
		ret_conv = conv;

		float ax;				// 自分-ax
		float ay;				// 自分-ay
		float dx;				// 自分-dx
		float dy;				// 自分-dy
		float cax;				// 自分-cax
		// ax/ay is the candidate position after this frame's velocity. Screen clips and face
		// contacts replace it.
		ax = x + vx;
		ay = y + vy;
		// dx/dy hold the motion of the Field being stood on. They are zero when jumping or when
		// not on a Field.
		if (jump == Enum.MyJumps.Jump)		// 足場があり、加速度があるとき(ジャンプ対応)
		{
			dx = 0;
			dy = 0;
			cax = 0;
		}
		else if (layer != null && layer.tag == "Field")		// フィールドの場合
		{
			dx = layer.GetComponent<Game_FieldCtrl>().GetVecX();
			dy = layer.GetComponent<Game_FieldCtrl>().GetVecY();

			float fcx = layer.GetComponent<Game_FieldCtrl>().GetPosX();

			cax = layer.GetComponent<Game_FieldCtrl>().GetPosX();
		}
		else	// それ以外の場合
		{
			dx = 0;
			dy = 0;
			cax = 0;
		}


		//------------------------------------------------
		//　　水平接触判定の下準備（方法は先着順）
		//------------------------------------------------
		int[] whit = { -2, -2, -2, -2 };				// Hitフィールド番号、先着記録用
		// Slots in whit and hhit: 0 is the floor below, 1 the ceiling above, 2 a wall on the left
		// and 3 a wall on the right. A value of -2 means no contact, -1 a screen-edge clip, and 0
		// or more a field index. hhit is the resolved contact; whit records the first field whose
		// face is nearest in that direction regardless of movement, and it feeds the crush checks.
		int[] hhit = { -2, -2, -2, -2 };				// Hitフィールド番号
		// convhit and tconv record a conveyor floor. convx is a ledge direction, +1 or -1, set
		// when only an end probe supports the body or when walking off a Field.
		int convhit = -2;				// コンベアーのHitフィールド番号
		int tconv = 0;					// コンベアー
		int convx = 0;					// 段差の向き

		// Nearest face per field: hh is the floor top, hl the ceiling bottom, wh the left wall's
		// right face and wl the right wall's left face. The sentinels start 80 units away; a value
		// within 64 counts as found. hhits, hhitn, whits and whitn keep which probe slot found
		// each face.
		float[] hh = new float[flpFC.Length];				// Hitフィールド縦
		float[] hl = new float[flpFC.Length];				// Hitフィールド横
		float[] wh = new float[flpFC.Length];				// Hitフィールド縦、壁ずり用
		float[] wl = new float[flpFC.Length];				// Hitフィールド横、壁ずり用
		int[] hhits = new int[flpFC.Length];				// Hitフィールド縦判断に使用
		int[] hhitn = new int[flpFC.Length];				// Hitフィールド横判断に使用
		int[] whits = new int[flpFC.Length];				// Hitフィールド縦壁ずり判断に使用
		int[] whitn = new int[flpFC.Length];				// Hitフィールド横壁ずり判断に使用
		int[] hitdata = new int[flpFC.Length];			// Hitフィールドヒットごとのデータ（便宜上）
		for (t = 0; t < flpFC.Length; ++t)
		{
			hh[t] = y - 80;
			hl[t] = y + 80;
			wh[t] = x - 80;
			wl[t] = x + 80;

			hitdata[t] = -1;
		}
		int swidth = 16;		// ラインの太さ(横)
		int sheight = 16;		// ラインの太さ(縦)
		// sborder is the number of probes per side: roughly the body extent in 16-unit tiles plus
		// one, and at least 3. Example: if the bottom and top midpoints are 40 apart and that term
		// is the largest, ceil(40/16) + 1 = 4, which is then raised to 5.
		int sborder = Mathf.Max(new int[] { Mathf.CeilToInt(Mathf.Abs(Mathf.Ceil((bghitx_i[4] + bghitx_i[5]) / 2) - Mathf.Ceil((bghity_i[6] + bghity_i[7]) / 2)) / swidth) + 1,		// 少なくとも四つ角以上確保
											Mathf.CeilToInt(Mathf.Abs(Mathf.Ceil((bghity_i[0] + bghity_i[1]) / 2) - Mathf.Ceil((bghity_i[2] + bghity_i[3]) / 2)) / sheight) + 1,
											3 });
		// With an odd count, the midpoint, two ends and (sborder - 3) / 2 inward pairs fill
		// exactly sborder slots. With 4, no pair is added and the fourth slot of each side stays
		// 0.
		if (sborder % 2 == 0) sborder++;	// 真ん中一ピクセルが欠けないように偶数の場合は+1

		// hitx/hity hold probe offsets from the origin. Side t (0 bottom, 1 top, 2 left, 3 right)
		// occupies slots t*sborder up to t*sborder + sborder - 1, and the last two slots are extra
		// foot probes.
		float[] hitx = new float[(4 * sborder) + 2];
		float[] hity = new float[(4 * sborder) + 2];
		for (t = 0; t < 4; ++t)
		{
			// 真ん中
			hitx[(t * sborder) + 0] = Mathf.Ceil((bghitx_i[(t * 2) + 0] + bghitx_i[(t * 2) + 1]) / 2);
			// 両端
			hitx[(t * sborder) + 1] = bghitx_i[(t * 2) + 0];
			hitx[(t * sborder) + 2] = bghitx_i[(t * 2) + 1];
			// 中間部十六ピクセル時点
			for (int i = 0; i < (sborder - 3) / 2; ++i)
			{
				// The bottom and top sides step x inward 16 units from each end, clamped so the
				// two ends never cross. The left and right sides keep x and step y instead.
				// Example with ends 0 and 40 and sborder 5: the slots are 20, 0, 40, 16 and 24.
				if (t < 2)
				{
					hitx[(t * sborder) + 3 + (i * 2)] = Mathf.Min(bghitx_i[(t * 2) + 0] + ((i + 1) * sheight), bghitx_i[(t * 2) + 1]);
					hitx[(t * sborder) + 3 + (i * 2) + 1] = Mathf.Max(bghitx_i[(t * 2) + 1] - ((i + 1) * sheight), bghitx_i[(t * 2) + 0]);
				}
				else
				{
					hitx[(t * sborder) + 3 + (i * 2)] = bghitx_i[(t * 2) + 0];
					hitx[(t * sborder) + 3 + (i * 2) + 1] = bghitx_i[(t * 2) + 1];
				}
			}
		}
		// 追加ちょっと足元
		hitx[(4 * sborder) + 0] = (bghitx_i[8]);
		// Extra probes: slot 4*sborder is the separate point at index 8, and slot 4*sborder + 1 is
		// the bottom midpoint raised 12 units.
		hitx[(4 * sborder) + 1] = Mathf.Ceil((bghitx_i[0] + bghitx_i[1]) / 2);
		for (t = 0; t < 4; ++t)
		{
			// 真ん中
			hity[(t * sborder) + 0] = Mathf.Ceil((bghity_i[(t * 2) + 0] + bghity_i[(t * 2) + 1]) / 2);
			// 両端
			hity[(t * sborder) + 1] = bghity_i[(t * 2) + 0];
			hity[(t * sborder) + 2] = bghity_i[(t * 2) + 1];
			// 中間部十六ピクセル時点
			for (int i = 0; i < (sborder - 3) / 2; ++i)
			{
				if (t < 2)
				{
					hity[(t * sborder) + 3 + (i * 2)] = bghity_i[(t * 2) + 0];
					hity[(t * sborder) + 3 + (i * 2) + 1] = bghity_i[(t * 2) + 1];
				}
				else
				{
					hity[(t * sborder) + 3 + (i * 2)] = Mathf.Min(bghity_i[(t * 2) + 0] + ((i + 1) * swidth), bghity_i[(t * 2) + 1]);
					hity[(t * sborder) + 3 + (i * 2) + 1] = Mathf.Max(bghity_i[(t * 2) + 1] - ((i + 1) * swidth), bghity_i[(t * 2) + 0]);
				}
			}
		}
		// 追加ちょっと足元
		hity[(4 * sborder) + 0] = (bghity_i[8]);
		hity[(4 * sborder) + 1] = Mathf.Ceil((bghity_i[0] + bghity_i[1]) / 2) + 12;

		// Hitフィールド番号記録用
		int[,] hx = new int[flpFC.Length, (4 * sborder) + 2];
		// hx/hy is the cell of each probe at the previous position, relative to where each field
		// was last frame; nx/ny is the cell at the candidate position relative to the field now.
		// Floors and ceilings are read at (hx, ny) and walls at (nx, hy), so each axis is tested
		// with only its own motion.
		int[,] hy = new int[flpFC.Length, (4 * sborder) + 2];
		int[,] nx = new int[flpFC.Length, (4 * sborder) + 2];
		int[,] ny = new int[flpFC.Length, (4 * sborder) + 2];

		// 情報作成
		for (t = 0; t < flpFC.Length; ++t)
		{
			float vecx = flpFC[t].GetVecX();
			float vecy = flpFC[t].GetVecY();
			float posx = flpFC[t].GetPosX();
			float posy = flpFC[t].GetPosY();
			float cqx = posx;
			float cqy = posy;
			float cx = x + vx;
			float cy = y + vy;
			float ex = x;
			float ey = y;


			// Outside spawning, the previous position is measured against the field's last place
			// (pos - vec), so a moving field sweeping into the body registers. The field being
			// stood on is exempt unless jumping, and for every other field the rider's own carry
			// dx/dy is removed.
			if (borningflag == false)
			{
				if (jump == Enum.MyJumps.Jump)		// 足場があり、加速度があるとき(ジャンプ対応)
				{
					cqx -= vecx;
					cqy -= vecy;
				}
				else if (flpFC[t].gameObject != layer)		// 足場以外のフィールドに乗っている時
				{
					cqx -= vecx;
					cqy -= vecy;

					ex -= dx;
					ey -= dy;
				}
			}

			// Field 0 clamps cells to its grid; the other fields keep raw, possibly out-of-range
			// cells.
			if (t == 0)
			{
				for (int i = 0; i < (4 * sborder) + 2; ++i)
				{
					hx[t, i] = (int)Mathf.Min(Mathf.Max(0, Mathf.Floor(((ex + hitx[i]) - cqx) / 16)), flpFC[t].GetFieldW() - 1);
					hy[t, i] = (int)Mathf.Min(Mathf.Max(0, Mathf.Floor(((ey + hity[i]) - cqy) / 16)), flpFC[t].GetFieldH() - 1);
					nx[t, i] = (int)Mathf.Min(Mathf.Max(0, Mathf.Floor(((cx + hitx[i]) - posx) / 16)), flpFC[t].GetFieldW() - 1);
					ny[t, i] = (int)Mathf.Min(Mathf.Max(0, Mathf.Floor(((cy + hity[i]) - posy) / 16)), flpFC[t].GetFieldH() - 1);
				}
			}
			else
			{
				for (int i = 0; i < (4 * sborder) + 2; ++i)
				{
					hx[t, i] = (int)Mathf.Floor(((ex + hitx[i]) - cqx) / 16);
					hy[t, i] = (int)Mathf.Floor(((ey + hity[i]) - cqy) / 16);
					nx[t, i] = (int)Mathf.Floor(((cx + hitx[i]) - posx) / 16);
					ny[t, i] = (int)Mathf.Floor(((cy + hity[i]) - posy) / 16);
				}
			}
		}
		
		//------------------------------------------------
		//　特殊タイプ判定
		//------------------------------------------------
		// pull:床押し戻し判定 pwth:壁押し戻し判定 ride:水平床積載判定 md:モード
		bool pull;
		bool pwth;
		bool ride;
		Enum.BGHitTypes[,,] md;
		// 床超えない
		pull = true;
		// For the listed kinds pull is false. The wall searches then skip the test that the
		// opposite wall slot is clear, and floor or ceiling contacts move ay only when the motion
		// is strictly into the face.
		switch (num)
		{
		case Enum.EnemyNums.Pe_Jab: case Enum.EnemyNums.Pe_Straight: case Enum.EnemyNums.Pe_Hook:
		case Enum.EnemyNums.Pe_Wave:
		case Enum.EnemyNums.Ee_ShotS: case Enum.EnemyNums.Ee_ShotFP: case Enum.EnemyNums.Ee_ShotB:
		case Enum.EnemyNums.Ee_ShotFD: case Enum.EnemyNums.Ee_ShotW:
		case Enum.EnemyNums.Ee_LaserS: case Enum.EnemyNums.Ee_LaserL:
		case Enum.EnemyNums.Ee_BlockBig: case Enum.EnemyNums.Ee_BlockPiece: case Enum.EnemyNums.Ee_BlockMini:
		case Enum.EnemyNums.Ee_Wave:
		case Enum.EnemyNums.Ee_WingHor: case Enum.EnemyNums.Ee_WingVer:
		case Enum.EnemyNums.Ee_SawS: case Enum.EnemyNums.Ee_SawFP: case Enum.EnemyNums.Ee_SawB: case Enum.EnemyNums.Ee_SawFD:
		case Enum.EnemyNums.Ee_SawW:
		case Enum.EnemyNums.Ee_Fire: case Enum.EnemyNums.Ee_Drill: case Enum.EnemyNums.Ee_Lightning:
			pull = false;
			break;
		// 通常
		default:
			break;
		}
		// 壁超えない
		pwth = true;
		// For the listed kinds pwth is false. The floor and ceiling searches then skip the
		// opposite-slot test, and a wall contact moves ax only when the motion is strictly into
		// the wall. Ee_ShotB and Ee_SawB appear in the pull list but not in this one.
		switch (num)
		{
		case Enum.EnemyNums.Pe_Jab: case Enum.EnemyNums.Pe_Straight: case Enum.EnemyNums.Pe_Hook:
		case Enum.EnemyNums.Pe_Wave:
		case Enum.EnemyNums.Ee_ShotS: case Enum.EnemyNums.Ee_ShotFP: case Enum.EnemyNums.Ee_ShotFD:
		case Enum.EnemyNums.Ee_ShotW:
		case Enum.EnemyNums.Ee_LaserS: case Enum.EnemyNums.Ee_LaserL:
		case Enum.EnemyNums.Ee_BlockBig: case Enum.EnemyNums.Ee_BlockPiece: case Enum.EnemyNums.Ee_BlockMini:
		case Enum.EnemyNums.Ee_Wave:
		case Enum.EnemyNums.Ee_WingHor: case Enum.EnemyNums.Ee_WingVer:
		case Enum.EnemyNums.Ee_SawS: case Enum.EnemyNums.Ee_SawFP: case Enum.EnemyNums.Ee_SawFD:
		case Enum.EnemyNums.Ee_SawW:
		case Enum.EnemyNums.Ee_Fire: case Enum.EnemyNums.Ee_Drill: case Enum.EnemyNums.Ee_Lightning:
			pwth = false;
			break;
		// 通常
		default:
			break;
		}
		// 水平床積載＆感受不可
		ride = true;
		// ride true lets bit-4 cells count as solid and enables the raised-floor checks. Both
		// switches clear it, so a kind in either list never rides.
		switch (num)
		{
		case Enum.EnemyNums.Hecchi:
		case Enum.EnemyNums.SenkuusuiA: case Enum.EnemyNums.SenkuusuiB:
		case Enum.EnemyNums.SenshasuiA: case Enum.EnemyNums.SenshasuiB:
		case Enum.EnemyNums.Pe_Jab: case Enum.EnemyNums.Pe_Straight: case Enum.EnemyNums.Pe_Hook:
		case Enum.EnemyNums.Pe_Wave:
			ride = false;
			break;
		default:
			break;
		}
		// ビーム床超えない
		switch (num)
		{
		case Enum.EnemyNums.Ee_ShotS: case Enum.EnemyNums.Ee_ShotW:
		case Enum.EnemyNums.Ee_LaserS: case Enum.EnemyNums.Ee_LaserL:
		case Enum.EnemyNums.Ee_BlockBig: case Enum.EnemyNums.Ee_BlockPiece: case Enum.EnemyNums.Ee_BlockMini:
		case Enum.EnemyNums.Ee_Wave:
		case Enum.EnemyNums.Ee_WingHor: case Enum.EnemyNums.Ee_WingVer:
		case Enum.EnemyNums.Ee_SawS:
		case Enum.EnemyNums.Ee_SawW:
		case Enum.EnemyNums.Ee_Fire: case Enum.EnemyNums.Ee_Drill:
			ride = false;
			break;
		// 通常
		default:
			break;
		}
		// 一般敵クリッパー
		bool zmth = false;
		// zmth lets hazard tiles kill enemies whose kind number is at most 73, except SphereRoll.
		// pmth lets crushing between fields kill any kind up to 73.
		if((int)num <= 73 && num != Enum.EnemyNums.SphereRoll)
		{
			zmth = true;
		}
		// 圧死対象
		bool pmth = false;
		if((int)num <= 73)
		{
			pmth = true;
		}
		// md[field, offset, probe] is Horizon when the probe's cell, shifted by the offset, has
		// the side's bit. The offsets are 0 none, 1 y+1, 2 y-1, 3 x+1 and 4 x-1; unmarked entries
		// stay at the enum default 0.
		md = new Enum.BGHitTypes[flpFC.Length, 5, (4 * sborder) + 1];
		bool[,,] spth = new bool[flpFC.Length, 2, sborder];
		bool[,] spwh = new bool[flpFC.Length, sborder];
		for (int i = 0; i < flpFC.Length; ++i)
		{
			int movex = 0;
			int movey = 0;
			int hit = 0;
			int cg = 0;
			int lyer = 0;

			//------------------------------------------------
			//　　矩形検査
			//------------------------------------------------
			// 上下左右四パターンの軌跡をそれぞれ調べる

			if (ride == true)
			{
				// spwh marks bottom probes whose cell has bit 5 (0x20). Only those probes get the
				// bit-4 test one row up below.
				movex = 0;
				movey = 0;
				cg = 0x20;
				for (lyer = 0; lyer < sborder; ++lyer)
				{
					hit = flpFC[i].GetFieldHit(hx[i, lyer] + movex, ny[i, lyer] + movey);
					if ((hit & cg) != 0)
					{
						spwh[i, lyer] = true;
					}
				}
			}

			for (int mvn = 0; mvn < 5; ++mvn)
			{
				switch (mvn)
				{
				case 0:
					movex = 0;
					movey = 0;
					break;
				case 1:
					movex = 0;
					movey = 1;
					break;
				case 2:
					movex = 0;
					movey = -1;
					break;
				case 3:
					movex = 1;
					movey = 0;
					break;
				case 4:
					movex = -1;
					movey = 0;
					break;
				}

				for (lyer = 0; lyer < (4 * sborder); ++lyer)
				{
					// Each side tests its own bit: bottom 1, top 2, left 4 and right 8.
					switch (lyer / sborder)
					{
					case 0:
						hit = flpFC[i].GetFieldHit(hx[i, lyer] + movex, ny[i, lyer] + movey);
						cg = 0x1;
						break;
					case 1:
						hit = flpFC[i].GetFieldHit(hx[i, lyer] + movex, ny[i, lyer] + movey);
						cg = 0x2;
						break;
					case 2:
						hit = flpFC[i].GetFieldHit(nx[i, lyer] + movex, hy[i, lyer] + movey);
						cg = 0x4;
						break;
					case 3:
						hit = flpFC[i].GetFieldHit(nx[i, lyer] + movex, hy[i, lyer] + movey);
						cg = 0x8;
						break;
					}

					// A bit-4 cell counts only when ride is true; otherwise the body passes
					// through it.
					if (((hit & 0x10) == 0 || ride == true) && (hit & cg) != 0)
					{
						md[i, mvn, lyer] = Enum.BGHitTypes.Horizon;	// 床
					}
				}
			}

			if (ride == true)
			{
				for (int sp = 0; sp < 2; ++sp)
				{
					switch (sp)
					{
					case 0:
						movex = 0;
						movey = 0;
						break;
					case 1:
						movex = 0;
						movey = 1;
						break;
					}

					for (lyer = 0; lyer < sborder; ++lyer)
					{
						// spth[., 0, .] is bit 4 at the probe itself, tested for every bottom
						// probe. spth[., 1, .] is bit 4 one row up, tested only where spwh is set.
						if (sp == 0 || spwh[i, lyer] == true)
						{
							hit = flpFC[i].GetFieldHit(hx[i, lyer] + movex, ny[i, lyer] + movey);
							cg = 0x10;

							if ((hit & cg) != 0)
							{
								spth[i, sp, lyer] = true;
							}
						}
					}
				}
			}
		}
		//------------------------------------------------
		//　　核心
		//------------------------------------------------
		if (num == Enum.EnemyNums.__1P__ || num == Enum.EnemyNums.__2P__)
		{
			// Players only: fall-out death and screen clipping run before face contacts. A clip's
			// -1 still lets a field take the hhit slot, because that check is < 0, but it blocks
			// whit's first-arrival record, which needs -2.
			float cx = x + vx;
			float cy = y + vy;

			//----------------
			//　　下限落下
			//----------------
			if (myMC[-(int)num - 1].GetClear() == 0 && cy + hity[0] < -24)	// 下限に落ちたとき
			{
				// Falling below -24 with the bottom midpoint while the stage is not cleared sets
				// life to 0, clears attack state and marks a fall death.
				Game_WarpJudge.pllife[-(int)num - 1] = 0;
				bgWJ.DrawGuage(-(int)num - 1);
				jump = Enum.MyJumps.Jump;
				ret_jump = jump;
				myMC[-(int)num - 1].SetAttackNum(Enum.MyAttackNums.None);
				myMC[-(int)num - 1].SetAttackTime(0);
				myMC[-(int)num - 1].SetAttackWalkLock(false);
				myMC[-(int)num - 1].SetAttackDualFallLock(false);
				myMC[-(int)num - 1].SetAttackHeat(0);
				myMC[-(int)num - 1].SetDie(Enum.MyDies.Fall);
				cvx = 0;
				ret_cvx = cvx;
			}

			//----------------
			//　　壁クリッパー
			//----------------
			if (cx + hitx[2 * sborder] - Game_FieldScrl.scrollx <= 0 && vx <= 0)
			{
				whit[2] = -1;
				hhit[2] = -1;
				// Left edge at scrollx: ax is placed so the left midpoint sits at scrollx - 1/128.
				ax = -hitx[2 * sborder] + Game_FieldScrl.scrollx - 0.0078125f;
			}
			if (400 <= cx + hitx[3 * sborder] - Game_FieldScrl.scrollx && vx >= 0)
			{
				whit[3] = -1;
				hhit[3] = -1;
				// Right edge: the right midpoint sits at scrollx + 399 + 1/128, so scrollx 100
				// gives 499.0078125.
				ax = 400 - hitx[3 * sborder] + Game_FieldScrl.scrollx - 1f + 0.0078125f;
			}

			//----------------
			//　　床天井クリッパー
			//----------------
			if (Game_StageInit.scrtypey == Enum.ScrollTypeY.ManualUp || Game_StageInit.scrtypey == Enum.ScrollTypeY.AutoUp || Game_StageInit.scrtypey == Enum.ScrollTypeY.AutoDown)
			{
				// With vertical scrolling, dropping 40 below scrolly is also a fall death.
				if (cy + hity[0] - Game_FieldScrl.scrolly < -40)
				{
					Game_WarpJudge.pllife[-(int)num - 1] = 0;
					bgWJ.DrawGuage(-(int)num - 1);
					jump = Enum.MyJumps.Jump;
					ret_jump = jump;
					myMC[-(int)num - 1].SetAttackNum(Enum.MyAttackNums.None);
					myMC[-(int)num - 1].SetAttackTime(0);
					myMC[-(int)num - 1].SetAttackWalkLock(false);
					myMC[-(int)num - 1].SetAttackDualFallLock(false);
					myMC[-(int)num - 1].SetAttackHeat(0);
					myMC[-(int)num - 1].SetDie(Enum.MyDies.Fall);
					cvx = 0;
					ret_cvx = cvx;
				}
			}
			if (Game_StageInit.scrtypey == Enum.ScrollTypeY.ManualDown || Game_StageInit.scrtypey == Enum.ScrollTypeY.AutoUp || Game_StageInit.scrtypey == Enum.ScrollTypeY.AutoDown)
			{
				if (240 <= cy + hity[sborder] - Game_FieldScrl.scrolly && vy >= 0)
				{
					whit[1] = -1;
					hhit[1] = -1;
					// Top clip: while moving up, the top midpoint is held at scrolly + 240.
					ay = 240 - hity[sborder] + Game_FieldScrl.scrolly;
				}
			}
		}

		//------------------------------------------------
		//　　接触判定
		//------------------------------------------------
		//----------------
		//　　床天井
		//----------------
		for (t = 0; t < flpFC.Length; ++t)
		{
			float vecx = flpFC[t].GetVecX();
			float vecy = flpFC[t].GetVecY();
			float posx = flpFC[t].GetPosX();
			float posy = flpFC[t].GetPosY();
			float cqx = posx;
			float cqy = posy;
			float cx = x + vx;
			float cy = y + vy;
			float ex = x;
			float ey = y;
			// Unlike the probe cells, ex/ey here also get each moving field's vec added, for the
			// jump case and for fields other than the carrier.
			if (borningflag == false)
			{
				if (jump == Enum.MyJumps.Jump)		// 足場があり、加速度があるとき(ジャンプ対応)
				{
					cqx -= vecx;
					cqy -= vecy;

					ex += vecx;
					ey += vecy;
				}
				else if (flpFC[t].gameObject != layer)		// 足場以外のフィールドに乗っている時
				{
					cqx -= vecx;
					cqy -= vecy;

					ex -= dx;
					ex += vecx;
					ey -= dy;
					ey += vecy;
				}

			}

			// Raised-floor search, run only while no floor is found. A bottom probe with bit 5,
			// bit 4 one row up and a solid mark at that offset lands on the top of the upper row
			// (base + 32). Example: a probe 100 above posy gives base 96; with a previous height
			// of 130 (34 ≥ 32), hh becomes posy + 128.
			if (hh[t] <= y - 64)
			{
				for (int i = 0; i < sborder; ++i)
				{
					if (spwh[t, i] && spth[t, 1, i] && md[t, 1, i] == Enum.BGHitTypes.Horizon)	// 水平床積載
					{
						// Other probes count only when the midpoint is not marked at the same
						// offset.
						if (i == 0 || md[t, 1, 0] == 0)
						{
							// Unless pwth is false, a probe whose matching top-side slot is also
							// blocked is ignored.
							if (pwth == false || md[t, 1, i + sborder] == 0)
							{
								if ((cy + hity[i]) - posy - (Mathf.FloorToInt((cy + hity[i]) - posy) / 16) * 16 < 32)
								{
									if ((ey + hity[i]) - cqy - (Mathf.FloorToInt((cy + hity[i]) - posy) / 16) * 16 >= 32
										|| (cy + hity[i]) - posy - (Mathf.FloorToInt((cy + hity[i]) - posy) / 16) * 16 >= 24)
									{
										// 判定を更新
										hh[t] = ((Mathf.FloorToInt((cy + hity[i]) - posy) / 16) * 16) + (sheight * 2);
										hh[t] += posy;
									}
								}
							}
						}
					}
					// The first probe that lifts hh above y - 64 ends the search, and hhits keeps
					// its slot.
					if (hh[t] > y - 64)		// 足場を発見したら上下判定を実施
					{
						hhits[t] = i;
						break;
					}
				}

			}
			// Ordinary floor search, skipped when the raised floor already matched.
			if (hh[t] <= y - 64)
			{
				for (int i = 0; i < sborder; ++i)
				{
					// A bit-4 cell is a one-way floor: the body lands when the probe is at least 8
					// into the tile or came from at or above its top. Example: base 96, probe at
					// 100 (4 in) and previous 112 (16 above base) lands with hh = posy + 112.
					if (spth[t, 0, i])		// 目で見たときの横幅があれば
					{
						if (md[t, 0, i] == Enum.BGHitTypes.Horizon && (i == 0 || md[t, 0, 0] == 0)
												&& (pwth == false || md[t, 0, i + sborder] == 0)
												&& (cy + hity[i]) - posy - (Mathf.FloorToInt((cy + hity[i]) - posy) / 16) * 16 < swidth
												&& ((ey + hity[i]) - cqy - (Mathf.FloorToInt((cy + hity[i]) - posy) / 16) * 16 >= sheight
													|| (cy + hity[i]) - posy - (Mathf.FloorToInt((cy + hity[i]) - posy) / 16) * 16 >= 8))
						{
							// 判定を更新
							hh[t] = ((Mathf.FloorToInt((cy + hity[i]) - posy) / 16) * 16) + swidth;
							hh[t] += posy;
						}
					}
					else if (md[t, 0, i] == Enum.BGHitTypes.Horizon)	// 上下床関連
					{
						// Solid floor: hh is the tile top, base + 16.
						if (i == 0 || md[t, 0, 0] == 0)
						{
							if (pwth == false || md[t, 0, i + sborder] == 0)
							{
								// 判定を更新
								hh[t] = ((Mathf.FloorToInt((cy + hity[i]) - posy) / 16) * 16) + swidth;
								hh[t] += posy;
							}
						}
					}

					if (hh[t] > y - 64)		// 足場を発見したら上下判定を実施
					{
						hhits[t] = i;
						break;
					}
				}
			}

			// Ceiling search over the top probes; hl is the tile's bottom edge.
			for (int i = sborder; i < (2 * sborder); ++i)
			{
				if (md[t, 0, i] == Enum.BGHitTypes.Horizon)	// 上下床関連
				{
					if (i == sborder || md[t, 0, sborder] == 0)
					{
						if (pwth == false || md[t, 0, i - sborder] == 0)
						{
							// 判定を更新
							hl[t] = ((Mathf.FloorToInt((cy + hity[i]) - posy) / 16) * 16);
							hl[t] += posy;
						}
					}
				}

				if (hl[t] < y + 64)		// 足場を発見したら上下判定を実施
				{
					hhitn[t] = i;
					break;
				}
			}

			// Left-wall search over the left probes, with wh at the tile's right face (base + 16).
			// pull, not pwth, governs the opposite-slot test here.
			for (int i = 2 * sborder; i < (3 * sborder); ++i)
			{
				if (md[t, 0, i] == Enum.BGHitTypes.Horizon)	// 左右床関連
				{
					if (i == 2 * sborder || md[t, 0, (2 * sborder)] == 0)
					{
						if (pull == false || md[t, 0, i + sborder] == 0)
						{
							// 判定を更新
							wh[t] = ((Mathf.FloorToInt((cx + hitx[i]) - posx) / 16) * 16) + sheight;
							wh[t] += posx;
						}
					}
				}

				if (wh[t] > x - 64)		// 壁を発見したら左右判定を実施
				{
					whits[t] = i;
					break;
				}
			}

			// Right-wall search; wl is the wall tile's left face.
			for (int i = 3 * sborder; i < (4 * sborder); ++i)
			{
				if (md[t, 0, i] == Enum.BGHitTypes.Horizon)	// 左右床関連
				{
					if (i == 3 * sborder || md[t, 0, (3 * sborder)] == 0)
					{
						if (pull == false || md[t, 0, i - sborder] == 0)
						{
							// 判定を更新
							wl[t] = ((Mathf.FloorToInt((cx + hitx[i]) - posx) / 16) * 16);
							wl[t] += posx;
						}
					}
				}
				if (wl[t] < x + 64)		// 壁を発見したら左右判定を実施
				{
					whitn[t] = i;
					break;
				}
			}

		}
		// Without a screen clip on x, ax is x + vx; with one, the clipped ax is kept.
		if (hhit[2] == -2 && hhit[3] == -2)
		{
			ax = x + vx;
		}
		if (hhit[0] == -2 && hhit[1] == -2)
		{
			ay = y + vy;
		}
		// Resolution across fields: for each slot, only a field whose face is the nearest overall
		// (Max of hh or wh, Min of hl or wl) can take it. The first such field in index order wins
		// ties.
		for (t = 0; t < flpFC.Length; ++t)
		{
			int hit = 0;
			int hiind = 0;
			// フィールドフラグメント関連の橋渡し

			float vecx = flpFC[t].GetVecX();
			float vecy = flpFC[t].GetVecY();
			float posx = flpFC[t].GetPosX();
			float posy = flpFC[t].GetPosY();
			float cqx = posx;
			float cqy = posy;
			// cx/cy now hold the clipped candidate, so the direction tests use the clip result.
			float cx = ax;
			float cy = ay;
			float ex = x;
			float ey = y;
			if (borningflag == false)
			{
				if (jump == Enum.MyJumps.Jump)		// 足場があり、加速度があるとき(ジャンプ対応)
				{
					cqx -= vecx;
					cqy -= vecy;

					ex += vecx;
					ey += vecy;
				}
				else if (flpFC[t].gameObject != layer)		// 足場以外のフィールドに乗っている時
				{
					cqx -= vecx;
					cqy -= vecy;

					ex -= dx;
					ex += vecx;
					ey -= dy;
					ey += vecy;
				}

			}

			if (UnityEngine.Mathf.Max(hh) > y - 64
					&& UnityEngine.Mathf.Max(hh) == hh[t]
					&& whit[0] == -2)		// 先着記録
			{
				whit[0] = t;
			}
			// A floor is considered only when no other field or the top clip owns the ceiling
			// slot, and only while not moving up (cy <= ey).
			if (hhit[1] == -2 || hhit[1] == t)
			{
				if (UnityEngine.Mathf.Max(hh) > y - 64
						&& UnityEngine.Mathf.Max(hh) == hh[t]
						&& cy <= ey
						&& hhit[0] < 0)		// 上下判定優先*省く
				{
					hhit[0] = t;
					if ((pull == true || cy < ey))
					{
						// The finding probe ends 1/128 below the floor top, inside the floor row.
						// Example: hh 112 with posy 0 puts the probe at 111.9921875, which is row
						// 6 (96 to 112).
						ay = hh[t] - hity[hhits[t]] - 0.0078125f;	// 更新
					}

					if((num == Enum.EnemyNums.__1P__ || num == Enum.EnemyNums.__2P__))
					{
						// Players mark the floor tile as ridden; the tile is read in the row just
						// under hh (hh - 1).
						flpFC[t].SetFieldRide(hx[t, hhits[t]], Mathf.FloorToInt((hh[t] - 1 - posy) / 16), true);
					}
					hit = flpFC[t].GetFieldHit(hx[t, hhits[t]], Mathf.FloorToInt((hh[t] - 1 - posy) / 16));
					// Bits 10–13 (mask 0x3C00) hold a tile type. Type 1 deals 240 and type 2 deals
					// 1200 (instant defeat in DamagePlayer), both only when moving down onto the
					// tile. Types 3–6 set a conveyor code for players or bevel-sensing enemies,
					// and type 12 calls SetIce(8) on players.
					hiind = 0x3C00;

					// convx comes from the supporting probe: slot 1 (first end) gives +1 and slot
					// 2 (second end) gives -1. Either means only an end probe holds the body.
					if(num != Enum.EnemyNums.Hecchi)
					{
						if(hhits[t] == 1)
						{
							convx = 1;
						}
						else if(hhits[t] == 2)
						{
							convx = -1;
						}
					}

					if ((hit & hiind) == 1 * 0x400 && cy < ey)
					{

						if((num == Enum.EnemyNums.__1P__ || num == Enum.EnemyNums.__2P__))
						{
							if(myMC[-(int)num - 1].GetDie() == 0)
							{
								DamagePlayer(myMC[-(int)num - 1], 240, false);
							}
						}
						else if(enEC.GetDie() == false)
						{
							// Non-player enemies die on hazard floors only when zmth allows.
							if(zmth == true)
							{
								KillZako();
							}
						}
					}
					else if ((hit & hiind) == 2 * 0x400 && cy < ey)
					{

						if((num == Enum.EnemyNums.__1P__ || num == Enum.EnemyNums.__2P__))
						{
							if(myMC[-(int)num - 1].GetDie() == 0)
							{
								DamagePlayer(myMC[-(int)num - 1], 1200, false);
							}
						}
						else if(enEC.GetDie() == false)
						{
							if(zmth == true)
							{
								KillZako();
							}
						}
					}
					else if ((hit & hiind) == 3 * 0x400)	// コンベアー（上）
					{

						if((num == Enum.EnemyNums.__1P__ || num == Enum.EnemyNums.__2P__ || enEC.GetHitBevel() == true))
						{
							convhit = t;
							tconv = -1;
						}
					}
					else if ((hit & hiind) == 4 * 0x400)	// コンベアー（下）
					{

						if((num == Enum.EnemyNums.__1P__ || num == Enum.EnemyNums.__2P__ || enEC.GetHitBevel() == true))
						{
							convhit = t;
							tconv = -2;
						}
					}
					else if ((hit & hiind) == 5 * 0x400)	// コンベアー（右）
					{

						if((num == Enum.EnemyNums.__1P__ || num == Enum.EnemyNums.__2P__ || enEC.GetHitBevel() == true))
						{
							convhit = t;
							tconv = 1;
						}
					}
					else if ((hit & hiind) == 6 * 0x400)	// コンベアー（左）
					{

						if((num == Enum.EnemyNums.__1P__ || num == Enum.EnemyNums.__2P__ || enEC.GetHitBevel() == true))
						{
							convhit = t;
							tconv = 2;
						}
					}
					else if ((hit & hiind) == 12 * 0x400)	// 減速床
					{
						if(num == Enum.EnemyNums.__1P__ || num == Enum.EnemyNums.__2P__)
						{
							myMC[-(int)num - 1].SetIce(8);
						}
					}
				}
			}


			// The ceiling mirrors the floor. It needs no other field on the floor slot and cy >=
			// ey, and it places the probe exactly on hl, the tile's bottom edge.
			if (UnityEngine.Mathf.Min(hl) < y + 64
					&& UnityEngine.Mathf.Min(hl) == hl[t]
					&& whit[1] == -2)		// 先着記録
			{
				whit[1] = t;
			}
			if (hhit[0] == -2 || hhit[0] == t)
			{
				if (UnityEngine.Mathf.Min(hl) < y + 64
						&& UnityEngine.Mathf.Min(hl) == hl[t]
						&& cy >= ey
						&& hhit[1] < 0)		// 上下判定優先*省く
				{
					hhit[1] = t;
					if ((pull == true || cy > ey))
					{
						ay = hl[t] - hity[hhitn[t]];
					}

					// The hazard type is read in the row just above hl (hl + 1).
					hit = flpFC[t].GetFieldHit(hx[t, hhitn[t]], Mathf.FloorToInt((hl[t] + 1 - posy) / 16));
					hiind = 0x3C00;
					if ((hit & hiind) == 1 * 0x400 && cy > ey)
					{

						if((num == Enum.EnemyNums.__1P__ || num == Enum.EnemyNums.__2P__))
						{
							if(myMC[-(int)num - 1].GetDie() == 0)
							{
								DamagePlayer(myMC[-(int)num - 1], 240, false);
							}
						}
						else if(enEC.GetDie() == false)
						{
							if(zmth == true)
							{
								KillZako();
							}
						}
					}
					else if ((hit & hiind) == 2 * 0x400 && cy > ey)
					{

						if((num == Enum.EnemyNums.__1P__ || num == Enum.EnemyNums.__2P__))
						{
							if(myMC[-(int)num - 1].GetDie() == 0)
							{
								DamagePlayer(myMC[-(int)num - 1], 1200, false);
							}
						}
						else if(enEC.GetDie() == false)
						{
							if(zmth == true)
							{
								KillZako();
							}
						}
					}
				}
			}


			// Left wall: ax puts the probe 1/128 inside the wall's right face. With pwth false, ax
			// moves only when moving left.
			if (UnityEngine.Mathf.Max(wh) > x - 64
					&& UnityEngine.Mathf.Max(wh) == wh[t]
					&& whit[2] == -2)		// 先着記録
			{
				whit[2] = t;
			}
			if (hhit[3] == -2 || hhit[3] == t)
			{
				if (UnityEngine.Mathf.Max(wh) > x - 64
						&& UnityEngine.Mathf.Max(wh) == wh[t]
						&& cx <= ex
						&& hhit[2] < 0)		// 左右判定優先*省く
				{
					hhit[2] = t;
					if ((pwth == true || cx < ex))
					{
						ax = wh[t] - hitx[whits[t]] - 0.0078125f;	// 更新
					}

					hit = flpFC[t].GetFieldHit(Mathf.FloorToInt((wh[t] - 1 - posx) / 16), hy[t, whits[t]]);
					hiind = 0x3C00;

					// For Hecchi facing +1, slots 7 and 8 are the left side's two end probes when
					// sborder is 3 (2*3 + 1 and 2*3 + 2), giving convx +1 or -1.
					if(num == Enum.EnemyNums.Hecchi && hoko == 1)
					{
						if(whits[t] == 7)
						{
							convx = 1;
						}
						else if(whits[t] == 8)
						{
							convx = -1;
						}
					}
					if ((hit & hiind) == 1 * 0x400 && cx < ex)
					{

						if((num == Enum.EnemyNums.__1P__ || num == Enum.EnemyNums.__2P__))
						{
							if(myMC[-(int)num - 1].GetDie() == 0)
							{
								DamagePlayer(myMC[-(int)num - 1], 240, false);
							}
						}
						else if(enEC.GetDie() == false)
						{
							if(zmth == true)
							{
								KillZako();
							}
							// The enemy faces -1 afterwards, whether or not zmth let it be killed.
							ret_hoko = -1;
						}
					}
					else if ((hit & hiind) == 2 * 0x400 && cx < ex)
					{

						if((num == Enum.EnemyNums.__1P__ || num == Enum.EnemyNums.__2P__))
						{
							if(myMC[-(int)num - 1].GetDie() == 0)
							{
								DamagePlayer(myMC[-(int)num - 1], 1200, false);
							}
						}
						else if(enEC.GetDie() == false)
						{
							if(zmth == true)
							{
								KillZako();
							}
							ret_hoko = -1;
						}
					}
				}
			}


			if (UnityEngine.Mathf.Min(wl) < x + 64
					&& UnityEngine.Mathf.Min(wl) == wl[t]
					&& whit[3] == -2)		// 先着記録
			{
				whit[3] = t;
			}
			if (hhit[2] == -2 || hhit[2] == t)
			{
				if (UnityEngine.Mathf.Min(wl) < x + 64
						&& UnityEngine.Mathf.Min(wl) == wl[t]
						&& cx >= ex
						&& hhit[3] < 0)		// 左右判定優先*省く
				{
					hhit[3] = t;
					if ((pwth == true || cx > ex))
					{
						ax = wl[t] - hitx[whitn[t]];
					}

					hit = flpFC[t].GetFieldHit(Mathf.FloorToInt((wl[t] + 1 - posx) / 16), hy[t, whitn[t]]);
					hiind = 0x3C00;

					// Hecchi facing -1 reads the right side's end slots 10 and 11 instead (sborder
					// 3).
					if(num == Enum.EnemyNums.Hecchi && hoko == -1)
					{
						if(whitn[t] == 10)
						{
							convx = 1;
						}
						else if(whitn[t] == 11)
						{
							convx = -1;
						}
					}

					if ((hit & hiind) == 1 * 0x400 && cx > ex)
					{

						if((num == Enum.EnemyNums.__1P__ || num == Enum.EnemyNums.__2P__))
						{
							if(myMC[-(int)num - 1].GetDie() == 0)
							{
								DamagePlayer(myMC[-(int)num - 1], 240, false);
							}
						}
						else if(enEC.GetDie() == false)
						{
							if(zmth == true)
							{
								KillZako();
							}
							ret_hoko = 1;
						}
					}
					else if ((hit & hiind) == 2 * 0x400 && cx > ex)
					{

						if((num == Enum.EnemyNums.__1P__ || num == Enum.EnemyNums.__2P__))
						{
							if(myMC[-(int)num - 1].GetDie() == 0)
							{
								DamagePlayer(myMC[-(int)num - 1], 1200, false);
							}
						}
						else if(enEC.GetDie() == false)
						{
							if(zmth == true)
							{
								KillZako();
							}
							ret_hoko = 1;
						}
					}
				}
			}
		}
		// Hecchi only: while standing (jump 0) on a Field and not blocked on its facing side,
		// convx follows the vertical move. It is +1 when ay rose above y and -1 when it fell.
		if(num == Enum.EnemyNums.Hecchi)
		{
			if(((hoko == -1 && hhit[3] == -2) || (hoko == 1 && hhit[2] == -2))
					&& jump == 0 && layer != null
					&& layer.tag == "Field")
			{
				float vecx = layer.GetComponent<Game_FieldCtrl>().GetVecX();
				float vecy = layer.GetComponent<Game_FieldCtrl>().GetVecY();

				float fcx = layer.GetComponent<Game_FieldCtrl>().GetPosX();
				float fcy = layer.GetComponent<Game_FieldCtrl>().GetPosY();

				float cqy = ay;
				float ey = y;

				if(cqy > ey)
				{
					convx = 1;
				}
				else if(cqy < ey)
				{
					convx = -1;
				}
			}
		}
		else if(hhit[0] == -2 && jump == 0 && layer != null
						&& layer.tag == "Field")
		{
			// Other kinds: when standing on a Field with no floor found, convx is the direction of
			// horizontal travel, the side being walked off.
			float vecx = layer.GetComponent<Game_FieldCtrl>().GetVecX();
			float vecy = layer.GetComponent<Game_FieldCtrl>().GetVecY();

			float fcx = layer.GetComponent<Game_FieldCtrl>().GetPosX();
			float fcy = layer.GetComponent<Game_FieldCtrl>().GetPosY();
			
			float cqx = ax;
			float ex = x;
			if(cqx > ex)
			{
				convx = 1;
			}
			else if(cqx < ex)
			{
				convx = -1;
			}
		}

		//----------------
		//　　エラー回避
		//----------------
		// 判定有り
		if(num == Enum.EnemyNums.__1P__ || num == Enum.EnemyNums.__2P__)	// 場合分け#1
		{
			// Players that are still alive apply the contact results to velocity, run state and
			// jump state.
			if(myMC[-(int)num - 1].GetDie() == 0)
			{
				if(hhit[0] != -2 && hhit[1] == -2)		// 着地(上)
				{
					// Landing from the air plays the squat animation and sound.
					if(jump != 0)
					{
						myMC[-(int)num - 1].SetAnit_Squat();
						soundM.sePlay(Enum.SE.Pl_Stand, 0.075f * Title_ButtonCtrl.sevol);
					}
					ret_jump = Enum.MyJumps.Stand;
					myMC[-(int)num - 1].SetJoin(false);

					// The range check leaves ret_layer null for any hhit[0] that is not a field
					// index.
					if (0 <= (hhit[0]) && (hhit[0]) < flpFC.Length)
					{
						ret_layer = flpFC[(hhit[0])].gameObject;	// 足場を更新
					}
					else
					{
						ret_layer = null;
					}

					ret_cvy = 0;				// 自分-cvy
					ret_vy = 0;					// 自分-vy
				}
				if(hhit[0] == -2 && hhit[1] != -2)		// 天井(下)
				{
					ret_vy = 0;					// 自分-vy
				}
				if(hhit[2] != -2 && hhit[3] == -2)		// 右
				{
					// A wall on the left cancels only leftward carried speed (cvx < 0). vx is
					// always zeroed, and a leftward run (GetRun -1) stops.
					if(cvx < 0)
					{
						ret_cvx = 0;				// 自分-cvx
					}

					ret_vx = 0;					// 自分-vx

					if(myMC[-(int)num - 1].GetRun() == -1)		// 走行中なら
					{
						myMC[-(int)num - 1].SetRun(0);		// 走行キャンセル
					}
				}
				if(hhit[2] == -2 && hhit[3] != -2)		// 左
				{
					if(cvx > 0)
					{
						ret_cvx = 0;				// 自分-cvx
					}

					ret_vx = 0;					// 自分-vx

					if(myMC[-(int)num - 1].GetRun() == 1)		// 走行中なら
					{
						myMC[-(int)num - 1].SetRun(0);		// 走行キャンセル
					}
				}
				if (convhit != -2)
				{
					ret_conv = tconv;
				}
				// Walking with no floor and no Enemy-tagged support starts a fall. The run or
				// run-attack direction is carried into SetRunJump.
				if(jump == 0 && hhit[0] == -2 && svel == false)		// 足場がなくて歩行時、ジャンプへ移行
				{
					ret_jump = Enum.MyJumps.Jump;

					if(myMC[-(int)num - 1].GetRun() != 0)
					{
						myMC[-(int)num - 1].SetRunJump(myMC[-(int)num - 1].GetRun());
					}
					else if(myMC[-(int)num - 1].GetRunAttack() != 0)
					{
						myMC[-(int)num - 1].SetRunJump(myMC[-(int)num - 1].GetRunAttack());
					}
					else
					{
						myMC[-(int)num - 1].SetRunJump(0);
					}

					myMC[-(int)num - 1].SetRun(0);		// 走行キャンセル
				}
			}
		}
		else if(enEC.GetDie() == false)	// 場合分け#1
		{
			//------------------------------------------------
			//　　感受
			//------------------------------------------------
			if(enEC.GetHitBevel() == true)
			{
				// Enemies that sense contact (GetHitBevel) react per kind; the others use the
				// bounce rules further down.
				switch(num)
				{
				// 着地で止まる
				case Enum.EnemyNums.Chouyakusenrin: case Enum.EnemyNums.Item:
					// These stop dead on landing, with vx and cvx zeroed, and turn away from
					// walls.
					if(hhit[0] != -2 && hhit[1] == -2)		// 着地(上)
					{
						if(jump != 0 && enEC.GetJumpWeight() == Enum.EnemyJumpWeights.Light)
						{
							soundM.sePlay(Enum.SE.En_Stand, 0.075f * Title_ButtonCtrl.sevol);
						}
						ret_jump = Enum.MyJumps.Stand;

						if (0 <= (hhit[0]) && (hhit[0]) < flpFC.Length)
						{
							ret_layer = flpFC[(hhit[0])].gameObject;	// 足場を更新
						}
						else
						{
							ret_layer = null;
						}

						ret_cvy = 0;				// 自分-cvy
						ret_vy = 0;					// 自分-vy

						ret_cvx = 0;				// 自分-cvx
						ret_vx = 0;					// 自分-vx
					}
					if(hhit[0] == -2 && hhit[1] != -2)		// 天井(下)
					{
						ret_vy = 0;					// 自分-vy
					}
					if(hhit[2] != -2 && hhit[3] == -2)		// 右
					{
						// With a wall on the left, speed becomes +|cvx| so the enemy heads right,
						// and facing follows it.
						ret_cvx = Mathf.Abs(cvx);
						ret_vx = ret_cvx;

						if (enEC.GetDie() == false) ret_hoko = (int)Mathf.Sign(ret_cvx);
					}
					if(hhit[2] == -2 && hhit[3] != -2)		// 左
					{
						ret_cvx = -Mathf.Abs(cvx);
						ret_vx = ret_cvx;

						if (enEC.GetDie() == false) ret_hoko = (int)Mathf.Sign(ret_cvx);
					}
					break;
				// 壁で消滅
				case Enum.EnemyNums.Ee_ShotB: case Enum.EnemyNums.Ee_SawB:
					// A ceiling or wall contact writes 100 into ret_cvx instead of a speed.
					if(hhit[0] != -2 && hhit[1] == -2)		// 着地(上)
					{
						ret_jump = Enum.MyJumps.Stand;

						if (0 <= (hhit[0]) && (hhit[0]) < flpFC.Length)
						{
							ret_layer = flpFC[(hhit[0])].gameObject;	// 足場を更新
						}
						else
						{
							ret_layer = null;
						}

						ret_cvy = 0;				// 自分-cvy
						ret_vy = 0;					// 自分-vy
					}
					if(hhit[0] == -2 && hhit[1] != -2)		// 天井(下)
					{
						ret_cvx = 100;
					}
					if(hhit[2] != -2 || hhit[3] != -2)		// 左右
					{
						ret_cvx = 100;
					}
					break;
				// ビーム
				case Enum.EnemyNums.Di_Beam:
					if(hhit[0] != -2 && hhit[1] == -2)		// 着地(上)
					{
						if(jump != 0 && enEC.GetJumpWeight() == Enum.EnemyJumpWeights.Light)
						{
							soundM.sePlay(Enum.SE.En_Stand, 0.075f * Title_ButtonCtrl.sevol);
						}
						ret_jump = Enum.MyJumps.Stand;

						if (0 <= (hhit[0]) && (hhit[0]) < flpFC.Length)
						{
							ret_layer = flpFC[(hhit[0])].gameObject;	// 足場を更新
						}
						else
						{
							ret_layer = null;
						}

						ret_cvy = 0;				// 自分-cvy
						ret_vy = 0;					// 自分-vy
					}
					if(hhit[0] == -2 && hhit[1] != -2)		// 天井(下)
					{
						ret_vy = 0;					// 自分-vy
					}
					if(hhit[2] != -2 && hhit[3] == -2)		// 右
					{
						// A standing beam enemy with the DiBeam cliff rule chooses between turning
						// away (0) and jumping toward the wall (1).
						if(enEC.GetCliff() == Enum.EnemyCliffs.DiBeam)
						{
							if(jump == 0)
							{
								int rnd;
								// Reads the cell one tile ahead in the facing direction at height
								// ay + 72 (ay - 16 + 8 + 80).
								int hitp = SpHitBG_Point(layer, ax + (hoko * 16), ay - 16 + 8 + (16 * 5));
								// If that cell is solid, heights ay + 24, 40 and 56 (u 2 to 4) are
								// scanned at ax for a bit-4 cell with bit 0. Finding none leaves u
								// at 5.
								if((hitp & 15) != 0 && (hitp & 16) == 0)
								{
									int u = 2;
									for(; u < 5; u++)
									{
										int kk = SpHitBG_Point(layer, ax, ay - 16 + 8 + (16 * u));
										if((kk & 1) != 0 && (kk & 16) != 0)
										{
											break;
										}
									}
									if(u == 5)
									{
										// Random.Range with ints excludes the maximum, so (0, 1)
										// always yields 0 (turn) and (0, 2) yields 0 or 1.
										rnd = Random.Range(0, 1);
									}
									else
									{
										rnd = Random.Range(0, 2);
									}
								}
								else
								{
									rnd = Random.Range(0, 2);
								}

								switch(rnd)
								{
								case 0:
									// 向きだけ変えて移動
									ret_cvx = Mathf.Abs(cvx);
									ret_vx = ret_cvx;

									if(enEC.GetDie() == false) ret_hoko = (int)Mathf.Sign(ret_cvx);
									break;
								case 1:
									if(enEC.GetJumpWeight() == Enum.EnemyJumpWeights.Light)
									{
										soundM.sePlay(Enum.SE.En_Jump, 0.075f * Title_ButtonCtrl.sevol);
									}

									// Swaps this frame's horizontal step for the new speed: ax
									// loses vx and gains ret_vx.
									ax -= vx;
									ret_cvx = -1;		// 自分-cvx
									ret_vx = ret_cvx;		// 自分-vx
									ret_hoko = (int)Mathf.Sign(ret_cvx);		// 自分-hoko
									ax += ret_vx;		// 自分-x

									// Jump speed scales with GetPerfFallDash; for example, a
									// factor of 0.5 gives cvy 13.5.
									ret_cvy = 27 * enEC.GetPerfFallDash();		// 自分-cvy
									ret_vy = ret_cvy;		// 自分-vy

									ret_jump = Enum.MyJumps.Jump;
									break;
								}
							}
							else
							{
								// An airborne beam enemy just stops horizontally; without the
								// DiBeam rule both vx and cvx are zeroed.
								ret_vx = 0;
							}
						}
						else
						{
							ret_cvx = 0;
							ret_vx = 0;
						}
					}
					if(hhit[2] == -2 && hhit[3] != -2)		// 左
					{
						// Mirror case for a wall on the right: the enemy turns to -|cvx| or jumps
						// with cvx +1.
						if(enEC.GetCliff() == Enum.EnemyCliffs.DiBeam)
						{
							if(jump == 0)
							{
								int rnd;
								int hitp = SpHitBG_Point(layer, ax + (hoko * 16), ay - 16 + 8 + (16 * 5));
								if((hitp & 15) != 0 && (hitp & 16) == 0)
								{
									int u = 2;
									for(; u < 5; u++)
									{
										int kk = SpHitBG_Point(layer, ax, ay - 16 + 8 + (16 * u));
										if((kk & 1) != 0 && (kk & 16) != 0)
										{
											break;
										}
									}
									if(u == 5)
									{
										rnd = Random.Range(0, 1);
									}
									else
									{
										rnd = Random.Range(0, 2);
									}
								}
								else
								{
									rnd = Random.Range(0, 2);
								}

								switch(rnd)
								{
								case 0:
									// 向きだけ変えて移動
									ret_cvx = -Mathf.Abs(cvx);
									ret_vx = ret_cvx;

									if(enEC.GetDie() == false) ret_hoko = (int)Mathf.Sign(ret_cvx);
									break;
								case 1:
									if(enEC.GetJumpWeight() == Enum.EnemyJumpWeights.Light)
									{
										soundM.sePlay(Enum.SE.En_Jump, 0.075f * Title_ButtonCtrl.sevol);
									}

									ax -= vx;
									ret_cvx = 1;		// 自分-cvx
									ret_vx = ret_cvx;		// 自分-vx
									ret_hoko = (int)Mathf.Sign(ret_cvx);		// 自分-hoko
									ax += ret_vx;		// 自分-x

									ret_cvy = 27 * enEC.GetPerfFallDash();		// 自分-cvy
									ret_vy = ret_cvy;		// 自分-vy

									ret_jump = Enum.MyJumps.Jump;
									break;
								}
							}
							else
							{
								ret_vx = 0;
							}
						}
						else
						{
							ret_cvx = 0;
							ret_vx = 0;
						}
					}
					break;
				// ドリル、壁で止まる
				case Enum.EnemyNums.Di_Drill:
					// Drill lands normally and stops horizontally at any wall without turning.
					if(hhit[0] != -2 && hhit[1] == -2)		// 着地(上)
					{
						if(jump != 0 && enEC.GetJumpWeight() == Enum.EnemyJumpWeights.Light)
						{
							soundM.sePlay(Enum.SE.En_Stand, 0.075f * Title_ButtonCtrl.sevol);
						}
						ret_jump = Enum.MyJumps.Stand;

						if (0 <= (hhit[0]) && (hhit[0]) < flpFC.Length)
						{
							ret_layer = flpFC[(hhit[0])].gameObject;	// 足場を更新
						}
						else
						{
							ret_layer = null;
						}

						ret_cvy = 0;				// 自分-cvy
						ret_vy = 0;					// 自分-vy
					}
					if(hhit[0] == -2 && hhit[1] != -2)		// 天井(下)
					{
						ret_vy = 0;					// 自分-vy
					}
					if(hhit[2] != -2 && hhit[3] == -2)		// 右
					{
						ret_cvx = 0;
						ret_vx = ret_cvx;
					}
					if(hhit[2] == -2 && hhit[3] != -2)		// 左
					{
						ret_cvx = 0;
						ret_vx = ret_cvx;
					}
					break;
				// 通常
				default:
					// Default: land, stop vertical speed at ceilings, and reverse horizontal speed
					// at walls.
					if(hhit[0] != -2 && hhit[1] == -2)		// 着地(上)
					{
						if(jump != 0 && enEC.GetJumpWeight() == Enum.EnemyJumpWeights.Light)
						{
							soundM.sePlay(Enum.SE.En_Stand, 0.075f * Title_ButtonCtrl.sevol);
						}
						ret_jump = Enum.MyJumps.Stand;

						if (0 <= (hhit[0]) && (hhit[0]) < flpFC.Length)
						{
							ret_layer = flpFC[(hhit[0])].gameObject;	// 足場を更新
						}
						else
						{
							ret_layer = null;
						}

						ret_cvy = 0;				// 自分-cvy
						ret_vy = 0;					// 自分-vy
					}
					if(hhit[0] == -2 && hhit[1] != -2)		// 天井(下)
					{
						ret_vy = 0;					// 自分-vy
					}
					if(hhit[2] != -2 && hhit[3] == -2)		// 右
					{
						ret_cvx = Mathf.Abs(cvx);
						ret_vx = ret_cvx;

						if (enEC.GetDie() == false) ret_hoko = (int)Mathf.Sign(ret_cvx);
					}
					if(hhit[2] == -2 && hhit[3] != -2)		// 左
					{
						ret_cvx = -Mathf.Abs(cvx);
						ret_vx = ret_cvx;

						if (enEC.GetDie() == false) ret_hoko = (int)Mathf.Sign(ret_cvx);
					}
					break;
				}
				if (convhit != -2)
				{
					ret_conv = tconv;
				}

				// 段差
				if(convx != 0 && num != Enum.EnemyNums.Hecchi)
				{
					// Ledge rules apply when convx is nonzero and compare the target player's side
					// with convx.
					switch (enEC.GetCliff())
					{
					case Enum.EnemyCliffs.Drop: case Enum.EnemyCliffs.VDrop:
						// When the target is on the ledge side, the enemy hops off only if already
						// moving toward it (cvx * convx > 0). Example: convx +1 gives cvx 2.5 and
						// cvy 1 × GetPerfFallDash.
						if(Mathf.Sign(myMC[enEC.GetTarget()].GetPosX() - x) == convx)
						{
							if(0 < cvx * convx)
							{
								if(enEC.GetJumpWeight() == Enum.EnemyJumpWeights.Light)
								{
									soundM.sePlay(Enum.SE.En_Jump, 0.075f * Title_ButtonCtrl.sevol);
								}

								ax -= vx;
								ret_cvx = 2.5f * convx;
								ret_vx = ret_cvx;
								ret_hoko = convx;
								ax += ret_vx;
								ret_cvy = 1 * enEC.GetPerfFallDash();
								ret_vy = ret_cvy;

								ret_jump = Enum.MyJumps.Jump;
							}
						}
						else
						{
							// When the target is behind, the enemy turns back. The V variants
							// creep at 0.25 away from the edge, minus tconv when it points the
							// same way: convx +1 with tconv 1 gives -1.25.
							ax -= vx;
							ret_cvx = Mathf.Abs(cvx) * -convx;
							ret_vx = ret_cvx;
							ret_hoko = -convx;
							ax += ret_vx;
							if(enEC.GetCliff() == Enum.EnemyCliffs.VDrop)
							{
								ret_cvx = 0.25f * -convx;
								if(convhit != -2 && Mathf.Sign(convx) == Mathf.Sign(tconv))
								{
									ret_cvx -= tconv * 1;
								}
							}
						}
						break;
					case Enum.EnemyCliffs.Jump: case Enum.EnemyCliffs.VJump:
						if(Mathf.Sign(myMC[enEC.GetTarget()].GetPosX() - x) == convx)
						{
							if(0 < cvx * convx)
							{
								if(enEC.GetJumpWeight() == Enum.EnemyJumpWeights.Light)
								{
									soundM.sePlay(Enum.SE.En_Jump, 0.075f * Title_ButtonCtrl.sevol);
								}

								ax -= vx;
								ret_cvx = 2.5f * convx;
								ret_vx = ret_cvx;
								ret_hoko = convx;
								ax += ret_vx;
								// Same as Drop, but the jump speed is 20 × GetPerfFallDash.
								ret_cvy = 20 * enEC.GetPerfFallDash();
								ret_vy = ret_cvy;

								ret_jump = Enum.MyJumps.Jump;
							}
						}
						else
						{
							ax -= vx;
							ret_cvx = Mathf.Abs(cvx) * -convx;
							ret_vx = ret_cvx;
							ret_hoko = -convx;
							ax += ret_vx;
							if(enEC.GetCliff() == Enum.EnemyCliffs.VJump)
							{
								ret_cvx = 0.25f * -convx;
								if(convhit != -2 && Mathf.Sign(convx) == Mathf.Sign(tconv))
								{
									ret_cvx -= tconv * 1;
								}
							}
						}
						break;
					// Always turn back from the ledge, with the same V-variant creep.
					case Enum.EnemyCliffs.Turn: case Enum.EnemyCliffs.VTurn:
						ax -= vx;
						ret_cvx = Mathf.Abs(cvx) * -convx;
						ret_vx = ret_cvx;
						ret_hoko = -convx;
						ax += ret_vx;
						if(enEC.GetCliff() == Enum.EnemyCliffs.VTurn)
						{
							ret_cvx = 0.25f * -convx;
							if(convhit != -2 && Mathf.Sign(convx) == Mathf.Sign(tconv))
							{
								ret_cvx -= tconv * 1;
							}
						}
						break;
					case Enum.EnemyCliffs.DiBeam:
						// ビーム床競合時のみの抽選
						int rnd = Random.Range(0, 3);
						// DiBeam picks 0 to 2 at random. When moving toward the ledge, 0 is a
						// small hop (1, 5) and 1 a big jump (1.75, 27); 2 turns back.
						if(rnd == 0)
						{
							if(0 < cvx * convx)
							{
								if(enEC.GetJumpWeight() == Enum.EnemyJumpWeights.Light)
								{
									soundM.sePlay(Enum.SE.En_Jump, 0.075f * Title_ButtonCtrl.sevol);
								}

								ax -= vx;
								ret_cvx = 1 * convx;
								ret_vx = ret_cvx;
								ret_hoko = convx;
								ax += ret_vx;
								ret_cvy = 5 * enEC.GetPerfFallDash();
								ret_vy = ret_cvy;

								ret_jump = Enum.MyJumps.Jump;
							}
						}
						else if(rnd == 1)
						{
							if(0 < cvx * convx)
							{
								if(enEC.GetJumpWeight() == Enum.EnemyJumpWeights.Light)
								{
									soundM.sePlay(Enum.SE.En_Jump, 0.075f * Title_ButtonCtrl.sevol);
								}

								ax -= vx;
								ret_cvx = 1.75f * convx;
								ret_vx = ret_cvx;
								ret_hoko = convx;
								ax += ret_vx;
								ret_cvy = 27 * enEC.GetPerfFallDash();
								ret_vy = ret_cvy;

								ret_jump = Enum.MyJumps.Jump;
							}
						}
						else if(rnd == 2)
						{
							ax -= vx;
							ret_cvx = Mathf.Abs(cvx) * -convx;
							ret_vx = ret_cvx;
							ret_hoko = -convx;
							ax += ret_vx;
						}
						break;
					}
				}

				// Falls to Jump when walking with no floor, unless svel holds or a ledge was found
				// while a cliff rule (GetCliff not 0) is set.
				if(jump == 0 && hhit[0] == -2
					&& (convx == 0 || (int)enEC.GetCliff() == 0)
					&& svel == false)		// 足場がなくて歩行時、ジャンプへ移行
				{
					ret_jump = Enum.MyJumps.Jump;
				}
			}
			else
			{
				// Enemies without bevel sensing bounce or report contacts and skip the ledge
				// rules.
				switch(num)
				{
				// ヘッチ
				case Enum.EnemyNums.Hecchi:
					// Hecchi rebounds vertically, upward after a floor and downward after a
					// ceiling; walls stop it.
					if(hhit[0] != -2 && hhit[1] == -2)		// 着地(上)
					{
						ret_cvy = Mathf.Abs(cvy);		// 自分-cvy
						ret_vy = ret_cvy;			// 自分-vy
					}
					if(hhit[0] == -2 && hhit[1] != -2)		// 天井(下)
					{
						ret_cvy = -Mathf.Abs(cvy);		// 自分-cvy
						ret_vy = ret_cvy;		// 自分-vy
					}
					if(hhit[2] != -2 && hhit[3] == -2)		// 右
					{
						ret_cvx = 0;
						ret_vx = ret_cvx;
					}
					if(hhit[2] == -2 && hhit[3] != -2)		// 左
					{
						ret_cvx = 0;
						ret_vx = ret_cvx;
					}
					// A nonzero convx redirects the vertical step: cvy becomes |cvy| × -convx, and
					// ay is recomputed with it.
					if(convx != 0)
					{
						ay -= vy;
						ret_cvy = Mathf.Abs(cvy) * -convx;		// 自分-cvy
						ret_vy = ret_cvy;			// 自分-vy
						ay += ret_vy;		// 自分-y
					}
					break;
				case Enum.EnemyNums.Pe_Jab: case Enum.EnemyNums.Pe_Straight: case Enum.EnemyNums.Pe_Hook:
				case Enum.EnemyNums.Pe_Wave:
				case Enum.EnemyNums.Ee_ShotS: case Enum.EnemyNums.Ee_ShotFP: case Enum.EnemyNums.Ee_ShotFD:
				case Enum.EnemyNums.Ee_ShotW:
				case Enum.EnemyNums.Ee_LaserS: case Enum.EnemyNums.Ee_LaserL:
				case Enum.EnemyNums.Ee_BlockPiece: case Enum.EnemyNums.Ee_BlockMini:
				case Enum.EnemyNums.Ee_Wave:
				case Enum.EnemyNums.Ee_WingHor: case Enum.EnemyNums.Ee_WingVer:
				case Enum.EnemyNums.Ee_SawS: case Enum.EnemyNums.Ee_SawFP: case Enum.EnemyNums.Ee_SawFD:
				case Enum.EnemyNums.Ee_SawW:
				case Enum.EnemyNums.Ee_Fire: case Enum.EnemyNums.Ee_Drill: case Enum.EnemyNums.Ee_Lightning:
					// 上下左右の判定の場合は動きを止めて、それから消滅
					if (hhit[0] != -2 || hhit[1] != -2
					|| hhit[2] != -2 || hhit[3] != -2
					)
					{
						// Any contact writes 100 into ret_cvx.
						ret_cvx = 100;
					}
					break;
				case Enum.EnemyNums.Ee_BlockBig:
					// Writes a code per contact: 200 floor, 300 ceiling, 400 left and 500 right. A
					// later match overwrites an earlier one.
					if(hhit[0] != -2 && hhit[1] == -2)
					{
						ret_cvx = 200;
					}
					if(hhit[0] == -2 && hhit[1] != -2)
					{
						ret_cvx = 300;
					}
					if(hhit[2] != -2 && hhit[3] == -2)
					{
						ret_cvx = 400;
					}
					if(hhit[2] == -2 && hhit[3] != -2)
					{
						ret_cvx = 500;
					}
					break;
				// 通常
				// 上下左右の感受で上下左右に転向する敵
				case Enum.EnemyNums.Ee_Near: case Enum.EnemyNums.Ee_ShotB: case Enum.EnemyNums.Ee_Gyro:
				case Enum.EnemyNums.Ee_SawB:
				case Enum.EnemyNums.Ee_Blaze:
				default:
					// Bounce: a floor sends cvy up, a ceiling down, a left wall to the right and a
					// right wall to the left.
					if(hhit[0] != -2 && hhit[1] == -2)
					{
						ret_cvy = Mathf.Abs(cvy);
						ret_vy = ret_cvy;
					}
					if(hhit[0] == -2 && hhit[1] != -2)
					{
						ret_cvy = -Mathf.Abs(cvy);
						ret_vy = ret_cvy;
					}
					if(hhit[2] != -2 && hhit[3] == -2)
					{
						ret_cvx = Mathf.Abs(cvx);
						ret_vx = ret_cvx;

						if (enEC.GetDie() == false) ret_hoko = (int)Mathf.Sign(ret_cvx);
					}
					if(hhit[2] == -2 && hhit[3] != -2)
					{
						ret_cvx = -Mathf.Abs(cvx);
						ret_vx = ret_cvx;

						if (enEC.GetDie() == false) ret_hoko = (int)Mathf.Sign(ret_cvx);
					}
					break;
				}
			}
		}

		// Scroll crush for players: a screen clip (-1) on one slot of a pair and a field on the
		// opposite slot are checked. The field's speed on that axis is compared with the scroll
		// speed, and a match deals 1200 press damage.
		if(Game_StageInit.scrtypey == Enum.ScrollTypeY.ManualUp || Game_StageInit.scrtypey == Enum.ScrollTypeY.AutoUp)
		{
			if(whit[0] == -1 && 0 <= (whit[1]) && (whit[1]) < flpFC.Length
			&& Game_FieldScrl.scrollvy > flpFC[(whit[1])].GetVecY())
			{
				if(num == Enum.EnemyNums.__1P__ || num == Enum.EnemyNums.__2P__)
				{
					if(myMC[-(int)num - 1].GetDie() == 0)
					{
						DamagePlayer(myMC[-(int)num - 1], 1200, true);
					}
				}
			}
		}
		if(Game_StageInit.scrtypey == Enum.ScrollTypeY.ManualDown || Game_StageInit.scrtypey == Enum.ScrollTypeY.AutoDown)
		{
			if(whit[1] == -1 && 0 <= (whit[0]) && (whit[0]) < flpFC.Length
			&& flpFC[(whit[0])].GetVecY() > Game_FieldScrl.scrollvy)
			{
				if(num == Enum.EnemyNums.__1P__ || num == Enum.EnemyNums.__2P__)
				{
					if(myMC[-(int)num - 1].GetDie() == 0)
					{
						DamagePlayer(myMC[-(int)num - 1], 1200, true);
					}
				}
			}
		}
		if(Game_StageInit.scrtypex == Enum.ScrollTypeX.ManualRight || Game_StageInit.scrtypex == Enum.ScrollTypeX.AutoRight)
		{
			if(whit[2] == -1 && 0 <= (whit[3]) && (whit[3]) < flpFC.Length
			&& Game_FieldScrl.scrollvx > flpFC[(whit[3])].GetVecX())
			{
				if(num == Enum.EnemyNums.__1P__ || num == Enum.EnemyNums.__2P__)
				{
					if(myMC[-(int)num - 1].GetDie() == 0)
					{
						DamagePlayer(myMC[-(int)num - 1], 1200, true);
					}
				}
			}
		}
		if(Game_StageInit.scrtypex == Enum.ScrollTypeX.ManualLeft || Game_StageInit.scrtypex == Enum.ScrollTypeX.AutoLeft)
		{
			if(whit[3] == -1 && 0 <= (whit[2]) && (whit[2]) < flpFC.Length
			&& flpFC[(whit[2])].GetVecX() > Game_FieldScrl.scrollvx)
			{
				if(num == Enum.EnemyNums.__1P__ || num == Enum.EnemyNums.__2P__)
				{
					if(myMC[-(int)num - 1].GetDie() == 0)
					{
						DamagePlayer(myMC[-(int)num - 1], 1200, true);
					}
				}
			}
		}
		// Field crush: different fields hold the floor and ceiling first-arrival slots, and the
		// floor field moves up faster than the ceiling field. Players take 1200 press damage, and
		// enemies with pmth are killed.
		if(0 <= (whit[0]) && (whit[0]) < flpFC.Length
			&& 0 <= (whit[1]) && (whit[1]) < flpFC.Length
			&& whit[0] != whit[1] 
			&& flpFC[(whit[0])].GetVecY() > flpFC[(whit[1])].GetVecY())
		{
			if(num == Enum.EnemyNums.__1P__ || num == Enum.EnemyNums.__2P__)
			{
				if(myMC[-(int)num - 1].GetDie() == 0)
				{
					DamagePlayer(myMC[-(int)num - 1], 1200, true);
				}
			}
			else if(enEC.GetDie() == false)
			{
				if(pmth == true)
				{
					KillZako();
				}
			}
		}
		// Same rule for walls: the left-wall field moves right faster than the right-wall field.
		if(0 <= (whit[2]) && (whit[2]) < flpFC.Length
			&& 0 <= (whit[3]) && (whit[3]) < flpFC.Length
			&& whit[2] != whit[3] 
			&& flpFC[(whit[2])].GetVecX() > flpFC[(whit[3])].GetVecX())
		{
			if(num == Enum.EnemyNums.__1P__ || num == Enum.EnemyNums.__2P__)
			{
				if(myMC[-(int)num - 1].GetDie() == 0)
				{
					DamagePlayer(myMC[-(int)num - 1], 1200, true);
				}
			}
			else if(enEC.GetDie() == false)
			{
				if(pmth == true)
				{
					KillZako();
				}
			}
		}

		// 核心終了
		//------------------------------------------------
		//　　返り値の設定
		//------------------------------------------------
		ret_x = ax;				// 自分-x
		ret_y = ay;				// 自分-y

		// Screen clips count as contacts here, since -1 is not -2.
		ret_verhitrecord = new bool[] { !(hhit[0] == -2), !(hhit[1] == -2) };

		if(num == Enum.EnemyNums.__1P__ || num == Enum.EnemyNums.__2P__)
		{
			// 追加処理・着地背景判定
			float[] ccx = new float[4] { Mathf.Ceil((bghitx_i[0] + bghitx_i[1]) / 2), Mathf.Ceil((bghitx_i[0] + bghitx_i[1]) / 2),
										 Mathf.Ceil((bghitx_i[0] + bghitx_i[1]) / 2), Mathf.Ceil((bghitx_i[0] + bghitx_i[1]) / 2) };
			// Stand check for players uses probe heights above the bottom midpoint; only slot 3
			// (+31) is read below.
			float[] ccy = new float[4] { Mathf.Ceil((bghity_i[0] + bghity_i[1]) / 2) + 8, Mathf.Ceil((bghity_i[0] + bghity_i[1]) / 2) + 23,
										 Mathf.Ceil((bghity_i[0] + bghity_i[1]) / 2), Mathf.Ceil((bghity_i[0] + bghity_i[1]) / 2) + 31};
			int[,] caax = new int[flpFC.Length, 8];
			int[,] caay = new int[flpFC.Length, 8];
			// Field 0 uses ccx/ccy with clamping; the other fields use the hitx/hity entries of
			// the same slots without clamping.
			for (int s = 0; s < flpFC.Length; ++s)
			{
				float dposx = flpFC[s].GetPosX();
				float dposy = flpFC[s].GetPosY();

				if (s == 0)
				{
					for (int i = 0; i < 4; ++i)
					{
						caax[s, i] = (int)Mathf.Min(Mathf.Max(0, Mathf.Floor(((ax + ccx[i]) - dposx) / 16)), flpFC[s].GetFieldW() - 1);
						caay[s, i] = (int)Mathf.Min(Mathf.Max(0, Mathf.Floor(((ay + ccy[i]) - dposy) / 16)), flpFC[s].GetFieldH() - 1);
					}
				}
				else
				{
					for (int i = 0; i < 4; ++i)
					{
						caax[s, i] = (int)Mathf.Floor(((ax + hitx[i]) - dposx) / 16);
						caay[s, i] = (int)Mathf.Floor(((ay + hity[i]) - dposy) / 16);
					}
				}
			}
			bool assenchk = true;
			for (int s = 0; s < flpFC.Length; ++s)
			{
				// Any field with bit 1 (2) at that cell makes ret_canstand false.
				int chkhit = flpFC[s].GetFieldHit(caax[s, 3], caay[s, 3]);
				if((chkhit & 2) != 0)
				{
					assenchk = false;
				}
			}
			ret_canstand = assenchk;	// 立てるか
			ret_cansit = true;
		}
	}

	//--------------------------------------------------------
	//　　壁面移動
	//--------------------------------------------------------	
	public void SpHitBG_Shinsharin(Enum.EnemyNums num, float x, float y, float vx, float vy, float cvx, float cvy, GameObject layer, int hoko, int sidewall, Enum.MyJumps jump, int conv, float[] bghitx_i, float[] bghity_i,  float obhitx, float obhity, float obhitw, float obhith)
	{

		//------------------------------------------------
		//　　各種初期化
		//------------------------------------------------
		int t;				// 走査用カウンタ

		// 自分のフィールドデータ取得
		Game_FieldCtrl lpFC = layer.GetComponent<Game_FieldCtrl>();

		// SpHitBG_Shinsharin moves a crawler along the faces of its one layer. It tests which
		// sides of its probe box sit in fully solid cells and then applies at most one face change
		// per call. The change is either onto a face it runs into or around an edge when the
		// current face ends.
		ret_x = x;
		ret_y = y;
		ret_vx = vx;
		ret_vy = vy;
		ret_cvx = cvx;
		ret_cvy = cvy;
		ret_layer = layer;
		ret_hoko = hoko;
		ret_sidewall = sidewall;
		ret_jump = jump;
		ret_conv = conv;

		// Once a rule applies, hantei stops further face rules, and it is returned as
		// ret_rotchangeflag.
		bool hantei = false;					// 設置・面判定成功判定用

		// The probe layout matches SpHitBG, except the inward steps are not clamped against the
		// opposite end.
		int sborder = Mathf.Max(new int[] { Mathf.CeilToInt(Mathf.Abs(Mathf.Ceil((bghitx_i[4] + bghitx_i[5]) / 2) - Mathf.Ceil((bghity_i[6] + bghity_i[7]) / 2)) / 16) + 1,		// 少なくとも四つ角以上確保
											Mathf.CeilToInt(Mathf.Abs(Mathf.Ceil((bghity_i[0] + bghity_i[1]) / 2) - Mathf.Ceil((bghity_i[2] + bghity_i[3]) / 2)) / 16) + 1,
											3 });
		if (sborder % 2 == 0) sborder++;	// 真ん中の線が欠けないように偶数の場合は+1

		float[] hitx = new float[(4 * sborder) + 2];
		float[] hity = new float[(4 * sborder) + 2];
		for (t = 0; t < 4; ++t)
		{
			// 真ん中
			hitx[(t * sborder) + 0] = Mathf.Ceil((bghitx_i[(t * 2) + 0] + bghitx_i[(t * 2) + 1]) / 2);
			// 両端
			hitx[(t * sborder) + 1] = bghitx_i[(t * 2) + 0];
			hitx[(t * sborder) + 2] = bghitx_i[(t * 2) + 1];
			// 余りは十六ピクセル時点
			for (int i = 0; i < (sborder - 3) / 2; ++i)
			{
				if (t < 2)
				{
					hitx[(t * sborder) + 3 + (i * 2)] = bghitx_i[(t * 2) + 0] + ((i + 1) * 16);
					hitx[(t * sborder) + 3 + (i * 2) + 1] = bghitx_i[(t * 2) + 1] - ((i + 1) * 16);
				}
				else
				{
					hitx[(t * sborder) + 3 + (i * 2)] = bghitx_i[(t * 2) + 0];
					hitx[(t * sborder) + 3 + (i * 2) + 1] = bghitx_i[(t * 2) + 1];
				}
			}
		}
		// 追加ちょっと足元
		hitx[(4 * sborder) + 0] = (bghitx_i[8]);
		hitx[(4 * sborder) + 1] = Mathf.Ceil((bghitx_i[0] + bghitx_i[1]) / 2);
		for (t = 0; t < 4; ++t)
		{
			// 真ん中
			hity[(t * sborder) + 0] = Mathf.Ceil((bghity_i[(t * 2) + 0] + bghity_i[(t * 2) + 1]) / 2);
			// 両端
			hity[(t * sborder) + 1] = bghity_i[(t * 2) + 0];
			hity[(t * sborder) + 2] = bghity_i[(t * 2) + 1];
			// 余りは十六ピクセル時点
			for (int i = 0; i < (sborder - 3) / 2; ++i)
			{
				if (t < 2)
				{
					hity[(t * sborder) + 3 + (i * 2)] = bghity_i[(t * 2) + 0];
					hity[(t * sborder) + 3 + (i * 2) + 1] = bghity_i[(t * 2) + 1];
				}
				else
				{
					hity[(t * sborder) + 3 + (i * 2)] = bghity_i[(t * 2) + 0] + ((i + 1) * 16);
					hity[(t * sborder) + 3 + (i * 2) + 1] = bghity_i[(t * 2) + 1] - ((i + 1) * 16);
				}
			}
		}
		// 追加ちょっと足元
		hity[(4 * sborder) + 0] = (bghity_i[8]);
		hity[(4 * sborder) + 1] = Mathf.Ceil((bghity_i[0] + bghity_i[1]) / 2) + 12;

		// Only the given layer is tested and its motion is not subtracted, so cqx/cqy equal its
		// current position.
		float vecx = lpFC.GetVecX();
		float vecy = lpFC.GetVecY();
		float posx = lpFC.GetPosX();
		float posy = lpFC.GetPosY();
		float cqx = posx;
		float cqy = posy;
		float cx = x + vx;
		float cy = y + vy;
		float ex = x;
		float ey = y;

		// Hitフィールド番号記録用
		int[] lox = new int[(4 * sborder) + 2];
		int[] loy = new int[(4 * sborder) + 2];
		int[] hax = new int[(4 * sborder) + 2];
		int[] hay = new int[(4 * sborder) + 2];
		// lox/loy are previous cells and hax/hay are candidate cells; ID 0 clamps them to the
		// grid.
		if (lpFC.GetID() == 0)
		{
			for (int i = 0; i < (4 * sborder) + 2; ++i)
			{
				lox[i] = (int)Mathf.Min(Mathf.Max(0, Mathf.Floor(((ex + hitx[i]) - cqx) / 16)), lpFC.GetFieldW() - 1);
				loy[i] = (int)Mathf.Min(Mathf.Max(0, Mathf.Floor(((ey + hity[i]) - cqy) / 16)), lpFC.GetFieldH() - 1);
				hax[i] = (int)Mathf.Min(Mathf.Max(0, Mathf.Floor(((cx + hitx[i]) - posx) / 16)), lpFC.GetFieldW() - 1);
				hay[i] = (int)Mathf.Min(Mathf.Max(0, Mathf.Floor(((cy + hity[i]) - posy) / 16)), lpFC.GetFieldH() - 1);
			}
		}
		else
		{
			for (int i = 0; i < (4 * sborder) + 2; ++i)
			{
				lox[i] = (int)Mathf.Floor(((ex + hitx[i]) - cqx) / 16);
				loy[i] = (int)Mathf.Floor(((ey + hity[i]) - cqy) / 16);
				hax[i] = (int)Mathf.Floor(((cx + hitx[i]) - posx) / 16);
				hay[i] = (int)Mathf.Floor(((cy + hity[i]) - posy) / 16);
			}
		}
		
		
		
		//------------------------------------------------
		//　判定面数を定義
		//------------------------------------------------
		bool[] gen = new bool[4];
		bool[] genfl = new bool[3];		// (0-up 1-le 2-ri)

		// 床
		int movex = 0;
		int movey = 0;
		int hit_data = 0;
		int meibetu = 0;

		movex = 0;
		movey = 0;
		// Sides 0 and 1 are read at (previous x, candidate y) and sides 2 and 3 at (candidate x,
		// previous y). A side counts in gen when any of its probes lands in a cell with all of
		// bits 0–3 set.
		for (int i = 0; i < 4 * sborder; ++i)
		{
			switch (i / (2 * sborder))
			{
			case 0:
				hit_data = lpFC.GetFieldHit(lox[i] + movex, hay[i] + movey);
				break;
			case 1:
				hit_data = lpFC.GetFieldHit(hax[i] + movex, loy[i] + movey);
				break;
			}

			meibetu = 0x0F;
			if ((hit_data & meibetu) == meibetu)
			{
				gen[i / sborder] = true;
			}
		}


		// 床感受
		movex = 0;
		movey = 0;
		hit_data = lpFC.GetFieldHit(hax[0] + movex, hay[0] + movey);
		meibetu = 0x4000;	// ターゲット
		if ((hit_data & meibetu) != 0)
		{
			genfl[0] = true;
		}

		// 天井感受
		movex = 0;
		movey = 0;
		hit_data = lpFC.GetFieldHit(hax[(4 * sborder) + 1] + movex, hay[(4 * sborder) + 1] + movey);
		meibetu = 0x4000;	// 屋根
		if ((hit_data & meibetu) != 0)
		{
			genfl[1] = true;
		}

		// 左感受
		movex = 0;
		movey = 0;
		hit_data = lpFC.GetFieldHit(lox[0] + movex, loy[0] + movey);
		meibetu = 0x4000;	// 右
		if ((hit_data & meibetu) != 0)
		{
			genfl[2] = true;
		}

		// 右感受
		movex = 0;
		movey = 0;
		hit_data = lpFC.GetFieldHit(lox[(4 * sborder) + 1] + movex, loy[(4 * sborder) + 1] + movey);
		meibetu = 0x4000;	// 左
		if ((hit_data & meibetu) != 0)
		{
			genfl[2] = true;
		}

		//-------------------------------------------
		//　　床
		if (!hantei)
		{
			if(gen[0])
			{
				// Falling onto a floor settles on face 0, decrements y by 1, and turns the fall
				// speed into walking speed in the facing direction.
				if(vy < 0)		// 落下物であるならば
				{
					y--;
					sidewall = 0;
					cvx = Mathf.Abs(cvy) * hoko;
					vx = cvx;
					cvy = 0;
					vy = 0;
					hantei = true;
				}
			}
			else if(vx * hoko > 0)		// 横歩きであるならば
			{
				// With no floor under a crawler walking forward, it wraps over the edge onto a
				// wall (face 2 when facing +1, 3 when -1) with vertical speed -|cvx|.
				if(hoko == 1)
				{
					sidewall = 2;
				}
				else
				{
					sidewall = 3;
				}
				cvy = -Mathf.Abs(cvx);
				vy = cvy;
				cvx = 0;
				vx = 0;
				hantei = true;
			}
		}

		//-------------------------------------------
		//　　天井
		if (!hantei)
		{
			// Rising into a ceiling switches to face 1 with horizontal speed |cvy| × -hoko. With
			// no ceiling while vx * hoko < 0, it wraps onto a wall moving up.
			if (gen[1])
			{
				if(vy > 0)		// 上昇物であるならば
				{
					y++;
					sidewall = 1;
					cvx = Mathf.Abs(cvy) * -hoko;
					vx = cvx;
					cvy = 0;
					vy = 0;
					hantei = true;
				}
			}
			else if (vx * hoko < 0)		// 横歩きであるならば
			{
				if (hoko == 1)
				{
					sidewall = 3;
				}
				else
				{
					sidewall = 2;
				}
				cvy = Mathf.Abs(cvx);
				vy = cvy;
				cvx = 0;
				vx = 0;
				hantei = true;
			}
		}

		//-------------------------------------------
		//　　左壁
		if (!hantei)
		{
			// Moving left into a wall switches to face 2 with vertical speed |cvx| × -hoko. With
			// no wall while vy * hoko < 0, it leaves onto face 1 or 0 with horizontal speed
			// -|cvy|.
			if (gen[2])
			{
				if(vx < 0)		// 左引力であるならば
				{
					x--;
					sidewall = 2;
					cvy = Mathf.Abs(cvx) * -hoko;
					vy = cvy;
					cvx = 0;
					vx = 0;
					hantei = true;
				}
			}
			else if (vy * hoko < 0)		// 縦歩きであるならば
			{
				if (hoko == 1)
				{
					sidewall = 1;
				}
				else
				{
					sidewall = 0;
				}
				cvx = -Mathf.Abs(cvy);
				vx = cvx;
				cvy = 0;
				vy = 0;
				hantei = true;
			}
		}

		//-------------------------------------------
		//　　右壁
		if (!hantei)
		{
			// Mirror rule for the right: face 3 with vertical speed |cvx| × hoko, or face 0 or 1
			// with horizontal speed +|cvy|.
			if (gen[3])
			{
				if(vx > 0)		// 右引力であるならば
				{
					x++;
					sidewall = 3;
					cvy = Mathf.Abs(cvx) * hoko;
					vy = cvy;
					cvx = 0;
					vx = 0;
					hantei = true;
				}
			}
			else if (vy * hoko > 0)		// 縦歩きであるならば
			{
				if (hoko == 1)
				{
					sidewall = 0;
				}
				else
				{
					sidewall = 1;
				}
				cvx = Mathf.Abs(cvy);
				vx = cvx;
				cvy = 0;
				vy = 0;
				hantei = true;
			}
		}

		// 核心終了
		//------------------------------------------------
		//　　返り値の設定
		//------------------------------------------------
		x += vx;
		// Position advances by the final velocity, including any face change made above.
		y += vy;

		ret_x = x;
		ret_y = y;
		ret_vx = vx;
		ret_vy = vy;
		ret_cvx = cvx;
		ret_cvy = cvy;
		ret_sidewall = sidewall;


		ret_rotchangeflag = hantei;				// 面変更判定
	}
	
	public void SetEC(Game_EnemyCtrl _enEC)
	{
		// Must run before any other method. It caches the field container, both player
		// controllers, the enemy spawner, the warp judge and the sound manager, found by their
		// names in the scene.
		flpFB = GameObject.Find("ScrollParent").transform.Find("FieldParent").GetComponent<Game_FieldBorn>();

		// 自機データ取得
		myMC[0] = GameObject.Find("ScrollParent").transform.Find("My_1P").GetComponent<Game_MyCtrl>();
		myMC[1] = GameObject.Find("ScrollParent").transform.Find("My_2P").GetComponent<Game_MyCtrl>();

		enpEB = GameObject.Find("ScrollParent").transform.Find("EnemyParent").GetComponent<Game_EnemyBorn>();

		enEC = _enEC;
		bgWJ = GameObject.Find("ScrollParent").GetComponent<Game_WarpJudge>();
		soundM = GameObject.Find("SoundManager").GetComponent<SoundManager>();
	}


	//------------------------------------------------
	//　　ダメージ
	//------------------------------------------------
	private void DamagePlayer(Game_MyCtrl myMC, int atpower, bool pressf)
	{
		// Damage applies only when the matching invincibility timer is spent: the press timer when
		// pressf is set, otherwise the damage timer.
		if((!pressf && myMC.GetMutekiDamage() <= 0) || (pressf && myMC.GetMutekiPress() <= 0))
		{
			soundM.sePlay(Enum.SE.Pl_Damage, 0.075f * Title_ButtonCtrl.sevol);

			// 即死
			if(atpower >= 1200)
			{
				// atpower of 1200 or more clears attack state, sets life to 0 and defeats the
				// player regardless of remaining life.
				myMC.SetAttackNum(Enum.MyAttackNums.None);
				myMC.SetAttackTime(0);
				myMC.SetAttackWalkLock(false);
				myMC.SetAttackDualFallLock(false);
				myMC.SetAttackHeat(0);

				Game_WarpJudge.pllife[myMC.GetID()] = 0;
				bgWJ.DrawGuage(myMC.GetID());
				// ret_jump and ret_cvx written here can be overwritten by later steps of SpHitBG
				// in the same call.
				ret_jump = Enum.MyJumps.Jump;
				
				myMC.SetDie(Enum.MyDies.Defeat);
				ret_cvx = 0;				// 自分-cvx
			}
			else
			{
				// Life drops by atpower and stops at 0; for example, 1000 minus 240 leaves 760.
				Game_WarpJudge.pllife[myMC.GetID()] = Mathf.Max(Game_WarpJudge.pllife[myMC.GetID()] - atpower, 0);
				bgWJ.DrawGuage(myMC.GetID());
				myMC.SetAttackNum(Enum.MyAttackNums.None);
				myMC.SetAttackTime(0);
				myMC.SetAttackWalkLock(false);
				myMC.SetAttackDualFallLock(false);
				myMC.SetAttackHeat(0);

				if(Game_WarpJudge.pllife[myMC.GetID()] > 0)
				{
					// A survivor gets SetDamage(20) and damage invincibility 76, plus press
					// invincibility 76 when the hit was a press.
					myMC.SetDamage(20);
					myMC.SetMutekiDamage(76);		// ダメージ無敵
					if (pressf == true)
					{
						myMC.SetMutekiPress(76);		// プレス無敵
					}
				}
				else
				{
					ret_jump = Enum.MyJumps.Jump;
				
					myMC.SetDie(Enum.MyDies.Defeat);
					ret_cvx = 0;				// 自分-cvx
				}
			}
		}
	}


	//------------------------------------------------
	//　　雑魚退治
	//------------------------------------------------
	private void KillZako()
	{
		// Shared enemy death path: plays the kick-damage sound and sends fixed action codes,
		// SetKilled(-1), SetLavad(false) and SetDie(true) to enEC. It acts only on the enemy given
		// to SetEC.
		soundM.sePlay(Enum.SE.En_Damage_Kick, 0.075f * Title_ButtonCtrl.sevol);
		enEC.SetAction(1, 8);
		enEC.SetAction(2, 2001);
		enEC.SetKilled(-1);
		enEC.SetLavad(false);
		enEC.SetDie(true);
	}

}
