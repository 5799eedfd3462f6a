using UnityEngine;

/// <summary>
/// This script is used to select a language on the localization demo.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Language Selection")]
[RequireComponent(typeof(UIPopupList))]
public class LanguageSelection : MonoBehaviour
{
	UIPopupList mList;

	void Start ()
	{
		mList = GetComponent<UIPopupList>();

		// Add a list of known languages
		if (Localization.knownLanguages != null)
		{
			// The list is only replaced when known languages exist. Otherwise the items set in the
			// inspector stay.
			mList.items.Clear();
			for (int i = 0, imax = Localization.knownLanguages.Length; i < imax; ++i)
				mList.items.Add( Localization.knownLanguages[i] );
			// The handler is only added afterwards, so setting the starting value doesn't trigger
			// it.
			mList.value = Localization.language;
		}

		EventDelegate.Add(mList.onChange, OnChange);
	}

	/// <summary>
	/// UIPopupList.current is the popup that raised the change.
	/// </summary>
	void OnChange () { Localization.language = UIPopupList.current.value; }
}
