/*
 * Draws a falling glint that waits act[5] frames, then launches with horizontal speed act[1] and
 * vertical speed act[2] times pffd under AddGravity. It lives for act[4]*20+2 frames. Its six
 * sprites rise and fall in a 20-frame cycle counted down from the end, and act[3] shifts that
 * cycle by half. EBUnique copies _settei[0], [1], [3], [4] and [5] into act[1] to act[5] and picks
 * the sprite block _settei[2].
 */
using static Enum;
using UnityEngine;

public class Game_EnemyCtrl_Ef_ShineF : Game_EnemyCtrl
{
    protected override void Unique()
    {
        if (time - act[5] == 0) {
            cvx = act[1];
            cvy = act[2] * pffd;
        }

        vx = 0;
        vy = 0;
        //出現待機
        if(time - act[5] < 0) return;
        //終了
        if(time - act[5] >= act[4] * 20 + 2){
            // Lifetime after the wait is act[4]*20+2 frames, so act[4]=1 gives 22 frames (t from 0
            // to 21).
            DestroyEnemy(false);
            return;
        }

        // Gravity acts only after the wait has ended.
        AddGravity(pffl, pffd);

        vx += cvx;
        vy += cvy;
        x += vx;
        y += vy;

        //描画
        if (!die) {
            // sabun is the number of frames left minus one, running from act[4]*20+1 down to 0.
            int sabun = (int)(act[4] * 20 + 2 - (time - act[5]) - 1);
            
            // For act[3]==0, sabun%20 from 0 to 19 gives sprites
            // 0,0,1,1,2,2,3,3,4,4,5,5,4,4,3,3,2,2,1,1. With act[4]=1 the glint starts at sabun 21
            // (sprite 0), reaches 5 mid-life and ends on 0.
            if (act[3] == 0) {
                if (sabun % 20 < 10)
                    anchr = (sabun % 20) / 2;
                else
                    anchr = (19 - (sabun % 20)) / 2 + 1;
            } else {
                // Any other act[3] adds 10, which is half a cycle. With act[4]=1 it starts at
                // (21+10)%20=11, which is sprite 5.
                if ((sabun + 10) % 20 < 10)
                    anchr = ((sabun + 10) % 20) / 2;
                else
                    anchr = (19 - ((sabun + 10) % 20)) / 2 + 1;
            }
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
        }
    }

    protected override void EBUnique(ref int _id, ref Game_FieldCtrl _eb_field, ref int _eb_id, ref EnemyNums _num, ref GameObject _layer, ref float _x, ref float _y, ref GameObject[] _parent, ref float[] _settei, ref bool _havekey, ref Sprite[] _Chr)
    {
        pffl = 20;
        pffd = 0.25f;
        pfsh = new float[]{36, 54};

        enhittype = EnemyHits.None;

        //当たり判定無し
        athittype = AttackHits.None;
        atpower = 0;

        jumpweight = EnemyJumpWeights.VLight;
        bodycolor = EnemyBodyColors.Black;
        bodycolorcnt = 0;
        bodyblackcnt = 0;
        bodywhitecnt = 0;
        hitbevel = false;
        cliff = EnemyCliffs.None;
        edge = EnemyEdges.Screen;

        UpdateHit(-1,0,0,-1,0,0,0,0,2,2);
        enBC.enabled = false;

        x += 0;
        y += 0;

        //私情報配列
        act = new float[]
        {
            0, //0
            _settei[0], //射出角度
            _settei[1], //射出速度
            _settei[3], //順逆
            _settei[4], //柄の長さ
            _settei[5], //持続時間
            0,0,0,0
        };

        jump = MyJumps.Jump;
        life = 1;
        hoko = 1;
        sidewall = 0;

        // Each block holds six sprites, indexes 0 to 5, covering every value the cycle produces.
        Chr = new Sprite[6];
        for(int i = 0; i < 6; i++) {
            Chr[i] = _Chr[(int)_settei[2] * 6 + i];
        }
        antime = new int[]{ -1 }; //アニメーションタイマー
        anchr = -1; //アニメーション画像場所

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
        enSR.sortingOrder = 372;

        UpdatePos();
    }
}
