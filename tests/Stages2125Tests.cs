/*
 * Plays stages 21 to 25 to a saved clear. Run expands "X*N" commands into N copies before handing
 * the list to Play, which keeps repeated dial and pattern taps short. Slot here returns an empty
 * string for an empty slot, so several slots can be concatenated and compared with "" at once.
 * Clears expects the clear screen to be hidden while the evidence is up.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Stages 21 to 25 played from load to the saved clear, and their wrong turns.</summary>
public class Stages2125Tests : PlayerTest
{
	/// <summary>Play, where "tap X*3" taps X three times.</summary>
	List<string> Run(params string[] commands)
	{
		// Each command is split at '*': "tap St21_Input_03*10" becomes ten copies of "tap
		// St21_Input_03", while a command with no '*' passes through as is; a count that is not an
		// integer makes int.Parse throw.
		return Play(commands.SelectMany(c => c.Contains('*') ? Enumerable.Repeat(c.Split('*')[0], int.Parse(c.Split('*')[1])) : new[] { c }).ToArray());
	}

	/// <summary>The item an inventory slot shows, "" when empty.</summary>
	static string Slot(int n)
	{
		UISprite s = Obj("Use_Item" + (n - 1)).GetComponent<UISprite>();
		// Unlike null, "" lets Slot(1) + Slot(3) equal "" only when both slots are empty.
		return s.enabled ? s.spriteName : "";
	}

	/// <summary>Back from the evidence brings the clear screen; its button fades, shows the joint and saves.</summary>
	void Clears(int stage)
	{
		Assert.False(Obj("Clear_Obj").activeSelf);
		Play(Back);
		ClearSaves(stage);
	}

	[Fact]
	public void St21ChairsClockPictureBulbLampEvidence()
	{
		Start("St.21");
		Assert.Equal("St21_Intro 0", Said);
		Run(Back, "tap St21_Mark_01", "tap St21_Up_Chair_01");
		Assert.Equal("St21_Mark_01 2", Said);
		// Taps per wheel are 7, 2 and 10; the solved lock turns the first wheel's collider off.
		Run(Back, "tap St21_Input", "tap St21_Input_01*7", "tap St21_Input_02*2", "tap St21_Input_03*10");
		Assert.Equal("St21_Input 4", Said);
		Assert.False(Obj("St21_Input_01").GetComponent<Collider>().enabled);
		// The picture pattern is 2, 1, 2, 2, 1, 2, 2, 1; when it completes the close-up is hidden
		// and the line becomes index 2.
		Run(Back, "tap St21_Picture", "tap St21_Pic_Btn_02", "tap St21_Pic_Btn_01", "tap St21_Pic_Btn_02*2",
			"tap St21_Pic_Btn_01", "tap St21_Pic_Btn_02*2", "tap St21_Pic_Btn_01");
		Assert.Equal("St21_Picture 2", Said);
		Assert.False(Obj("St21_Up_Picture").activeSelf);
		Run("tap St21_Bulb");
		Assert.Equal("st21_item_bulb", Slot(1));
		Run(Back, "tap Com07_Ramp");
		Assert.Equal("St21_Ramp 0", Said);
		Run(Back, Use(1), "tap St21_Ramp");
		Assert.Equal("St21_Ramp 4", Said);
		Assert.Equal("", Slot(1));
		Run("tap St21_On_Dummy");
		Assert.Equal("St21_Ramp 2", Said);
		Run(Back, "tap St21_Evidence");
		Assert.Equal("St21_Clear 0", Said);
		Clears(21);
	}

	[Fact]
	public void St22DialItemsSmokeRougeRipEvidence()
	{
		Start("St.22");
		// Tap counts 2, 1, 2, 3 solve the dial, and the fourth wheel's sprite ends on 3, matching
		// its three taps.
		Run("tap St22_Picture", "tap Input_Btn_01*2", "tap Input_Btn_02", "tap Input_Btn_03*2", "tap Input_Btn_04*3");
		Assert.Equal("St22_Input 4", Said);
		Assert.Equal("Input_Btn_04_3", Obj("Input_Btn_04").GetComponent<SpriteRenderer>().sprite.name);
		Run(Back, "tap St22_Match", Back, "tap St22_Rouge", Back, "tap St22_Mosquitocoil", Back, "tap St22_Bug");
		Assert.Equal("St22_Bug 0", Said);
		Assert.Equal(new[] { "st03_item_match", "st22_item_rouge", "st22_item_mosquitocoil" }, new[] { Slot(1), Slot(2), Slot(3) });
		// The coil from slot 3 goes on the dish before the match from slot 1; both slots empty and
		// the first bug dummy is hidden.
		Run(Back, Back, Use(3), "tap St22_Mos_Dish", Use(1), "tap St22_Mos_Dish");
		Assert.False(Obj("St22_Bug_Dummy_01").activeSelf);
		Assert.Equal("", Slot(1) + Slot(3));
		Run(Use(2), "tap St22_Mos_Dish");
		// The rouge on the dish only answers with index 2 and stays in slot 2 until the rip takes
		// it.
		Assert.Equal("St22_Rouge 2", Said);
		Run(Back, "tap St22_Doll");
		Assert.Equal("St22_Doll 0", Said);
		Run(Back, "tap St22_Up_Rip");
		Assert.Equal("St22_Up_Rip 0", Said);
		Assert.Equal("", Slot(2));
		Run(Back, "tap St22_Evidence");
		Assert.Equal("St22_Clear 0", Said);
		Clears(22);
	}

	[Fact]
	public void St23MagnetCoinsBellOrderBoxEvidence()
	{
		Start("St.23");
		Run("tap St23_Picture", Back, "tap St23_GoldFish", Back, "tap St23_Magnet", Use(1), "tap St23_Coin_01");
		Assert.Equal("St23_Coin_01 0", Said);
		Run(Back, "tap St23_Coin_02", Back, "tap St23_Coin_03", Back);
		Assert.Equal(new[] { "st23_item_coin_01", "st23_item_coin_02", "st23_item_coin_03" }, new[] { Slot(1), Slot(2), Slot(3) });
		// The coins go in the order slot 3, slot 1, slot 2; all three slots then read empty.
		Run("tap St23_Input", Use(3), "tap Input_Coin_01", Use(1), "tap Input_Coin_02", Use(2), "tap Input_Coin_03");
		Assert.Equal("St23_Input 4", Said);
		Assert.Equal("", Slot(1) + Slot(2) + Slot(3));
		Run(Back, "tap St23_Box", "tap St23_Up_Box");
		Assert.Equal("St23_Clear 0", Said);
		Clears(23);
	}

	[Fact]
	public void St24WhiskyMemoRocksCrystalDialEvidence()
	{
		Start("St.24");
		Run("tap St24_Whisky", Back, "tap St24_Memo", "tap St24_Mark");
		Assert.Equal("St24_Crystal_In 0", Said);
		Assert.Equal("st24_item_memo", Slot(2));
		Run(Back, "tap St24_Glass", Use(1), "tap St24_Up_Glass");
		Assert.Equal("St24_Glass 4", Said);
		// Rocks 2, 3, 4 in that order make the crystal, which lands in slot 1.
		Run("tap St24_Rock_02", "tap St24_Rock_03", "tap St24_Rock_04");
		Assert.Equal("St24_Crystal 0", Said);
		Assert.Equal("st24_item_crystal", Slot(1));
		Run(Back, Use(1), "tap St24_Mark");
		Assert.Equal("St24_Crystal_In 2", Said);
		Assert.Equal("St24_Window_Crystal", GameManager.manager.upscreen.now_up);
		// Button 2 gets no taps; buttons 1, 3 and 4 get 6, 4 and 3.
		Run(Back, "tap St24_Input", "tap Input_Btn_01*6", "tap Input_Btn_03*4", "tap Input_Btn_04*3");
		Assert.Equal("St24_Input 4", Said);
		Run(Back, "tap St24_Box", "tap St24_Up_Box");
		Assert.Equal("St24_Clear 0", Said);
		Clears(24);
	}

	[Fact]
	public void St25StatuesFigurineEvidenceKeyDoorThenEnding()
	{
		Start("St.25");
		Run("tap St25_Memo_01", Back, "tap St25_Memo_02", Back, "tap St25_Input", "tap Input_Btn_01*2", "tap Input_Btn_02",
			"tap Input_Btn_03*2", "tap Input_Btn_04*3");
		Assert.Equal("St25_Input 4", Said);
		Run(Back, "tap St25_Hole", "tap St25_Up_Hole", Back, "tap St25_Sleep", Back, "tap St25_Goat", Back, "tap Com08_Table");
		Assert.Equal("St25_Table 0", Said);
		Run(Back, "tap St25_Table", Use(3), "tap St25_Up_Stand");
		Assert.Equal("St25_Table 6", Said);
		Run(Back, "tap St25_Hole", "tap St25_Up_Hole", Use(4), "tap St25_Up_Open");
		Assert.Equal("St25_Hole 4", Said);
		Run(Back);
		Assert.Equal("St25_Okimono 0", Said);
		Run(Back, "tap St25_Picture", "tap St25_Up_Picture", "tap St25_Evidence");
		// Stage 25's evidence gives its own line, not the clear; the clear comes from using the
		// key from slot 3 on the door.
		Assert.Equal("St25_Evidence 0", Said);
		Run(Back, Back, Back, "tap St25_Key");
		Assert.Equal("st25_item_key", Slot(3));
		Run(Back, Use(3), "tap St25_Door");
		Assert.Equal("St25_Clear 0", Said);
		Clears(25);
		Assert.Contains("[scene] Eve.NormalEnding", Play("send \"NGUI Root\" GoNext"));
	}

	[Fact]
	public void WrongPatternsAndOrdersOpenNothingThenTheRightOneDoes()
	{
		Start("St.21");
		// Eight taps of button 1 alone leave the picture open at index 0; the right pattern
		// afterwards still closes it.
		Run(Back, "tap St21_Picture", "tap St21_Pic_Btn_01*8");
		Assert.True(Obj("St21_Up_Picture").activeSelf);
		Assert.Equal("St21_Picture 0", Said);
		Run("tap St21_Pic_Btn_02", "tap St21_Pic_Btn_01", "tap St21_Pic_Btn_02*2", "tap St21_Pic_Btn_01", "tap St21_Pic_Btn_02*2", "tap St21_Pic_Btn_01");
		Assert.False(Obj("St21_Up_Picture").activeSelf);

		Start("St.23");
		Run("tap St23_Magnet", Use(1), "tap St23_Coin_01", "tap St23_Coin_02", "tap St23_Coin_03", Back, "tap St23_Input",
			Use(1), "tap Input_Coin_01", Use(2), "tap Input_Coin_02", Use(3), "tap Input_Coin_03");
		// Coins in slot order 1, 2, 3 get index 2 and all three return to their slots, so the
		// right order can follow.
		Assert.Equal("St23_Input 2", Said);
		Assert.Equal(new[] { "st23_item_coin_01", "st23_item_coin_02", "st23_item_coin_03" }, new[] { Slot(1), Slot(2), Slot(3) });
		Run(Use(3), "tap Input_Coin_01", Use(1), "tap Input_Coin_02", Use(2), "tap Input_Coin_03");
		Assert.Equal("St23_Input 4", Said);

		Start("St.24");
		Run("tap St24_Glass", "tap St24_Rock_01", "tap St24_Rock_02", "tap St24_Rock_03");
		// Rocks 1, 2, 3 give no crystal; rocks 2, 3, 4 right after still do.
		Assert.Equal("St24_Glass 0", Said);
		Assert.Equal("", Slot(1));
		Run("tap St24_Rock_02", "tap St24_Rock_03", "tap St24_Rock_04");
		Assert.Equal("st24_item_crystal", Slot(1));
	}

	[Fact]
	public void ItemsUsedBeforeTheirTurnAreKept()
	{
		Start("St.22");
		Run("tap St22_Match", Back, "tap St22_Rouge", Back, Use(1), "tap St22_Mos_Dish");
		// The match on the dish without the coil gives St22_Dish index 0, and the rouge before the
		// doll gives index 2; both items stay held.
		Assert.Equal("St22_Dish 0", Said);
		Run(Back, Use(2), "tap St22_Up_Rip");
		Assert.Equal("St22_Up_Rip 2", Said);
		Assert.Equal("st03_item_match st22_item_rouge", Slot(1) + " " + Slot(2));

		Start("St.23");
		Run("tap St23_Coin_01");
		Assert.Equal("St23_Coin_01 2", Said);
		Assert.Equal("", Slot(1));

		Start("St.25");
		Run("tap St25_Key", Back, Use(1), "tap St25_Door");
		Assert.Equal("St25_Door 0", Said);
		Run(Back);
		// The key used before its turn opens nothing: Back brings no clear screen.
		Assert.False(Obj("Clear_Obj").activeSelf);
	}
}
