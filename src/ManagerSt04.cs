/*
 * Handles this stage. Tapping the black overlay shows a text screen, and the left curtain swaps
 * st04_close_obj out for st04_open_obj. A six-key keypad must then be entered in order to unlock
 * the box. Each key press adds to input_num and input_cnt, and after the sixth press InputCheck
 * runs. A right entry enables the box collider; a wrong one flashes the keys red, clears the entry
 * and locks the screen for a short time. Opening the box shows the evidence and sets clear_flg, so
 * the next back press starts StageClear.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class ManagerSt04 : GameManager
{
    public GameObject[] input_sprt;
    /// <summary>
    /// Digits entered so far. It starts as null, which string concatenation treats as empty.
    /// </summary>
    string input_num;
    int input_cnt;
    public GameObject st04_box;
    public GameObject st04_input;
    public GameObject st04_black;
    public GameObject[] st04_open_obj;
    public GameObject[] st04_close_obj;
  
    /// <summary>
    /// Digits are zero-based key indexes, so this code is entered with keys 01, 04, 02, 03, 02, 01.
    /// </summary>
    string answer_num = "031210";
    protected override IEnumerator Start()
    {
        yield return StartCoroutine(base.Start());
    }

    public override void Gimmic(string Name)
    {
        base.Gimmic(Name);
        switch (Name)
        {
            case "St04_Black":
                manager.upscreen.Show("Text_Up", "Upscreen");
                GimmicText("St04_Curtain", 0);
                // Turning off the collider stops the overlay from showing this text again before
                // the curtain is opened.
                st04_black.GetComponent<Collider>().enabled = false;
                break;
            case "St04_Curtain_Left":
                AudioController.Play("st04_curtain");
                st04_black.SetActive(false);
                for (int i = 0; i < st04_open_obj.Length; i++)
                {
                    st04_open_obj[i].SetActive(true);
                }
                for (int i = 0; i < st04_close_obj.Length; i++)
                {
                    st04_close_obj[i].SetActive(false);
                }
                break;
            case "St04_Input":
                GimmicText("St04_Input", 0);
                break;
            case "St04_Box":
                GimmicText("St04_Box", 0);
                break;
            case "St04_Up_Box":
                manager.upscreen.Close();
                manager.upscreen.Show("St04_Evidence", "Upscreen");
                GimmicText("St04_Clear", 0);
                clear_flg = true;
                break;
            case "Com07_Mirror":
                GimmicText("St04_Mirror", 0);
                break;
            case "Com01_Chair":
                GimmicText("St02_Hint_01", 0);
                break;
            case "Com03_Recorder":
                GimmicText("St02_Hint_02", 0);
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

        if (Name.Contains("St04_Input_0"))
        {
            int num;
            int.TryParse(Name.Replace("St04_Input_0", string.Empty), out num);
            // "St04_Input_03" parses to 3 and passes index 2, which is also the digit appended to
            // the entry.
            StartCoroutine(InputChange(num - 1));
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
    /// Records the press, then greys the key for 0.1 seconds as feedback. The check starts only
    /// after that flash, once six or more presses have been counted.
    /// </summary>
    IEnumerator InputChange(int num)
    {
        AudioController.Play("st00_tenkey");
        input_cnt++;
        input_num += num;
        input_sprt[num].GetComponent<SpriteRenderer>().color = new Color(128f / 255f, 128f / 255f, 128f / 255f);
        yield return new WaitForSeconds(0.1f);
        input_sprt[num].GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f);
        if (input_cnt >= 6)
        {
            StartCoroutine(InputCheck());
        }
    }

    IEnumerator InputCheck()
    {

        if (input_num == answer_num)
        {
            for (int i = 0; i < input_sprt.Length; i++)
            {
                input_sprt[i].GetComponent<Collider>().enabled = false;
            }
            InputActer();
        }else
        {
            // On a wrong code the entry is cleared first. All keys are then disabled and tinted
            // red for 1.5 seconds with the screen locked, and afterwards they are set back to
            // white and enabled again.
            AudioController.Play("st00_ng");
            input_num = string.Empty;
            input_cnt =0;
            Screen_Lock(true);
            GimmicText("St04_Input", 4);
            for (int i = 0; i < input_sprt.Length; i++)
            {
                input_sprt[i].GetComponent<Collider>().enabled = false;
                input_sprt[i].GetComponent<SpriteRenderer>().color = new Color(255f / 255f, 128f / 255f, 128f / 255f);
            }
   
            yield return new WaitForSeconds(1.5f);
            GimmicText("St04_Input", 0);
            for (int i = 0; i < input_sprt.Length; i++)
            {
                input_sprt[i].GetComponent<Collider>().enabled = true;
                input_sprt[i].GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f);
            }
            Screen_Lock(false);
        }

    }
    /// <summary>
    /// Enables the box for tapping and turns off the keypad's own collider, so the solved pad stops
    /// responding.
    /// </summary>
    void InputActer()
    {
        AudioController.Play("st00_open");
        GimmicText("St04_Input", 2);
        st04_box.GetComponent<Collider>().enabled = true;
        st04_input.GetComponent<Collider>().enabled = false;        
    }
}
