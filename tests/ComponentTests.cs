/*
 * Each test starts stage St.01 through PlayerTest and places one component with a `new` command.
 * It then drives that component with drag, tap, send and wait commands and checks what changed on
 * renderers, materials, particles or localisation. Play returns the printed lines, so Contains and
 * DoesNotContain on its result check what the engine printed.
 */
using System.IO;
using System.Linq;
using Xunit;
using UnityEngine;

/// <summary>Scene components no built scene carries: each is made with `new` in a stage and driven there.</summary>
public class ComponentTests : PlayerTest
{
	[Fact]
	public void SpriteManagerChangesByNameAndIndexEmptyScriptsLoad()
	{
		Start("St.01");
		Assert.DoesNotContain(Play("new Spr SpriteManager FontPos HintBtn"), l => l.StartsWith("[player]"));
		SpriteRenderer r = Obj("Spr").GetComponent<SpriteRenderer>();
		Play("send Spr Change Spr_3");
		Assert.Equal("Spr_3", r.sprite.name);
		// An unknown name prints an error and leaves the sprite as it was, which the next
		// assertion checks.
		Assert.Contains("Error: Nope is not.", Play("send Spr Change Nope"));
		Assert.Equal("Spr_3", r.sprite.name);
		// Change_Num builds the name from the number: 7 gives Spr_7.
		Play("send Spr Change_Num 7");
		Assert.Equal("Spr_7", r.sprite.name);
	}

	[Fact]
	public void ScrubFadesSpriteAndDummiesPastFiftyPixels()
	{
		Start("St.01");
		Play("new Dirt Scrub", "drag Dirt 40 -40");
		SpriteRenderer dirt = Obj("Dirt").GetComponent<SpriteRenderer>();
		Assert.Equal(1f, dirt.color.a);
		float a = 1f;
		// Below 0.2 the stage's manager is sent ScrubAfter; nothing receives it, and nothing fails.
		foreach (string move in new[] { "240 0", "-240 0", "0 240", "0 -240" })
		{
			// Each 240-pixel drag must lower alpha below the previous value, so a fade that stalls
			// fails on that drag.
			Play("drag Dirt " + move);
			Assert.True(dirt.color.a < a);
			a = dirt.color.a;
		}
		Assert.True(a < 0.2f);
		Assert.Equal(a, Obj("Dummys_02").GetComponent<SpriteRenderer>().color.a);
	}

	[Fact]
	public void SpriteDrugScrollsTextureOffsetDownWrapping()
	{
		Start("St.01");
		Play("new Roll SpriteDrug");
		Material m = Obj("Roll").GetComponent<Renderer>().sharedMaterial;
		// The expected offsets fit 0.07 per 100 pixels dragged down, taken modulo 1. The
		// 1400-pixel drag adds 0.98, so 0.07 + 0.98 = 1.05 wraps to 0.05, and dragging 100 up
		// gives 0.05 - 0.07, which wraps to 0.98.
		Assert.Contains("(0, 0)", Play("drag Roll 0 -100"));
		Assert.Equal(0.07, m.GetTextureOffset("_MainTex").y, 3);
		Play("drag Roll 0 -1400");
		Assert.Equal(0.05, m.GetTextureOffset("_MainTex").y, 3);
		Play("drag Roll 0 100");
		Assert.Equal(0.98, m.GetTextureOffset("_MainTex").y, 3);
	}

	[Fact]
	public void SwipeLogsFlickDirection()
	{
		Start("St.01");
		Play("new Pad Swipe");
		foreach (var (move, way) in new[] { ("40 10", "Right"), ("-40 10", "Left"), ("10 40", "Up"), ("10 -40", "Down") })
		{
			// The larger axis decides the direction: 40 against 10 gives Right or Left by its
			// sign, and 10 against 40 gives Up or Down.
			Assert.Contains("Flick : " + way, Play("drag Pad " + move));
		}
	}

	[Fact]
	public void SwipeTapAfterFlickIsNoFlick()
	{
		Start("St.01");
		Play("new Pad Swipe", "drag Pad 40 0");
		Assert.DoesNotContain(Play("tap Pad"), l => l.StartsWith("Flick"));
	}

	/// <summary>A sparkle lives longer than a command's frames, so it can be seen.</summary>
	static void Lifetime(float seconds)
	{
		((GameObject)Resources.Load("TouchEffect")).GetComponent<ParticleSystem>().startLifetime = seconds;
	}

	[Fact]
	public void ParticleManagerSparklesUnderParticleCamera()
	{
		Start("St.01");
		Lifetime(60);
		Play("new ParticleCamera", "new Sparks ParticleManager", "drag Sparks 30 0");
		Transform cam = Obj("ParticleCamera").transform;
		// One 30-pixel drag leaves four sparkles, named in order, under ParticleCamera.
		Assert.Equal(new[] { "TouchEffect1", "TouchEffect2", "TouchEffect3", "TouchEffect4" }, cam.Cast<Transform>().Select(t => t.name));
		GameObject fx = cam.GetChild(0).gameObject;
		Vector3 at = Obj("Sparks").transform.position;
		// A sparkle takes the dragged object's x and y, with z set to -50.
		Assert.Equal(new Vector3(at.x, at.y, -50), fx.transform.position);
		Assert.True(fx.GetComponent<ParticleSystem>().isPlaying);
		Play("wait 60");
		// Resources.Load hands back the same prefab every time, so the lifetime is set back to 1
		// to keep later tests from inheriting 60.
		Lifetime(1);
		Assert.Equal(0, cam.childCount);
	}

	[Fact]
	public void ParticleManagerDestroysSparkleTakingLiveName()
	{
		Start("St.01");
		Lifetime(60);
		// Twelve sparkles: the 11th and 12th take the names of live ones (TouchEffect1, 2).
		Play("new ParticleCamera", "new Sparks ParticleManager", "drag Sparks 30 0", "drag Sparks 30 0", "drag Sparks 30 0", "wait 60");
		Lifetime(1);
		Assert.Equal(0, Obj("ParticleCamera").transform.childCount);
	}

	[Fact]
	public void Tk2dAnimationHelperPushesScaleAndColour()
	{
		Start("St.01");
		Play("new Anim Tk2dAnimationHelper");
		Tk2dAnimationHelper h = Obj("Anim").GetComponent<Tk2dAnimationHelper>();
		tk2dSprite s = Obj("Sprite").GetComponent<tk2dSprite>();
		// An animation writes the fields.
		h.scale = new Vector3(2, 3, 1);
		h.color = new Color(1, 0, 0, 0.5f);
		Play("wait 0.1");
		Assert.Equal(h.scale, s.scale);
		Assert.Equal(h.color, s.color);
	}

	[Fact]
	public void CapTestWritesScreenshotUnderDataPath()
	{
		Start("St.01");
		string file = Application.dataPath + "/screenshotz.png";
		// Deleting the file first means its existence afterwards proves this run wrote it.
		File.Delete(file);
		Play("new Cap CapTest", "send Cap ScreenShot");
		Assert.True(File.Exists(file));
	}

	[Fact]
	public void LanguageSelectionListsKnownAndSetsChosen()
	{
		Start("St.01");
		Play("new Lang LanguageSelection");
		UIPopupList popup = Obj("Lang").GetComponent<UIPopupList>();
		Assert.Equal(Localization.knownLanguages, popup.items);
		Assert.Equal(Localization.language, popup.value);
		Play("send Lang set_value English");
		Assert.Equal("English", Localization.language);
	}
}
