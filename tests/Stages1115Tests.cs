/*
 * Drives stages 11 to 15 through the PlayerTest helpers: each test starts a scene, feeds taps,
 * Back presses, item uses and dial codes to Play, and after each step compares Said, read as a
 * line name and an index, with the line that step should bring. Stage<T> reaches a component on
 * the Manager object so a test can check that stage's fields. Hit, Slot and Up read collider,
 * inventory and close-up state. Each clear path ends in Cleared once the evidence is up.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Stages 11 to 15, each played from its load to its clear, and the branches the clear path skips.</summary>
public class Stages1115Tests : PlayerTest
{
	/// <summary>
	/// Value of GameManager.manager.upscreen.now_up; each clear check expects the stage's evidence
	/// name here.
	/// </summary>
	static string Up { get { return GameManager.manager.upscreen.now_up; } }

	/// <summary>
	/// Fetches T from the object named Manager, so a test can read that stage script's public
	/// fields directly.
	/// </summary>
	static T Stage<T>() { return Obj("Manager").GetComponent<T>(); }

	/// <summary>
	/// True while the object's collider is on; the tests check for false after a piece is solved.
	/// The object must carry a Collider.
	/// </summary>
	static bool Hit(GameObject go) { return go.GetComponent<Collider>().enabled; }

	/// <summary>
	/// Slot n is Use_Item(n - 1), so Slot(1) reads Use_Item0; an empty slot, shown by a disabled
	/// sprite, gives null rather than a sprite name.
	/// </summary>
	static string Slot(int n) { UISprite s = Obj("Use_Item" + (n - 1)).GetComponent<UISprite>(); return s.enabled ? s.spriteName : null; }

	/// <summary>The close button runs StageClear; the clear button fades and saves the progress.</summary>
	void Cleared(int stage)
	{
		// set_close_mode goes first so the Back after it acts as the close button.
		Play("send \"NGUI Root\" set_close_mode True", Back);
		ClearSaves(stage);
	}

	[Fact]
	public void St11RecorderPlaysTheRecordAndTheCodeOpensTheBox()
	{
		Assert.Contains("Tool_Serifu_Label: St11_Intro 0", Start("St.11"));
		Play(Back, "tap St11_Handle", Back, "tap St11_Record", Back, "tap St11_Niddle", Back);
		Assert.Equal(new[] { "st11_item_handle", "st11_item_record", "st11_item_needle" }, new[] { Slot(1), Slot(2), Slot(3) });
		ManagerSt11 st = Stage<ManagerSt11>();
		Play("tap St11_Recorder", Use(1), "tap St11_Handle_Dummy");
		Assert.Equal("St11_Handle_Dummy 0", Said);
		Assert.False(Hit(st.st11_handle_dummy));
		Play("tap St11_Up_Recorder", Use(2), "tap St11_Up_Record_01");
		Assert.Equal("St11_Up_Record_01 0", Said);
		Assert.True(Hit(st.st11_needle_dummy));
		Play(Use(3), "tap St11_Niddle_Dummy");
		Assert.Equal("St11_Niddle_Dummy 0", Said);
		Assert.True(st.st11_record_02.activeSelf && !st.st11_record_01.activeSelf);
		// new string[3] is three nulls, so all three items were spent.
		Assert.Equal(new string[3], new[] { Slot(1), Slot(2), Slot(3) });

		Play(Back, Back, Back, Back, "tap St11_Input");
		Assert.Equal("St11_Input 0", Said);
		// Every solved lock in these tests ends on index 4 of its input line, and here the lock's
		// collider goes off with it.
		Play(Dials(4, 3, 2));
		Assert.Equal("St11_Input 4", Said);
		Assert.False(Hit(st.st11_input));
		Play(Back, "tap St11_Box", "tap St11_Up_Box");
		Assert.Equal("St11_Clear 0", Said);
		Assert.Equal("St11_Evidence", Up);
		Cleared(11);
	}

	/// <summary>
	/// Using the iron on the handkerchief changes the dummy's sprite, swaps part A for part B and
	/// empties slot 1; the code is then 2, 3, 4, 1.
	/// </summary>
	[Fact]
	public void St12IronedHandkerchiefAndTheFourButtonCode()
	{
		Start("St.12");
		Play("tap St12_Iron");
		Assert.Equal("St12_Iron 0", Said);
		Assert.Equal("st12_item_iron", Slot(1));
		Play(Back, "tap St12_Handkerchief", Use(1), "tap St12_Handkerchief_A");
		Assert.Equal("St12_Handkerchief 2", Said);
		ManagerSt12 st = Stage<ManagerSt12>();
		Assert.Equal("St12_Handkerchief_Dummy_1", st.st12_handkerchief_dummy.GetComponent<SpriteRenderer>().sprite.name);
		Assert.True(st.st12_handkerchief_b.activeSelf && !st.st12_handkerchief_a.activeSelf);
		Assert.Null(Slot(1));
		Play("tap St12_Handkerchief_B");
		Assert.Equal("St12_Handkerchief_B 0", Said);
		Play(Back, Back, "tap St12_Picture");
		Assert.Equal("St12_Picture 0", Said);
		Play(Back, "tap St12_Input", "tap Input_Btn_02", "tap Input_Btn_03", "tap Input_Btn_04", "tap Input_Btn_01");
		Assert.Equal("St12_Input 4", Said);
		Assert.Equal(new Vector3(0, 0.65f, -0.02f), st.input_action.transform.localPosition);
		Play("tap St12_Evidence");
		Assert.Equal("St12_Clear 0", Said);
		Assert.Equal("St12_Evidence", Up);
		Cleared(12);
	}

	[Fact]
	public void St13ShelfHintAndFiveWheelsThatRunZeroToNine()
	{
		Start("St.13");
		// The shelf tap answers with St13_Book, so the tap name and the line name differ.
		Play("tap Com02_Shelf");
		Assert.Equal("St13_Book 0", Said);
		Play(Back, "tap St13_Input");
		Assert.Equal("St13_Input 0", Said);
		SpriteRenderer wheel = Obj("Input_Btn_05").GetComponent<SpriteRenderer>();
		// The fifth wheel shows 9 after the first call and 0 after the second, so it wraps past 9;
		// the other wheels get 0 in both calls.
		Play(Dials(0, 0, 0, 0, 9));
		Assert.Equal("Input_Btn_05_9", wheel.sprite.name);
		Play(Dials(0, 0, 0, 0, 1));
		Assert.Equal("Input_Btn_05_0", wheel.sprite.name);
		Play(Dials(3, 5, 2, 2, 8));
		Assert.Equal("St13_Input 4", Said);
		Assert.False(Obj("St13_Lock").activeSelf);
		Play(Back, "tap St13_Evidence");
		Assert.Equal("St13_Clear 0", Said);
		Assert.Equal("St13_Evidence", Up);
		Cleared(13);
	}

	[Fact]
	public void St14BenchHintCalendarThenTheLock()
	{
		Start("St.14");
		foreach (string name in new[] { "Bench", "Hint", "Calendar" })
		{
			Play("tap St14_" + name);
			Assert.Equal("St14_" + name + " 0", Said);
			Play(Back);
		}
		Play("tap St14_Input", "tap St14_Lock");
		Assert.Equal("St14_Input 0", Said);
		Play(Dials(1, 8, 4, 9));
		Assert.Equal("St14_Input 4", Said);
		Assert.False(Hit(Stage<ManagerSt14>().st14_input));
		Play(Back, "tap St14_Box");
		Assert.Equal("St14_Box 0", Said);
		Play("tap St14_Up_Box");
		Assert.Equal("St14_Clear 0", Said);
		Assert.Equal("St14_Evidence", Up);
		Cleared(14);
	}

	[Fact]
	public void St15CutMemoCodeEvidencesAndTheFlashback()
	{
		Start("St.15");
		Play("tap St15_Book");
		Assert.Equal("St15_Book 0", Said);
		Play(Back, "tap St15_Memo", Back, "tap Com03_Clock");
		Assert.Equal("St15_Clock 0", Said);
		Play(Back, "tap St15_Scissors");
		ManagerSt15 st = Stage<ManagerSt15>();
		Assert.Equal("St15_Scissors 0", Said);
		Assert.False(st.st15_open.activeSelf || st.st15_open_dummy.activeSelf);
		Play(Back, "tap Com03_Clock");
		// A second clock tap gives the Com03_Clock line instead of St15_Clock.
		Assert.Equal("Com03_Clock 0", Said);
		Play(Back, Use(1), Use(1), Use(2), "tap St15_Up_Memo");
		Assert.Equal("St15_Memo 2", Said);
		// The cut leaves the half memo in slot 1 and empties slot 2.
		Assert.Equal(new[] { "st15_item_memo_harf", null }, new[] { Slot(1), Slot(2) });

		Play(Back, "tap St15_Input");
		Play(Dials(9, 0, 7, 0));
		Assert.Equal("St15_Input 4", Said);
		Assert.False(Hit(st.st15_input));
		Play(Back, "tap St15_Box", "tap St15_Up_Box");
		Assert.Equal("St15_Clear 0", Said);
		// Next moves past the clear line and swaps the single evidence for the set.
		Play(Next);
		Assert.True(st.st15_evidences.activeSelf && !st.st15_evidence.activeSelf);
		// The close button starts the flashback, not the clear.
		Play("send \"NGUI Root\" set_close_mode True", Back);
		Assert.False(Obj("Clear_Obj").activeSelf);
		Assert.True(st.st15_memory.activeSelf);
		Assert.Equal("St15_Memory 0", Said);
		// The colour is sampled before Next so the change on the second memory line can be shown.
		Color before = st._woman.color;
		Play(Next);
		Assert.Equal("St15_Memory 1", Said);
		Assert.NotEqual(before, st._woman.color);
		Cleared(15);
	}

	/// <summary>An item used before it is held, the needle slot before the record, and wrong codes change nothing.</summary>
	[Fact]
	public void ItemsNotHeldAndWrongCodesOpenNothing()
	{
		// Stage 11 checks an item used before it is held, stage 12 a handkerchief tapped without
		// the iron and a wrong code, and stage 15 a memo used with no scissors.
		Start("St.11");
		ManagerSt11 st11 = Stage<ManagerSt11>();
		Play(Back, "tap St11_Recorder", "tap St11_Handle_Dummy");
		// Without the handle in hand the dummy answers with index 2 and keeps its collider.
		Assert.Equal("St11_Handle_Dummy 2", Said);
		Play("tap St11_Niddle_Dummy");
		// The needle dummy adds no line before the record is placed, so Said still holds the
		// handle refusal.
		Assert.Equal("St11_Handle_Dummy 2", Said);
		Assert.True(Hit(st11.st11_handle_dummy) && st11.st11_record_01.activeSelf && !st11.st11_record_02.activeSelf);
		Play(Back, Back, "tap St11_Input");
		Play(Dials(4, 3, 1));
		Assert.Equal("St11_Input 0", Said);
		Assert.True(Hit(st11.st11_input));

		Start("St.12");
		Play("tap St12_Handkerchief", "tap St12_Handkerchief_A");
		Assert.Equal("St12_Handkerchief 0", Said);
		Assert.True(Stage<ManagerSt12>().st12_handkerchief_a.activeSelf);
		// A wrong code says so, then the count starts again: the right one still opens.
		Assert.Contains("[sound] st00_ng", Play(Back, "tap St12_Input", "tap Input_Btn_02", "tap Input_Btn_03", "tap Input_Btn_01", "tap Input_Btn_04"));
		Assert.Equal("St12_Picture 0", Said);
		Play("tap Input_Btn_02", "tap Input_Btn_03", "tap Input_Btn_04", "tap Input_Btn_01");
		Assert.Equal("St12_Input 4", Said);

		Start("St.15");
		Play("tap St15_Memo", Back, Use(1), Use(1), "tap St15_Up_Memo");
		Assert.Equal("St12_Handkerchief 0", Said);
		// With no scissors held the memo stays whole in slot 1.
		Assert.Equal("st15_item_memo", Slot(1));
	}
}
