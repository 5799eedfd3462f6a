using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>St.00 to St.05 played as a player would, from load to the saved clear.</summary>
public class Stages0005Tests : PlayerTest
{
	const string Slot1 = "send Item_Frame Push Use_Item0";

	static string[] L(params object[] parts) { return parts.SelectMany(p => p as IEnumerable<string> ?? new[] { (string)p }).ToArray(); }

	/// <summary>Each digit taps that button once: ("Input_Btn_0", "112") is 01, 01, 02.</summary>
	static IEnumerable<string> Keys(string btn, string seq) { return seq.Select(c => "tap " + btn + c); }

	/// <summary>Tap, read the text it shows, close.</summary>
	static string[] Look(string name) { return new[] { "tap " + name, "show", Back }; }

	static void Shown(List<string> printed, params string[] texts)
	{
		foreach (string t in texts) Assert.Contains("Tool_Serifu_Label: " + t, printed);
	}

	/// <summary>Closing the evidence shows the clear screen, saving nothing yet; its button fades, saves, opens the joint.</summary>
	void Clears(int n)
	{
		ClearSaves(n);
		Assert.False(Obj("Clear_Obj").activeSelf);
		Assert.Equal(n, PlayerPrefs.GetInt("StageNo"));
	}

	/// <summary>Stage 0 keeps its controls locked (no puzzle, no clear), releases the camera fade, runs the shared gimmicks.</summary>
	[Fact]
	public void St00LoadsReleasesFadeAndRunsSharedGimmicks()
	{
		MyFader.CameraFade.IsFadeLock = true;
		Start("St.00");
		Assert.False(MyFader.CameraFade.IsFadeLock);
		Assert.True(Obj("Gimmic_Blocker").activeSelf);
		Assert.False(Obj("Tool_Move").activeSelf);
		Assert.Contains("Gimmic_Blocker", Play("tap Com01_Chair"));
		Vector3 shelf = Obj("Commons_Sc01_Slide").transform.localPosition;
		// Nothing reaches through the blocker; the shelf slide is started as its event would, and lifts it.
		Play("send Manager Gimmic sc01_Slide_Right");
		Assert.False(Obj("Gimmic_Blocker").activeSelf);
		Assert.NotEqual(shelf, Obj("Commons_Sc01_Slide").transform.localPosition);
		Shown(Play("tap sc02_Flip_Open", "tap sc05_Flip_Open", "tap Com01_Chair", "show"), "Com01_Chair 0");
		Assert.True(Obj("Commons_Sc02_Flip_01").activeSelf && Obj("Commons_Sc05_Flip_01").activeSelf);
		Play(Back);
		Assert.Equal(shelf, Obj("Commons_Sc01_Slide").transform.localPosition);
		Assert.False(Obj("Commons_Sc02_Flip_01").activeSelf || Obj("Commons_Sc05_Flip_01").activeSelf);
		Assert.True(Obj("Commons_Sc02_Flip_02").activeSelf && Obj("Commons_Sc05_Flip_02").activeSelf);
		Assert.False(PlayerPrefs.HasKey("StageNo"));
	}

	[Fact]
	public void St01IntroDialLockBoxEvidenceClear()
	{
		Shown(Start("St.01"), "St01_Intro 0");
		Shown(Play(L(Back, Look("St01_Picture"), "tap St01_Input", "show", Keys("Input_Btn_0", "111111111111233444"), "show", Back,
			"tap St01_Box", "show", "tap St01_Up_Box", "show", Back)),
			"St01_Picture 0", "St01_Input 0", "St01_Input 4", "St01_Box 0", "St01_Clear 0");
		Clears(1);
	}

	/// <summary>A solved dial is locked: a further tap neither turns it nor plays the key.</summary>
	[Fact]
	public void SolvedDialTakesNoFurtherTap()
	{
		Start("St.01");
		Shown(Play(L(Back, "tap St01_Input", Keys("Input_Btn_0", "11233444"), "show")), "St01_Input 4");
		Assert.DoesNotContain("[sound] st00_tenkey", Play("tap Input_Btn_01"));
		Assert.Equal("Input_Btn_01_2", Obj("Input_Btn_01").GetComponent<SpriteRenderer>().sprite.name);
	}

	[Fact]
	public void St02HintsDialLockBoxEvidenceClear()
	{
		Start("St.02");
		Shown(Play(L(Look("Com01_Chair"), Look("Com03_Recorder"), Look("Com02_Phone"), Look("Com08_Table"),
			"tap St02_Input", "show", Keys("Input_Btn_0", "111112233333333" + "4444"), "show", Back,
			"tap St02_Box", "show", "tap St02_Up_Box", "show", Back)),
			"St02_Hint_01 0", "St02_Hint_02 0", "St02_Hint_03 0", "St02_Hint_04 0", "St02_Input 0", "St02_Input 2", "St02_Box 0", "St02_Clear 0");
		Clears(2);
	}

	/// <summary>The match lights the stove (its text changes); the second dial goes round once (11 wraps to 0).</summary>
	[Fact]
	public void St03MatchStoveClockDialsEvidenceClear()
	{
		Start("St.03");
		Shown(Play(L(Look("Com04_Stove"), Look("Com02_Phone"), Look("Com08_Table"), Look("St03_Match"), Slot1, Slot1, "show", Back,
			"tap St03_Stove", Slot1, Slot1, "tap St03_Up_Stove", "show", Back, Look("Com04_Stove"))),
			"St03_Stove 0", "St02_Hint_03 0", "St02_Hint_04 0", "St03_Match 0", "st03_item_match 0", "St03_Stove 2", "St03_Stove 4");
		Assert.False(Obj("Use_Item0").GetComponent<UISprite>().enabled);
		Assert.False(Obj("St03_Stove_Dummy").activeSelf);
		Shown(Play(L("tap St03_Input", Keys("St03_Input_0", "111111" + new string('2', 12) + "3333"), "show", Back)), "St03_Input 2");
		Assert.Equal(0f, Obj("St03_Time_02").transform.localEulerAngles.z);
		Assert.False(Obj("St03_Input_01").GetComponent<Collider>().enabled);
		Shown(Play("tap St03_Open", "tap St03_Up_Open", "show", Back), "St03_Clear 0");
		Clears(3);
	}

