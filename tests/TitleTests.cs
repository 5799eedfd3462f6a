/*
 * Walks the title screen through a first start and a second one. The Point pref reads 9 both
 * times, and the illustration choice persists through CharacterView. The Manager messages lead to
 * the package banner, stage select and the opening, and the in-stage menu shows the same points.
 */
using Xunit;
using UnityEngine;

public class TitleTests : PlayerTest
{
	[Fact]
	public void FirstLaunchIllustrationStartSelectAndPackage()
	{
		Start("Sys.Title");
		Assert.Equal(9, PlayerPrefs.GetInt("Point"));
		Assert.Equal("title_btn_illust_on", Obj("Btn_Illust").GetComponent<UISprite>().spriteName);

		Play("send Manager GoIllust");
		Assert.False(Obj("Title_Chara").activeSelf);
		Assert.Equal("Off", PlayerPrefs.GetString("CharacterView"));

		Assert.Contains("[ad] AdEscapeBaner Show", Play("send Manager GoPackageClose"));
		Assert.Contains("[scene] Sys.StageSelect", Play("send Manager GoSelect"));

		// The next start keeps the choice and grants nothing more; the menu shows the points.
		Start("Sys.Title");
		Assert.False(Obj("Title_Chara").activeSelf);
		Assert.Equal("title_text_off", Obj("Text_Illust").GetComponent<UISprite>().spriteName);
		Assert.Equal(9, PlayerPrefs.GetInt("Point"));
		Play("send Manager GoIllust");
		Assert.True(Obj("Title_Chara").activeSelf);
		Assert.Contains("[scene] Eve.Opening", Play("send Manager GoStart"));

		Start("St.01");
		Play("send \"NGUI Root\" PreMenuOpen");
		// The menu shows the points with a × prefix.
		Assert.Equal("×9", Text("Menu_Point"));
	}
}
