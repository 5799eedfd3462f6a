/*
 * Runs a room whose lock takes a sequence of four button presses rather than dial positions. Each
 * press appends its number to input_num, and on the fourth press InputCheck either opens the lock
 * or resets the entry after a one-second error display. Ironing the handkerchief swaps it for a
 * second version, and the evidence case sets clear_flg so the next back press starts StageClear.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// ステージ別のマネージャですが、
/// 様々な事情により共用とコピペによって実装されてる場合があります。
/// </summary>

public class ManagerSt12 : GameManager {

	public GameObject[] input_sprt;
	public GameObject input_action;
	/// <summary>
	/// Starts null; concatenating onto null behaves as onto an empty string, so a first press of
	/// button 2 gives "2".
	/// </summary>
	string input_num;
	int input_cnt;
	private string answer_num = "2341";

	public GameObject st12_box;
	public GameObject st12_input;

	public GameObject st12_Iron;
	public GameObject st12_handkerchief_a;
	public GameObject st12_handkerchief_b;
	public SpriteManager st12_handkerchief_dummy;

	protected override IEnumerator Start(){
		yield return StartCoroutine (base.Start());
	}
	
	public override void Gimmic(string Name) {
		ItemManager item = manager.item;
		UpscreenManager upscreen = manager.upscreen;
		base.Gimmic(Name);
		switch(Name){
			
		case"St12_Iron" :
			GimmicText("St12_Iron",0);
			item.ItemGet(1,"st12_item_iron",true);
			st12_Iron.SetActive(false);
			break;
			
		case "St12_Handkerchief_A":
			if(item.item_state.Contains("Item1")){
				item.ItemDisable(1);
				GimmicText("St12_Handkerchief",2);
				st12_handkerchief_dummy.Change_Num(1);
				st12_handkerchief_a.SetActive(false);
				st12_handkerchief_b.SetActive(true);
			}else{
				GimmicText("St12_Handkerchief",0);
			}
			break;
			
		case "St12_Handkerchief_B":
			GimmicText("St12_Handkerchief_B",0);
			break;
			
		case"St12_Picture":
			GimmicText("St12_Picture",0);
			break;
			
		case"St12_Evidence":
			GameManager.manager.upscreen.Close();
			GameManager.manager.upscreen.Show("St12_Evidence","Upscreen");
			GimmicText("St12_Clear",0);
			clear_flg = true;
			break;
			
		default:
			break;
		}
		
		if(Name.Contains("Input_Btn_0")){
			int num;
			int.TryParse(Name.Replace("Input_Btn_0",string.Empty),out num);
			// The button number is used as is, not minus 1, because it is appended as a digit
			// rather than used as an index.
			StartCoroutine (InputChange(num));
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
	
	IEnumerator InputChange(int num){
		AudioController.Play("st00_tenkey");
		input_cnt ++;
		input_num = input_num + num;
		// Every button is disabled for 0.1 s while the press animation plays, so presses cannot
		// overlap.
		input_action.GetComponent<TweenRotation>().PlayForward();
		for(int i= 0;i < input_sprt.Length;i++){
			input_sprt[i].GetComponent<Collider>().enabled = false;
		}
		yield return new WaitForSeconds(0.1f);
		input_action.GetComponent<TweenRotation>().ResetToBeginning();
		for(int i= 0;i < input_sprt.Length;i++){
			input_sprt[i].GetComponent<Collider>().enabled = true;
		}
		// Presses 2, 3, 4, 1 build "2341", which matches.
		if(input_cnt == 4){
			StartCoroutine(InputCheck());
		}
	}
	
	IEnumerator InputCheck(){
		
		if(input_num == answer_num){
			for(int i= 0;i < input_sprt.Length;i++){
				input_sprt[i].GetComponent<Collider>().enabled = false;
			}
			InputAfter();
			
		}else{
			AudioController.Play("st00_ng");
			input_cnt = 0;
			input_num = string.Empty;
			Screen_Lock(true);
			GimmicText("St12_Input",2);
			yield return new WaitForSeconds(1);
			Screen_Lock(false);
			GimmicText("St12_Picture",0);		
		}
	}
	
	void InputAfter(){
		AudioController.Play("st00_open");
		GimmicText("St12_Input",4);
		// Moves the press target to a fixed local position once the lock is solved.
		input_action.transform.localPosition = new Vector3(0,0.65f,-0.02f);
	}
}
