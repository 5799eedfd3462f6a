/*
 * Runs a stage with three puzzles that feed each other. The whisky is poured into the glass, and
 * the rock sprites are picked three at a time; picks that avoid the first rock grant the crystal
 * (Item3). The crystal is then used on the pamphlet mark. A four-digit dial code also enables the
 * box collider, and the box sets clear_flg. Gimmic calls the base handler, then the switch, and
 * then the name-prefix handlers for dial buttons and rocks. BackBtnAction starts StageClear once
 * clear_flg is set.
 */
using UnityEngine;
using System.Collections;

public class ManagerSt24 : GameManager {

  //数字入力
  public GameObject[]	input_sprt;		//数字表示するUIオブジェクト
  public GameObject st24_glass;			//火傷の器

  //サバイヴクリスタルのループ処理
  public GameObject[]	rock_sprt;		//クリスタル表示するUIオブジェクト
  /// <summary>
  /// Number of rocks picked in the current attempt; RockCheck runs at 3.
  /// </summary>
  private int	rock_cnt;
  /// <summary>
  /// The picked rock indices, appended as digits. It starts null, and string concatenation treats
  /// null as empty.
  /// </summary>
  private string	rock_num;

  public GameObject st24_box;			//開けるための箱
  public GameObject st24_input;			//入力ボタン

  //ウィスキー
  public GameObject st24_whisky;		//ウィスキー瓶
  public GameObject st24_memo;		//蒸留所のパンフレット
  public GameObject st24_whisky_in;		//液体を注いだグラス
  /// <summary>
  /// Set once the whisky is poured, so later glass taps show text 6 instead of text 2.
  /// </summary>
  private bool	whisky_in;

  //水晶
  public GameObject st24_crystal_on;		//ライトを照らしたクリスタル
  public GameObject st24_mark;			//パンフレットの印
  /// <summary>
  /// Set once the crystal is placed on the mark, so later taps reopen the crystal window without
  /// needing Item3.
  /// </summary>
  private bool	crystal_on;

  private int[]	input_num = new int[4];
  private string answer_num = "6043";

  protected override IEnumerator Start(){
    yield return StartCoroutine(base.Start());
  }

  public override void Gimmic(string Name){

    ItemManager item = GameManager.manager.item;
    UpscreenManager upscreen = GameManager.manager.upscreen;

    base.Gimmic(Name);

    switch (Name) {


      //BG -----------
    case	"St24_Box":
      GimmicText("St24_Box",0);
      break;

    case	"St24_Input":
      GimmicText("St24_Input",0);
      break;


    case	"St24_Up_Box":
      GameManager.manager.upscreen.Close ();
      GameManager.manager.upscreen.Show ("St24_Evidence", "Upscreen");			//書籍調べる
      GimmicText ("St24_Clear", 0);
      clear_flg = true;
      break;

      /* ウィスキー */
    case "St24_Whisky":
      GimmicText ("St24_Whisky",0);
      item.ItemGet (1, "st24_item_whiskey",true);
      st24_whisky.SetActive (false);
      break;

      /* パンフレット */
    case "St24_Memo":
      GimmicText ("St24_Memo",0);
      item.ItemGet (2, "st24_item_memo",false);
      AudioController.Play ("item_get");
      st24_memo.SetActive (false);
      // Taking the pamphlet makes the mark visible, which is where the crystal is used.
      st24_mark.SetActive (true);
      break;


      /* 入力 */
    case	"St24_Glass":
      GimmicText ("St24_Glass", 0);
      break;

      /* クリスタル */
    case	"St24_Mark":
      if (item.item_state.Contains ("Item3")) {
	item.ItemDisable (3);
	st24_crystal_on.SetActive (true);
	crystal_on = true;
	GimmicText ("St24_Crystal_In", 2);
	upscreen.Show ("St24_Window_Crystal", "Upscreen");
      } else if (crystal_on) {
	GimmicText ("St24_Crystal_In", 4);
	upscreen.Show ("St24_Window_Crystal", "Upscreen");
      }else {
	GimmicText ("St24_Crystal_In", 0);
      }
      break;

      /* グラス */
    case	"St24_Up_Glass":
      // Item1, the whisky, is checked before whisky_in, so holding it always pours.
      if (item.item_state.Contains ("Item1")) {
	AudioController.Play ("st24_ice");
	AudioController.Play ("st24_whiskey");
	item.ItemDisable (1);
	GimmicText ("St24_Glass", 4);
	st24_whisky_in.SetActive (true);
	whisky_in = true;
      } else if (whisky_in) {
	GimmicText ("St24_Glass", 6);
      }else {
	GimmicText ("St24_Glass", 2);
      }
      break;

    default:
      break;
    }

    /* 数字入力 --------------- */
    if (Name.Contains("Input_Btn_0")) {
      int num = 0;
      int.TryParse(Name.Replace("Input_Btn_0", string.Empty), out num); 
      InputChange(num - 1); 	
    }

    /* クリスタル入力 --------------- */
    if (Name.Contains("St24_Rock_0")) {
      int num = 0;
      int.TryParse (Name.Replace ("St24_Rock_0", string.Empty), out num);
      RockChange (num - 1);
    }
  }


