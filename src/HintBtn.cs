using UnityEngine;

/// <summary>
/// Only StageNo holds data, and every method body is empty.
/// </summary>
public class HintBtn : MonoBehaviour {

	public int StageNo;
	public HintBtn(){
		
	}

	// Use this for initialization
	void Start () {
	
	}

	void HintView(){
		
	}
}
