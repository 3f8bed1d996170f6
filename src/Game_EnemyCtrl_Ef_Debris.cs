/*
 * Spawns a falling debris sprite that has no hit box. After waiting act[5] frames it starts with
 * horizontal speed act[1] and vertical speed act[2] scaled by pffd, and AddGravity is applied
 * every frame after that. It alternates between two sprites, mirrors them for half of each 8-frame
 * cycle, and reverses that mirroring when _settei[0] is negative. Unique has no end timer of its
 * own.
 */
using static Enum;
using UnityEngine;

public class Game_EnemyCtrl_Ef_Debris : Game_EnemyCtrl
{
    protected override void Unique()
    {
        if (time - act[5] == 0) {
            // act[1] is used directly as horizontal speed, not as an angle, and only the vertical
            // part is scaled. For example, act[2]=-8 with pffd 0.3125 gives cvy=-2.5.
            cvx = act[1];
            cvy = act[2] * pffd;
        }

        vx = 0;
        vy = 0;
        //出現待機
        if(time - act[5] < 0) return;

        // Reached only after the wait, so gravity does not build up while the debris is hidden.
        AddGravity(pffl, pffd);

        vx += cvx;
        vy += cvy;
        x += vx;
        y += vy;

        //描画
        if (!die) {
            // antime[0] starts at -1, so the first drawn frame uses 0, and it then cycles from 0
            // to 7.
            antime[0] = (antime[0] + 1) % 8;
            
            // Each pose lasts 2 frames, in this order: Chr[0], Chr[1], Chr[1] mirrored, then
            // Chr[0] mirrored.
            switch (antime[0] / 2) {
                case 0:anchr = (0);break;
                case 1:anchr = (1);break;
                case 2:anchr = (101);break;
                case 3:anchr = (100);break;
            }
            if(anchr == -1){
                enSR.sprite = noneChr;
                enSR.flipX = false;
                enSR.flipY = false;
            } else {
                enSR.sprite = Chr[anchr % 100];
                enSR.flipX = anchr / 100 % 2 == 1;
                enSR.flipY = anchr / 200 % 2 == 1;
                // == binds tighter than ^, so this computes flipX XOR (hoko == -1). Debris moving
                // left therefore reverses the mirroring of every pose.
                enSR.flipX = enSR.flipX ^ hoko == -1;
            }

            UpdateSpritePos(0,0);
        }
    }

    protected override void EBUnique(ref int _id, ref Game_FieldCtrl _eb_field, ref int _eb_id, ref EnemyNums _num, ref GameObject _layer, ref float _x, ref float _y, ref GameObject[] _parent, ref float[] _settei, ref bool _havekey, ref Sprite[] _Chr)
    {
        pffl = 20;
        pffd = 0.3125f;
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
            _settei[2], //画像種類
            0,
            _settei[3], //寿命
            0,0,0,0
        };

        jump = MyJumps.Jump;
        life = 1;
        // Mathf.Sign returns 1 for 0, so only a negative _settei[0] gives hoko -1.
        hoko = (int)Mathf.Sign(_settei[0]);
        sidewall = 0;

        // Each block holds two sprites, so _settei[2]=3 takes _Chr[6] and _Chr[7].
        Chr = new Sprite[2]{
            _Chr[(int)_settei[2] * 2], 
            _Chr[(int)_settei[2] * 2 + 1], 
        };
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
            enSR.flipX = enSR.flipX ^ hoko == -1;
        }

        UpdateSpritePos(0,0);
        enSR.color = new Color(1,1,1,1);
        enSR.sortingOrder = 370;

        UpdatePos();
    }
}
