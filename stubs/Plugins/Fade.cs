// Stand-in for the Fade / FadeImage screen-fade scripts: nothing is drawn; they remember the
// fade asked for and the material set.
using UnityEngine;

public class Fade : MonoBehaviour
{
	/// <summary>Duration of the last FadeIn, or 0 if none.</summary>
	public float fadeInTime { get; private set; }

	public void FadeIn(float time)
	{
		fadeInTime = time;
	}
}

public class FadeImage : MonoBehaviour
{
	public Material material { get; set; }
}
