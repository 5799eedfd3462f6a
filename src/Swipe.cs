/*
 * Logs the direction of a one-finger flick that starts on a "Touch" collider, reading the touch
 * every frame from Update.
 */
using UnityEngine;

public class Swipe : MonoBehaviour
{
	public Vector2 start_pos;
	public Vector2 direction_pos;
	public Vector2 end_pos;

	public bool cont_flg{ get; set; }

	void Update ()
	{
		Processing ();
	}

	void Processing ()
	{
		if (Input.touchCount == 1) {
			Touch touch = Input.GetTouch (0);
			Ray ray = Camera.main.ScreenPointToRay (touch.position);
			RaycastHit hit;
			if (Physics.Raycast (ray, out hit, Mathf.Infinity)) {

				// While the finger is over the target, Began resets the offset, Moved tracks it
				// and Ended evaluates it. If the ray hits some other collider mid-gesture,
				// cont_flg makes Check run once. A ray that hits nothing does nothing.
				if (hit.collider.tag == "Touch") {
					switch (touch.phase) {
					case TouchPhase.Began:
						//触れ始めの座標を保存
						cont_flg = true;
						start_pos = touch.position;
						direction_pos = new Vector2 (0, 0);
						break;
					case TouchPhase.Moved:
						direction_pos = touch.position - start_pos;
						break;
					case TouchPhase.Ended:
						end_pos = touch.position;
						Check ();
						break;
					}
				} else if (cont_flg) {
					cont_flg = false;
					Check ();
				}
			}
		}
	}

	void Check ()
	{
		// The larger axis wins, so an offset of (120, -40) logs Right. Equal magnitudes, including
		// no movement at all, log nothing.
		if (Mathf.Abs (direction_pos.y) < Mathf.Abs (direction_pos.x)) {
			if (0 < direction_pos.x) {
				Debug.Log ("Flick : Right");
			} else {
				Debug.Log ("Flick : Left");
			}
		} else if (Mathf.Abs (direction_pos.x) < Mathf.Abs (direction_pos.y)) {
			if (0 < direction_pos.y) {
				Debug.Log ("Flick : Up");
			} else {
				Debug.Log ("Flick : Down");
			}
		}
	}
}
