/*
 * Runs the title screen. It can open a web view package, grants a one-time point change on first
 * launch, restores the saved character illustration setting, and handles the start, select,
 * illustration and package-close buttons. Start and select go through StageMove, which hides the
 * banner and plays a two-stage fade before loading the scene. The illustration toggle flips
 * between "On" and "Off" in PlayerPrefs and mirrors the setting in the character object and two
 * sprites.
 */
using UnityEngine;
using System.Collections;

public class TitleManager : MonoBehaviour
{
    public ActPackage actpackage;
    public AdEscapeBaner adbanner;
    public GameObject fade;
	public PointManager point;
    private string illust_mode;
    public UISprite btn_illust;
    public UISprite text_illust;
    public GameObject title_chara;
    public Material fade2;

    void Start()
    {
        if (actpackage.EnableDisplay())
        {
            actpackage.LoadUniWebView();
        }
	// This runs when the key is absent or "yes", and the key is then set to "no" so later launches
	// skip it.
	if (PlayerPrefs.GetString("Play_First", "yes") == "yes"){
		point.Change(9);
		PlayerPrefs.SetString("Play_First", "no");
	}
        // Values other than "On" or "Off" leave the title objects in their scene state.
        illust_mode = PlayerPrefs.GetString("CharacterView", "On");
        if (illust_mode == "Off")
        {
            title_chara.SetActive(false);
            btn_illust.spriteName = "title_btn_illust_off";
            text_illust.spriteName = "title_text_off";
        }
        else if (illust_mode == "On")
        {
            title_chara.SetActive(true);
            btn_illust.spriteName = "title_btn_illust_on";
            text_illust.spriteName = "title_text_on";
        }
    }

    public void GoStart()
    {
        AudioController.Play("btn_imp");
        StartCoroutine(StageMove("st01"));
    }
    public void GoSelect()
    {
        AudioController.Play("btn_imp");
        StartCoroutine(StageMove("select"));
    }
    public void GoIllust()
    {
        AudioController.Play("screen_up");
        IllustMode_Tgl();
    }
    public void GoPackageClose()
    {
        AudioController.Play("screen_up");
        actpackage.Close();
        adbanner.Show();
    }

    private IEnumerator StageMove(string where)
    {
        float interval = 1.0f;
        adbanner.Hide();
        fade.GetComponent<Fade>().FadeIn(interval);
        // The first wait lets the fade finish before the material swap and the color tween. The
        // second gives that tween another second before the scene loads.
        yield return new WaitForSeconds(interval);
        fade.GetComponent<FadeImage>().material = fade2;
        fade.GetComponent<uTools.uTweenColor>().enabled = true;
        yield return new WaitForSeconds(interval);

        // A key not listed here loads nothing, and the screen stays faded.
        switch (where)
        {
                // セレクト画面へ
            case "select":
                UnityEngine.SceneManagement.SceneManager.LoadScene("Sys.StageSelect");
                break;
                // タイトルへ
            case "title":
                UnityEngine.SceneManagement.SceneManager.LoadScene("Sys.Title");
                break;
                // 一章へ
            case "st01":
                UnityEngine.SceneManagement.SceneManager.LoadScene("Eve.Opening");
                break;
        }
    }

    void IllustMode_Tgl()
    {
        if (illust_mode == "On")
        {
            PlayerPrefs.SetString("CharacterView", "Off");
            // Reads back the value just written, so illust_mode matches what is stored.
            illust_mode = PlayerPrefs.GetString("CharacterView", "Off");
            title_chara.SetActive(false);
            btn_illust.spriteName = "title_btn_illust_off";
            text_illust.spriteName = "title_text_off";
        }
        else if (illust_mode == "Off")
        {
            PlayerPrefs.SetString("CharacterView", "On");
            illust_mode = PlayerPrefs.GetString("CharacterView", "On");
            title_chara.SetActive(true);
            btn_illust.spriteName = "title_btn_illust_on";
            text_illust.spriteName = "title_text_on";
        }
    }
}
