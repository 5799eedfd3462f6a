/*
 * Runs one stage's puzzles by routing each tapped object name through Gimmic. The base handler
 * runs first, then a switch handles item pickups, the dish sequence and the evidence, and any name
 * containing "Input_Btn_0" steps one of four digit dials. The flags coil_on, match_use and
 * pink_mode record progress, so the dish accepts the coil, then the match, then the rouge, in that
 * order. Taking the evidence sets clear_flg, and BackBtnAction starts StageClear once that flag is
 * set.
 */
using UnityEngine;
using System.Collections;

public class ManagerSt22 : GameManager {

  //彼岸花の数字
  public GameObject[]	input_sprt;		//数字表示するUIオブジェクト
  public GameObject st22_match;			//燐寸
  public GameObject st22_match_dummy;		//燐寸ダミー
  public GameObject st22_rouge;			//ルージュ瓶
  public GameObject st22_rouge_dummy;		//ルージュ瓶ダミー
  public GameObject st22_mosquitocoil;		//蚊取り線香
  public GameObject st22_mosquitocoil_dummy;	//蚊取り線香ダミー

  public GameObject com03_table;		//テーブル天板


  //蜘蛛
  public GameObject St22_Bug;			//炊いてないときの蜘蛛
  public GameObject St22_Bug_Dummy_01;		//炊いてないときの蜘蛛ダミー
  public GameObject St22_Bug_Dummy_02;		//スモーク中の蜘蛛ダミー

  public GameObject st22_mos_dummy;		//蚊取り線香ダミー
  public GameObject st22_mos_smoke;		//スモーク
  public GameObject st22_mos_ash;		//灰

  /// <summary>
  /// Set when the coil is placed on the dish; the match only counts at the dish after this.
  /// </summary>
  private bool	coil_on;
  /// <summary>
  /// Set when the match is used at the dish; it gates the rouge step and the later dish text.
  /// </summary>
  private bool	match_use;

  //ルージュ瓶
  public GameObject st22_pink;			//ルージュ
  /// <summary>
  /// Set once the rouge is used at the dish; St22_Up_Rip requires it, and it stops the rouge step
  /// from repeating.
  /// </summary>
  private bool	pink_mode;


  //フレームアニメ
  public GameObject st22_rip;			//ハンカチ
  public GameObject st22_doll;			//女王
  public GameObject st22_evidence;		//ハンカチ証拠品

  /// <summary>
  /// Holds the current digit, 0 to 9, of each dial; the index is the dial number minus one.
  /// </summary>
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


      /* ====================
	 上画面アイテム
      ==================== */
      
      /* 幽玄の姫君（証拠品） */
    case "St22_Evidence":
      GameManager.manager.upscreen.Close ();
      GameManager.manager.upscreen.Show ("St22_Evidence", "Upscreen");			//書籍調べる
      GimmicText ("St22_Clear", 0);
      clear_flg = true;
      break;

      /* 燐寸 */
    case "St22_Match":
      GimmicText("St22_Match", 0);
      item.ItemGet (1, "st03_item_match", true);
      st22_match.SetActive (false);
      st22_match_dummy.SetActive (false);
      break;

      /* ルージュ */
    case "St22_Rouge":
      GimmicText("St22_Rouge", 0);
      item.ItemGet (2, "st22_item_rouge", true);
      st22_rouge.SetActive (false);
      st22_rouge_dummy.SetActive (false);
      break;

      /* 蚊取り線香 */
    case "St22_Mosquitocoil":
      GimmicText("St22_Mosquitocoil", 0);
      item.ItemGet (3, "st22_item_mosquitocoil", true);
      st22_mosquitocoil.SetActive (false);
      st22_mosquitocoil_dummy.SetActive (false);
      break;


      /* なぞかけ　--------------- */
    case	"St22_Bug":													//蜘蛛
      upscreen.Show ("Text_Up", "Upscreen");										//スクリーンショット
      GimmicText("St22_Bug",0);

      break;

    case	"St22_Mos_Dish":												//燃料
      
