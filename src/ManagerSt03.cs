/*
 * Runs this stage by reacting to the tapped object names passed to Gimmic. A match picked up as
 * item 1 is used on the stove, which sets match_flg and changes the later stove text. Three dials
 * turn on each tap until they read the answer, and that reveals st03_open. Tapping st03_open shows
 * the evidence and sets clear_flg, so the next back-button press starts StageClear. Dial values
 * live in input_num and are shown by rotating the matching st03_time object.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class ManagerSt03 : GameManager
{
    public GameObject[] st03_input;
    public GameObject[] st03_time;
    public GameObject st03_open;
    public GameObject st03_stove;
    public GameObject st03_stove_dummy;
    public GameObject st03_hint;
    public GameObject st03_match;
    public GameObject st03_dummy;

    /// <summary>
    /// Set once the match has been used on the stove, which switches the Com04_Stove text from
    /// variant 0 to variant 4.
    /// </summary>
    private bool match_flg;

    /// <summary>
    /// Current position of each dial, from 0 to 11, indexed the same way as st03_time and
    /// st03_input.
    /// </summary>
    int[] input_num = new int[3];
    /// <summary>
    /// Compared against the dial values joined as text. A value of 10 or 11 adds two characters, so
    /// a three-character match needs every dial on a single digit, here 6, 0 and 4.
    /// </summary>
    string answer_num = "604";
    protected override IEnumerator Start()
    {
        yield return StartCoroutine(base.Start());
    }

    public override void Gimmic(string Name)
    {
        base.Gimmic(Name);
        ItemManager im = manager.item;
        switch (Name)
        {
            case "St03_Up_Open":
                manager.upscreen.Close();
                manager.upscreen.Show("St03_Evidence", "Upscreen");
                GimmicText("St03_Clear", 0);
                clear_flg = true;
                break;
            case "St03_Up_Stove":
                // Acts only while item slot 1 is held, and St03_Match is what grants it.
                if (im.item_state.Contains("Item1"))
                {
                    GimmicText("St03_Stove", 2);
                    im.ItemDisable(1);
                    st03_stove_dummy.SetActive(false);
                    st03_stove.SetActive(false);
                    st03_hint.SetActive(true);
                    match_flg = true;
                    AudioController.Play("st03_match");
                    AudioController.Play("st03_fireplace");
                }
                break;
            case "Com04_Stove":
                if (match_flg)
                {
                    GimmicText("St03_Stove", 4);
                }else
                {
                    GimmicText("St03_Stove", 0);
                }
                break;
            case "St03_Match":
                 st03_match.SetActive(false);
                 st03_dummy.SetActive(false);
                 im.ItemGet(1, "st03_item_match", true);
                GimmicText("St03_Match", 0);
                break;
            case "Com02_Phone":
                GimmicText("St02_Hint_03", 0);
                break;
            case "Com08_Table":
                GimmicText("St02_Hint_04", 0);
                break;
            default:
                break;

        }

        // Dial taps are matched by prefix after the switch, so "St03_Input_02" leaves "2" and
        // turns dial index 1.
        if (Name.Contains("St03_Input_0"))
        {
            int num;
            int.TryParse(Name.Replace("St03_Input_0", string.Empty), out num);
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

    /// <summary>
    /// Each tap moves one dial through twelve positions, taking 30 degrees off its z angle. From 11
    /// it wraps to 0 and the angle resets, so twelve taps make a full turn. For example, six taps
    /// on a fresh dial give value 6 and an angle of -180.
    /// </summary>
    void InputChange(int num)
    {
        if (input_num[num] == 11)
        {
            input_num[num] = 0;
            st03_time[num].transform.localEulerAngles = new Vector3(0f, 0f, 0f);
        }else
        {
            input_num[num]++;
            float ang = st03_time[num].transform.localEulerAngles.z;
            st03_time[num].transform.localEulerAngles = new Vector3(0f, 0f, ang - 30f);
        }
        InputCheck();
    }
    void InputCheck()
    {
        string input_nums = string.Empty;
        for (int i = 0; i < input_num.Length; i++)
        {
            input_nums += input_num[i];       
        }
        // On a match every dial collider is disabled, so the solved code can no longer be changed.
        if (input_nums == answer_num)
        {
            for (int i = 0; i < st03_input.Length; i++)
            {
                st03_input[i].GetComponent<Collider>().enabled = false;
            }
            InputActer();
        }
    }

    void InputActer()
    {
        GimmicText("St03_Input", 2);
        st03_open.SetActive(true);
    }
}
