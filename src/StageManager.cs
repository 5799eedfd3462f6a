/*
 * Keeps the current stage number, parsed from the loaded scene name. It can save a clear to
 * PlayerPrefs and move to the retry, next, select, result or title scene according to a numeric
 * code.
 */
using UnityEngine;

public class StageManager : MonoBehaviour
{

    public int StageNo;
    public bool TitleSetFlg = false;
    public bool SelectStageSetFlg = false;

    private GameObject AdIcon1;
    private GameObject AdIcon2;
    private GameObject AdEscapeIcon;
    AdManager AM;


    void Awake() {
        DontDestroyOnLoad(this);
        // Drops the first two characters, so scene "st05" gives 5; the name must carry a number
        // from its third character on.
        StageNo = int.Parse(Application.loadedLevelName.Substring(2));
        Debug.Log("StageNo===" + StageNo);

    }

    // Use this for initialization
    void Start() {

    }

    void StageSave()
    {
        // "StageNo" holds the last cleared stage, "StageNo"+n marks stage n as cleared for the
        // select screen, and "MyScore" keeps the highest stage cleared.
        PlayerPrefs.SetInt("StageNo", StageNo);
        PlayerPrefs.SetInt("StageNo" + StageNo, StageNo);
        if (!PlayerPrefs.HasKey("MyScore") || StageNo > PlayerPrefs.GetInt("MyScore"))
        {
            PlayerPrefs.SetInt("MyScore", StageNo);
        }
        Debug.Log("StageNo" + StageNo);
        PlayerPrefs.SetString("ClearStage" + StageNo, "Clear");
        Debug.Log("StageNo" + StageNo + "ClearStage" + PlayerPrefs.GetString("ClearStage" + StageNo));
    }

    void SceneMove(int ClearNum)
    {
        //リトライ
        if (ClearNum == 1)
        {
            // Single-digit stages get a leading zero, so stage 3 reloads "st03".
            if (StageNo < 10)
            {
                Application.LoadLevel("st0" + StageNo);
            }
            else
            {
                Application.LoadLevel("st" + StageNo);
            }
        }
        //ネクスト
        if (ClearNum == 2)
        {
            // Stage 25 leads to the ending; otherwise stage 8 moves to "st09" and stage 9 to
            // "st10".
            if (StageNo == 25)
            {
                Application.LoadLevel("HappyEnd");
            }
            else if (StageNo < 9)
            {
                Application.LoadLevel("st0" + (StageNo + 1));
            }
            else
            {
                Application.LoadLevel("st" + (StageNo + 1));
            }
        }
        //SelectStage
        if (ClearNum == 3)
        {
            Application.LoadLevel("Sys.StageSelect");
        }
        //Result
        if (ClearNum == 4)
        {
            Application.LoadLevel("Result");
        }
        //title
        if (ClearNum == 5)
        {
            Application.LoadLevel("Sys.Title");
        }
    }

    void TitleSet()
    {
        TitleSetFlg = true;
    }
    void StageSelectSet()
    {
        SelectStageSetFlg = true;
    }

    void StageMove(string which)
    {
        Destroy(this);
    }

}
