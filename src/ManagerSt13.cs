/*
 * Runs a room whose five-digit dial is the only lock. Each turn steps a digit, and InputCheck
 * compares the joined digits with the answer, then enables the close collider and removes the
 * lock. The evidence case sets clear_flg, so the next back press starts StageClear.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// ステージ別のマネージャですが、
/// 様々な事情により共用とコピペによって実装されてる場合があります。
/// </summary>

public class ManagerSt13 : GameManager {

	public GameObject[] input_sprt;
	private int[] input_num = new int[5];
	private string answer_num = "35228";

	public GameObject st13_close;
	public GameObject st13_lock;

	protected override IEnumerator Start(){
		yield return StartCoroutine (base.Start());
	}
	
	public override void Gimmic(string Name) {
		ItemManager item = manager.item;
		UpscreenManager upscreen = manager.upscreen;
		base.Gimmic(Name);
		switch(Name){
			
		case"Com02_Shelf":
			GimmicText("St13_Book",0);
			break;
			
		case"St13_Input" :
			GimmicText("St13_Input",0);
			break;
			
		case "St13_Evidence":
			GameManager.manager.upscreen.Close();
			GameManager.manager.upscreen.Show("St13_Evidence","Upscreen");
			GimmicText("St13_Clear",0);
			clear_flg = true;
			break;
			
		default:
			break;
		}
		
		// Names count from 1, so "Input_Btn_05" turns dial index 4.
		if(Name.Contains("Input_Btn_0")){
			int num;
			int.TryParse(Name.Replace("Input_Btn_0",string.Empty),out num);
			InputChange(num-1);
		}
	}
	
	public override void TextActction( string eve){
		base.TextActction(eve);
	}
	
	public override void BackBtnAction(){
		base.BackBtnAction();
		if (clear_flg){StartCoroutine (StageClear());}
	}
	
	public override void BgAction(int num) {
		base.BgAction(num);
	}
	
	/// <summary>
	/// Plays a key sound, steps the dial up and wraps 9 to 0.
	/// </summary>
	void InputChange(int num){
		AudioController.Play("st00_tenkey");
		if(input_num[num] == 9){
			input_num[num] = 0;
		}else{
			input_num[num] += 1;
		}
		input_sprt[num].GetComponent<SpriteManager>().Change_Num(input_num[num]);
		InputCheck ();
	}
	
	/// <summary>
	/// Dials {3,5,2,2,8} join to "35228" and match, after which every dial is disabled.
	/// </summary>
	void InputCheck(){
		string input_last_answer = string.Empty;
		for(int i= 0;i < input_num.Length;i++){
			input_last_answer += input_num[i];
		}
		if(input_last_answer == answer_num){
		for(int j= 0;j < input_sprt.Length;j++){
				input_sprt[j].GetComponent<Collider>().enabled = false;
			}
			InputAfter();
		}
	}
	
	void InputAfter(){
		AudioController.Play("st00_open");
		GimmicText("St13_Input",4);
		st13_close.GetComponent<Collider>().enabled = true;
		st13_lock.SetActive(false);
		}	
}
