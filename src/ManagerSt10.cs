/*
 * Runs a room whose lock is a grid of toggle switches. InputChange flips one switch, and
 * InputCheck compares the lit positions with a fixed pattern, then enables st10_close's collider
 * and hides the panel. Viewing the evidence and then the "evidences" text event sets memory_flg.
 * The next back press plays the SceneMemory flashback, which sets clear_flg, so the back press
 * after it starts StageClear.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// ステージ別のマネージャですが、
/// 様々な事情により共用とコピペによって実装されてる場合があります。
/// </summary>

public class ManagerSt10 : GameManager {

	public GameObject st10_close;
	public GameObject st10_input;
	public GameObject[] st10_switch;
	/// <summary>
	/// Sized for 16 switches; st10_switch must not hold more, since InputCheck indexes this array
	/// up to that array's length.
	/// </summary>
	private bool[] st10_switch_tgl = new bool[16];
	private string st10_switch_answer;

	public GameObject st10_memo;
	public GameObject com02_shelf;
	//演出
	bool memory_flg;
	bool tgl_hide;
	public UI2DSprite _woman;
	public UISprite _woman_face;
	public GameObject st10_memory;
	public GameObject st10_evidence;
	public GameObject st10_evidences;

	protected override IEnumerator Start(){
		yield return StartCoroutine (base.Start());
	}
	
	public override void Gimmic(string Name) {
		ItemManager item = manager.item;
		UpscreenManager upscreen = manager.upscreen;
		base.Gimmic(Name);

		switch(Name){
			
		case"St10_Board" :
			GimmicText("St10_Board",0);
			break;
			
		case"St10_Input" :
			GimmicText("St10_Input",0);
			break;

		case "St10_Memo" :
			GimmicText("St10_Memo",0);
			item.ItemGet(1,"st10_item_memo",true);
			com02_shelf.SetActive(false);
			st10_memo.SetActive(false);
			break;

		case "St10_Shelf":
			GimmicText("St10_Shelf",0);
			break;
			
		case"St10_Evidence":
			GameManager.manager.upscreen.Close();
			GameManager.manager.upscreen.Show("St10_Evidence","Upscreen");
			GimmicText("St10_Clear",0);
			break;
			
		default:
			break;
		}
		
		// Button names count from 1, so "Input_Btn_12" toggles index 11.
		if(Name.Contains("Input_Btn_")){
			int num;
			int.TryParse(Name.Replace("Input_Btn_",string.Empty),out num);
			InputChange(num-1);
		}
	}

	public override void TextActction( string eve){
		base.TextActction(eve);
		if(eve == "evidences"){	
			st10_evidence.SetActive(false);
			st10_evidences.SetActive(true);
			GimmicText("St10_Clear",2);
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
	/// An off switch shows frame 0 and turns on; an on switch shows frame 1 and turns off.
	/// </summary>
	void InputChange(int num){
		AudioController.Play("st00_tenkey");
		if(!st10_switch_tgl[num]){
			st10_switch[num].GetComponent<SpriteManager>().Change_Num(0);				
			st10_switch_tgl[num] = true;

		}else if(st10_switch_tgl[num]){
			st10_switch[num].GetComponent<SpriteManager>().Change_Num(1);
			st10_switch_tgl[num] = false;
		}
		InputCheck ();
	}
	
	/// <summary>
	/// Appends the index of each lit switch in ascending order with no separator: lit 1, 5, 6, 9,
	/// 10, 12 and 15 build "1"+"5"+"6"+"9"+"10"+"12"+"15" = "1569101215".
	/// </summary>
	void InputCheck(){
		st10_switch_answer = string.Empty;
		
		for(int i= 0; i<st10_switch.Length ; i++){
		if(st10_switch_tgl[i]) st10_switch_answer += i;}
		
		if(st10_switch_answer == "1569101215"){	
			
		for(int i= 0;i < st10_switch.Length;i++){
				st10_switch[i].GetComponent<Collider>().enabled = false;
			}
			InputAfter();
		}
	}
	
	void InputAfter(){
		AudioController.Play("st00_open");
		GimmicText("St10_Input",4);
		st10_close.GetComponent<Collider>().enabled = true;
		st10_input.SetActive(false);
	}
	
	/// <summary>
	/// The characters are tinted and the memory scene shown while the UI is faded out, so the
	/// change is not seen; Screen_Lock2 stays on until after the fade in.
	/// </summary>
	IEnumerator SceneMemory(){
		yield return StartCoroutine(manager.effects.UIFadeOut(1));
		_woman.color = new Color(150/255f,120/255f,85/255f);
		_woman_face.color = new Color(150/255f,120/255f,85/255f);
		st10_memory.SetActive (true);
		yield return new WaitForSeconds(1);
		yield return StartCoroutine(manager.effects.UIFadeIn(1));
		Screen_Lock2(false);
		manager.upscreen.Show("Text_Up","Upscreen");
		GimmicText("St10_Memory",0);
		clear_flg = true;
	}
	
	/// <summary>
	/// tgl_hide records which tint is showing, so each "chara_hide" event swaps between the darker
	/// tint and the normal one.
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
