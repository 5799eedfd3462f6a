/*
 * Runs a stage built around a four-digit dial lock, with several room objects that only show hint
 * texts. Each digit button steps its dial through 0–9. Once the dials read the stored answer, the
 * dial colliders are disabled, the box collider is enabled and the input panel's collider is
 * disabled. Opening the box shows the evidence and sets clear_flg, and the next back-button press
 * then starts the stage-clear coroutine.
 */
#pragma warning disable 0618
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ManagerSt02 : GameManager
{

	// 入力用
	public GameObject[] input_sprt;
	public GameObject st02_box;
	public GameObject st02_input;
	private int[] input_num = new int[4];
	private string answer_num = "5284";
	
	
	protected override IEnumerator Start()
	{
		yield return StartCoroutine(base.Start());
	}

	public override void Gimmic(string Name)
	{
		base.Gimmic(Name);
		
		switch (Name)
		{
		case "St02_Box":
			GimmicText("St02_Box");
			break;
		case "St02_Input":
			GimmicText("St02_Input");
			break;
		case "St02_Up_Box":
			GameManager.manager.upscreen.Close();
			GameManager.manager.upscreen.Show("St02_Evidence", "Upscreen");
			GimmicText("St02_Clear");
			clear_flg = true;
			break;

		case "Com01_Chair":
			GimmicText("St02_Hint_01");
			break;
		case "Com03_Recorder":
			GimmicText("St02_Hint_02");
			break;
		case "Com02_Phone":
			GimmicText("St02_Hint_03");
			break;
		case "Com08_Table":
			GimmicText("St02_Hint_04");
			break;

		default:
			break;
		}
		
		
		// 入力系
		if(Name.Contains("Input_Btn_0")){
			int num;
			// Input_Btn_01 yields 1 and so dial index 0.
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
		// Wraps 9 back to 0, so each tap cycles the dial 0, 1, …, 9, 0.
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
			// Digits are appended without separators, so dials 5, 2, 8, 4 form "5284".
			sum += input_num[i];
		}
		
		if (sum == answer_num)
		{
			// Disabling every dial stops further taps from changing a solved code.
			for(int i = 0; i < input_sprt.Length; i++)
			{
				input_sprt[i].GetComponent<Collider>().enabled = false;
			}
			InputActer();
		}
	}

	private void InputActer()
	{
		AudioController.Play("st00_open");
		GimmicText("St02_Input",2);
		st02_box.GetComponent<Collider>().enabled = true;
		st02_input.GetComponent<Collider>().enabled = false;
	}
}
