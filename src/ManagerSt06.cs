/*
 * Runs a stage with a cloth, a dirty picture and a five-roller lock. The cloth becomes item 1, and
 * using it on the dirt consumes it and runs Dirt_Clean. Dirt_Clean fades the dirt and sets
 * clean_on, so later picture taps show the cleaned text. The rollers wrap from 9 back to 0, and
 * when they read the answer the input object is hidden and st06_close becomes tappable. Showing
 * the evidence sets clear_flg, so the next back press starts StageClear.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class ManagerSt06 : GameManager
{
    public GameObject[] input_sprt;
    public GameObject st06_cloth;
    public GameObject st06_cloth_dummy;
    public GameObject st06_dirt;
    public GameObject st06_dirt_dummy;
    /// <summary>
    /// Set at the start of cleaning, so picture taps switch to text variant 2 even while the fade
    /// is still running.
    /// </summary>
    private bool clean_on;
    public GameObject st06_input;
    public GameObject st06_close;
  
    int[] input_num = new int[5];
    /// <summary>
    /// One digit per roller. input_num starts at all zeros, so the first roller needs eight taps to
    /// reach 8.
    /// </summary>
    string answer_num = "81432";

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
            case "St06_Input":
                GimmicText("St06_Input", 0);
                break;
            case "St06_Cloth":
                st06_cloth.SetActive(false);
                st06_cloth_dummy.SetActive(false);
                im.ItemGet(1, "st06_item_cloth", true);
                GimmicText("St06_Cloth", 0);
                break;
            case "St06_Picture":
                if (clean_on)
                {
                    GimmicText("St06_Picture", 2);
                }else
                {
                    GimmicText("St06_Picture", 0);
                }
                break;
            case "St06_Up_Dirt":
                // Without item 1 this tap does nothing.
                if (im.item_state.Contains("Item1"))
                {
                    im.ItemDisable(1);
                    AudioController.Play("st06_wipe");
                    StartCoroutine(Dirt_Clean());                   
                }
                break;
            case "St06_Evidence":
                manager.upscreen.Close();
                manager.upscreen.Show("St06_Evidence", "Upscreen");
                GimmicText("St06_Clear", 0);
                clear_flg = true;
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
    }

    public override void BackBtnAction()
    {
        base.BackBtnAction();
        if (clear_flg)
        {
            StartCoroutine(StageClear());
        }
    }

    public override void BgAction(int num)
    {
        base.BgAction(num);
    }
    void InputChange(int num)
    {
        AudioController.Play("st00_tenkey");
        // Wraps 9 to 0 so each roller cycles through ten digits. The shown sprite is updated
        // before the check, so the display always matches the checked value.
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
            // Disabling every roller collider keeps the solved code from being changed.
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
        GimmicText("St01_Input", 4);
        st06_close.GetComponent<Collider>().enabled = true;
        st06_input.SetActive(false);
    }

    /// <summary>
    /// Sets clean_on first, then locks the screen while TweenAlpha fades the dirt over 1.5 seconds.
    /// Afterwards it hides the dummy, unlocks the screen and shows the follow-up text.
    /// </summary>
    IEnumerator Dirt_Clean()
    {
        clean_on = true;
        Screen_Lock(true);
        st06_dirt.GetComponent<TweenAlpha>().enabled = true;
        yield return new WaitForSeconds(1.5f);
        st06_dirt_dummy.SetActive(false);
        Screen_Lock(false);
        GimmicText("St06_Picture", 4);
    }
}
