/*
 * Runs stage 16's puzzle logic on top of GameManager. Start waits for the base setup, then shows
 * the intro text in the small screen. Gimmic sends each tapped object name to its text, its item
 * pickup or its state change. Three digit dials are cycled by their Input_Btn_0n buttons and
 * checked after every tap against "921". A match locks the dials, disables the input object and
 * enables the box collider. Tapping the box shows the evidence and sets clear_flg, so the next
 * back press starts StageClear.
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
/// ステージマネージャ/Stage16
/// </summary>
public class ManagerSt16 : GameManager
{
    public GameObject[] input_sprt;                         // スプライトのオブジェクト名を格納する変数
    public GameObject st16_box, st16_input, st16_memo;      // 各箱のオブジェクトを格納する変数
    public GameObject st16_memo_dummy;                      // メモのダミーオブジェクトを格納する変数
    /// <summary>
    /// Indices 0 to 2 line up with input_sprt, the dial sprites. Every value starts at 0 and stays
    /// within 0 to 9.
    /// </summary>
    private int[] input_num = new int[3];                   // 入力された数字を格納する変数
    /// <summary>
    /// Compared with the dial values joined as decimal text, so dials reading 9, 2 and 1 give
    /// "921".
    /// </summary>
    private string answer_num = "921";                      // 正解の数字を格納する変数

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
        GimmicText("St16_Intro", 0);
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
            #region -- アイテム --
            // Picking up the memo deactivates both the memo and its dummy object, so neither can
            // be tapped again.
            case "St16_Memo":

                //テキストの表示
                GimmicText("St16_Memo", 0);

                //アイテム[1:メモ]の取得
                Item.ItemGet(1, "st16_item_memo", true);

                //オブジェクトの制御
                st16_memo.SetActive(false);
                st16_memo_dummy.SetActive(false);

                break;
            #endregion

            #region -- ヒント --
            case "Com06_Plant":

                //テキストの表示
                GimmicText("St16_Hint_01", 0);

                break;

            case "Com02_Shelf":

                //テキストの表示
                GimmicText("St16_Hint_02", 0);

                break;

            case "Com07_Mirror":

                //テキストの表示
                GimmicText("St16_Hint_03", 0);

                break;

            case "Com04_Picture":

                //テキストの表示
                GimmicText("St16_Picture", 0);

                break;

            case "St16_Hole":

                //テキストの表示
                GimmicText("St16_Hole", 0);

                break;
            #endregion

            #region -- 謎解き --
            case "St16_Input":

                //テキストの表示
                GimmicText("St16_Input", 0);

                break;

            // The box collider is only enabled by InputAfter, so this case is reached only once
            // the code is solved. Setting clear_flg here leaves the clear sequence to
            // BackBtnAction.
            case "St16_Box":

                //小画面を閉じる
                GameManager.manager.upscreen.Close();

                //小画面に証拠画像を表示
                GameManager.manager.upscreen.Show("St16_Evidence", "Upscreen");

                //テキストの表示
                GimmicText("St16_Clear", 0);

                //クリア処理の完了フラグ
                clear_flg = true;

                break;
            #endregion

            default:
                break;
        }

        //入力ボタン
        if (Name.Contains("Input_Btn_0"))
        {
            // Button names end in a 1-based number: Input_Btn_03 leaves "3", which becomes dial
            // index 2. This test runs after the switch, so these names need no case of their own.
            int num;
            int.TryParse(Name.Replace("Input_Btn_0", string.Empty), out num);
            InputChange(num - 1);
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
        // The base handler runs first. The clear sequence starts only after the box case has set
        // clear_flg.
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
    /// 入力した数字の変更
    /// </summary>
    /// <param name="num"></param>
    private void InputChange(int num)
    {
        //タップ音 for Android & iOS
        AudioController.Play("st00_tenkey");

        // 各テンキーの数値を変更
        if (input_num[num] == 9)
        {
            // Wrapping 9 back to 0 lets each dial loop through ten values in order, for example 8,
            // 9, 0, 1.
            input_num[num] = 0;
        }
        else
        {
            input_num[num] += 1;
        }

        // スプライトの数値を変更
        input_sprt[num].GetComponent<SpriteManager>().Change_Num(input_num[num]);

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
            // Each int is appended as its decimal text with no separator. With one digit per dial,
            // the result is always three characters, such as "007".
            str += input_num[i];
        }

        // 入力された数字が正解の数字と一致するかの確認
        if (str == answer_num)
        {
            // 各入力コライダーの無効化
            for (int i = 0; i < input_sprt.Length; i++)
            {
                // Turning off every dial's collider freezes the correct code, so later taps cannot
                // change it.
                input_sprt[i].GetComponent<Collider>().enabled = false;
            }

            // 正解時の処理
            InputAfter();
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
        GimmicText("St16_Input", 4);

        //箱コライダーの有効化
        st16_box.GetComponent<Collider>().enabled = true;

        //入力コライダーの無効化
        st16_input.GetComponent<Collider>().enabled = false;
    }
}
