// Stand-in for the ad layer's banner and icon views (AdViewTop, AdViewBottom, AdWebViewIcon) and
// the tool area's receiver, which BarManager and MenuBtn reach by SendMessage. Each message prints
// `[ad] <object> <message>`; no ad is shown.
using UnityEngine;

public class AdView : MonoBehaviour
{
	public bool visible { get; private set; }

	void Say(string method)
	{
		Debug.Log("[ad] " + gameObject.name + " " + method);
	}

	void DispStart()
	{
		visible = true;
		Say("DispStart");
	}

	void AdcpcDisp()
	{
		visible = true;
		Say("AdcpcDisp");
	}

	void VisibilityOn()
	{
		visible = true;
		Say("VisibilityOn");
	}

	void VisibilityOff()
	{
		visible = false;
		Say("VisibilityOff");
	}

	/// <summary>Removes the icon view before the scene is left.</summary>
	void iconDestory()
	{
		visible = false;
		Say("iconDestory");
		Destroy(gameObject);
	}
}

/// <summary>Receives the top edge of the bottom banner, in world units, to lay out above it.</summary>
public class AdArea : MonoBehaviour
{
	public float adTop { get; private set; }

	void AdAreaGet(float top)
	{
		adTop = top;
		Debug.Log("[ad] " + gameObject.name + " AdAreaGet " + top.ToString(System.Globalization.CultureInfo.InvariantCulture));
	}
}
