/*
 * Draws a glint that waits act[5] frames, then moves in a straight line at angle act[1] (in PI/24
 * steps) and speed act[2], with no gravity. It removes itself after act[4]*20+2 frames. Its six
 * sprites play a 20-frame rise-and-fall cycle counted down from the end, shifted by half a cycle
 * when act[3] is nonzero. EBUnique copies _settei[0], [1], [3], [4] and [5] into act[1] to act[5]
 * and picks the six-sprite block _settei[2].
 */
using static Enum;
using UnityEngine;

public class Game_EnemyCtrl_Ef_ShineS : Game_EnemyCtrl
{
    protected override void Unique()
    {
        if (time - act[5] == 0) {
            // act[1]=36 is three quarters of a turn, so with act[2]=1 it gives cvx of about 0 and
            // cvy=-1.
            cvx = Mathf.Cos(act[1]/24 * Mathf.PI) * act[2];
            cvy = Mathf.Sin(act[1]/24 * Mathf.PI) * act[2];
        }

        vx = 0;
        vy = 0;
        //出現待機
        if(time - act[5] < 0) return;
        //終了
        if(time - act[5] >= act[4] * 20 + 2){
            // Even act[4]=0 lives 2 frames; with act[3]=0 both frames show sprite 0.
            DestroyEnemy(false);
            return;
        }

        // Only the fixed velocity moves this glint; there is no parent term and no gravity.
        vx += cvx;
        vy += cvy;
        x += vx;
        y += vy;

        //描画
        if (!die) {
            // sabun is the number of frames left minus one, counting down to 0 on the last drawn
            // frame.
            int sabun = (int)(act[4] * 20 + 2 - (time - act[5]) - 1);
            
            // For act[3]==0, sabun%20 from 0 to 19 maps to
            // 0,0,1,1,2,2,3,3,4,4,5,5,4,4,3,3,2,2,1,1.
            if (act[3] == 0) {
                if (sabun % 20 < 10)
                    anchr = (sabun % 20) / 2;
                else
                    anchr = (19 - (sabun % 20)) / 2 + 1;
            } else {
                // Adding 10 starts half a cycle later. With act[4]=1, sabun 21 becomes 11, which
                // is sprite 5.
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
        // It has no hit type, no attack and its collider is off, so the glint is visual only.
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

        // Six sprites are taken from block _settei[2], so 2 takes _Chr[12] to _Chr[17].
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
