// Stand-in for the Unity engine's built-in components and assets: they hold what the scripts set
// (nothing is drawn or heard; a played sound prints a line).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Sprite : Object { }

	public class AudioClip : Object { }

	public class Material : Object
	{
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public Vector2 GetTextureOffset(string name) { return offsets.TryGetValue(name, out Vector2 v) ? v : new Vector2(0, 0); }
		public void SetTextureOffset(string name, Vector2 value) { offsets[name] = value; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = clip != null;
			if (isPlaying) Runtime.Print("[sound] " + clip.name);
		}

		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		/// <summary>
		/// Bounds here are always a 1 x 1 box at the object's position, whatever the sprite,
		/// material or transform; Unity computes a renderer's bounds from what it actually draws.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, new Vector3(1, 1, 0)); } }
		public Material sharedMaterial { get; set; } = new Material();
		public int sortingOrder { get; set; }
	}

	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	/// <summary>The box that Physics.Raycast tests, centred on the object.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
	}

	public class Collider2D : Behaviour { }

	public sealed class ParticleSystem : Component
	{
		public Color startColor { get; set; } = Color.white;
		public float startLifetime { get; set; } = 1f;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
	}
}
