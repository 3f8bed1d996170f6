/*
 * Plays a one-shot effect sprite. It waits act[5] frames, moves in a straight line for 12 frames
 * while showing four sprites in turn, then removes itself. EBUnique runs first and fills act, Chr
 * and the collider state from _settei. Unique then runs each frame and reads them back, taking
 * act[1] as a direction and act[2] as a speed. When _settei[3] is not -1 the effect has the Enemy
 * hit type, with attack power max(_settei[3], 0).
 */
using static Enum;
using UnityEngine;

public class Game_EnemyCtrl_Ef_Clash : Game_EnemyCtrl
{
    protected override void Unique()
    {
        // On the frame the wait ends, act[1] is read in steps of PI/24, so 48 steps make a full
        // turn. For example, act[1]=12 and act[2]=3 give cvx=0 and cvy=3, and that velocity then
        // stays fixed.
        if (time - act[5] == 0) {
            cvx = Mathf.Cos(act[1]/24 * Mathf.PI) * act[2];
            cvy = Mathf.Sin(act[1]/24 * Mathf.PI) * act[2];
            
            if (enhittype == EnemyHits.Enemy){
                // Turns the collider on when the wait ends for any Enemy hit type. This includes
                // _settei[3]=0, which EBUnique starts with the collider off.
                enBC.enabled = true;
            }
        }

        // vx and vy are rebuilt from zero every frame, so only cvx and cvy move the effect, and it
        // stays still while waiting.
        vx = 0;
        vy = 0;
        //出現待機
        if(time - act[5] < 0) return;
        //終了
        if(time - act[5] >= 12){
            DestroyEnemy(false);
            return;
        }

        vx += cvx;
        vy += cvy;
        x += vx;
        y += vy;

        //描画
        if (!die) {
            // Each sprite is shown for three frames: frames 0 to 11 after the wait give anchr 0 to
            // 3, one for each entry of Chr.
            anchr = (time - (int)act[5])/3;
            if(anchr == -1){
                enSR.sprite = noneChr;
                enSR.flipX = false;
                enSR.flipY = false;
            } else {
                // anchr packs the sprite index into its part below 100. An odd anchr/100 sets
                // flipX and an odd anchr/200 sets flipY, so 101 shows Chr[1] mirrored.
                enSR.sprite = Chr[anchr % 100];
                enSR.flipX = anchr / 100 % 2 == 1;
                enSR.flipY = anchr / 200 % 2 == 1;
            }

            UpdateSpritePos(0,0);
        }
    }

    protected override void EBUnique(ref int _id, ref Game_FieldCtrl _eb_field, ref int _eb_id, ref EnemyNums _num, ref GameObject _layer, ref float _x, ref float _y, ref GameObject[] _parent, ref float[] _settei, ref bool _havekey, ref Sprite[] _Chr)
    {
        pffl = 20;
        pffd = 0.25f;
        pfsh = new float[]{36, 54};

        // -1 means no hits at all. Any other value gives the Enemy hit type, and negative values
        // end up as power 0.
        if (_settei[3] == -1) {
            enhittype = EnemyHits.None;
        } else {
            enhittype = EnemyHits.Enemy;
        }

        //当たり判定無し
        athittype = AttackHits.None;
        atpower = Mathf.Max((int)_settei[3],0);

        jumpweight = EnemyJumpWeights.VLight;
        bodycolor = EnemyBodyColors.Black;
        bodycolorcnt = 0;
        bodyblackcnt = 0;
        bodywhitecnt = 0;
        hitbevel = false;
        cliff = EnemyCliffs.None;
        edge = EnemyEdges.Screen;

        UpdateHit(-1,0,0,-1,0,0,0,0,26,26);

        //出現待機
        if (_settei[4] > 0){
            // While waiting the collider stays off. Without a wait it starts on only for a
            // positive _settei[3].
            enBC.enabled = false;
        } else {
            enBC.enabled = _settei[3] > 0;
        }

        x += 0;
        y += 0;

        //私情報配列
        act = new float[]
        {
            0, //0
            _settei[0], //画像種類
            _settei[1], //生成角度
            0,
            0,
            _settei[4], //生成タイマー(待機時間の取り扱い)
            0,0,0,0
        };

        jump = MyJumps.Jump;
        life = 1;
        hoko = 1;
        sidewall = 0;

        // Takes four consecutive sprites from block _settei[2], so a value of 2 takes _Chr[8] to
        // _Chr[11].
        Chr = new Sprite[4];
        for(int i = 0; i < 4; i++) {
            Chr[i] = _Chr[(int)_settei[2] * 4 + i];
        }
        antime = new int[]{ -1 }; //アニメーションタイマー
        anchr = -1; //アニメーション画像場所

        // anchr is -1 here, so the effect shows noneChr until Unique picks a frame.
        if(anchr == -1){
            enSR.sprite = noneChr;
            enSR.flipX = false;
            enSR.flipY = false;
        } else {
            enSR.sprite = Chr[anchr % 100];
            enSR.flipX = anchr / 100 % 2 == 1;
            enSR.flipY = anchr / 200 % 2 == 1;
        }

        UpdateSpritePos(0,0);
        enSR.color = new Color(1,1,1,1);
        enSR.sortingOrder = 371;

        UpdatePos();
    }
}
