/*
 * Plays the opening event as a sequence of lines, one per Event_Next call, beginning with the
 * first line once base setup finishes. After the last line it hides the event panel and calls
 * SceneMove with "st01".
 */
using UnityEngine;
using System.Collections;

public class OpeningManager : GameManager
{
    public GameObject event_base;
    public GameObject event_tap;
    public UILabel event_label;
    private int event_cnt = 0;

    protected override IEnumerator Start()
    {
        yield return StartCoroutine(base.Start());

        event_base.SetActive(true);
        Event_Next();
    }

    public void Event_Next()
    {
        // event_cnt picks the line and then advances. At 5 it is no longer advanced, so the final
        // branch runs again on every later call.
        if (event_cnt == 0)
        {
            event_label.text = "私は記者よ";
            event_cnt++;
        }
        else if (event_cnt == 1)
        {
            event_label.text = "事実であるならば\n悪事を見過ごすことなどできないわ";
            event_cnt++;
        }
        else if (event_cnt == 2)
        {
            event_label.text = "さあ、すべて聞かせてくださるかしら？";
            event_cnt++;
        }
        else if (event_cnt == 3)
        {
            event_label.text = "あなた…政治家と癒着して事業を拡大し、\n金をせしめているんでしょう！";
            event_cnt++;
        }
        else if (event_cnt == 4)
        {
            event_label.text = "さあ、答えなさい！…";
            event_cnt++;
        }
        else if (event_cnt == 5)
        {
            event_base.SetActive(false);
            StartCoroutine(SceneMove("st01"));
        }
    }
}
