/*
 * Spawns green touch-effect particles under ParticleCamera while a finger is down and moving, and
 * paces them with a counter.
 */
using UnityEngine;

public class ParticleManager : MonoBehaviour {

	private int ParticleCnt;
	private int ParticleOnCnt;
	private GameObject[] ParticleObj = new GameObject[10];
	GameObject ParticleCamera;
	public bool ParticleFlg ;
	// Use this for initialization
	void Start () {		
		ParticleFlg = true;
		ParticleCamera = GameObject.Find ("ParticleCamera");
	}
	
	// Update is called once per frame
	void Update () {
		if(ParticleFlg && Input.touchCount != 0){
			if(Input.GetTouch(0).phase == TouchPhase.Began){
				// A new touch restarts the counter at 2, so the increment in PartycleStart reaches
				// 3 and the first effect appears at once.
				ParticleCnt = 2;
				PartycleStart();
			}
			if(Input.GetTouch(0).phase == TouchPhase.Moved){
				PartycleStart();
			}
			if(Input.GetTouch(0).phase == TouchPhase.Ended){
				ParticleCnt = 0;
			}
		}
	}

	/// <summary>
	/// Counts up and wraps 20 to 1. An effect spawns at each multiple of 3: 3, 6 … 18, then 3 again
	/// after 19, 1, 2.
	/// </summary>
	void PartycleStart(){
		if(ParticleCnt < 20){
			ParticleCnt++;
					
			if(ParticleCnt==20){
				ParticleCnt = 1;
			}
			
			if(ParticleCnt%3 == 0){
				ParticleOnCnt++;
				ParticleObj[ParticleOnCnt-1] = (GameObject)Resources.Load("TouchEffect");
				ParticleObj[ParticleOnCnt-1].GetComponent<Renderer>().sortingOrder = 1;
				// The first touch's screen position is converted to world space at z -50, and the
				// effect is placed at that x and y.
				Vector3 mouse = Camera.main.ScreenToWorldPoint (new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, -50));			
				Vector3 pos = Camera.main.WorldToScreenPoint (new Vector3(mouse.x, mouse.y, -50));

				ParticleObj[ParticleOnCnt-1].transform.position = new Vector3(mouse.x, mouse.y, -50);

				ParticleObj[ParticleOnCnt-1] = (GameObject)Instantiate(ParticleObj[ParticleOnCnt-1]);
				ParticleObj[ParticleOnCnt-1].GetComponent<ParticleSystem>().startColor = new Color(0.1f,0.5f,0.1f);

				ParticleObj[ParticleOnCnt-1].transform.parent = ParticleCamera.transform;				
				ParticleObj[ParticleOnCnt-1].name = "TouchEffect"+ParticleOnCnt;
				

				ParticleObj[ParticleOnCnt-1].GetComponent<ParticleSystem>().Play();
				// Each effect gets a name from TouchEffect1 to TouchEffect10 and is destroyed once its
				// particle lifetime ends.
				Destroy(ParticleObj[ParticleOnCnt-1], ParticleObj[ParticleOnCnt-1].GetComponent<ParticleSystem>().startLifetime);
				
				// ParticleOnCnt cycles from 1 to 10, reusing the ten array slots.
				if(ParticleOnCnt == 10){
					ParticleOnCnt = 0;
				}
			}
		}
	}
}
