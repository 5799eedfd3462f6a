/*
 * Runs a room with several text-only hotspots and a four-digit dial. Each turn steps a digit, and
 * InputCheck compares the joined digits with the answer, then enables the box collider and
 * disables the dial's own collider. Opening the box sets clear_flg, so the next back press starts
 * StageClear.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// ステージ別のマネージャですが、
/// 様々な事情により共用とコピペによって実装されてる場合があります。
/// </summary>

public class ManagerSt14 : GameManager {

	public GameObject[] input_sprt;
	private int[] input_num = new int[4];
	private string answer_num = "1849";

	public GameObject st14_box;
	public GameObject st14_input;

	protected override IEnumerator Start(){
		yield return StartCoroutine (base.Start());
	}
	
	public override void Gimmic(string Name) {
		ItemManager item = manager.item;
		UpscreenManager upscreen = manager.upscreen;
		base.Gimmic(Name);
		switch(Name){
			
		case "St14_Bench":
			GimmicText("St14_Bench",0);
			break;

		case "St14_Hint":
			GimmicText("St14_Hint",0);
			break;
			
		case "St14_Calendar":
			GimmicText("St14_Calendar",0);
			break;
			
		case"St14_Box" :
			GimmicText("St14_Box",0);
			break;
			
		case"St14_Lock" :
			GimmicText("St14_Input",0);
			break;
			
		case "St14_Up_Box":
			GameManager.manager.upscreen.Close();
			GameManager.manager.upscreen.Show("St14_Evidence","Upscreen");
			GimmicText("St14_Clear",0);
			clear_flg = true;
			break;
			
		default:
			break;
		}
		
		// Names count from 1, so "Input_Btn_01" turns dial index 0.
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
	/// Dials {1,8,4,9} join to "1849" and match, after which every dial is disabled.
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
		GimmicText("St14_Input",4);
		st14_box.GetComponent<Collider>().enabled = true;
		st14_input.GetComponent<Collider>().enabled = false;
		}
}
