// Stand-in for ClockStone Audio Toolkit's AudioController: playing a sound prints one line.
using UnityEngine;

public class AudioController : MonoBehaviour
{
	public static void Play(string audioID)
	{
		Debug.Log("[sound] " + audioID);
	}
}
