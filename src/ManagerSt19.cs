/*
 * Handles stage 19's taps in Gimmic by showing text for the box, stamps and picture, and by
 * stepping four digit dials. After every step the dial values are joined and compared with "1865".
 * A match disables all dials and the input object and enables the box collider. The small-screen
 * box then shows the evidence and sets clear_flg, and BackBtnAction runs StageClear on the
 * following back press.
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
/// ステージマネージャ/Stage19
/// </summary>
public class ManagerSt19 : GameManager
{
    public GameObject[] input_sprt;                            // スプライトのオブジェクト名を格納する変数
    public GameObject st19_box, st19_input;                   // 各箱のオブジェクトを格納する変数
    /// <summary>
    /// Four dial values in input_sprt order, each kept between 0 and 9 and starting at 0.
    /// </summary>
    private int[] input_num = new int[4];                      // 入力された数字を格納する変数
    /// <summary>
    /// Equal to the joined dial text when the dials read 1, 8, 6 and 5 in index order.
    /// </summary>
    private string answer_num = "1865";                        // 正解の数字を格納する変数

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
            #region -- 謎解き --
            case "St19_Box":

                //テキストの表示
                GimmicText("St19_Box", 0);

                break;

            case "St19_Input":

                //テキストの表示
                GimmicText("St19_Input", 0);

                break;

            // Only reachable after InputAfter enables the box collider. clear_flg makes the next
            // back press start the clear sequence.
            case "St19_Up_Box":

                //小画面を閉じる
                GameManager.manager.upscreen.Close();

                //小画面に証拠画像を表示
                GameManager.manager.upscreen.Show("St19_Evidence", "Upscreen");

                //テキストの表示
                GimmicText("St19_Clear", 0);

                //クリア処理の完了フラグ
                clear_flg = true;

                break;
            #endregion

            #region -- 小スタンプ --
            // The three stamp cases differ only in the text key they show.
            case "St19_Stamp_01":

                //テキストの表示
                GimmicText("St19_Stamp_01", 0);

                break;

            case "St19_Stamp_02":

                //テキストの表示
                GimmicText("St19_Stamp_02", 0);

                break;

            case "St19_Stamp_03":

                //テキストの表示
                GimmicText("St19_Stamp_03", 0);

                break;
            #endregion

            #region -- ヒント --
            case "St19_Picture":

                //テキストの表示
                GimmicText("St19_Picture", 0);

                break;
            #endregion

            default:
                break;
        }

        //入力ボタン
        if (Name.Contains("Input_Btn_0"))
        {
            // Input_Btn_04 leaves "4", which maps to dial index 3. Because the test follows the
            // switch, button names need no switch case.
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
        // StageClear is started only once clear_flg has been set by the evidence case.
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
            // Going past 9 returns the dial to 0, so a dial at 9 that is tapped once reads 0.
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
            // Appends each value's decimal text. Four single digits always give a four-character
            // string, such as "1865".
            str += input_num[i];
        }

        // 入力された数字が正解の数字と一致するかの確認
        if (str == answer_num)
        {
            // 各入力コライダーの無効化
            for (int i = 0; i < input_sprt.Length; i++)
            {
                // Disabling every dial stops taps from altering the accepted code.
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
        GimmicText("St01_Input", 4);

        //箱コライダーの有効化
        st19_box.GetComponent<Collider>().enabled = true;

        //入力コライダーの無効化
        st19_input.GetComponent<Collider>().enabled = false;
    }
}
