using System.Collections;
using UnityEngine;

namespace ActTransmission
{
	/// <summary>
	/// One key and value to send to the server.
	/// </summary>
	public class PostData
	{
		public string Key { get; private set; }
		public int Value { get; private set; }

		public PostData(string key, int value)
		{
			Key = key;
			Value = value;
		}
	}

	public static class DataTransmission
	{
		/// <summary>
		/// Posts data as a form to the server's clear log and logs the answer. flag is not used.
		/// </summary>
		public static IEnumerator LogToServer(bool flag, PostData data)
		{
			string url = ServerExamination.BaseURL + "/log";
			WWWForm form = new WWWForm();
			form.AddField(data.Key, data.Value);
			WWW www = new WWW(url, form);
			yield return www;
			if (string.IsNullOrEmpty(www.error))
			{
				Debug.Log("LogToServer: " + www.text);
			}
			else
			{
				Debug.Log("LogToServer error: " + www.error);
			}
		}
	}
}
