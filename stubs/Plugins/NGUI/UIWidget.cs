// Stand-in for NGUI (Tasharen Entertainment): the widgets the game sets. Nothing is drawn; each widget
// holds the state the scripts write (text, sprite name, colour, size, anchors).
using UnityEngine;

public class UIRect : MonoBehaviour
{
	public class AnchorPoint
	{
		/// <summary>Offset in pixels from the anchor target.</summary>
		public int absolute;
	}

	public AnchorPoint leftAnchor = new AnchorPoint();
	public AnchorPoint rightAnchor = new AnchorPoint();
	public AnchorPoint bottomAnchor = new AnchorPoint();
	public AnchorPoint topAnchor = new AnchorPoint();

	/// <summary>NGUI re-lays the rect out from its anchors; nothing is drawn here, so the anchors
	/// themselves are the state.</summary>
	public void ResetAndUpdateAnchors()
	{
	}
}

public class UIWidget : UIRect
{
	public enum Pivot
	{
		Left = 3,
		Center = 4,
	}

	public enum AspectRatioSource
	{
		Free = 0,
		BasedOnWidth = 1,
		BasedOnHeight = 2,
	}

	/// <summary>Size MakePixelPerfect gives: the placeholder art is 64 x 64.</summary>
	const int NativeSize = 64;

	int mWidth = 100;
	int mHeight = 100;
	AspectRatioSource mKeep = AspectRatioSource.Free;
	float aspectRatio = 1f;

	public Color color { get; set; } = Color.white;
	public Pivot pivot { get; set; } = Pivot.Center;

	/// <summary>With BasedOnWidth, the height follows the width at the kept ratio.</summary>
	public int width
	{
		get { return mWidth; }
		set
		{
			mWidth = value;
			if (mKeep == AspectRatioSource.BasedOnWidth)
				mHeight = (int)System.Math.Round(mWidth / aspectRatio);
		}
	}

	/// <summary>With BasedOnHeight, the width follows the height at the kept ratio.</summary>
	public int height
	{
		get { return mHeight; }
		set
		{
			mHeight = value;
			if (mKeep == AspectRatioSource.BasedOnHeight)
				mWidth = (int)System.Math.Round(mHeight * aspectRatio);
		}
	}

	/// <summary>Choosing a kept side records the current width / height ratio.</summary>
	public AspectRatioSource keepAspectRatio
	{
		get { return mKeep; }
		set
		{
			mKeep = value;
			if (value != AspectRatioSource.Free && mHeight != 0)
				aspectRatio = mWidth / (float)mHeight;
		}
	}

	public virtual Vector2 localSize
	{
		get { return new Vector2(mWidth, mHeight); }
	}

	public virtual void MakePixelPerfect()
	{
		mWidth = NativeSize;
		mHeight = NativeSize;
	}
}

public class UISpriteData
{
	public string name;
}

public class UISprite : UIWidget
{
	public string spriteName { get; set; }

	/// <summary>The atlas entry of the current sprite; null when no sprite is set, as in NGUI.</summary>
	public UISpriteData GetAtlasSprite()
	{
		if (string.IsNullOrEmpty(spriteName))
			return null;
		return new UISpriteData { name = spriteName };
	}
}

public class UI2DSprite : UIWidget
{
}

public class UILabel : UIWidget
{
	public string text { get; set; } = "";
}

public class UIAnchor : MonoBehaviour
{
	public Vector2 pixelOffset;
}

public class UICamera : MonoBehaviour
{
}