  public override void TextActction(string eve){
    base.TextActction(eve);
  }

  public override void BackBtnAction(){
    base.BackBtnAction();
    if (clear_flg == true) {                        // クリア
      StartCoroutine(StageClear());
    }
  }

  /* 背景処理 */
  public override void BgAction(int num){
    base.BgAction (num);
  }



  private void InputChange(int num){
    AudioController.Play ("st00_tenkey");
    if (input_num [num] == 9) {
      input_num [num] = 0;
    } else {
      input_num [num]++;
    }
    input_sprt[num].GetComponent<SpriteManager>().Change_Num(input_num[num]);
    InputCheck ();
  }

  /* 入力チェック */
  private void InputCheck(){
    string input = string.Empty;
    for (int i = 0; i < input_num.Length; i++) {
      input += input_num [i];
    }
    if (input == answer_num) {
      for (int i = 0; i < input_sprt.Length; i++) {
	input_sprt[i].GetComponent<Collider> ().enabled = false;
      }
      InputAfter ();
    }
  }
  /* 入力完了*/
  private void InputAfter(){
    AudioController.Play ("st00_open");
    GimmicText ("St24_Input", 4);
    st24_box.GetComponent<Collider> ().enabled = true;
    st24_input.GetComponent<Collider> ().enabled = false;
  }


  /* クリスタル処理 */
  private void RockChange(int num){
    rock_cnt++;
    // Appends the index, so picking rocks 2, 4 and 3 gives "132".
    rock_num = rock_num + num;
    rock_sprt [num].GetComponent<SpriteRenderer> ().color = new Color (0.5019608f, 0.5019608f, 0.5019608f);			//スプライトの色変更
    rock_sprt [num].GetComponent<Collider> ().enabled = false;
    if (rock_cnt == 3) {
      StartCoroutine (RockCheck ());
    }
  }
  private IEnumerator RockCheck(){
    // Succeeds only if index 0, the first rock, was not picked. On success the picked rocks stay
    // grey and untappable, and the glass collider is turned off. Any pick of rock 1 resets all
    // rocks to white and tappable.
    if (!rock_num.Contains ("0")) {
      GimmicText ("St24_Crystal", 0);
      GameManager.manager.item.ItemGet (3, "st24_item_crystal", true);
      st24_glass.GetComponent<Collider> ().enabled = false;
    }else {
      rock_num = string.Empty;
      rock_cnt = 0;
      for (int i = 0; i < rock_sprt.Length; i++) {
	rock_sprt [i].GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f);			//スプライトの色変更
	rock_sprt [i].GetComponent<Collider> ().enabled = true;
      }
      // The failure text and a one-second wait run between Screen_Lock(true) and
      // Screen_Lock(false), and then the glass text is shown again.
      Screen_Lock (true);
      GimmicText ("St24_Input", 2);
      yield return new WaitForSeconds (1f);
      Screen_Lock (false);
      GimmicText ("St24_Glass", 0);
    }
  }



}
