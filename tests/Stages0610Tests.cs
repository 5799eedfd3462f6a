using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>St.06 to St.10 played from load to the saved clear, as a player would.</summary>
public class Stages0610Tests : PlayerTest
{
	/// <summary>A wheel code: digit d of wheel i is d taps on Input_Btn_0i.</summary>
	static string[] Code(string code)
	{
		return Dials(code.Select(d => d - '0').ToArray());
	}

	/// <summary>Plays commands and command lists in turn; gives back all that was printed.</summary>
	string Run(params object[] parts)
	{
		return string.Join("\n", Play(parts.SelectMany(p => p as string[] ?? new[] { (string)p }).ToArray()));
	}

	/// <summary>The lines showed in this order.</summary>
	static void Says(string log, params string[] lines)
	{
		int at = 0;
		foreach (string line in lines)
		{
			at = log.IndexOf("Tool_Serifu_Label: " + line, at);
			Assert.True(at >= 0, line + " not said in order");
		}
	}

	/// <summary>The fade-in lifts the blocker and brings the move buttons; close mode on.</summary>
	void Begin(string scene)
	{
		Start(scene);
		Assert.False(Obj("Gimmic_Blocker").activeSelf);
		Assert.True(Obj("Tool_Move").activeSelf);
		Play("send \"NGUI Root\" set_close_mode True");
	}

	/// <summary>The last dialogue ended; back runs StageClear, the clear button fades and saves.</summary>
	void Cleared(int n)
	{
		Assert.True(Obj("Tool_Btn_Close").activeSelf);
		Play(Back);
		ClearSaves(n);
	}

	[Fact]
	public void St06ClothWipesPictureItsCodeOpensEvidence()
	{
		Begin("St.06");
		string log = Run("tap St06_Input", "show", Back, "tap St06_Cloth", "show", Back,
			"tap St06_Picture", Use(1), "tap St06_Up_Dirt", "show", Back,
			"tap St06_Input", Code("81432"), "show", Back, "tap St06_Evidence", "show");
		Says(log, "St06_Input 0", "St06_Cloth 0", "St06_Picture 4", "St01_Input 4", "St06_Clear 0");
		Assert.False(Obj("St06_Dirt_Dummy").activeSelf);
		Cleared(6);
	}

	[Fact]
	public void St07BrickGivesCoinCoinOpensPhoneCodeOpensEvidence()
	{
		Begin("St.07");
		string log = Run("tap St07_Hint", "show", Back, "tap St07_Brick", "show", "tap St07_Up_Brick", "show", Back,
			"tap St07_Coin", "show", Back, "tap St07_Phone", "show", Use(1), "tap St07_Up_Cover", "show",
			Code("2123"), "show", Back, "tap St07_Evidence", "show");
		Says(log, "St07_Hint 0", "St07_Brick 0", "St07_Brick 2", "St07_Coin 0", "St07_Phone 0", "St07_Phone 2", "St01_Input 4", "St07_Clear 0");
		Assert.True(Obj("St07_Hole").activeSelf);
		Assert.False(Obj("St07_Cover").activeSelf);
		Cleared(7);
	}

	[Fact]
	public void St08FilmShowsMelodyPianoGivesMemoCodeOpensBox()
	{
		Begin("St.08");
		string log = Run("tap St08_Film", "show", Back, "tap St08_Hint", Use(1), "tap St08_Hint", "show", Back,
			"tap St08_Piano", new[] { 5, 2, 4, 3, 1 }.Select(k => "tap St08_Piano_0" + k).ToArray(), "show", Back,
			"tap St08_Memo", "show", Back, "tap St08_Input", "show", Code("8146"), "show", Back,
			"tap St08_Box", "show", "tap St08_Up_Box", "show");
		Says(log, "St08_Film 0", "St08_Hint 0", "St08_Piano 0", "St08_Memo 0", "St08_Input 0", "St08_Input 4", "St08_Box 0", "St08_Clear 0");
		Assert.True(Obj("St08_Hint_Film").activeSelf);
		Cleared(8);
	}

