/*
 * Plays the stage select, the opening narration and the true ending through GamePlayer commands,
 * each test starting from empty PlayerPrefs. Saved StageNo keys decide which select buttons open,
 * and the "[scene]" lines returned by Play show which scene each message loaded.
 */
using Xunit;
using UnityEngine;

public class SceneTests : PlayerTest
{
	/// <summary>
	/// Reads activeSelf, so it reports the object's own flag and not whether a parent hides it.
	/// </summary>
	static bool On(string name) { return Obj(name).activeSelf; }

	[Fact]
	public void SelectOpensClearedStagesStepsPagesAndLeaves()
	{
		// Stage 25 cleared too: it has no next button to open.
		foreach (int n in new[] { 1, 2, 25 }) PlayerPrefs.SetInt("StageNo" + n, n);
		// StageNo1 and StageNo2 open buttons 1 to 3, since each cleared stage opens the one after
		// it; StageNo25 only shows its clear mark.
		Start("Sys.StageSelect");
		Assert.True(On("StageBtn_01") && On("StageBtn_02") && On("StageBtn_03") && On("StageClear_01") && On("StageClear_02") && On("StageClear_25"));
		// Stage 3 is not cleared, so button 04 stays shut; page 1 has no back button.
		Assert.False(On("StageBtn_04") || On("StageClear_03") || On("Btn_Back"));

		Play("send Manager GoPageNext");
		Assert.True(On("Page_02") && On("Btn_Back") && On("Btn_Next"));
		// From page 2, three more steps reach the last page, page 5, where Btn_Next is hidden.
		Play("send Manager GoPageNext", "send Manager GoPageNext", "send Manager GoPageNext");
		Assert.True(On("Page_05") && On("Btn_Back"));
		Assert.False(On("Page_04") || On("Btn_Next"));
		Play("send Manager GoPageBack");
		Assert.True(On("Page_04") && On("Btn_Next"));
		Play("send Manager GoPageBack", "send Manager GoPageBack", "send Manager GoPageBack");
		Assert.True(On("Page_01") && On("Btn_Next"));
		Assert.False(On("Page_02") || On("Btn_Back"));

		// The message goes straight to Manager, so stage 12 loads even though its button is not
		// open.
		Assert.Contains("[scene] St.12", Play("send Manager PreStageSelect Btn_Select_12"));
		Play("load Sys.StageSelect");
		Assert.Contains("[scene] Sys.Title", Play("send Manager PreGoHome"));
	}

	[Fact]
	public void OpeningNarratesFiveLinesThenStageOne()
	{
		Assert.Contains("Event_Label: 私は記者よ", Start("Eve.Opening"));
		// Four steps after the first line reach the fifth and last line, with the event panel
		// still up.
		Play("send Manager Event_Next", "send Manager Event_Next", "send Manager Event_Next", "send Manager Event_Next");
		Assert.Equal("さあ、答えなさい！…", Text("Event_Label"));
		Assert.True(On("Event_Base"));
		// A fifth step past the last line leaves for stage 1.
		Assert.Contains("[scene] St.01", Play("send Manager Event_Next"));
	}

	[Fact]
	public void EndingAfterLastStageShowsEvidenceThenResult()
	{
		Start("St.25");
		Assert.Contains("[scene] Eve.TrueEnding", Play("send \"NGUI Root\" GoNext"));
		Assert.Equal("Ending 0", Text("Tool_Serifu_Label"));

		// Line 1 carries Evidence: the frames run to the last, then the dialogue steps on by itself.
		Play("send \"NGUI Root\" PreTapBtn");
		SpriteRenderer evidence = Obj("Ending_Evidence").GetComponent<SpriteRenderer>();
		Assert.Equal("Ending_Evidence_4", evidence.sprite.name);
		Assert.False(evidence.enabled || On("Gimmic_Blocker"));
		Assert.Equal("Ending 2", Text("Tool_Serifu_Label"));

		// Line 3 carries Last: fade to the result, narration from its first line.
		Play("send \"NGUI Root\" PreTapBtn");
		Assert.True(On("Result") && On("Event_Base") && On("Gimmic_Blocker"));
		Assert.False(On("Tool_Bottom") || On("Result_Text"));
		Assert.Equal("こうして富岡たちの陰謀は明るみになり\n私の戦いも終わった...", Text("Event_Label"));
		// The result narration has five lines: four steps leave Result_Text hidden, and the fifth
		// ends the narration and shows it.
		Play("send Manager Event_Next", "send Manager Event_Next", "send Manager Event_Next", "send Manager Event_Next");
		Assert.False(On("Result_Text"));
		Play("send Manager Event_Next");
		Assert.True(On("Result_Text"));
		Assert.False(On("Event_Base") || On("Result_Btn"));
		// The result button only appears once the result fade is over.
		Play("send Manager ResultFadeOff");
		Assert.True(On("Result_Btn"));
	}
}
