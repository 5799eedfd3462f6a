// Stand-in for NGUI (Tasharen Entertainment): the popup list, its change delegates and the
// localization language, as LanguageSelection uses them.
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();

	readonly Callback callback;

	EventDelegate(Callback callback)
	{
		this.callback = callback;
	}

	/// <summary>Adds the callback to the list unless it is already there, as NGUI does.</summary>
	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		foreach (EventDelegate d in list)
			if (d.callback == callback)
				return d;
		EventDelegate added = new EventDelegate(callback);
		list.Add(added);
		return added;
	}

	internal static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate d in list.ToArray())
			d.callback();
	}
}

public class UIPopupList : MonoBehaviour
{
	/// <summary>The popup whose onChange delegates are running.</summary>
	public static UIPopupList current;

	public List<string> items = new List<string>();
	public List<EventDelegate> onChange = new List<EventDelegate>();

	string selected;

	/// <summary>A new value runs onChange with current set to this popup.</summary>
	public string value
	{
		get { return selected; }
		set
		{
			if (selected == value)
				return;
			selected = value;
			if (value == null)
				return;
			UIPopupList old = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = old;
		}
	}
}

/// <summary>The chosen language is kept in PlayerPrefs under "Language", as NGUI keeps it.</summary>
public static class Localization
{
	static readonly string[] loaded = { "English", "Japanese" };
	const string Default = "Japanese";

	/// <summary>The languages whose localization is loaded.</summary>
	public static string[] knownLanguages
	{
		get { return (string[])loaded.Clone(); }
	}

	/// <summary>Setting a language that is not loaded leaves the current one.</summary>
	public static string language
	{
		get { return PlayerPrefs.GetString("Language", Default); }
		set
		{
			if (System.Array.IndexOf(loaded, value) >= 0)
				PlayerPrefs.SetString("Language", value);
		}
	}
}
