/*
 * Drives one room's puzzle. Gimmic switches on the tapped object's name to hand out items, consume
 * held ones and enable the next collider, while book_in and water_in carry the stove's progress
 * between taps. The book and then the vase go into the stove, and a further tap there yields the
 * key for the lock; a four-digit dial is a second way to enable the box. Opening the box sets
 * clear_flg, so the next back press starts StageClear.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// ステージ別のマネージャですが、
/// 様々な事情により共用とコピペによって実装されてる場合があります。
/// </summary>

public class ManagerSt09 : GameManager {

	public GameObject[] input_sprt;
	private int[] input_num = new int[4];
	private string answer_num = "2123";

	public GameObject st09_box;
	public GameObject st09_lock;

	public GameObject st09_bar;
	public GameObject st09_bar_dummy;
	public GameObject st09_vase;
	public GameObject st09_vase_dummy;
	public GameObject st09_book;
	
	public GameObject st09_shine;
	public TweenAlpha st09_smoke;
	public GameObject st09_stove;
	public GameObject st09_stove_dummy;
	/// <summary>
	/// Set when the book goes into the stove; every later stove step requires it.
	/// </summary>
	bool book_in;
	/// <summary>
	/// Set when the vase is poured in; together with book_in it makes the next stove tap give the
	/// key.
	/// </summary>
	bool water_in;
	
	protected override IEnumerator Start(){
		yield return StartCoroutine (base.Start());
	}
	
	public override void Gimmic(string Name) {
		ItemManager item = manager.item;
		UpscreenManager upscreen = manager.upscreen;
		base.Gimmic(Name);
		switch(Name){
			
		case "St09_Bar" :
			GimmicText("St09_Bar",0);
			item.ItemGet(1,"st09_item_bar",true);
			st09_bar.SetActive(false);
			st09_bar_dummy.SetActive(false);
			break;
			
		case "St09_Cabinet_Top" :
			GimmicText("St09_Vase",0);
			break;
			
		case "St09_Hold" :
			if(item.item_state.Contains("Item1")){
				GimmicText("St09_Lock",0);
				item.ItemDisable(1);
				item.ItemGet(2,"st09_item_vase",true);
				st09_vase.SetActive(false);
				st09_vase_dummy.SetActive(false);
			}
			break;

		case "St09_Book" :
			GimmicText("St09_Book",0);
			item.ItemGet(3,"st09_item_book",true);
			st09_book.SetActive(false);
			break;

		// Branch order decides which step a tap performs: a held book is always inserted first,
		// and the key check comes before the vase check, so the tap after pouring gives the key.
		// With the book neither inserted nor held, the tap does nothing.
		case"St09_Up_Stove":
			if(item.item_state.Contains ("Item3")){
				item.ItemDisable(3);
				GimmicText("St09_Stove",0);
				st09_shine.SetActive(true);
				book_in = true;
			}else if(water_in && book_in){
				GimmicText("St09_Key",0);
				item.ItemGet(4,"st09_item_key",true);
				st09_shine.SetActive(false);
				st09_stove.GetComponent<Collider>().enabled = false;
			}else if(item.item_state.Contains ("Item2") && book_in){
				item.ItemDisable(2);
				GimmicText("St09_Stove",6);
				st09_stove.GetComponent<SpriteRenderer>().enabled = true;
				st09_stove_dummy.SetActive(true);
				StartCoroutine(SmokeInTheWater());
				water_in = true;
			}else if(item.item_state.Contains ("Item1") && book_in){
				GimmicText("St09_Stove",4);
				st09_shine.SetActive(true);
				book_in = true;
			}else if(book_in){
				GimmicText("St09_Stove",2);
			}
			break;
			
		case"St09_Lock":
			if(item.item_state.Contains ("Item4")){
				AudioController.Play("st00_open");
				GimmicText("St09_Input",2);
				item.ItemDisable(4);
				st09_box.GetComponent<Collider>().enabled = true;
				st09_lock.GetComponent<Collider>().enabled = false;
			}else{
				GimmicText("St09_Input",0);
			}
			break;

		case"St09_Box":
			GimmicText("St09_Box",0 );
			break;
			
		case"St09_Up_Box":
			GameManager.manager.upscreen.Close();
			GameManager.manager.upscreen.Show("St09_Evidence","Upscreen");
			GimmicText("St09_Clear",0);
			clear_flg = true;
			break;

		default:
			break;
		}

		// The digits after the prefix pick a dial counted from 1, so "Input_Btn_03" selects index
		// 2; TryParse leaves num at 0 if the rest is not a number.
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
	/// Steps one dial up and wraps 9 back to 0.
	/// </summary>
	void InputChange(int num){
		if(input_num[num] == 9){
			input_num[num] = 0;
		}else{
			input_num[num] += 1;
		}
		input_sprt[num].GetComponent<SpriteManager>().Change_Num(input_num[num]);
		InputCheck ();
	}
	
	/// <summary>
	/// Joins the dials in order, so {2,1,2,3} gives "2123"; on a match every dial is disabled so
	/// the code stays set.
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
		GimmicText("St01_Input",4);
		st09_box.GetComponent<Collider>().enabled = true;
		st09_lock.GetComponent<Collider>().enabled = false;
		}
	
	IEnumerator SmokeInTheWater(){
		Screen_Lock(true);
		st09_smoke.enabled = true;
		yield return new WaitForSeconds(2);
		Screen_Lock(false);
		water_in = true;
	}
}
