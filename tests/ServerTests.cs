/*
 * Runs the title and a stage against a local GameServer and checks the URL the game opened or the
 * clear log the server kept. Each test builds its own server; the constructor points the game at
 * it through two environment variables, and Dispose undoes this.
 */
using System;
using System.Net;
using Server;
using UnityEngine;
using Xunit;

/// <summary>The game's URLs reach the stand-in server through http_proxy; its base URL is a setting.</summary>
public class ServerTests : PlayerTest, IDisposable
{
	/// <summary>
	/// Xunit builds a new instance for each test, so each test gets its own server and port.
	/// </summary>
	readonly GameServer server = new GameServer();

	public ServerTests()
	{
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + server.Port);
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:" + server.Port + "/");
	}

	public void Dispose()
	{
		// Unsetting http_proxy keeps later tests from sending requests to a disposed server.
		Environment.SetEnvironmentVariable("http_proxy", null);
		server.Dispose();
	}

	[Fact]
	public void ShareOpensTheTweetWithTheServersMessage()
	{
		PlayerPrefs.SetInt("MyScore", 7);
		Start("Sys.Title");
		// The 7 in the expected tweet text comes from the MyScore saved above.
		string message = WebUtility.UrlEncode("I escaped from 7 rooms!\n#EscapeGame");
		Assert.Contains("[url] https://twitter.com/intent/tweet?&text=" + message, Play("new Share TwitterBtn", "send Share SendTwitterBtn"));
	}

	[Fact]
	public void ClearingAStageLeavesItsClearLog()
	{
		Start("St.03");
		Play("send \"NGUI Root\" GoJoint");
		Assert.Equal("Clear", PlayerPrefs.GetString("ClearStage3"));
		// Exactly one clear is logged, and its clearstage field holds the stage number as the
		// string "3".
		Assert.Equal("3", Assert.Single(server.ClearLogs)["clearstage"]);
	}
}
