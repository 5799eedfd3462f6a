/*
 * Drives the stage select screen. Stage buttons unlock from saved clear flags, a button press
 * fades out and loads that stage's scene, and the next and back buttons page through the stage
 * list. Both scene changes wait for the UI fade-out before loading.
 */
using UnityEngine;
using System.Collections;

public class SelectManager : MonoBehaviour
{
	[SerializeField]
	private GameEffects fade;

    public GameObject[] StageBtn;
    public GameObject[] StageClear;
    public GameObject[] page;
    private int page_cnt = 0;

    public GameObject btn_next;
    public GameObject btn_back;

    void Start()
    {
        Singleton<AdManager>.Instance.GoodAdShow();
        StageBtn[0].SetActive(true);
        // Stage n counts as cleared when the key "StageNo"+n exists, which StageManager.StageSave
        // writes. Clearing stage n also reveals button n+1, and stage 25 has no successor.
        for (int i = 0; i < 25; i++)
        {
            if (PlayerPrefs.HasKey("StageNo" + (i + 1)))
            {
                StageClear[i].SetActive(true);
                if (i < 24)
                {
                    StageBtn[i + 1].SetActive(true);
                }
            }
        }
    }

    public void PreStageSelect(GameObject obj)
    {
        int stage_num;
        int.TryParse(obj.name.Replace("Btn_Select_", string.Empty), out stage_num); // 入力値を変えるゲームオブジェクトの名前

        AudioController.Play("btn_imp");
        StartCoroutine("StageSelect", stage_num);
    }

    private IEnumerator StageSelect(int stage_num)
    {
        // ボタンオブジェクト名の1桁目と2桁目を取り出す
        int ten = (stage_num / 10) % 10; // 10の位
		int one = (stage_num / 1) % 10; // 1の位

		yield return StartCoroutine(StageFadeOut());
		UnityEngine.SceneManagement.SceneManager.LoadScene("St."+ten+one);
        StopCoroutine("StageSelect");
    }

    public void PreGoHome()
    {
        StartCoroutine("GoHome");
        AudioController.Play("btn_imp");
    }

    private IEnumerator GoHome()
    {
		yield return StartCoroutine(StageFadeOut());
		UnityEngine.SceneManagement.SceneManager.LoadScene("Sys.Title");
    }

    public void GoPageNext()
    {
        AudioController.Play("btn_tap");
        // Pages run from 0 to 4. Back appears once past page 0 and next hides on page 4, which
        // keeps page_cnt inside the array.
        page_cnt++;
        page[page_cnt - 1].SetActive(false);
        page[page_cnt].SetActive(true);
        if (page_cnt == 1)
        {
            btn_back.SetActive(true);
        }
        if (page_cnt == 4)
        {
            btn_next.SetActive(false);
        }
    }
    public void GoPageBack()
    {
        AudioController.Play("btn_tap");
        page_cnt--;
        page[page_cnt + 1].SetActive(false);
        page[page_cnt].SetActive(true);
        // Mirrors GoPageNext: leaving page 4 restores next, and reaching page 0 hides back.
        if (page_cnt == 3)
        {
            btn_next.SetActive(true);
        }
        if (page_cnt == 0)
        {
            btn_back.SetActive(false);
        }
    }

	/// <summary>
    /// フェード中
    /// </summary>
    public IEnumerator StageFadeOut()
	{
		yield return StartCoroutine(fade.UIFadeOut(1.5f));
		StopCoroutine("StageFadeOut");
	}
}
