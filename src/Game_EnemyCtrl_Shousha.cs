/*
 * Drives a walker that keeps a fixed ground speed and periodically turns toward the target player.
 * While standing, it restores the speed magnitude if it has drifted and, on a fixed frame
 * interval, re-aims at the player. Gravity, conveyor, lift and SHB.SpHitBG then update its state
 * each frame. EBUnique sets the stats and settles the spawn on the ground.
 */
using UnityEngine;
using System;

public class Game_EnemyCtrl_Shousha : Game_EnemyCtrl{
    protected override void Unique(){
	if(time == 0){
	    if(Game_WarpJudge.lap == Enum.Laps.Normal){
		cvx = hoko * 2.0f;
	    }else{
		cvx = hoko * 2.5f;
	    }
	    cvy = 0;
	    act[2] = 0;
	}
	//ぶつかり無し
	vx = 0;
	vy = 0;
	if(die == false){
	    //移動
	    if((int)jump == (int)Enum.MyJumps.Stand){
		if(Game_WarpJudge.lap == Enum.Laps.Normal){
		    // Only the magnitude is compared. If the returned |cvx| differs, it is reset to 2.0
		    // (Normal) or 2.5 using the current hoko, so a turn made by the collision routine is
		    // kept.
		    if(Mathf.Abs(cvx) != 2.0f){
			cvx = hoko * 2.0f;
		    }
		}else{
		    if(Mathf.Abs(cvx) != 2.5f){
			cvx = hoko * 2.5f;
		    }
		}
		//主人公追跡
		if(time > 0){
		    if((Game_WarpJudge.lap == Enum.Laps.Normal && time % 90 == 0) ||
		       (Game_WarpJudge.lap == Enum.Laps.Extra && time % 80 == 0)) {
			hoko = (int)Mathf.Sign(myMC[target].GetPosX() - x);
			if(Game_WarpJudge.lap == Enum.Laps.Normal){
			    cvx = hoko * 2.0f;
			}else{
			    cvx = hoko * 2.5f;
			}
		    }
		}
	    }
	    //基本移動
	    AddGravity(pffl,pffd);
	    HitConv();
	    OffsetLift();
	    vx += cvx;
	    vy += cvy;
	    SHB.SpHitBG(num,x,y,vx,vy,cvx,cvy,layer,hoko,jump,conv,bghitx,bghity,obhitx,obhity,obhitw,obhith,borningflag);
	    x = SHB.ret_x;
	    y = SHB.ret_y;
	    vx = SHB.ret_vx;
	    vy = SHB.ret_vy;
	    cvx = SHB.ret_cvx;
	    cvy = SHB.ret_cvy;
	    layer = SHB.ret_layer;
	    hoko = SHB.ret_hoko;
	    jump = SHB.ret_jump;
	    conv = SHB.ret_conv;
	    // The 24-frame cycle shows four sprites, six frames each.
	    antime[0] = (antime[0] + 1) % 24;
	    anchr = antime[0] / 6;
	    if(anchr == -1){
		enSR.sprite = noneChr;
		enSR.flipX = false;
		enSR.flipY = false;
	    }else{
		enSR.sprite = Chr[anchr % 100];
		enSR.flipX = (anchr / 100 % 2 == 1);
		enSR.flipY = (anchr / 200 % 2 == 1);
		enSR.flipX = enSR.flipX ^ (hoko == -1);
	    }
	    UpdateSpritePos(0,0);
	}else{
	    DeadZako();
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
	athittype = Enum.AttackHits.Damage;
	atpower = 120;
	jumpweight = Enum.EnemyJumpWeights.Light;
	bodycolor = Enum.EnemyBodyColors.Yellow;
	bodycolorcnt = 3;
	bodyblackcnt = 0;
	bodywhitecnt = 1;
	hitbevel = true;
	cliff = Enum.EnemyCliffs.Turn;
	edge = Enum.EnemyEdges.Screen;
	UpdateHit(-8f,0f,7f,-16f,0f,11f,0f,-2,16,28);
	//自身パラメータ
	x += 0f;
	y += 8f;
    	act = new float[10];
	jump = Enum.MyJumps.Stand;
	life = 40;
	hoko = (int)Mathf.Sign(myMC[target].GetPosX() - x);
	sidewall = 0;
	//表示パラメータ
	Chr = _Chr;
	antime = new int[1]{-1};
	anchr = 0;
	if(anchr == -1){
	    enSR.sprite = noneChr;
	    enSR.flipX = false;
	    enSR.flipY = false;
	}else{
	    enSR.sprite = Chr[anchr % 100];
	    enSR.flipX = (anchr / 100 % 2 == 1);
	    enSR.flipY = (anchr / 200 % 2 == 1);
	    enSR.flipX = enSR.flipX ^ (hoko == -1);
	}
	UpdateSpritePos(0,0);
	enSR.color = new Color(1,1,1,1);
	SHB.SpHitBG(num,x,y,0,-pffd,0,0,layer,hoko,jump,0,bghitx,bghity,obhitx,obhity,obhitw,obhith,borningflag);
	x = SHB.ret_x;
	y = SHB.ret_y;
	layer = SHB.ret_layer;
	hoko = SHB.ret_hoko;
	jump = SHB.ret_jump;
	conv = SHB.ret_conv;
	UpdatePos();
    }
}
