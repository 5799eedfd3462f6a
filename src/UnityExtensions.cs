using System.Collections.Generic;
using UnityEngine;

public static class UnityExtensions
{
	public static void Disable(this GameObject self)
	{
		self.SetActive(false);
	}

	/// <summary>
	/// Keeps the colour and sets its alpha.
	/// </summary>
	public static void SetColor(this SpriteRenderer self, float alpha)
	{
		Color c = self.color;
		self.color = new Color(c.r, c.g, c.b, alpha);
	}

	/// <summary>
	/// The T components of the direct children only, in child order.
	/// </summary>
	public static List<T> GetChildrenWithoutGrandchildren<T>(this Transform self) where T : Component
	{
		List<T> list = new List<T>();
		for (int i = 0; i < self.childCount; i++)
		{
			T c = self.GetChild(i).GetComponent<T>();
			if (c != null)
			{
				list.Add(c);
			}
		}
		return list;
	}
}
