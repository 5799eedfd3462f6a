/*
 * One test places SoundManager on Sys.Title and checks music and effect playback, both mute flags
 * and stopping. It also checks that a second copy made after a scene load removes itself while
 * Instance stays the first.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EngineTests : PlayerTest
{
	/// <summary>SoundManager on a scene object: plays, mutes, stops; a second copy destroys itself.</summary>
	[Fact]
	public void SoundManagerPlaysMutesStopsAndStaysSingle()
	{
		Start("Sys.Title");
		Play("new Sound SoundManager");
		SoundManager sound = Obj("Sound").GetComponent<SoundManager>();
		AudioSource bgm = Obj("Sound").GetComponent<AudioSource>();
		// The first AudioSource is taken as the music source and the rest as effect sources.
		AudioSource[] se = Obj("Sound").GetComponents<AudioSource>().Skip(1).ToArray();

		sound.PlayBGM("Bgm_List_02_Clip");
		sound.PlaySE("Se_List_02_Clip");
		Play("wait 0.1");
		Assert.Equal("Bgm_List_02_Clip", bgm.clip.name);
		Assert.True(bgm.isPlaying && bgm.loop);
		Assert.True(sound.IsPlaySE("Se_List_02_Clip"));

		sound.bgm_mute = sound.se_mute = true;
		Play("wait 0.1");
		Assert.Equal(0f, bgm.volume);
		Assert.All(se, s => Assert.Equal(0f, s.volume));
		sound.bgm_mute = sound.se_mute = false;
		Play("wait 0.1");
		Assert.Equal(1f, bgm.volume);
		Assert.Equal(1f, se[0].volume);

		sound.StopBGM();
		sound.StopSE("Se_List_02_Clip");
		Assert.False(bgm.isPlaying);
		Assert.False(sound.IsPlaySE("Se_List_02_Clip"));

		Play("load Sys.StageSelect", "new Sound2 SoundManager");
		Assert.Null(Obj("Sound2"));
		Assert.Same(sound, SoundManager.Instance);
	}
}