      // The branches are tried in order, so holding Item3 always places the coil first. The match
      // counts only after coil_on is set, and the rouge only after match_use is set and only once.
      if (item.item_state.Contains("Item3")) {
	item.ItemDisable (3);
	st22_mos_dummy.SetActive (true);
	coil_on = true;
      } else if (item.item_state.Contains("Item1") && coil_on) {
	AudioController.Play ("st03_match");
	item.ItemDisable (1);
	match_use = true;
	StartCoroutine (Smoke_Anime());
      } else if (item.item_state.Contains("Item2") && match_use && !pink_mode) {
	AudioController.Play ("item_get");
	st22_pink.SetActive (true);
	upscreen.Show ("st22_item_rouge", "Upscreen");							//スクリーンショット
	GimmicText("St22_Rouge",2);
	pink_mode = true;
      } else if (!coil_on) {
        GameManager.manager.upscreen.Show("Text_Up","Upscreen");			//蜘蛛認知失敗
	GimmicText("St22_Dish",0);
      } else if (match_use) {
        GameManager.manager.upscreen.Show("Text_Up","Upscreen");			//蜘蛛認知失敗
	GimmicText("St22_Dish",4);
      }
      break;





      /* 入力 */
    case	"St22_Picture":
      GimmicText("St22_Picture",0);
      break;

      /* 入力完了 */
    case	"St22_Doll":
      GimmicText("St22_Doll",0);
      break;

      /* フレームアニメ */
    case	"St22_Up_Rip":
      // The dish step does not disable Item2, so the rouge is consumed here. This shows the
      // handkerchief sprite, turns off the doll's collider and reveals the evidence object.
      if (item.item_state.Contains("Item2") && pink_mode) {
	item.ItemDisable (2);
	GimmicText ("St22_Up_Rip", 0);
	st22_rip.GetComponent<SpriteRenderer> ().enabled = true;
	st22_doll.GetComponent<Collider> ().enabled = false;
	st22_evidence.SetActive (true);
      } else if (item.item_state.Contains("Item2")) {
	GimmicText ("St22_Up_Rip", 2);
      }
      break;

    default:
      break;
    }

				
    /* 燐寸彼岸花 --------------- */
    if (Name.Contains("Input_Btn_0")) {
      // The suffix after "Input_Btn_0" picks the dial, so "Input_Btn_03" gives num 3 and index 2.
      // Names must end in 1–4.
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
    // The base back action runs before the clear check, so StageClear starts only after it.
    if (clear_flg == true) {                        // クリア
      StartCoroutine(StageClear());
    }
  }


  public override void BgAction(int num){
    base.BgAction (num);
  }

  /* 燐寸入力処理 */
  private void InputChange(int num){
    // Wraps 9 back to 0, so repeated taps cycle a dial through 0 to 9.
    if (input_num [num] == 9) {
      input_num [num] = 0;
    } else {
      input_num [num]++;
    }
    input_sprt[num].GetComponent<SpriteManager>().Change_Num(input_num[num]);
    InputCheck ();
  }

  /* 燐寸入力チェック */
  private void InputCheck(){
    string input = string.Empty;
    // Concatenates the digits, so {2,1,2,3} becomes "2123". The check runs after every press, and
    // a mismatch leaves the dials as they are.
    for (int i = 0; i < input_num.Length; i++) {
      input += input_num [i];
    }
    if (input == answer_num) {
      // Disables every dial's collider, so the code can't be changed once it matches.
      for (int i = 0; i < input_sprt.Length; i++) {
	input_sprt[i].GetComponent<Collider> ().enabled = false;
      }
      InputAfter ();
    }
  }
  /* 燐寸入力完了*/
  private void InputAfter(){
    GimmicText ("St22_Input", 4);
  }


  /* スモークアニメーション */
  IEnumerator Smoke_Anime(){
    // The two-second smoke wait is bracketed by Screen_Lock2(true) and Screen_Lock2(false).
    Screen_Lock2 (true);
    st22_mos_smoke.SetActive (true);
    yield return new WaitForSeconds (2f);
    st22_mos_smoke.SetActive (false);
    st22_mos_dummy.SetActive (false);
    st22_mos_ash.SetActive (true);
    St22_Bug.SetActive (false);
    // The table collider is enabled only here, after the smoke has removed the spider and its
    // dummies.
    com03_table.GetComponent<Collider> ().enabled = true;
    St22_Bug_Dummy_01.SetActive (false);
    St22_Bug_Dummy_02.SetActive (false);
    Screen_Lock2 (false);
  }
}
