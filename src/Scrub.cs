/*
 * Fades a sprite as the player drags across it. OnMouseDown records the start point. Each drag
 * frame over a "Touch" collider measures the offset from that point and lowers the alpha of this
 * sprite and every dummy together. Once alpha drops below 0.2, the manager gets a ScrubAfter
 * message.
 */
using UnityEngine;

public class Scrub : MonoBehaviour
{
	public GameManager manager;
	public SpriteRenderer [] dummys;

    Vector3 start_pos;
	Vector3 direction_pos;

	void OnMouseDown()
	{
		//最初に触れた座標の保存
		start_pos = Input.mousePosition;
	}

	void OnMouseDrag()
	{
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		RaycastHit hit;
		// This uses 3D physics, so the "Touch" target needs a 3D collider.
		if (Physics.Raycast (ray, out hit, Mathf.Infinity)) {

			if(hit.collider.tag == "Touch"){
				//最初に触れた座標と今触れている座標の差を算出
				direction_pos = Input.mousePosition - start_pos;
				ScrubAction ();
				
			}
		}
		

	}

	void ScrubAction(){
		float time = 0;
		time += Time.deltaTime;
		SpriteRenderer spr =  GetComponent<SpriteRenderer> ();
		
		// Directions are checked in the order right, left, up, down, and only an offset beyond 50
		// pixels counts; a diagonal drag fades by its horizontal part once that passes 50.
		// Dragging 200 pixels right gives Lerp(a, 0, 0.1), so alpha loses a tenth of itself on
		// each drag frame: 1.0, then 0.9, then 0.81.
		if (0 < direction_pos.x &&	50 * 1 < direction_pos.x) {
			//右方向にスワイプしたなら
			float a = Mathf.Lerp (spr.color.a, 0, direction_pos.x * 0.0005f);
			spr.SetColor (a);	
			for (int i = 0; i < dummys.Length ; i ++) {
				dummys [i].SetColor (a);
			}
			
		} else if (direction_pos.x < 0 && direction_pos.x < 50 * -1) {
			//左方向にスワイプしたなら
			float a = Mathf.Lerp (spr.color.a, 0, direction_pos.x * -0.0005f);
			spr.SetColor (a);	
			for (int i = 0; i < dummys.Length ; i ++) {
				dummys [i].SetColor (a);
			}
		} else if (0 < direction_pos.y &&	50 * 1 < direction_pos.y) {
			//上方向にスワイプしたなら
			float a = Mathf.Lerp (spr.color.a, 0, direction_pos.y * 0.0005f);
			spr.SetColor (a);	
			for (int i = 0; i < dummys.Length ; i ++) {
				dummys [i].SetColor (a);
			}
		} else if (direction_pos.y < 0 && direction_pos.y < 50 * -1) {
			//下方向にスワイプしたなら
			float a = Mathf.Lerp (spr.color.a, 0, direction_pos.y * -0.0005f);
			spr.SetColor (a);	
			for (int i = 0; i < dummys.Length ; i ++) {
				dummys [i].SetColor (a);
			}
		}

		// This is checked on every call, so once alpha is below 0.2 ScrubAfter is sent again on
		// each drag frame; DontRequireReceiver keeps a missing handler from logging an error.
		if (spr.color.a < 0.2f) {

			manager.SendMessage ("ScrubAfter", SendMessageOptions.DontRequireReceiver);

		}
	}

}
