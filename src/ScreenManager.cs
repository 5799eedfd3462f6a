/*
 * Switches between the stage's screen objects, keeping one centered and active. On floor 0,
 * LeftMove and RightMove walk a ring of eight screens numbered 0 to 7 and have GameManager update
 * the location label. On floor 1, both take the index from StageStat.Stage. CenterMove flips the
 * floor and warps.
 */
using UnityEngine;
public class ScreenManager : MonoBehaviour
{
	[SerializeField] private GameObject[] screen_set;
	public GameObject gimmic_blocker;
	public Vector3 center_pos{get;set;}
	public int now_staget {get;set;}
	public int prev_staget{get;set;}
	public int floor{get;set;}

	public void InitSetting()
	{
		// Screen 0's starting position is the center that each newly active screen is moved to.
		center_pos = screen_set[0].transform.localPosition;
		now_staget = 0;
		prev_staget = 0;
	}
	private void StageMove()
	{
		// Order matters: the old screen takes the new one's position before that position is
		// overwritten. When prev and now are equal, as in StageSetUp at start, the screen ends
		// centered and active.
		screen_set[prev_staget].transform.localPosition = screen_set[now_staget].transform.localPosition;
		screen_set[now_staget].transform.localPosition = center_pos;
		screen_set[prev_staget].SetActive(false);
		screen_set[now_staget].SetActive(true);
	}

	public void StageSetUp()
	{
		this.StageWarp("Screen_01");
	}

//Transition event for each stage
	public void StageWarp(string StageName)
	{
		switch(StageName)
		{
			case "Screen_01":
				floor = 0;
				prev_staget = now_staget;
				now_staget = 0;
				StageMove();
				GameManager.manager.game.BgAction(1);
				break;
		}
	}
	public void LeftMove()
	{
		GameManager game_manager = GameManager.manager.game;
		//廊下1F
		if(floor == 0)
		{
			prev_staget = now_staget;
			switch (now_staget)
			{
				case 0:
					game_manager.BgAction(8);
					now_staget = 7;
					break;
				case 1:
					game_manager.BgAction(1);
					now_staget = 0;
					break;
				case 2:
					game_manager.BgAction(2);
					now_staget = 1;
					break;
				case 3:
					game_manager.BgAction(3);
					now_staget = 2;
					break;
				case 4:
					game_manager.BgAction(4);
					now_staget = 3;
					break;
				case 5:
					game_manager.BgAction(5);
					now_staget = 4;
					break;
				case 6:
					game_manager.BgAction(6);
					now_staget = 5;
					break;
				case 7:
					game_manager.BgAction(7);
					now_staget = 6;
					break;
				default:
					Debug.Log("Stage Load Error ----> Staget = "+now_staget);
					break;
			}
			StageMove();
		}
		//階段踊り場
		if(floor == 1)
		{
			prev_staget = StageStat.Stage.GetStageState();
			switch (now_staget)
			{
				default:
					Debug.Log("Stage Load Error ----> Staget = "+now_staget);
					break;
			}
			now_staget = StageStat.Stage.GetStageState();
			StageMove();
		}
	}
//Right Move Event
	public void RightMove()
	{
		GameManager game_manager = GameManager.manager.game;
		//廊下1F
		if(floor == 0)
		{
			prev_staget = now_staget;
			switch (now_staget)
			{
				// Moving right from 7 wraps to 0, mirroring LeftMove.
				case 0:
					game_manager.BgAction(2);
					now_staget = 1;
					break;
				case 1:
					game_manager.BgAction(3);
					now_staget = 2;
					break;
				case 2:
					game_manager.BgAction(4);
					now_staget = 3;
					break;
				case 3:
					game_manager.BgAction(5);
					now_staget = 4;
					break;
				case 4:
					game_manager.BgAction(6);
					now_staget = 5;
					break;
				case 5:
					game_manager.BgAction(7);
					now_staget = 6;
					break;
				case 6:
					game_manager.BgAction(8);
					now_staget = 7;
					break;
				case 7:
					game_manager.BgAction(1);
					now_staget = 0;
					break;
				default:
					Debug.Log("Stage Load Error ----> Staget = "+now_staget);
					break;
			}
			StageMove();
		}
		//階段踊り場
		else if(floor == 1)
		{
			prev_staget = StageStat.Stage.GetStageState();
			switch (now_staget)
			{
				default:
					Debug.Log("Stage Load Error ----> Staget = "+now_staget);
					break;
			}
			now_staget = StageStat.Stage.GetStageState();
			StageMove();
		}
	}
	public void CenterMove()
	{
		// Each call flips floor between 0 and 1 before warping.
		if(floor == 0)
		{
			floor = 1;
			this.StageWarp("Screen_05");
		}
		else if(floor == 1)
		{
			floor = 0;
			this.StageWarp("Screen_01");
		}
	}
}
