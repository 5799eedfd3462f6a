/*
 * Runs a stage with two puzzles: a four-roller lock opens a box, and a five-note piano sequence
 * shows a memo. A film item in slot 1, used on the hint, reveals the hint film. Piano taps go
 * through KeyPush, which lights the key briefly and adds its number to key_input. The sequence is
 * checked after exactly five notes, and a wrong one resets and locks the screen for a second.
 * Opening the box shows the evidence and sets clear_flg, so the next back press starts StageClear.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class ManagerSt08 : GameManager
{
    public GameObject[] input_sprt;
    public GameObject st08_box;
    public GameObject st08_input;
    public GameObject st08_film;
    public GameObject st08_memo;
    public GameObject st08_hint_film;
    public GameObject st08_hint;
    public GameObject[] st08_key;
    /// <summary>
    /// Piano notes entered so far, as 1-based key numbers. It starts as null, which concatenation
    /// treats as empty.
    /// </summary>
    string key_input;
    /// <summary>
    /// Number of notes in the current try. The sequence is checked when this reaches 5 and reset to
    /// 0 after a wrong try.
    /// </summary>
    int key_cnt;
  
    int[] input_num = new int[4];
    string answer_num = "8146";
    /// <summary>
    /// Keys are 1-based, so the melody is keys 5, 2, 4, 3, 1.
    /// </summary>
    string key_answer = "52431";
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
            case "St08_Film":
                st08_film.SetActive(false);
                im.ItemGet(1, "st08_item_film", true);
                GimmicText("St08_Film", 0);
                break;
            case "St08_Memo":
                GimmicText("St08_Memo", 0);
                break;
            case "St08_Hint":
                if (im.item_state.Contains("Item1"))
                {
                    im.ItemDisable(1);
                    st08_hint_film.SetActive(true);
                    // The hint collider is turned off once the film is placed, so it cannot be
                    // used again.
                    st08_hint.GetComponent<Collider>().enabled = false;
                    GimmicText("St08_Hint", 0);
                }else
                {
                    GimmicText("St08_Hint", 2);
                }
                break;
            case "St08_Input":
                GimmicText("St08_Input", 0);
                break;
            case "St08_Box":
                GimmicText("St08_Box", 0);
                break;
            case "St08_Up_Box":
                manager.upscreen.Close();
                manager.upscreen.Show("St08_Evidence", "Upscreen");
                GimmicText("St08_Clear", 0);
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

        // "St08_Piano_03" parses to 3, plays the sound "st08_piano_03" and lights st08_key[2].
        if (Name.Contains("St08_Piano_0"))
        {
            int num;
            int.TryParse(Name.Replace("St08_Piano_0", string.Empty), out num);
            AudioController.Play("st08_piano_0"+ num);
            StartCoroutine(KeyPush(num));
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
    /// Rollers wrap from 9 back to 0. From all zeros, "8146" takes 8, 1, 4 and 6 taps.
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
        GimmicText("St08_Input", 4);
        st08_box.GetComponent<Collider>().enabled = true;
        st08_input.GetComponent<Collider>().enabled = false;
    }
    /// <summary>
    /// Every key collider is off during the 0.1-second highlight, so a second key cannot be pressed
    /// mid-note. The note is recorded only after the keys are enabled again.
    /// </summary>
    IEnumerator KeyPush(int num)
    {
        st08_key[num - 1].GetComponent<SpriteRenderer>().enabled = true;
        for(int i=0; i<st08_key.Length; i ++)
        {
            st08_key[i].GetComponent<Collider>().enabled = false; 
        }
        yield return new WaitForSeconds(0.1f);
        st08_key[num - 1].GetComponent<SpriteRenderer>().enabled = false;
        for (int i = 0; i < st08_key.Length; i++)
        {
            st08_key[i].GetComponent<Collider>().enabled = true;
        }
        key_input += num;
        key_cnt++;
        if(key_cnt == 5)
        {
            StartCoroutine(keyCheck());
        }
    }

    /// <summary>
    /// On a match the keys are disabled and the memo is shown on the upper screen. Otherwise the
    /// entry resets, and the screen stays locked for one second between text variants 2 and 4
    /// before it is unlocked.
    /// </summary>
    IEnumerator keyCheck()
    {
        if (key_input == key_answer)
        {
            for (int i = 0; i < st08_key.Length; i++)
            {
                st08_key[i].GetComponent<Collider>().enabled = false;
            }
            st08_memo.SetActive(true);
            manager.upscreen.Close();
            manager.upscreen.Show("St08_Memo", "Upscreen");
            GimmicText("St08_Piano", 0);          
        }
        else
        {
            key_input = string.Empty;
            key_cnt = 0;
            Screen_Lock(true);
            GimmicText("St08_Piano", 2);
            yield return new WaitForSeconds(1f);
            GimmicText("St08_Piano", 4);
            Screen_Lock(false);
        }
    }
}
