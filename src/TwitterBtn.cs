/*
 * Posts the saved best score to a share server, then opens a tweet composer in the browser with
 * the server's reply as the text.
 */
using UnityEngine;
using System.Collections;

public class TwitterBtn : MonoBehaviour
{

    void start()
    {

    }

    void SendTwitterBtn()
    {
        StartCoroutine(sendTwitter());
    }

    //----------------------------------------
    // ツイート送信コルーチン
    //----------------------------------------
    public IEnumerator sendTwitter()
    {
        string getMessageUrl = "http://share.example/prison/twitter/str_a.php";

        WWWForm form = new WWWForm(); //フォーム作成
        form.AddField("com", 0);
        form.AddField("point", PlayerPrefs.GetInt("MyScore"));

        WWW www = new WWW(getMessageUrl, form);
        yield return www;
        Debug.Log(www.text);
        string format = "https://twitter.com/intent/tweet?&text={0}";
        // The reply is URL-escaped so that line breaks and symbols survive inside the query
        // string.
        string url = string.Format(format, WWW.EscapeURL(www.text));
        Application.OpenURL(url);
    }
}
