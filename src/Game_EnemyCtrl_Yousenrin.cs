/*
 * Defines an enemy that walks horizontally at a fixed speed under gravity and animates through a
 * short sprite cycle. EBUnique sets its stats, hitbox and facing toward the target, then settles
 * it on the background once. Unique then updates it step by step through the shared fields cvx,
 * hoko and antime, switching to DeadZako once it dies.
 */
using UnityEngine; //Sprite

public class Game_EnemyCtrl_Yousenrin : Game_EnemyCtrl
{
    protected override void Unique ()
    {
        // On the first step the carried speed follows facing: 1.25 on a Normal lap, 1.75
        // otherwise, so hoko -1 on a Normal lap gives -1.25.
        if (time == 0)
        {
            if (Game_WarpJudge.lap == Enum.Laps.Normal)
            {
                cvx = (float)hoko * 1.25f;
            }
            else
            {
                cvx = (float)hoko * 1.75f;
            }
            cvy = 0f;
            act[2] = 0f;
        }

        // Velocity is rebuilt from zero each step, so only gravity, conveyor and lift effects, and
        // the carried speed add into it.
        vx = 0f;
        vy = 0f;
        if (!die)
        {
            AddGravity(pffl, pffd);
            HitConv();
            OffsetLift();
            vx += cvx;
            vy += cvy;
            // SpHitBG may move the enemy, change its speeds, layer or facing, so every ret_ value
            // is copied back before drawing.
            SHB.SpHitBG(num, x, y, vx, vy, cvx, cvy, layer, hoko, jump, conv, bghitx, bghity, obhitx, obhity, obhitw, obhith, borningflag);
            x = SHB.ret_x; y = SHB.ret_y; vx = SHB.ret_vx; vy = SHB.ret_vy; cvx = SHB.ret_cvx; cvy = SHB.ret_cvy; layer = SHB.ret_layer; hoko = SHB.ret_hoko; jump = SHB.ret_jump; conv = SHB.ret_conv;
            // antime cycles 0 to 23 and starts at -1, so the first step gives 0; at antime 14,
            // 14/6%2 is 0 and 14/12 is 1, so anchr is 100, which draws Chr[0] flipped on X.
            antime[0]++;
            antime[0] = antime[0] % 24;
            anchr = antime[0] / 6 % 2;
            anchr = anchr + (antime[0] / 12) * 100;
            if (anchr == -1)
            {
                enSR.sprite = noneChr;
                enSR.flipX = false;
                enSR.flipY = false;
            }
            else
            {
                enSR.sprite = Chr[anchr % 100];
                enSR.flipX = anchr / 100 % 2 == 1;
                enSR.flipY = anchr / 200 % 2 == 1;
                // Facing left inverts the horizontal flip.
                enSR.flipX = enSR.flipX ^ (hoko == -1);
            }
            UpdateSpritePos(0f, 0f);
        }
        else
        {
            DeadZako();
        }
        return;
    }


    protected override void EBUnique (ref int _id, ref Game_FieldCtrl _eb_field, ref int _eb_id, ref Enum.EnemyNums _num, ref GameObject _layer, ref float _x, ref float _y, ref GameObject[] _parent, ref float[] _settei, ref bool _havekey, ref Sprite[] _Chr)
    {
        pffl = 20f;
        pffd = 0.25f;
        pfsh = new float[] { 36f, 54f };
        enhittype = Enum.EnemyHits.Enemy;
        athittype = Enum.AttackHits.Guard;
        atpower = 120;
        jumpweight = Enum.EnemyJumpWeights.Light;
        bodycolor = Enum.EnemyBodyColors.Yellow;
        bodycolorcnt = 2;
        bodyblackcnt = 1;
        bodywhitecnt = 1;
        hitbevel = true;
        cliff = Enum.EnemyCliffs.Turn;
        edge = Enum.EnemyEdges.Screen;
        UpdateHit(-8f, 0f, 7f, -16f, 0f, 15f, 0f, 0f, 16f, 32f);
        x = x + 0f;
        y = y + 8f;
        act = new float[10];
        jump = Enum.MyJumps.Stand;
        life = 40;
        // Mathf.Sign returns 1 for zero, so a target at the same X makes the enemy face right.
        hoko = (int)Mathf.Sign(myMC[target].GetPosX() - x);
        sidewall = 0;
        Chr = _Chr;
        antime = new int[]{-1};
        anchr = 0;
        if (anchr == -1)
        {
            enSR.sprite = noneChr;
            enSR.flipX = false;
            enSR.flipY = false;
        }
        else
        {
            enSR.sprite = Chr[anchr % 100];
            enSR.flipX = anchr / 100 % 2 == 1;
            enSR.flipY = anchr / 200 % 2 == 1;
            enSR.flipX = enSR.flipX ^ (hoko == -1);
        }
        UpdateSpritePos(0f, 0f);
        enSR.color = new Color(1f, 1f, 1f, 1f);
        // A single collision pass with a small downward speed settles the spawn position; only
        // position, layer, facing, jump and conveyor state are copied back.
        SHB.SpHitBG(num, x, y, 0f, -pffd, 0f, 0f, layer, hoko, jump, 0, bghitx, bghity, obhitx, obhity, obhitw, obhith, borningflag);
        x = SHB.ret_x; y = SHB.ret_y; layer = SHB.ret_layer; hoko = SHB.ret_hoko; jump = SHB.ret_jump; conv = SHB.ret_conv;
        UpdatePos();
    }
}
