/*
 * Manages a stack of up to four close-up views. Objects under the UpScreen root are moved to a
 * fixed viewing spot when shown and back to their recorded positions when hidden. SetUpscreen,
 * called from InitSetting, must run first to record those objects. Show pushes a view, Change
 * replaces the top one, Back pops one and Close empties the stack. state counts the views in
 * multi_up, now_up and prev_up name the view on display, and the first push and the final close
 * also swap ad banners and tool buttons.
 */
using System.Collections.Generic;
using UnityEngine;


/*****************************************************
 * セリフのためのコンポーネント
 ***************************************************/
public class UpscreenManager : MonoBehaviour {

    /*****************************************************
     * @brief
     *
     * setter, getterのみ
     ****************************************************/
    public GameObject[] obj { set; get; }
    /// <summary>
    /// Original positions of obj, index for index; GimmicHide returns objects to them.
    /// </summary>
    public Vector3[] pos { set; get; }
    public string now_up { set; get; }
    public string prev_up { set; get; }
    /// <summary>
    /// Number of entries in use in multi_up, from 0 to max.
    /// </summary>
    public int state { set; get; }
    public int max { set; get; }
    public string[] multi_up { set; get; }
    /// <summary>
    /// When empty, UpscreenSerifu uses the current view's cmn event; otherwise this names a stage
    /// event.
    /// </summary>
    public string text { set; get; }


    /*****************************************************
     * @brief 
     * 
     * 初期化
     ****************************************************/
    public void InitSetting() {
        state = 0;
        max = 4;
        multi_up = new string[max];
        now_up = string.Empty;
        text = string.Empty;

        // InitSetting must run before Show so that obj and pos exist.
        SetUpscreen ();
    }

    /*****************************************************
     * @brief 
     * 
     * アップスクリーンを表示する
     ****************************************************/
    public void Show(string UpScreenName, string Situation = "Upscreen") { 
        UIManager.Tool      tool    = GameManager.manager.ui.tool;
        SerifuManager       serifu  = GameManager.manager.serifu;

        // Only the first view of a stack swaps the lower banner for its raised version (except on
        // stage 0) and replaces the move buttons with the close button and dialogue frame.
        if (state == 0) {
            if (GameManager.stage_num != 0) {
                Singleton<AdManager>.Instance.BannerHide("下段バナー");
                Singleton<AdManager>.Instance.BannerShow("下段バナーUP");
            }

            tool.btn_close.SetActive(true);
            tool.serifu_frame.SetActive(true);
            tool.move.SetActive(false);
        }

        // 表示数が最大数を超えていなければ
        if (state < max) {
            if (Situation == "Upscreen") {
                AudioController.Play("screen_up");
            } else if (Situation == "TextUp") {
                AudioController.Play("screen_up");
            } else if (Situation == "ItemUp") {
                serifu.SelectEvent(UpScreenName, "item");
                serifu.TextChange(0);
            }

            // アップエリアにオブジェクトがいなければ
            if (state == 0) {
                GimmicShow(UpScreenName);
            } 
            // アップエリアにオブジェクトがいれば
            else {
                GimmicHide(prev_up);
                GimmicShow(UpScreenName);
            }

            // The name is pushed at index state. A third view lands in multi_up[2] and state
            // becomes 3; once state is 4, further Show calls are ignored.
            now_up = UpScreenName;
            prev_up = UpScreenName;
            multi_up[state] = UpScreenName;
            state++;
        }
    }

    /*****************************************************
     * @brief 
     * 
     * アップスクリーンの中身を変える
     ****************************************************/
    public void Change(string show, string back = "non") {
        // The default back name non means hiding the view shown last. Change needs state of at
        // least 1 because it overwrites multi_up[state - 1].
        if (back == "non") { back = prev_up; }

        GimmicHide(back);
        // now_up is set after GimmicHide because hiding clears it.
        now_up = show;
        prev_up = show;
        multi_up[state - 1] = show;
        GimmicShow(show);
    }

