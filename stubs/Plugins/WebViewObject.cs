// Stand-in for unity-webview's WebViewObject (a customised one with LoadURLWithData): no page is
// shown; it prints the URL it opens and remembers it, its margins and its visibility.
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	public delegate void Callback(string msg);

	Callback callback;

	public string url { get; private set; }
	public bool visible { get; private set; }
	public int[] margins { get; private set; } = new int[4];

	/// <summary>The callback receives messages from the page's JavaScript; no page runs here.</summary>
	public void Init(Callback cb)
	{
		callback = cb;
	}

	public void LoadURLWithData(string url)
	{
		this.url = url;
		Debug.Log("[url] " + url);
	}

	public void SetMargins(int left, int top, int right, int bottom)
	{
		margins = new[] { left, top, right, bottom };
	}

	public void SetVisibility(bool v)
	{
		visible = v;
	}
}
