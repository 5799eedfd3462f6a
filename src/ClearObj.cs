/*
 * Acts as the clear trigger on a stage object. When clicked or hovered, it hides the banner ads
 * and turns on the "Joint" panel under the NGUI root, and it shows the rectangle ad when ads are
 * on.
 */
using UnityEngine;

using Random = UnityEngine.Random;

public class ClearObj : MonoBehaviour
{

		private GameObject JointObj;
		private GameObject ToolBar;
		private string mode;
		private int random;
		private int revel;
		private int StageNum;
		void Awake ()
		{
		
				if (Application.loadedLevelName.Contains ("st")) {
						// A scene name like "st12" gives a StageNum of 12, taken from the
						// characters after the first two.
						StageNum = int.Parse (Application.loadedLevelName.Substring (2));
			
				}
		
				ToolBar = GameObject.Find ("NGUI Root");
				// Both lookups run in Awake, so the scene must already contain "NGUI Root" with a
				// child named "Joint".
				JointObj = ToolBar.transform.Find ("Joint").gameObject;
		}

		public void OnMouseDown ()
		{

	//次のシーンに進むため、広告は非表示にしておく（広告が見切れるため）
	AdManager.Instance.BannerHide("下段バナー");//imobile
	AdManager.Instance.BannerHide("下段バナーUP");
	AdManager.Instance.BannerHide("上段バナー");
	AudioController.Play ("btn_clear");
	
	JointObj.SetActive (true);
	if (AdManager.IsAd) {
		AdManager.Instance.RectangleShow(string.Empty);
	}
		
				
		}
	
		/// <summary>
		/// Unity calls OnMouseOver every frame the pointer stays over the collider, so these calls
		/// repeat for as long as it hovers.
		/// </summary>
		public void OnMouseOver ()
		{
	AdManager.Instance.NendBannerHide(string.Empty);//nend
	JointObj.SetActive (true);

	if (AdManager.IsAd) {
		AdManager.Instance.RectangleShow(string.Empty);
	}
		
		}
	
		void InvokeRectangle ()
		{
				AdManager.Instance.RectangleShow (string.Empty);
		}
}
