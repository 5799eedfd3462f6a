/*
 * Runs a stage built on progress flags that are checked when the player backs out. Placing the
 * table reveals a stand, and the sleep statue (Item3) goes onto it. The goat statue (Item4) goes
 * into the hidden hole. After both are placed, the next BackBtnAction shows the ornament text
 * once, enables the photo's collider and reveals the hidden hole behind it. The evidence sets
 * evidence_get, and the door clears the stage only with both the key (Item5) and the evidence. The
 * four-digit floor dials work as in the other stages and enable the box collider.
 */
using UnityEngine;
using System.Collections;

public class ManagerSt25 : GameManager {

  //水密桃の数字
  public GameObject[]	input_sprt;		//数字表示するUIオブジェクト

  public GameObject st25_box;			//開けるための箱
  public GameObject st25_input;			//入力ボタン

  public GameObject st25_memo_01;		//メモ1
  public GameObject st25_memo_02;		//メモ2
  public GameObject st25_memo_02_dummy;		//メモ2ダミー

  //顔
  public GameObject st25_sleep;			//睡眠の顔
  public GameObject st25_goat;			//山羊の顔

  //キー
  public GameObject st25_key;			//左側

  //人物
  private bool	table_on;			//テーブルのオン
  public GameObject com08_table;		//テーブル
  public GameObject st25_stand;			//スタンド
  public GameObject st25_stand_dummy;		//スタンドダミー
  public GameObject st25_stand_sleep;		//睡眠の顔が立て増えたスタンド
  public GameObject st25_stand_sleep_dummy;	//スタンドダミー
  /// <summary>
  /// Set when the sleep statue is placed on the stand; it is one of the two conditions for the
  /// ornament.
  /// </summary>
  private bool	sleep_ok;

  //隠し穴
  private bool	hole_open;			//穴を開けているか
  public GameObject st25_hole;			//穴
  public GameObject st25_hole_goat;		//山羊の顔
  /// <summary>
  /// Set when the goat statue is placed in the hole; it is the other condition for the ornament.
  /// </summary>
  private bool	goat_ok;

  //女
  public GameObject st25_up_picture;		//女の写真
  /// <summary>
  /// Set when the woman's photo is tapped away, so BackBtnAction restores it.
  /// </summary>
  private bool	pic_tap;

  //おきもの
  private bool	okimono_ok;			//女の写真の上に山羊が来たら

  //証拠品
  public GameObject st25_evidence;		//置物
  public GameObject st25_hide_hole;		//裏にある山羊の顔
  private bool	evidence_get;

  private int[]	input_num = new int[4];
  private string answer_num = "2123";

  protected override IEnumerator Start(){
    yield return StartCoroutine(base.Start());
  }

