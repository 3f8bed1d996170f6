using UnityEngine;

/// <summary>
/// Tile-chip grid of a field or a demo background (placeholder: members only until the game scene lands).
/// </summary>
public class BGParent : MonoBehaviour
{
    public int folder;

    public void ChangeScr(int w, int h, int pal) { }
    public void SetChip(int x, int y, int chip, float r, float g, float b) { }
    public void CullingBG() { }
    public void PrioBG(int order) { }
    public void OfsBG(Vector3 ofs) { }
}
