/*
 * Keeps the five-slot item bar. ItemGet fills the first hidden slot with a picked-up sprite and
 * records its item number in box_state. A tap on a slot goes through Push, ItemUse and
 * SingleItemSelect. Repeated taps on one slot cycle it from selected ("ItemN_use") to shown in the
 * upscreen ("ItemN_up") to cleared. ItemDisable empties every slot holding a given number.
 */
using UnityEngine;
using System.Collections.Generic;
public class ItemManager : MonoBehaviour
{
	[SerializeField]
	private GameObject[] use_item;
	[SerializeField]
	private GameObject[] use_focus;
	/// <summary>
	/// ItemUse handles only mode 0, single selection.
	/// </summary>
	private int ItemSelectMode = 0;
	/// <summary>
	/// 1-based frame of the last selected slot; 0 means none is selected.
	/// </summary>
	private int pre_state;
	private int item_cnt;
	private List<string> item_sprt = new List<string>();
	/// <summary>
	/// Item number per slot, indexed from 0; the loops below assume five slots.
	/// </summary>
	private int[] box_state = new int[5];
	public string item_state{get;set;}
	public bool itemup_flg{get;set;}

	public void InitSetting()
	{
		item_state= string.Empty;
	}
	public void Push(GameObject obj)
	{
		int num;
		// A name like "Use_Item2" gives 2, so ItemUse gets frame 3. A name that does not parse
		// leaves num at 0, which selects frame 1.
		int.TryParse(obj.name.Replace("Use_Item", string.Empty ), out num);
		ItemUse(num+1);
	}

	public void ItemGet(int num,string name,bool mode = true)
	{
		item_sprt.Add(name);
		item_cnt++;
		UpscreenManager up = GameManager.manager.upscreen;
		for(var i = 0; i < use_item.Length; i++)
		{
			UISprite item =use_item[i].GetComponent<UISprite>();
			// Takes the first slot whose sprite is hidden. If every slot is full, the item is
			// still counted but shown nowhere.
			if(!item.enabled && i<use_item.Length)
			{
				item.enabled = true;
				item.spriteName = name;
				box_state[i] = num;
				this.ItemResize(item);
				break;
			}
		}
		if(mode)
		{
			AudioController.Play("item_get");
			// Both closes run before the item view opens. A false mode adds the item without sound
			// or view.
			up.Close();up.Close();
			up.Show(name,"ItemItemUp");
		}
	}

	private void ItemResize(UISprite item_uisprt)
	{
		// The sprite is reset to its native size, then its longer side is set to 56 with the
		// aspect ratio based on that side. The aspect is then freed so later resizes are
		// unconstrained.
		item_uisprt.height = 1;
		item_uisprt.width = 1;
		item_uisprt.MakePixelPerfect();
		float vec_y = item_uisprt.localSize.y;
		float vec_x = item_uisprt.localSize.x;

		if(vec_y > vec_x)
		{
			item_uisprt.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
			item_uisprt.height = 56;
			item_uisprt.keepAspectRatio = UIWidget.AspectRatioSource.Free;
		}
		else
		{
			item_uisprt.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
			item_uisprt.width = 56;
			item_uisprt.keepAspectRatio = UIWidget.AspectRatioSource.Free;
		}
	}

	public void ItemUse(int UseItemNum)
	{
		if(ItemSelectMode == 0)
		{
			SingleItemSelect(UseItemNum);
		}
	}

	private void SingleItemSelect(int ItemFrame)
	{
		UpscreenManager upmanager = GameManager.manager.upscreen;
		UISprite focus_uisprt = use_focus[ItemFrame-1].GetComponent<UISprite>();
		UISprite item_uisprt = use_item[ItemFrame-1].GetComponent<UISprite>();

		//新しいシングル選択
		if(pre_state != ItemFrame)
		{
			AudioController.Play("item_select");
			ItemSelectReset(ItemFrame);
			focus_uisprt.spriteName = "tool_item_on";
			Debug.Log(focus_uisprt.enabled);
			item_state = "Item"+box_state[ItemFrame-1]+"_use";
			pre_state = ItemFrame;
		}
		//枠だけ選択中のアイテムをUP
		else if(item_state.Contains("_use") && pre_state == ItemFrame)
		{
			string up_item_name = item_uisprt.GetAtlasSprite().name;
			upmanager.Close();
		   Debug.Log("up_item_name:"+up_item_name);
		   upmanager.Show(up_item_name,"ItemUp");
		   ItemSelectReset(ItemFrame);
		   focus_uisprt.spriteName = "tool_item_on";
		   item_state = "Item"+box_state[ItemFrame-1]+"_up";
		   pre_state = ItemFrame;
		}
		//同じ場所を押すかUPScreneに障害物があれば選択解除
		else if(item_state.Contains("_up") && pre_state == ItemFrame || upmanager.state<3)
		{
			AudioController.Play("item_select");
			ItemSelectReset(ItemFrame);
			pre_state = 0;
		}
	}

	private void ItemSelectReset(int framenum)
	{
		// Clears item_state and turns all five focus frames off; framenum is not read.
		item_state = string.Empty;
		for(int i=0; i<5; i++)
		{
			var focus_uisprt = use_focus[i].GetComponent<UISprite>();
			focus_uisprt.spriteName = "tool_item_off";
		}
	}

	public void ItemDisable(int num)
	{
		for(var i = 0; i < 5; i++)
		{
			// Every slot holding the number is emptied, so duplicate items all go at once.
			if(box_state[i] == num)
			{
				UISprite item = use_item[i].GetComponent<UISprite>();
				var focus_uisprt = use_focus[i].GetComponent<UISprite>();
				item.enabled = false;
				focus_uisprt.spriteName ="tool_item_off";
				item_state = string.Empty;
				pre_state = 0;
			}
		}
	}

	public void ActiveFalse()
	{
		for(var i = 0; i < use_item.Length; i++)
		{
			UISprite item =use_item[i].GetComponent<UISprite>();
			item.enabled = false;
		}
	}
}
