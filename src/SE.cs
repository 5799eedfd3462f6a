/*
 * Inspector-editable pair of an audio clip and a 0–1 volume, with the clip exposed read-only
 * through Clip.
 */
using UnityEngine;

[System.Serializable]
public class SE {
	[SerializeField]
	private AudioClip clip;
	
	// 音量
	[MyRangeAttribute(0.0f, 1.0f)]
	public float volume = 1.0f;
	
	/// <summary>
	/// プロパティ
	/// </summary>		
	public AudioClip Clip
	{
		get{
			return (clip != null) ? clip : null;
		}
	}
}
