using UnityEngine;

/// <summary>
/// One shared instance of T: the cached one while it is alive, else the first live one in the scene.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	static T instance;

	public static T Instance
	{
		get
		{
			if (!instance)
			{
				instance = FindObjectOfType<T>();
			}
			return instance;
		}
	}
}
