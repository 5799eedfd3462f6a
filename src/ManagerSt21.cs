/*
 * Runs stage 21 through Gimmic: flipping two chairs, picking up a bulb and placing it on the ramp,
 * an eight-press two-button sequence on the picture, and three clock hands as the code lock. Each
 * hand steps through 12 positions of 30 degrees, and the joined positions are compared with
 * "7210". A match plays a sound and activates the opened box. The picture sequence is checked
 * after eight presses against "10110110". A wrong entry resets it and locks the buttons for a
 * second. The evidence case sets clear_flg, and every back press also turns both chairs upright.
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
/// ステージマネージャ/Stage21
/// </summary>
public class ManagerSt21 : GameManager
{
    public GameObject[] st21_input;                                              // テンキーのスプライトのオブジェクト名を格納する変数
    /// <summary>
    /// One hand transform per input_num entry. Each step rotates its local z by -30 degrees.
    /// </summary>
    public GameObject[] st21_time;                                               // 時計の針のオブジェクトを格納する変数
    public GameObject st21_open;                                                 // テンキーの解錠の箱のオブジェクトを格納する変数
    public GameObject[] st21_Pic_Btn;                                            // 絵画の分岐のボタンのオブジェクトを格納する変数
    /// <summary>
    /// Presses in the current picture attempt. The check starts when it reaches 8, and a wrong
    /// attempt resets it to 0.
    /// </summary>
    private int pic_cnt;                                                        // 絵画の分岐を入力した回数を格納する変数
    /// <summary>
    /// Grows by one character per press, "0" or "1" depending on the button. It starts null and is
    /// reset to empty after a wrong attempt.
    /// </summary>
    private string pic_num;                                                     // 絵画の分岐の文字列を格納する変数
    public GameObject st21_up_picture, st21_picture;                             // 絵画の全体図 & 小画面で扱う絵画のオブジェクトを格納する変数
    public GameObject top_01, top_02;                                            // 椅子1 & 椅子2の表のオブジェクトを格納する変数
    public GameObject bottom_01, bottom_02;                                      // 椅子1 & 椅子2の裏のオブジェクトを格納する変数
    /// <summary>
    /// True while the matching chair is upside down. Each tap toggles it, and BackBtnAction resets
    /// both flags to false.
    /// </summary>
    private bool chair_01_tgl, chair_02_tgl;                                     // 椅子を裏返した際の有無を格納する変数
    public GameObject st21_bulb;                                                 // 電球のオブジェクトを格納する変数
    public GameObject st21_on_dummy;                                             // 上に使うダミーオブジェクトを格納する変数
    public GameObject com07_ramp;                                                // すのこの坂のオブジェクトを格納する変数
    /// <summary>
    /// Hand positions from 0 to 11, one per clock, starting at 0.
    /// </summary>
    private int[] input_num = new int[3];                                        // 入力された数値を格納する変数
    /// <summary>
    /// The joined text varies in length because 10 and 11 add two characters. "7210" is reached
    /// only with the positions 7, 2 and 10.
    /// </summary>
    private string answer_num = "7210";                                          // 正解の数字を格納する変数
    /// <summary>
    /// Compared against pic_num once eight presses are in: button index 1 for each "1" and index 0
    /// for each "0".
    /// </summary>
    private string pic_answer = "10110110";                                      // 全体図の正解の文字列を格納する変数

    /// <summary>
    /// 開始
    /// </summary>
    protected override IEnumerator Start()
    {
        //親の開始処理
        yield return StartCoroutine(base.Start());

        //小画面にテキストを表示
        GameManager.manager.upscreen.Show("Text_Up", "Upscreen");

        //テキストの表示
        GimmicText("St21_Intro", 0);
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
            case "St21_Mark_01":

                //テキストの表示
                GimmicText("St21_Mark_01", 0);

                break;

            case "St21_Mark_02":

                //テキストの表示
                GimmicText("St21_Mark_02", 0);

                break;

            // Setting clear_flg here lets the next back press start StageClear after the evidence
            // has been shown.
            case "St21_Evidence":

                //小画面を閉じる
                GameManager.manager.upscreen.Close();

                //小画面に証拠画像を表示
                GameManager.manager.upscreen.Show("St21_Evidence", "Upscreen");

                //テキストの表示
                GimmicText("St21_Clear", 0);

                //クリア処理の完了フラグ
                clear_flg = true;

                break;

            #region -- 椅子を上下 --
            // Each tap flips the chair the other way and shows the text for that side: index 2
            // when upside down, index 0 when upright.
            case "St21_Up_Chair_01":

                // 椅子を裏返しているかどうか
                if (chair_01_tgl == false)
                {
                    // 椅子を裏返す
                    top_01.SetActive(false);
                    bottom_01.SetActive(true);

                    //テキストの表示
                    GimmicText("St21_Mark_01", 2);

                    // 裏返した椅子がONになった場合はTRUE
                    chair_01_tgl = true;
                }
                else
                {
                    // 椅子を表に戻す
                    top_01.SetActive(true);
                    bottom_01.SetActive(false);

                    //テキストの表示
                    GimmicText("St21_Mark_01", 0);

                    // 椅子を裏表に戻したのでFALSE
                    chair_01_tgl = false;
                }

                break;

            case "St21_Up_Chair_02":

                // 椅子を裏返しているかどうか
                if (chair_02_tgl == false)
                {
                    // 椅子を裏返す
                    top_02.SetActive(false);
                    bottom_02.SetActive(true);

                    //テキストの表示
                    GimmicText("St21_Mark_02", 2);

                    // 椅子を裏返している状態
                    chair_02_tgl = true;
                }
                else
                {
                    // 椅子を表に戻す
                    top_02.SetActive(true);
                    bottom_02.SetActive(false);

                    //テキストの表示
                    GimmicText("St21_Mark_02", 0);

                    // 椅子を裏表に戻したのでFALSE
                    chair_02_tgl = false;
                }
                break;
            #endregion

            case "St21_Picture":

                //テキストの表示
                GimmicText("St21_Picture", 0);

                break;

            case "St21_Bulb":

                //テキストの表示
                GimmicText("St21_Bulb", 0);

                //アイテム[1:電球]の取得
                Item.ItemGet(1, "st21_item_bulb", true);

                //オブジェクトの制御
                st21_bulb.SetActive(false);
                // Taking the bulb also deactivates st21_picture along with the bulb itself.
                st21_picture.SetActive(false);

                break;

            case "Com07_Ramp":

                //テキストの表示
                GimmicText("St21_Ramp", 0);

                break;

            // Only works while holding item 1 (the bulb). It consumes the bulb, shows the placed
            // object, disables the ramp collider so this runs once, and switches the small screen.
            case "St21_Ramp":

                //アイテム[1:電球]を持っていた時の処理
                if (Item.item_state.Contains("Item1") == true)
                {
                    //アイテムを無効化
                    Item.ItemDisable(1);

                    //オブジェクトの表示変更
                    st21_on_dummy.SetActive(true);
                    com07_ramp.GetComponent<Collider>().enabled = false;

                    //小画面の切替
                    Up.Close();
                    Up.Show("St21_On_Dummy", "Upscreen");

                    //テキストの表示
                    GimmicText("St21_Ramp", 4);
                }

                break;

            case "St21_On_Dummy":

                //テキストの表示
                GimmicText("St21_Ramp", 2);

                break;

            default:
                break;
        }

        if (Name.Contains("St21_Input_0"))
        {
            // St21_Input_02 leaves "2", which becomes clock index 1.
            int num;
            int.TryParse(Name.Replace("St21_Input_0", string.Empty), out num);
            InputChange(num - 1);
        }
        if (Name.Contains("St21_Pic_Btn_0"))
        {
            // St21_Pic_Btn_01 maps to index 0 and St21_Pic_Btn_02 to index 1. These indices are
            // also the characters appended to pic_num.
            int num;
            int.TryParse(Name.Replace("St21_Pic_Btn_0", string.Empty), out num);
            StartCoroutine(PicChange(num - 1));
        }
    }

    /// <summary>
    /// テキスト処理
    /// </summary>
    public override void TextActction(string eve)
    {
        base.TextActction(eve);
    }

    /// <summary>
    /// 戻るボタン
    /// </summary>
    public override void BackBtnAction()
    {
        // After the base handling, the clear sequence starts once clear_flg is set, and any
        // flipped chair is turned upright.
        base.BackBtnAction();

        // クリア時
        if (clear_flg == true)
        {
            // クリア演出
            StartCoroutine(StageClear());
        }

        //椅子の下段を表にして戻す
        if (chair_01_tgl == true)
        {
            // Restoring the upright chair on back means a chair is always upright when its view is
            // reopened.
            top_01.SetActive(true);
            bottom_01.SetActive(false);
            chair_01_tgl = false;
        }
        if (chair_02_tgl == true)
        {
            top_02.SetActive(true);
            bottom_02.SetActive(false);
            chair_02_tgl = false;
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
    /// 入力した数字の変更
    /// </summary>
    /// <param name="num"></param>
    private void InputChange(int num)
    {
        //タップ音 for Android & iOS
        AudioController.Play("st00_tenkey");

        // Position 11 wraps to 0 and the hand is set straight back to angle 0, so twelve steps
        // return it to the start.
        if (input_num[num] == 11)
        {
            input_num[num] = 0;

            //時計の針の動きを初期化
            st21_time[num].transform.localEulerAngles = new Vector3(0, 0, 0);

        }
        else
        {
            input_num[num] += 1;

            //針の動きを変更
            float time = st21_time[num].transform.localEulerAngles.z;
            // Subtracting 30 from the current z steps the hand one twelfth of a turn. Three steps
            // from 0 read as -90, which Unity reports back as 270.
            st21_time[num].transform.localEulerAngles = new Vector3(0, 0, time - 30);
        }

        // 入力の解析処理
        InputCheck();
    }

    /// <summary>
    /// 入力の解析処理
    /// </summary>
    private void InputCheck()
    {
        // 格納用変数
        string str = string.Empty;

        // 入力された数字の取得
        for (int i = 0; i < input_num.Length; i++)
        {
            // Appends each position's decimal text, so 7, 2 and 10 give "7210".
            str += input_num[i];
        }

        // 入力された数字が正解の数字と一致するかの確認
        if (str == answer_num)
        {
            // 各入力コライダーの無効化
            for (int i = 0; i < st21_input.Length; i++)
            {
                // Disabling every clock input keeps the solved positions from changing.
                st21_input[i].GetComponent<Collider>().enabled = false;
            }

            // 正解時の処理
            InputActer();
        }
    }

    /// <summary>
    /// 正解した時の処理
    /// </summary>
    private void InputActer()
    {
        //スキャン音 for Android & iOS
        AudioController.Play("st00_open");

        //テキストの表示
        GimmicText("St21_Input", 4);

        //箱のオブジェクトの制御
        st21_open.SetActive(true);
    }

    /// <summary>
    /// 絵画のボタン入力
    /// </summary>
    /// <param name="num"></param>
    /// <returns></returns>
    private IEnumerator PicChange(int num)
    {
        //タップ音 for Android & iOS
        AudioController.Play("st00_tenkey");

        //ボタンを少し暗くして離したら戻す
        st21_Pic_Btn[num].GetComponent<SpriteRenderer>().color = new Color(128 / 255f, 128 / 255f, 128 / 255f);
        // The button is dimmed for 0.1 seconds before the press is counted, so the count and any
        // check happen after this delay.
        yield return new WaitForSeconds(0.1f);
        st21_Pic_Btn[num].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1);

        //入力した回数 & 入力した数値
        pic_cnt++;
        // String concatenation appends the int as text, with null treated as empty, so pressing
        // index 1 first gives "1".
        pic_num += num;

        // 入力回数が8になった時
        if (pic_cnt == 8)
        {
            StartCoroutine(PicCheck());
        }
    }

    /// <summary>
    /// 絵画に入力した数値のチェック
    /// </summary>
    /// <returns></returns>
    private IEnumerator PicCheck()
    {
        // 入力された数値が正解した場合
        if (pic_num == pic_answer)
        {
            //スキャン音 for Android & iOS
            AudioController.Play("st00_open");

            // ボタンを無効
            st21_Pic_Btn[0].GetComponent<Collider>().enabled = false;
            // Disabling both buttons after success stops further presses from adding to pic_num.
            st21_Pic_Btn[1].GetComponent<Collider>().enabled = false;

            // 絵画の全体図を非表示
            st21_up_picture.SetActive(false);

            // テキストの表示
            GimmicText("St21_Picture", 2);

            //戻るボタンを無効
            GameManager.manager.ui.tool.btn_close.SetActive(false);
        }

        //入力された数値が不正解の場合
        else
        {
            //NG音 for Android & iOS
            AudioController.Play("st00_ng");

            //入力回数と値を初期化
            pic_cnt = 0;
            // The count and the text are cleared at once, so presses during the lockout would
            // start a new attempt. The buttons are also disabled below until the wait ends.
            pic_num = string.Empty;

            //ロック
            Screen_Lock(true);

            //入力する画面のボタンを赤くして無効化
            st21_Pic_Btn[0].GetComponent<SpriteRenderer>().color = new Color(1.0f, 0, 0);
            // The buttons turn red and stop taking taps for the one-second wait.
            st21_Pic_Btn[1].GetComponent<SpriteRenderer>().color = new Color(1.0f, 0, 0);
            st21_Pic_Btn[0].GetComponent<Collider>().enabled = false;
            st21_Pic_Btn[1].GetComponent<Collider>().enabled = false;

            //間違った時のテキスト
            GimmicText("St21_Input", 2);

            //待ち
            yield return new WaitForSeconds(1.0f);

            //ロック解除
            Screen_Lock(false);

            //テキスト表示
            GimmicText("St21_Picture", 0);

            //色とコライダーを戻す
            st21_Pic_Btn[0].GetComponent<SpriteRenderer>().color = new Color(1.0f, 1.0f, 1.0f);
            // After the wait, normal color and colliders are restored so a new eight-press attempt
            // can begin.
            st21_Pic_Btn[1].GetComponent<SpriteRenderer>().color = new Color(1.0f, 1.0f, 1.0f);
            st21_Pic_Btn[0].GetComponent<Collider>().enabled = true;
            st21_Pic_Btn[1].GetComponent<Collider>().enabled = true;
        }
    }
}
