/*
 * Drives an invisible warp trigger. EBUnique stores its type and destination in act and sizes its
 * hit box by where it sits. Unique sets the starting state from the type. While the state is 1, it
 * counts act[2] down and then requests the warp through shared Game_WarpJudge fields and a
 * fade-out.
 */
using UnityEngine;
using System;

public class Game_EnemyCtrl_WarpPoint : Game_EnemyCtrl{
    protected override void Unique(){
	if(time == 0){
	    // Normal starts in state 0 and OutOnly starts in state 2. Only state 1 runs the countdown
	    // below.
	    switch((Enum.EnemyWarpPointTypes)(int)act[0]){
	    case Enum.EnemyWarpPointTypes.Normal: act[1] = 0; break;
	    case Enum.EnemyWarpPointTypes.OutOnly: act[1] = 2; break;
	    }
	}
	vx = 0;
	vy = 0;
	if((int)act[1] == 1){
	    act[2]--;
	    if(act[2] <= 0){
		soundM.bgmStop(1);
		// The destination is taken from act[4] and act[3], which are _settei[2] and _settei[1],
		// written in swapped order.
		Game_WarpJudge.warppoint[0] = (int)act[4];
		Game_WarpJudge.warppoint[1] = (int)act[3];
		Game_WarpJudge.gameflag = Enum.GameFlags.Next;
		FadeChange.isFadeOut = true;
	    }
	}
	vx += cvx;
	vy += cvy;
	x += vx;
	y += vy;
	if(die == false){
	    anchr = -1;
	    if(anchr == -1){
		enSR.sprite = noneChr;
		enSR.flipX = false;
		enSR.flipY = false;
	    }else{
		enSR.sprite = Chr[anchr % 100];
		enSR.flipX = (anchr / 100 % 2 == 1);
		enSR.flipY = (anchr / 200 % 2 == 1);
	    }
	    UpdateSpritePos(0,0);
	}
    }
    protected override void EBUnique(ref int _id,ref Game_FieldCtrl _eb_field,ref int _eb_id,ref Enum.EnemyNums _num,ref GameObject _layer,ref float _x,ref float _y,ref GameObject[] _parent,ref float[] _settei,ref bool _havekey,ref Sprite[] _Chr){
	//変動パラメータ
	pffl = 20f;
	pffd = 0.25f;
	pfsh = new float[]{36f,
			   54f};
	//変動パラメータ
	enhittype = Enum.EnemyHits.Enemy;
	athittype = Enum.AttackHits.None;
	atpower = 0;
	jumpweight = Enum.EnemyJumpWeights.VLight;
	bodycolor = Enum.EnemyBodyColors.Black;
	bodycolorcnt = 0;
	bodyblackcnt = 0;
	bodywhitecnt = 0;
	hitbevel = false;
	cliff = Enum.EnemyCliffs.None;
	edge = Enum.EnemyEdges.Screen;
	UpdateHit(-1f,0f,0f,-1f,0f,0f,0f,0f,2,2);
	//自身パラメータ
	x += 0f;
	y += 8f;
	act = new float[]{_settei[0],0,0,
			  _settei[1],
			  _settei[2],
			  0,0,0,0,0};
	jump = Enum.MyJumps.Stand;
	life = 1;
	// On the root layer, a point in the first or last 16-unit column gets final UpdateHit
	// arguments 0, (n-1)*8, 24, n*16, where n is _settei[3]. For example, n = 3 gives 0, 16, 24,
	// 48. The next case does the same for the top or bottom row with the axes swapped.
	if(layer == flpFB.GetRoot().gameObject &&
	   (x < 16f || (flpFB.GetRootW() - 1) * 16 <= x)){
	    x += 0f;
	    y -= 8f;
	    UpdateHit(-1f,0f,0f,-1f,0f,0f,0f,(_settei[3] - 1) * 8,24f,_settei[3] * 16);
	}else if(layer == flpFB.GetRoot().gameObject &&
		 (y < 16f || (flpFB.GetRootH() - 1) * 16 <= y)){
	    x += 0f;
	    y -= 8f;
	    UpdateHit(-1f,0f,0f,-1f,0f,0f,(_settei[3] - 1) * 8,0,_settei[3] * 16,24f);
	}else if(Game_WarpJudge.stage == 0 && Game_WarpJudge.area == 0){
	    x += 0f;
	    y -= 8f;
	    UpdateHit(-1f,0f,0f,-1f,0f,0f,0f,16f,16f,48f);
	}
	hoko = 1;
	sidewall = 0;
	//表示パラメータ
	Chr = _Chr;
	antime = new int[1]{-1};
	anchr = -1;
	if(anchr == -1){
	    enSR.sprite = noneChr;
	    enSR.flipX = false;
	    enSR.flipY = false;
	}else{
	    enSR.sprite = Chr[anchr % 100];
	    enSR.flipX = (anchr / 100 % 2 == 1);
	    enSR.flipY = (anchr / 200 % 2 == 1);
	}
	UpdateSpritePos(0,0);
	enSR.color = new Color(1,1,1,1);
	enSR.sortingOrder = 198;
	UpdatePos();
    }
}
