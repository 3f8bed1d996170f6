/*
 * Fills static sprite and prefab tables once, in the background, for the player characters,
 * enemies and the floor. Start keeps the object across scene loads and starts EnemyLoad without
 * awaiting it. EnemyLoad then runs in four phases in order: player sprite sets, enemy sprite sets,
 * enemy prefabs, and the floor prefab. Every phase resumes from the current list Count, so entries
 * that are already filled are skipped. The loader destroys its own GameObject when it finishes.
 */
using System;
using System.Threading.Tasks;
using UnityEngine;

public class ResourcesLoader : MonoBehaviour
{
    // Start is called 1st frame
    private void Start()
    {
        DontDestroyOnLoad(gameObject);
        // The returned Task is discarded, so exceptions raised inside EnemyLoad are not observed
        // here.
        _ = EnemyLoad();
    }

    private async Task EnemyLoad()//Task・async・awaitで引数省略で非同期にする
    {
        int deleyc = 0;
        /*     キャラクターロード     */
        Sprite[] sprites = Resources.LoadAll<Sprite>("Images/gchara/");
        await Task.Delay(12);
        if (Game_MyCtrl.b_Chr.Count < 2)
        {
            for (int i = Game_MyCtrl.b_Chr.Count; i < 2; i++)
            {
                // Since i starts at Count and each pass adds one entry, this guard fires only if
                // entries were added from outside this loop; the loader then stops all remaining
                // phases.
                if (Game_MyCtrl.b_Chr.Count >= 2)
                {
                    Destroy(gameObject); return;
                }

                Sprite[] chrs = new Sprite[92];
                for (int j = 0; j < 92; j++)
                {
                    // Builds a fixed 92-slot set from names such as "pl001_5" for i = 1, j = 5.
                    // Array.Find returns null when no sprite has that name, so missing frames
                    // leave null slots.
                    chrs[j] = System.Array.Find(sprites, sprite => sprite.name.Equals("pl" + i.ToString("D3") + "_" + j.ToString()));
                }
                Game_MyCtrl.b_Chr.Add(chrs);
            }
        }
        /*     敵キャラロード     */
        if (Game_EnemyBorn.b_Chr.Count < 200)
        {
            for (int i = Game_EnemyBorn.b_Chr.Count; i < 200; i++)
            {
                if (Game_EnemyBorn.b_Chr.Count >= 200)
                {
                    Destroy(gameObject); return;
                }

                Sprite[] chrs;
                // The listed enemies reuse an earlier sprite array by index instead of loading
                // their own. Each enum value must therefore be larger than the index it reads (12,
                // 15, 91, 105, 150), or b_Chr will not hold that entry yet.
                switch (i)
                {
                    /*     任意の画像を指定     */
                    case (int)Enum.EnemyNums.SenkuusuiB: chrs = Game_EnemyBorn.b_Chr[12]; break;
                    case (int)Enum.EnemyNums.SenshasuiB: chrs = Game_EnemyBorn.b_Chr[15]; break;
                    case (int)Enum.EnemyNums.Ee_ShotFP: case (int)Enum.EnemyNums.Ee_ShotB: case (int)Enum.EnemyNums.Ee_ShotFD: case (int)Enum.EnemyNums.Ee_ShotW:
                        chrs = Game_EnemyBorn.b_Chr[91]; break;
                    case (int)Enum.EnemyNums.Ee_SawFP: case (int)Enum.EnemyNums.Ee_SawB: case (int)Enum.EnemyNums.Ee_SawFD: case (int)Enum.EnemyNums.Ee_SawW:
                        chrs = Game_EnemyBorn.b_Chr[105]; break;
                    case (int)Enum.EnemyNums.Ef_ShineF: case (int)Enum.EnemyNums.Ef_ShineIC: case (int)Enum.EnemyNums.Ef_ShineOC:
                        chrs = Game_EnemyBorn.b_Chr[150]; break;

                    /*     連番の画像をアニメチップに使用     */
                    default:
                        {
                            chrs = new Sprite[0];
                            // Grows the array by one for each consecutive "en###_j" name until the
                            // first missing j. For example, en007_0..en007_3 with no en007_4 gives
                            // 4 sprites. If _0 is missing, the set is empty.
                            for (int j = 0; ; j++)
                            {
                                Sprite[] _chrs = new Sprite[chrs.Length + 1];
                                Array.Copy(chrs, _chrs, chrs.Length);
                                _chrs[chrs.Length] = Array.Find(sprites, sprite =>
                                 sprite.name.Equals("en" + i.ToString("D3") + "_" + j.ToString()));
                                if (_chrs[chrs.Length] == null) break;
                                else chrs = _chrs;

                                deleyc++;
                                // deleyc is shared by all phases; every sixth item waits 3 ms so
                                // the loading is spread over time rather than done in one block.
                                if (deleyc >= 6)
                                {
                                    await Task.Delay(3);
                                    deleyc = 0;
                                }
                            }

                        } break;
                }
                Game_EnemyBorn.b_Chr.Add(chrs);
            }
        }
        /*     敵ビヘイビアロード     */
        if (Game_EnemyBorn.b_Pre.Count < 200)
        {
            for (int i = Game_EnemyBorn.b_Pre.Count; i < 200; i++)
            {
                if (Game_EnemyBorn.b_Pre.Count >= 200)
                {
                    Destroy(gameObject); return;
                }
                // Resources.Load with "as GameObject" yields null for a missing prefab. The catch
                // also adds null, so the index in b_Pre stays equal to the enemy number i.
                try { Game_EnemyBorn.b_Pre.Add(Resources.Load("Prefabs/enemy/En_" + i.ToString("D3")) as GameObject); deleyc++;
                if (deleyc >= 6)
                {
                    await Task.Delay(3);
                    deleyc = 0;
                }
                }
                catch (Exception) { Game_EnemyBorn.b_Pre.Add(null); }
            }
        }
        /*     床ロード     */
        if (Game_FieldBorn.b_Pre == null)
        {
            // The floor prefab is loaded only when no prefab is set yet.
            Game_FieldBorn.b_Pre = Resources.Load("Prefabs/Field") as GameObject; deleyc++;
                if (deleyc >= 6)
                {
                    await Task.Delay(3);
                    deleyc = 0;
                }
        }
        /*     終了     */
        Destroy(gameObject); return;
    }

}
