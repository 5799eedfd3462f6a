using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Player;
using UnityEngine;
using Xunit;

// The game's state is static, as in Unity: one scene at a time, so tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts a player with empty PlayerPrefs, as a new user would.</summary>
public abstract class PlayerTest
{
	protected GamePlayer player;

	/// <summary>The back button, the dialogue's tap button.</summary>
	protected const string Back = "send \"NGUI Root\" PreBackBtn", Next = "send \"NGUI Root\" PreTapBtn";

	/// <summary>Pushing item slot n (from 1).</summary>
	protected static string Use(int slot) { return "send Item_Frame Push Use_Item" + (slot - 1); }

	/// <summary>Taps Input_Btn_01, _02 … as often as each count says (a wheel lock's code).</summary>
	protected static string[] Dials(params int[] counts)
	{
		return counts.SelectMany((n, i) => Enumerable.Repeat("tap Input_Btn_0" + (i + 1), n)).ToArray();
	}

	/// <summary>The dialogue line that shows.</summary>
	protected static string Said { get { return Text("Tool_Serifu_Label"); } }

	static PlayerTest()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS", Path.Combine(Path.GetTempPath(), "escape-test-prefs-" + Environment.ProcessId + ".json"));
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", Path.Combine(Path.GetTempPath(), "escape-test-data-" + Environment.ProcessId));
	}

	protected PlayerTest()
	{
		PlayerPrefs.DeleteAll();
	}

	protected List<string> Start(string scene)
	{
		player = new GamePlayer(scene);
		Assert.Empty(Runtime.Errors);
		return player.Do("show");
	}

	/// <summary>Runs the commands in turn and gives back all they printed; no script may throw.</summary>
	protected List<string> Play(params string[] commands)
	{
		List<string> printed = commands.SelectMany(c => player.Do(c)).ToList();
		Assert.Empty(Runtime.Errors);
		return printed;
	}

	/// <summary>The clear screen's button fades, shows the joint and saves the progress of stage n.</summary>
	protected void ClearSaves(int n)
	{
		Assert.True(Obj("Clear_Btn").activeSelf);
		Assert.False(PlayerPrefs.HasKey("ClearStage" + n));
		Play("send \"NGUI Root\" GoClear");
		Assert.True(Obj("Joint").activeSelf);
		Assert.Equal("Clear", PlayerPrefs.GetString("ClearStage" + n));
		Assert.Equal(n, PlayerPrefs.GetInt("StageNo" + n));
		Assert.Equal(n, PlayerPrefs.GetInt("MyScore"));
	}

	protected static GameObject Obj(string name)
	{
		return Scenes.Find(name);
	}

	protected static string Text(string name)
	{
		return Obj(name).GetComponent<UILabel>().text;
	}
}
