using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Field container on ScrollParent/FieldParent: makes the fields of an area from the Field prefab,
/// keeps them in a list (Destroy is deferred, so the list, not the children, is the truth), queues
/// their placed enemies as the view reaches them and counts down the reborn waits.
/// </summary>
public class Game_FieldBorn : MonoBehaviour
{
    public static GameObject b_Pre;   //フィールドのプレハブ
    // Animated chips: [0] runs 0..7 (4-frame chips 131, 135), [1] runs 0..3 (2-frame chips 139, 141).
    public static int[] antime = new int[2];

    private List<Game_FieldCtrl> flFC = new List<Game_FieldCtrl>(8);   //生成したフィールド
    private Game_FieldCtrl[] flarray = new Game_FieldCtrl[0];   //GetFieldArray用(作ったときだけ更新)

    void Awake()
    {
        if (b_Pre == null)
        {
            b_Pre = Resources.Load("Prefabs/Field") as GameObject;
        }
    }

    void Update()
    {
        antime[0] = (antime[0] + 1) % 8;
        antime[1] = (antime[1] + 1) % 4;
    }

    //フィールド生成
    public void FieldBorn(int _id, int _w, int _h, List<int> _fld, List<int> _fldhit, float _x, float _y, int _orderlayer, int _mltimestart, List<int[]> _en, Enum.FieldGoWaits _loopgw, Enum.FieldStraightRails _loopsr, int _mlcnt, float _cvx, float _cvy, List<float[]> _loopvec, List<int[]> _loopcchip)
    {
        GameObject obj = Instantiate(b_Pre);
        obj.transform.parent = this.transform;

        // Registered before it is set up: a Go field pre-steps its loop and asks for the root then.
        Game_FieldCtrl fc = obj.GetComponent<Game_FieldCtrl>();
        flFC.Add(fc);
        flarray = flFC.ToArray();

        fc.FieldBorn(_id, _w, _h, _fld, _fldhit, _x, _y, _orderlayer, _mltimestart, _en, _loopgw, _loopsr, _mlcnt, _cvx, _cvy, _loopvec, _loopcchip);
    }

    public Game_FieldCtrl GetRoot()
    {
        for (int i = 0; i < flFC.Count; i++)
        {
            if (flFC[i].GetID() == 0) return flFC[i];
        }
        return null;
    }

    public int GetRootW()
    {
        return GetRoot().GetFieldW();
    }

    public int GetRootH()
    {
        return GetRoot().GetFieldH();
    }

    public Game_FieldCtrl[] GetFieldArray()
    {
        return flarray;
    }

    //全フィールド消去
    public void DestroyFields()
    {
        for (int i = 0; i < flFC.Count; i++)
        {
            Destroy(flFC[i].gameObject);
        }
        flFC.Clear();
        flarray = new Game_FieldCtrl[0];
    }

    // Queues every placed enemy whose spawn point lies in [x1, x2] x [y1, y2] (empty when x1 > x2
    // or y1 > y2), is not out already and has no reborn wait; Game_EnemyBorn spawns the queue.
    public void EnemyBorn(float x1, float x2, float y1, float y2)
    {
        for (int i = 0; i < flFC.Count; i++)
        {
            for (int pt = 0; pt < flFC[i].GetEnemyCount(); pt++)
            {
                if (flFC[i].GetEnemyFlag(pt) || flFC[i].GetEnemyReborn(pt) > 0) continue;
                float ex = flFC[i].GetEnemyX(pt) * 16f + 8f + flFC[i].GetPosX();
                float ey = flFC[i].GetEnemyY(pt) * 16f + 8f + flFC[i].GetPosY();
                if (x1 <= ex && ex <= x2 && y1 <= ey && ey <= y2)
                {
                    flFC[i].SetEnemyFlag(pt, true);
                    Game_EnemyBorn.ebornoblist.Add(flFC[i]);
                    Game_EnemyBorn.ebornidlist.Add(pt);
                }
            }
        }
    }

    //再出現待ちを数えます
    public void EnemyReborn()
    {
        for (int i = 0; i < flFC.Count; i++)
        {
            for (int pt = 0; pt < flFC[i].GetEnemyCount(); pt++)
            {
                if (flFC[i].GetEnemyReborn(pt) > 0)
                {
                    flFC[i].SetEnemyReborn(pt, flFC[i].GetEnemyReborn(pt) - 1);
                }
            }
        }
    }
}
