/*
 * Runs a room where the record player is assembled in a fixed chain. The handle, record and needle
 * are picked up as items 1 to 3, and each one placed on the player shows its sprite and enables
 * the collider for the next spot. A three-digit dial, checked after each turn, enables the box
 * collider. Opening the box sets clear_flg, so the next back press starts StageClear, and the
 * stage opens with an intro text once the base Start finishes.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// ステージ別のマネージャですが、
/// 様々な事情により共用とコピペによって実装されてる場合があります。
/// </summary>

public class ManagerSt11 : GameManager {

	public GameObject[] input_sprt;
	private int[] input_num = new int[3];
	private string answer_num = "432";
	
	public GameObject st11_box;
	public GameObject st11_input;
	
	public GameObject st11_handle;
	public GameObject st11_record;
	public GameObject st11_needle;
	
	public GameObject st11_handle_dummy;
	public GameObject st11_up_recorder;
	
	public GameObject st11_record_01;
	public GameObject st11_record_02;
	
	public GameObject st11_needle_dummy;
	
	protected override IEnumerator Start(){
		yield return StartCoroutine (base.Start());
		manager.upscreen.Show("Text_Up","Upscreen");
		GimmicText("St11_Intro",0);
	}
	
	public override void Gimmic(string Name) {
		ItemManager item = manager.item;
		UpscreenManager upscreen = manager.upscreen;
		base.Gimmic(Name);
		switch(Name){
			
			
		case "St11_Input" :
			GimmicText("St11_Input",0);
			break;
			
		case "St11_Box" :
			GimmicText("St11_Box",0);
			break;
			
		case "St11_Handle":
			GimmicText("St11_Handle",0);
			item.ItemGet(1,"st11_item_handle",true);
			st11_handle.SetActive(false);
			break;
			
		case "St11_Record":
			GimmicText("St11_Record",0);
			item.ItemGet(2,"st11_item_record",true);
			st11_record.SetActive(false);
			break;
			
		case "St11_Niddle":
			GimmicText("St11_Niddle",0);
			item.ItemGet(3,"st11_item_needle",true);
			st11_needle.SetActive(false);
			break;

		case"St11_Recorder" :
			GimmicText("St11_Recorder",0);
			break;
			
		// Fitting the handle disables this spot's collider, shows the handle sprite and enables
		// st11_up_recorder's collider; without the handle a different line of text is shown.
		case "St11_Handle_Dummy":
			if(item.item_state.Contains("Item1")){
				GimmicText("St11_Handle_Dummy",0);
				item.ItemDisable(1);
				st11_handle_dummy.GetComponent<Collider>().enabled = false;
				st11_handle_dummy.GetComponent<SpriteRenderer>().enabled = true;
				st11_up_recorder.GetComponent<Collider>().enabled = true;
			}else{
				GimmicText("St11_Handle_Dummy",2);
			}
			break;

		// Unlike the handle and needle spots, this one shows no text when the record is not held.
		case "St11_Up_Record_01":
			if(item.item_state.Contains("Item2")){
				GimmicText("St11_Up_Record_01",0);
				item.ItemDisable(2);
				st11_record_01.GetComponent<Collider>().enabled = false;
				st11_record_01.GetComponent<SpriteRenderer>().enabled = true;
				st11_needle_dummy.GetComponent<Collider>().enabled = true;
			}
			break;
			
		case "St11_Niddle_Dummy":
			if(item.item_state.Contains("Item3")){
				GimmicText("St11_Niddle_Dummy",0);
				item.ItemDisable(3);
				st11_needle_dummy.GetComponent<Collider>().enabled = false;
				st11_needle_dummy.GetComponent<SpriteRenderer>().enabled = true;
				// Placing the needle swaps the first record object for the second.
				st11_record_01.SetActive(false);
				st11_record_02.SetActive(true);
			}else{
				GimmicText("St11_Niddle_Dummy",2);
			}
			break;
			
		case"St11_Up_Box":
			GameManager.manager.upscreen.Close();
			GameManager.manager.upscreen.Show("St11_Evidence","Upscreen");
			GimmicText("St11_Clear",0);
			clear_flg = true;
			break;
			
		default:
			break;
		}
		
		// Names count from 1, so "Input_Btn_02" turns dial index 1; TryParse leaves num at 0 on a
		// non-numeric suffix.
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
	/// Each press plays a key sound, steps the dial up and wraps 9 to 0.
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
	/// Digits are joined in order, so dials {4,3,2} give "432" and match; all dials are then
	/// disabled before InputAfter runs.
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
		GimmicText("St11_Input",4);
		st11_box.GetComponent<Collider>().enabled = true;
		st11_input.GetComponent<Collider>().enabled = false;
		}
	
}
