/*
 * Runs a stage where a brick hides a hole, the hole holds a coin, the coin opens a phone cover,
 * and a four-roller code unlocks a box. brick_tgl records that the brick was moved, so its tap
 * text changes. The coin becomes item 1 and is used up on the cover. The rollers wrap from 9 back
 * to 0 with no sound, and matching the answer swaps which of st01_input and st01_box can be
 * tapped. Showing the evidence sets clear_flg, so the next back press starts StageClear.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class ManagerSt07 : GameManager
{
    public GameObject[] input_sprt;
    public GameObject st01_box;
    public GameObject st01_input;
    public GameObject st07_brick;
    public GameObject st07_brick_dummy;
    public GameObject st07_hole;
    public GameObject st07_coin;
    /// <summary>
    /// Set once the brick has been moved, after which brick taps show text variant 2 instead of 0.
    /// </summary>
    private bool brick_tgl;
    public GameObject st07_cover;
  
    int[] input_num = new int[4];
    string answer_num = "2123";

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
            case "St07_Hint":
                GimmicText("St07_Hint", 0);
                break;
            case "St07_Brick":
                if (!brick_tgl)
                {
                    GimmicText("St07_Brick", 0);
                }else
                {
                    GimmicText("St07_Brick", 2);
                }    
                break;
            case "St07_Up_Brick":
                GimmicText("St07_Brick", 2);
                // Turns off the brick's collider so the move happens once, reveals the hole, and
                // sets the dummy to full white.
                st07_brick.GetComponent<Collider>().enabled = false;
                st07_hole.SetActive(true);
                st07_brick_dummy.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f);  
                brick_tgl = true;                
                break;
            case "St07_Coin":
                st07_coin.SetActive(false);
                im.ItemGet(1, "st07_item_coin", true);
                GimmicText("St07_Coin", 0);
                break;
            case "St07_Phone":
                GimmicText("St07_Phone", 0);
                break;           
            case "St07_Up_Cover":
                // Without the coin the cover stays on and text variant 4 is shown.
                if(im.item_state.Contains("Item1"))
                {
                    im.ItemDisable(1);
                    st07_cover.SetActive(false);
                    GimmicText("St07_Phone", 2);
                }else
                {
                    GimmicText("St07_Phone", 4);
                }
                break;
            case "St07_Evidence":
                manager.upscreen.Close();
                manager.upscreen.Show("St07_Evidence", "Upscreen");
                GimmicText("St07_Clear", 0);
                clear_flg = true;
                break;
            default:
                break;
        }

        // "Input_Btn_03" becomes "3" and moves roller index 2 forward.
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
    /// <summary>
    /// Roller values cycle from 0 to 9. Starting from zero, the code "2123" needs 2, 1, 2 and 3
    /// taps on rollers one to four, and whichever tap completes the match calls InputAfter.
    /// </summary>
    void InputChange(int num)
    {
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

    /// <summary>
    /// Makes the box tappable and stops the keypad from taking more taps.
    /// </summary>
    void InputAfter()
    {
        GimmicText("St01_Input", 4);
        st01_box.GetComponent<Collider>().enabled = true;
        st01_input.GetComponent<Collider>().enabled = false;
    }
}
