/*
 * Drives a rolling sphere whose speed, starting vertical push, gravity, size and edge mode come
 * from the spawn settings. EBUnique converts those settings, picks a Medium or Large hitbox and a
 * four-sprite set, and settles the spawn. Unique applies gravity, conveyor and lift each frame,
 * runs SHB.SpHitBG and animates the roll. With edge mode None, it also switches jump weight by
 * position relative to the scroll.
 */
using UnityEngine;
using System;

public class Game_EnemyCtrl_SphereRoll : Game_EnemyCtrl{
    protected override void Unique(){
	if(time == 0){
	    // act[1] is the horizontal speed, and act[2] scales pffd into a starting vertical speed.
	    cvx = hoko * act[1];
	    cvy = act[2] * pffd;
	}
	//ぶつかり無し
	vx = 0;
	vy = 0;
	if(die == false){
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
	    // obhitw / 14 is 1 for widths 14 to 27. The Medium case passes 14 and Large passes 28, so
	    // Medium steps the animation twice as fast.
	    if((int)obhitw / 14 == 1){
		antime[0] = (antime[0] + 2) % 48;
	    }else{
		antime[0] = (antime[0] + 1) % 48;
	    }
	    anchr = antime[0] / 6 % 4;
	    // In the second half of the 48-step cycle, adding 300 makes both anchr/100 and anchr/200
	    // odd. The same four sprites are then drawn flipped on both axes, giving eight roll poses
	    // from four images.
	    if(antime[0] >= 24){
		anchr += 300;
	    }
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
	if(edge == Enum.EnemyEdges.None){
	    // The box, offset by the scroll, is tested against -144..544 in x and -144..384 in y.
	    // Outside that window the jump weight is VLight.
	    if(x + obhitx - obhitw / 2 - Game_FieldScrl.scrollx < -4.5f * 32 ||
	       17f * 32 < x + obhitx + obhitw / 2 - Game_FieldScrl.scrollx ||
	       y + obhity - obhith / 2 - Game_FieldScrl.scrolly < -4.5f * 32 ||
	       12f * 32 < y + obhity + obhith / 2 - Game_FieldScrl.scrolly){
		jumpweight = Enum.EnemyJumpWeights.VLight;
	    }else{
		jumpweight = Enum.EnemyJumpWeights.Light;
	    }
	}
    }
    protected override void EBUnique(ref int _id,ref Game_FieldCtrl _eb_field,ref int _eb_id,ref Enum.EnemyNums _num,ref GameObject _layer,ref float _x,ref float _y,ref GameObject[] _parent,ref float[] _settei,ref bool _havekey,ref Sprite[] _Chr){
	//変動パラメータ
	if(_settei[0] == 0){
	    _settei[0] = (int)Mathf.Sign(myMC[target].GetPosX() - x);
	    _settei[1] = _settei[1] / 10000.0f;
	    _settei[3] = _settei[3] / 10000.0f;
	}
	pffl = 20f;
	pffd = _settei[3];
	pfsh = new float[]{36f,
			   54f};
	//変動パラメータ
	enhittype = Enum.EnemyHits.Enemy;
	athittype = Enum.AttackHits.Guard;
	atpower = 180;
	jumpweight = Enum.EnemyJumpWeights.Light;
	bodycolor = Enum.EnemyBodyColors.Black;
	bodycolorcnt = (int)_settei[4] * 3 + 2;
	bodyblackcnt = 0;
	bodywhitecnt = 0;
	hitbevel = true;
	cliff = Enum.EnemyCliffs.None;
	edge = (Enum.EnemyEdges)_settei[5];
	switch((Enum.EnemySphereRollSizes)_settei[4]){
	case Enum.EnemySphereRollSizes.Medium:
	    UpdateHit(-8f,0f,7f,-8f,0f,7f,0f,0f,14,14);
	    x += 0f;
	    y += 0f;
	    break;
	case Enum.EnemySphereRollSizes.Large:
	    UpdateHit(-16f,0f,15f,-16f,0f,15f,0f,0f,28,28);
	    x += 0f;
	    y += 8f;
	    break;
	}
	//自身パラメータ
	act = new float[]{0,
			  _settei[1],
			  _settei[2],
			  _settei[5],
			  0,0,0,0,0,0};
	jump = Enum.MyJumps.Stand;
	life = 1;
	hoko = (int)_settei[0];
	sidewall = 0;
	//表示パラメータ
	Chr = new Sprite[4];
	for(int i = 0;i < 4;i++){
	    // Each size owns four consecutive sprites starting at index _settei[4] * 4.
	    Chr[i] = _Chr[(int)_settei[4] * 4 + i];
	}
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
