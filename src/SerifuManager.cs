/*
 * Selects a dialogue from one of four serialized sets by event name and steps through its entries.
 * Each line is shown in the stage or hint label, with the speaker set through CharacterManager.
 * SelectEvent picks the data and the mode. TextChange hides the tap and close buttons, shows the
 * current entry and re-shows one button after a short delay. TextProcessing advances text_cnt or
 * hint_cnt, and SetAction returns an entry's event string.
 */
using UnityEngine;

public class SerifuManager : MonoBehaviour
{
	[SerializeField] private SerifuSetting cmn;
	[SerializeField] private SerifuSetting item;
	[SerializeField] private SerifuSetting hint;
	private int hint_cnt;
	[SerializeField] private SerifuSetting stage;
	/// <summary>
	/// The selected dialogue; a name found in no set leaves the previous one in place.
	/// </summary>
	private SerifuSetting.Data data;
	public int text_cnt;
	public bool hint_mode {get;set;}
	//event name selete
	public void SelectEvent(string name,string mode = "stage")
	{
		if(mode == "stage")
		{
			this.hint_mode = false;
			for(var i = 0; i < stage.data.Length; i++)
			{
				if(stage.data[i].name == name)
				{
					data = stage.data[i];
					break;
				}
			}
		}
		else if(mode == "cmn")
		{
			this.hint_mode = false;
			// Common mode searches cmn first and falls back to the stage set.
			for(var i = 0; i < cmn.data.Length; i++)
			{
				if(cmn.data[i].name == name)
				{
					data = cmn.data[i];
					return;
				}
			}
			for(var i = 0; i < stage.data.Length; i++)
			{
				if(stage.data[i].name == name)
				{
					data = stage.data[i];
					break;
				}
			}
		}
		else if(mode == "item")
		{
			this.hint_mode = false;
			for(var i = 0; i < item.data.Length; i++)
			{
				if(item.data[i].name == name)
				{
					data = item.data[i];
					break;
				}
			}
		}
		else if(mode == "hint")
		{
			// Only hint mode routes text to the hint label and hint_cnt.
			this.hint_mode = true;
			for(var i = 0; i < hint.data.Length; i++)
			{
				if(hint.data[i].name == name)
				{
					data = hint.data[i];
					break;
				}
			}
		}
	}
   //Text change ,Position change
	public void TextChange(int num = 0)
	{
		UIManager.Tool tool =GameManager.manager.ui.tool;
		if(!this.hint_mode)
		{
			tool.btn_tap.SetActive(false);
			tool.btn_close.SetActive(false);
		}else
		{
			GameManager.manager.ui.hint_tap.SetActive(false);
			GameManager.manager.ui.hint_close.SetActive(false);
		}

		if(!this.hint_mode)
		{
			// A nonzero num jumps to that entry; 0 continues from the counter.
			if(num != 0)
			{
				text_cnt = num;
			}
		}
		else
		{
			if(num != 0)
			{
				hint_cnt = num;
			}
		}

		if(!this.hint_mode)
		{
			// A next line whose chara is End ends the dialogue: close is shown instead of tap and the
			// counter resets. Every dialogue needs such a terminator entry, or reading past the
			// end throws.
			if(data.param[text_cnt+1].chara == SerifuSetting.Character.End)
			{
				// With text_cnt 2 and entry 3 marked End, entry 2 is shown and the counter rises
				// to 3, then resets to 0. The short Invoke delay shows the button after this call
				// rather than in the same step that hid it.
				Invoke("InvokeCloseShow",0.001f);
				this.TextProcessing(text_cnt);
				text_cnt = 0;
			}
			else
			{
				Invoke("InvokeTapShow",0.001f);
				this.TextProcessing(text_cnt);
			}

		}else
		{
			if(data.param[hint_cnt+1].chara == SerifuSetting.Character.End)
			{
				Invoke("InvokeCloseShow",0.001f);
				this.TextProcessing(hint_cnt);
				hint_cnt = 0;
			}
			else
			{
				Invoke("InvokeTapShow",0.001f);
				this.TextProcessing(hint_cnt);
			}
		}
	}

