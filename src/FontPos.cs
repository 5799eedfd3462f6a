using UnityEngine;

/// <summary>
/// An empty component: Start and Update do nothing.
/// </summary>
public class FontPos : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