  public override void Gimmic(string Name){

    ItemManager item = GameManager.manager.item;
    UpscreenManager upscreen = GameManager.manager.upscreen;

    base.Gimmic(Name);

    switch (Name) {

      //アイテム ----------

      /* メモ */
    case "St25_Memo_01":
      GimmicText ("St25_Memo_01", 0);
      item.ItemGet (1, "st25_item_memo_01", true);
      st25_memo_01.SetActive (false);
      break;

    case "St25_Memo_02":
      GimmicText ("St25_Memo_02", 0);
      item.ItemGet (2, "st25_item_memo_02", true);
      st25_memo_02.SetActive (false);
      st25_memo_02_dummy.SetActive (false);
      break;

      /* 顔 */
    case "St25_Sleep":
      GimmicText ("St25_Sleep", 0);
      item.ItemGet (3, "st25_item_sleep_statue", true);
      st25_sleep.SetActive (false);
      break;

    case "St25_Goat":
      GimmicText ("St25_Goat", 0);
      item.ItemGet (4, "st25_item_goat_statue", true);
      st25_goat.SetActive (false);
      break;


      //BG -----------

      /* 写真 */
    case	"St25_Picture":
      GimmicText("St25_Picture",0);
      break;

      /* 鏡 */
    case "Com07_Mirror":
      GimmicText ("St25_Mirror", 0);
      break;


      /* 台 */
    case "Com08_Table":
      // Before the stand is placed: text 0. With the stand but no sleep statue: text 4. With the
      // statue: text 6.
      if (!table_on) {
	GimmicText ("St25_Table", 0);
      } else if (sleep_ok) {
	GimmicText ("St25_Table", 6);
      } else {
	GimmicText ("St25_Table", 4);
      }
      break;

    case "St25_Table":
      GimmicText ("St25_Table", 2);
      com08_table.SetActive (false);
      st25_stand.SetActive (true);
      st25_stand_dummy.SetActive (true);
      table_on = true;
      break;

    case "St25_Up_Stand":
      // Without Item3 this tap does nothing, and nothing is shown.
      if (item.item_state.Contains ("Item3")) {
	GimmicText ("St25_Table", 6);
	item.ItemDisable(3);
	st25_stand_sleep.SetActive (true);
	st25_stand_sleep_dummy.SetActive (true);
	sleep_ok = true;
      }
      break;

      //隠し穴
    case "St25_Hole":
      GimmicText ("St25_Hole", 0);
      break;

    case "St25_Up_Hole":
      GimmicText ("St25_Hole", 2);
      st25_hole.SetActive (true);
      hole_open = true;
      break;

    case "St25_Up_Open":
      if (item.item_state.Contains ("Item4")) {
	GimmicText ("St25_Hole", 4);
	item.ItemDisable(4);
	st25_hole_goat.GetComponent<SpriteRenderer> ().enabled = true;
	goat_ok = true;
      }
      break;

      /* 女の写真 */
    case "St25_Up_Picture":
      GimmicText ("St25_Up_Picture", 0);
      st25_up_picture.SetActive (false);
      pic_tap = true;
      break;

      /* キー */
    case "St25_Key":
      GimmicText ("St25_Key", 0);
      AudioController.Play ("item_get");
      // The pickup sound is played here separately, and ItemGet is called with false.
      item.ItemGet (5, "st25_item_key", false);
      st25_key.SetActive (false);
      break;


      /* 証拠品 */
    case "St25_Evidence":
      GimmicText ("St25_Evidence", 0);
      st25_evidence.SetActive (false);
      evidence_get = true;
      break;

      // 出口
    case "St25_Door":
      // With the key but no evidence, only the door text is shown. Without the key, nothing
      // happens.
      if (item.item_state.Contains ("Item5") && evidence_get) {
	AudioController.Play ("st00_open");
	item.ItemDisable (5);
	GimmicText ("St25_Clear", 0);
	clear_flg = true;
      } else if(item.item_state.Contains ("Item5")){
	GimmicText ("St25_Door", 0);
      }
      break;



    default:
      break;
    }


    /* 床数字入力 --------------- */
    if (Name.Contains("Input_Btn_0")) {
      int num = 0;
      int.TryParse(Name.Replace("Input_Btn_0", string.Empty), out num); 
      InputChange(num - 1); 	
    }
  }


  public override void TextActction(string eve){
    base.TextActction(eve);
  }


  public override void BackBtnAction(){
    base.BackBtnAction();

    if (clear_flg == true) {                        // クリア
      // Sets ending_num to 1 before StageClear starts. The checks below still run in the same
      // call.
      ending_num = 1;
      StartCoroutine(StageClear());
    }

    //穴を閉じる
    if (hole_open == true) {
      // Backing out always closes an opened hole, so St25_Up_Hole has to be tapped again to reopen
      // it.
      st25_hole.SetActive (false);
      hole_open = false;
    }

    // 写真を閉じる
    if (pic_tap == true) {
      st25_up_picture.SetActive (true);
      pic_tap = false;
    }

    //置物登場
    if (sleep_ok == true && goat_ok == true && okimono_ok == false) {
      GameManager.manager.upscreen.Show ("Text_Up", "Upscreen");
      GimmicText ("St25_Okimono", 0);
      st25_up_picture.GetComponent<Collider> ().enabled = true;
      st25_hide_hole.SetActive (true);
      okimono_ok = true;
      AudioController.Play ("st00_open");
    }


  }

  public override void BgAction(int num){
    base.BgAction (num);
  }


  /* 入力処理*/
  private void InputChange(int num){
    // Wraps 9 back to 0, so each dial cycles through 0 to 9.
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
    // The four digits are concatenated, so {2,1,2,3} becomes "2123". A mismatch leaves the dials
    // as they are.
    if (input == answer_num) {
      for (int i = 0; i < input_sprt.Length; i++) {
	input_sprt[i].GetComponent<Collider> ().enabled = false;
      }
      InputAfter ();
    }
  }

  /* 入力完了*/
  private void InputAfter(){
    GimmicText ("St25_Input", 4);
    st25_box.GetComponent<Collider> ().enabled = true;
    st25_input.GetComponent<Collider> ().enabled = false;
  }

}
