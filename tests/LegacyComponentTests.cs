/*
 * Drives components of the old scenes, each placed with a `new` command and worked through taps
 * and send commands. The tests check the [ad], [scene], [url] and [sound] lines those components
 * print, the PlayerPrefs they write and the positions they set. PlayerPrefs values written before
 * Play choose which views, offsets and points a component sees. OldBtnManager gives Door's
 * UpScreen message a receiver that prints.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The old scenes' BtnManager object: it takes the UpScreen message that Door sends.</summary>
public class OldBtnManager : MonoBehaviour
{
	/// <summary>
	/// Printing the name lets the Door test find UpScreen SerifuUp among Play's lines.
	/// </summary>
	void UpScreen(string name) { Debug.Log("UpScreen " + name); }
}

/// <summary>Scene components placed with `new` and driven with tap and send.</summary>
public class LegacyComponentTests : PlayerTest
{
	/// <summary>
	/// These are the five ad objects that both bar tests place before BarManager.
	/// </summary>
	static readonly string[] views = { "new AdViewTop AdView", "new AdViewBottom AdView", "new AdWebViewIcon AdView", "new Toolarea AdArea", "new NendAdBanner" };

	static float Y(string name) { return Obj(name).transform.position.y; }

	/// <summary>
	/// Logs once and ends at its first MoveNext, so a show or hide callback leaves a single line in
	/// Play's result.
	/// </summary>
	static IEnumerator Say(string line) { Debug.Log(line); yield break; }

	[Fact]
	public void BarManagerPlacesTheBottomViewAndSwitchesIt()
	{
		Start("Sys.Title");
		PlayerPrefs.SetInt("adEnable", 2);
		List<string> lines = Play(views.Append("new Bar BarManager").ToArray());
		Assert.Contains("[ad] AdViewBottom DispStart", lines);
		Assert.Contains("[ad] AdWebViewIcon AdcpcDisp", lines);
		Assert.Contains("[ad] Toolarea AdAreaGet 100.5", lines);
		// BottomBar is moved to the height that Toolarea's AdAreaGet printed, 100.5.
		Assert.Equal(100.5f, Y("BottomBar"), 3);
		Assert.DoesNotContain("[ad] AdViewTop DispStart", lines);
		// -5.68 is the stub camera's lower screen edge: 1136 / 2 / 100.
		Assert.Equal(-5.68f, Y("AdViewBottom"), 3);
		Assert.Equal(new[] { "[ad] AdViewBottom VisibilityOff" }, Play("send Bar AdOff"));
		// The order is fixed: the icon view is shown before the bottom banner.
		Assert.Equal(new[] { "[ad] AdWebViewIcon VisibilityOn", "[ad] AdViewBottom VisibilityOn" }, Play("send Bar AdOn"));
	}

	[Fact]
	public void MenuBarOpensAfterThirteenSecondsAndClosesOnTheNextTap()
	{
		Start("Sys.Title");
		PlayerPrefs.SetInt("adEnable", 3);
		Play(views.Concat(new[] { "new BarManager BarManager", "new Menubar MenuBarManager" }).ToArray());
		Collider collider = Obj("Menubar").GetComponent<Collider>();
		collider.enabled = false; // as the scene holds it; 8 s have run
		// The first tap only turns the collider back on and hides no ad.
		Assert.DoesNotContain("[ad] AdViewTop VisibilityOff", Play("tap Menubar"));
		Assert.True(collider.enabled);
		Obj("MenuBg").SetActive(false);

		// The second tap hides the three views in this order, opens MenuBg and makes the button
		// sprite opaque.
		List<string> lines = Play("tap Menubar");
		Assert.Equal(new[] { "[ad] AdWebViewIcon VisibilityOff", "[ad] AdViewTop VisibilityOff", "[ad] AdViewBottom VisibilityOff" }, lines);
		Assert.True(Obj("MenuBg").activeSelf);
		Assert.Equal(1f, Obj("MenubarBtnSprite").GetComponent<tk2dSprite>().color.a);

		// A third tap closes the menu again and dims the button to alpha 0.265.
		Assert.Contains("[ad] AdViewBottom VisibilityOn", Play("tap Menubar"));
		Assert.False(Obj("MenuBg").activeSelf);
		Assert.Equal(0.265f, Obj("MenubarBtnSprite").GetComponent<tk2dSprite>().color.a);
	}

	[Fact]
	public void ToolBarsSitAgainstTheScreenAndAnchorsAboveTheFooter()
	{
		Start("Sys.Title");
		PlayerPrefs.SetInt("toolpos", 20);
		PlayerPrefs.SetInt("cursorpos", 5);
		Play("new FooterBannerBase", "new HeaderBannerBase", "new BottomToolbar", "new BottomCursorbar", "new TopToolbar",
			"new BottomToolbarAnchor", "new BottomCursorbarAnchor", "new Tools ToolBarManager UiToolBarManager");
		// The footer sits at the lower screen edge and both top bars at the upper one, 5.68 units
		// from the centre.
		Assert.Equal(new[] { -5.68f, 5.68f, 5.68f }, new[] { Y("FooterBannerBase"), Y("HeaderBannerBase"), Y("TopToolbar") });
		// the footer's height (1) and the stored offset
		Assert.Equal(21f, Obj("BottomToolbarAnchor").GetComponent<UIAnchor>().pixelOffset.y);
		// This is 1 plus the cursorpos of 5, just as 21 above is 1 plus the toolpos of 20.
		Assert.Equal(6f, Obj("BottomCursorbarAnchor").GetComponent<UIAnchor>().pixelOffset.y);
	}

	[Fact]
	public void DoorOpensWhenClearedElseSendsUpScreen()
	{
		Start("Sys.Title");
		// st07 is loaded first so the later objects are made in that scene, with the sound,
		// character and button managers placed before Door.
		Play("load st07", "new SoundManager SoundManager", "new CharacterManager CharacterManager", "new BtnManager OldBtnManager", "new ClearObj", "new Door Door");
		Collider clear = Obj("ClearObj").GetComponent<Collider>(), door = Obj("Door").GetComponent<Collider>();
		// With ClearObj's collider off and Flg unset, DoorMove leaves the door enabled and only
		// sends UpScreen.
		clear.enabled = false;
		Assert.Contains("UpScreen SerifuUp", Play("send Door DoorMove"));
		Assert.True(door.enabled);

		// After Flg True, DoorMove plays the door sound, swaps the sprite, disables its own
		// collider and enables ClearObj's.
		Assert.Contains("[sound] ドアが開く音", Play("send Door Flg True", "send Door DoorMove"));
		Assert.Equal("2_door_open", Obj("Door").GetComponent<tk2dSprite>().spriteName);
		Assert.False(door.enabled);
		Assert.True(clear.enabled);
	}

	[Fact]
	public void StageManagerSavesAndMovesAcrossScenes()
	{
		Start("Sys.Title");
		// StageSave on st09 writes 9 to StageNo, StageNo9 and MyScore and stores Clear under
		// ClearStage9.
		Play("load st09", "new Stage StageManager", "send Stage StageSave");
		Assert.Equal(new[] { 9, 9, 9 }, new[] { PlayerPrefs.GetInt("StageNo"), PlayerPrefs.GetInt("StageNo9"), PlayerPrefs.GetInt("MyScore") });
		Assert.Equal("Clear", PlayerPrefs.GetString("ClearStage9"));
		string[] scenes = { "st09", "st10", "Sys.StageSelect", "Result", "Sys.Title" };
		// SceneMove 1 to 5 map in order onto the names in scenes: 1 reloads st09 and 2 goes to
		// st10.
		for (int i = 1; i <= 5; i++) Assert.Contains("[scene] " + scenes[i - 1], Play("send Stage SceneMove " + i));
		Play("send Stage TitleSet", "send Stage StageSelectSet");
		StageManager stage = Obj("Stage").GetComponent<StageManager>();
		Assert.True(stage.TitleSetFlg && stage.SelectStageSetFlg);
		Play("send Stage StageMove x");
		// StageMove removes the StageManager component, while the Stage object itself must still
		// be found for this line to run.
		Assert.Null(Obj("Stage").GetComponent<StageManager>());

		// On st25, SceneMove 2 leads to HappyEnd instead of another stage.
		Assert.Contains("[scene] HappyEnd", Play("load st25", "new Last StageManager", "send Last SceneMove 2"));
	}

	[Fact]
	public void MenuButtonsRemoveMasterAndLeave()
	{
		Start("Sys.Title");
		// From st03, SelectBtnGo destroys the icon ad, loads StageSelect and removes the Master
		// object.
		List<string> lines = Play("load st03", "new Master StageManager", "new AdWebViewIcon AdView", "new Menu MenuBtn", "send Menu SelectBtnGo");
		Assert.Contains("[ad] AdWebViewIcon iconDestory", lines);
		Assert.Contains("[scene] StageSelect", lines);
		Assert.Null(Obj("Master"));
		Assert.Contains("[scene] Title", Play("load st03", "new AdWebViewIcon AdView", "new Menu MenuBtn", "send Menu HomeBtnGo"));
		// From Collection, SelectBtnGo goes to Title instead.
		Assert.Contains("[scene] Title", Play("load Collection", "new Menu MenuBtn", "send Menu SelectBtnGo"));
	}

	[Fact]
	public void ReviewOpensStoreMailAndMoreApps()
	{
		Start("Sys.Title");
		Play("new Rev Review");
		string subject = Uri.EscapeDataString("大正ロマン：不具合報告") + "ver102";
		foreach (var (send, url) in new[] { ("PreReview", "http://review.example/app"), ("PreReport", "mailto:support@mail.example?subject=" + subject), ("PreAsobi", "http://apps.example/more") })
		{
			// The flag is cleared before each send, so the check below proves that each of the
			// three sends sets it.
			AdManager.IsExclusion = false;
			Assert.Contains("[url] " + url, Play("send Rev " + send));
			Assert.True(AdManager.IsExclusion);
		}
		Assert.Equal(1, PlayerPrefs.GetInt("ReviewFin"));
	}

	[Fact]
	public void HintPagesOpenWhenFreeBoughtOrAffordable()
	{
		// The variable is set for the whole process and forms the start of the hint page address
		// below.
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://localhost:8080/");
		Start("St.03");
		Play("new Hint HintWebView");
		HintWebView hint = Obj("Hint").GetComponent<HintWebView>();
		hint.show_delegate = () => Say("shown");
		hint.hide_delegate = () => Say("hidden");
		string page = "[url] http://localhost:8080/hint.php?os=android&stage=3&adenable=adon&answer=";
		// Two Init calls for stage 3 must print the page only once.
		Assert.Single(Play("send Hint Init 3", "send Hint Init 3"), page);

		List<string> lines = Play("send Hint Show Btn_Hint_01");
		// The free first hint opens the page, hides the rectangle ad, then runs show_delegate.
		Assert.Equal(new[] { page + "hint1", "[ad] RectangleHide", "shown" }, lines);
		Assert.True(Obj("Frame").activeSelf);
		Assert.Equal(new[] { "hidden" }, Play("send Hint Hide"));
		Assert.False(Obj("Frame").activeSelf);

		// With no Point stored, the second hint stays closed and prints nothing.
		Assert.Empty(Play("send Hint Show Btn_Hint_02"));
		PlayerPrefs.SetInt("Point", 1);
		// One point is not enough to open the answer.
		Assert.Empty(Play("send Hint Show Btn_Answer"));
		// One point does open the second hint, which then stores on under Hint_St3.
		Assert.Contains(page + "hint2", Play("send Hint Show Btn_Hint_02"));
		Assert.Equal("on", PlayerPrefs.GetString("Hint_St3"));
		PlayerPrefs.SetInt("Point", 0);
		// Once Hint_St3 is on, the second hint opens even with 0 points.
		Assert.Contains(page + "hint2", Play("send Hint Show Btn_Hint_02"));
		PlayerPrefs.SetInt("Point", 2);
		// Two points open the answer page and store on under Answer_St3.
		Assert.Contains(page + "answer", Play("send Hint Show Btn_Answer"));
		Assert.Equal("on", PlayerPrefs.GetString("Answer_St3"));
	}
}
