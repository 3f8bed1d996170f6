/*
 * Opens a fixed web page when a left click's world position overlaps this object's own 2D
 * collider.
 */
using UnityEngine;

public class Title_PrivacyLink : MonoBehaviour {
	Vector2 tp;

	Collider2D col;

	void Update (){
		if(Input.GetMouseButtonDown(0)){
			tp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			col = Physics2D.OverlapPoint(tp);

			if(col != null && col.gameObject == gameObject){
				Application.OpenURL("https://privacy.example/unity/privacy");
			}
		}
	}
}
