using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Field container on ScrollParent/FieldParent (placeholder: members only until the game scene lands).
/// </summary>
public class Game_FieldBorn : MonoBehaviour
{
    public static GameObject b_Pre;
    public static int[] antime = new int[2];

    public void FieldBorn(int _id, int _w, int _h, List<int> _fld, List<int> _fldhit, float _x, float _y, int _orderlayer, int _mltimestart, List<int[]> _en, Enum.FieldGoWaits _loopgw, Enum.FieldStraightRails _loopsr, int _mlcnt, float _cvx, float _cvy, List<float[]> _loopvec, List<int[]> _loopcchip) { }
    public Game_FieldCtrl GetRoot() { return null; }
    public int GetRootW() { return 0; }
    public int GetRootH() { return 0; }
    public Game_FieldCtrl[] GetFieldArray() { return new Game_FieldCtrl[0]; }
    public void DestroyFields() { }
    public void EnemyBorn(float x1, float x2, float y1, float y2) { }
    public void EnemyReborn() { }
}
