using System;

public static class ServerExamination
{
	/// <summary>
	/// The game server's base URL without its closing slash (callers append "/hint.php"): GAME_SERVER_URL if
	/// set, else http://localhost:8080.
	/// </summary>
	public static string BaseURL
	{
		get
		{
			string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
			return (string.IsNullOrEmpty(url) ? "http://localhost:8080" : url).TrimEnd('/');
		}
	}
}
