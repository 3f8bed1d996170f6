/*
 * Drives a crawler that moves at constant speed along solid tiles. On its first frame, Unique
 * samples tiles just outside the hitbox to choose a starting direction and wall side. After that,
 * each frame either moves straight by cvx/cvy or, once the act[1] countdown runs out, hands the
 * step to SHB.SpHitBG_Shinsharin and copies back its position and velocities. EBUnique sets stats,
 * hitbox and sprite at spawn, and UHUnique shifts the probe offsets and copies the object box into
 * the collider.
 */
using UnityEngine;
using System;

public class Game_EnemyCtrl_Shinsharin : Game_EnemyCtrl{
    protected override void Unique(){
	Game_FieldCtrl field = layer.GetComponent<Game_FieldCtrl>();
	if(time == 0){
	    int h1;
	    int h2;
	    int w1;
	    int w2;
	    int w3;
	    int w4;
	    if(field.GetID() == 0){
		// Tiles are 16 units. On field 0 each index is clamped to the field, so a probe past the
		// edge reads the border tile. For example, x - GetPosX() = -5 floors to -1 and is clamped
		// to 0.
		h1 = Mathf.FloorToInt(Mathf.Min(Mathf.Max(0,Mathf.Floor((x - field.GetPosX()) / 16f)),field.GetFieldW() - 1));
		h2 = Mathf.FloorToInt(Mathf.Min(Mathf.Max(0,Mathf.Floor((x + bghitx[4] - 1 - field.GetPosX()) / 16f)),field.GetFieldW() - 1));
		w1 = Mathf.FloorToInt(Mathf.Min(Mathf.Max(0,Mathf.Floor((x + bghitx[6] + 1 - field.GetPosX()) / 16f)),field.GetFieldW() - 1));
		w2 = Mathf.FloorToInt(Mathf.Min(Mathf.Max(0,Mathf.Floor((y - field.GetPosY()) / 16f)),field.GetFieldH() - 1));
		w3 = Mathf.FloorToInt(Mathf.Min(Mathf.Max(0,Mathf.Floor((y + bghity[0] - 1 - field.GetPosY()) / 16f)),field.GetFieldH() - 1));
		w4 = Mathf.FloorToInt(Mathf.Min(Mathf.Max(0,Mathf.Floor((y + bghity[2] + 1 - field.GetPosY()) / 16f)),field.GetFieldH() - 1));
	    }else{
		// Other fields use the raw floored index, which can be negative or past the field size.
		h1 = Mathf.FloorToInt((x - field.GetPosX()) / 16f);
		h2 = Mathf.FloorToInt((x + bghitx[4] - 1 - field.GetPosX()) / 16f);
		w1 = Mathf.FloorToInt((x + bghitx[6] + 1 - field.GetPosX()) / 16f);
		w2 = Mathf.FloorToInt((y - field.GetPosY()) / 16f);
		w3 = Mathf.FloorToInt((y + bghity[0] - 1 - field.GetPosY()) / 16f);
		w4 = Mathf.FloorToInt((y + bghity[2] + 1 - field.GetPosY()) / 16f);
	    }
	    // A cell counts as wall only when all four low bits are set. The first match in this order
	    // sets the direction, wall side 0 to 3, and a one-unit nudge on the other axis. With no
	    // match, movement defaults to horizontal on side 0.
	    if((field.GetFieldHit(h1,w3) & 15) == 15){
		cvx = hoko;
		cvy = 0;
		y -= 1;
		sidewall = 0;
	    }else if((field.GetFieldHit(h1,w4) & 15) == 15){
		cvx = -hoko;
		cvy = 0;
		y += 1;
		sidewall = 1;
	    }else if((field.GetFieldHit(h2,w2) & 15) == 15){
		cvx = 0;
		cvy = -hoko;
		x -= 1;
		sidewall = 2;
	    }else if((field.GetFieldHit(w1,w2) & 15) == 15){
		cvx = 0;
		cvy = hoko;
		x += 1;
		sidewall = 3;
	    }else{
		cvx = hoko;
		cvy = 0;
		sidewall = 0;
	    }
	    // The decrement runs before the check, so act[1] goes 3, 2, 1, 0. The first two frames
	    // move straight and the collision routine first runs on the third.
	    act[1] = 3;
	}
	//ぶつかり無し
	vx = 0;
	vy = 0;
	if(die == false){
	    act[1]--;
	    if(act[1] > 0){
		//基本移動
		vx += cvx;
		vy += cvy;
		x += vx;
		y += vy;
	    }else{
		//回転基本移動
		vx += cvx;
		vy += cvy;
		// From act[1] = 0 onward, this branch runs every frame. A turn reported by
		// ret_rotchangeflag resets the count to 12, which gives 11 straight frames (11 down to 1)
		// before the routine runs again.
		SHB.SpHitBG_Shinsharin(num,x,y,vx,vy,cvx,cvy,layer,hoko,sidewall,jump,conv,bghitx,bghity,obhitx,obhity,obhitw,obhith);
		x = SHB.ret_x;
		y = SHB.ret_y;
		vx = SHB.ret_vx;
		vy = SHB.ret_vy;
		cvx = SHB.ret_cvx;
		cvy = SHB.ret_cvy;
		if(SHB.ret_rotchangeflag == true){
		    act[1] = 12;
		}
	    }
	    // antime cycles 0 to 7, so anchr alternates between 0 and 1 every four frames.
	    antime[0] = (antime[0] + 1) % 8;
	    anchr = antime[0] / 4;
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
	athittype = Enum.AttackHits.Guard;
	if(Game_WarpJudge.lap == Enum.Laps.Normal){
	    atpower = 180;
	}else{
	    atpower = 240;
	}
	jumpweight = Enum.EnemyJumpWeights.Light;
	bodycolor = Enum.EnemyBodyColors.Yellow;
	bodycolorcnt = 1;
	bodyblackcnt = 0;
	bodywhitecnt = 2;
	hitbevel = false;
	cliff = Enum.EnemyCliffs.None;
	edge = Enum.EnemyEdges.Screen;
	UpdateHit(-8f,0f,7f,-8f,0f,7f,0f,0f,20,20);
	//自身パラメータ
	x += 0f;
	y += 0f;
	act = new float[10];
	jump = Enum.MyJumps.Stand;
	life = 1;
	// hoko is used directly as cvx or cvy, so its magnitude is the per-frame step and its sign
	// sets the first facing flip.
	hoko = (int)_settei[0];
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
	UpdatePos();
    }
    public override void UHUnique(){
	bghitx[0]++;
	bghitx[1]--;
	bghitx[2]++;
	bghitx[3]--;
	bghity[4]++;
	bghity[5]--;
	bghity[6]++;
	bghity[7]--;
	// The collider takes the object hit box offset and size as they stand after UpdateHit.
	enBC.offset = new Vector2(obhitx,obhity);
	enBC.size = new Vector2(obhitw,obhith);
    }
}
