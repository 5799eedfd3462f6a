// Stand-in for the ad layer's ActPackage, the maker's app-package page on the title: it may always
// be shown, and loading or closing it prints a line.
using UnityEngine;

public class ActPackage : MonoBehaviour
{
	public bool visible { get; private set; }

	public bool EnableDisplay()
	{
		return true;
	}

	public void LoadUniWebView()
	{
		visible = true;
		Debug.Log("[ad] ActPackage LoadUniWebView");
	}

	public void Close()
	{
		visible = false;
		Debug.Log("[ad] ActPackage Close");
	}
}
