/*
 * Drives a full-screen fade overlay made of a Collider2D, a TweenAlpha and a UI2DSprite on one
 * object. Both coroutines set the tween's direction and length, switch the overlay on, wait the
 * same number of seconds and then pass val to the optional callback.
 */
using UnityEngine;
using System.Collections;
using System;

public class GameEffects : MonoBehaviour
{

	public GameObject fade;
	public GameObject color;
	public GameObject quake;

	public void UIFadeOn ()
	{
		fade.GetComponent<Collider2D> ().enabled = true;
		fade.GetComponent<TweenAlpha> ().enabled = true;
		fade.GetComponent<UI2DSprite> ().enabled = true;
	}
	public void UIFadeOff ()
	{
		fade.GetComponent<Collider2D> ().enabled = false;
		fade.GetComponent<TweenAlpha> ().enabled = false;
		fade.GetComponent<UI2DSprite> ().enabled = false;
	}
	/// <summary>
	/// Fades from opaque to clear; the overlay and its collider stay enabled afterwards until
	/// UIFadeOff is called.
	/// </summary>
	public IEnumerator UIFadeIn (float sec, Action<String> cb = null, String val = "")
	{

		TweenAlpha alpha = fade.GetComponent<TweenAlpha> ();
		alpha.from = 1;
		alpha.to = 0;
		alpha.duration = sec;
		// The reset makes a reused tween replay from its new from value instead of staying where
		// the last fade ended.
		alpha.ResetToBeginning ();
		UIFadeOn ();

		yield return new WaitForSeconds (sec);

		if (cb != null) {
			cb (val);
		}



	}
	/// <summary>
	/// Runs the reverse fade, clear to opaque: UIFadeOut(0.5f, cb, "title") calls cb("title") after
	/// half a second.
	/// </summary>
	public IEnumerator UIFadeOut (float sec, Action<String> cb = null, String val = "")
	{
		TweenAlpha alpha = fade.GetComponent<TweenAlpha> ();
		alpha.from = 0;
		alpha.to = 1;
		alpha.duration = sec;
		alpha.ResetToBeginning ();
		UIFadeOn ();

		yield return new WaitForSeconds (sec);

		if (cb != null) {
			cb (val);
		}

	}






}
