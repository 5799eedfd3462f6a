/*
 * Runs a room with a four-digit dial lock and a flashback before clearing. The scissors cut the
 * memo into a half memo, and the dial enables the box. Viewing the box's evidence leads to the
 * "evidences" text event, which sets memory_flg. The next back press plays SceneMemory, which sets
 * clear_flg, so the back press after that starts StageClear; chara_hide swaps the woman's tint
 * whenever the text emits that event.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// ステージ別のマネージャですが、
/// 様々な事情により共用とコピペによって実装されてる場合があります。
/// </summary>

public class ManagerSt15 : GameManager {

	public GameObject[] input_sprt;
	private int[] input_num = new int[4];
	private string answer_num = "9070";

	public GameObject st15_box;
	public GameObject st15_input;
	public GameObject st15_memo;
	public GameObject st15_scissors;
	/// <summary>
	/// Set on picking up the scissors; afterwards this stage's clock case shows no text.
	/// </summary>
	bool get_scissors;
	public GameObject st15_open;
	public GameObject st15_open_dummy;
	//演出
	bool memory_flg;
	bool tgl_hide;
	public UI2DSprite _woman;
	public UISprite _woman_face;
	public UI2DSprite _villain;
	public UISprite _villain_face;
	public GameObject st15_memory;
	public GameObject st15_evidence;
	public GameObject st15_evidences;

	protected override IEnumerator Start(){
		yield return StartCoroutine (base.Start());
	}
	
	public override void Gimmic(string Name) {
		ItemManager item = manager.item;
		UpscreenManager upscreen = manager.upscreen;
		base.Gimmic(Name);
		switch(Name){
			
		case "St15_Book" :
			GimmicText("St15_Book",0);
			break;
			
		case "St15_Memo":
			GimmicText("St15_Memo",0);
			item.ItemGet(1,"st15_item_memo",true);
			st15_memo.SetActive (false);
			break;
			
		case "St15_Scissors" :
			GimmicText("St15_Scissors",0);
			item.ItemGet(2,"st15_item_scissors",true);
			st15_scissors.SetActive(false);
			get_scissors = true;
			// Taking the scissors also removes st15_open and its dummy.
			st15_open.SetActive (false);
			st15_open_dummy.SetActive (false);
			break;
			
		case "Com03_Clock" :
			if(!get_scissors){GimmicText("St15_Clock",0);}
			break;
			
		// Checks for the scissors as item 2, then consumes items 1 and 2 and gives the half memo
		// as item 3; without the scissors it shows the line keyed "St12_Handkerchief".
		case "St15_Up_Memo":
			if(item.item_state.Contains("Item2")){
				AudioController.Play("st15_scissoring");
				item.ItemDisable(1);
				item.ItemDisable(2);
				item.ItemGet(3,"st15_item_memo_harf",true);
				GimmicText("St15_Memo",2);
			}else{
				GimmicText("St12_Handkerchief",0);
			}
			break;
			
		// This case leaves clear_flg unset; it is set only at the end of SceneMemory, after the
		// flashback.
		case "St15_Up_Box":
			GameManager.manager.upscreen.Close();
			GameManager.manager.upscreen.Show("St15_Evidence","Upscreen");
			GimmicText("St15_Clear",0);
			break;
			
		case "St15_Box" :
			GimmicText("St15_Box",0);
			break;
			
		case "St15_Input" :
			GimmicText("St15_Input",0);
			break;
			
		default:
			break;
		}
		
		// Names count from 1, so "Input_Btn_04" turns dial index 3.
		if(Name.Contains("Input_Btn_0")){
			int num;
			int.TryParse(Name.Replace("Input_Btn_0",string.Empty),out num);
			InputChange(num-1);
		}
	}
	
	public override void TextActction( string eve){
		base.TextActction(eve);
		if(eve == "evidences"){	
			st15_evidence.SetActive(false);
			st15_evidences.SetActive(true);
			memory_flg = true;
		}
		//演出
		if(eve == "chara_hide"){
			chara_hide ();
		}
	}
	
	public override void BackBtnAction(){
		base.BackBtnAction();
		if (clear_flg){StartCoroutine (StageClear());}
		else if(memory_flg){
			Screen_Lock2(true);
			manager.ui.tool.top.SetActive(false);
			StartCoroutine(SceneMemory());
			memory_flg = false;
		}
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
	/// Dials {9,0,7,0} join to "9070" and match, after which every dial is disabled.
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
		GimmicText("St15_Input",4);
		st15_box.GetComponent<Collider>().enabled = true;
		st15_input.GetComponent<Collider>().enabled = false;
		}
	
	/// <summary>
	/// Both characters are tinted while the UI is faded out, so the change is not seen;
	/// Screen_Lock2 stays on until after the fade in.
	/// </summary>
	IEnumerator SceneMemory(){
		yield return StartCoroutine(manager.effects.UIFadeOut(1));
		_villain.color = new Color(150/255f,120/255f,85/255f);
		_villain_face.color = new Color(150/255f,120/255f,85/255f);
		_woman.color = new Color(150/255f,120/255f,85/255f);
		_woman_face.color = new Color(150/255f,120/255f,85/255f);
		st15_memory.SetActive (true);
		yield return new WaitForSeconds(1);
		yield return StartCoroutine(manager.effects.UIFadeIn(1));
		Screen_Lock2(false);
		manager.upscreen.Show("Text_Up","Upscreen");
		GimmicText("St15_Memory",0);
		clear_flg = true;
	}
	
	/// <summary>
	/// Only the woman is toggled here; tgl_hide records which tint is showing.
	/// </summary>
	void chara_hide(){
		if (tgl_hide == false){		
			_woman.color = new Color(100/255f,80/255f,55/255f);
			_woman_face.color = new Color(100/255f,80/255f,55/255f);
			tgl_hide = true;
		}else{
			_woman.color = new Color(150/255f,120/255f,85/255f);
			_woman_face.color = new Color(150/255f,120/255f,85/255f);
			tgl_hide = false;
		}
	}
}
