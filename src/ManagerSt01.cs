/*
 * Runs a stage whose puzzle is a four-digit dial lock. Tapping a digit button advances that dial,
 * and when the four dials read the stored answer the dials lock, the box becomes tappable and the
 * input panel stops responding. Opening the box shows the evidence and sets clear_flg, so the next
 * back-button press starts the stage-clear coroutine. Tapped objects arrive by name through
 * Gimmic, which both shows their text and routes digit buttons to InputChange.
 */
#pragma warning disable 0618
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ManagerSt01 : GameManager{

    // 入力用
    public GameObject[] input_sprt;
    public GameObject st01_box;
    public GameObject st01_input;
    /// <summary>
    /// Holds one value per dial, each kept in 0–9, and its length must match input_sprt.
    /// </summary>
    private int[] input_num = new int[4];
    private string answer_num = "2123";

	protected override IEnumerator Start()
	{
		yield return StartCoroutine(base.Start());

		GameManager.manager.upscreen.Show("Text_Up", "Upscreen");

		GimmicText("St01_Intro");
	}
		
	public override void Gimmic(string Name)
	{
		base.Gimmic(Name);
		
		switch (Name)
		{
		case "St01_Picture":
			GimmicText("St01_Picture");
			break;
		case "St01_Box":
			GimmicText("St01_Box");
			break;
		case "St01_Input":
			GimmicText("St01_Input");
			break;
		case "St01_Up_Box":
			GameManager.manager.upscreen.Close();
			GameManager.manager.upscreen.Show("St01_Evidence", "Upscreen");
			GimmicText("St01_Clear");
			clear_flg = true;
			break;
		default:
			break;
		}
		
		// 入力系
		if(Name.Contains("Input_Btn_0")){
			int num;
			// A name such as Input_Btn_03 leaves "3", which becomes dial index 2.
			int.TryParse(Name.Replace("Input_Btn_0",string.Empty), out num);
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
		// Clear starts only after the box has been opened and the screen is then closed with the
		// back button.
		if (clear_flg){
			StartCoroutine(StageClear());
		}
	}
	
   public override void BgAction(int num)
	{
		base.BgAction(num);
	}


    // 入力
    private void InputChange(int num)
    {
        AudioController.Play("st00_tenkey");
        // Wraps 9 back to 0, so repeated taps cycle the dial 0, 1, …, 9, 0.
        if (input_num[num] == 9)
        {
            input_num[num] = 0;
        }
        else
        {
            input_num[num]++;
        }
        input_sprt[num].GetComponent<SpriteManager>().Change_Num(input_num[num]);

        InputCheck();
    }

    private void InputCheck()
    {
        string sum = string.Empty;
        for (int i = 0; i < input_num.Length; i++)
        {
            // Digits are appended without separators, so dials 2, 1, 2, 3 form "2123" and match
            // the answer.
            sum += input_num[i];
        }

        if (sum == answer_num)
        {
            for(int i = 0; i < input_sprt.Length; i++)
            {
                input_sprt[i].GetComponent<Collider>().enabled = false;
            }
            InputAfter();
        }
    }
    private void InputAfter()
    {
        AudioController.Play("st00_open");
        GimmicText("St01_Input", 4);
       st01_box.GetComponent<Collider>().enabled = true;
	   st01_input.GetComponent<Collider>().enabled = false;
    }
}