	[Fact]
	public void St09BarVaseBookStoveKeyOpenLockAndBox()
	{
		Begin("St.09");
		// The bar reaches the vase (slot 1), the book goes in slot 2; the key comes to slot 1.
		string log = Run("tap St09_Bar", "show", Back, "tap St09_Cabinet_Top", "show", Back,
			"tap St09_Vase", Use(1), "tap St09_Hold", "show", Back, "tap St09_Book", "show", Back,
			"tap St09_Stove", Use(2), "tap St09_Up_Stove", "show", Use(1), "tap St09_Up_Stove", "show",
			"tap St09_Up_Stove", "show", Back, "tap St09_Lock", Use(1), "tap St09_Lock", "show", Back,
			"tap St09_Box", "show", "tap St09_Up_Box", "show");
		Says(log, "St09_Bar 0", "St09_Vase 0", "St09_Lock 0", "St09_Book 0", "St09_Stove 0", "St09_Stove 6",
			"St09_Key 0", "St09_Input 2", "St09_Box 0", "St09_Clear 0");
		Assert.False(Obj("Use_Item0").GetComponent<UISprite>().enabled);
		Cleared(9);
	}

	[Fact]
	public void St10SwitchesOpenEvidenceItsEventsLeadToTheMemory()
	{
		Begin("St.10");
		string log = Run("tap St10_Board", "show", Back, "tap St10_Shelf", "show", Back, "tap St10_Memo", "show", Back,
			Use(1), Use(1), "show", Back, "tap St10_Input", "show", new[] { 2, 6, 7, 10, 11, 13, 16 }.Select(b => "tap Input_Btn_" + b.ToString("00")).ToArray(),
			"show", Back, "tap St10_Evidence", "show", Next, "show", Next, "show", Back, "show", Next, "show");
		Says(log, "St10_Board 0", "St10_Shelf 0", "St10_Memo 0", "st10_item_memo 0", "St10_Input 0", "St10_Input 4",
			"St10_Clear 0", "St10_Clear 4", "St10_Memory 0", "St10_Memory 1");
		Assert.False(Obj("Com02_Shelf").activeSelf);
		Assert.True(Obj("St10_Evidences").activeSelf);
		Assert.Equal(new Color(100 / 255f, 80 / 255f, 55 / 255f), Obj("Woman").GetComponent<UI2DSprite>().color);
		Cleared(10);
	}

	[Fact]
	public void WrongCodesAndItemsNotYetHeldOpenNothing()
	{
		Begin("St.06");
		string log = Run("tap St06_Up_Dirt", Code("81431"), "show");
		Assert.True(Obj("St06_Dirt_Dummy").activeSelf);
		Assert.DoesNotContain("St01_Input 4", log);

		Begin("St.07");
		Says(Run("tap St07_Phone", "tap St07_Up_Cover", "show"), "St07_Phone 4");
		Assert.True(Obj("St07_Cover").activeSelf);

		// A wrong melody is said wrong and forgotten: the right one after it still plays the memo.
		Begin("St.08");
		log = Run("tap St08_Hint", "show", "tap St08_Piano", Enumerable.Range(1, 5).Select(k => "tap St08_Piano_0" + k).ToArray(), "show");
		Says(log, "St08_Hint 2", "St08_Piano 4");
		Assert.False(Obj("Gimmic_Blocker").activeSelf);
		Says(Run(new[] { 5, 2, 4, 3, 1 }.Select(k => "tap St08_Piano_0" + k).ToArray(), "show"), "St08_Piano 0");

		// Water before the book does nothing; the book alone gives no key; no key, no lock.
		Begin("St.09");
		Play("tap St09_Bar", Back, "tap St09_Vase", Use(1), "tap St09_Hold", Back, "tap St09_Book", Back, "tap St09_Stove", Use(1), "tap St09_Up_Stove");
		Assert.True(Obj("Use_Item0").GetComponent<UISprite>().enabled);
		log = Run("show", Use(2), "tap St09_Up_Stove", "show", "tap St09_Up_Stove", "show", Back, "tap St09_Lock", "show");
		Says(log, "St09_Book 0", "St09_Stove 0", "St09_Stove 2", "St09_Input 0");
		Assert.DoesNotContain("St09_Key 0", log);

		Begin("St.10");
		log = Run(new[] { 1, 2, 6, 7, 10, 11, 13, 16 }.Select(b => "tap Input_Btn_" + b.ToString("00")).ToArray(), "show");
		Assert.DoesNotContain("St10_Input 4", log);
	}
}
