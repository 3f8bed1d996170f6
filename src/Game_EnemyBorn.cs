/*
 * Spawns enemy objects from prefabs and sprite frames, which are loaded once into static tables
 * indexed by enemy number, and parents each spawn under this object. Each frame, Update first
 * spawns every entry queued in the two parallel field-request lists and empties them. Then, unless
 * paused or talking, it works through the reinforcement lists and finally calls the field's
 * respawn routine. Each reinforcement entry is spread across parallel static lists at one shared
 * index. It is timed by a frame counter while the scroll position lies inside a tile range, and it
 * is placed just outside a randomly chosen open screen edge. EnemyBorn indexes the tables that
 * Awake fills to 200 entries.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

//敵出現管理クラス
public class Game_EnemyBorn : MonoBehaviour
{
	//変数宣言
	public static int         havekeycnt;
	
	//1P機・2P機関連オブジェクト
	private Game_MyCtrl[]     myMC = new Game_MyCtrl[2];
	
	//敵出現関連オブジェクト
	private Game_FieldBorn    flpFB;
	
	//外部クラスの動的エントリ
	private SoundManager      soundM;


	//---------------------------------------------
	//変数の取得(敵キャラデータ用)
	//	imgDataFile 敵キャラファイル名
	//	prefabFile  敵キャラのプレハブ
	//---------------------------------------------
	public  static  List <Sprite[]>  b_Chr = new List <Sprite[]> (200);
	/// <summary>
	/// Indexed by enemy number like b_Chr; a null entry means no prefab, which EnemyBorn treats as
	/// nothing to spawn.
	/// </summary>
	public  static  List <GameObject>  b_Pre = new List <GameObject> (200);
	
	//---------------------------------------------
	//変数の取得(出現割り込み用のリスト)
	//	ebornoblist OBよりの出現データ保有者のリスト
	//	ebornidlist OBよりの出現データ保有者のリストの中の出現データのリスト
	//---------------------------------------------
	public  static  List <Game_FieldCtrl>  ebornoblist = new List <Game_FieldCtrl> (32);
	/// <summary>
	/// Parallel to ebornoblist: entry k pairs field controller k with a spawn-data index inside it,
	/// and Update empties both after spawning.
	/// </summary>
	public  static  List <int>             ebornidlist = new List <int> (32);


	//---------------------------------------------
	//変数の取得(援軍出現用のリスト)
	//	assistnum       敵の番号を保有
	//	assistact       敵のアクションを保有
	//	assisthavekey   敵がキーを持っているかどうかを保有
	//	assisthoko      出現地点がどこかを保有
	//	assisttimelimit 出現までの時間を保有
	//	assistoblimit   最大出現数を保有
	//	assisttimecnt   計測を始めてからの時間のカウンター
	//	assistobcnt     出現した数のカウンター
	//	assistscrollhitx 出現を許すスクロールポイントのXの範囲を保有
	//	assistscrollhity 出現を許すスクロールポイントのYの範囲を保有
	//---------------------------------------------
	public  static  List <Enum.EnemyNums>  assistnum       = new List <Enum.EnemyNums> (8);
	/// <summary>
	/// All reinforcement lists here are parallel, so index i in every list describes one entry and
	/// they must be added to and cleared together; each assistact array needs at least six values,
	/// copied into the spawn settings.
	/// </summary>
	public  static  List <int[]>           assistact       = new List <int[]>           (8);
	public  static  List <bool>            assisthavekey   = new List <bool>            (8);
	/// <summary>
	/// Open-wall flags by spawn position: [0] above the view, [1] below, [2] left, [3] right.
	/// </summary>
	public  static  List <bool[]>          assisthoko      = new List <bool[]>          (8);
	public  static  List <int>             assisttimelimit = new List <int>             (8);
	public  static  List <int>             assistoblimit   = new List <int>             (8);
	/// <summary>
	/// Counts frames spent inside the scroll range and is reset to 0 after each spawn attempt.
	/// </summary>
	public  static  List <int>             assisttimecnt   = new List <int>             (8);
	public  static  List <int>             assistobcnt     = new List <int>             (8);
	/// <summary>
	/// Ranges are in 16-pixel tiles as a half-open start/end pair; {10, 20} admits scrollx from 160
	/// up to but not including 320.
	/// </summary>
	public  static  List <int[]>           assistscrollhitx= new List <int[]>           (8);
	public  static  List <int[]>           assistscrollhity= new List <int[]>           (8);
	
	
	
	//---------------------------------------------
   	//初期化
	//---------------------------------------------
	void Awake()
	{
		//--- 自機オブジェクトの取得 ---
		myMC[0]            = GameObject.Find("ScrollParent").transform.Find("My_1P"   ).GetComponent <Game_MyCtrl>   ();
		myMC[1]            = GameObject.Find("ScrollParent").transform.Find("My_2P"   ).GetComponent <Game_MyCtrl>   ();
		
		//--- 出現関連オブジェクトの取得 ---
		flpFB              = GameObject.Find("ScrollParent").transform.Find("FieldParent").GetComponent <Game_FieldBorn>();
		
		//--- 外部スクリプトの動的参照 ---
		soundM             = GameObject.Find("SoundManager").GetComponent <SoundManager>();
		
		//--- 敵キャラデータの作成 ---
		if (b_Chr.Count < 200)
		{
			const  string  imgDataFile = "Images/gchara/";
			
			// Every sprite under the folder is loaded once, and frames are then picked from this
			// array by name.
			Sprite[]  srcImgs = Resources.LoadAll<Sprite> (imgDataFile);
			
			// Starting at the current count means the static table, which outlives this component,
			// is filled only once and resumes where it stopped.
			for (int e_i = b_Chr.Count; e_i < 200; e_i++)
			{
				Sprite[]  idles;
				
				switch ((Enum.EnemyNums) e_i)
				{
				// Shared entries read earlier slots of b_Chr, which works because each of these
				// enum values exceeds the shared index and the table is filled in ascending order.
				case Enum.EnemyNums.SenkuusuiB   : idles = b_Chr [12 ]; break; // 12番の画像を共用
				case Enum.EnemyNums.SenshasuiB   : idles = b_Chr [15 ]; break; // 15番の画像を共用
				
				case Enum.EnemyNums.Ee_ShotFP    :
				case Enum.EnemyNums.Ee_ShotB     :
				case Enum.EnemyNums.Ee_ShotFD    :
				case Enum.EnemyNums.Ee_ShotW     : idles = b_Chr [91 ]; break; // 91番の画像を共用
					
				case Enum.EnemyNums.Ee_SawFP     :
				case Enum.EnemyNums.Ee_SawB      :
				case Enum.EnemyNums.Ee_SawFD     :
				case Enum.EnemyNums.Ee_SawW      : idles = b_Chr [105]; break; // 105番の画像を共用
					
				case Enum.EnemyNums.Ef_ShineF    :
				case Enum.EnemyNums.Ef_ShineIC   :
				case Enum.EnemyNums.Ef_ShineOC   : idles = b_Chr [150]; break; // 150番の画像を共用
					
				default :
					idles = new Sprite[ 0 ];
					
					// Frames are named en, the number as three digits, an underscore and the
					// frame; for number 7 it looks for en007_0, en007_1 and so on, stopping at the
					// first missing name, so a gap ends the sequence and no match leaves an empty
					// array.
					for (int i = 0; ; i++)
					{
						Sprite[]  idles2 = new Sprite[idles.Length + 1];
						
						// The array grows by one per found frame, and the last slot of the
						// candidate holds the search result.
						System.Array.Copy (idles, idles2, idles.Length );
						
						idles2 [idles.Length ] = System.Array.Find (srcImgs, (Sprite sprite) => { return sprite.name.Equals ("en" + e_i.ToString ("D3") + "_" + i.ToString ()); });
						
						if (idles2 [idles.Length] == null)
						{
							break;
						}
						
						idles = idles2;
					}
					
					break;
				}
				
				// Added in order, so index e_i matches the enemy number.
				b_Chr.Add (idles);
			}
		}
		
		
		//--- 敵キャラプレハブの作成 ---
		if (b_Pre.Count < 200)
		{
			const  string  prefabFile = "Prefabs/enemy/En_";
			
			for (int e_i = b_Pre.Count; e_i < 200; e_i++)
			{
				try
				{
					// Prefab names are En_ plus the three-digit number, e.g. En_012.
					b_Pre.Add (Resources.Load (prefabFile + e_i.ToString ("D3")) as GameObject);
				}
				catch (System.Exception)
				{
					// A null keeps the list aligned with enemy numbers.
					b_Pre.Add (null);
				}
			}
		}
	}
	
	//---------------------------------------------
	//フレーム単位での更新
	//---------------------------------------------
	void Update()
	{
		//--- OBより出現リストのチェック ---
		for (int i = 0; i < ebornoblist.Count; i++)
		{
			// Tile coordinates become pixels at the tile centre plus the field's origin: tile x 3
			// gives 3*16+8 = 56 added to GetPosX. The six action values and the key flag come from
			// the same entry.
			EnemyBorn (ebornoblist [i].GetEnemyID (ebornidlist [i]), ebornoblist [i], ebornidlist [i], (Enum.EnemyNums) ebornoblist [i].GetEnemyNum (ebornidlist [i]), ebornoblist [i].gameObject, ebornoblist [i].GetEnemyX (ebornidlist [i]) * 16f + 8f + ebornoblist [i].GetPosX (), ebornoblist [i].GetEnemyY (ebornidlist [i]) * 16f + 8f + ebornoblist [i].GetPosY (), new GameObject [2], new float [] { ebornoblist [i].GetEnemyAction0 (ebornidlist [i]),ebornoblist [i].GetEnemyAction1 (ebornidlist [i]),ebornoblist [i].GetEnemyAction2 (ebornidlist [i]),ebornoblist [i].GetEnemyAction3 (ebornidlist [i]),ebornoblist [i].GetEnemyAction4 (ebornidlist [i]),ebornoblist [i].GetEnemyAction5 (ebornidlist [i])}, ebornoblist [i].GetEnemyHaveKey (ebornidlist [i]));
		}
		
		//--- OBからの出現リスト初期化 ---
		ebornoblist.Clear ();
		// Cleared before the pause check, so queued requests still spawn and are dropped while
		// paused or talking.
		ebornidlist.Clear ();

		
		//--- ポーズ時及び会話時はここから ---
		if (Game_WarpJudge.pauseflag || Game_WarpJudge.talkflag) return;
		
		//--- 敵援軍出現 ---
		if (Game_WarpJudge.gameflag == Enum.GameFlags.Play && !Game_FieldScrl.clearspinflag)
		{
			//援軍リストのチェック
			for (int i = 0; i < assistnum.Count; i++)
			{
				//援軍を呼ぶスクロールポイントに入ったかどうかの判断
				if (assistscrollhitx [i][0] * 16 <= Game_FieldScrl.scrollx && Game_FieldScrl.scrollx < assistscrollhitx [i][1] * 16 &&
					assistscrollhity [i][0] * 16 <= Game_FieldScrl.scrolly && Game_FieldScrl.scrolly < assistscrollhity [i][1] * 16)
				{
					// Counts only while inside the range; leaving the range stops the count
					// without resetting it.
					assisttimecnt [i]++;
					
					//カウンターと時間設定の比較
					if (assisttimecnt [i] == assisttimelimit [i])
					{
						//出現
						if (assistobcnt [i] < assistoblimit [i])
						{
							//戦車水用
							if (assistnum[i] == Enum.EnemyNums.SenshasuiA || assistnum[i] == Enum.EnemyNums.SenshasuiB)
							{
								//横壁左右のどちらが開いているか探す
								while (assisthoko [i][2] || assisthoko [i][3])
								{
									// Tanks pick the left or right edge with equal odds, and both
									// branches give a y offset of 168 to 239 from scrolly, the
									// lowest 72 pixels of a 240-high view.
									int  soracnt = UnityEngine.Random.Range(0, 144);
									
									if (soracnt < 72)
									{
										if (assisthoko [i][2])
										{
											// A left-edge spawn needs each player to be disabled
											// or at least 128 px from the left edge. The test is
											// waived for a player when the right wall is closed or
											// the other player is enabled at 272 px or more.
											if (! myMC [0].GetEnabled (false) || myMC [0].GetPosX () - Game_FieldScrl.scrollx >= 128 || (myMC [1].GetEnabled (false) && myMC [1].GetPosX () - Game_FieldScrl.scrollx >= 272 || ! assisthoko[i][3]))
											{
												if (! myMC [1].GetEnabled (false) || myMC [1].GetPosX () - Game_FieldScrl.scrollx >= 128 || (myMC [0].GetEnabled (false) && myMC [0].GetPosX () - Game_FieldScrl.scrollx >= 272 || ! assisthoko[i][3]))
												{
													// The negative id -i-10 (-10 for entry 0), no field
													// and entry -1 mark a reinforcement; x is 24 px left
													// of the view, shifted by four times the scroll
													// velocity.
													EnemyBorn (-i-10, null, -1, assistnum [i], flpFB.GetRoot().gameObject, Game_FieldScrl.scrollx + Game_FieldScrl.scrollvx * 4f - 24, soracnt + 240 - 72 + Game_FieldScrl.scrolly + Game_FieldScrl.scrollvy * 4f, new GameObject [2], new float [] { assistact[i][0],assistact[i][1],assistact[i][2],assistact[i][3],assistact[i][4],assistact[i][5]}, assisthavekey[i]);
													assistobcnt [i]++;
													// A spawn ends this attempt; otherwise the loop
													// rolls again.
													break;
												}
											}
										}
										
										// When the left wall is the only open one, a blocked roll
										// gives up instead of rolling forever.
										if (! assisthoko [i][0] && !assisthoko [i][1] && assisthoko [i][2] && !assisthoko [i][3])
										{
											break;
										}
									}
									else
									{
										if (assisthoko [i][3])
										{
											// Mirror of the left-edge test: players must be left
											// of 272 px, away from the right edge, with the same
											// waivers using 128 px and the left wall.
											if (! myMC [0].GetEnabled (false) || myMC [0].GetPosX () - Game_FieldScrl.scrollx < 272 || (myMC [1].GetEnabled (false) && myMC [1].GetPosX () - Game_FieldScrl.scrollx < 128 || ! assisthoko[i][2]))
											{
												if (! myMC [1].GetEnabled (false) || myMC [1].GetPosX () - Game_FieldScrl.scrollx < 272 || (myMC [0].GetEnabled (false) && myMC [0].GetPosX () - Game_FieldScrl.scrollx < 128 || ! assisthoko[i][2]))
												{
													// Spawns 24 px past the right edge of the 400-wide
													// view, with the same 168 to 239 height band.
													EnemyBorn (-i-10, null, -1, assistnum [i], flpFB.GetRoot().gameObject, Game_FieldScrl.scrollx + Game_FieldScrl.scrollvx * 4f + 400 + 24, soracnt - 72 + 240 - 72 + Game_FieldScrl.scrolly + Game_FieldScrl.scrollvy * 4f, new GameObject [2], new float [] { assistact[i][0],assistact[i][1],assistact[i][2],assistact[i][3],assistact[i][4],assistact[i][5]}, assisthavekey[i]);
													assistobcnt [i]++;
													break;
												}
											}
										}
										
										if (!assisthoko [i][0] && !assisthoko [i][1] && !assisthoko [i][2] && assisthoko [i][3])
										{
											break;
										}
									}
								}
							}

							//その他の敵
							else
							{
								//開いている壁を探す
								while (assisthoko [i][0] || assisthoko [i][1] || assisthoko [i][2] || assisthoko [i][3])
								{
									// The 0 to 1279 roll splits by edge length: 0-399 top, 400-799
									// bottom, 800-1039 left, 1040-1279 right. The roll also gives
									// the offset along that edge, so 900 means the left wall at y
									// offset 100.
									int  soracnt = UnityEngine.Random.Range(0, 1280);
									
									if (soracnt < 400)
									{
										if (assisthoko [i][0])
										{
											// A top spawn needs each player at least 88 px below
											// the view top. The test is waived when the bottom
											// wall is closed or the other player is enabled at 152
											// px or more.
											if (! myMC [0].GetEnabled (false) || myMC [0].GetPosY () - Game_FieldScrl.scrolly >= 88 || (myMC [1].GetEnabled (false) && myMC [1].GetPosY () - Game_FieldScrl.scrolly >= 152 || ! assisthoko[i][1]))
											{
												if (! myMC [1].GetEnabled (false) || myMC [1].GetPosY () - Game_FieldScrl.scrolly >= 88 || (myMC [0].GetEnabled (false) && myMC [0].GetPosY () - Game_FieldScrl.scrolly >= 152 || ! assisthoko[i][1]))
												{
													// x follows the roll, and y is 24 px above the view.
													EnemyBorn (-i-10, null, -1, assistnum [i], flpFB.GetRoot().gameObject, soracnt + Game_FieldScrl.scrollx + Game_FieldScrl.scrollvx * 4f, Game_FieldScrl.scrolly + Game_FieldScrl.scrollvy * 4f - 24, new GameObject [2], new float [] { assistact[i][0],assistact[i][1],assistact[i][2],assistact[i][3],assistact[i][4],assistact[i][5]}, assisthavekey[i]);
													assistobcnt [i]++;
													break;
												}
											}
										}
										
										if (assisthoko [i][0] && !assisthoko [i][1] && !assisthoko [i][2] && !assisthoko [i][3])
										{
											break;
										}
									}
									else if (soracnt < 400 * 2)
									{
										if (assisthoko [i][1])
										{
											// Mirror of the top test: players must be above 152
											// px, with the waiver using 88 px and the top wall.
											if (! myMC [0].GetEnabled (false) || myMC [0].GetPosY () - Game_FieldScrl.scrolly < 152 || (myMC [1].GetEnabled (false) && myMC [1].GetPosY () - Game_FieldScrl.scrolly < 88 || ! assisthoko[i][0]))
											{
												if (! myMC [1].GetEnabled (false) || myMC [1].GetPosY () - Game_FieldScrl.scrolly < 152 || (myMC [0].GetEnabled (false) && myMC [0].GetPosY () - Game_FieldScrl.scrolly < 88 || ! assisthoko[i][0]))
												{
													// Subtracting 400 makes x run 0 to 399, and y is 24
													// px below the 240-high view.
													EnemyBorn (-i-10, null, -1, assistnum [i], flpFB.GetRoot().gameObject, soracnt - 400 + Game_FieldScrl.scrollx + Game_FieldScrl.scrollvx * 4f, Game_FieldScrl.scrolly + Game_FieldScrl.scrollvy * 4f + 240 + 24, new GameObject [2], new float [] { assistact[i][0],assistact[i][1],assistact[i][2],assistact[i][3],assistact[i][4],assistact[i][5]}, assisthavekey[i]);
													assistobcnt [i]++;
													break;
												}
											}
										}
										
										if (! assisthoko [i][0] && assisthoko [i][1] && !assisthoko [i][2] && !assisthoko [i][3])
										{
											break;
										}
									}
									else if (soracnt < 400 * 2 + 240)
									{
										if (assisthoko [i][2])
										{
											if (! myMC [0].GetEnabled (false) || myMC [0].GetPosX () - Game_FieldScrl.scrollx >= 128 || (myMC [1].GetEnabled (false) && myMC [1].GetPosX () - Game_FieldScrl.scrollx >= 272 || ! assisthoko[i][3]))
											{
												if (! myMC [1].GetEnabled (false) || myMC [1].GetPosX () - Game_FieldScrl.scrollx >= 128 || (myMC [0].GetEnabled (false) && myMC [0].GetPosX () - Game_FieldScrl.scrollx >= 272 || ! assisthoko[i][3]))
												{
													// The y offset is the roll minus 800, from 0 to 239.
													EnemyBorn (-i-10, null, -1, assistnum [i], flpFB.GetRoot().gameObject, Game_FieldScrl.scrollx + Game_FieldScrl.scrollvx * 4f - 24, soracnt - 400 - 400 + Game_FieldScrl.scrolly + Game_FieldScrl.scrollvy * 4f, new GameObject [2], new float [] { assistact[i][0],assistact[i][1],assistact[i][2],assistact[i][3],assistact[i][4],assistact[i][5]}, assisthavekey[i]);
													assistobcnt [i]++;
													break;
												}
											}
										}
										
										if (!assisthoko [i][0] && !assisthoko [i][1] && assisthoko [i][2] && !assisthoko [i][3])
										{
											break;
										}
									}
									else
									{
										if (assisthoko [i][3])
										{
											if (! myMC [0].GetEnabled (false) || myMC [0].GetPosX () - Game_FieldScrl.scrollx < 272 || (myMC [1].GetEnabled (false) && myMC [1].GetPosX () - Game_FieldScrl.scrollx < 128 || ! assisthoko[i][2]))
											{
												if (! myMC [1].GetEnabled (false) || myMC [1].GetPosX () - Game_FieldScrl.scrollx < 272 || (myMC [0].GetEnabled (false) && myMC [0].GetPosX () - Game_FieldScrl.scrollx < 128 || ! assisthoko[i][2]))
												{
													// The y offset is the roll minus 1040, from 0 to
													// 239.
													EnemyBorn (-i-10, null, -1, assistnum [i], flpFB.GetRoot().gameObject, Game_FieldScrl.scrollx + Game_FieldScrl.scrollvx * 4f + 400 + 24, soracnt - 400 - 400 - 240 + Game_FieldScrl.scrolly + Game_FieldScrl.scrollvy * 4f, new GameObject [2], new float [] { assistact[i][0],assistact[i][1],assistact[i][2],assistact[i][3],assistact[i][4],assistact[i][5]}, assisthavekey[i]);
													assistobcnt [i]++;
													break;
												}
											}
										}
										
										if (!assisthoko [i][0] && !assisthoko [i][1] && !assisthoko [i][2] && assisthoko [i][3])
										{
											break;
										}
									}
								}
							}
						}

						// Reset even when the cap is reached or the roll gave up, so the next
						// attempt comes after another full limit of frames in range.
						assisttimecnt [i] = 0;
					}
				}
			}
		}
		
		//--- 敵の再出現処理 ---
		flpFB.EnemyReborn();
	}
	
	
	//---------------------------------------------
	//敵出現
	//	id   敵のID
	//	num  敵の番号
	//	x    出現位置のx座標
	//	y    出現位置のy座標
	//---------------------------------------------
	public GameObject EnemyBorn (int id, Game_FieldCtrl _eb_field, int eb_id, Enum.EnemyNums num, GameObject layer, float x, float y, GameObject[] parent, float[] settei, bool havekey = false)
	{
		//プレハブ未登録のときは抜ける
		if (b_Pre [(int) num] == null)  return null;
		
		// num must be below 200, the size of both tables.
		GameObject  obj = Instantiate (b_Pre [(int) num]) as GameObject;
		
		// Parenting here lets CountRaijinhekiMini and DestroyEnemys find every spawned enemy among
		// the children.
		obj.transform.parent = this.transform;

		// The prefab must carry Game_EnemyCtrl, which receives this enemy number's sprite frames.
		obj.GetComponent <Game_EnemyCtrl>().EnemyBorn (id, _eb_field, eb_id, num, layer, x, y, parent, settei, havekey, b_Chr [(int) num]);
		
		return obj;
	}
	
	
	//---------------------------------------------
	//ザコ敵の数を返す(現在は常に0)
	//---------------------------------------------
	public int CountZako()
	{
		int  cnt = 0;
		
		return cnt;
	}
	
	//---------------------------------------------
	//出現中のRaijinhekiMiniの数を返す
	//---------------------------------------------
	public int CountRaijinhekiMini()
	{
		int  cnt = 0;
		
		for (int i = 0; i < transform.childCount; i++)
		{
			Game_EnemyCtrl  cnad = transform.GetChild (i).GetComponent <Game_EnemyCtrl>();
			
			// Counts live children of that type and skips those marked old-area by DestroyEnemys.
			if (cnad.GetOldAreaFlag() == false && cnad != null && ! cnad.GetDie () && cnad.GetNum () == Enum.EnemyNums.RaijinhekiMini)  cnt++;
		}
		
		return cnt;
	}
	
	//---------------------------------------------
	//全ての敵を消去
	//---------------------------------------------
	public void DestroyEnemys()
	{
		for (int i = 0; i < transform.childCount; i++)
		{
			// Destroy takes effect at frame end, so the flag is set first to make the object count
			// as gone for the rest of this frame.
			transform.GetChild (i).GetComponent <Game_EnemyCtrl>().SetOldAreaFlag (true);
			Destroy (transform.GetChild (i).gameObject);
		}
		
		// The static key count is reset together with the enemies.
		havekeycnt = 0;
	}
}
