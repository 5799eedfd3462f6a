/*
 * Plays stages 16 to 20 with every Back acting as the close button, since Load sets close mode
 * right after Start. Says pairs a Back with one tap and checks the line that follows.
 * BoxGivesEvidence and Evidence check the evidence and the clear line. Saved presses the close
 * button once more before ClearSaves. Pins builds the command list that stage 18's pin lock needs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>St.16 to St.20, each played from its load to its clear as a player would.</summary>
public class Stages1620Tests : PlayerTest
{
	/// <summary>Loads the stage past its fade; the close button closes every close-up.</summary>
	void Load(string scene)
	{
		Start(scene);
		Play("send \"NGUI Root\" set_close_mode True");
	}

	/// <summary>St18: takes a pin from slots 1, 3, 4, 5 in turn and places it on each button.</summary>
	static string[] Pins(params int[] buttons)
	{
		// The i-th button gets the pin from slot {1, 3, 4, 5}[i]: Pins(5, 8, 10, 16) yields Push
		// Use_Item0 then tap Input_Btn_05, Push Use_Item2 then Input_Btn_08, and so on to
		// Use_Item4 and Input_Btn_16; a fifth button would index past the four-entry table and
		// throw.
		return buttons.SelectMany((b, i) => new[] { "send Item_Frame Push Use_Item" + new[] { 0, 2, 3, 4 }[i], "tap Input_Btn_" + b.ToString("00") }).ToArray();
	}

	void Evidence(int n)
	{
		// The evidence's world position is compared with (3.2, 4.8, 0) together with the stage's
		// clear line.
		Assert.Equal(new Vector3(3.2f, 4.8f, 0), Obj("St" + n + "_Evidence").transform.position);
		Assert.Equal("St" + n + "_Clear 0", Said);
	}

	/// <summary>The box that the code unlocked says its line; the box inside gives the evidence.</summary>
	void BoxGivesEvidence(int n)
	{
		Says("St" + n + "_Box", "St" + n + "_Box 0");
		Play("tap St" + n + "_Up_Box");
		Evidence(n);
	}

	/// <summary>The close button runs StageClear; the clear screen's button fades and saves.</summary>
	void Saved(int n)
	{
		Play(Back);
		ClearSaves(n);
	}

	void Says(string tap, string text)
	{
		// Every check starts with Back, so the previous close-up is closed before the tap.
		Play(Back, "tap " + tap);
		Assert.Equal(text, Said);
	}

	[Fact]
	public void St16IntroHintsMemoDialsBox()
	{
		Load("St.16");
		Assert.Equal("St16_Intro 0", Said);
		Says("Com06_Plant", "St16_Hint_01 0");
		Says("Com02_Shelf", "St16_Hint_02 0");
		Says("Com07_Mirror", "St16_Hint_03 0");
		Says("Com04_Picture", "St16_Picture 0");
		Says("St16_Hole", "St16_Hole 0");
		Says("St16_Memo", "St16_Memo 0");
		Assert.False(Obj("St16_Memo_Dummy").activeSelf);
		// Pushing slot 1 twice shows the held memo's own line, index 0.
		Play("send Item_Frame Push Use_Item0", "send Item_Frame Push Use_Item0");
		Assert.Equal("st16_item_memo 0", Said);
		Says("St16_Input", "St16_Input 0");
		Play(Dials(9, 2, 1));
		Assert.Equal("St16_Input 4", Said);
		Assert.Equal("Input_Btn_01_9", Obj("Input_Btn_01").GetComponent<SpriteRenderer>().sprite.name);
		Play(Back, "tap St16_Box");
		Evidence(16);
		Saved(16);
	}

	[Fact]
	public void St17BoxMemoDialsUpBox()
	{
		Load("St.17");
		Says("St17_Memo", "St17_Memo 0");
		Says("St17_Input", "St17_Input 0");
		Play(Dials(6, 8));
		Assert.Equal("St17_Input 4", Said);
		BoxGivesEvidence(17);
		Saved(17);
	}

	[Fact]
	public void St18ClockStoolMemoPinsBox()
	{
		Load("St.18");
		Says("Com03_Clock", "St18_Clock 0");
		Says("St18_Stool", "St18_Stool 0");
		Says("St18_Memo", "St18_Memo 0");
		Assert.False(Obj("St18_Open").activeSelf || Obj("St18_Open_Dummy").activeSelf);
		Says("Com03_Clock", "Com03_Clock 0");
		Play(Back, "send Item_Frame Push Use_Item0", "tap St18_Stool_Use");
		Assert.False(Obj("Use_Item0").GetComponent<UISprite>().enabled);
		Says("St18_Pin", "St18_Pin 0");
		// Four of the five slots, Use_Item0 to Use_Item4, must hold the pin; Pins later spends
		// them from slots 1, 3, 4 and 5.
		Assert.Equal(4, Enumerable.Range(1, 5).Count(i => Obj("Use_Item" + (i - 1)).GetComponent<UISprite>().spriteName == "st18_item_pin"));
		Says("St18_Input", "St18_Input 0");
		Play(Pins(5, 8, 10, 16));
		Assert.Equal("St18_Input 4", Said);
		BoxGivesEvidence(18);
		Saved(18);
	}

	[Fact]
	public void St19PictureStampsDialsUpBox()
	{
		Load("St.19");
		Says("St19_Picture", "St19_Picture 0");
		Says("St19_Stamp_01", "St19_Stamp_01 0");
		Says("St19_Stamp_02", "St19_Stamp_02 0");
		Says("St19_Stamp_03", "St19_Stamp_03 0");
		Says("St19_Input", "St19_Input 0");
		Play(Dials(1, 8, 6, 5));
		Assert.Equal("St01_Input 4", Said);
		BoxGivesEvidence(19);
		Saved(19);
	}

	[Fact]
	public void St20ToyItemsGearLockFlashback()
	{
		Load("St.20");
		Says("Com03_Table", "St20_Toy 0");
		Says("St20_Toy", "St20_Toy 2");
		Says("St20_Spring", "St20_Spring 0");
		Says("St20_Glass", "St20_Glass 0");
		Says("St20_Gear", "St20_Gear 0");
		Play(Back, "tap St20_Toy", "send Item_Frame Push Use_Item0", "tap St20_Use_Spring");
		// With the spring in hand the toy answers with index 6, and the second toy dummy replaces
		// the first.
		Assert.Equal("St20_Toy 6", Said);
		Assert.True(Obj("St20_Toy_Dummy2").activeSelf && !Obj("St20_Toy_Dummy").activeSelf);
		Says("Com03_Table", "Com03_Table 0");
		Says("St20_Toy_02", "St20_Toy 6");
		Play(Back, "send Item_Frame Push Use_Item2", "send Item_Frame Push Use_Item2");
		Assert.Equal("st20_item_gear 0", Said);
		Play("send Item_Frame Push Use_Item1", "tap St20_Up_Gear");
		Assert.Equal("St20_Up_Gear 0", Said);
		// Placing the gear from slot 2 shows St20_Up_Glass, and the Back after it hides it again.
		Assert.True(Obj("St20_Up_Glass").activeSelf);
		Play(Back);
		Assert.False(Obj("St20_Up_Glass").activeSelf);
		Says("St20_Lock", "St20_Input 0");
		Play(Dials(3, 3, 4));
		Assert.Equal("St20_Input 4", Said);
		BoxGivesEvidence(20);
		Play(Back);
		// Back from the evidence hides Tool_Top and starts the memory lines before the clear.
		Assert.False(Obj("Tool_Top").activeSelf);
		Assert.Equal("St20_Memory 0", Said);
		Play("send \"NGUI Root\" PreTapBtn");
		Assert.Equal("St20_Memory 1", Said);
		// Dividing by 2.55 puts the colour on a 0 to 255 scale: 1/2.55 is 100/255, about 0.392,
		// and 0.8/2.55 is 80/255.
		Assert.Equal(new Color(1 / 2.55f, 0.8f / 2.55f, 0.55f / 2.55f), Obj("Woman").GetComponent<UI2DSprite>().color);
		Saved(20);
	}

	/// <summary>A wrong code or pin set opens nothing; an item not held or not in hand does nothing.</summary>
	[Fact]
	public void WrongCodesAndItemsNotInHandOpenNothing()
	{
		Load("St.16");
		Play(Back, "tap St16_Input");
		Play(Dials(9, 2));
		// Two values of the three used on the solved path open nothing: the box tap yields no
		// St16_Box line.
		Assert.DoesNotContain("St16_Box", Play("tap St16_Box"));
		Assert.True(Obj("Input_Btn_01").GetComponent<BoxCollider>().enabled);

		Load("St.18");
		Says("St18_Pin", "St18_Pin 2");
		Says("St18_Stool", "St18_Stool 0");
		Says("St18_Memo", "St18_Memo 0");
		Says("St18_Input", "St18_Input 0");
		Play("tap Input_Btn_05");
		// A button tapped with no pin in hand answers with index 6 and keeps its collider.
		Assert.Equal("St18_Input 6", Said);
		Assert.True(Obj("Input_Btn_05").GetComponent<BoxCollider>().enabled);
		Play(Back, "send Item_Frame Push Use_Item0", "tap St18_Pin", "tap St18_Pin", "tap St18_Input");
		Assert.Contains("[sound] st00_ng", Play(Pins(1, 2, 3, 4)));
		Assert.Equal("St18_Input 0", Said);
		// After the wrong set, slots 1, 3, 4 and 5 show their pins again and the blocker is
		// inactive.
		Assert.All(new[] { 1, 3, 4, 5 }, i => Assert.True(Obj("Use_Item" + (i - 1)).GetComponent<UISprite>().enabled));
		Assert.True(Obj("Input_Btn_01").GetComponent<BoxCollider>().enabled && !Obj("Gimmic_Blocker").activeSelf);

		Load("St.20");
		Play(Back, "tap St20_Use_Spring", "tap St20_Up_Gear");
		Assert.False(Obj("St20_Toy_Dummy2").activeSelf || Obj("St20_Up_Glass").activeSelf);
		Says("St20_Gear", "St20_Gear 0");
		Play(Back, "send Item_Frame Push Use_Item0", "tap St20_Lock");
		// Pushing slot 1 before the lock gives St20_Gear index 2 instead of opening it.
		Assert.Equal("St20_Gear 2", Said);
	}
}
