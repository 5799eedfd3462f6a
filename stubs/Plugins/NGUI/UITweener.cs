// Stand-in for NGUI (Tasharen Entertainment): the tweens. A tween runs over `duration` seconds of
// Time.deltaTime in Update while enabled, and turns itself off at its end, as NGUI's do.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;

	float factor;
	bool forward = true;

	protected void Update()
	{
		float step = duration > 0f ? Time.deltaTime / duration : 1f;
		factor = System.Math.Clamp(factor + (forward ? step : -step), 0f, 1f);
		Sample(factor);
		if (forward ? factor >= 1f : factor <= 0f)
			enabled = false;
	}

	/// <summary>Back to the start of the current direction, applied at once.</summary>
	public void ResetToBeginning()
	{
		factor = forward ? 0f : 1f;
		Sample(factor);
	}

	public void PlayForward()
	{
		forward = true;
		enabled = true;
	}

	public void PlayReverse()
	{
		forward = false;
		enabled = true;
	}

	/// <summary>Applies the tween at factor 0 (from) to 1 (to).</summary>
	protected abstract void Sample(float factor);

	protected static Vector3 Lerp(Vector3 a, Vector3 b, float t)
	{
		return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
	}
}

/// <summary>Fades the alpha of the widget on the same object.</summary>
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	public float value { get; private set; } = 1f;

	protected override void Sample(float factor)
	{
		value = from + (to - from) * factor;
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null)
		{
			Color c = widget.color;
			widget.color = new Color(c.r, c.g, c.b, value);
		}
	}
}

/// <summary>Moves transform.localPosition.</summary>
public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(float factor)
	{
		transform.localPosition = Lerp(from, to, factor);
	}
}

/// <summary>Turns transform.localEulerAngles.</summary>
public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(float factor)
	{
		transform.localEulerAngles = Lerp(from, to, factor);
	}
}
