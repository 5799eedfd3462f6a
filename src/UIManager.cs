/*
 * Drives the NGUI tool, menu and hint panels of a stage. InitSetting places the upper and lower
 * tool bars from saved offsets and picks the chapter and stage sprites. MenuOn and MenuOff swap
 * the tool bars for the menu while hiding or showing ad banners. HintOn charges points for hints
 * and starts Hint_Action, and HintOff later closes the hint. Shared objects are reached through
 * GameManager.manager.
 */
using UnityEngine;
using System.Collections;


/******************************************************
 * @brief 
 * 
 * UIの管理とか
 *****************************************************/
public class UIManager : MonoBehaviour {


    [SerializeField]
    private GameObject ngui_root;   // NGUIののルート
    [SerializeField]
    private UICamera uicamera;      // フィードバック専用のUIのカメラ


    /// <summary>
    /// Serialized groups of scene references for the tool bars, the menu and the stage-number
    /// display, filled in the inspector.
    /// </summary>
    [System.Serializable]
    public struct Tool {
        public GameObject top;              // ツールの上部分
        public GameObject menu;             // ウィンドウを下から上に出すタブ
        public GameObject location;
        public GameObject bottom;           // ツールの下部分
        public GameObject move;             // 移動、回転ボタン
        public GameObject[] btn_move;       // 移動、回転ボタン
        public GameObject gimmic;
        public GameObject btn_tap;
        public GameObject btn_close;
        public GameObject serifu_frame;     // セリフのフレーム
        public GameObject serifu_label;     // セリフ表示用のラベル
        public GameObject[] name_frame;
        public GameObject[] name_label;
    };
    public Tool tool;


    [System.Serializable]
    public struct Menu {
        public GameObject obj;              // toolのメニュー
        public GameObject close;            // メニューを消すボタン
        public UILabel point;               // ポイントのラベル
        public UISprite st_num_01;          // スプライト
        public UISprite st_num_10;          // スプライト
    };
    public Menu menu;                       // メニュー


    /// <summary>
    /// Holds the same stage and chapter sprites as Menu; InitSetting writes both identically.
    /// </summary>
    [System.Serializable]
    public struct Joint {
        public GameObject obj;
        public UISprite st_num_01;          // スプライト
        public UISprite st_num_10;          // スプライト
    };
    public Joint joint;


    [System.Serializable]
    public struct Clear {
        public GameObject obj;
        public GameObject btn;
    };
    public Clear clear;


    public GameObject hint_frame;           // ヒントモード時のメニュー
    public GameObject hint_label;           // ヒントモード時のメニュー
    public GameObject hint_obj;             // ヒントモード時のメニュー
    public GameObject hint_close;           // ヒントモード時のメニュー
    public GameObject hint_tap;             // ヒントモード時のメニュー
    /// <summary>
    /// Disabled while a hint runs and enabled again one second after HintOff, through Invoke_Line.
    /// </summary>
    public Collider2D line_collider;


    /*****************************************************
     * @brief
     * 
     * 設定初期化
     ****************************************************/
    public void InitSetting() {

        // ローカル変数初期化
        int top = PlayerPrefs.GetInt("tool_top", 100);
        // Both offsets default to 100 when none have been saved.
        int bottom = PlayerPrefs.GetInt("tool_bottom", 100);
        UI2DSprite toolSprite_top = tool.top.GetComponent<UI2DSprite>();
        UI2DSprite toolSprite_bottom = tool.bottom.GetComponent<UI2DSprite>();

        // ツールの上下部分の位置調整
        toolSprite_top.topAnchor.absolute = 0 - top;
        // The top bar keeps a 400-unit span shifted down by top, and the bottom bar a 200-unit
        // span shifted up by bottom. With the defaults the top anchors are -100 and -500, and the
        // bottom anchors 300 and 100.
        toolSprite_top.bottomAnchor.absolute = -400 - top;
        toolSprite_bottom.topAnchor.absolute = 200 + bottom;
        toolSprite_bottom.bottomAnchor.absolute = 0 + bottom;


        // ローカル変数初期化
        int stage = GameManager.stage_num / 5;
        // Stages come in groups of five. Stage 7 gives stage 1 and stage2 2, showing number 02 of
        // chapter 02. Stage 10 gives 2 and 0, showing number 05 of chapter 02.
        int stage2 = GameManager.stage_num % 5;


        // 1-5もしくは6-10の時 
        if (stage2 == 0) {
            menu.st_num_01.spriteName = "menu_text_num_05";
            menu.st_num_10.spriteName = "menu_text_chapter_0" + stage;

            joint.st_num_01.spriteName = "menu_text_num_05";
            joint.st_num_10.spriteName = "menu_text_chapter_0" + stage;
        } else {
            menu.st_num_01.spriteName = "menu_text_num_0" + stage2;
            menu.st_num_10.spriteName = "menu_text_chapter_0" + (stage + 1);

            joint.st_num_01.spriteName = "menu_text_num_0" + stage2;
            joint.st_num_10.spriteName = "menu_text_chapter_0" + (stage + 1);
        }
    }

