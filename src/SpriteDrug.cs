using UnityEngine;
 
public class SpriteDrug : MonoBehaviour {
 
	private Vector3 screenPoint;
	private Vector3 offset;
 
 	Vector3 test;
	Vector2 test2;

	private void OnMouseDown()
	{
		//ドラッグ開始位置の保存
		test = new Vector3(Input.mousePosition.x,Input.mousePosition.y, screenPoint.z);
		// The offset at press time is kept so the drag scrolls relative to it.
		test2 = GetComponent<Renderer> ().sharedMaterial.GetTextureOffset ("_MainTex");
		Debug.Log (test2);
	}


	void OnMouseDrag()
	{
		Vector3 test3 = new Vector3(Input.mousePosition.x,Input.mousePosition.y, screenPoint.z);
		// Dragging down 100 px adds 0.07 to the offset; Repeat wraps it into [0, 1).
		// sharedMaterial changes every object using this material.
		float ypos = Mathf.Repeat(test2.y + (test.y - test3.y) * 0.0007f, 1);
		Vector2 offsetA = new Vector2(0,ypos);
		GetComponent<Renderer>().sharedMaterial.SetTextureOffset("_MainTex", offsetA);
	}
}