	[Fact]
	public void St04CurtainKeypadBoxEvidenceClear()
	{
		Start("St.04");
		Shown(Play(L("tap St04_Black", "show", Back, "tap St04_Curtain_Left", Look("Com07_Mirror"), Look("Com01_Chair"), Look("Com03_Recorder"),
			Look("Com02_Phone"), Look("Com08_Table"), "tap St04_Input", "show", Keys("St04_Input_0", "142321"), "show", Back)),
			"St04_Curtain 0", "St04_Mirror 0", "St02_Hint_01 0", "St02_Hint_02 0", "St02_Hint_03 0", "St02_Hint_04 0", "St04_Input 0", "St04_Input 2");
		Assert.False(Obj("St04_Black").activeSelf || Obj("St04_Close_Obj_01").activeSelf);
		Assert.True(Obj("St04_Open_Obj_01").activeSelf);
		Shown(Play("tap St04_Box", "show", "tap St04_Up_Box", "show", Back), "St04_Box 0", "St04_Clear 0");
		Clears(4);
	}

	/// <summary>Two halves joined in a close-up, the wheel lock, the evidence, then the memory (its chara_hide dims the villain).</summary>
	[Fact]
	public void St05PicturesLockEvidenceMemoryClear()
	{
		Start("St.05");
		Shown(Play(L(Look("St05_Curtain"), Look("St05_Picture_A"), Look("St05_Picture_B"), Slot1, Slot1, "show",
			"send Item_Frame Push Use_Item1", "tap Up_Picture_A", "show", Back)),
			"St05_Curtain 0", "St05_Picture_A 0", "St05_Picture_B 0", "st05_item_picture_a 0", "St05_Picture 0");
		Assert.False(Obj("St05_Picture_01").activeSelf || Obj("St05_Picture_02").activeSelf);
		Assert.Equal("st05_item_picture", Obj("Use_Item0").GetComponent<UISprite>().spriteName);
		Assert.False(Obj("Use_Item1").GetComponent<UISprite>().enabled);
		Shown(Play(L("tap St05_Input", "show", Keys("Input_Btn_0", "223333444444444"), "show", Back, "tap St05_Evidence", "show", Back, "show")),
			"St05_Input 0", "St05_Input 4", "St05_Clear 0", "St05_Memory 0");
		Assert.False(Obj("St05_Lock").activeSelf);
		Assert.True(Obj("St05_Memory").activeSelf);
		Assert.False(Obj("Tool_Top").activeSelf);
		Assert.Equal(120f / 255f, Obj("Villain").GetComponent<UI2DSprite>().color.g, 3);
		Shown(Play(Next, "show"), "St05_Memory 1");
		Assert.Equal(80f / 255f, Obj("Villain").GetComponent<UI2DSprite>().color.g, 3);
		Play(Back);
		Clears(5);
	}

	/// <summary>Wrong codes open nothing (St04's wrong six lock the keys a moment, then take the code afresh); items not held do nothing.</summary>
	[Fact]
	public void WrongCodesAndItemsNotHeldOpenNothing()
	{
		Start("St.01");
		Shown(Play(L(Back, "tap St01_Input", Keys("Input_Btn_0", "11123334444444444"), "show")), "St01_Input 0");
		Assert.True(Obj("Input_Btn_04").GetComponent<Collider>().enabled);
		Assert.DoesNotContain("Tool_Serifu_Label: St01_Box 0", Play("tap St01_Box", "show"));

		Start("St.03");
		Shown(Play(L("tap St03_Stove", "tap St03_Up_Stove", Back, Look("Com04_Stove"), "tap St03_Input", Keys("St03_Input_0", "1111133332"))), "St03_Stove 0");
		Assert.True(Obj("St03_Stove_Dummy").activeSelf && Obj("St03_Input_01").GetComponent<Collider>().enabled);

		Start("St.04");
		Assert.Contains("[sound] st00_ng", Play(L("tap St04_Input", Keys("St04_Input_0", "142322"))));
		Assert.False(Obj("Gimmic_Blocker").activeSelf);
		Assert.True(Obj("St04_Input_01").GetComponent<Collider>().enabled);
		// A seventh key within the sixth's flash: the seven are judged wrong and the keys take a code afresh.
		Play(L(Keys("St04_Input_0", "14232")));
		Obj("Manager").SendMessage("Gimmic", "St04_Input_01");
		Obj("Manager").SendMessage("Gimmic", "St04_Input_01");
		Assert.Contains("[sound] st00_ng", Play("wait 2"));
		Shown(Play(L("show", Keys("St04_Input_0", "142321"), "show")), "St04_Input 0", "St04_Input 2");

		Start("St.05");
		Play(L(Look("St05_Picture_A"), Slot1, Slot1, "tap Up_Picture_A", "send Item_Frame Push Use_Item1", "tap Up_Picture_A"));
		Assert.Equal("st05_item_picture_a", Obj("Use_Item0").GetComponent<UISprite>().spriteName);
		Assert.False(Obj("Use_Item1").GetComponent<UISprite>().enabled);
	}
}
