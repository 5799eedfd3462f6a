/*
 * Swaps this object's SpriteRenderer sprite from a serialized list, either by sprite name through
 * names cached in Awake or directly by index.
 */
using UnityEngine;


public class SpriteManager : MonoBehaviour
{
	public Sprite[] sprite;
	string[] name;

	void Awake()
	{
		name = new string[sprite.Length];
		for(var i=0;i<sprite.Length;i++){ name[i] = sprite[i].name; }
	}

	// 関数 : Change
	public void Change(string spritename)
	{
		for (var i=0; i<sprite.Length; i++) {
			// The first matching name wins; with no match, a message is logged and the sprite
			// stays unchanged.
			if (name[i] == spritename){ GetComponent<SpriteRenderer>().sprite = sprite[i]; return; }
		}
		Debug.Log ( "Error: " + spritename + " is not.");
	}

	public void Change_Num(int num)
	{
		GetComponent<SpriteRenderer>().sprite = sprite[num];
	}
}
