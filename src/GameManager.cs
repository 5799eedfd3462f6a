/*
 * Runs one scene of the game. Awake finds the scene's managers by object name and stores them in
 * the static manager struct. It then reads the stage number from the scene name and initializes
 * the UI, upscreen, screen, item and point managers in that order, and Start sets up the first
 * screen and fades in. Each left click is raycast and routed by the hit object's name to the
 * upscreen, to item pickup and then to Gimmic. Clearing runs StageClear, Btn_Fade and GoJoint,
 * which saves progress and sends it to the server; SceneMove fades out before loading another
 * scene by name.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using ActTransmission;

public class GameManager : MonoBehaviour
{
	#region System
	/// <summary>
	/// Other classes reach every manager through this static struct. InitManager fills all of its
	/// fields except point, which Awake sets after the UI is initialized.
	/// </summary>
	public static GameManager.Manager manager;
	/// <summary>
	/// Set in Awake from the scene name. It is 0 for scenes whose name lacks "St.", and Start and
	/// OnApplicationPause show no ads for those scenes.
	/// </summary>
	public static int stage_num{get;private set;}
	protected int ending_num;
	/// <summary>
	/// Random duration for the clear button's alpha tween, drawn once per scene in Awake.
	/// </summary>
	private float fade_time;
	public bool clear_flg;

	/// <summary>
	/// Per-scene state for the shared shelf gimmicks. Each toggle records whether its gimmick is
	/// open, so BackBtnAction knows what to close.
	/// </summary>
	[SerializeField]
	protected Commons commons;
	#region *** Component ***
	[System.Serializable]
	protected struct Commons
	{
		 public TweenPosition sc01_slide;
		 /// <summary>
		 /// Each flip array pairs an open view at index 0 with a closed view at index 1.
		 /// </summary>
		 public GameObject[] sc02_flip;
		 public GameObject[] sc05_flip;
		 public bool sc01_slide_tgl{get;set;}
		 public bool sc02_flip_tgl{get;set;}
		 public bool sc05_flip_tgl{get;set;}
		 /// <summary>
		 /// Set on the first Btn_Fade run, so any later call does nothing.
		 /// </summary>
		 public bool clear_btn_block{get;set;}
	}
	[System.Serializable]
	public struct Manager
	{
		public GameManager game;
		public BtnManager btn;
		public ScreenManager screen;
		public UpscreenManager upscreen;
		public UIManager ui;
		public GameEffects effects;
		public ItemManager item;
		public CharacterManager character;
		public SerifuManager serifu;
		public HintWebView hint;
		public  ClearObj clear;
		public PointManager point;
	}
	#endregion
	#endregion
	#region Unity CallBack
	protected virtual void Awake()
	{
		// Must run first, because every InitSetting call below reads the manager struct.
		this.InitManager();
		if(SceneManager.GetActiveScene().name.Contains("St."))
		{
			// For a scene named "St.07", Substring(3) gives "07" and stage_num becomes 7.
			// Everything after the first three characters must parse as an integer.
			stage_num = int.Parse(SceneManager.GetActiveScene().name.Substring(3));
		}
		else
		{
			stage_num = 0;
		}
		Debug.Log("stage_num"+stage_num);
		float fade_min= PlayerPrefs.GetFloat("fade_min",1.4f);
		float fade_max= PlayerPrefs.GetFloat("fade_max",2.0f);
		// With the defaults this gives a value between 1.4 and 2.0 seconds, unless PlayerPrefs
		// holds either bound.
		fade_time = Random.Range(fade_min,fade_max);
		manager.ui.InitSetting();
		manager.upscreen.InitSetting();
		manager.screen.InitSetting();
		manager.item.InitSetting();
		// PointManager is taken from the menu object rather than found by name, after the UI
		// settings are initialized.
		manager.point = manager.ui.menu.obj.GetComponent<PointManager>();
		manager.point.InitSetting();
		// Hides every item slot sprite so the bar starts empty.
		this.ActiveFalse();
	}

	[ContextMenu("InitManager")]
	public void InitManager()
	{
		// Objects are found by fixed names; if one is missing, GetComponent is called on null and
		// throws.
		manager.game = this.GetComponent<GameManager>();
		manager.btn = GameObject.Find("NGUI Root").GetComponent<BtnManager>();
		manager.screen = GameObject.Find("Screen").GetComponent<ScreenManager>();
		manager.upscreen = GameObject.Find("UpScreen").GetComponent<UpscreenManager>();
		manager.ui = GameObject.Find("NGUI Root").GetComponent<UIManager>();
		manager.effects = GameObject.Find("Game").GetComponent<GameEffects>();
		// These lookups go through the UI tool frames, so ui must already be assigned above.
		manager.item= manager.ui.tool.top.transform.Find("Item_Frame").GetComponent<ItemManager>();
		manager.character = manager.ui.tool.bottom.transform.Find("Text_Frame").GetComponent<CharacterManager>();
		manager.serifu = manager.ui.tool.bottom.transform.Find("Text_Frame").GetComponent<SerifuManager>();
		manager.clear = GameObject.Find("Manager/ClearObj").GetComponent<ClearObj>();
	}

	protected virtual IEnumerator Start()
	{
		// Stage 0 scenes show no banners and keep the gimmick blocker active after the fade.
		if(stage_num != 0)
		{
		  Singleton<AdManager>.Instance.BannerShow("上段バナー");
		  Singleton<AdManager>.Instance.BannerShow("下段バナー");
		}
		manager.screen.StageSetUp();

		// The fade sprite is enabled so it covers the screen during the two-second wait before
		// UIFadeIn runs for 1.5 seconds.
		manager.effects.fade.GetComponent<UI2DSprite>().enabled = true;
		yield return new WaitForSeconds(2);
		yield return StartCoroutine(manager.effects.UIFadeIn(1.5f));
		if(stage_num != 0)
		{
			manager.screen.gimmic_blocker.SetActive(false);
			manager.ui.tool.move.SetActive(true);
		}
	}

	void Update()
	{
		// While a camera fade is active, clicks are ignored and StageUpdate is skipped as well.
		if(MyFader.CameraFade.IsActive) return;
		if(Input.GetMouseButtonDown(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if(Physics.Raycast(ray,out hit,Mathf.Infinity))
			{
				GameObject[] upscr_obj = manager.upscreen.obj;
				Debug.Log(hit.transform.name);
				// An object whose name matches an upscreen entry opens that entry. Duplicate names
				// open it once per match.
				for(var i = 0; i < upscr_obj.Length; i++)
				{

					if(hit.transform.name == upscr_obj[i].name)
					{
						manager.upscreen.Show(hit.transform.name,"Upscreen");
					}
				}
				// Names like "Item12" are pickups: Substring(4) gives item number 12 and the
				// object is disabled after ItemGet. A bare "Item" fails the length check and is
				// skipped.
				if(hit.transform.name.Length>=5 && hit.transform.name.Substring(0,4)== "Item")
				{
					int item_num = int.Parse(hit.transform.name.Substring(4));
					string spritename= hit.transform.GetComponent<SpriteRenderer>().sprite.name;
					manager.item.ItemGet(item_num,spritename);
					hit.transform.gameObject.Disable();
				}
					Gimmic(hit.transform.name);
			}

		}
		StageUpdate();
	}

	protected virtual void StageUpdate(){}

	#endregion
	#region Event

	/// <summary>
	/// Names containing "Com0" show common dialogue, opening the text upscreen only when its state
	/// is 0. The switch then runs the shared shelf gimmicks, and the method is virtual so an
	/// override can handle more names.
	/// </summary>
	public virtual void Gimmic(string Name)
	{
		if(Name.Contains("Com0"))
		{
			if(manager.upscreen.state == 0)
			{
				manager.upscreen.Show("TextUp", "Upscreen");
			}
			manager.serifu.SelectEvent(Name,"cmn");
			manager.serifu.TextChange();
		}
		switch(Name)
		{
			case "sc01_Slide_Right": StartCoroutine(sc01_Slide()); break;
			case "sc02_Flip_Open": sc02_Flip();break;
			case "sc02_Flip_Close": sc02_Flip();break;
			case "sc05_Flip_Open": sc05_Flip();break;
			case "sc05_Flip_Close": sc05_Flip();break;
			default: break;
		}

	}

	/// <summary>
	/// Locking turns off the menu collider and the move and gimmick tools and turns the blocker on;
	/// false reverses every step.
	/// </summary>
	public void ScreenLock(bool _lock = true)
	{
		UIManager.Tool tool = manager.ui.tool;
		GameObject gimmic_blocker = manager.screen.gimmic_blocker;
		tool.menu.GetComponent<Collider2D>().enabled = !_lock;
		tool.move.SetActive(!_lock);
		tool.gimmic.SetActive(!_lock);
		gimmic_blocker.SetActive(_lock);
	}

	public virtual void SerifuChange()
	{
		// SetAction(0) reads the event at the current text counter before TextChange advances it.
		this.TextActction(manager.serifu.SetAction(0));
		manager.serifu.TextChange();
	}

	public void GimmicText(string gimmic, int num = 0)
	{
		// num picks the starting dialogue entry; 0 keeps the current counter in both SetAction and
		// TextChange.
		manager.serifu.SelectEvent(gimmic,"stage");
		this.TextActction(manager.serifu.SetAction(num));
		manager.serifu.TextChange(num);
	}

	/// <summary>
	/// Receives the event string of the entry about to be shown. The string is empty when that
	/// entry has none or is out of range.
	/// </summary>
	public virtual void TextActction(string eve){}

	#endregion
	#region back Event
	/// <summary>
	/// Closes any open shelf gimmick: it rewinds the slide tween and restores the closed view
	/// (index 1) of each flip.
	/// </summary>
	public virtual void BackBtnAction()
	{
		if(commons.sc01_slide_tgl)
		{
			commons.sc01_slide_tgl= false;
			commons.sc01_slide.ResetToBeginning();
		}
		if(commons.sc02_flip_tgl)
		{
			commons.sc02_flip_tgl = false;
			commons.sc02_flip[1].SetActive(true);
			commons.sc02_flip[0].SetActive(false);
		}
		if(commons.sc05_flip_tgl)
		{
			commons.sc05_flip_tgl= false;
			commons.sc05_flip[1].SetActive(true);
			commons.sc05_flip[0].SetActive(false);
		}
	}
	#endregion
	#region Game Method

	public virtual void BgAction(int num)
	{
		UISprite tool_location = manager.ui.tool.location.GetComponent<UISprite>();
		// Values 1 to 8 pick the location label sprite; any other value leaves it unchanged.
		switch (num)
		{
			case 1: tool_location.spriteName = "tool_text_entrance";break;
			case 2: tool_location.spriteName = "tool_text_lobby";break;
			case 3: tool_location.spriteName = "tool_text_lounge";break;
			case 4: tool_location.spriteName = "tool_text_living";break;
			case 5: tool_location.spriteName = "tool_text_hall";break;
			case 6: tool_location.spriteName = "tool_text_balconuy";break;
			case 7: tool_location.spriteName = "tool_text_bedroom";break;
			case 8: tool_location.spriteName = "tool_text_sunroom";break;
			default: break;
		}
	}

	public IEnumerator SceneMove(string where)
	{
		// These are the two digits of the scene name. For stage 9, retry builds "St.09", while
		// next uses 10, giving ten 1 and one 0, so "St.10".
		int ten = (stage_num/10)%10;
		int one = (stage_num)%10;
		if(where == "next")
		{
			ten =((stage_num+1)/10)%10;
			one = (stage_num+1)%10;
		}

		// Input stays blocked from the start of the fade through the load.
		manager.screen.gimmic_blocker.SetActive(true);
		yield return StartCoroutine(manager.effects.UIFadeOut(1.5f));
		switch (where)
		{
			case "retry":
				SceneManager.LoadScene("St."+ten+one);
				break;
			case "select":
				SceneManager.LoadScene("Sys.StageSelect");
				break;
			case "next":
				// At stage 25, next loads one of two endings chosen by ending_num instead of
				// another stage.
				if(stage_num == 25)
				{
					if(ending_num==1)
					{
						SceneManager.LoadScene("Eve.NormalEnding");
					}
					else
					{
						SceneManager.LoadScene("Eve.TrueEnding");
					}
				}
				else
				{
					SceneManager.LoadScene("St."+(ten)+(one));
				}
				break;
			case "title":
				SceneManager.LoadScene("Sys.Title");
				break;
			case "result":
				SceneManager.LoadScene("Sys.Result");
				break;
			case "ending":
				SceneManager.LoadScene("Eve.Ending");
				break;
			case "opening":
				SceneManager.LoadScene("Eve.Opening");
				break;
			case "st01":
				SceneManager.LoadScene("St.01");
				break;
			default: break;
		}
	}

	public IEnumerator StageClear()
	{
		// Shows the clear overlay with input blocked, then shows its button after one second.
		manager.ui.clear.obj.SetActive(true);
		manager.screen.gimmic_blocker.SetActive(true);
		yield return new WaitForSeconds(1);
		manager.ui.clear.btn.SetActive(true);
	}

	public IEnumerator Btn_Fade()
	{

		if(!commons.clear_btn_block)
		{
			// Waits the tween's duration plus 0.1 to 0.3 seconds before hiding the overlay and
			// continuing.
			float timing =  Random.Range(0.1f,0.3f);
			commons.clear_btn_block= true;
			manager.ui.clear.btn.GetComponent<TweenAlpha>().duration = fade_time;
			manager.ui.clear.btn.GetComponent<TweenAlpha>().enabled = true;
			yield return new WaitForSeconds(fade_time+timing);
			manager.ui.clear.obj.SetActive(false);
			GoJoint();
		}
	}
	public void GoJoint()
	{
		StageSave();
		StartCoroutine(ServerSend());
		manager.clear.OnMouseDown();
	}

	/// <summary>
	/// Writes the last cleared stage and a per-stage clear key, and raises MyScore only upward:
	/// clearing stage 3 when MyScore is 5 leaves it at 5.
	/// </summary>
	protected void StageSave()
	{
		//次のシーンの読み込み
		PlayerPrefs.SetInt("StageNo", stage_num);
		//クリア情報
		PlayerPrefs.SetInt("StageNo" + stage_num, stage_num);
		//記録
		if(!PlayerPrefs.HasKey("MyScore") || stage_num > PlayerPrefs.GetInt("MyScore"))
		{
			PlayerPrefs.SetInt("MyScore", stage_num);
		}
		//クリア記録
		PlayerPrefs.SetString("ClearStage" + stage_num, "Clear");
	}

	protected IEnumerator ServerSend()
	{
		// Logs the cleared stage number to the server under the label clearstage.
		PostData clearstage = new PostData("clearstage",stage_num);
		yield return StartCoroutine(DataTransmission.LogToServer(false,clearstage));
	}
	#endregion
	#region Common Method

	/// <summary>
	/// On resume (Pause false) in a stage scene, a full-screen ad is shown when ads are enabled.
	/// </summary>
	private void OnApplicationPause(bool Pause)
	{
		if(AdManager.IsAd)
		{
			if(!Pause)
			{
				if(stage_num != 0)
				{
					Singleton<AdManager>.Instance.FullScreenAdShow();
				}
			}
		}
	}

	private void OnDestroy()
	{
		StopAllCoroutines();
	}
	protected void ActiveFalse()
	{
		manager.item.ActiveFalse();
	}

	/// <summary>
	/// Screen_Lock hides the gimmick tool, Screen_Lock2 hides the move tool, and Screen_Lock3 hides
	/// both. Unlike ScreenLock, none of them touches the menu collider.
	/// </summary>
	public void Screen_Lock(bool _lock = true)
	{
		manager.screen.gimmic_blocker.SetActive(_lock);
		manager.ui.tool.gimmic.SetActive(!_lock);
	}

	public void Screen_Lock2(bool _lock = true)
	{
		manager.screen.gimmic_blocker.SetActive(_lock);
		manager.ui.tool.move.SetActive(!_lock);
	}

	public void Screen_Lock3(bool _lock = true)
	{
		manager.screen.gimmic_blocker.SetActive(_lock);
		manager.ui.tool.gimmic.SetActive(!_lock);
		manager.ui.tool.move.SetActive(!_lock);
	}
	#endregion
	#region 01
	private IEnumerator sc01_Slide()
	{
		// The toggle is copied and written back only after the tween's duration, with input locked
		// meanwhile. Until the slide ends, BackBtnAction still sees the old state.
		bool tgl = commons.sc01_slide_tgl;
		AudioController.Play("st00_shelf_slide");
		if(!tgl)
		{
			commons.sc01_slide.PlayForward();
			tgl= true;
		}
		else
		{
			commons.sc01_slide.PlayReverse();
			tgl= false;
		}
		this.Screen_Lock();
		yield return new WaitForSeconds(commons.sc01_slide.duration);
		commons.sc01_slide_tgl = tgl;
		this.Screen_Lock(false);
	}

	#endregion
	#region 02
	private void sc02_Flip()
	{
		// Opening shows view 0 and hides view 1; closing does the reverse.
		bool tgl = commons.sc02_flip_tgl;
		AudioController.Play("st00_shelf_open");
		if(!tgl)
		{
			commons.sc02_flip[0].SetActive(true);
			commons.sc02_flip[1].SetActive(false);
			tgl= true;
		}
		else
		{
			commons.sc02_flip[1].SetActive(true);
			commons.sc02_flip[0].SetActive(false);
			tgl= false;
		}
		commons.sc02_flip_tgl = tgl;
	}
	#endregion
	#region 05
	private void sc05_Flip()
	{
		// Does the same open/close swap as sc02_Flip for its own pair of views and its own toggle.
		bool tgl = commons.sc05_flip_tgl;
		AudioController.Play("st00_shelf_open");
		if(!tgl)
		{
			commons.sc05_flip[0].SetActive(true);
			commons.sc05_flip[1].SetActive(false);
			tgl= true;
		}
		else
		{
			commons.sc05_flip[1].SetActive(true);
			commons.sc05_flip[0].SetActive(false);
			tgl= false;
		}
		commons.sc05_flip_tgl= tgl;
	}
	#endregion

}
