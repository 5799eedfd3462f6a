/*
 * A persistent sound player with one looping BGM source and a pool of sound-effect sources, all
 * added to its own object. Clips are looked up by name in the inspector lists. Update reapplies
 * volumes every frame, so a mute flag or a list volume takes effect on the next frame without
 * restarting playback. Any instance other than the Singleton's Instance destroys its object in
 * Awake.
 */
using UnityEngine;

public class SoundManager : Singleton<SoundManager> {
	
	public bool bgm_mute = false;
	public bool se_mute = false;
	
	[SerializeField]
	private BGM[] bgm_list;
	
	[SerializeField]
	private SE[] se_list;
	
	private AudioSource bgm_source;
	private AudioSource[] se_source;
	public int se_source_num=5;
	
	
	//-----------------------------------------
	// 初期化
	//-----------------------------------------
	void Awake()
	{
		// Returns early so that a duplicate never adds sources or survives scene loads.
		if (this != Instance) {
			Destroy(gameObject);
			return;
		}
		DontDestroyOnLoad(this.gameObject);
		
		bgm_source = this.gameObject.AddComponent<AudioSource>();
		bgm_source.loop = true;
		
		se_source = new AudioSource[se_source_num];
		for (int i=0; i<se_source.Length; i++) {
			se_source[i] = this.gameObject.AddComponent<AudioSource>();
		}
	}
	
	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
		// BGMミュート処理
		if (bgm_mute) {
			bgm_source.volume = 0;
		} else {
			// Volume comes from the BGM entry whose clip is loaded; if no entry matches, the
			// volume is left unchanged.
			foreach (BGM bgm in bgm_list) {
				if (bgm_source.clip == bgm.Clip) {
					bgm_source.volume = bgm.volume;
					break;
				}
			}
		}
		
		// SEミュート処理
		if (se_mute) {
			foreach (var se_src in se_source) {
				se_src.volume = 0;
			}
		}
		else {
			foreach (var se in se_list) {
				foreach (var se_src in se_source) {
					if (se_src.clip == se.Clip) {
						se_src.volume = se.volume;
					}
				}
			}
		}
	}
	
	//-----------------------------------------
	// 再生コントロール（BGM）
	//-----------------------------------------
	public void PlayBGM(string arg_name, bool arg_loop=true)
	{
		// Requesting the clip that is already playing does nothing. If the same clip is loaded but
		// paused or stopped, it is restarted from the beginning below.
		if (bgm_source.clip && bgm_source.clip.name == arg_name) {
			if (bgm_source.isPlaying) return;
		}
		foreach (var bgm in bgm_list) {
			if (bgm.Clip.name == arg_name) {
				bgm_source.Stop();
				bgm_source.loop = arg_loop;
				bgm_source.clip = bgm.Clip;
				bgm_source.Play();
				return;
			}
		}
		Debug.LogWarning("BGMName \"" + arg_name + "\" Not Found");
	}
	public void PauseBGM() {
		bgm_source.Pause();
	}
	public void StopBGM()
	{
		bgm_source.Stop();
	}
	
	//-----------------------------------------
	// 再生コントロール（SE）
	//-----------------------------------------
	public void PlaySE(string arg_name)
	{
		// 同じものがセット済みならば、それを再生
		foreach (var se in se_source) {
			// A source that already holds the clip is restarted, even if it is still playing.
			if (se.clip != null && se.clip.name == arg_name) {
				se.Play();
				return;
			}
		}
		// 再生可能なものとリプレイス＋再生
		foreach (var se in se_source) {
			// Only idle sources are reused. If every source is busy, or the name is not in
			// se_list, this falls through to the warning.
			if (!se.isPlaying) {
				foreach (var seClip in se_list) {
					if (seClip.Clip.name == arg_name) {
						se.clip = seClip.Clip;
						se.Play();
						return;
					}
				}
			}
		}
		
		// どれでもないなら..
		Debug.LogWarning("SEName \"" + arg_name + "\" Not Found");
	}
	public bool IsPlaySE(string arg_name)
	{
		foreach (var se in se_source) {
			if (se.clip != null && se.clip.name == arg_name) {
				return se.isPlaying;
			}
		}
		return false;
	}
	public void StopSE(string arg_name)
	{
		foreach (var se in se_source) {
			if (se.clip != null && se.clip.name == arg_name) {
				se.Stop();
			}
		}
	}
	public void StopAllSE()
	{
		foreach (var se in se_source) {
			se.Stop();
		}
	}
}
