/*
 * Plays the mechanics shared by all stages, mostly on St.01: room moves, the stack of close-ups,
 * item slots, dialogue, the menu with its points and hints, the clear and joint screens, shared
 * shelves and the ads shown on resume. Most steps send messages to NGUI Root and read the result
 * back from activeSelf, sprite names, label text and PlayerPrefs; a few call GameManager.manager
 * directly.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The shared mechanics every stage rests on, played on St.01 or the stage a part needs.</summary>
public class StageTests : PlayerTest
{
	/// <summary>
	/// Ends in a space so that a message name, and any argument after it, can be appended.
	/// </summary>
	const string Ui = "send \"NGUI Root\" ";

	static bool On(string name) { return Obj(name).activeSelf; }
	static string Sprite(string name) { return Obj(name).GetComponent<UISprite>().spriteName; }
	/// <summary>
	/// A close-up counts as shown only when its world x is exactly 3.2; at any other x it counts as
	/// hidden.
	/// </summary>
	static bool Up(string name) { return Obj(name).transform.position.x == 3.2f; }
	/// <summary>
	/// Hints switch this collider off while they are open, so its enabled state shows whether the
	/// stage is back in play.
	/// </summary>
	static bool Line() { return Obj("Line_Collider").GetComponent<Collider2D>().enabled; }

	[Fact]
	public void MovesRoundTheGroundFloorBothWays()
	{
		Start("St.01");
		Vector3 center = Obj("Screen_Set_01").transform.localPosition;
		// Room order for right moves, starting from Screen_Set_01.
		string[] rooms = { "entrance", "lobby", "lounge", "living", "hall", "balconuy", "bedroom", "sunroom" };
		// One move left from the entrance wraps round to the eighth room.
		Play(Ui + "PreLeftMove");
		Assert.Equal("tool_text_sunroom", Sprite("Tool_Location"));
		Assert.True(On("Screen_Set_08") && !On("Screen_Set_01"));
		for (int i = 0; i < 8; i++)
		{
			Play(Ui + "PreRightMove");
			Assert.Equal("tool_text_" + rooms[i], Sprite("Tool_Location"));
			// (i + 7) % 8 + 1 gives the room just left: for i = 0 this is 8, because the first
			// right move comes from the sunroom.
			Assert.True(On("Screen_Set_0" + (i + 1)) && !On("Screen_Set_0" + ((i + 7) % 8 + 1)));
			// Every room screen is moved to the place where the first one sat.
			Assert.Equal(center, Obj("Screen_Set_0" + (i + 1)).transform.localPosition);
		}
	}

	[Fact]
	public void CloseUpsOpenBackOneLevelAndCloseAll()
	{
		Start("St.01");
		// Back with close mode on closes whatever is shown at start; close mode then goes off, so
		// each later back closes one level only.
		Play(Ui + "set_close_mode True", Ui + "PreBackBtn", Ui + "set_close_mode False");
		Assert.True(On("Tool_Move") && !Up("Text_Up"));
		Play("tap St01_Picture");
		Assert.True(Up("St01_Picture") && On("Tool_Btn_Close") && !On("Tool_Move"));
		// A second close-up stacks above the first and hides it.
		Play("tap St01_Input");
		Assert.True(Up("St01_Input") && !Up("St01_Picture"));
		// Back pops one level, and the line of the close-up below shows again.
		Play(Ui + "PreBackBtn");
		Assert.True(Up("St01_Picture") && !Up("St01_Input"));
		Assert.Equal("St01_Picture 0", Text("Tool_Serifu_Label"));
		Play(Ui + "PreBackBtn");
		Assert.True(!Up("St01_Picture") && On("Tool_Move"));
		// With close mode on, one back pops both levels, clears the dialogue and leaves the stack
		// state at 0.
		Play("tap St01_Picture", "tap St01_Input", Ui + "set_close_mode True", Ui + "PreBackBtn");
		Assert.False(Up("St01_Picture") || Up("St01_Input"));
		Assert.True(On("Tool_Move"));
		Assert.False(On("Tool_Btn_Close") || On("Tool_Serifu_Frame"));
		Assert.Equal(0, GameManager.manager.upscreen.state);

		// No script calls Change yet: it swaps the shown level, so the next level hides it and back brings it again.
		Play(Ui + "set_close_mode False", "tap St01_Picture", "tap St01_Input");
		GameManager.manager.upscreen.Change("St01_Box");
		GameManager.manager.upscreen.Show("St01_Clear");
		Assert.True(Up("St01_Clear") && !Up("St01_Box") && !Up("St01_Input"));
		Play(Ui + "PreBackBtn");
		Assert.True(Up("St01_Box") && !Up("St01_Clear"));
	}

	[Fact]
	public void ItemsArePickedSelectedShownAndUsed()
	{
		Start("St.03");
		// Items fill the slots in the order they were picked; the empty third slot has its sprite
		// disabled.
		Play("tap Item12", "tap St03_Match");
		Assert.False(On("Item12"));
		UISprite[] slots = Enumerable.Range(1, 3).Select(i => Obj("Use_Item" + (i - 1)).GetComponent<UISprite>()).ToArray();
		Assert.Equal(new[] { "Item12", "st03_item_match" }, slots.Take(2).Select(s => s.spriteName));
		Assert.True(slots[0].enabled && slots[1].enabled && !slots[2].enabled);

		// The first push selects slot 2, the second shows the item's line, and the third deselects
		// it, leaving item_state empty.
		Play("send Item_Frame Push Use_Item1");
		Assert.Equal("tool_item_on", Sprite("Use_Focus_02"));
		Assert.Equal("tool_item_off", Sprite("Use_Focus_01"));
		Play("send Item_Frame Push Use_Item1");
		Assert.Equal("st03_item_match 0", Text("Tool_Serifu_Label"));
		Play("send Item_Frame Push Use_Item1");
		Assert.Equal("tool_item_off", Sprite("Use_Focus_02"));
		Assert.Equal("", GameManager.manager.item.item_state);

		// Using the selected match on the stove uses it up, and the earlier item keeps slot 1.
		Play("send Item_Frame Push Use_Item1", "tap St03_Up_Stove");
		Assert.False(slots[1].enabled);
		Assert.True(slots[0].enabled);
	}

	[Fact]
	public void DialogueStepsSpeakersButtonsEventsAndCommonTalk()
	{
		Start("St.01");
		Play("tap St01_Up_Box");
		Assert.Equal("St01_Clear 0", Text("Tool_Serifu_Label"));
		Assert.True(On("Tool_Name_Frame_01") && !On("Tool_Name_Frame_02") && On("Woman_Chara_Body"));
		Assert.Equal("characters_moderngirl_smile", Sprite("Woman_Chara_Face"));
		Assert.True(On("Tool_Btn_Tap") && !On("Tool_Btn_Close"));
		Play(Ui + "PreTapBtn");
		Assert.Equal("St01_Clear 1", Text("Tool_Serifu_Label"));
		Assert.True(On("Tool_Name_Frame_02") && !On("Tool_Name_Frame_01") && On("Villian_Chara_Body") && !On("Woman_Chara_Body"));
		Assert.Equal("characters_man_uguu", Sprite("Villian_Chara_Face"));
		Assert.True(On("Tool_Btn_Close") && !On("Tool_Btn_Tap"));
		// A shared object tapped while the dialogue is open starts its own line.
		Play("tap Com01_Chair");
		Assert.Equal("Com01_Chair 0", Text("Tool_Serifu_Label"));

		// A line's event reaches the stage: St10_Clear 1 carries "evidences".
		Start("St.10");
		Play("tap St10_Evidence", Ui + "PreTapBtn");
		Assert.True(On("St10_Evidences"));
	}

	[Fact]
	public void MenuHidesToolsAndBannersAndShowsPointsAndStage()
	{
		// The menu shows this saved point count after "×".
		PlayerPrefs.SetInt("Point", 4);
		Start("St.10");
		var shown = Play(Ui + "PreMenuOpen");
		// Opening the menu hides both banners, and closing it shows them again.
		Assert.Contains("[ad] BannerHide 上段バナー", shown);
		Assert.Contains("[ad] BannerHide 下段バナー", shown);
		Assert.True(On("Menu_Obj") && !On("Tool_Top") && !On("Tool_Bottom"));
		Assert.Equal("×4", Text("Menu_Point"));
		Assert.Equal("menu_text_num_05", Sprite("Menu_St_Num_01"));
		Assert.Equal("menu_text_chapter_02", Sprite("Menu_St_Num_10"));
		shown = Play(Ui + "PreMenuClose");
		Assert.Contains("[ad] BannerShow 上段バナー", shown);
		Assert.True(!On("Menu_Obj") && On("Tool_Top") && On("Tool_Bottom") && !On("Gimmic_Blocker"));
	}

	[Fact]
	public void HintsCostOnceAndAnswersTwoAndBringTheLineBack()
	{
		PlayerPrefs.SetInt("Point", 3);
		Start("St.07");
		// The first hint costs nothing, and the stage's line collider is off while it is open.
		Play(Ui + "PreMenuOpen", Ui + "PreHintOpen Btn_Hint_01");
		Assert.Equal("hint_7 0", Text("Hint_Label"));
		Assert.Equal(3, PlayerPrefs.GetInt("Point"));
		Assert.False(Line());
		float opened = Time.time;
		Play(Ui + "PreHintClose");
		// The collider comes back about one second of game time after the close, a wait that Play
		// covers.
		Assert.InRange(Time.time - opened, 0.99f, 1.1f);
		Assert.True(Line() && !On("Hint_Obj"));

		// Opening the second hint twice charges one point once, 3 to 2, and Hint_St7 marks it as
		// bought.
		Play(Ui + "PreHintOpen Btn_Hint_02", Ui + "PreHintClose", Ui + "PreHintOpen Btn_Hint_02");
		Assert.Equal("hint_7 10", Text("Hint_Label"));
		Assert.Equal(2, PlayerPrefs.GetInt("Point"));
		Assert.Equal("on", PlayerPrefs.GetString("Hint_St7"));
		// The answer takes the last two points, 2 to 0.
		Play(Ui + "PreHintClose", Ui + "PreHintOpen Btn_Hint_03");
		Assert.Equal("hint_7 20", Text("Hint_Label"));
		Assert.Equal("×0", Text("Menu_Point"));
		// Opened again with no points left, the bought answer still shows and costs nothing.
		Play(Ui + "PreHintClose", Ui + "PreHintOpen Btn_Hint_03");
		Assert.True(On("Hint_Obj"));
		Assert.Equal(0, PlayerPrefs.GetInt("Point"));
	}

	[Fact]
	public void TooFewPointsShowNoHintAndTakeNothing()
	{
		PlayerPrefs.SetInt("Point", 1);
		Start("St.01");
		// One point is less than the answer's two, so nothing opens, nothing is charged and
		// Answer_St1 is not written.
		Play(Ui + "PreMenuOpen", Ui + "PreHintOpen Btn_Hint_03");
		Assert.False(On("Hint_Obj") || On("Hint_Frame"));
		Assert.True(Line());
		Assert.Equal(1, PlayerPrefs.GetInt("Point"));
		Assert.False(PlayerPrefs.HasKey("Answer_St1"));
		// With 0 points even the one-point hint stays shut.
		PlayerPrefs.SetInt("Point", 0);
		Play(Ui + "PreHintOpen Btn_Hint_02");
		Assert.False(On("Hint_Obj"));
		Assert.Equal(0, PlayerPrefs.GetInt("Point"));
		Assert.False(PlayerPrefs.HasKey("Hint_St1"));
	}

	[Fact]
	public void RewardVideoAddsTenPoints()
	{
		PlayerPrefs.SetInt("Point", 3);
		Start("St.01");
		// The reward video adds ten points, 3 to 13, and the menu label follows.
		Play(Ui + "PreMenuOpen", Ui + "GoPoint");
		Assert.Equal(13, PlayerPrefs.GetInt("Point"));
		Assert.Equal("×13", Text("Menu_Point"));
	}

	[Fact]
	public void ClearFadesOnceSavesAndShowsTheJoint()
	{
		Start("St.01");
		// The box close-up, a tap through its dialogue and back bring up the clear screen, with
		// the joint still hidden.
		Play("tap St01_Up_Box", Ui + "PreTapBtn", Ui + "PreBackBtn");
		Assert.True(On("Clear_Obj") && On("Clear_Btn") && !On("Joint"));
		// The second GoClear does nothing: the rectangle ad shows once.
		var shown = Play(Ui + "GoClear", Ui + "GoClear");
		Assert.InRange(Obj("Clear_Btn").GetComponent<TweenAlpha>().duration, 1.4f, 2f);
		Assert.Single(shown, "[ad] RectangleShow");
		Assert.True(On("Joint") && !On("Clear_Obj"));
		Assert.Equal(1, PlayerPrefs.GetInt("StageNo"));
		Assert.Equal(1, PlayerPrefs.GetInt("StageNo1"));
		Assert.Equal(1, PlayerPrefs.GetInt("MyScore"));
		Assert.Equal("Clear", PlayerPrefs.GetString("ClearStage1"));
		// GoJoint does not write MyScore again, so the 5 set here stays.
		PlayerPrefs.SetInt("MyScore", 5);
		Play(Ui + "GoJoint");
		Assert.Equal(5, PlayerPrefs.GetInt("MyScore"));
	}

	[Fact]
	public void JointButtonsLeaveAfterTheFade()
	{
		Start("St.01");
		var shown = Play(Ui + "GoRetry");
		// The rectangle ad is hidden before the next scene loads.
		Assert.True(shown.IndexOf("[ad] RectangleHide") < shown.IndexOf("[scene] St.01"));
		// Each joint button loads its scene within the same Play, once the fade is done.
		Assert.Contains("[scene] St.02", Play(Ui + "GoNext"));
		Assert.Contains("[scene] Sys.StageSelect", Play(Ui + "GoSelect"));
		Start("St.25");
		Assert.Contains("[scene] Eve.TrueEnding", Play(Ui + "GoNext"));
		Start("St.09");
		// From stage 9, GoNext leads to St.10.
		Assert.Contains("[scene] St.10", Play(Ui + "GoNext"));
		Assert.Contains("[scene] Sys.Title", Play(Ui + "GoHome"));
	}

	[Fact]
	public void SharedShelvesSlideFlipAndResetOnBack()
	{
		Start("St.01");
		Transform slide = Obj("Commons_Sc01_Slide").transform;
		Vector3 home = slide.localPosition;
		// With the tween made longer, the blocker can be seen while the shelf slides.
		slide.GetComponent<TweenPosition>().duration = 9;
		Play("tap sc01_Slide_Right");
		Assert.True(On("Gimmic_Blocker") && !On("Tool_Gimmic"));
		// After two seconds the blocker is lifted and the shelf sits one unit to the right.
		Play("wait 2");
		Assert.False(On("Gimmic_Blocker"));
		Assert.Equal(home + new Vector3(1, 0, 0), slide.localPosition);
		slide.GetComponent<TweenPosition>().duration = 1;
		// A second tap slides the shelf back home.
		Play("tap sc01_Slide_Right");
		Assert.Equal(home, slide.localPosition);
		Play("tap sc01_Slide_Right", "tap sc02_Flip_Open", "tap sc05_Flip_Open");
		Assert.True(On("Commons_Sc02_Flip_01") && !On("Commons_Sc02_Flip_02") && On("Commons_Sc05_Flip_01"));
		Play("tap sc02_Flip_Close");
		Assert.True(!On("Commons_Sc02_Flip_01") && On("Commons_Sc02_Flip_02"));
		// Back puts the shelf home and closes both flips, whatever state they were in.
		Play("tap sc02_Flip_Open", Ui + "PreBackBtn");
		Assert.Equal(home, slide.localPosition);
		Assert.True(!On("Commons_Sc02_Flip_01") && On("Commons_Sc02_Flip_02") && !On("Commons_Sc05_Flip_01") && On("Commons_Sc05_Flip_02"));
	}

	[Fact]
	public void ResumeShowsTheFlaggedFullScreenAdsAndMoreApps()
	{
		Start("St.01");
		// Pause alone shows no full-screen ad; resume shows the Nend interstitial.
		var shown = Play("pause");
		Assert.DoesNotContain("[ad] FullScreenAdShow", shown);
		Assert.Contains("[ad] NendInterstitialShow", Play("resume"));
		// Setting the interstitial flags to ImobileText and Zucks makes resume show the
		// full-screen ad and then one ad for each flag, in this order.
		Obj("AdManager").GetComponent<GameAd>().InterstitialType = AdType.AdInterstitialType.ImobileText | AdType.AdInterstitialType.Zucks;
		shown = Play("pause", "resume");
		Assert.Equal(new[] { "[ad] FullScreenAdShow", "[ad] ImobileTextPopupShow", "[ad] ZucksInterstitialShow" }, shown.Where(l => l.StartsWith("[ad]")));
		Assert.Contains("[ad] NendInterstitialShow", Play("send AdManager MoreAppShow"));
	}
}
