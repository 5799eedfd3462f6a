/*
 * Runs stage 20, where Gimmic handles item pickups (spring, glasses, gear), a toy knocked over
 * with the spring, a gear flipped while holding the glasses, and a three-digit lock checked
 * against "334". Solving the lock enables the box, and the box's evidence sets memory_flg rather
 * than clear_flg. The next back press fades into the past scene through SceneMemory, which sets
 * clear_flg, so a further back press starts StageClear. The "chara_hide" text event toggles the
 * woman's tint through chara_hide.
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
/// ステージマネージャ/Stage20
/// </summary>
public class ManagerSt20 : GameManager
{
    public GameObject[] input_sprt;                                  // スプライトのオブジェクト名を格納する変数
    public GameObject st20_box, st20_input;                         // 各箱のオブジェクトを格納する変数
    public GameObject st20_spring, st20_glass, st20_gear;            // バネ & メガネ & 歯車のオブジェクトを格納する変数
    /// <summary>
    /// Set when the spring is used on the toy. It stops the table tap from repeating the toy text.
    /// </summary>
    private bool toy_crash;                                         // おもちゃを壊したかの有無を格納する変数
    public TweenPosition st20_toy;                                   // おもちゃのポジションを変更するための変数
    public GameObject st20_toy_dummy, st20_toy_dummy2;               // おもちゃのダミー & 倒れた後のおもちゃのオブジェクトを格納する変数
    public GameObject st20_up_gear, st20_up_glass;                   // 小画面で使う歯車 & メガネのオブジェクトを格納する変数
    /// <summary>
    /// Set while the gear is shown flipped. The next back press flips it back and clears the flag.
    /// </summary>
    private bool gear_up;                                            // 歯車を裏返したかの有無を格納する変数
    /// <summary>
    /// Raised by the evidence case and consumed by one back press, so the move to the past scene
    /// happens once.
    /// </summary>
    private bool memory_flg;                                         // 過去に遷移させるためのフラグを格納する変数
    /// <summary>
    /// Tracks which of chara_hide's two tints is current. It starts false, so the first toggle
    /// applies the darker tint.
    /// </summary>
    private bool tgl_hide;                                           // 女のON/OFF状態を格納する変数
    public UI2DSprite _woman;                                        // 女を格納する変数
    public UISprite _woman_face;                                     // 女のフェイスを格納する変数
    public GameObject st20_memory;                                   // 全体画像のオブジェクトを格納する変数
    /// <summary>
    /// Three lock digits, each cycled 0 to 9 and indexed like input_sprt.
    /// </summary>
    private int[] input_num = new int[3];                            // 入力された数値を格納する変数
    /// <summary>
    /// Matches the joined digits when the lock reads 3, 3 and 4.
    /// </summary>
    private string answer_num = "334";                               // 正解の数字を格納する変数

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
            case "St20_Box":

                //テキストの表示
                GimmicText("St20_Box", 0);

                break;

            // Unlike the other evidence cases, this sets memory_flg, so the back button opens the
            // past scene before the stage can clear.
            case "St20_Up_Box":

                //小画面を閉じる
                GameManager.manager.upscreen.Close();

                //小画面に証拠画像を表示
                GameManager.manager.upscreen.Show("St20_Evidence", "Upscreen");

                //テキストの表示
                GimmicText("St20_Clear", 0);

                //過去に遷移するためのフラグ
                memory_flg = true;

                break;

            // While item 3 (the gear) is held, tapping the lock only shows text. Otherwise the
            // small screen switches to the digit input.
            case "St20_Lock":

                //歯車を持っていた時の処理
                if (Item.item_state.Contains("Item3") == true)
                {
                    //テキストの表示
                    GimmicText("St20_Gear", 2);
                }
                else
                {
                    // 小画面を入力の画面に切り替え
                    Up.Show("St20_Input", "Upscreen");

                    //テキストの表示
                    GimmicText("St20_Input", 0);
                }

                break;
            #endregion

            #region -- アイテム --
            case "St20_Spring":

                //テキストの表示
                GimmicText("St20_Spring", 0);

                //アイテム[1:バネ]の取得
                Item.ItemGet(1, "st20_item_spring", true);

                //オブジェクトの制御
                st20_spring.SetActive(false);

                break;

            case "St20_Glass":

                //テキストの表示
                GimmicText("St20_Glass", 0);

                //アイテム[2:メガネ]の取得
                Item.ItemGet(2, "st20_item_glass", true);

                //オブジェクトの制御
                st20_glass.SetActive(false);

                break;

            case "St20_Gear":

                //テキストの表示
                GimmicText("St20_Gear", 0);

                //アイテム[3:歯車]の取得
                Item.ItemGet(3, "st20_item_gear", true);

                //オブジェクトの制御
                st20_gear.SetActive(false);

                break;
            #endregion

            #region -- おもちゃ --
            // The table text appears only until the toy has been knocked over.
            case "Com03_Table":

                //おもちゃを壊したかの有無
                if (toy_crash == false)
                {
                    //テキストの表示
                    GimmicText("St20_Toy", 0);
                }

                break;

            case "St20_Toy":

                //テキストの表示
                GimmicText("St20_Toy", 2);

                break;

            case "St20_Toy_02":

                //テキストの表示
                GimmicText("St20_Toy", 6);

                break;

            // Using the spring consumes item 1 and starts Toy_Move. Tapping without it does
            // nothing.
            case "St20_Use_Spring":

                //バネを持っていたら
                if (Item.item_state.Contains("Item1") == true)
                {
                    //アイテムを消す
                    Item.ItemDisable(1);

                    //テキストフラグをオン
                    toy_crash = true;

                    //演出
                    StartCoroutine(Toy_Move());
                }

                break;
            #endregion

            #region -- 仕掛け --
            case "St20_Up_Gear":

                //メガネを持っているか
                if (Item.item_state.Contains("Item2") == true)
                {
                    //歯車を裏返す
                    st20_up_gear.SetActive(false);
                    // Flipping needs item 2 (the glasses) and swaps the gear view for the glasses
                    // view. BackBtnAction swaps it back.
                    st20_up_glass.SetActive(true);

                    //裏返したフラグ
                    gear_up = true;

                    //テキストの表示
                    GimmicText("St20_Up_Gear", 0);
                }

                break;
            #endregion

            default:
                break;
        }

        //入力ボタン
        if (Name.Contains("Input_Btn_0"))
        {
            // Input_Btn_02 leaves "2", which becomes digit index 1. The test runs after the switch
            // for any tapped name.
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
        // The base handling runs first, then the stage-specific "chara_hide" event toggles the
        // woman's tint.
        base.TextActction(eve);

        // 女の表示 & 非表示
        if (eve == "chara_hide")
        {
            //女の制御
            chara_hide();
        }
    }

    /// <summary>
    /// 戻るボタン
    /// </summary>
    public override void BackBtnAction()
    {
        // The branches are ordered: clear_flg starts StageClear. Otherwise a pending memory_flg
        // locks the screen, hides the header and starts SceneMemory, then drops the flag so the
        // scene runs only once.
        base.BackBtnAction();

        // クリア時
        if (clear_flg == true)
        {
            // クリア演出
            StartCoroutine(StageClear());
        }
        // 過去へ遷移する際に使うフラグ
        else if (memory_flg == true)
        {
            // 画面のコライダー無効化
            Screen_Lock2(true);

            // ヘッダーの無効化
            GameManager.manager.ui.tool.top.SetActive(false);

            // 過去のシーンへ
            StartCoroutine(SceneMemory());

            // 過去へ遷移を行った為無効化
            memory_flg = false;
        }

        //歯車を裏返したフラグ
        if (gear_up == true)
        {
            //歯車を裏返したフラグ
            gear_up = false;

            //表に戻す
            st20_up_gear.SetActive(true);
            // The gear view is always restored on back, whatever branch ran above.
            st20_up_glass.SetActive(false);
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
            // Digits wrap from 9 to 0, giving ten states per position.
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
            // Builds the code text one digit at a time, for example 3, 3, 4 gives "334".
            str += input_num[i];
        }

        // 入力された数字が正解の数字と一致するかの確認
        if (str == answer_num)
        {
            // 各入力コライダーの無効化
            for (int i = 0; i < input_sprt.Length; i++)
            {
                // Locking every digit keeps the solved code fixed.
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
        GimmicText("St20_Input", 4);

        //箱コライダーの有効化
        st20_box.GetComponent<Collider>().enabled = true;

        //入力コライダーの無効化
        st20_input.GetComponent<Collider>().enabled = false;
    }

    #region -- おもちゃ --
    /// <summary>
    /// おもちゃの演出
    /// </summary>
    private IEnumerator Toy_Move()
    {
        // 小画面を閉じる
        GameManager.manager.upscreen.Back();
        // 前へ移動
        st20_toy.PlayForward();

        //テキストの表示
        GimmicText("St20_Toy", 4);

        //画面タップの無効化
        Screen_Lock(true);

        //おもちゃのダミーの制御
        st20_toy_dummy.SetActive(false);
        // Swaps the standing toy dummy for the fallen one before the wait, while the tween moves
        // the toy forward.
        st20_toy_dummy2.SetActive(true);

        //待ち
        yield return new WaitForSeconds(2.0f);

        //小画面の制御
        GameManager.manager.upscreen.Close();
        // After the 2-second wait, the small screen is reopened on the fallen toy, and tapping is
        // unlocked only after its text is set.
        GameManager.manager.upscreen.Show("St20_Toy_02", "Upscreen");

        //テキストの表示
        GimmicText("St20_Toy", 6);

        //画面タップの有効化
        Screen_Lock(false);
    }
    #endregion

    /// <summary>
    /// 過去のシーンへ
    /// </summary>
    private IEnumerator SceneMemory()
    {
        //フェードアウト
        yield return StartCoroutine(GameManager.manager.effects.UIFadeOut(1.0f));

        //女を暗くする
        _woman.color = new Color(150 / 255f, 120 / 255f, 85 / 255f);
        // SceneMemory applies the (150, 120, 85)/255 tint to both body and face behind the fade.
        // It then sets clear_flg, so the following back press clears the stage.
        _woman_face.color = new Color(150 / 255f, 120 / 255f, 85 / 255f);

        //全体画像の表示
        st20_memory.SetActive(true);

        //待ち
        yield return new WaitForSeconds(1.0f);

        //フェードイン
        yield return StartCoroutine(GameManager.manager.effects.UIFadeIn(1.0f));

        //画面タップの有効化
        Screen_Lock2(false);

        //小画面のテキストを表示
        GameManager.manager.upscreen.Show("Text_Up", "Upscreen");

        //テキストの表示
        GimmicText("St20_Memory", 0);

        //クリア処理のフラグ
        clear_flg = true;
    }

    /// <summary>
    /// 女の表示 & 非表示
    /// </summary>
    private void chara_hide()
    {
        //女を暗くする
        if (tgl_hide == false)
        {
            // Dividing by 2.55 scales to 0..1 with 100 units per 1.0: 1/2.55, 0.8/2.55 and
            // 0.55/2.55 equal (100, 80, 55)/255.
            _woman.color = new Color(1 / 2.55f, 0.8f / 2.55f, 0.55f / 2.55f);
            _woman_face.color = new Color(1 / 2.55f, 0.8f / 2.55f, 0.55f / 2.55f);

            tgl_hide = true;
        }

        //女の明るくする
        else
        {
            // The second toggle restores (150, 120, 85)/255, the same tint SceneMemory sets.
            _woman.color = new Color(150 / 255f, 120 / 255f, 85 / 255f);
            _woman_face.color = new Color(150 / 255f, 120 / 255f, 85 / 255f);

            tgl_hide = false;
        }
    }
}
