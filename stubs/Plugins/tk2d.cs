// Stand-in for 2D Toolkit (tk2d): a sprite that remembers its colour, scale and sprite name.
// Nothing is drawn.
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
	/// <summary>Untrimmed size of the placeholder art, in world units at scale one.</summary>
	const float Size = 1f;

	public Color color { get; set; } = Color.white;
	public Vector3 scale { get; set; } = Vector3.one;

	/// <summary>The name last given to SetSprite.</summary>
	public string spriteName { get; private set; }

	public bool SetSprite(string spriteName)
	{
		this.spriteName = spriteName;
		return true;
	}

	/// <summary>Centred on the sprite's position, Size x Size times its scale.</summary>
	public Bounds GetUntrimmedBounds()
	{
		return new Bounds(transform.position, new Vector3(Size * scale.x, Size * scale.y, 0f));
	}
}

public class tk2dSprite : tk2dBaseSprite
{
}