	private void InvokeTapShow()
	{
		if(!this.hint_mode)
		{
			UIManager.Tool tool = GameManager.manager.ui.tool;
			tool.btn_tap.SetActive(true);
		}
		else
		{
			UIManager ui_manager = GameManager.manager.ui;
			ui_manager.hint_tap.SetActive(true);
		}
	}
	private void InvokeCloseShow()
	{
		if(!this.hint_mode)
		{
			UIManager.Tool tool = GameManager.manager.ui.tool;
			tool.btn_close.SetActive(true);
		}
		else
		{
			UIManager ui_manager = GameManager.manager.ui;
			ui_manager.hint_close.SetActive(true);
		}
	}
//generated text and change position
	private void TextProcessing(int num)
	{
		UILabel stage_element = GameManager.manager.ui.tool.serifu_label.GetComponent<UILabel>();
		UILabel hint_element = GameManager.manager.ui.hint_label.GetComponent<UILabel>();

		if(!this.hint_mode)
		{
			// Only the label for the current mode is hidden before the entry is processed.
			stage_element.enabled = false;
		}
		else
		{
			hint_element.enabled = false;
		}
		// The right layout swaps the left layout's anchor offsets.
		if(data.param[num].pos == SerifuSetting.Position.Left)
		{
			stage_element.leftAnchor.absolute = -296;
			stage_element.rightAnchor.absolute = 299;
			stage_element.ResetAndUpdateAnchors();
			stage_element.pivot = UIWidget.Pivot.Left;
		}
		else if(data.param[num].pos == SerifuSetting.Position.Right)
		{
			stage_element.leftAnchor.absolute = 299;
			stage_element.rightAnchor.absolute = -296;
			stage_element.ResetAndUpdateAnchors();
			stage_element.pivot = UIWidget.Pivot.Left;
		}
		else if(data.param[num].pos == SerifuSetting.Position.Center)
		{
			// Anchors are set only on the stage label, even in hint mode. Center uses symmetric
			// offsets and a centered pivot.
			stage_element.leftAnchor.absolute = -296;
			stage_element.rightAnchor.absolute = 296;
			stage_element.ResetAndUpdateAnchors();
			stage_element.pivot = UIWidget.Pivot.Center;
		}

		// Hint characters go to the hint label and advance hint_cnt, and other characters go to
		// the stage label and advance text_cnt. Event entries show nothing and advance neither
		// counter, so the same entry is read again next time.
		if(data.param[num].chara == SerifuSetting.Character.hint_smile || data.param[num].chara == SerifuSetting.Character.hint_star || data.param[num].chara == SerifuSetting.Character.hint_think)
		{
			string chara = data.param[num].chara.ToString();
			string pos = data.param[num].pos.ToString();
			GameManager.manager.character.CharaOn(chara,pos);
			hint_element.text = data.param[num].text;
			hint_element.enabled = true;
			hint_cnt++;
		}
		else if(data.param[num].chara ==  SerifuSetting.Character.Event)
		{
			//none
		}else
		{
			string chara = data.param[num].chara.ToString();
			string pos = data.param[num].pos.ToString();
			GameManager.manager.character.CharaOn(chara,pos);
			stage_element.text = data.param[num].text;
			stage_element.enabled = true;
			text_cnt++;
		}
	}

	public string SetAction(int num)
	{
		// 0 means the current text_cnt, so entry 0 can be requested only while the counter is 0.
		if(num == 0)
		{
			num = this.text_cnt;
		}
		string eve = string.Empty;
		try
		{
			// An out-of-range index is caught and logged, and an empty string is returned.
			eve = data.param[num].eve;
		}
		catch(System.Exception er)
		{
			Debug.Log(string.Format("指定したイベントがありません/n{0}",er.Message));
		}
		return eve;
	}
}
