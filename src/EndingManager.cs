/*
 * Runs the ending scene on top of the base game manager. Start waits for the base setup, shows the
 * upper screen and starts the "Ending" text script, whose events reach TextActction. An "Evidence"
 * event plays a short frame animation of the evidence sprite. A "Last" event fades to the result
 * screen and starts the closing narration, which Event_Next then steps through until the result
 * text appears.
 */
using System.Collections; 
using UnityEngine;
using UnityEngine.UI;

public class EndingManager : GameManager
{  
    public GameObject event_base;
    public GameObject event_tap;
    public UILabel event_label;
    /// <summary>
    /// Narration step from 0 to 5. Event_Next raises it only while it is below 5, so it stops at 5.
    /// </summary>
    private int event_cnt;
    public GameObject ending_evidence;
    public GameObject result;
    public GameObject result_btn;
    public GameObject result_text;

    protected override IEnumerator Start()
    {
        yield return StartCoroutine(base.Start());
        manager.upscreen.Show("Text_Up", "Upscreen");
        GimmicText("Ending", 0);
    }

    public void Event_Next()
    {
        // Each branch sets one line and advances the counter. Once the counter is 5, every further
        // call just hides the panel and shows the result text again.
        if (event_cnt == 0)
        {
            event_label.text = "こうして富岡たちの陰謀は明るみになり\n私の戦いも終わった...";
            event_cnt++;
        }
        else if (event_cnt == 1)
        {
            event_label.text = "その後、記事は飛ぶように売れた";
            event_cnt++;
        }
        else if (event_cnt == 2)
        {
            event_label.text = "ついに私の書いた記事が載ったのだ";
            event_cnt++;
        }
        else if (event_cnt == 3)
        {
            event_label.text = "私は目の前が明るく開けた心地がした";
            event_cnt++;
        }
        else if (event_cnt == 4)
        {
            event_label.text = "ようやく記者としての第一歩を\n踏み出すことができたのだから！";
            event_cnt++;
        }
        else if (event_cnt == 5)
        {
            event_base.SetActive(false);
            result_text.SetActive(true);
        }
    }

    public override void TextActction(string eve)
    {
        // Base handling runs before the ending-specific events are checked.
        base.TextActction(eve);
        if (eve == "Evidence")
        {
            StartCoroutine(Evidence_Show());
        }
        if (eve == "Last")
        {
            StartCoroutine(Result_Move());
        }
    }
    public void ResultFadeOff()
    {
        result_btn.SetActive(true);
    }
 


    //==================================================================================
    IEnumerator Result_Move()
    {
        // The blocker is switched on before the fade and is not switched off in this coroutine.
        manager.screen.gimmic_blocker.SetActive(true);
        yield return StartCoroutine(manager.effects.UIFadeOut(1.5f));
        manager.ui.tool.bottom.SetActive(false);
        result.SetActive(true);
        yield return new WaitForSeconds(1);
        yield return StartCoroutine(manager.effects.UIFadeIn(1.5f));
        event_base.SetActive(true);
        // Shows the first narration line and moves the counter from 0 to 1 once the panel is
        // active.
        Event_Next();
    }

    IEnumerator Evidence_Show()
    {
        // The screen stays locked through five half-second waits, 2.5 s in all, while frames 1 to
        // 4 are shown. The sprite is then hidden and the tap button is prepared.
        Screen_Lock(true);
        ending_evidence.GetComponent<SpriteRenderer>().enabled = true;
        yield return new WaitForSeconds(0.5f);
        ending_evidence.GetComponent<SpriteManager>().Change_Num(1);
        yield return new WaitForSeconds(0.5f);
        ending_evidence.GetComponent<SpriteManager>().Change_Num(2);
        yield return new WaitForSeconds(0.5f);
        ending_evidence.GetComponent<SpriteManager>().Change_Num(3);
        yield return new WaitForSeconds(0.5f);
        ending_evidence.GetComponent<SpriteManager>().Change_Num(4);
        yield return new WaitForSeconds(0.5f);
        ending_evidence.GetComponent<SpriteRenderer>().enabled = false;
        Screen_Lock(false);
        manager.btn.PreTapBtn();
        yield return new WaitForSeconds(1);
    }
}
