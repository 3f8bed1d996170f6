using UnityEngine;

/// <summary>
/// Tile-chip grid of a field or a demo background: one sprite object per cell, 16 units a chip at
/// 0.01 world units per unit, cell (0,0) at the bottom left. The chip pictures come from the sheet
/// Images/gchip/chip{folder}_{palette}, whose sprites end in their chip number; chip 0 has none.
/// </summary>
public class BGParent : MonoBehaviour
{
    public int folder;   //チップ画像のフォルダ

    private Sprite[] chipChr = new Sprite[256];   //チップ番号ごとの画像
    private SpriteRenderer[] chipSR = new SpriteRenderer[0];   //マスごとの描画
    private int w;   //マスの幅
    private int h;   //マスの高さ
    private int prio;   //描画順
    private Vector3 ofs;   //グリッドのずらし

    //背景を作り直します
    public void ChangeScr(int _w, int _h, int pal)
    {
        chipChr = new Sprite[256];
        foreach (Sprite s in Resources.LoadAll<Sprite>("Images/gchip/chip" + folder + "_" + pal))
        {
            chipChr[int.Parse(s.name.Substring(s.name.LastIndexOf('_') + 1))] = s;
        }
        for (int i = 0; i < chipSR.Length; i++)
        {
            Destroy(chipSR[i].gameObject);
        }
        w = _w;
        h = _h;
        chipSR = new SpriteRenderer[w * h];
        for (int y = 0; y < h; y++)
        {
            for (int x = 0; x < w; x++)
            {
                GameObject go = new GameObject("Chip_" + x + "_" + y);
                go.transform.SetParent(transform, false);
                chipSR[y * w + x] = go.AddComponent<SpriteRenderer>();
                chipSR[y * w + x].sortingOrder = prio;
            }
        }
        OfsBG(ofs);
    }

    //マスのチップと色を変えます（範囲外は無視）
    public void SetChip(int x, int y, int chip, float r, float g, float b)
    {
        if (0 <= x && x < w && 0 <= y && y < h)
        {
            chipSR[y * w + x].sprite = chipChr[chip];
            chipSR[y * w + x].color = new Color(r, g, b, 1f);
        }
    }

    // The camera sits at the origin and shows 4 x 2.4 units; chips outside it, and chips with no
    // picture, are hidden.
    public void CullingBG()
    {
        for (int i = 0; i < chipSR.Length; i++)
        {
            Vector3 p = chipSR[i].transform.position;
            bool on = chipSR[i].sprite != null && Mathf.Abs(p.x) < 2.08f && Mathf.Abs(p.y) < 1.28f;
            if (chipSR[i].gameObject.activeSelf != on)
            {
                chipSR[i].gameObject.SetActive(on);
            }
        }
    }

    public void PrioBG(int order)
    {
        prio = order;
        for (int i = 0; i < chipSR.Length; i++)
        {
            chipSR[i].sortingOrder = prio;
        }
    }

    public void OfsBG(Vector3 _ofs)
    {
        ofs = _ofs;
        for (int i = 0; i < chipSR.Length; i++)
        {
            chipSR[i].transform.localPosition = ofs + new Vector3((i % w * 16 + 8) * 0.01f, (i / w * 16 + 8) * 0.01f, 0f);
        }
    }
}
