/*
 * Routes UI button presses to the game's subsystems. Every public handler first plays its sound
 * cue through AudioController, then calls the matching part of GameManager.manager: screen, game,
 * upscreen or ui. The scene-changing handlers also hide the rectangle ad when ads are on, and they
 * run the scene move as a coroutine owned by this component.
 */
using UnityEngine;

public class BtnManager : MonoBehaviour
{	
	//メインスクリーン関連//
	public void PreLeftMove ()
	{
		AudioController.Play ("btn_move");
		GameManager.manager.screen.LeftMove ();
	}
	
	public void PreRightMove ()
	{
		AudioController.Play ("btn_move");
		GameManager.manager.screen.RightMove ();
	}
	
	public void PreTapBtn ()
	{
		AudioController.Play ("btn_tap");
		GameManager.manager.game.SerifuChange ();
	}
	
	/// <summary>
	/// close_mode is set from outside this method and decides whether the upper screen closes
	/// outright or steps back one level.
	/// </summary>
	public void PreBackBtn ()
	{
		AudioController.Play ("btn_close");
		
		if( close_mode )
		{
			GameManager.manager.upscreen.Close ();
			
		}else
		{
			GameManager.manager.upscreen.Back ();
		}
		
	}
	
	//表示切替ボタン//
	public bool close_mode{ get; set; }
	
	
	//メニュー画面//
	public void PreMenuOpen ()
	{
		AudioController.Play ("btn_menu");
		GameManager.manager.ui.MenuOn ();
	}
	
	public void PreMenuClose ()
	{
		AudioController.Play ("screen_up");
		GameManager.manager.ui.MenuOff ();
	}
	
	//ヒント画面//
	public void PreHintOpen (GameObject obj)
	{
		AudioController.Play ("btn_menu");
		//Hint1_Btn
		var objname = obj.transform.name;
		// The pressed button's object name is passed on unchanged, so UIManager.HintOn tells the
		// hint buttons apart by their names.
		GameManager.manager.ui.HintOn (objname);
	}
	
	public void PreHintClose ()
	{
		AudioController.Play ("btn_close");
		GameManager.manager.ui.HintOff ();
	}
	
	//移動するボタン//
	public void GoHome ()
	{
		AudioController.Play ("btn_imp");
		if (AdManager.IsAd) {
			AdManager.Instance.RectangleHide(string.Empty);
		}
		// The coroutine is started on this component, so Unity stops it if this object is disabled
		// or destroyed before the move finishes.
		StartCoroutine (GameManager.manager.game.SceneMove ("title"));		
	}
	
	public void GoSelect ()
	{
		AudioController.Play ("btn_imp");
		
		if (AdManager.IsAd) {
			AdManager.Instance.RectangleHide(string.Empty);
		}
		StartCoroutine (GameManager.manager.game.SceneMove ("select"));
	}
	
	public void GoNext ()
	{
		AudioController.Play ("btn_imp");

		if (AdManager.IsAd) {
			AdManager.Instance.RectangleHide(string.Empty);
		}

		StartCoroutine (GameManager.manager.game.SceneMove ("next"));
	}
	
	public void GoRetry ()
	{
		AudioController.Play ("btn_imp");
		
		if (AdManager.IsAd) {
			AdManager.Instance.RectangleHide(string.Empty);
		}

		StartCoroutine (GameManager.manager.game.SceneMove ("retry"));
	}
	
	public void GoClear ()
	{
		AudioController.Play ("btn_imp");
		// GoClear neither hides the ad nor changes scene; it runs the game's Btn_Fade coroutine
		// instead.
		StartCoroutine (GameManager.manager.game.Btn_Fade ());
	}
	 
	public void GoJoint ()
	{
		AudioController.Play ("btn_clear");
		GameManager.manager.game.GoJoint ();
	}
}
