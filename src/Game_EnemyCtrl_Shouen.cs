/*
 * Drives a walker that turns to chase the target player whenever it stands on ground, accelerating
 * up to a capped speed. Each frame Unique adds gravity, conveyor and lift effects, passes the
 * motion to SHB.SpHitBG and copies back every returned field. EBUnique sets the stats, offsets the
 * spawn and settles it with one collision pass.
 */
using UnityEngine;
using System;

public class Game_EnemyCtrl_Shouen : Game_EnemyCtrl{
    protected override void Unique(){
	if(time == 0){
	    cvx = 0;
	    cvy = 0;
	    act[2] = 0;
	}
	//ぶつかり無し
	vx = 0;
	vy = 0;
	if(die == false){
	    //移動
	    if((int)jump == (int)Enum.MyJumps.Stand){
		//主人公追跡
		hoko = (int)Mathf.Sign(myMC[target].GetPosX() - x);
		if(Game_WarpJudge.lap == Enum.Laps.Normal){
		    // On the Normal lap cvx ramps by 0.125 per frame up to ±4, so going from 0 to 4 takes
		    // 32 frames and a full reversal takes 64. On other laps it ramps by 0.25 up to ±5.
		    if(hoko == 1){
			cvx = Mathf.Min(cvx + 0.125f,
					4f);
		    }else{
			cvx = Mathf.Max(cvx - 0.125f,
					-4f);
		    }
		}else{
		    if(hoko == 1){
			cvx = Mathf.Min(cvx + 0.25f,
					5f);
		    }else{
			cvx = Mathf.Max(cvx - 0.25f,
					-5f);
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
	    // SpHitBG may change layer, facing, jump state and conveyor, so all of them are taken back
	    // before the flip below reads hoko.
	    layer = SHB.ret_layer;
	    hoko = SHB.ret_hoko;
	    jump = SHB.ret_jump;
	    conv = SHB.ret_conv;
	    // The 12-frame cycle shows two sprites, each held for six frames.
	    antime[0] = (antime[0] + 1) % 12;
	    anchr = antime[0] / 6;
	    if(anchr == -1){
		enSR.sprite = noneChr;
		enSR.flipX = false;
		enSR.flipY = false;
	    }else{
		enSR.sprite = Chr[anchr % 100];
		enSR.flipX = (anchr / 100 % 2 == 1);
		enSR.flipY = (anchr / 200 % 2 == 1);
		// A leftward hoko mirrors the sprite on top of any flip encoded in anchr.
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
	// One pass with no horizontal speed and a vertical speed of -pffd resolves where the spawn
	// rests, its layer and its jump state before the first Unique frame.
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
