/*
 * Runs a stage with two picture halves, a four-roller lock and a memory scene. Picture A is picked
 * up directly, while picture B appears only after the first curtain tap. Joining the halves on the
 * upper screen replaces items 1 and 2 with item 3. The rollers wrap from 9 back to 0, and once
 * they read the answer the lock disappears and st05_close becomes tappable. Tapping the evidence
 * sets evidence_tap, so the next back press plays SceneMemory, which sets clear_flg when it ends.
 * The back press after that starts StageClear.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class ManagerSt05 : GameManager
{
    public GameObject[] input_sprt;
    public GameObject st05_lock;
    public GameObject st05_close;
    public GameObject[] st05_picture;

    public GameObject st05_memory;
    public UI2DSprite _woman;
    public UISprite _woman_face;
    public UI2DSprite _villain;
    public UISprite _villain_face;

    /// <summary>
    /// Makes the curtain reveal of picture B happen only once.
    /// </summary>
    private bool curtain_tap;
    /// <summary>
    /// Set when the evidence is shown and used up by the next back press, so the memory scene plays
    /// once.
    /// </summary>
    private bool evidence_tap;
    /// <summary>
    /// Tracks which of its two tints the villain currently has, for chara_hide.
    /// </summary>
    bool tgl_hide;

    int[] input_num = new int[4];
    string answer_num = "0249";
    protected override IEnumerator Start()
    {
        yield return StartCoroutine(base.Start());
    }

    public override void Gimmic(string Name)
    {
        ItemManager im = manager.item;
        UpscreenManager up = manager.upscreen;
        base.Gimmic(Name);
        switch (Name)
        {
            case "St05_Input":
                GimmicText("St05_Input", 0);
                break;
            case "St05_Picture_A":
                st05_picture[0].SetActive(false);
                im.ItemGet(1, "st05_item_picture_a", true);
                GimmicText("St05_Picture_A", 0);
                break;
            case "St05_Picture_B":
                st05_picture[1].SetActive(false);
                im.ItemGet(2, "st05_item_picture_b", true);
                GimmicText("St05_Picture_B", 0);
                break;
            case "St05_Curtain":
                if (!curtain_tap)
                {
                    GimmicText("St05_Curtain", 0);
                    st05_picture[1].SetActive(true);
                    curtain_tap = true;
                }
                break;
            case "Up_Picture_A":
                // Joining needs the other half: tapping picture A checks for item 2, and tapping
                // picture B checks for item 1.
                if (im.item_state.Contains("Item2"))
                {
                    im.ItemDisable(1);
                    im.ItemDisable(2);
                    im.ItemGet(3, "st05_item_picture", true);
                    GimmicText("St05_Picture", 0);
                }
                break;
            case "Up_Picture_B":
                if (im.item_state.Contains("Item1"))
                {
                    im.ItemDisable(1);
                    im.ItemDisable(2);
                    im.ItemGet(3, "st05_item_picture", true);
                    GimmicText("St05_Picture", 0);
                }
                break;
            case "St05_Evidence":
                up.Close();
                manager.upscreen.Show("St05_Evidence", "Upscreen");
                evidence_tap = true;
                GimmicText("St05_Clear", 0);
                break;
            default:
                break;         
        }

        if (Name.Contains("Input_Btn_0"))
        {
            int num;
            int.TryParse(Name.Replace("Input_Btn_0", string.Empty), out num);
            InputChange(num - 1);
        }
    }

    public override void TextActction(string eve)
    {
        base.TextActction(eve);
        // A text event sent during dialogue that darkens or restores the villain.
        if(eve == "chara_hide")
        {
            chara_hide();
        }
    }

    public override void BackBtnAction()
    {
        base.BackBtnAction();
        // clear_flg is checked before evidence_tap, and SceneMemory sets clear_flg only when it
        // finishes. So the back press that starts the memory cannot also clear the stage.
        if (clear_flg)
        {
            manager.ui.tool.move.SetActive(false);
            StartCoroutine(StageClear());
        }

        if (evidence_tap)
        {
            Screen_Lock2(true);
            manager.ui.tool.top.SetActive(false);
            StartCoroutine(SceneMemory());

            evidence_tap = false;
        }
    }

    public override void BgAction(int num)
    {
        base.BgAction(num);
    }

    /// <summary>
    /// Each tap moves one roller forward from 0 to 9 with wraparound and updates its shown digit
    /// before the code is checked. Ten taps bring a roller back to where it started.
    /// </summary>
    void InputChange(int num)
    {
        AudioController.Play("st00_tenkey");
        if (input_num[num] == 9)
        {
            input_num[num] = 0;
        }else
        {
            input_num[num]++;
        }
        input_sprt[num].GetComponent<SpriteManager>().Change_Num(input_num[num]);
        InputCheck();
    }
    void InputCheck()
    {
        string input_nums = string.Empty;
        for (int i = 0; i < input_num.Length; i++)
        {
            input_nums += input_num[i];       
        }
        if (input_nums == answer_num)
        {
            for (int i = 0; i < input_sprt.Length; i++)
            {
                input_sprt[i].GetComponent<Collider>().enabled = false;
            }
            InputAfter();
        }
    }

    void InputAfter()
    {
        AudioController.Play("st00_open");
        GimmicText("St05_Input", 4);
        st05_lock.SetActive(false);
        st05_close.GetComponent<Collider>().enabled = true;
    }

    /// <summary>
    /// Fades the UI out and gives both characters the same brown tint of 150, 120, 85 out of 255.
    /// It then shows the memory, waits one second and fades back in. Only after that does it unlock
    /// the screen and show the memory text.
    /// </summary>
    IEnumerator SceneMemory()
    {
        yield return StartCoroutine(manager.effects.UIFadeOut(1f));
        _villain.color = new Color(150f / 255f, 120f / 255f, 85f / 255f);
        _villain_face.color = new Color(150f / 255f, 120f / 255f, 85f / 255f);
        _woman.color = new Color(150f / 255f, 120f / 255f, 85f / 255f);
        _woman_face.color = new Color(150f / 255f, 120f / 255f, 85f / 255f);
        st05_memory.SetActive(true);
        yield return new WaitForSeconds(1f);
        yield return StartCoroutine(manager.effects.UIFadeIn(1f));
        Screen_Lock2(false);
        manager.upscreen.Show("Text_Up", "Upscreen");
        GimmicText("St05_Memory", 0);
        clear_flg = true;
    }
    /// <summary>
    /// Switches the villain between a darker tint of 100, 80, 55 and the 150, 120, 85 tint that
    /// SceneMemory set. The woman is left unchanged.
    /// </summary>
    void chara_hide()
    {
        if (!tgl_hide)
        {
            _villain.color = new Color(100f / 255f, 80f / 255f, 55f / 255f);
            _villain_face.color = new Color(100f / 255f, 80f / 255f, 55f / 255f);
            tgl_hide = true;
        }
        else
        {
            _villain.color = new Color(150f / 255f, 120f / 255f, 85f / 255f);
            _villain_face.color = new Color(150f / 255f, 120f / 255f, 85f / 255f);
            tgl_hide = false;
        }
    }
}
