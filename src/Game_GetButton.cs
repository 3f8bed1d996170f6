/*
 * Gathers eight inputs for each of two players every frame, from touch points on mobile or from
 * set keys, axes and pad buttons elsewhere. It publishes them in the static btn array as held,
 * just-pressed and just-released flags. Per player, the order is up, down, left, right, then four
 * buttons; btn[p,0,j] is held, btn[p,1,j] the press edge and btn[p,2,j] the release edge.
 */
using UnityEngine;

public class Game_GetButton : MonoBehaviour {
	bool[, ] itsbtnf = new bool[2, 8];
	public static bool[, , ] btn = new bool[2, 3, 8];

	/// <summary>
	/// Last frame's raw state, compared with itsbtnf to find press and release edges.
	/// </summary>
	bool[, ] itsbtno = new bool[2, 8];
	bool itsf;
	int itc;
	float itx, ity;

	//ボタンの順番、0が1Pボタン、1が2Pボタン、の触れてるか判定用
	public LayerMask[] ckLM;
	Vector2 tp;
	Collider2D col;

	//起動時に一回呼ばれるメソッドです。
	void Start() {
		//スマフォ用フラグ
		itsf = (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer);
	}
	//毎フレーム呼ばれるメソッドです。
	void Update() {
		//スマホタッチ
		if(itsf) {
			//itsbtnfを全部falseにする
			for(int i = 0; i < 2; i++) {
				for(int j = 0; j < 8; j++) {
					itsbtnf[i, j] = false;
				}
			}
			//ボタン
			itc = Input.touchCount;
			// Flags were cleared above and are then set by any touch, so one finger on a region
			// holds it. Only player 0 slots are set, each from ckLM[j] for button j, so ckLM needs
			// eight layer masks.
			for(int i = 0; i < itc; i++) {
				itx = Input.touches[i].position.x;
				ity = Input.touches[i].position.y;

				//screenToWorldPointで、ウィンドウ基準のをワールド基準の座標に変換して、col.OverlapPointでTapMarkの触れてるボタンを調べる
				tp = Camera.main.ScreenToWorldPoint(new Vector3(itx, ity, 0f));
				//Control1P上
				col = Physics2D.OverlapPoint(tp, ckLM[0]);
				if(col != null) {
					itsbtnf[0, 0] = true;
				}
				//Control1P下
				col = Physics2D.OverlapPoint(tp, ckLM[1]);
				if(col != null) {
					itsbtnf[0, 1] = true;
				}
				//Control1P左
				col = Physics2D.OverlapPoint(tp, ckLM[2]);
				if(col != null) {
					itsbtnf[0, 2] = true;
				}
				//Control1P右
				col = Physics2D.OverlapPoint(tp, ckLM[3]);
				if(col != null) {
					itsbtnf[0, 3] = true;
				}
				//Control1Pボタン1
				col = Physics2D.OverlapPoint(tp, ckLM[4]);
				if(col != null) {
					itsbtnf[0, 4] = true;
				}
				//Control1Pボタン2
				col = Physics2D.OverlapPoint(tp, ckLM[5]);
				if(col != null) {
					itsbtnf[0, 5] = true;
				}
				//Control1Pボタン3
				col = Physics2D.OverlapPoint(tp, ckLM[6]);
				if(col != null) {
					itsbtnf[0, 6] = true;
				}
				//Control1Pボタン4
				col = Physics2D.OverlapPoint(tp, ckLM[7]);
				if(col != null) {
					itsbtnf[0, 7] = true;
				}
			}
		}
		//パソコン
		else {
			for(int i = 0; i < 2; i++) {
				//コンフィグの設定値からキーボードとコントローラーの情報を取って
				itsbtnf[i, 0] = Input.GetKey(Title_ButtonCtrl.keyconf[i, 0]) || Input.GetAxisRaw("Y_" + (((int)Title_ButtonCtrl.padconf[i, 0] - 350) / 20 + 1).ToString() + "P") > 0;
				itsbtnf[i, 1] = Input.GetKey(Title_ButtonCtrl.keyconf[i, 1]) || Input.GetAxisRaw("Y_" + (((int)Title_ButtonCtrl.padconf[i, 0] - 350) / 20 + 1).ToString() + "P") < 0;
				itsbtnf[i, 2] = Input.GetKey(Title_ButtonCtrl.keyconf[i, 2]) || Input.GetAxisRaw("X_" + (((int)Title_ButtonCtrl.padconf[i, 0] - 350) / 20 + 1).ToString() + "P") < 0;
				itsbtnf[i, 3] = Input.GetKey(Title_ButtonCtrl.keyconf[i, 3]) || Input.GetAxisRaw("X_" + (((int)Title_ButtonCtrl.padconf[i, 0] - 350) / 20 + 1).ToString() + "P") > 0;
				for(int j = 0; j < 4; j++) {
					// Buttons 4..7 accept keyconf[i,4..7] or the pad entries padconf[i,0..3].
					itsbtnf[i, j + 4] = Input.GetKey(Title_ButtonCtrl.keyconf[i, j + 4]) || Input.GetKey(Title_ButtonCtrl.padconf[i, j]);
				}
			}
		}
		//入力から押下中・押した瞬間・離した瞬間のフラグを作る
		for(int i = 0; i < 2; i++) {
			for(int j = 0; j < 8; j++) {
				// A press held over frames 1 and 2 gives pressed true only on frame 1; on the
				// first frame up, released is true once and then false.
				if(itsbtnf[i, j]) {
					btn[i, 0, j] = true;
					btn[i, 1, j] = !itsbtno[i, j];
					btn[i, 2, j] = false;
					itsbtno[i, j] = true;
				}
				else {
					btn[i, 0, j] = false;
					btn[i, 1, j] = false;
					btn[i, 2, j] = itsbtno[i, j];
					itsbtno[i, j] = false;
				}
			}
		}
	}
}
