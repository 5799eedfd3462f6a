/*
 * Runs stage 18, where Gimmic routes each tapped object name to pickups, item use and a
 * sixteen-button panel. The stool (item 1) must be placed, either at its spot or by tapping the
 * pin while holding it, before a later pin tap grants four pins as items 3 to 6. Each panel press
 * spends one pin and lights and locks its button. After the fourth press, InputCheck either opens
 * the box or resets the panel, returns all four pins and briefly locks the screen. The box then
 * shows evidence and sets clear_flg for BackBtnAction.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Linq;

/// <summary>
/// ステージマネージャ/Stage18
/// </summary>
public class ManagerSt18 : GameManager
{
    public GameObject[] input_sprt;                                  // スプライトのオブジェクト名を格納する変数
    /// <summary>
    /// Counts presses in the current attempt. InputCheck runs when it reaches 4 and resets it to 0
    /// after a wrong attempt.
    /// </summary>
    private int input_cnt;                                           // 入力回数を格納する変数
    public GameObject st18_box, st18_input;                         // 各箱のオブジェクトを格納する変数
    public GameObject st18_stool;                                    // 台のオブジェクトを格納する変数
    public GameObject st18_memo, st18_pin;                           // メモ & ピンのオブジェクトを格納する変数
    /// <summary>
    /// Set once the memo is taken. From then on the clock tap no longer shows its text.
    /// </summary>
    private bool get_memo;                                          // メモの取得の有無を格納する変数
    public GameObject st18_open, st18_open_dummy;                    // 時計の扉 & 時計の扉のコライダーのオブジェクトを格納する変数
    public GameObject st18_stool_use;                                // 置いた台のオブジェクトを格納する変数
    /// <summary>
    /// Set when the stool is placed. It is what lets a tap on the pin grant the pins instead of
    /// showing the "can't reach" text.
    /// </summary>
    private bool stool_use;                                          // 台を使ったかの有無を格納する変数
    /// <summary>
    /// One flag per panel button, at index button number minus 1. Only indices 4, 7, 9 and 15 count
    /// toward success.
    /// </summary>
    private bool[] input_num = new bool[16];                         // 押されたボタンの有無を格納する変数
    private string answer_num = "2123";                              // 正解の数字を格納する変数

    /// <summary>
    /// 開始
    /// </summary>
    protected override IEnumerator Start()
    {
        //親の開始処理
        yield return StartCoroutine(base.Start());
    }

    /// <summary>
    /// Gimmickの処理
    /// </summary>
    /// <param name="name"></param>
    public override void Gimmic(string Name)
    {
        ItemManager Item = GameManager.manager.item;                    // ItemManagerを代入
        UpscreenManager Up = GameManager.manager.upscreen;              // UpscreenManagerを代入

        // 親のGimmic処理
        base.Gimmic(Name);

        // タグ毎に処理
        switch (Name)
        {
            #region -- 使う台 --
            // Placing the stool only works while item 1 is held. It consumes the item, shows the
            // placed stool and disables its collider, so the placement happens once.
            case "St18_Stool_Use":

                //アイテム[1:台]を持っていた時の処理
                if (Item.item_state.Contains("Item1") == true)
                {
                    //アイテムの消去
                    Item.ItemDisable(1);

                    //使う台の表示
                    st18_stool_use.GetComponent<SpriteRenderer>().enabled = true;

                    //使う台のコライダーの無効化
                    st18_stool_use.GetComponent<Collider>().enabled = false;

                    //使う台を使ったフラグ
                    stool_use = true;
                }
                break;
            #endregion

            #region -- アイテム --
            // Picking up the stool gives item 1 and hides the stool object, which can then be
            // placed here or via the pin.
            case "St18_Stool":

                //テキストの表示
                GimmicText("St18_Stool", 0);

                //アイテム[1:台]の取得
                Item.ItemGet(1, "st18_item_stool", true);

                //オブジェクトの制御
                st18_stool.SetActive(false);

                break;

            case "St18_Memo":

                //テキストの表示
                GimmicText("St18_Memo", 0);

                //アイテム[2:メモ]の取得
                Item.ItemGet(2, "st18_item_memo", true);

                //オブジェクトの制御
                st18_memo.SetActive(false);
                // Taking the memo also deactivates the clock door and its dummy, and get_memo
                // silences the clock's text afterwards.
                st18_open.SetActive(false);
                st18_open_dummy.SetActive(false);

                //メモの取得フラグ
                get_memo = true;

                break;

            // Shows text only until the memo has been taken.
            case "Com03_Clock":

                //メモの取得の有無
                if (get_memo == false)
                {
                    //テキストの表示
                    GimmicText("St18_Clock", 0);
                }

                break;

            // The checks run in order. Holding the stool places it and nothing more. Only a tap
            // after placement grants the pins. Without either, text index 2 is shown.
            case "St18_Pin":

                //アイテム[1:台]を持っていた時の処理
                if (Item.item_state.Contains("Item1") == true)
                {
                    //アイテムの消去
                    Item.ItemDisable(1);

                    //使う台の表示
                    st18_stool_use.GetComponent<SpriteRenderer>().enabled = true;

                    //使う台のコライダーの無効化
                    st18_stool_use.GetComponent<Collider>().enabled = false;

                    //使う台を使ったフラグ
                    stool_use = true;
                }

                // 台を使ったか
                else if (stool_use == true)
                {
                    //小画面にテキストを表示
                    GameManager.manager.upscreen.Show("Text_Up", "Upscreen");

                    //テキストの表示
                    GimmicText("St18_Pin", 0);

                    //アイテム[3~6:ピン]の取得
                    Item.ItemGet(3, "st18_item_pin", true);
                    // All four pins share one sprite name but occupy separate item slots, 3 to 6,
                    // so each can be spent separately.
                    Item.ItemGet(4, "st18_item_pin", true);
                    Item.ItemGet(5, "st18_item_pin", true);
                    Item.ItemGet(6, "st18_item_pin", true);

                    //オブジェクトの制御
                    st18_pin.SetActive(false);
                }

                //台を使っていない
                else
                {
                    //小画面にテキストを表示
                    GameManager.manager.upscreen.Show("Text_Up", "Upscreen");

                    //テキストの表示
                    GimmicText("St18_Pin", 2);
                }

                break;
            #endregion

            #region -- 謎解き --
            case "St18_Box":

                //テキストの表示
                GimmicText("St18_Box", 0);

                break;

            case "St18_Input":

                //テキストの表示
                GimmicText("St18_Input", 0);

                break;

            case "St18_Up_Box":

                //小画面を閉じる
                GameManager.manager.upscreen.Close();

                //小画面に証拠画像を表示
                GameManager.manager.upscreen.Show("St18_Evidence", "Upscreen");

                //テキストの表示
                GimmicText("St18_Clear", 0);

                //クリア処理の完了フラグ
                clear_flg = true;

                break;
            #endregion

            default:
                break;
        }

        //入力ボタン
        if (Name.Contains("Input_Btn_"))
        {
            //ピンを持っている時の処理
            if (Item.item_state.Contains("Item3") == true || Item.item_state.Contains("Item4") == true ||
                Item.item_state.Contains("Item5") == true || Item.item_state.Contains("Item6") == true)
            {
                //アイテムの消去
                if (Item.item_state.Contains("Item3") == true)
                {
                    // One pin is spent per press, taking the lowest held slot first. With items 3
                    // and 5 held, item 3 goes first.
                    Item.ItemDisable(3);
                }
                else if (Item.item_state.Contains("Item4") == true)
                {
                    Item.ItemDisable(4);
                }
                else if (Item.item_state.Contains("Item5") == true)
                {
                    Item.ItemDisable(5);
                }
                else if (Item.item_state.Contains("Item6") == true)
                {
                    Item.ItemDisable(6);
                }

                int num;
                // Here the prefix has no trailing 0, so Input_Btn_16 leaves "16" and Input_Btn_05
                // leaves "05", which parses to 5. InputChange subtracts 1 itself.
                int.TryParse(Name.Replace("Input_Btn_", string.Empty), out num);
                InputChange(num);
            }
            // ピンを持っていない
            else
            {
                //テキストの表示
                GimmicText("St18_Input", 6);
            }
        }
    }

    /// <summary>
    /// テキスト処理
    /// </summary>
    public override void TextActction(string eve)
    {
        // No text events are handled beyond the base class in this stage.
        base.TextActction(eve);
    }

    /// <summary>
    /// 戻るボタン
    /// </summary>
    public override void BackBtnAction()
    {
        // The base back handling runs first. The stage clear starts only after the evidence case
        // has set clear_flg.
        base.BackBtnAction();

        // クリア時
        if (clear_flg == true)
        {
            // クリア演出
            StartCoroutine(StageClear());
        }
    }

    /// <summary>
    /// 背景からシーンへ
    /// </summary>
    public override void BgAction(int num)
    {
        base.BgAction(num);
    }

    /// <summary>
    /// 入力した数字の訂正
    /// </summary>
    /// <param name="num"></param>
    private void InputChange(int num)
    {
        //タップ音 for Android & iOS
        AudioController.Play("st00_tenkey");

        //入力回数
        input_cnt++;

        //入力ボタンの数値
        input_num[num - 1] = true;

        //合致しているボタンの色変更
        input_sprt[num - 1].GetComponent<SpriteRenderer>().enabled = true;

        //コライダーの無効化
        input_sprt[num - 1].GetComponent<Collider>().enabled = false;

        //入力回数が4回入力されたとき
        if (input_cnt == 4)
        {
            // Each pressed button's collider was disabled, so four presses are four different
            // buttons. The check passes only when those are buttons 5, 8, 10 and 16 (indices 4, 7,
            // 9, 15); any other set takes the reset path.
            StartCoroutine(InputCheck());
        }
    }

    /// <summary>
    /// 入力の解析処理
    /// </summary>
    private IEnumerator InputCheck()
    {
        // 入力された数字が正解の数字と一致するかの確認
        if (input_num[4] == true && input_num[7] == true && input_num[9] == true && input_num[15] == true)
        {
            // 各入力コライダーの無効化
            for (int i = 0; i < input_sprt.Length; i++)
            {
                // On success every button is locked, including the unpressed ones, so no more pins
                // can be spent.
                input_sprt[i].GetComponent<Collider>().enabled = false;
            }

            // 正解時の処理
            InputAfter();
        }
        else
        {
            //NG音 for Android & iOS
            AudioController.Play("st00_ng");

            //入力ボタンを初期の状態に戻す
            for (int i = 0; i < input_sprt.Length; i++)
            {
                //合致しているボタンの色変更
                input_sprt[i].GetComponent<SpriteRenderer>().enabled = false;

                //コライダーの有効化
                input_sprt[i].GetComponent<Collider>().enabled = true;

                //trueで入っている値の変更
                input_num[i] = false;
            }

            //入力回数の初期化
            input_cnt = 0;

            //アイテムを元に戻す
            GameManager.manager.item.ItemGet(3, "st18_item_pin", false);
            // Together with the call above, this gives back all four pin items with the flag
            // false, so the next attempt again has four pins.
            GameManager.manager.item.ItemGet(4, "st18_item_pin", false);
            GameManager.manager.item.ItemGet(5, "st18_item_pin", false);
            GameManager.manager.item.ItemGet(6, "st18_item_pin", false);

            //画面タップの無効化
            Screen_Lock(true);

            //テキストの表示
            GimmicText("St18_Input", 2);

            //待機
            yield return new WaitForSeconds(1.0f);

            //画面タップの有効化
            Screen_Lock(false);

            //テキストの表示
            GimmicText("St18_Input", 0);
        }
    }

    /// <summary>
    /// 正解した時の処理
    /// </summary>
    private void InputAfter()
    {
        //スキャン音 for Android & iOS
        AudioController.Play("st00_open");

        //テキストの表示
        GimmicText("St18_Input", 4);

        //箱コライダーの有効化
        st18_box.GetComponent<Collider>().enabled = true;

        //入力コライダーの無効化
        st18_input.GetComponent<Collider>().enabled = false;
    }
}
