/*
 * Loads one stage area from CSV tables and resets the scene for it. MapInit clears the old fields,
 * the static spawn lists of Game_EnemyBorn and the live enemies, calls MapLoad, then resets the
 * players, the static scroll state of Game_FieldScrl, the background and the music. MapLoad reads
 * a header into the static stage settings, then the laser-panel and assist tables, then a field
 * table. Each row of the field table becomes a framed grid of cell pairs. EditToHit turns a grid
 * into hit bits, and EditToChip, with the Edit* variant pickers, turns it into graphic numbers for
 * flpFB.FieldBorn. The CSV readers and the ret list are reused, so each read or call replaces what
 * was there before.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Scene component whose entry point is MapInit; Awake must have run first, because MapInit and
/// MapLoad use the references it caches. The public static fields keep the settings of the last
/// loaded area and are shared by every instance.
/// </summary>
public class Game_StageInit : MonoBehaviour {
    /// <summary>
    /// Reader 0 loads the top-level area tables in turn (h, o, oa, f), and reader 1 loads the
    /// tables named inside their rows (grids, overlays, gimmick lists). MapLoad treats every
    /// CSVRead as replacing csvDatas, so it uses each table fully before the next read on the same
    /// reader.
    /// </summary>
    private CSVReader[] csvCB = new CSVReader[]{new CSVReader(),new CSVReader()};

    /// <summary>
    /// Set by MapLoad from header column 0; MapInit compares it with obgm to decide whether the
    /// music changes.
    /// </summary>
    [HideInInspector] public static Enum.BGM bgm;  //ステージのＢＧＭ
    /// <summary>
    /// Header column 1; EditToChip switches on it to choose a palette-specific tile table.
    /// </summary>
    [HideInInspector] public static Enum.FieldPalletes bpal;  //ステージ全体のイメージカラー
    /// <summary>
    /// Header column 2; MapInit uses (int)bbg as an index into bgChr.
    /// </summary>
    [HideInInspector] public static Enum.BackGraphics bbg;  //ステージの背景画像
    /// <summary>
    /// Header columns 3 and 4 fill scrtypex and scrtypey; this class only stores them.
    /// </summary>
    [HideInInspector] public static Enum.ScrollTypeX scrtypex;  //横スクロールの仕方
    [HideInInspector] public static Enum.ScrollTypeY scrtypey;  //縦スクロールの仕方
    /// <summary>
    /// The music MapInit last started or stopped. Until the first change it holds the enum's zero
    /// value, so an area whose bgm parses to that value starts nothing on the first load.
    /// </summary>
    [HideInInspector] public static Enum.BGM obgm;

    /// <summary>
    /// Indexed by (int)bbg in MapInit. It needs an entry for every background value a header can
    /// name, or the index throws.
    /// </summary>
    public Sprite[] bgChr;    //背景画像の配列

    private Transform backTR;  //背景の画像を管理(コンポーネント)に参照するためだけのトランスフォーム
    private SpriteRenderer backSR;  //背景の画像を管理するスプライトレンダラー
    private Game_FieldBorn flpFB;   //フィールドの要素を管理しているかたまり(のスクリプト)
    /// <summary>
    /// Index 0 is My_1P and index 1 is My_2P, lining up with the indices of Game_WarpJudge.pllive
    /// in MapInit.
    /// </summary>
    private Game_MyCtrl[] myMC = new Game_MyCtrl[2];   //プレイヤーのスクリプト
    private Game_EnemyBorn enpEB;   //ザコキャラを管理しているかたまり(のスクリプト)
    private Game_FieldScrl bgFS;    //画面スクロールの座標とかどうとかを決めたりする人
    private Game_WarpJudge bgWJ;    //ワープポイントがあるかどうかとかの人
    private SoundManager soundM;    //音を管理します。はい。

    /// <summary>
    /// Must run before MapInit is used. DistG, ScrollParent (with direct children FieldParent,
    /// My_1P, My_2P and EnemyParent) and SoundManager must exist by name at this point.
    /// GameObject.Find and transform.Find return null for a missing name, and the chained member
    /// access then throws.
    /// </summary>
    void Awake(){
        //情報の取得系
        backTR = GameObject.Find("DistG").transform;
        // The same DistG object as backTR, looked up a second time.
        backSR = GameObject.Find("DistG").GetComponent<SpriteRenderer>();
        // MapInit later searches the children of FieldParent by their Game_FieldCtrl ID to choose
        // the players' parent.
        flpFB = GameObject.Find("ScrollParent").transform.Find("FieldParent").GetComponent<Game_FieldBorn>();
        myMC[0] = GameObject.Find("ScrollParent").transform.Find("My_1P").GetComponent<Game_MyCtrl>();
        myMC[1] = GameObject.Find("ScrollParent").transform.Find("My_2P").GetComponent<Game_MyCtrl>();
        enpEB = GameObject.Find("ScrollParent").transform.Find("EnemyParent").GetComponent<Game_EnemyBorn>();
        // Game_FieldScrl and Game_WarpJudge sit on ScrollParent itself, not on a child.
        bgFS = GameObject.Find("ScrollParent").GetComponent<Game_FieldScrl>();
        bgWJ = GameObject.Find("ScrollParent").GetComponent<Game_WarpJudge>();
        soundM = GameObject.Find("SoundManager").GetComponent<SoundManager>();
    }

    //ステージのファイルを開き、指定したデータでマップの字列を出します。
    public void MapInit(int stage, int area, int layer, int startx, int starty, int starth){
        // Teardown before loading: fields first, then the assist lists, then enemies. The assist
        // lists are parallel, with entry m of each describing the same spawn, and MapLoad only
        // appends to them. Every one of them has to be emptied here, or indices would pair entries
        // from different areas.
        flpFB.DestroyFields();   //マップ情報を消します
        Game_EnemyBorn.ebornoblist.Clear();   //雑魚敵の出現管理を空に
        Game_EnemyBorn.ebornidlist.Clear();   //雑魚敵の出現管理を空に
        Game_EnemyBorn.assistnum.Clear();   //雑魚敵の出現管理を空に
        Game_EnemyBorn.assistact.Clear();   //雑魚敵の出現管理を空に
        Game_EnemyBorn.assisthavekey.Clear();   //雑魚敵の出現管理を空に
        Game_EnemyBorn.assisthoko.Clear();   //雑魚敵の出現管理を空に
        Game_EnemyBorn.assisttimelimit.Clear();   //雑魚敵の出現管理を空に
        Game_EnemyBorn.assistoblimit.Clear();   //雑魚敵の出現管理を空に
        Game_EnemyBorn.assisttimecnt.Clear();   //雑魚敵の出現管理を空に
        Game_EnemyBorn.assistobcnt.Clear();   //雑魚敵の出現管理を空に
        Game_EnemyBorn.assistscrollhitx.Clear();   //雑魚敵の出現管理を空に
        Game_EnemyBorn.assistscrollhity.Clear();   //雑魚敵の出現管理を空に
        enpEB.DestroyEnemys();   //雑魚敵を消します

        // MapLoad fills bgm, bbg, bpal and the scroll types, so every step below that reads them
        // must come after it.
        MapLoad(stage, area);//マップファイルを読みます

        int i;   //ワープ抑制(？)情報をリセットし
        // Every slot of the static antime array goes back to -1 once the new fields exist.
        for(i = 0; i < Game_FieldBorn.antime.Length; i++){
            Game_FieldBorn.antime[i] = -1;
        }

        //フィールドの状態をアレンジ
        backSR.sprite = bgChr[(int)bbg];
        // DistF is found by name on each call rather than cached, and is set to black at 60%
        // opacity.
        GameObject.Find("DistF").GetComponent<SpriteRenderer>().color = new Color(0.0f, 0.0f, 0.0f, 0.6f);
        //プレイヤーの位置等をリセットし
        GameObject rootpl = flpFB.GetRoot().gameObject;
        // childCount is read on each pass, and the whole list is scanned without stopping at the
        // first match.
        for(i = 0; i < flpFB.transform.childCount; i++){
            if(flpFB.transform.GetChild(i).GetComponent<Game_FieldCtrl>().GetID() == layer){
                rootpl = flpFB.transform.GetChild(i).gameObject;
            }
        }
        // With both players alive, they are offset from startx by 0.375*starth in opposite
        // directions: player 0 at startx + 0.375*starth and player 1 at startx - 0.375*starth. A
        // starth of 1 gives +0.375 and -0.375; a starth of -1 gives the reverse. The first
        // ResetStatus argument is true when Game_WarpJudge.warppoint[0] is not -1.
        if(Game_WarpJudge.pllive[0] && Game_WarpJudge.pllive[1]){
          for(i = 0; i < 2; i++){
            if(Game_WarpJudge.pllive[i]){
              // After the flag come false, the chosen parent, the x position, starty and starth.
              myMC[i].ResetStatus((Game_WarpJudge.warppoint[0] != -1), false, rootpl, startx - (i * 0.75f - 0.375f) * starth, starty, starth);
            }
          }
        }
        else{
          // Otherwise only a living player is reset, at startx itself; a dead one is not touched
          // here.
          for(i = 0; i < 2; i++){
            if(Game_WarpJudge.pllive[i]){
              myMC[i].ResetStatus((Game_WarpJudge.warppoint[0] != -1), false, rootpl, startx, starty, starth);
            }
          }
        }


        // Scroll state returns to fixed start values before BGScroll and BGPosition are called
        // below.
        Game_FieldScrl.leaderox = -1200.0F;
        Game_FieldScrl.leaderoy = -1200.0F;
        // The scroll offsets go back to 0; backedgex, backedgey and quakecnt likewise start clean
        // for the new area.
        Game_FieldScrl.scrollx = 0;   //スクロールもリセットし
        Game_FieldScrl.scrolly = 0;
        // (6 / 1) is integer 6, so centerx = 200 - 54*starth: 146 for starth 1 and 254 for starth
        // -1.
        Game_FieldScrl.centerx = 200 - starth*9*(6 / 1);   //画面の中心もリセットし
        Game_FieldScrl.centery = 120;
        Game_FieldScrl.backedgex = 0.0F;
        Game_FieldScrl.backedgey = 0.0F;
        Game_FieldScrl.quakecnt = 0;

        Game_FieldScrl.clearspinflag = false;
        // Called only after every scroll field above has been reset; BGScroll gets true here, and
        // BGPosition follows it.
        bgFS.BGScroll(true);
        bgFS.BGPosition();

        // Music changes only when the new area's bgm differs from obgm. Moving between areas with
        // the same bgm makes no call, so the current track is left alone. None stops channel 0;
        // anything else plays on channel 0 at 0.05 times Title_ButtonCtrl.bgmvol, so a bgmvol of
        // 10 gives 0.5.
        if(bgm != obgm){
            if(bgm == Enum.BGM.None){
                // bgmStop and bgmPlay both address channel 0, so area music always uses the same
                // channel.
                soundM.bgmStop(0);
            }else{
                soundM.bgmPlay(0, bgm, 0.05f * Title_ButtonCtrl.bgmvol);
            }
            // Updated on both the stop path and the play path, so two None areas in a row stop
            // only once.
            obgm = bgm;
        }


    }

    //ステージファイルを開いて、情報を伝えます
    public void MapLoad(int stage, int area){
        // w and h track the current grid size of the field being built, and they change as
        // overlays and the frame are added.
        int i, j, k, l, m, w, h;
        // Holds one int[2] per cell, row-major at index k*w+j. EditToHit and EditToChip switch on
        // [1] first and on [0] within it. The capacity of 256*64 is only a starting size.
        List<int[]> flc = new List<int[]>(256*64);   //マップの字列
        // Hit bits from EditToHit for the current field; replaced with a new list for every field
        // row.
        List<int> fld = new List<int>(256*64);   //当たり判定のチェック
        // Graphic numbers from EditToChip for the current field; replaced in the same way as fld.
        List<int> fll = new List<int>(256*64);   //フィールドの要素を指定
        // Laser panels of the field currently being built, taken from lop by field index.
        List<int[]> loc = new List<int[]>(25*8);
        // Set per field from row 0 of the gimmick table.
        Enum.FieldGoWaits ef_gw;   //ギミック
        Enum.FieldStraightRails ef_wr;   //ギミック
        int ecg_nu;   //ギミック
        float ecg_mg;   //ギミック
        float ecg_mw;   //ギミック
        // One array per gimmick index: ecg_wm collects float pairs and ecg_pm collects int
        // triples, and both are rebuilt for each field row.
        List<float[]> ecg_wm = new List<float[]>(1024);   //ギミック
        List<int[]> ecg_pm = new List<int[]>(1024);   //ギミック

        // Every row of the o table, for all fields; filtered per field into loc.
        List<int[]> lop = new List<int[]>(200);   //レーザーパネルの情報
        List<int[]> lcp = new List<int[]>(8);   //会話パネルの情報

        // csvF, csvO, csvO2 and csvF2 all refer to csvCB[0]. Each read replaces the table of the
        // one before, so each table is used completely before the next CSVRead.
        CSVReader csvF = csvCB[0];
        // The path is Stages/h plus stage, an underscore and area, so stage 3 area 0 reads
        // Stages/h3_0. The o, oa and f tables use the same pattern.
        csvF.CSVRead("Stages/h" + stage.ToString() + "_" + area.ToString());   //データを取得します。
        // Header row 0, columns 0-4. System.Enum names the framework type; plain Enum in this file
        // is the game's own type holding BGM, FieldPalletes and the rest. TryParse sets the out
        // value to the zero value when the text matches no member, so a wrong name does not throw.
        System.Enum.TryParse(csvCB[0].csvDatas[0][0], out bgm);   //BGM
        System.Enum.TryParse(csvCB[0].csvDatas[0][1], out bpal);   //フィールドの陰影
        System.Enum.TryParse(csvCB[0].csvDatas[0][2], out bbg);   //背景画像
        System.Enum.TryParse(csvCB[0].csvDatas[0][3], out scrtypex);   //横スクロール方法
        System.Enum.TryParse(csvCB[0].csvDatas[0][4], out scrtypey);   //縦スクロール方法

        CSVReader csvO = csvCB[0];
        csvO.CSVRead("Stages/o" + stage.ToString() + "_" + area.ToString());
        lop.Clear();
        // Every row is data, from row 0 on. Column 0 is an EnemyNums name and columns 1-10 are
        // integers; int.Parse throws on a non-number or on a row shorter than 11 columns. Column 1
        // is the field index compared with i in the field loop, and columns 2 and 3 are cell
        // positions converted there.
        for(i = 0; i < csvCB[0].csvDatas.Count; i++){
            Enum.EnemyNums a;
            // A name that matches no EnemyNums member gives the zero value, which is stored as
            // that integer.
            System.Enum.TryParse(csvCB[0].csvDatas[i][0], out a);
            lop.Add(new int[]{(int)a, int.Parse(csvCB[0].csvDatas[i][1]), int.Parse(csvCB[0].csvDatas[i][2]), int.Parse(csvCB[0].csvDatas[i][3]), int.Parse(csvCB[0].csvDatas[i][4]), int.Parse(csvCB[0].csvDatas[i][5]), int.Parse(csvCB[0].csvDatas[i][6]), int.Parse(csvCB[0].csvDatas[i][7]), int.Parse(csvCB[0].csvDatas[i][8]), int.Parse(csvCB[0].csvDatas[i][9]), int.Parse(csvCB[0].csvDatas[i][10])});
        }

        CSVReader csvO2 = csvCB[0];
        // oa rows need 16 columns, a name followed by 15 integers. They are kept in lcp only long
        // enough to be spread into the Game_EnemyBorn lists.
        csvO2.CSVRead("Stages/oa" + stage.ToString() + "_" + area.ToString());
        lcp.Clear();
        for(i = 0; i < csvCB[0].csvDatas.Count; i++){
            Enum.EnemyNums a;
            System.Enum.TryParse(csvCB[0].csvDatas[i][0], out a);
            // Same shape as the o rows, but reaching column 15.
            lcp.Add(new int[]{ (int)a, int.Parse(csvCB[0].csvDatas[i][1]), int.Parse(csvCB[0].csvDatas[i][2]), int.Parse(csvCB[0].csvDatas[i][3]), int.Parse(csvCB[0].csvDatas[i][4]), int.Parse(csvCB[0].csvDatas[i][5]), int.Parse(csvCB[0].csvDatas[i][6]), int.Parse(csvCB[0].csvDatas[i][7]), int.Parse(csvCB[0].csvDatas[i][8]), int.Parse(csvCB[0].csvDatas[i][9]), int.Parse(csvCB[0].csvDatas[i][10]), int.Parse(csvCB[0].csvDatas[i][11]), int.Parse(csvCB[0].csvDatas[i][12]), int.Parse(csvCB[0].csvDatas[i][13]), int.Parse(csvCB[0].csvDatas[i][14]), int.Parse(csvCB[0].csvDatas[i][15])});
        }
        // Columns map as follows: 0 (the type) to assistnum, 1 to assisthoko, 2 to assisttimecnt,
        // 3 to assisttimelimit, 4 to assistoblimit, 5 and 6 to assistscrollhitx, 8 and 7 (in that
        // order) to assistscrollhity, 9-14 to assistact, and 15 to assisthavekey; assistobcnt
        // starts at 0. One entry is added to every list per row, which keeps the lists the same
        // length.
        for(i = 0; i < lcp.Count; i++){   //敵キャラの予約ってことで各種データをコピー
            Game_EnemyBorn.assistnum.Add((Enum.EnemyNums)lcp[i][0]);
            Game_EnemyBorn.assistact.Add(new int[]{lcp[i][9], lcp[i][10], lcp[i][11], lcp[i][12], lcp[i][13], lcp[i][14]});
            // Any nonzero value in column 15 counts as true.
            if(lcp[i][15] == 0){
                Game_EnemyBorn.assisthavekey.Add(false);
            }else{
                Game_EnemyBorn.assisthavekey.Add(true);
            }
            // Column 1 is read as four flags, from bits 1, 2, 4 and 8 in that order: 5 gives true,
            // false, true, false. Higher bits are ignored.
            Game_EnemyBorn.assisthoko.Add(new bool[]{((lcp[i][1] & 1) != 0),((lcp[i][1] & 2) != 0),((lcp[i][1] & 4) != 0),((lcp[i][1] & 8) != 0)});
            Game_EnemyBorn.assisttimecnt.Add(lcp[i][2]);
            Game_EnemyBorn.assisttimelimit.Add(lcp[i][3]);
            Game_EnemyBorn.assistoblimit.Add(lcp[i][4]);
            Game_EnemyBorn.assistscrollhitx.Add(new int[]{lcp[i][5],lcp[i][6]});
            // Column 8 goes first. After the conversion RootH-16-y at the end of MapLoad, a row
            // whose column 7 is not above its column 8 ends with [0] not above [1].
            Game_EnemyBorn.assistscrollhity.Add(new int[]{lcp[i][8],lcp[i][7]});
            Game_EnemyBorn.assistobcnt.Add(0);
        }


        CSVReader csvF2 = csvCB[0];
        // Field table, one row per field, with row 0 the root. Column 0 "f" loads the grid from
        // the file named in column 1; otherwise columns 1 and 2 give width and height, and columns
        // 3 and 4 the pair for every cell. Columns 5 and 6 place non-root fields, 7 and 9 are
        // passed to FieldBorn, 8 names the gimmick file, and overlay groups of seven columns start
        // at column 10.
        csvF2.CSVRead("Stages/f" + stage.ToString() + "_" + area.ToString());   //マップヘッダーを取得します。
        // The field index i is the row index: o rows refer to fields by this number, and i 0 gets
        // rootflag.
        for(i = 0; i < csvCB[0].csvDatas.Count; i++){
            flc.Clear();fld.Clear();fll.Clear();   //なきゃ動かないのでっす
            if(csvCB[0].csvDatas[i][0] == "f"){
                // Grid file: row 0 gives the width in column 1 and the height in column 2. Rows 1
                // to h hold three columns per cell, of which columns j*3+1 and j*3+2 become [0]
                // and [1].
                csvCB[1].CSVRead("Stages/" + csvCB[0].csvDatas[i][1]);
                // w and h come from the grid file's header, not from the f row.
                w = int.Parse(csvCB[1].csvDatas[0][1]);
                h = int.Parse(csvCB[1].csvDatas[0][2]);
                // All cells are allocated first so that the next loop can write by index k*w+j.
                for(k = 0; k < h; k++){
                    for(j = 0; j < w; j++){
                        flc.Add(new int[2]);   //配列を最後に追加
                    }
                }
                for(k = 0; k < h; k++){
                    for(j = 0; j < w; j++){   //フィールドの大きさ分、フィールドの要素を設定します。
                        // h-1-k+1 is h-k, so grid row k reads file row h-k: with h 3, rows 0, 1
                        // and 2 read file rows 3, 2 and 1.
                        flc[k * w + j][0] = int.Parse(csvCB[1].csvDatas[h - 1 - k + 1][j * 3 + 1]);   //とりあえずフィールドの配置を決定
                        flc[k * w + j][1] = int.Parse(csvCB[1].csvDatas[h - 1 - k + 1][j * 3 + 2]);   //Ｙ軸の正の向きから、Ｙ軸の負の向きにへ変更
                    }
                }
            }else{
                // Filled grid: w by h cells, all set to the pair in columns 3 and 4.
                w = int.Parse(csvCB[0].csvDatas[i][1]);
                h = int.Parse(csvCB[0].csvDatas[i][2]);
                for(k = 0; k < h; k++){
                    for(j = 0; j < w; j++){
                        flc.Add(new int[2]);   //配列を最後に追加
                    }
                }
                for(k = 0; k < h; k++){
                    for(j = 0; j < w; j++){   //フィールドの大きさ分、フィールドの要素を設定します。
                        flc[k * w + j][0] = int.Parse(csvCB[0].csvDatas[i][3]);   //とりあえずフィールドの配置を決定
                        flc[k * w + j][1] = int.Parse(csvCB[0].csvDatas[i][4]);   //とりあえずフィールドの配置を決定
                    }
                }
            }
            // The group count is (Length-10)/7 with integer division, so a partial group at the
            // end is ignored: 24 columns give groups at 10-16 and 17-23. Within a group, +0 is "f"
            // or not, +1 a file name or width, +2 the height, +3 and +4 the fill pair, +5 the x
            // offset and +6 the y offset, in current grid cells. Each group grows the grid as
            // needed, so later groups see the size left by earlier ones.
            for(j = 0; j < (csvCB[0].csvDatas[i].Length - 10) / 7; j++){
                if(csvCB[0].csvDatas[i][j * 7 + 10] == "f"){
                    // The overlay file goes into reader 1, replacing the base grid file loaded
                    // there; its header gives the overlay size.
                    csvCB[1].CSVRead("Stages/" + csvCB[0].csvDatas[i][j * 7 + 11]);
                    // New bounds: fa and fc are the x and y offsets capped at 0, and fb and fd are
                    // the overlay's far edges raised to at least w and h. Example: with w 10 and h
                    // 8, a 4x3 overlay at (-2, 6) gives fa -2, fc 0, fb 10 and fd 9, so the grid
                    // becomes 12 by 9.
                    int fa = Mathf.Min(int.Parse(csvCB[0].csvDatas[i][j * 7 + 15]), 0);
                    int fc = Mathf.Min(int.Parse(csvCB[0].csvDatas[i][j * 7 + 16]), 0);
                    // fb and fd use the overlay file's own width and height plus the offsets.
                    int fb = Mathf.Max(int.Parse(csvCB[1].csvDatas[0][1]) + int.Parse(csvCB[0].csvDatas[i][j * 7 + 15]), w);
                    int fd = Mathf.Max(int.Parse(csvCB[1].csvDatas[0][2]) + int.Parse(csvCB[0].csvDatas[i][j * 7 + 16]), h);
                    // Growth order: a spare blank; then fd-h whole rows of the final width at the
                    // end; then, for each old row from last to first, its right padding at (k+1)*w
                    // and its left padding at k*w; then -fc rows in front; then one blank removed.
                    // Working from the last row keeps k*w valid for rows not yet padded. The 12x9
                    // example adds 12 at the end and 2 per row: 80+1+12+16-1 = 108 = 12*9.
                    flc.Add(new int[2]);
                    // Adds fd-h new rows of width fb-fa, or none when the overlay stays within the
                    // old height.
                    for(k = 0; k < (fb - fa) * (fd - h); k++){
                        flc.Add(new int[2]);   //配列を最後に追加
                    }
                    // For each old row, last to first: fb-w blanks at the row's end, then -fa
                    // blanks at its start.
                    for(k = h - 1; k >= 0; k--){
                        for(l = 0; l < fb - w; l++){
                            flc.Insert((k + 1) * w, new int[2]);   //配列を指定した場所に挿入
                        }
                        for(l = 0; l < -fa; l++){
                            flc.Insert(k * w, new int[2]);   //配列を指定した場所に挿入
                        }
                    }
                    // Adds -fc full rows in front when the y offset is negative; each row is fb-fa
                    // wide.
                    for(k = 0; k < (fb - fa) * (-fc); k++){
                        flc.Insert(0, new int[2]);   //配列を指定した場所に挿入
                    }
                    // Drops one blank to balance the spare added before growth. Every blank is
                    // {0,0}, so which one goes does not change the grid.
                    flc.RemoveAt(flc.Count - 1);
                    // Overlay tiles overwrite the canvas at their offsets. The stride is the new
                    // width fb-fa. Unlike the base file, overlay file rows are read without
                    // flipping: overlay row k, counted from the y offset, reads file row k+1.
                    for(k = int.Parse(csvCB[0].csvDatas[i][j * 7 + 16]); k < int.Parse(csvCB[1].csvDatas[0][2]) + int.Parse(csvCB[0].csvDatas[i][j * 7 + 16]); k++){
                        for(l = int.Parse(csvCB[0].csvDatas[i][j * 7 + 15]); l < int.Parse(csvCB[1].csvDatas[0][1]) + int.Parse(csvCB[0].csvDatas[i][j * 7 + 15]); l++){
                            // (k-fc)*(fb-fa)+(l-fa) moves overlay coordinates to the new origin:
                            // in the example, cell (6, -2) lands at 6*12+0 = 72, row 6, column 0.
                            flc[(k - fc) * (fb - fa) + (l - fa)][0] = int.Parse(csvCB[1].csvDatas[k - int.Parse(csvCB[0].csvDatas[i][j * 7 + 16]) + 1][(l - int.Parse(csvCB[0].csvDatas[i][j * 7 + 15])) * 3 + 1]);   //とりあえずフィールドの配置を決定
                            flc[(k - fc) * (fb - fa) + (l - fa)][1] = int.Parse(csvCB[1].csvDatas[k - int.Parse(csvCB[0].csvDatas[i][j * 7 + 16]) + 1][(l - int.Parse(csvCB[0].csvDatas[i][j * 7 + 15])) * 3 + 2]);   //とりあえずフィールドの配置を決定
                        }
                    }
                    // w and h take the grown size, so the next group's offsets are measured
                    // against this grid.
                    w = fb - fa;
                    h = fd - fc;
                }else{
                    // Fill overlay: the same growth as a file overlay, with every covered cell set
                    // to the pair in +3 and +4.
                    int fa = Mathf.Min(int.Parse(csvCB[0].csvDatas[i][j * 7 + 15]), 0);
                    int fc = Mathf.Min(int.Parse(csvCB[0].csvDatas[i][j * 7 + 16]), 0);
                    // Width and height come from columns +1 and +2 of the group instead of from a
                    // file header.
                    int fb = Mathf.Max(int.Parse(csvCB[0].csvDatas[i][j * 7 + 11]) + int.Parse(csvCB[0].csvDatas[i][j * 7 + 15]), w);
                    int fd = Mathf.Max(int.Parse(csvCB[0].csvDatas[i][j * 7 + 12]) + int.Parse(csvCB[0].csvDatas[i][j * 7 + 16]), h);
                    flc.Add(new int[2]);
                    for(k = 0; k < (fb - fa) * (fd - h); k++){
                        flc.Add(new int[2]);   //配列を最後に追加
                    }
                    for(k = h - 1; k >= 0; k--){
                        for(l = 0; l < fb - w; l++){
                            flc.Insert((k + 1) * w, new int[2]);   //配列を指定した場所に挿入
                        }
                        for(l = 0; l < -fa; l++){
                            flc.Insert(k * w, new int[2]);   //配列を指定した場所に挿入
                        }
                    }
                    for(k = 0; k < (fb - fa) * (-fc); k++){
                        flc.Insert(0, new int[2]);   //配列を指定した場所に挿入
                    }
                    flc.RemoveAt(flc.Count - 1);
                    // Every covered cell gets the same pair, so row order makes no difference
                    // here.
                    for(k = int.Parse(csvCB[0].csvDatas[i][j * 7 + 16]); k < int.Parse(csvCB[0].csvDatas[i][j * 7 + 12]) + int.Parse(csvCB[0].csvDatas[i][j * 7 + 16]); k++){
                        for(l = int.Parse(csvCB[0].csvDatas[i][j * 7 + 15]); l < int.Parse(csvCB[0].csvDatas[i][j * 7 + 11]) + int.Parse(csvCB[0].csvDatas[i][j * 7 + 15]); l++){
                            flc[(k - fc) * (fb - fa) + (l - fa)][0] = int.Parse(csvCB[0].csvDatas[i][j * 7 + 13]);   //とりあえずフィールドの配置を決定
                            flc[(k - fc) * (fb - fa) + (l - fa)][1] = int.Parse(csvCB[0].csvDatas[i][j * 7 + 14]);   //とりあえずフィールドの配置を決定
                        }
                    }
                    w = fb - fa;
                    h = fd - fc;
                }
            }

            // Frame: the same growth with fe and fg at -1, fh at w+1 and fi at h+1 wraps the grid
            // in one ring of {0,0} cells, so w and h each grow by 2 (12x9 becomes 14x11). Real
            // cells then lie in rows 1 to h-2 and columns 1 to w-2. EditToHit and EditToChip can
            // therefore read i-1, i+1, j-1 and j+1 around any real cell, and their rootflag tests
            // on row 1, row h-2, column 1 and column w-2 mean the cell touches this ring.
            int fe = -1;
            int fg = -1;
            int fh = w + 1;
            // fh and fi are one past the old right and bottom, so the growth formulas add exactly
            // one cell or row on each side.
            int fi = h + 1;
            flc.Add(new int[2]);
            // fi-h is 1, so one row of fh-fe = w+2 blanks goes in at h*w, after the last real row.
            for(k = 0; k < fi - h; k++){
                for(l = 0; l < fh - fe; l++){
                    flc.Insert(h * w, new int[2]);   //配列を指定した場所に挿入
                }
            }
            // Then one blank goes on each side of every row, from the last row back, and one row
            // of w+2 goes in front. Removing the spare blank leaves (w+2)*(h+2) cells.
            for(k = h - 1; k >= 0; k--){
                for(l = 0; l < fh - w; l++){
                    flc.Insert((k + 1) * w, new int[2]);   //配列を指定した場所に挿入
                }
                for(l = 0; l < -fe; l++){
                    flc.Insert(k * w, new int[2]);   //配列を指定した場所に挿入
                }
            }
            // -fg is 1: one row of w+2 blanks goes in front.
            for(k = 0; k < -fg; k++){
                for(l = 0; l < fh - fe; l++){
                    flc.Insert(0, new int[2]);   //配列を指定した場所に挿入
                }
            }
            flc.RemoveAt(flc.Count - 1);
            // w and h now include the ring, and the gimmick and laser-panel conversions below use
            // this h.
            w = fh - fe;
            h = fi - fg;


            // EditToHit and EditToChip both return the shared ret list, and EditToChip clears it
            // first. The hit bits are therefore copied into a new list before EditToChip runs, and
            // fll is copied because the next field row clears ret again. rootflag is true only for
            // row 0.
            fld = new List<int>(EditToHit((i == 0), w, h, flc));
            // fll is computed from the same flc plus the copied hit bits.
            fll = new List<int>(EditToChip((i == 0), w, h, flc, fld));

            // The gimmick table named in column 8 is loaded into reader 1. Its row 0 holds a
            // go/wait flag, a straight/rail flag, a count, and two integers that are divided by 4
            // (6 becomes 1.5).
            csvCB[1].CSVRead("Stages/" + csvCB[0].csvDatas[i][8]);
            ecg_wm.Clear();
            ecg_pm.Clear();
            // Only the exact text "g" selects Go.
            if(csvCB[1].csvDatas[0][0] == "g"){
                ef_gw = Enum.FieldGoWaits.Go;
            }else{
                ef_gw = Enum.FieldGoWaits.Wait;
            }
            // Only "s" selects Straight; any other text, not only "r", selects Rail.
            if(csvCB[1].csvDatas[0][1] == "s"){
                ef_wr = Enum.FieldStraightRails.Straight;
            }else{   //'r'
                ef_wr = Enum.FieldStraightRails.Rail;
            }
            // ecg_nu sizes the two lists below. A value of 0 leaves them empty, and any data row
            // then throws.
            ecg_nu = int.Parse(csvCB[1].csvDatas[0][2]);
            ecg_mg = int.Parse(csvCB[1].csvDatas[0][3]) / 4.0f;
            ecg_mw = int.Parse(csvCB[1].csvDatas[0][4]) / 4.0f;
            // Creates ecg_nu empty arrays, one per gimmick index. Later rows append by the index
            // in their column 0, which must be below ecg_nu or the List indexer throws.
            for(k = 0; k < ecg_nu; k++){
                ecg_wm.Add(new float[]{});
                ecg_pm.Add(new int[]{});
            }
            // Three-column rows add the point (col1/4, col2/4) to ecg_wm; other rows add (col1+1,
            // h-2-col2, col3) to ecg_pm. Each append allocates a longer array and copies the old
            // one, so points stay in file order.
            for(k = 1; k < csvCB[1].csvDatas.Count; k++){
                if(csvCB[1].csvDatas[k].Length == 3){   //レールの場合
                    // The index from column 0 is parsed again on each use; the array grows by 2
                    // for the new point.
                    float[] vec = new float[ecg_wm[int.Parse(csvCB[1].csvDatas[k][0])].Length + 2];
                    Array.Copy(ecg_wm[int.Parse(csvCB[1].csvDatas[k][0])], vec, ecg_wm[int.Parse(csvCB[1].csvDatas[k][0])].Length);
                    vec[ecg_wm[int.Parse(csvCB[1].csvDatas[k][0])].Length] = float.Parse(csvCB[1].csvDatas[k][1]) / 4.0f;
                    vec[ecg_wm[int.Parse(csvCB[1].csvDatas[k][0])].Length + 1] = float.Parse(csvCB[1].csvDatas[k][2]) / 4.0f;
                    ecg_wm[int.Parse(csvCB[1].csvDatas[k][0])] = vec;
                }else{   //移動床の場合
                    // Grows by 3: x+1, the converted y, then column 3 unchanged.
                    int[] cchip = new int[ecg_pm[int.Parse(csvCB[1].csvDatas[k][0])].Length + 3];
                    Array.Copy(ecg_pm[int.Parse(csvCB[1].csvDatas[k][0])], cchip, ecg_pm[int.Parse(csvCB[1].csvDatas[k][0])].Length);
                    cchip[ecg_pm[int.Parse(csvCB[1].csvDatas[k][0])].Length] = int.Parse(csvCB[1].csvDatas[k][1]) + 1;
                    // h-2-1-y+1 is h-2-y, using the framed h: with h 20, y 0 maps to row 18, the
                    // last real row, and y 17 maps to row 1. The x+1 skips the left ring column.
                    cchip[ecg_pm[int.Parse(csvCB[1].csvDatas[k][0])].Length + 1] = h - 2 - 1 - int.Parse(csvCB[1].csvDatas[k][2]) + 1;
                    cchip[ecg_pm[int.Parse(csvCB[1].csvDatas[k][0])].Length + 2] = int.Parse(csvCB[1].csvDatas[k][3]);
                    ecg_pm[int.Parse(csvCB[1].csvDatas[k][0])] = cchip;
                }
            }

            // loc is cleared and refilled per field; FieldBorn receives the same list object each
            // time, as it does ecg_wm and ecg_pm.
            loc.Clear();   //一旦レーザーパネルの一時的なものをクリア
            for(k = 0; k < lop.Count; k++){   //そして、自分のフィールドのレーザーパネル情報だけ探してくる
                // Column 1 of an o row selects the field by its row index in the f table.
                if(i == lop[k][1]){
                    // Entry layout: the index k into lop, the type, x+1, h-2-y, then columns 4-10.
                    // The position uses the same conversion as moving-floor points.
                    loc.Add(new int[]{k, lop[k][0], lop[k][2] + 1, h - 2 - 1 - lop[k][3] + 1, lop[k][4], lop[k][5], lop[k][6], lop[k][7], lop[k][8], lop[k][9], lop[k][10]});
                }
            }

            // The root field is placed at 0,0. Other fields go at column 5 times 16 and at
            // (GetRootH() - column 6 - h) times 16, with h the framed height. GetRootH is first
            // called here, after row 0 has gone through FieldBorn. Example: GetRootH 40, a column
            // 6 value of 5 and h 12 give 368.
            if(i == 0){
                // rootflag for the Edit passes was i == 0, matching this root call.
                flpFB.FieldBorn(i, w, h, fll, fld, 0, 0, int.Parse(csvCB[0].csvDatas[i][7]), int.Parse(csvCB[0].csvDatas[i][9]), loc, ef_gw, ef_wr, ecg_nu, ecg_mg, ecg_mw, ecg_wm, ecg_pm);
            }else{
                flpFB.FieldBorn(i, w, h, fll, fld, int.Parse(csvCB[0].csvDatas[i][5]) * 16, (flpFB.GetRootH() - int.Parse(csvCB[0].csvDatas[i][6]) - h) * 16, int.Parse(csvCB[0].csvDatas[i][7]), int.Parse(csvCB[0].csvDatas[i][9]), loc, ef_gw, ef_wr, ecg_nu, ecg_mg, ecg_mw, ecg_wm, ecg_pm);
            }
        }

        // After all fields are built, the x bounds gain 1, like the x+1 used for panels, and the y
        // bounds become GetRootH()-16-y (-2-15+1 folded together). With GetRootH 40, a y of 10
        // becomes 14.
        for(m = 0; m < Game_EnemyBorn.assistscrollhitx.Count; m++){
            // Each assist entry is converted once here, against the root height rather than a
            // per-field height.
            Game_EnemyBorn.assistscrollhitx[m][0] = Game_EnemyBorn.assistscrollhitx[m][0] +1;
            Game_EnemyBorn.assistscrollhitx[m][1] = Game_EnemyBorn.assistscrollhitx[m][1] +1;
            Game_EnemyBorn.assistscrollhity[m][0] = flpFB.GetRootH() - 2 - 15 - Game_EnemyBorn.assistscrollhity[m][0] + 1;//[0]をyGO用に。
            Game_EnemyBorn.assistscrollhity[m][1] = flpFB.GetRootH() - 2 - 15 - Game_EnemyBorn.assistscrollhity[m][1] + 1;
        }
    }



    /// <summary>
    /// Scratch list shared by EditToHit and EditToChip. Each clears, fills and returns this same
    /// object, so a caller must copy a result before the next call.
    /// </summary>
    private List<int> ret = new List<int>(256*64);   //当たり判定のギミック
    /// <summary>
    /// Builds hit bits for each cell of a framed grid. Bits 1, 2, 4 and 8 are the sides that
    /// EditToChip's comments call from above, below, left and right (15 means all four). Bit 16
    /// marks the cell at row i-1 with 32 in a later pass, and 1024, 2048, 4096 and 8192 come
    /// straight from the kind table. Values are OR-ed in, so the passes only add bits.
    /// </summary>
    private List<int> EditToHit(bool rootflag, int w, int h, List<int[]> fld_file){
        // ret is refilled from scratch each call with w*h zeros, so cells that match no case end
        // with no bits.
        ret.Clear();
        int i, j;
        for(i = 0; i < h; i++){
            for(j = 0; j < w; j++){
                ret.Add(0);   //配列を最後に追加
            }
        }

        for(i = 0; i < h; i++){
            for(j = 0; j < w; j++){
                // When [1] is below 1, [0] 1 or 2 closes all four sides, anything else stays 0,
                // and the kind table is skipped.
                if(fld_file[i * w + j][1] < 1){   //上下左右を判定されない
                    switch(fld_file[i * w + j][0]){
                        case 1:   //進入可、すべての方向から
                            ret[i * w + j] |= 15;
                            break;
                        case 2:   //進入不可『風』
                            ret[i * w + j] |= 15;
                            break;
                    }
                    continue;
                }
                // Kind table by [1], then by [0]; unlisted pairs stay 0. Examples: [1] 3 with [0]
                // 5 gives 17 (16|1), [1] 7 with [0] 0 gives 1039 (1024|15), and [1] 8 with [0] 3
                // gives 15|2048|4096 = 6159.
                switch(fld_file[i * w + j][1]){   //◆指定したブロックの位置を変更。無い場合は下に足す。
                    // [1] 1 sets nothing here.
                    case 1:   break;
                    case 2:   //◆『巨大斜め床左』　◇滑りなし　※見た目だけ指定の向き
                        switch(fld_file[i * w + j][0]){
                            case 3:   //『進入不可』
                            case 4:   //『ジャンプ台（』
                                ret[i * w + j] |= 15;
                                break;
                        }
                        break;
                    case 3:   //『斜め床左用壁　◇滑りなし　※見た目だけ指定の向き　※キャラが当たって戻るような床。』
                        switch(fld_file[i * w + j][0]){
                            case 0:
                            case 1:   //『腰ブロック処理。非常用』
                            case 2:
                            case 3:   //『腰ブロック横』
                                ret[i * w + j] |= 15;
                                break;
                            case 4:
                            case 5:
                            case 6:
                            case 7:
                            case 8:
                            case 9:
                                // 17 is 16|1: only the first side bit plus 16, which later marks
                                // row i-1 with 32.
                                ret[i * w + j] |= 17;   //『腰ブロック３方向』
                                break;
                        }
                        break;
                    case 7:   //『シダよじ登り可能』◇指定が判定と違うことは無い。
                        switch(fld_file[i * w + j][0]){
                            case 0:
                            case 1:
                                // 1039 is 1024|15: all four sides plus 1024.
                                ret[i * w + j] |= 1039;   //『進入不可　すべての方向から』
                                break;
                        }
                        break;
                    case 8:   //『腰ブロックと真四角ブロック混合　※上下左右判定はそれぞれブロック優先』
                        switch(fld_file[i * w + j][0]){
                            case 0:   //『腰ブロック＆左』
                                ret[i * w + j] |= 1039 | 2048;
                                break;
                            case 1:   //『腰ブロック＆上』
                                ret[i * w + j] |= 1039 | 4096;
                                break;
                            case 2:   //『腰ブロック＆右』
                                ret[i * w + j] |= 15 | 4096;
                                break;
                            case 3:   //『腰ブロック＆下』
                                ret[i * w + j] |= 15 | 2048 | 4096;
                                break;
                        }
                        break;
                    case 9:   //『進入可・一方通行』◇◆ただし、左右移動できない
                        switch(fld_file[i * w + j][0]){
                            case 0:   //『上から進入可』
                                // 15|4096|8192 = 12303, and the 17 variant below gives 12305.
                                ret[i * w + j] |= 15 | 4096 | 8192;
                                break;
                            case 1:   //『下から進入可』
                            case 2:
                                ret[i * w + j] |= 17 | 4096 | 8192;
                                break;
                        }
                        break;
                }
            }
        }
        // Runs after the table, so every bit 16 is already set. Ring cells are {0,0} and carry no
        // bits yet, so row 0 never has 16 here and i-1 stays inside the list.
        for(i = 0; i < h; i++){   //斜め床の削りはブロック判定の後に
            for(j = 0; j < w; j++){
                // Example: bit 16 at row 5, column 3 adds 32 at row 4, column 3.
                if((ret[i * w + j] & 16) != 0){
                    ret[(i - 1) * w + j] |= 32;
                }
            }
        }
        // Root field only: the ring copies its inner neighbour, so a wall on an edge continues
        // into it. Columns 0 and w-1 take bits up to 16 (&31) from columns 1 and w-2. Rows 0 and
        // h-1 then take the side bits (&15) from rows 1 and h-2, unless that inner cell has 16.
        // Columns go first, so a corner takes what the column pass just gave row 1 or row h-2.
        if(rootflag){   //ルートフィールドならば
            for(i = 0; i < h; i++){   //外周左右の手前側を見る
                // Column 1 holding 15 makes column 0 hold 15; holding 17, it makes column 0 hold
                // 17.
                ret[i * w]     |= ret[i * w +     1] & 31;   //内側を見て外周をつじつま合わせします。
                ret[i * w + (w - 1)] |= ret[i * w + (w - 2)] & 31;   //内側を見て外周をつじつま合わせします。(２)
            }
            for(j = 0; j < w; j++){   //外周上下の手前側を見る
                // A row-1 cell with bit 16 does not pass its sides to row 0.
                if((ret[    w +  j] & 16) == 0){
                    ret[       j] |= ret[    w +  j] & 15;   //『上下左右』内側を見て外周をつじつま合わせします。
                }
                if((ret[(h - 2) * w + j] & 16) == 0){
                    ret[(h - 1) * w + j] |= ret[(h - 2) * w + j] & 15;   //『上下左右』内側を見て外周をつじつま合わせします。(２)
                }
            }
        }
        // The returned list is ret itself.
        return ret;
    }
    /// <summary>
    /// Picks a graphic number per cell from the pairs, bpal and fldhit (the copy of EditToHit's
    /// result). Cells with [1] below 1 get plain numbers. Entrance, Mech and Out each have their
    /// own table ending with continue; any other palette uses the general table. Some cases write
    /// several cells: cells the row-major scan has already passed keep that write unless another
    /// one follows, while cells ahead can be rewritten when the scan reaches them.
    /// </summary>
    private List<int> EditToChip(bool rootflag, int w, int h, List<int[]> fld_file, List<int> fldhit){
        // Clearing ret here wipes EditToHit's result, which is why MapLoad copies it first.
        ret.Clear();
        int i, j, k;
        for(i = 0; i < h; i++){
            for(j = 0; j < w; j++){
                ret.Add(0);   //配列を最後に追加
            }
        }
        for(i = 0; i < h; i++){   //文字列のセリフ片に足していく！
            for(j = 0; j < w; j++){
                // [0] 1 gives 1, [0] 2 gives 4, anything else gives 0, and the palette tables are
                // skipped.
                if(fld_file[i * w + j][1] < 1){   //上下左右を判定されない
                    switch(fld_file[i * w + j][0]){
                        case 1:   //黒い壁
                            ret[i * w + j] = 1;
                            break;
                        case 2:   //白い壁
                            ret[i * w + j] = 4;
                            break;
                    }
                    continue;
                }
                // bpal comes from the header of the area being loaded, so the numbering of an
                // area's tiles depends on its palette.
                switch(bpal){
                    case Enum.FieldPalletes.Entrance:   //◆入り口ゾーンはこっち
                        switch(fld_file[i * w + j][1]){
                            case 2:   //◆『背景の葉っぱとか、基本パレットと色調を変えたい部分だけ』
                                switch(fld_file[i * w + j][0]){
                                    case 4:
                                        // Entrance numbering: soil from 40 (40-47), tatami from 48
                                        // (48-51), and the large blocks below use numbers from 7
                                        // to 39.
                                        EditSoil(40, rootflag, j, i, w, h, fld_file, ref ret);
                                        break;
                                }
                                break;
                            case 3:   //◆壁抜け可で、◇進入不可を指定した箇所に『畳』とアクセントのレンガブロック
                                switch(fld_file[i * w + j][0]){
                                    case 0:
                                        EditTatami(48, rootflag, j, i, w, h, fld_file, ref ret);
                                        break;
                                }
                                break;
                            case 4:   //◆『斜め床左用巨大壁　◇滑りなし　※見た目だけ指定の向き　※キャラが当たって戻るような床。※背景の明るさ変更なしが基本』
                                switch(fld_file[i * w + j][0]){
                                    // [0] 0 writes a block 6 cells wide and 9 tall starting at the
                                    // anchor, over columns j to j+5 and rows i to i+8. It then
                                    // rewrites columns j, j+4 and j+5 of the block's first four
                                    // rows with edge numbers. All of the block must fit inside the
                                    // grid.
                                    case 0:   //『床滑りなし』
                                        for(k = 0; k < 4; k++){
                                            ret[(i + k) * w +      j] =   24;
                                            ret[(i + k) * w + (j + 1)] =   25;
                                            ret[(i + k) * w + (j + 2)] =   26;
                                            ret[(i + k) * w + (j + 3)] =   28;
                                            ret[(i + k) * w + (j + 4)] =   24;
                                        }
                                        ret[(i + 4) * w +    j] =   21;
                                        ret[(i + 4) * w + (j + 1)] =   22;
                                        ret[(i + 4) * w + (j + 2)] =   22;
                                        ret[(i + 4) * w + (j + 3)] =   22;
                                        ret[(i + 4) * w + (j + 4)] =   23;
                                        for(k = 0; k < 5; k++){
                                            ret[(i + 5) * w + (j + k)] =    9;
                                        }
                                        ret[(i + 5) * w + (j + 5)] =   13;
                                        for(k = 0; k < 5; k++){
                                            ret[(i + 6) * w + (j + k)] =    8;
                                        }
                                        ret[(i + 6) * w + (j + 5)] =   12;
                                        for(k = 0; k < 5; k++){
                                            ret[(i + 7) * w + (j + k)] =    8;
                                        }
                                        ret[(i + 7) * w + (j + 5)] =   11;
                                        for(k = 0; k < 5; k++){
                                            ret[(i + 8) * w + (j + k)] =    7;
                                        }
                                        ret[(i + 8) * w + (j + 5)] =   10;
                                        ret[i * w +    j] =   31;
                                        ret[(i + 1) * w +    j] =   30;
                                        ret[(i + 2) * w +    j] =   30;
                                        ret[(i + 3) * w +    j] =   29;
                                        ret[i * w + (j + 4)] =   38;
                                        ret[i * w + (j + 5)] =   39;
                                        ret[(i + 1) * w + (j + 4)] =   36;
                                        ret[(i + 1) * w + (j + 5)] =   37;
                                        ret[(i + 2) * w + (j + 4)] =   34;
                                        ret[(i + 2) * w + (j + 5)] =   35;
                                        ret[(i + 3) * w + (j + 4)] =   32;
                                        ret[(i + 3) * w + (j + 5)] =   33;
                                        break;
                                    // [0] 1 writes the mirrored block towards j-5 with its own
                                    // numbers, and without the final edge rewrite.
                                    case 1:   //『床滑りなし　液体以外判定相殺』
                                        for(k = 0; k < 4; k++){
                                            ret[(i + k) * w + (j - 4)] =   24;
                                            ret[(i + k) * w + (j - 3)] =   28;
                                            ret[(i + k) * w + (j - 2)] =   26;
                                            ret[(i + k) * w + (j - 1)] =   27;
                                            ret[(i + k) * w +      j] =   24;
                                        }
                                        ret[(i + 4) * w + (j - 4)] =   21;
                                        ret[(i + 4) * w + (j - 3)] =   22;
                                        ret[(i + 4) * w + (j - 2)] =   22;
                                        ret[(i + 4) * w + (j - 1)] =   22;
                                        ret[(i + 4) * w +      j] =   23;
                                        for(k = 0; k < 5; k++){
                                            ret[(i + 5) * w + (j - k)] =   20;
                                        }
                                        ret[(i + 5) * w + (j - 5)] =   17;
                                        for(k = 0; k < 5; k++){
                                            ret[(i + 6) * w + (j - k)] =   19;
                                        }
                                        ret[(i + 6) * w + (j - 5)] =   16;
                                        for(k = 0; k < 5; k++){
                                            ret[(i + 7) * w + (j - k)] =   19;
                                        }
                                        ret[(i + 7) * w + (j - 5)] =   15;
                                        for(k = 0; k < 5; k++){
                                            ret[(i + 8) * w + (j - k)] =   18;
                                        }
                                        ret[(i + 8) * w + (j - 5)] =   14;
                                        break;
                                }
                                break;
                        }
                        // continue keeps the general table from running for this palette.
                        continue;
                    case Enum.FieldPalletes.Mech:   //◆機械ゾーンはこっち
                        switch(fld_file[i * w + j][1]){
                            case 1:   //◆斜め床指定の『壁抜け可』
                                // Mech [1] 1 writes a block 3 wide and 4 tall with the anchor at
                                // one corner, over columns j-2 to j and rows i-3 to i. [0] 1
                                // differs from [0] 0 only in the middle cell of row i (9 instead
                                // of 8). Every written cell is at or before the anchor in scan
                                // order.
                                switch(fld_file[i * w + j][0]){
                                    case 0:   //◇『薄い　上ブロック』
                                        ret[i * w + (j - 2)] =   7;
                                        ret[i * w + (j - 1)] =   8;
                                        ret[i * w + (j - 0)] =  10;
                                        ret[(i - 1) * w + (j - 2)] =  11;
                                        ret[(i - 1) * w + (j - 1)] =  12;
                                        ret[(i - 1) * w + (j - 0)] =  13;
                                        ret[(i - 2) * w + (j - 2)] =  11;
                                        ret[(i - 2) * w + (j - 1)] =  12;
                                        ret[(i - 2) * w + (j - 0)] =  13;
                                        ret[(i - 3) * w + (j - 2)] =  11;
                                        ret[(i - 3) * w + (j - 1)] =  12;
                                        ret[(i - 3) * w + (j - 0)] =  13;
                                        break;
                                    case 1:   //◇『薄い　下ブロック』
                                        ret[i * w + (j - 2)] =   7;
                                        ret[i * w + (j - 1)] =   9;
                                        ret[i * w + (j - 0)] =  10;
                                        ret[(i - 1) * w + (j - 2)] =  11;
                                        ret[(i - 1) * w + (j - 1)] =  12;
                                        ret[(i - 1) * w + (j - 0)] =  13;
                                        ret[(i - 2) * w + (j - 2)] =  11;
                                        ret[(i - 2) * w + (j - 1)] =  12;
                                        ret[(i - 2) * w + (j - 0)] =  13;
                                        ret[(i - 3) * w + (j - 2)] =  11;
                                        ret[(i - 3) * w + (j - 1)] =  12;
                                        ret[(i - 3) * w + (j - 0)] =  13;
                                        break;
                                }
                                break;
                            case 2:   //◆『多色反復模様　床(色違い3種)』　◇進入不可を指定した背景の『多色反復模様』
                                switch(fld_file[i * w + j][0]){
                                    case 3:
                                        // The result of this tree is 15 unless all eight
                                        // neighbours count as matching, in which case it is 14. A
                                        // side neighbour matches when its [1] equals this cell's,
                                        // or, on the root field, when this cell touches the ring
                                        // on that side. A corner matches when its [1] is the same,
                                        // or, on the root field, when this cell lies in the row or
                                        // the column next to the ring on that corner's side.
                                        // Example: a cell fully surrounded by [1]-2 cells gets 14,
                                        // and one differing corner makes it 15.
                                        if(fld_file[(i - 1) * w + j][1] == fld_file[i * w + j][1] || (rootflag && i == 1)){   //上と同じ、上が外周ならば
                                            if(fld_file[(i + 1) * w + j][1] == fld_file[i * w + j][1] || (rootflag && i == h - 2)){   //下と同じ、下が外周ならば
                                                if(fld_file[i * w + (j - 1)][1] == fld_file[i * w + j][1] || (rootflag && j == 1)){   //左と同じ、左が外周ならば
                                                    if(fld_file[i * w + (j + 1)][1] == fld_file[i * w + j][1] || (rootflag && j == w - 2)){   //右と同じ、右が外周ならば
                                                        // Reached only when all four sides match. From here
                                                        // each corner is checked in turn, and a differing
                                                        // corner that is not at the ring forces 15.
                                                        if(fld_file[(i - 1) * w + (j - 1)][1] != fld_file[i * w + j][1]){   //左上と『違い』
                                                            if(!rootflag || (i != 1 && j != 1)){   //左上の時は外周ではない
                                                                if(fld_file[(i - 1) * w + (j + 1)][1] != fld_file[i * w + j][1]){   //右上と『違う』
                                                                    if(!rootflag || (i != 1 && j != w - 2)){   //右上の時は外周ではない
                                                                        if(fld_file[(i + 1) * w + (j - 1)][1] != fld_file[i * w + j][1]){   //左下と『違う』
                                                                            if(!rootflag || (i != h - 2 && j != 1)){   //左下の時は外周ではない
                                                                                if(fld_file[(i + 1) * w + (j + 1)][1] != fld_file[i * w + j][1]){   //右下と『違う』
                                                                                    if(!rootflag || (i != h - 2 && j != w - 2)){   //右下の時は外周ではない
                                                                                        ret[i * w + j] =   15;
                                                                                    }else{
                                                                                        ret[i * w + j] =   15;
                                                                                    }
                                                                                }else{
                                                                                    ret[i * w + j] =   15;
                                                                                }
                                                                            }else{
                                                                                if(fld_file[(i + 1) * w + (j + 1)][1] != fld_file[i * w + j][1]){   //右下と『違う』
                                                                                    if(!rootflag || (i != h - 2 && j != w - 2)){   //右下の時は外周ではない
                                                                                        ret[i * w + j] =   15;
                                                                                    }else{
                                                                                        ret[i * w + j] =   15;
                                                                                    }
                                                                                }else{
                                                                                    ret[i * w + j] =   15;
                                                                                }
                                                                            }
                                                                        }else{
                                                                            if(fld_file[(i + 1) * w + (j + 1)][1] != fld_file[i * w + j][1]){   //右下と『違う』
                                                                                if(!rootflag || (i != h - 2 && j != w - 2)){   //右下の時は外周ではない
                                                                                    ret[i * w + j] =   15;
                                                                                }else{
                                                                                    ret[i * w + j] =   15;
                                                                                }
                                                                            }else{
                                                                                ret[i * w + j] =   15;
                                                                            }
                                                                        }
                                                                    }else{
                                                                        if(fld_file[(i + 1) * w + (j - 1)][1] != fld_file[i * w + j][1]){   //左下と『違う』
                                                                            if(!rootflag || (i != h - 2 && j != 1)){   //左下の時は外周ではない
                                                                                if(fld_file[(i + 1) * w + (j + 1)][1] != fld_file[i * w + j][1]){   //右下と『違う』
                                                                                    if(!rootflag || (i != h - 2 && j != w - 2)){   //右下の時は外周ではない
                                                                                        ret[i * w + j] =   15;
                                                                                    }else{
                                                                                        ret[i * w + j] =   15;
                                                                                    }
                                                                                }else{
                                                                                    ret[i * w + j] =   15;
                                                                                }
                                                                            }else{
                                                                                if(fld_file[(i + 1) * w + (j + 1)][1] != fld_file[i * w + j][1]){   //右下と『違う』
                                                                                    if(!rootflag || (i != h - 2 && j != w - 2)){   //右下の時は外周ではない
                                                                                        ret[i * w + j] =   15;
                                                                                    }else{
                                                                                        ret[i * w + j] =   15;
                                                                                    }
                                                                                }else{
                                                                                    ret[i * w + j] =   15;
                                                                                }
                                                                            }
                                                                        }else{
                                                                            if(fld_file[(i + 1) * w + (j + 1)][1] != fld_file[i * w + j][1]){   //右下と『違う』
                                                                                if(!rootflag || (i != h - 2 && j != w - 2)){   //右下の時は外周ではない
                                                                                    ret[i * w + j] =   15;
                                                                                }else{
                                                                                    ret[i * w + j] =   15;
                                                                                }
                                                                            }else{
                                                                                ret[i * w + j] =   15;
                                                                            }
                                                                        }
                                                                    }
                                                                }else{
                                                                    if(fld_file[(i + 1) * w + (j - 1)][1] != fld_file[i * w + j][1]){   //左下と『違う』
                                                                        if(!rootflag || (i != h - 2 && j != 1)){   //左下の時は外周ではない
                                                                            if(fld_file[(i + 1) * w + (j + 1)][1] != fld_file[i * w + j][1]){   //右下と『違う』
                                                                                if(!rootflag || (i != h - 2 && j != w - 2)){   //右下の時は外周ではない
                                                                                    ret[i * w + j] =   15;
                                                                                }else{
                                                                                    ret[i * w + j] =   15;
                                                                                }
                                                                            }else{
                                                                                ret[i * w + j] =   15;
                                                                            }
                                                                        }else{
                                                                            if(fld_file[(i + 1) * w + (j + 1)][1] != fld_file[i * w + j][1]){   //右下と『違う』
                                                                                if(!rootflag || (i != h - 2 && j != w - 2)){   //右下の時は外周ではない
                                                                                    ret[i * w + j] =   15;
                                                                                }else{
                                                                                    ret[i * w + j] =   15;
                                                                                }
                                                                            }else{
                                                                                ret[i * w + j] =   15;
                                                                            }
                                                                        }
                                                                    }else{
                                                                        if(fld_file[(i + 1) * w + (j + 1)][1] != fld_file[i * w + j][1]){   //右下と『違う』
                                                                            if(!rootflag || (i != h - 2 && j != w - 2)){   //右下の時は外周ではない
                                                                                ret[i * w + j] =   15;
                                                                            }else{
                                                                                ret[i * w + j] =   15;
                                                                            }
                                                                        }else{
                                                                            ret[i * w + j] =   15;
                                                                        }
                                                                    }
                                                                }
                                                            }else{
                                                                // The upper-left corner differs, but the cell is in
                                                                // row 1 or column 1 of the root field, so the corner
                                                                // counts as matching. This branch has the same shape
                                                                // and results as the branch for a matching corner.
                                                                if(fld_file[(i - 1) * w + (j + 1)][1] != fld_file[i * w + j][1]){   //右上と『違う』
                                                                    if(!rootflag || (i != 1 && j != w - 2)){   //右上の時は外周ではない
                                                                        if(fld_file[(i + 1) * w + (j - 1)][1] != fld_file[i * w + j][1]){   //左下と『違う』
                                                                            if(!rootflag || (i != h - 2 && j != 1)){   //左下の時は外周ではない
                                                                                if(fld_file[(i + 1) * w + (j + 1)][1] != fld_file[i * w + j][1]){   //右下と『違う』
                                                                                    if(!rootflag || (i != h - 2 && j != w - 2)){   //右下の時は外周ではない
                                                                                        ret[i * w + j] =   15;
                                                                                    }else{
                                                                                        ret[i * w + j] =   15;
                                                                                    }
                                                                                }else{
                                                                                    ret[i * w + j] =   15;
                                                                                }
                                                                            }else{
                                                                                if(fld_file[(i + 1) * w + (j + 1)][1] != fld_file[i * w + j][1]){   //右下と『違う』
                                                                                    if(!rootflag || (i != h - 2 && j != w - 2)){   //右下の時は外周ではない
                                                                                        ret[i * w + j] =   15;
                                                                                    }else{
                                                                                        ret[i * w + j] =   15;
                                                                                    }
                                                                                }else{
                                                                                    ret[i * w + j] =   15;
                                                                                }
                                                                            }
                                                                        }else{
                                                                            if(fld_file[(i + 1) * w + (j + 1)][1] != fld_file[i * w + j][1]){   //右下と『違う』
                                                                                if(!rootflag || (i != h - 2 && j != w - 2)){   //右下の時は外周ではない
                                                                                    ret[i * w + j] =   15;
                                                                                }else{
                                                                                    ret[i * w + j] =   15;
                                                                                }
                                                                            }else{
                                                                                ret[i * w + j] =   15;
                                                                            }
                                                                        }
                                                                    }else{
                                                                        if(fld_file[(i + 1) * w + (j - 1)][1] != fld_file[i * w + j][1]){   //左下と『違う』
                                                                            if(!rootflag || (i != h - 2 && j != 1)){   //左下の時は外周ではない
                                                                                if(fld_file[(i + 1) * w + (j + 1)][1] != fld_file[i * w + j][1]){   //右下と『違う』
                                                                                    if(!rootflag || (i != h - 2 && j != w - 2)){   //右下の時は外周ではない
                                                                                        ret[i * w + j] =   15;
                                                                                    }else{
                                                                                        ret[i * w + j] =   15;
                                                                                    }
                                                                                }else{
                                                                                    ret[i * w + j] =   15;
                                                                                }
                                                                            }else{
                                                                                if(fld_file[(i + 1) * w + (j + 1)][1] != fld_file[i * w + j][1]){   //右下と『違う』
                                                                                    if(!rootflag || (i != h - 2 && j != w - 2)){   //右下の時は外周ではない
                                                                                        ret[i * w + j] =   15;
                                                                                    }else{
                                                                                        ret[i * w + j] =   14;
                                                                                    }
                                                                                }else{
                                                                                    ret[i * w + j] =   14;
                                                                                }
                                                                            }
                                                                        }else{
                                                                            if(fld_file[(i + 1) * w + (j + 1)][1] != fld_file[i * w + j][1]){   //右下と『違う』
                                                                                if(!rootflag || (i != h - 2 && j != w - 2)){   //右下の時は外周ではない
                                                                                    ret[i * w + j] =   15;
                                                                                }else{
                                                                                    ret[i * w + j] =   14;
                                                                                }
                                                                            }else{
                                                                                ret[i * w + j] =   14;
                                                                            }
                                                                        }
                                                                    }
                                                                }else{
                                                                    if(fld_file[(i + 1) * w + (j - 1)][1] != fld_file[i * w + j][1]){   //左下と『違う』
                                                                        if(!rootflag || (i != h - 2 && j != 1)){   //左下の時は外周ではない
                                                                            if(fld_file[(i + 1) * w + (j + 1)][1] != fld_file[i * w + j][1]){   //右下と『違う』
                                                                                if(!rootflag || (i != h - 2 && j != w - 2)){   //右下の時は外周ではない
                                                                                    ret[i * w + j] =   15;
                                                                                }else{
                                                                                    ret[i * w + j] =   15;
                                                                                }
                                                                            }else{
                                                                                ret[i * w + j] =   15;
                                                                            }
                                                                        }else{
                                                                            if(fld_file[(i + 1) * w + (j + 1)][1] != fld_file[i * w + j][1]){   //右下と『違う』
                                                                                if(!rootflag || (i != h - 2 && j != w - 2)){   //右下の時は外周ではない
                                                                                    ret[i * w + j] =   15;
                                                                                }else{
                                                                                    ret[i * w + j] =   14;
                                                                                }
                                                                            }else{
                                                                                ret[i * w + j] =   14;
                                                                            }
                                                                        }
                                                                    }else{
                                                                        if(fld_file[(i + 1) * w + (j + 1)][1] != fld_file[i * w + j][1]){   //右下と『違う』
                                                                            if(!rootflag || (i != h - 2 && j != w - 2)){   //右下の時は外周ではない
                                                                                ret[i * w + j] =   15;
                                                                            }else{
                                                                                ret[i * w + j] =   14;
                                                                            }
                                                                        }else{
                                                                            ret[i * w + j] =   14;
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }else{
                                                            // The upper-left corner matches, and the remaining
                                                            // corners decide between 14 and 15.
                                                            if(fld_file[(i - 1) * w + (j + 1)][1] != fld_file[i * w + j][1]){   //右上と『違う』
                                                                if(!rootflag || (i != 1 && j != w - 2)){   //右上の時は外周ではない
                                                                    if(fld_file[(i + 1) * w + (j - 1)][1] != fld_file[i * w + j][1]){   //左下と『違う』
                                                                        if(!rootflag || (i != h - 2 && j != 1)){   //左下の時は外周ではない
                                                                            if(fld_file[(i + 1) * w + (j + 1)][1] != fld_file[i * w + j][1]){   //右下と『違う』
                                                                                if(!rootflag || (i != h - 2 && j != w - 2)){   //右下の時は外周ではない
                                                                                    ret[i * w + j] =   15;
                                                                                }else{
                                                                                    ret[i * w + j] =   15;
                                                                                }
                                                                            }else{
                                                                                ret[i * w + j] =   15;
                                                                            }
                                                                        }else{
                                                                            if(fld_file[(i + 1) * w + (j + 1)][1] != fld_file[i * w + j][1]){   //右下と『違う』
                                                                                if(!rootflag || (i != h - 2 && j != w - 2)){   //右下の時は外周ではない
                                                                                    ret[i * w + j] =   15;
                                                                                }else{
                                                                                    ret[i * w + j] =   15;
                                                                                }
                                                                            }else{
                                                                                ret[i * w + j] =   15;
                                                                            }
                                                                        }
                                                                    }else{
                                                                        if(fld_file[(i + 1) * w + (j + 1)][1] != fld_file[i * w + j][1]){   //右下と『違う』
                                                                            if(!rootflag || (i != h - 2 && j != w - 2)){   //右下の時は外周ではない
                                                                                ret[i * w + j] =   15;
                                                                            }else{
                                                                                ret[i * w + j] =   15;
                                                                            }
                                                                        }else{
                                                                            ret[i * w + j] =   15;
                                                                        }
                                                                    }
                                                                }else{
                                                                    if(fld_file[(i + 1) * w + (j - 1)][1] != fld_file[i * w + j][1]){   //左下と『違う』
                                                                        if(!rootflag || (i != h - 2 && j != 1)){   //左下の時は外周ではない
                                                                            if(fld_file[(i + 1) * w + (j + 1)][1] != fld_file[i * w + j][1]){   //右下と『違う』
                                                                                if(!rootflag || (i != h - 2 && j != w - 2)){   //右下の時は外周ではない
                                                                                    ret[i * w + j] =   15;
                                                                                }else{
                                                                                    ret[i * w + j] =   15;
                                                                                }
                                                                            }else{
                                                                                ret[i * w + j] =   15;
                                                                            }
                                                                        }else{
                                                                            if(fld_file[(i + 1) * w + (j + 1)][1] != fld_file[i * w + j][1]){   //右下と『違う』
                                                                                if(!rootflag || (i != h - 2 && j != w - 2)){   //右下の時は外周ではない
                                                                                    ret[i * w + j] =   15;
                                                                                }else{
                                                                                    ret[i * w + j] =   14;
                                                                                }
                                                                            }else{
                                                                                ret[i * w + j] =   14;
                                                                            }
                                                                        }
                                                                    }else{
                                                                        if(fld_file[(i + 1) * w + (j + 1)][1] != fld_file[i * w + j][1]){   //右下と『違う』
                                                                            if(!rootflag || (i != h - 2 && j != w - 2)){   //右下の時は外周ではない
                                                                                ret[i * w + j] =   15;
                                                                            }else{
                                                                                ret[i * w + j] =   14;
                                                                            }
                                                                        }else{
                                                                            ret[i * w + j] =   14;
                                                                        }
                                                                    }
                                                                }
                                                            }else{
                                                                if(fld_file[(i + 1) * w + (j - 1)][1] != fld_file[i * w + j][1]){   //左下と『違う』
                                                                    if(!rootflag || (i != h - 2 && j != 1)){   //左下の時は外周ではない
                                                                        if(fld_file[(i + 1) * w + (j + 1)][1] != fld_file[i * w + j][1]){   //右下と『違う』
                                                                            if(!rootflag || (i != h - 2 && j != w - 2)){   //右下の時は外周ではない
                                                                                ret[i * w + j] =   15;
                                                                            }else{
                                                                                ret[i * w + j] =   15;
                                                                            }
                                                                        }else{
                                                                            ret[i * w + j] =   15;
                                                                        }
                                                                    }else{
                                                                        if(fld_file[(i + 1) * w + (j + 1)][1] != fld_file[i * w + j][1]){   //右下と『違う』
                                                                            if(!rootflag || (i != h - 2 && j != w - 2)){   //右下の時は外周ではない
                                                                                ret[i * w + j] =   15;
                                                                            }else{
                                                                                ret[i * w + j] =   14;
                                                                            }
                                                                        }else{
                                                                            ret[i * w + j] =   14;
                                                                        }
                                                                    }
                                                                }else{
                                                                    if(fld_file[(i + 1) * w + (j + 1)][1] != fld_file[i * w + j][1]){   //右下と『違う』
                                                                        if(!rootflag || (i != h - 2 && j != w - 2)){   //右下の時は外周ではない
                                                                            ret[i * w + j] =   15;
                                                                        }else{
                                                                            ret[i * w + j] =   14;
                                                                        }
                                                                    }else{
                                                                        ret[i * w + j] =   14;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }else{
                                                        // The right side does not match, so every branch
                                                        // here writes 15.
                                                        if(fld_file[(i - 1) * w + (j - 1)][1] != fld_file[i * w + j][1]){   //左上と『違う』
                                                            if(!rootflag || (i != 1 && j != 1)){   //左上の時は外周ではない
                                                                ret[i * w + j] =   15;
                                                            }else{
                                                                ret[i * w + j] =   15;
                                                            }
                                                        }else{
                                                            if(fld_file[(i + 1) * w + (j - 1)][1] != fld_file[i * w + j][1]){   //左下と『違う』
                                                                if(!rootflag || (i != h - 2 && j != 1)){   //左下の時は外周ではない
                                                                    ret[i * w + j] =   15;
                                                                }else{
                                                                    ret[i * w + j] =   15;
                                                                }
                                                            }else{
                                                                ret[i * w + j] =   15;
                                                            }
                                                        }
                                                    }
                                                }else{
                                                    // The left side does not match, so every branch
                                                    // writes 15.
                                                    if(fld_file[i * w + (j + 1)][1] == fld_file[i * w + j][1] || (rootflag && j == w - 2)){   //右と同じ、右が外周ならば
                                                        if(fld_file[(i - 1) * w + (j + 1)][1] != fld_file[i * w + j][1]){   //右上と『違う』
                                                            if(!rootflag || (i != 1 && j != w - 2)){   //右上の時は外周ではない
                                                                ret[i * w + j] =   15;
                                                            }else{
                                                                ret[i * w + j] =   15;
                                                            }
                                                        }else{
                                                            if(fld_file[(i + 1) * w + (j + 1)][1] != fld_file[i * w + j][1]){   //右下と『違う』
                                                                if(!rootflag || (i != h - 2 && j != w - 2)){   //右下の時は外周ではない
                                                                    ret[i * w + j] =   15;
                                                                }else{
                                                                    ret[i * w + j] =   15;
                                                                }
                                                            }else{
                                                                ret[i * w + j] =   15;
                                                            }
                                                        }
                                                    }else{
                                                        ret[i * w + j] =   15;
                                                    }
                                                }
                                            }else{
                                                // The side at row i+1 does not match, so every
                                                // branch writes 15.
                                                if(fld_file[i * w + (j - 1)][1] == fld_file[i * w + j][1] || (rootflag && j == 1)){   //左と同じ、左が外周ならば
                                                    if(fld_file[i * w + (j + 1)][1] == fld_file[i * w + j][1] || (rootflag && j == w - 2)){   //右と同じ、右が外周ならば
                                                        if(fld_file[(i - 1) * w + (j - 1)][1] != fld_file[i * w + j][1]){   //左上と『違う』
                                                            if(!rootflag || (i != 1 && j != 1)){   //左上の時は外周ではない
                                                                ret[i * w + j] =   15;
                                                            }else{
                                                                ret[i * w + j] =   15;
                                                            }
                                                        }else{
                                                            if(fld_file[(i - 1) * w + (j + 1)][1] != fld_file[i * w + j][1]){   //右上と『違う』
                                                                if(!rootflag || (i != 1 && j != w - 2)){   //右上の時は外周ではない
                                                                    ret[i * w + j] =   15;
                                                                }else{
                                                                    ret[i * w + j] =   15;
                                                                }
                                                            }else{
                                                                ret[i * w + j] =   15;
                                                            }
                                                        }
                                                    }else{
                                                        ret[i * w + j] =   15;
                                                    }
                                                }else{
                                                    if(fld_file[i * w + (j + 1)][1] == fld_file[i * w + j][1] || (rootflag && j == w - 2)){   //右と同じ、右が外周ならば
                                                        ret[i * w + j] =   15;
                                                    }else{
                                                        ret[i * w + j] =   15;
                                                    }
                                                }
                                            }
                                        }else{
                                            // The side at row i-1 does not match, so every branch
                                            // writes 15.
                                            if(fld_file[(i + 1) * w + j][1] == fld_file[i * w + j][1] || (rootflag && i == h - 2)){   //下と同じ、下が外周ならば
                                                if(fld_file[i * w + (j - 1)][1] == fld_file[i * w + j][1] || (rootflag && j == 1)){   //左と同じ、左が外周ならば
                                                    if(fld_file[i * w + (j + 1)][1] == fld_file[i * w + j][1] || (rootflag && j == w - 2)){   //右と同じ、右が外周ならば
                                                        if(fld_file[(i + 1) * w + (j - 1)][1] != fld_file[i * w + j][1]){   //左下と『違う』
                                                            if(!rootflag || (i != h - 2 && j != 1)){   //左下の時は外周ではない
                                                                ret[i * w + j] =   15;
                                                            }else{
                                                                ret[i * w + j] =   15;
                                                            }
                                                        }else{
                                                            if(fld_file[(i + 1) * w + (j + 1)][1] != fld_file[i * w + j][1]){   //右下と『違う』
                                                                if(!rootflag || (i != h - 2 && j != w - 2)){   //右下の時は外周ではない
                                                                    ret[i * w + j] =   15;
                                                                }else{
                                                                    ret[i * w + j] =   15;
                                                                }
                                                            }else{
                                                                ret[i * w + j] =   15;
                                                            }
                                                        }
                                                    }else{
                                                        ret[i * w + j] =   15;
                                                    }
                                                }else{
                                                    if(fld_file[i * w + (j + 1)][1] == fld_file[i * w + j][1] || (rootflag && j == w - 2)){   //右と同じ、右が外周ならば
                                                        ret[i * w + j] =   15;
                                                    }else{
                                                        ret[i * w + j] =   15;
                                                    }
                                                }
                                            }else{
                                                if(fld_file[i * w + (j + 1)][1] == fld_file[i * w + j][1] || (rootflag && j == w - 2)){   //右と同じ、右が外周ならば
                                                    ret[i * w + j] =   15;
                                                }else{
                                                    ret[i * w + j] =   15;
                                                }
                                            }
                                        }
                                        break;
                                }
                                break;
                            case 3:
                                switch(fld_file[i * w + j][0]){
                                    case 4:   //◇『丸影　多色反復模様　背景』
                                        // [1] 3 with [0] 4 gives 16.
                                        ret[i * w + j] =   16;
                                        break;
                                }
                                break;
                            case 5:   //◆水面
                                // 17 plus [0]: [0] 3 gives 20.
                                ret[i * w + j] =  17 + fld_file[i * w + j][0];
                                break;
                            case 7:   //◆滑りやすい足場('8')
                                ret[i * w + j] =   25;
                                if(((fldhit[(i - 1) * w +     j] & 1) != 0 && fld_file[i * w + j][1] == fld_file[(i - 1) * w +     j][1]) || (rootflag && i == 1)){   //上から
                                    if(((fldhit[(i + 1) * w +     j] & 2) != 0 && fld_file[i * w + j][1] == fld_file[(i + 1) * w +     j][1]) || (rootflag && i == h - 2)){   //下から
                                        if(((fldhit[    i  * w + (j - 1)] & 4) != 0 && fld_file[i * w + j][1] == fld_file[    i  * w + (j - 1)][1]) || (rootflag && j == 1)){   //左から
                                            if(((fldhit[    i  * w + (j + 1)] & 8) != 0 && fld_file[i * w + j][1] == fld_file[    i  * w + (j + 1)][1]) || (rootflag && j == w - 2)){   //右から
                                                ret[i * w + j] =   25;
                                            }else{
                                                ret[i * w + j] =   27;
                                            }
                                        }else{
                                            if(((fldhit[    i  * w + (j + 1)] & 8) != 0 && fld_file[i * w + j][1] == fld_file[    i  * w + (j + 1)][1]) || (rootflag && j == w - 2)){   //右から
                                                ret[i * w + j] =   28;
                                            }else{
                                                ret[i * w + j] =   25;
                                            }
                                        }
                                    }else{
                                        if(((fldhit[    i  * w + (j - 1)] & 4) != 0 && fld_file[i * w + j][1] == fld_file[    i  * w + (j - 1)][1]) || (rootflag && j == 1)){   //左から
                                            if(((fldhit[    i  * w + (j + 1)] & 8) != 0 && fld_file[i * w + j][1] == fld_file[    i  * w + (j + 1)][1]) || (rootflag && j == w - 2)){   //右から
                                                ret[i * w + j] =   25;
                                            }else{
                                                if(fld_file[i * w + j][1] != fld_file[(i - 1) * w +     j][1] ||  (rootflag && i == 1)){
                                                    ret[i * w + j] =   25;
                                                }else{
                                                    ret[i * w + j] =   27;
                                                }
                                            }
                                        }else{
                                            if(((fldhit[    i  * w + (j + 1)] & 8) != 0 && fld_file[i * w + j][1] == fld_file[    i  * w + (j + 1)][1]) || (rootflag && j == w - 2)){   //右から
                                                if(fld_file[i * w + j][1] != fld_file[(i - 1) * w +     j][1] ||  (rootflag && i == 1)){
                                                    ret[i * w + j] =   25;
                                                }else{
                                                    ret[i * w + j] =   28;
                                                }
                                            }else{
                                                ret[i * w + j] =   25;
                                            }
                                        }
                                    }
                                }else{
                                    if(((fldhit[(i + 1) * w +     j] & 2) != 0 && fld_file[i * w + j][1] == fld_file[(i + 1) * w +     j][1]) || (rootflag && i == h - 2)){   //下から
                                        if(((fldhit[    i  * w + (j - 1)] & 4) != 0 && fld_file[i * w + j][1] == fld_file[    i  * w + (j - 1)][1]) || (rootflag && j == 1)){   //左から
                                            if(((fldhit[    i  * w + (j + 1)] & 8) != 0 && fld_file[i * w + j][1] == fld_file[    i  * w + (j + 1)][1]) || (rootflag && j == w - 2)){   //右から
                                                ret[i * w + j] =   26;
                                            }else{
                                                if(fld_file[i * w + j][1] != fld_file[(i + 1) * w +     j][1] ||  (rootflag && i == 1)){
                                                    ret[i * w + j] =   26;
                                                }else{
                                                    ret[i * w + j] =   27;
                                                }
                                            }
                                        }else{
                                            if(((fldhit[    i  * w + (j + 1)] & 8) != 0 && fld_file[i * w + j][1] == fld_file[    i  * w + (j + 1)][1]) || (rootflag && j == w - 2)){   //右から
                                                if(fld_file[i * w + j][1] != fld_file[(i + 1) * w +     j][1] ||  (rootflag && i == 1)){
                                                    ret[i * w + j] =   26;
                                                }else{
                                                    ret[i * w + j] =   28;
                                                }
                                            }else{
                                                ret[i * w + j] =   26;
                                            }
                                        }
                                    }else{
                                        if(((fldhit[    i  * w + (j - 1)] & 4) != 0 && fld_file[i * w + j][1] == fld_file[    i  * w + (j - 1)][1]) || (rootflag && j == 1)){   //左から
                                            if(((fldhit[    i  * w + (j + 1)] & 8) != 0 && fld_file[i * w + j][1] == fld_file[    i  * w + (j + 1)][1]) || (rootflag && j == w - 2)){   //右から
                                                ret[i * w + j] =   25;
                                            }else{
                                                ret[i * w + j] =   27;
                                            }
                                        }else{
                                            if(((fldhit[    i  * w + (j + 1)] & 8) != 0 && fld_file[i * w + j][1] == fld_file[    i  * w + (j + 1)][1]) || (rootflag && j == w - 2)){   //右から
                                                ret[i * w + j] =   28;
                                            }else{
                                                ret[i * w + j] =   25;
                                            }
                                        }
                                    }
                                }

                                // This chain assigns in every branch. The first neighbour whose
                                // facing hit bit is clear picks the number: row i+1 without bit 2
                                // gives 25, row i-1 without bit 1 gives 26, column j+1 without bit
                                // 8 gives 27, and column j-1 without bit 4 gives 28. With all four
                                // bits set, the root ring position decides, and the last fallback
                                // is 28.
                                if((fldhit[(i + 1) * w +     j] & 2) == 0){   //下に足場が無い場合。
                                    ret[i * w + j] =   25;
                                }else if((fldhit[(i - 1) * w +     j] & 1) == 0){   //上に足場が無い場合。
                                    ret[i * w + j] =   26;
                                }else if((fldhit[    i  * w + (j + 1)] & 8) == 0){   //右に足場が無い場合。
                                    ret[i * w + j] =   27;
                                }else if((fldhit[    i  * w + (j - 1)] & 4) == 0){   //左に足場が無い場合。
                                    ret[i * w + j] =   28;
                                }else if(rootflag && i == h - 2){   //外周下の場合。
                                    ret[i * w + j] =   25;
                                }else if(rootflag && i == 1){   //外周上の場合。
                                    ret[i * w + j] =   26;
                                }else if(rootflag && j == w - 2){   //外周右の場合。
                                    ret[i * w + j] =   27;
                                }else{   //外周左の場合。
                                    ret[i * w + j] =   28;
                                }
                                break;
                        }
                        // continue skips the general table.
                        continue;
                    case Enum.FieldPalletes.Out:   //◆フィールドのデフォルトの陰影
                        switch(fld_file[i * w + j][1]){   //ダーク専用額縁
                            case 1:   //◆斜め床指定の『壁抜け可』
                                // Out uses the Mech block shapes on variants 2 and 3 instead of 0
                                // and 1.
                                switch(fld_file[i * w + j][0]){
                                    case 2:   //◇『薄い　上ブロック』
                                        ret[i * w + (j - 2)] =   7;
                                        ret[i * w + (j - 1)] =   8;
                                        ret[i * w + (j - 0)] =  10;
                                        ret[(i - 1) * w + (j - 2)] =  11;
                                        ret[(i - 1) * w + (j - 1)] =  12;
                                        ret[(i - 1) * w + (j - 0)] =  13;
                                        ret[(i - 2) * w + (j - 2)] =  11;
                                        ret[(i - 2) * w + (j - 1)] =  12;
                                        ret[(i - 2) * w + (j - 0)] =  13;
                                        ret[(i - 3) * w + (j - 2)] =  11;
                                        ret[(i - 3) * w + (j - 1)] =  12;
                                        ret[(i - 3) * w + (j - 0)] =  13;
                                        break;
                                    case 3:   //◇『薄い　下ブロック』
                                        ret[i * w + (j - 2)] =   7;
                                        ret[i * w + (j - 1)] =   9;
                                        ret[i * w + (j - 0)] =  10;
                                        ret[(i - 1) * w + (j - 2)] =  11;
                                        ret[(i - 1) * w + (j - 1)] =  12;
                                        ret[(i - 1) * w + (j - 0)] =  13;
                                        ret[(i - 2) * w + (j - 2)] =  11;
                                        ret[(i - 2) * w + (j - 1)] =  12;
                                        ret[(i - 2) * w + (j - 0)] =  13;
                                        ret[(i - 3) * w + (j - 2)] =  11;
                                        ret[(i - 3) * w + (j - 1)] =  12;
                                        ret[(i - 3) * w + (j - 0)] =  13;
                                        break;
                                }
                                break;
                            case 2:   //◆筋を指定した『多色反復模様　床　※天井や壁にも指定可』
                                switch(fld_file[i * w + j][0]){
                                    case 0:
                                        // Out numbering: back wall 17-32, round shadow 33, wood
                                        // 34-49.
                                        EditBackWall( 17, rootflag, j, i, w, h, fld_file, ref ret);
                                        break;
                                    case 2:   //◇『丸影　多色反復模様　背景』
                                        ret[i * w + j] =   33;
                                        break;
                                    case 3:   //◆『木目の床』
                                        EditWood(  34, rootflag, j, i, w, h, fld_file, ref ret);
                                        break;
                                }
                                break;
                            case 3:   //◆壁抜け可で、◇進入不可を指定した箇所に『畳』とアクセントのレンガブロック
                                switch(fld_file[i * w + j][0]){   //◆畳
                                    // Tatami pairs 4/5, 6/7 and 8/9 use bases 50, 54 and 58: the
                                    // even variant is the front, drawn through EditTatami, and the
                                    // odd one the back, drawn through EditTatamiR.
                                    case 4:
                                        EditTatami(  50, rootflag, j, i, w, h, fld_file, ref ret);   //◆畳前面腰当たり
                                        break;
                                    case 5:   //◆畳の裏
                                        EditTatamiR( 50, rootflag, j, i, w, h, fld_file, ref ret);   //◆畳の裏
                                        break;
                                    case 6:
                                        EditTatami(  54, rootflag, j, i, w, h, fld_file, ref ret);   //◆畳前面腰当たり
                                        break;
                                    case 7:   //◆畳の裏
                                        EditTatamiR( 54, rootflag, j, i, w, h, fld_file, ref ret);   //◆畳の裏
                                        break;
                                    case 8:
                                        EditTatami(  58, rootflag, j, i, w, h, fld_file, ref ret);   //◆畳前面腰当たり
                                        break;
                                    case 9:   //◆畳の裏
                                        EditTatamiR( 58, rootflag, j, i, w, h, fld_file, ref ret);   //◆畳の裏
                                        break;
                                }
                                break;
                        }
                        continue;
                }
                // General table for every palette other than Entrance, Mech and Out. Its ranges
                // sit end to end: back wall 21-36, window 37-52, wood 53-68, soil 69-76, tatami
                // 77-92, jump pads 93-106, slopes from 107 and from 115, slippery 123-130, thin
                // walls from 131, and one-way from 143.
                switch(fld_file[i * w + j][1]){   //ライトフィルター額縁
                    case 1:   //◆斜め床指定の『壁抜け可』
                        switch(fld_file[i * w + j][0]){
                            case 0:   //◇『薄い　上ブロック』
                                ret[i * w + (j - 2)] =   7;
                                ret[i * w + (j - 1)] =   8;
                                ret[i * w + (j - 0)] =  10;
                                ret[(i - 1) * w + (j - 2)] =  11;
                                ret[(i - 1) * w + (j - 1)] =  12;
                                ret[(i - 1) * w + (j - 0)] =  13;
                                ret[(i - 2) * w + (j - 2)] =  11;
                                ret[(i - 2) * w + (j - 1)] =  12;
                                ret[(i - 2) * w + (j - 0)] =  13;
                                ret[(i - 3) * w + (j - 2)] =  11;
                                ret[(i - 3) * w + (j - 1)] =  12;
                                ret[(i - 3) * w + (j - 0)] =  13;
                                break;
                            case 1:   //◇『薄い　下ブロック』
                                ret[i * w + (j - 2)] =   7;
                                ret[i * w + (j - 1)] =   9;
                                ret[i * w + (j - 0)] =  10;
                                ret[(i - 1) * w + (j - 2)] =  11;
                                ret[(i - 1) * w + (j - 1)] =  12;
                                ret[(i - 1) * w + (j - 0)] =  13;
                                ret[(i - 2) * w + (j - 2)] =  11;
                                ret[(i - 2) * w + (j - 1)] =  12;
                                ret[(i - 2) * w + (j - 0)] =  13;
                                ret[(i - 3) * w + (j - 2)] =  11;
                                ret[(i - 3) * w + (j - 1)] =  12;
                                ret[(i - 3) * w + (j - 0)] =  13;
                                break;
                            // [0] 2 and 3 repeat the block shapes of 0 and 1 with the numbers 14
                            // to 20.
                            case 2:
                                ret[i * w + (j - 2)] =  14;
                                ret[i * w + (j - 1)] =  15;
                                ret[i * w + (j - 0)] =  17;
                                ret[(i - 1) * w + (j - 2)] =  18;
                                ret[(i - 1) * w + (j - 1)] =  19;
                                ret[(i - 1) * w + (j - 0)] =  20;
                                ret[(i - 2) * w + (j - 2)] =  18;
                                ret[(i - 2) * w + (j - 1)] =  19;
                                ret[(i - 2) * w + (j - 0)] =  20;
                                ret[(i - 3) * w + (j - 2)] =  18;
                                ret[(i - 3) * w + (j - 1)] =  19;
                                ret[(i - 3) * w + (j - 0)] =  20;
                                break;
                            case 3:
                                ret[i * w + (j - 2)] =  14;
                                ret[i * w + (j - 1)] =  16;
                                ret[i * w + (j - 0)] =  17;
                                ret[(i - 1) * w + (j - 2)] =  18;
                                ret[(i - 1) * w + (j - 1)] =  19;
                                ret[(i - 1) * w + (j - 0)] =  20;
                                ret[(i - 2) * w + (j - 2)] =  18;
                                ret[(i - 2) * w + (j - 1)] =  19;
                                ret[(i - 2) * w + (j - 0)] =  20;
                                ret[(i - 3) * w + (j - 2)] =  18;
                                ret[(i - 3) * w + (j - 1)] =  19;
                                ret[(i - 3) * w + (j - 0)] =  20;
                                break;
                        }
                        break;
                    case 2:   //◆筋を指定した『多色反復模様　床　※天井や壁にも指定可』
                        switch(fld_file[i * w + j][0]){
                            case 0:
                                // Each helper writes offfx plus a variant: 16 variants for back
                                // wall, window and wood, and 8 for soil.
                                EditBackWall(  21, rootflag, j, i, w, h, fld_file, ref ret);
                                break;
                            case 1:   //◇『窓枠　多色反復模様』
                                EditWindow(  37, rootflag, j, i, w, h, fld_file, ref ret);
                                break;
                            case 3:   //◆『木目の床』
                                EditWood(  53, rootflag, j, i, w, h, fld_file, ref ret);
                                break;
                            case 4:   //◆『土・コンクリートの床』
                                EditSoil(  69, rootflag, j, i, w, h, fld_file, ref ret);
                                break;
                        }
                        break;
                    case 3:   //◆壁抜け可で、◇進入不可を指定した箇所に『畳』とアクセントのレンガブロック
                        switch(fld_file[i * w + j][0]){   //◆畳
                            case 0:   //◇『畳』正
                                // Even [0] is the front through EditTatami and odd [0] the back
                                // through EditTatamiR, with four numbers per base: 77, 81, 85 and
                                // 89.
                                EditTatami(  77, rootflag, j, i, w, h, fld_file, ref ret);   //◆畳前面腰当たり
                                break;
                            case 1:   //◇『畳』裏
                                EditTatamiR( 77, rootflag, j, i, w, h, fld_file, ref ret);   //◆畳の裏
                                break;
                            case 2:   //◇『畳影』正
                                EditTatami(  81, rootflag, j, i, w, h, fld_file, ref ret);   //◆畳前面腰当たり
                                break;
                            case 3:   //◇『畳影』裏
                                EditTatamiR( 81, rootflag, j, i, w, h, fld_file, ref ret);   //◆畳の裏
                                break;
                            case 4:   //◇『畳#2』正
                                EditTatami(  85, rootflag, j, i, w, h, fld_file, ref ret);   //◆畳前面腰当たり
                                break;
                            case 5:   //◇『畳#2』裏
                                EditTatamiR( 85, rootflag, j, i, w, h, fld_file, ref ret);   //◆畳の裏
                                break;
                            case 6:   //◇『畳#2影』正
                                EditTatami(  89, rootflag, j, i, w, h, fld_file, ref ret);   //◆畳前面腰当たり
                                break;
                            case 7:   //◇『畳#2影』裏
                                EditTatamiR( 89, rootflag, j, i, w, h, fld_file, ref ret);   //◆畳の裏
                                break;
                        }
                        break;
                    case 4:   //◆『ジャンプ台（単体）　※イメージカラー変化なしが基本』
                        // Variants 1, 2, 7 and 8 also write row i-1 (and row i-2 for variant 2),
                        // which the scan has already passed.
                        switch(fld_file[i * w + j][0]){
                            case 0:   //『単体ジャンプ台　視線右向き』
                                ret[i * w + j] =   93;
                                break;
                            case 1:   //『';単体ジャンプ台　視線右向き』
                                ret[i * w + j] =   94;
                                ret[(i - 1) * w + j] =   95;
                                break;
                            case 2:   //『'単体ジャンプ台　視線右向き』
                                ret[i * w + j] =   96;
                                ret[(i - 1) * w + j] =   97;
                                ret[(i - 2) * w + j] =   98;
                                break;
                            case 3:   //『単体ジャンプ台　視線上向き』
                                ret[i * w + j] =   99;
                                break;
                            case 4:   //『単体ジャンプ台　視線左向き』
                                ret[i * w + j] =  100;
                                break;
                            case 5:   //『単体ジャンプ台　視線下向き』
                                ret[i * w + j] =  101;
                                break;
                            case 6:   //『単体ジャンプ台　最高点チャレンジ床』
                                ret[i * w + j] =  102;
                                break;
                            case 7:   //『';単体ジャンプ台　最高点チャレンジ床』
                                ret[i * w + j] =  103;
                                ret[(i - 1) * w + j] =  104;
                                break;
                            case 8:   //『'単体ジャンプ台　最高点チャレンジ床』
                                ret[i * w + j] =  105;
                                ret[(i - 1) * w + j] =  106;
                                break;
                        }
                        break;
                    case 5:   //◆『斜め床左』　◇滑りなし　※見た目だけ指定の向き
                        // 107 plus [0], so [0] 2 gives 109; the slippery slope below uses 115 plus
                        // [0].
                        ret[i * w + j] =  107 + fld_file[i * w + j][0];
                        break;
                    case 6:   //◆『斜め床左』　◇滑りあり　  ※見た目だけ指定の向き
                        ret[i * w + j] =  115 + fld_file[i * w + j][0];
                        break;
                    case 7:   //◆滑りやすい足場('8')
                        ret[i * w + j] =  123;
                        if(((fldhit[(i - 1) * w +     j] & 1) != 0 && fld_file[i * w + j][1] == fld_file[(i - 1) * w +     j][1]) || (rootflag && i == 1)){   //上から
                            if(((fldhit[(i + 1) * w +     j] & 2) != 0 && fld_file[i * w + j][1] == fld_file[(i + 1) * w +     j][1]) || (rootflag && i == h - 2)){   //下から
                                if(((fldhit[    i  * w + (j - 1)] & 4) != 0 && fld_file[i * w + j][1] == fld_file[    i  * w + (j - 1)][1]) || (rootflag && j == 1)){   //左から
                                    if(((fldhit[    i  * w + (j + 1)] & 8) != 0 && fld_file[i * w + j][1] == fld_file[    i  * w + (j + 1)][1]) || (rootflag && j == w - 2)){   //右から
                                        ret[i * w + j] =  123;
                                    }else{
                                        ret[i * w + j] =  125;
                                    }
                                }else{
                                    if(((fldhit[    i  * w + (j + 1)] & 8) != 0 && fld_file[i * w + j][1] == fld_file[    i  * w + (j + 1)][1]) || (rootflag && j == w - 2)){   //右から
                                        ret[i * w + j] =  126;
                                    }else{
                                        ret[i * w + j] =  123;
                                    }
                                }
                            }else{
                                if(((fldhit[    i  * w + (j - 1)] & 4) != 0 && fld_file[i * w + j][1] == fld_file[    i  * w + (j - 1)][1]) || (rootflag && j == 1)){   //左から
                                    if(((fldhit[    i  * w + (j + 1)] & 8) != 0 && fld_file[i * w + j][1] == fld_file[    i  * w + (j + 1)][1]) || (rootflag && j == w - 2)){   //右から
                                        ret[i * w + j] =  123;
                                    }else{
                                        if(fld_file[i * w + j][1] != fld_file[(i - 1) * w +     j][1] ||  (rootflag && i == 1)){
                                            ret[i * w + j] =  123;
                                        }else{
                                            ret[i * w + j] =  125;
                                        }
                                    }
                                }else{
                                    if(((fldhit[    i  * w + (j + 1)] & 8) != 0 && fld_file[i * w + j][1] == fld_file[    i  * w + (j + 1)][1]) || (rootflag && j == w - 2)){   //右から
                                        if(fld_file[i * w + j][1] != fld_file[(i - 1) * w +     j][1] ||  (rootflag && i == 1)){
                                            ret[i * w + j] =  123;
                                        }else{
                                            ret[i * w + j] =  126;
                                        }
                                    }else{
                                        ret[i * w + j] =  123;
                                    }
                                }
                            }
                        }else{
                            if(((fldhit[(i + 1) * w +     j] & 2) != 0 && fld_file[i * w + j][1] == fld_file[(i + 1) * w +     j][1]) || (rootflag && i == h - 2)){   //下から
                                if(((fldhit[    i  * w + (j - 1)] & 4) != 0 && fld_file[i * w + j][1] == fld_file[    i  * w + (j - 1)][1]) || (rootflag && j == 1)){   //左から
                                    if(((fldhit[    i  * w + (j + 1)] & 8) != 0 && fld_file[i * w + j][1] == fld_file[    i  * w + (j + 1)][1]) || (rootflag && j == w - 2)){   //右から
                                        ret[i * w + j] =  124;
                                    }else{
                                        if(fld_file[i * w + j][1] != fld_file[(i + 1) * w +     j][1] ||  (rootflag && i == 1)){
                                            ret[i * w + j] =  124;
                                        }else{
                                            ret[i * w + j] =  125;
                                        }
                                    }
                                }else{
                                    if(((fldhit[    i  * w + (j + 1)] & 8) != 0 && fld_file[i * w + j][1] == fld_file[    i  * w + (j + 1)][1]) || (rootflag && j == w - 2)){   //右から
                                        if(fld_file[i * w + j][1] != fld_file[(i + 1) * w +     j][1] ||  (rootflag && i == 1)){
                                            ret[i * w + j] =  124;
                                        }else{
                                            ret[i * w + j] =  126;
                                        }
                                    }else{
                                        ret[i * w + j] =  124;
                                    }
                                }
                            }else{
                                if(((fldhit[    i  * w + (j - 1)] & 4) != 0 && fld_file[i * w + j][1] == fld_file[    i  * w + (j - 1)][1]) || (rootflag && j == 1)){   //左から
                                    if(((fldhit[    i  * w + (j + 1)] & 8) != 0 && fld_file[i * w + j][1] == fld_file[    i  * w + (j + 1)][1]) || (rootflag && j == w - 2)){   //右から
                                        ret[i * w + j] =  123;
                                    }else{
                                        ret[i * w + j] =  125;
                                    }
                                }else{
                                    if(((fldhit[    i  * w + (j + 1)] & 8) != 0 && fld_file[i * w + j][1] == fld_file[    i  * w + (j + 1)][1]) || (rootflag && j == w - 2)){   //右から
                                        ret[i * w + j] =  126;
                                    }else{
                                        ret[i * w + j] =  123;
                                    }
                                }
                            }
                        }

                        // The same chain as in the Mech palette, with 123 to 126; it assigns in
                        // every branch.
                        if((fldhit[(i + 1) * w +     j] & 2) == 0){   //下に足場が無い場合。
                            ret[i * w + j] =  123;
                        }else if((fldhit[(i - 1) * w +     j] & 1) == 0){   //上に足場が無い場合。
                            ret[i * w + j] =  124;
                        }else if((fldhit[    i  * w + (j + 1)] & 8) == 0){   //右に足場が無い場合。
                            ret[i * w + j] =  125;
                        }else if((fldhit[    i  * w + (j - 1)] & 4) == 0){   //左に足場が無い場合。
                            ret[i * w + j] =  126;
                        }else if(rootflag && i == h - 2){   //外周下の場合。
                            ret[i * w + j] =  123;
                        }else if(rootflag && i == 1){   //外周上の場合。
                            ret[i * w + j] =  124;
                        }else if(rootflag && j == w - 2){   //外周右の場合。
                            ret[i * w + j] =  125;
                        }else{   //外周左の場合。
                            ret[i * w + j] =  126;
                        }

                        // Variant 1 adds 4 after the chain, giving 127 to 130.
                        if(fld_file[i * w + j][0] == 1){   //噴射床の場合(`2')
                            ret[i * w + j] += 4;
                        }
                        break;
                    case 8:   //◆『薄い壁(８方向)』
                        // Thin walls: variants 0 to 3 give 131, 135, 139 and 141.
                        switch(fld_file[i * w + j][0]){
                            case 0:   //◇うす　２右
                                ret[i * w + j] = 131;
                                break;
                            case 1:   //◇うす　２下
                                ret[i * w + j] = 135;
                                break;
                            case 2:   //◇うす　２左
                                ret[i * w + j] = 139;
                                break;
                            case 3:   //◇うす　２上
                                ret[i * w + j] = 141;
                                break;
                        }
                        break;
                    case 9:   //◆『進入可・一方通行』◇◆ただし、左右移動できない
                        // 143 plus [0]: [0] 2 gives 145.
                        ret[i * w + j] =  143 + fld_file[i * w + j][0];
                        break;
                }
            }
        }
        // Returns ret itself; MapLoad copies it into fll.
        return ret;
    }

    //斜め床を置いて戻ります
    private void EditHor(int offfx, bool rootflag, int j, int i, int w, int h, List<int[]> fld_file, ref List<int> ret){
        // A side neighbour matches when both [0] and [1] equal this cell's, or, on the root field,
        // when the cell is in column 1 (left) or column w-2 (right). The result is offfx plus 0
        // for neither side, 1 for the right side only, 2 for both, and 3 for the left side only.
        if((fld_file[    i  * w + (j - 1)][0] == fld_file[    i  * w +     j][0] && fld_file[    i  * w + (j - 1)][1] == fld_file[    i  * w +     j][1]) || (rootflag && j == 1)){   //左と同じ、左が外周ならば
            if((fld_file[    i  * w + (j + 1)][0] == fld_file[    i  * w +     j][0] && fld_file[    i  * w + (j + 1)][1] == fld_file[    i  * w +     j][1]) || (rootflag && j == w - 2)){   //右と同じ、右が外周ならば
                ret[i * w + j] =  offfx + 2;
            }else{
                ret[i * w + j] =  offfx + 3;
            }
        }else{
            if((fld_file[    i  * w + (j + 1)][0] == fld_file[    i  * w +     j][0] && fld_file[    i  * w + (j + 1)][1] == fld_file[    i  * w +     j][1]) || (rootflag && j == w - 2)){   //右と同じ、右が外周ならば
                ret[i * w + j] =  offfx + 1;
            }else{
                ret[i * w + j] =  offfx;
            }
        }
    }
    /// <summary>
    /// The vertical counterpart of EditHor, with the same matching rule: offfx plus 0 for neither,
    /// 1 for row i-1 only, 2 for both, and 3 for row i+1 only.
    /// </summary>
    private void EditVer(int offfx, bool rootflag, int j, int i, int w, int h, List<int[]> fld_file, ref List<int> ret){
        if((fld_file[(i - 1) * w +     j][0] == fld_file[    i  * w +     j][0] && fld_file[(i - 1) * w +     j][1] == fld_file[    i  * w +     j][1]) || (rootflag && i == 1)){   //上と同じ、上が外周ならば
            if((fld_file[(i + 1) * w +     j][0] == fld_file[    i  * w +     j][0] && fld_file[(i + 1) * w +     j][1] == fld_file[    i  * w +     j][1]) || (rootflag && i == h - 2)){   //下と同じ、下が外周ならば
                ret[i * w + j] =  offfx + 2;
            }else{
                ret[i * w + j] =  offfx + 1;
            }
        }else{
            if((fld_file[(i + 1) * w +     j][0] == fld_file[    i  * w +     j][0] && fld_file[(i + 1) * w +     j][1] == fld_file[    i  * w +     j][1]) || (rootflag && i == h - 2)){   //下と同じ、下が外周ならば
                ret[i * w + j] =  offfx + 3;
            }else{
                ret[i * w + j] =  offfx;
            }
        }
    }
    //筋付き背景の置き方を指定して戻ります
    private void EditBackWall(int offfx, bool rootflag, int j, int i, int w, int h, List<int[]> fld_file, ref List<int> ret){   //◇筋を指定した『多色反復模様　床　※天井や壁にも指定可』
        // Sixteen variants: offfx plus a vertical part (0 when neither row i-1 nor row i+1
        // matches, 4 for i-1 only, 8 for both, 12 for i+1 only) plus a horizontal part (0 for
        // neither side, 1 for j+1 only, 2 for both, 3 for j-1 only). Example: i-1 and j-1 match,
        // i+1 and j+1 do not, giving 4+3 = 7. For row i-1, a match is [1] 1 with [0] 2 or 3, [1] 2
        // with [0] not 2, [1] 3, [1] 4 with [0] not 3, 5 or 7, [1] 6, [1] 7 with [0] 1, [1] 8, [1]
        // 9, or the root ring.
        if(((fld_file[(i - 1) * w +     j][0] / 2 == 1 && fld_file[(i - 1) * w +     j][1] == 1) || ((fld_file[(i - 1) * w +     j][0] != 2 && fld_file[(i - 1) * w +     j][1] == 2) || ((fld_file[(i - 1) * w +     j][1] == 3) || ((fld_file[(i - 1) * w +     j][0] != 3 && fld_file[(i - 1) * w +     j][0] != 5 && fld_file[(i - 1) * w +     j][0] != 7 && fld_file[(i - 1) * w +     j][1] == 4) || ((fld_file[(i - 1) * w +     j][1] == 6) || ((fld_file[(i - 1) * w +     j][0] == 1 && fld_file[(i - 1) * w +     j][1] == 7) || ((fld_file[(i - 1) * w +     j][1] == 8 || fld_file[(i - 1) * w +     j][1] == 9) || rootflag && i == 1)))))))){   //同じ種類、黒窓、白窓、丸影、ダーク、カラー、カラー滑り
            // The tests here for row i+1, j-1 and j+1 accept [1] 3 only when [0] is not 4, 5, 8 or
            // 9 ([0]/2 not 2 or 4), and [1] 9 only when [0] is not 1.
            if(((fld_file[(i + 1) * w +     j][0] / 2 == 1 && fld_file[(i + 1) * w +     j][1] == 1) || ((fld_file[(i + 1) * w +     j][0] != 2 && fld_file[(i + 1) * w +     j][1] == 2) || ((fld_file[(i + 1) * w +     j][0] / 2 != 2 && fld_file[(i + 1) * w +     j][0] / 2 != 4 && fld_file[(i + 1) * w +     j][1] == 3) || ((fld_file[(i + 1) * w +     j][0] != 3 && fld_file[(i + 1) * w +     j][0] != 5 && fld_file[(i + 1) * w +     j][0] != 7 && fld_file[(i + 1) * w +     j][1] == 4) || ((fld_file[(i + 1) * w +     j][1] == 6) || ((fld_file[(i + 1) * w +     j][0] == 1 && fld_file[(i + 1) * w +     j][1] == 7) || ((fld_file[(i + 1) * w +     j][1] == 8) || ((fld_file[(i + 1) * w +     j][0] != 1 && fld_file[(i + 1) * w +     j][1] == 9) || rootflag && i == h - 2))))))))){   //同じ種類、黒窓、白窓、丸影、ダーク、カラー、カラー滑り
                if(((fld_file[    i  * w + (j - 1)][0] / 2 == 1 && fld_file[    i  * w + (j - 1)][1] == 1) || ((fld_file[    i  * w + (j - 1)][0] != 2 && fld_file[    i  * w + (j - 1)][1] == 2) || ((fld_file[    i  * w + (j - 1)][0] / 2 != 2 && fld_file[    i  * w + (j - 1)][0] / 2 != 4 && fld_file[    i  * w + (j - 1)][1] == 3) || ((fld_file[    i  * w + (j - 1)][0] != 3 && fld_file[    i  * w + (j - 1)][0] != 5 && fld_file[    i  * w + (j - 1)][0] != 7 && fld_file[    i  * w + (j - 1)][1] == 4) || ((fld_file[    i  * w + (j - 1)][1] == 6) || ((fld_file[    i  * w + (j - 1)][0] == 1 && fld_file[    i  * w + (j - 1)][1] == 7) || ((fld_file[    i  * w + (j - 1)][1] == 8) || ((fld_file[    i  * w + (j - 1)][0] != 1 && fld_file[    i  * w + (j - 1)][1] == 9) || rootflag && j == 1))))))))){   //同じ種類、黒窓、白窓、丸影、ダーク、カラー、カラー滑り
                    if(((fld_file[    i  * w + (j + 1)][0] / 2 == 1 && fld_file[    i  * w + (j + 1)][1] == 1) || ((fld_file[    i  * w + (j + 1)][0] != 2 && fld_file[    i  * w + (j + 1)][1] == 2) || ((fld_file[    i  * w + (j + 1)][0] / 2 != 2 && fld_file[    i  * w + (j + 1)][0] / 2 != 4 && fld_file[    i  * w + (j + 1)][1] == 3) || ((fld_file[    i  * w + (j + 1)][0] != 3 && fld_file[    i  * w + (j + 1)][0] != 5 && fld_file[    i  * w + (j + 1)][0] != 7 && fld_file[    i  * w + (j + 1)][1] == 4) || ((fld_file[    i  * w + (j + 1)][1] == 6) || ((fld_file[    i  * w + (j + 1)][0] == 1 && fld_file[    i  * w + (j + 1)][1] == 7) || ((fld_file[    i  * w + (j + 1)][1] == 8) || ((fld_file[    i  * w + (j + 1)][0] != 1 && fld_file[    i  * w + (j + 1)][1] == 9) || rootflag && j == w - 2))))))))){   //同じ種類、黒窓、白窓、丸影、ダーク、カラー、カラー滑り
                        ret[i * w + j] =  offfx + 10;
                    }else{
                        ret[i * w + j] =  offfx + 11;
                    }
                }else{
                    if(((fld_file[    i  * w + (j + 1)][0] / 2 == 1 && fld_file[    i  * w + (j + 1)][1] == 1) || ((fld_file[    i  * w + (j + 1)][0] != 2 && fld_file[    i  * w + (j + 1)][1] == 2) || ((fld_file[    i  * w + (j + 1)][0] / 2 != 2 && fld_file[    i  * w + (j + 1)][0] / 2 != 4 && fld_file[    i  * w + (j + 1)][1] == 3) || ((fld_file[    i  * w + (j + 1)][0] != 3 && fld_file[    i  * w + (j + 1)][0] != 5 && fld_file[    i  * w + (j + 1)][0] != 7 && fld_file[    i  * w + (j + 1)][1] == 4) || ((fld_file[    i  * w + (j + 1)][1] == 6) || ((fld_file[    i  * w + (j + 1)][0] == 1 && fld_file[    i  * w + (j + 1)][1] == 7) || ((fld_file[    i  * w + (j + 1)][1] == 8) || ((fld_file[    i  * w + (j + 1)][0] != 1 && fld_file[    i  * w + (j + 1)][1] == 9) || rootflag && j == w - 2))))))))){   //同じ種類、黒窓、白窓、丸影、ダーク、カラー、カラー滑り
                        ret[i * w + j] =  offfx +  9;
                    }else{
                        ret[i * w + j] =  offfx +  8;
                    }
                }
            }else{
                if(((fld_file[    i  * w + (j - 1)][0] / 2 == 1 && fld_file[    i  * w + (j - 1)][1] == 1) || ((fld_file[    i  * w + (j - 1)][0] != 2 && fld_file[    i  * w + (j - 1)][1] == 2) || ((fld_file[    i  * w + (j - 1)][0] / 2 != 2 && fld_file[    i  * w + (j - 1)][0] / 2 != 4 && fld_file[    i  * w + (j - 1)][1] == 3) || ((fld_file[    i  * w + (j - 1)][0] != 3 && fld_file[    i  * w + (j - 1)][0] != 5 && fld_file[    i  * w + (j - 1)][0] != 7 && fld_file[    i  * w + (j - 1)][1] == 4) || ((fld_file[    i  * w + (j - 1)][1] == 6) || ((fld_file[    i  * w + (j - 1)][0] == 1 && fld_file[    i  * w + (j - 1)][1] == 7) || ((fld_file[    i  * w + (j - 1)][1] == 8) || ((fld_file[    i  * w + (j - 1)][0] != 1 && fld_file[    i  * w + (j - 1)][1] == 9) || rootflag && j == 1))))))))){   //同じ種類、黒窓、白窓、丸影、ダーク、カラー、カラー滑り
                    if(((fld_file[    i  * w + (j + 1)][0] / 2 == 1 && fld_file[    i  * w + (j + 1)][1] == 1) || ((fld_file[    i  * w + (j + 1)][0] != 2 && fld_file[    i  * w + (j + 1)][1] == 2) || ((fld_file[    i  * w + (j + 1)][0] / 2 != 2 && fld_file[    i  * w + (j + 1)][0] / 2 != 4 && fld_file[    i  * w + (j + 1)][1] == 3) || ((fld_file[    i  * w + (j + 1)][0] != 3 && fld_file[    i  * w + (j + 1)][0] != 5 && fld_file[    i  * w + (j + 1)][0] != 7 && fld_file[    i  * w + (j + 1)][1] == 4) || ((fld_file[    i  * w + (j + 1)][1] == 6) || ((fld_file[    i  * w + (j + 1)][0] == 1 && fld_file[    i  * w + (j + 1)][1] == 7) || ((fld_file[    i  * w + (j + 1)][1] == 8) || ((fld_file[    i  * w + (j + 1)][0] != 1 && fld_file[    i  * w + (j + 1)][1] == 9) || rootflag && j == w - 2))))))))){   //同じ種類、黒窓、白窓、丸影、ダーク、カラー、カラー滑り
                        ret[i * w + j] =  offfx +  6;
                    }else{
                        ret[i * w + j] =  offfx +  7;
                    }
                }else{
                    if(((fld_file[    i  * w + (j + 1)][0] / 2 == 1 && fld_file[    i  * w + (j + 1)][1] == 1) || ((fld_file[    i  * w + (j + 1)][0] != 2 && fld_file[    i  * w + (j + 1)][1] == 2) || ((fld_file[    i  * w + (j + 1)][0] / 2 != 2 && fld_file[    i  * w + (j + 1)][0] / 2 != 4 && fld_file[    i  * w + (j + 1)][1] == 3) || ((fld_file[    i  * w + (j + 1)][0] != 3 && fld_file[    i  * w + (j + 1)][0] != 5 && fld_file[    i  * w + (j + 1)][0] != 7 && fld_file[    i  * w + (j + 1)][1] == 4) || ((fld_file[    i  * w + (j + 1)][1] == 6) || ((fld_file[    i  * w + (j + 1)][0] == 1 && fld_file[    i  * w + (j + 1)][1] == 7) || ((fld_file[    i  * w + (j + 1)][1] == 8) || ((fld_file[    i  * w + (j + 1)][0] != 1 && fld_file[    i  * w + (j + 1)][1] == 9) || rootflag && j == w - 2))))))))){   //同じ種類、黒窓、白窓、丸影、ダーク、カラー、カラー滑り
                        ret[i * w + j] =  offfx +  5;
                    }else{
                        ret[i * w + j] =  offfx +  4;
                    }
                }
            }
        }else{
            // In this branch the row i+1 test accepts [1] 9 with any [0].
            if(((fld_file[(i + 1) * w +     j][0] / 2 == 1 && fld_file[(i + 1) * w +     j][1] == 1) || ((fld_file[(i + 1) * w +     j][0] != 2 && fld_file[(i + 1) * w +     j][1] == 2) || ((fld_file[(i + 1) * w +     j][0] / 2 != 2 && fld_file[(i + 1) * w +     j][0] / 2 != 4 && fld_file[(i + 1) * w +     j][1] == 3) || ((fld_file[(i + 1) * w +     j][0] != 3 && fld_file[(i + 1) * w +     j][0] != 5 && fld_file[(i + 1) * w +     j][0] != 7 && fld_file[(i + 1) * w +     j][1] == 4) || ((fld_file[(i + 1) * w +     j][1] == 6) || ((fld_file[(i + 1) * w +     j][0] == 1 && fld_file[(i + 1) * w +     j][1] == 7) || ((fld_file[(i + 1) * w +     j][1] == 8 || fld_file[(i + 1) * w +     j][1] == 9) || rootflag && i == h - 2)))))))){   //同じ種類、黒窓、白窓、丸影、ダーク、カラー、カラー滑り
                if(((fld_file[    i  * w + (j - 1)][0] / 2 == 1 && fld_file[    i  * w + (j - 1)][1] == 1) || ((fld_file[    i  * w + (j - 1)][0] != 2 && fld_file[    i  * w + (j - 1)][1] == 2) || ((fld_file[    i  * w + (j - 1)][0] / 2 != 2 && fld_file[    i  * w + (j - 1)][0] / 2 != 4 && fld_file[    i  * w + (j - 1)][1] == 3) || ((fld_file[    i  * w + (j - 1)][0] != 3 && fld_file[    i  * w + (j - 1)][0] != 5 && fld_file[    i  * w + (j - 1)][0] != 7 && fld_file[    i  * w + (j - 1)][1] == 4) || ((fld_file[    i  * w + (j - 1)][1] == 6) || ((fld_file[    i  * w + (j - 1)][0] == 1 && fld_file[    i  * w + (j - 1)][1] == 7) || ((fld_file[    i  * w + (j - 1)][1] == 8) || ((fld_file[    i  * w + (j - 1)][0] != 1 && fld_file[    i  * w + (j - 1)][1] == 9) || rootflag && j == 1))))))))){   //同じ種類、黒窓、白窓、丸影、ダーク、カラー、カラー滑り
                    if(((fld_file[    i  * w + (j + 1)][0] / 2 == 1 && fld_file[    i  * w + (j + 1)][1] == 1) || ((fld_file[    i  * w + (j + 1)][0] != 2 && fld_file[    i  * w + (j + 1)][1] == 2) || ((fld_file[    i  * w + (j + 1)][0] / 2 != 2 && fld_file[    i  * w + (j + 1)][0] / 2 != 4 && fld_file[    i  * w + (j + 1)][1] == 3) || ((fld_file[    i  * w + (j + 1)][0] != 3 && fld_file[    i  * w + (j + 1)][0] != 5 && fld_file[    i  * w + (j + 1)][0] != 7 && fld_file[    i  * w + (j + 1)][1] == 4) || ((fld_file[    i  * w + (j + 1)][1] == 6) || ((fld_file[    i  * w + (j + 1)][0] == 1 && fld_file[    i  * w + (j + 1)][1] == 7) || ((fld_file[    i  * w + (j + 1)][1] == 8) || ((fld_file[    i  * w + (j + 1)][0] != 1 && fld_file[    i  * w + (j + 1)][1] == 9) || rootflag && j == w - 2))))))))){   //同じ種類、黒窓、白窓、丸影、ダーク、カラー、カラー滑り
                        ret[i * w + j] =  offfx + 14;
                    }else{
                        ret[i * w + j] =  offfx + 15;
                    }
                }else{
                    if(((fld_file[    i  * w + (j + 1)][0] / 2 == 1 && fld_file[    i  * w + (j + 1)][1] == 1) || ((fld_file[    i  * w + (j + 1)][0] != 2 && fld_file[    i  * w + (j + 1)][1] == 2) || ((fld_file[    i  * w + (j + 1)][0] / 2 != 2 && fld_file[    i  * w + (j + 1)][0] / 2 != 4 && fld_file[    i  * w + (j + 1)][1] == 3) || ((fld_file[    i  * w + (j + 1)][0] != 3 && fld_file[    i  * w + (j + 1)][0] != 5 && fld_file[    i  * w + (j + 1)][0] != 7 && fld_file[    i  * w + (j + 1)][1] == 4) || ((fld_file[    i  * w + (j + 1)][1] == 6) || ((fld_file[    i  * w + (j + 1)][0] == 1 && fld_file[    i  * w + (j + 1)][1] == 7) || ((fld_file[    i  * w + (j + 1)][1] == 8) || ((fld_file[    i  * w + (j + 1)][0] != 1 && fld_file[    i  * w + (j + 1)][1] == 9) || rootflag && j == w - 2))))))))){   //同じ種類、黒窓、白窓、丸影、ダーク、カラー、カラー滑り
                        ret[i * w + j] =  offfx + 13;
                    }else{
                        ret[i * w + j] =  offfx + 12;
                    }
                }
            }else{
                if(((fld_file[    i  * w + (j - 1)][0] / 2 == 1 && fld_file[    i  * w + (j - 1)][1] == 1) || ((fld_file[    i  * w + (j - 1)][0] != 2 && fld_file[    i  * w + (j - 1)][1] == 2) || ((fld_file[    i  * w + (j - 1)][0] / 2 != 2 && fld_file[    i  * w + (j - 1)][0] / 2 != 4 && fld_file[    i  * w + (j - 1)][1] == 3) || ((fld_file[    i  * w + (j - 1)][0] != 3 && fld_file[    i  * w + (j - 1)][0] != 5 && fld_file[    i  * w + (j - 1)][0] != 7 && fld_file[    i  * w + (j - 1)][1] == 4) || ((fld_file[    i  * w + (j - 1)][1] == 6) || ((fld_file[    i  * w + (j - 1)][0] == 1 && fld_file[    i  * w + (j - 1)][1] == 7) || ((fld_file[    i  * w + (j - 1)][1] == 8) || ((fld_file[    i  * w + (j - 1)][0] != 1 && fld_file[    i  * w + (j - 1)][1] == 9) || rootflag && j == 1))))))))){   //同じ種類、黒窓、白窓、丸影、ダーク、カラー、カラー滑り
                    if(((fld_file[    i  * w + (j + 1)][0] / 2 == 1 && fld_file[    i  * w + (j + 1)][1] == 1) || ((fld_file[    i  * w + (j + 1)][0] != 2 && fld_file[    i  * w + (j + 1)][1] == 2) || ((fld_file[    i  * w + (j + 1)][0] / 2 != 2 && fld_file[    i  * w + (j + 1)][0] / 2 != 4 && fld_file[    i  * w + (j + 1)][1] == 3) || ((fld_file[    i  * w + (j + 1)][0] != 3 && fld_file[    i  * w + (j + 1)][0] != 5 && fld_file[    i  * w + (j + 1)][0] != 7 && fld_file[    i  * w + (j + 1)][1] == 4) || ((fld_file[    i  * w + (j + 1)][1] == 6) || ((fld_file[    i  * w + (j + 1)][0] == 1 && fld_file[    i  * w + (j + 1)][1] == 7) || ((fld_file[    i  * w + (j + 1)][1] == 8) || ((fld_file[    i  * w + (j + 1)][0] != 1 && fld_file[    i  * w + (j + 1)][1] == 9) || rootflag && j == w - 2))))))))){   //同じ種類、黒窓、白窓、丸影、ダーク、カラー、カラー滑り
                        ret[i * w + j] =  offfx +  2;
                    }else{
                        ret[i * w + j] =  offfx +  3;
                    }
                }else{
                    if(((fld_file[    i  * w + (j + 1)][0] / 2 == 1 && fld_file[    i  * w + (j + 1)][1] == 1) || ((fld_file[    i  * w + (j + 1)][0] != 2 && fld_file[    i  * w + (j + 1)][1] == 2) || ((fld_file[    i  * w + (j + 1)][0] / 2 != 2 && fld_file[    i  * w + (j + 1)][0] / 2 != 4 && fld_file[    i  * w + (j + 1)][1] == 3) || ((fld_file[    i  * w + (j + 1)][0] != 3 && fld_file[    i  * w + (j + 1)][0] != 5 && fld_file[    i  * w + (j + 1)][0] != 7 && fld_file[    i  * w + (j + 1)][1] == 4) || ((fld_file[    i  * w + (j + 1)][1] == 6) || ((fld_file[    i  * w + (j + 1)][0] == 1 && fld_file[    i  * w + (j + 1)][1] == 7) || ((fld_file[    i  * w + (j + 1)][1] == 8) || ((fld_file[    i  * w + (j + 1)][0] != 1 && fld_file[    i  * w + (j + 1)][1] == 9) || rootflag && j == w - 2))))))))){   //同じ種類、黒窓、白窓、丸影、ダーク、カラー、カラー滑り
                        ret[i * w + j] =  offfx +  1;
                    }else{
                        ret[i * w + j] =  offfx;
                    }
                }
            }
        }
    }
    //窓付き背景の置き方を指定して戻ります
    private void EditWindow(int offfx, bool rootflag, int j, int i, int w, int h, List<int[]> fld_file, ref List<int> ret){   //◇筋を指定した『多色反復模様　床　※天井や壁にも指定可』
        // Same sixteen-way layout as EditBackWall. Here a neighbour matches only when it is itself
        // a window cell ([0] 1, [1] 2) or the root ring side.
        if((fld_file[(i - 1) * w +     j][0] == 1 && fld_file[(i - 1) * w +     j][1] == 2) || rootflag && i == 1){   //上から判定されない
            if((fld_file[(i + 1) * w +     j][0] == 1 && fld_file[(i + 1) * w +     j][1] == 2) || rootflag && i == h - 2){   //下から判定されない
                if((fld_file[    i  * w + (j - 1)][0] == 1 && fld_file[    i  * w + (j - 1)][1] == 2) || rootflag && j == 1){   //左から判定されない
                    if((fld_file[    i  * w + (j + 1)][0] == 1 && fld_file[    i  * w + (j + 1)][1] == 2) || rootflag && j == w - 2){   //右から判定されない
                        ret[i * w + j] =  offfx + 10;
                    }else{
                        ret[i * w + j] =  offfx + 11;
                    }
                }else{
                    if((fld_file[    i  * w + (j + 1)][0] == 1 && fld_file[    i  * w + (j + 1)][1] == 2) || rootflag && j == w - 2){   //右から判定されない
                        ret[i * w + j] =  offfx +  9;
                    }else{
                        ret[i * w + j] =  offfx +  8;
                    }
                }
            }else{
                if((fld_file[    i  * w + (j - 1)][0] == 1 && fld_file[    i  * w + (j - 1)][1] == 2) || rootflag && j == 1){   //左から判定されない
                    if((fld_file[    i  * w + (j + 1)][0] == 1 && fld_file[    i  * w + (j + 1)][1] == 2) || rootflag && j == w - 2){   //右から判定されない
                        ret[i * w + j] =  offfx +  6;
                    }else{
                        ret[i * w + j] =  offfx +  7;
                    }
                }else{
                    if((fld_file[    i  * w + (j + 1)][0] == 1 && fld_file[    i  * w + (j + 1)][1] == 2) || rootflag && j == w - 2){   //右から判定されない
                        ret[i * w + j] =  offfx +  5;
                    }else{
                        ret[i * w + j] =  offfx +  4;
                    }
                }
            }
        }else{
            if((fld_file[(i + 1) * w +     j][0] == 1 && fld_file[(i + 1) * w +     j][1] == 2) || rootflag && i == h - 2){   //下から判定されない
                if((fld_file[    i  * w + (j - 1)][0] == 1 && fld_file[    i  * w + (j - 1)][1] == 2) || rootflag && j == 1){   //左から判定されない
                    if((fld_file[    i  * w + (j + 1)][0] == 1 && fld_file[    i  * w + (j + 1)][1] == 2) || rootflag && j == w - 2){   //右から判定されない
                        ret[i * w + j] =  offfx + 14;
                    }else{
                        ret[i * w + j] =  offfx + 15;
                    }
                }else{
                    if((fld_file[    i  * w + (j + 1)][0] == 1 && fld_file[    i  * w + (j + 1)][1] == 2) || rootflag && j == w - 2){   //右から判定されない
                        ret[i * w + j] =  offfx + 13;
                    }else{
                        ret[i * w + j] =  offfx + 12;
                    }
                }
            }else{
                if((fld_file[    i  * w + (j - 1)][0] == 1 && fld_file[    i  * w + (j - 1)][1] == 2) || rootflag && j == 1){   //左から判定されない
                    if((fld_file[    i  * w + (j + 1)][0] == 1 && fld_file[    i  * w + (j + 1)][1] == 2) || rootflag && j == w - 2){   //右から判定されない
                        ret[i * w + j] =  offfx +  2;
                    }else{
                        ret[i * w + j] =  offfx +  3;
                    }
                }else{
                    if((fld_file[    i  * w + (j + 1)][0] == 1 && fld_file[    i  * w + (j + 1)][1] == 2) || rootflag && j == w - 2){   //右から判定されない
                        ret[i * w + j] =  offfx +  1;
                    }else{
                        ret[i * w + j] =  offfx;
                    }
                }
            }
        }
    }
    //木背景の置き方を指定して戻ります
    private void EditWood(int offfx, bool rootflag, int j, int i, int w, int h, List<int[]> fld_file, ref List<int> ret){   //◇木背景
        // Same sixteen-way layout. A match on any side is [0] 3 with [1] 2, or the root ring side.
        if((fld_file[(i - 1) * w +     j][0] == 3 && fld_file[(i - 1) * w +     j][1] == 2) || rootflag && i == 1){   //上から判定されない
            // Row i+1 also matches [1] 3 with [0] 2 or 3.
            if((fld_file[(i + 1) * w +     j][0] == 3 && fld_file[(i + 1) * w +     j][1] == 2) || (fld_file[(i + 1) * w +     j][0] / 2 == 1 && fld_file[(i + 1) * w +     j][1] == 3) || rootflag && i == h - 2){   //下から判定されない
                if((fld_file[    i  * w + (j - 1)][0] == 3 && fld_file[    i  * w + (j - 1)][1] == 2) || rootflag && j == 1){   //左から判定されない
                    if((fld_file[    i  * w + (j + 1)][0] == 3 && fld_file[    i  * w + (j + 1)][1] == 2) || rootflag && j == w - 2){   //右から判定されない
                        ret[i * w + j] =  offfx + 10;
                    }else{
                        ret[i * w + j] =  offfx + 11;
                    }
                }else{
                    if((fld_file[    i  * w + (j + 1)][0] == 3 && fld_file[    i  * w + (j + 1)][1] == 2) || rootflag && j == w - 2){   //右から判定されない
                        ret[i * w + j] =  offfx +  9;
                    }else{
                        ret[i * w + j] =  offfx +  8;
                    }
                }
            }else{
                if((fld_file[    i  * w + (j - 1)][0] == 3 && fld_file[    i  * w + (j - 1)][1] == 2) || rootflag && j == 1){   //左から判定されない
                    if((fld_file[    i  * w + (j + 1)][0] == 3 && fld_file[    i  * w + (j + 1)][1] == 2) || rootflag && j == w - 2){   //右から判定されない
                        ret[i * w + j] =  offfx +  6;
                    }else{
                        ret[i * w + j] =  offfx +  7;
                    }
                }else{
                    if((fld_file[    i  * w + (j + 1)][0] == 3 && fld_file[    i  * w + (j + 1)][1] == 2) || rootflag && j == w - 2){   //右から判定されない
                        ret[i * w + j] =  offfx +  5;
                    }else{
                        ret[i * w + j] =  offfx +  4;
                    }
                }
            }
        }else{
            if((fld_file[(i + 1) * w +     j][0] == 3 && fld_file[(i + 1) * w +     j][1] == 2) || (fld_file[(i + 1) * w +     j][0] / 2 == 1 && fld_file[(i + 1) * w +     j][1] == 3) || rootflag && i == h - 2){   //下から判定されない
                if((fld_file[    i  * w + (j - 1)][0] == 3 && fld_file[    i  * w + (j - 1)][1] == 2) || rootflag && j == 1){   //左から判定されない
                    if((fld_file[    i  * w + (j + 1)][0] == 3 && fld_file[    i  * w + (j + 1)][1] == 2) || rootflag && j == w - 2){   //右から判定されない
                        ret[i * w + j] =  offfx + 14;
                    }else{
                        ret[i * w + j] =  offfx + 15;
                    }
                }else{
                    if((fld_file[    i  * w + (j + 1)][0] == 3 && fld_file[    i  * w + (j + 1)][1] == 2) || rootflag && j == w - 2){   //右から判定されない
                        ret[i * w + j] =  offfx + 13;
                    }else{
                        ret[i * w + j] =  offfx + 12;
                    }
                }
            }else{
                if((fld_file[    i  * w + (j - 1)][0] == 3 && fld_file[    i  * w + (j - 1)][1] == 2) || rootflag && j == 1){   //左から判定されない
                    if((fld_file[    i  * w + (j + 1)][0] == 3 && fld_file[    i  * w + (j + 1)][1] == 2) || rootflag && j == w - 2){   //右から判定されない
                        ret[i * w + j] =  offfx +  2;
                    }else{
                        ret[i * w + j] =  offfx +  3;
                    }
                }else{
                    if((fld_file[    i  * w + (j + 1)][0] == 3 && fld_file[    i  * w + (j + 1)][1] == 2) || rootflag && j == w - 2){   //右から判定されない
                        ret[i * w + j] =  offfx +  1;
                    }else{
                        ret[i * w + j] =  offfx;
                    }
                }
            }
        }
    }
    //土背景の置き方を指定して戻ります
    private void EditSoil(int offfx, bool rootflag, int j, int i, int w, int h, List<int[]> fld_file, ref List<int> ret){   //◇土背景
        // Eight variants. Both branches of the row i-1 test assign the same numbers, so the result
        // is offfx plus 4 when row i+1 matches, plus 0 for neither side, 1 for j+1 only, 2 for
        // both, and 3 for j-1 only. Example: row i+1 and j-1 match, giving offfx+7.
        if((fld_file[(i - 1) * w +     j][0] == 4 && fld_file[(i - 1) * w +     j][1] == 2) || rootflag && i == 1){   //上から判定されない
            // Row i+1 matches soil ([0] 4, [1] 2), [1] 3 with [0]/2 equal to 0, or the root ring;
            // the sides match soil or the ring only.
            if((fld_file[(i + 1) * w +     j][0] == 4 && fld_file[(i + 1) * w +     j][1] == 2) || (fld_file[(i + 1) * w +     j][0] / 2 == 0 && fld_file[(i + 1) * w +     j][1] == 3) || rootflag && i == h - 2){   //下から判定されない
                if((fld_file[    i  * w + (j - 1)][0] == 4 && fld_file[    i  * w + (j - 1)][1] == 2) || rootflag && j == 1){   //左から判定されない
                    if((fld_file[    i  * w + (j + 1)][0] == 4 && fld_file[    i  * w + (j + 1)][1] == 2) || rootflag && j == w - 2){   //右から判定されない
                        ret[i * w + j] =  offfx +  6;
                    }else{
                        ret[i * w + j] =  offfx +  7;
                    }
                }else{
                    if((fld_file[    i  * w + (j + 1)][0] == 4 && fld_file[    i  * w + (j + 1)][1] == 2) || rootflag && j == w - 2){   //右から判定されない
                        ret[i * w + j] =  offfx +  5;
                    }else{
                        ret[i * w + j] =  offfx +  4;
                    }
                }
            }else{
                if((fld_file[    i  * w + (j - 1)][0] == 4 && fld_file[    i  * w + (j - 1)][1] == 2) || rootflag && j == 1){   //左から判定されない
                    if((fld_file[    i  * w + (j + 1)][0] == 4 && fld_file[    i  * w + (j + 1)][1] == 2) || rootflag && j == w - 2){   //右から判定されない
                        ret[i * w + j] =  offfx +  2;
                    }else{
                        ret[i * w + j] =  offfx +  3;
                    }
                }else{
                    if((fld_file[    i  * w + (j + 1)][0] == 4 && fld_file[    i  * w + (j + 1)][1] == 2) || rootflag && j == w - 2){   //右から判定されない
                        ret[i * w + j] =  offfx +  1;
                    }else{
                        ret[i * w + j] =  offfx;
                    }
                }
            }
        }else{
            if((fld_file[(i + 1) * w +     j][0] == 4 && fld_file[(i + 1) * w +     j][1] == 2) || (fld_file[(i + 1) * w +     j][0] / 2 == 0 && fld_file[(i + 1) * w +     j][1] == 3) || rootflag && i == h - 2){   //下から判定されない
                if((fld_file[    i  * w + (j - 1)][0] == 4 && fld_file[    i  * w + (j - 1)][1] == 2) || rootflag && j == 1){   //左から判定されない
                    if((fld_file[    i  * w + (j + 1)][0] == 4 && fld_file[    i  * w + (j + 1)][1] == 2) || rootflag && j == w - 2){   //右から判定されない
                        ret[i * w + j] =  offfx +  6;
                    }else{
                        ret[i * w + j] =  offfx +  7;
                    }
                }else{
                    if((fld_file[    i  * w + (j + 1)][0] == 4 && fld_file[    i  * w + (j + 1)][1] == 2) || rootflag && j == w - 2){   //右から判定されない
                        ret[i * w + j] =  offfx +  5;
                    }else{
                        ret[i * w + j] =  offfx +  4;
                    }
                }
            }else{
                if((fld_file[    i  * w + (j - 1)][0] == 4 && fld_file[    i  * w + (j - 1)][1] == 2) || rootflag && j == 1){   //左から判定されない
                    if((fld_file[    i  * w + (j + 1)][0] == 4 && fld_file[    i  * w + (j + 1)][1] == 2) || rootflag && j == w - 2){   //右から判定されない
                        ret[i * w + j] =  offfx +  2;
                    }else{
                        ret[i * w + j] =  offfx +  3;
                    }
                }else{
                    if((fld_file[    i  * w + (j + 1)][0] == 4 && fld_file[    i  * w + (j + 1)][1] == 2) || rootflag && j == w - 2){   //右から判定されない
                        ret[i * w + j] =  offfx +  1;
                    }else{
                        ret[i * w + j] =  offfx;
                    }
                }
            }
        }
    }
    //畳の置き方を指定して戻ります
    private void EditTatami(int offfx, bool rootflag, int j, int i, int w, int h, List<int[]> fld_file, ref List<int> ret){
        // The left cell matches when it is [1] 3 with an even [0], and the right cell when it is
        // [1] 3 with any [0]. The result is offfx plus 0 for neither, 1 for right only, 2 for
        // both, and 3 for left only. The ring cells are {0,0}, so they never match here.
        if(fld_file[    i  * w + (j - 1)][1] == 3 && fld_file[    i  * w + (j - 1)][0] % 2 == 0){   //左から判定されない
            if(fld_file[    i  * w + (j + 1)][1] == 3){   //右から判定されない
                ret[i * w + j] =  offfx +  2;
            }else{
                ret[i * w + j] =  offfx +  3;
            }
        }else{
            if(fld_file[    i  * w + (j + 1)][1] == 3){   //右から判定されない
                ret[i * w + j] =  offfx +  1;
            }else{
                ret[i * w + j] =  offfx;
            }
        }
    }
    //畳の裏の置き方を指定して戻ります
    private void EditTatamiR(int offfx, bool rootflag, int j, int i, int w, int h, List<int[]> fld_file, ref List<int> ret){   //◆畳
        // The back of a tatami: offfx+3 when the cell at j-1 has [1] 3, otherwise offfx.
        if(fld_file[    i  * w + (j - 1)][1] == 3){   //左から判定されない
            ret[i * w + j] =  offfx +  3;
        }else{
            ret[i * w + j] =  offfx;
        }
    }

} //End of Class Game_StageInit
