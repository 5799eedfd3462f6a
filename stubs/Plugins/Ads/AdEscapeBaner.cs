// Stand-in for the ad layer's AdEscapeBaner, the title's banner: showing or hiding it prints a line.
using UnityEngine;

public class AdEscapeBaner : MonoBehaviour
{
	public bool visible { get; private set; }

	public void Show()
	{
		visible = true;
		Debug.Log("[ad] AdEscapeBaner Show");
	}

	public void Hide()
	{
		visible = false;
		Debug.Log("[ad] AdEscapeBaner Hide");
	}
}
