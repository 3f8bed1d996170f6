using UnityEngine;
using UnityEngine.UI;

public class Game_PauseDraw : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        // Mirrors Game_WarpJudge.pauseflag every frame, so the sprite shows only while paused and
        // hides again once unpaused.
        GetComponent<SpriteRenderer>().enabled = Game_WarpJudge.pauseflag;

    }
}
