/*
 * Lets animations drive a tk2d sprite: Start copies the sprite's scale and color into the public
 * fields, and Update writes them back to the sprite whenever they differ.
 */
using UnityEngine;

public class Tk2dAnimationHelper : MonoBehaviour
{
	[SerializeField]
	tk2dSprite sprite;

	public Vector3 scale = Vector3.one;
	public Vector3 rotation = Vector3.one;
	public Color color = Color.white;

	void Start ()
	{
		scale = sprite.scale;
		rotation = sprite.scale;
		color = sprite.color;
	}

	void Update ()
	{
		if (scale != sprite.scale) {
			sprite.scale = scale;
		}
		if (color != sprite.color) {
			sprite.color = color;
		}
	}
}
