/*
 * Scrolls this renderer's texture vertically as the player drags. The new offset is the offset at
 * press time plus 0.0007 per pixel dragged downward, wrapped into the range 0 to 1. Dragging 100
 * pixels down from offset 0.95 gives 1.02, which wraps to 0.02.
 */
using UnityEngine;
 
public class SpriteDrug : MonoBehaviour {
 
	private Vector3 screenPoint;
	private Vector3 offset;
 
 	Vector3 startPoint;
	Vector2 startOffset;

	private void OnMouseDown()
	{
		//ドラッグ開始位置の保存
		startPoint = new Vector3(Input.mousePosition.x,Input.mousePosition.y, screenPoint.z);
		startOffset = GetComponent<Renderer> ().sharedMaterial.GetTextureOffset ("_MainTex");
		Debug.Log (startOffset);
	}


	void OnMouseDrag()
	{
		Vector3 dragPoint = new Vector3(Input.mousePosition.x,Input.mousePosition.y, screenPoint.z);
		float ypos = Mathf.Repeat(startOffset.y + (startPoint.y - dragPoint.y) * 0.0007f, 1);
		Vector2 offsetA = new Vector2(0,ypos);
		// sharedMaterial changes the material asset itself, so every renderer using it scrolls
		// together.
		GetComponent<Renderer>().sharedMaterial.SetTextureOffset("_MainTex", offsetA);
	}
}