    /*****************************************************
     * @brief
     * 
     * メニューを表示する
     ****************************************************/
    public void MenuOn() {
        GameObject gimmick = GameManager.manager.screen.gimmic_blocker;

        // Banners are touched only when an AdManager instance exists; all three are hidden,
        // including the raised lower one.
        if (Singleton<AdManager>.Instance != null) {
            Singleton<AdManager>.Instance.BannerHide("上段バナー");
            Singleton<AdManager>.Instance.BannerHide("下段バナー");
            Singleton<AdManager>.Instance.BannerHide("下段バナーUP");
        }

        // The point count is read from PlayerPrefs, with 0 as the default.
        menu.point.text = "×" + PlayerPrefs.GetInt("Point", 0);

        tool.top.SetActive(false);
        tool.bottom.SetActive(false);

        gimmick.SetActive(true);

        menu.obj.SetActive(true);
    }

    /*****************************************************
     * @brief
     * 
     * メニューを閉じる
     ****************************************************/
    public void MenuOff() {
        GameObject gimmick = GameManager.manager.screen.gimmic_blocker;

        // Only the standard upper and lower banners are shown again; the raised lower banner stays
        // hidden.
        if (Singleton<AdManager>.Instance != null) {
            Singleton<AdManager>.Instance.BannerShow("上段バナー");
            Singleton<AdManager>.Instance.BannerShow("下段バナー");
        }

        menu.obj.SetActive(false);

        gimmick.SetActive(false);

        tool.top.SetActive(true);
        tool.bottom.SetActive(true);
    }

    /*****************************************************
     * @brief 
     * 
     * ヒントメニューを表示する
     ****************************************************/
    public void HintOn(string name) {
        // しあわせ
        if (name == "Btn_Hint_01") {
            // Btn_Hint_01 always plays and costs nothing.
            StartCoroutine(Hint_Action(name));
        }

        // ヒント
        if (name == "Btn_Hint_02") {
            // A hint bought once for this stage is stored as on and replays for free. Otherwise it
            // needs and spends 1 point, and with 0 points nothing happens.
            if (PlayerPrefs.GetString("Hint_St" + GameManager.stage_num, "off") == "on") {
                StartCoroutine(Hint_Action (name));
            } else if (PlayerPrefs.GetInt("Point", 0) >= 1) {
                StartCoroutine(Hint_Action (name));
                GameManager.manager.point.Change (-1);
                GameManager.manager.ui.menu.point.text = "×" + PlayerPrefs.GetInt("Point", 0);
                PlayerPrefs.SetString("Hint_St" + GameManager.stage_num, "on");
            }
        }

        // 助言
        if (name == "Btn_Hint_03") {
            // The answer works the same way, with its own stage key and a cost of 2 points.
            if (PlayerPrefs.GetString("Answer_St" + GameManager.stage_num, "off") == "on") {
                StartCoroutine(Hint_Action(name));
            }
            else if (PlayerPrefs.GetInt("Point", 0) >= 2) {
                StartCoroutine(Hint_Action(name));
                GameManager.manager.point.Change(-2);
                GameManager.manager.ui.menu.point.text = "×" + PlayerPrefs.GetInt("Point", 0);
                PlayerPrefs.SetString("Answer_St" + GameManager.stage_num, "on");
            }
        }
    }

    /*****************************************************
     * @brief 
     * 
     * ヒントメニューを閉じる
     ****************************************************/
    public void HintOff() {
        TweenAlpha tween        = GameManager.manager.character.hint.chara_body.GetComponent<TweenAlpha>();
        
        // Rewinding the alpha tween lets the next Hint_Action play it forward from its start.
        tween.ResetToBeginning();

        hint_obj.SetActive(false);

        GameManager.manager.serifu.hint_mode = false;

        GameManager.manager.ui.hint_close.SetActive(false);
        GameManager.manager.ui.hint_frame.SetActive(false);

        // The line collider comes back one second later, not at once.
        this.Invoke("Invoke_Line", 1f);
    }

    /*****************************************************
     * @brief 
     * 
     * ヒントモードのアクション
     ****************************************************/
    IEnumerator Hint_Action(string _name) {
        SerifuManager   serifu      = GameManager.manager.serifu;
        TweenAlpha      hint_tween  = GameManager.manager.character.hint.chara_body.GetComponent<TweenAlpha>();

        // The line collider stays off from here until HintOff schedules Invoke_Line.
        line_collider.enabled = false;

        hint_obj.SetActive(true);
        hint_tween.PlayForward();

        // Dialogue starts only after the 1.5 s wait for the tween.
        yield return new WaitForSeconds(1.5f);

        GameManager.manager.screen.gimmic_blocker.SetActive(true);

        // All three buttons use the stage's hint event; the button only selects the starting text
        // index: 0, 10 or 20.
        serifu.SelectEvent("hint_" + GameManager.stage_num, "hint");
        // しあわせ
        if (_name == "Btn_Hint_01") {
            serifu.TextChange(0);
        }

        // ヒント
        if (_name == "Btn_Hint_02") {
            serifu.TextChange(10);
        }

        // 助言
        if (_name == "Btn_Hint_03") {
            serifu.TextChange(20);
        }
    }


    /*****************************************************
     * @brief 
     * 
     * リワード広告開始
     ****************************************************/
    public void GoPoint() {
        // This only starts the ad; nothing here awards points.
        Singleton<AdManager>.Instance.UnityAdsShow();
    }

    /*****************************************************
     * @brief 
     * 
     * lineが見えるようにする
     ****************************************************/
    void Invoke_Line() {
        line_collider.enabled = true;
    }
}