    /*****************************************************
     * @brief 
     * 
     * ひとつ前のアップスクリーンに戻る
     ****************************************************/
    public void Back() {
        // Back does nothing in hint mode.
        if (GameManager.manager.serifu.hint_mode == false) {
            Debug.Log("UnnkoP");

            // stateが一つの時は閉じる
            if (state == 1) {
                Close();
            }
            // stateが二つ以上の時は一つ前に戻るだけ
            else {
                // With A, B, C stacked and state 3, the count drops to 2, C's slot is cleared, C
                // is hidden, and B is shown and becomes current.
                state -= 1;

                multi_up[state] = string.Empty;

                GimmicHide(prev_up);
                GimmicShow(multi_up[state - 1]);

                now_up = multi_up[state - 1];
                prev_up = multi_up[state - 1];

                GameManager.manager.game.BackBtnAction();

                // stateが0の時は文章を表す
                if (state == 0) {
                    Show("TextUp", "Upscreen");
                }

                // UpscreenSerifu reads now_up, so it is updated above before this call.
                UpscreenSerifu();
            }
        }
    }

    /*****************************************************
     * @brief 
     * 
     * アップスクリーンを閉じる
     ****************************************************/
    public void Close() {
        UIManager.Tool tool    = GameManager.manager.ui.tool;

        // In hint mode only the hint frame and close button are hidden; the stack and the shown
        // view stay.
        if (GameManager.manager.serifu.hint_mode == false) {
            if (GameManager.stage_num != 0) {
                Singleton<AdManager>.Instance.BannerHide("下段バナーUP");
                Singleton<AdManager>.Instance.BannerShow("下段バナー");
            }

            MoveBtnShow();

            tool.btn_close.SetActive(false);
            tool.serifu_frame.SetActive(false);
            tool.move.SetActive(true);

            // アップエリアのオブジェクトを消す
            GimmicHide(prev_up);

            // stateとmulti_upを初期化
            for (int i = 0; i < multi_up.Length; i++) {
                multi_up[i] = string.Empty;
            }

            now_up              = string.Empty;
            prev_up             = string.Empty;
            state               = 0;

            GameManager.manager.game.BackBtnAction();
        }
        else {
            GameManager.manager.ui.hint_close.SetActive(false);
            GameManager.manager.ui.hint_frame.SetActive(false);
        }
    }

    /*****************************************************
     * @brief 
     * 
     * 指定オブジェクトを表示する
     ****************************************************/
    void GimmicShow(string name) {
        // 表示するブジェクトは左側に表示したい
        float cam_margin_x = 3.2f;
        // Every shown view goes to world x 3.2, y 4.8 and keeps its own z. Only the first child
        // with a matching name moves, and an unknown name moves nothing.
        float cam_margin_y = 4.8f;

        for (int i = 0; i < obj.Length; i++) {            
            if (name == obj[i].name) {
                obj[i].transform.position = new Vector3(cam_margin_x, cam_margin_y, obj[i].transform.position.z);
                break;
            }
        }
    }

    /*****************************************************
     * @brief 
     * 
     * 指定オブジェクトを隠す
     ****************************************************/
    void GimmicHide(string name) {
        for (int i = 0; i < obj.Length; i++) {
            if (name == obj[i].name) {
                // obj and pos share indexes, so each object returns to the place SetUpscreen
                // recorded.
                obj[i].transform.position = pos[i];
                now_up = string.Empty;
                break;
            }
        }
    }

    /*****************************************************
     * @brief 
     * 
     * moveを表示する
     ****************************************************/
    void MoveBtnShow() {
        ScreenManager screen    = GameManager.manager.screen;
        UIManager.Tool tool     = GameManager.manager.ui.tool;

        
    }

    /*****************************************************
     * @brief
     *
     * これに接しているオブジェクトの位置を記録する
     ****************************************************/
    public void SetUpscreen() {
        GameObject UpScreen = GameObject.Find("UpScreen");
        // obj is sized by the child count of UpScreen and filled from the list the helper returns,
        // so that list must hold at least that many entries.
        obj = new GameObject[UpScreen.transform.childCount];
        pos = new Vector3[obj.Length];

        List<Transform> child = 
            UpScreen.transform.GetChildrenWithoutGrandchildren<Transform>();

        for (int i = 0; i < obj.Length; i++) {
            obj[i] = child[i].gameObject;
            pos[i] = child[i].position;
        }
    }

    /*****************************************************
     * @brief 
     * 
     * アップスクリーンしの中身のセリフを会話する
     ****************************************************/
    void UpscreenSerifu() {
        SerifuManager serifu    = GameManager.manager.serifu;

        if (text == string.Empty) {
            Debug.Log ("aaaaaaaa");
            serifu.SelectEvent(now_up, "cmn");
            serifu.TextChange (0);
        } else {
            serifu.SelectEvent(text, "stage");
            serifu.TextChange (0);
        }
    }
}
