/*
 * Runs a stage whose lock is opened with three coins. Tapped names go to Gimmic, which first calls
 * the base handler and then handles pickups; coin 1 can only be taken while the magnet (Item4) is
 * held. A name containing "Input_Coin_0" places the lowest-numbered coin held into that slot.
 * After three placements InputCheck compares the slots with answer_num. A match enables the box
 * collider, and the box sets clear_flg for BackBtnAction. A mismatch gives the coins back and
 * clears the slots.
 */
using UnityEngine;
using System.Collections;

public class ManagerSt23 : GameManager {

  //寝室ベルの数字
  public GameObject[]	input_sprt;		//数字表示するUIオブジェクト
  /// <summary>
  /// Counts coins placed since the last reset; the check fires when this reaches 3.
  /// </summary>
  private int		input_cnt;

  public GameObject st23_box;			//開けるための箱
  public GameObject st23_input;			//入力ボタン

  //コイン
  public GameObject st23_coin_01;		//銭貨①
  public GameObject st23_coin_02;		//銭貨②
  public GameObject st23_coin_02_dummy;		//銭貨②ダミー
  public GameObject st23_coin_03;		//銭貨③
  public GameObject st23_magnet;		//磁石


  /// <summary>
  /// Holds the coin placed in each slot: 0, 1 or 2 for coins 1 to 3.
  /// </summary>
  private int[]	input_num = new int[3];
  private string answer_num = "201";

  protected override IEnumerator Start(){
    yield return StartCoroutine(base.Start());
  }

  public override void Gimmic(string Name){

    ItemManager item = GameManager.manager.item;
    UpscreenManager upscreen = GameManager.manager.upscreen;

    base.Gimmic(Name);

    switch (Name) {


      //BG -----------
    case	"St23_Box":
      GimmicText("St23_Box",0);
      break;

    case	"St23_Input":
      GimmicText("St23_Input",0);
      break;

    case	"St23_Picture":
      GimmicText("St23_Picture",0);
      break;

    case	"St23_Up_Box":
      GameManager.manager.upscreen.Close ();
      GameManager.manager.upscreen.Show ("St23_Evidence", "Upscreen");			//書籍調べる
      GimmicText ("St23_Clear", 0);
      clear_flg = true;
      break;

      /* 金魚 */
    case	"St23_GoldFish":
      GimmicText("St23_GoldFish",0);
      break;



      //アイテム -----------
      /* 銭貨 */
    case "St23_Coin_01":
      // Coin 1 is taken only while Item4, the magnet, is held, and taking it consumes the magnet.
      if (item.item_state.Contains ("Item4")) {
	item.ItemDisable (4);
	GimmicText ("St23_Coin_01", 0);
	item.ItemGet (1, "st23_item_coin_01", true);
	st23_coin_01.SetActive (false);
      } else {
	GimmicText ("St23_Coin_01", 2);
      }
      break;

    case "St23_Magnet":
      GimmicText ("St23_Magnet", 0);
      item.ItemGet (4, "st23_item_magnet", true);
      st23_magnet.SetActive (false);
      break;

    case "St23_Coin_02":
      GimmicText ("St23_Coin_02", 0);
      item.ItemGet (2, "st23_item_coin_02", true);
      st23_coin_02.SetActive (false);
      st23_coin_02_dummy.SetActive (false);
      break;

    case "St23_Coin_03":
      GimmicText ("St23_Coin_03", 0);
      item.ItemGet (3, "st23_item_coin_03", true);
      st23_coin_03.SetActive (false);
      break;


    default:
      break;
    }



    //寝室ベル --------------- 
    if (Name.Contains("Input_Coin_0")) {
      // Item1 is checked first, so when several coins are held the lowest-numbered one is used.
      // The name suffix picks the slot: "Input_Coin_02" gives index 1.
      if (item.item_state.Contains ("Item1")) {
	item.ItemDisable (1);
	int num = 0;
	int.TryParse (Name.Replace ("Input_Coin_0", string.Empty), out num); 
	InputChange (num - 1, 0); 	
      } else if (item.item_state.Contains ("Item2")) {
	item.ItemDisable (2);
	int num = 0;
	int.TryParse (Name.Replace ("Input_Coin_0", string.Empty), out num); 
	InputChange (num - 1, 1); 	
      } else if (item.item_state.Contains ("Item3")) {
	item.ItemDisable (3);
	int num = 0;
	int.TryParse (Name.Replace ("Input_Coin_0", string.Empty), out num); 
	InputChange (num - 1, 2); 	
      }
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






  /* 銭貨入力処理*/
  private void InputChange(int num, int coin){
    AudioController.Play ("st00_tenkey");
    input_cnt ++;
    // The slot's collider is disabled after placement, so a slot can't be refilled until a reset.
    input_num [num] = coin;
    input_sprt[num].GetComponent<SpriteManager>().Change_Num(coin);
    input_sprt [num].GetComponent<SpriteRenderer> ().enabled = true;
    input_sprt [num].GetComponent<Collider> ().enabled = false;
    if (input_cnt == 3) {
      InputCheck ();
    }
  }

  /* 銭貨入力チェック */
  private void InputCheck(){
    string input = string.Empty;
    for (int i = 0; i < input_num.Length; i++) {
      input += input_num [i];
    }
    // For example, coin 3 in slot 1, coin 1 in slot 2 and coin 2 in slot 3 give {2,0,1}, which is
    // "201".
    if (input == answer_num) {
      for (int i = 0; i < input_sprt.Length; i++) {
	input_sprt[i].GetComponent<Collider> ().enabled = false;
      }
      InputAfter ();
    } else {
      AudioController.Play ("st00_ng");
      input_cnt = 0;
      GimmicText ("St23_Input", 2);
      // On a mismatch, the three coins are returned by ItemGet with false, and every slot is
      // hidden and made tappable again.
      GameManager.manager.item.ItemGet (1, "st23_item_coin_01", false);
      GameManager.manager.item.ItemGet (2, "st23_item_coin_02", false);
      GameManager.manager.item.ItemGet (3, "st23_item_coin_03", false);
      for (int i = 0; i < input_sprt.Length; i++) {
	input_sprt [i].GetComponent<SpriteRenderer> ().enabled = false;
	input_sprt [i].GetComponent<Collider> ().enabled = true;
      }
    }
  }

  /* 銭貨入力完了*/
  private void InputAfter(){
    AudioController.Play ("st00_open");
    GimmicText ("St23_Input", 4);
    // Opening the box becomes possible only here, and the input button's collider is turned off.
    st23_box.GetComponent<Collider> ().enabled = true;
    st23_input.GetComponent<Collider> ().enabled = false;
  }

}
