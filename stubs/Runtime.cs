// Stand-in for the Unity engine's services: time, input, saved prefs, logging, physics raycasts, and sound,
// camera and art that make no sound or picture.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>The frame's seconds times timeScale.</summary>
		public static float deltaTime { get; internal set; }

		public static float time => (float)Engine.now;

		public static float timeScale { get; set; } = 1;

		public static float fixedDeltaTime { get; set; } = 0.02f;
	}

	public enum TouchPhase { Moved, Ended }

	public struct Touch
	{
		public TouchPhase phase { get; set; }

		public Vector2 deltaPosition { get; set; }

		public float deltaTime { get; set; }
	}

	/// <summary>What the host gave this frame: one finger at most, and the mouse pressed or released.</summary>
	public static class Input
	{
		public static int touchCount => Engine.touch == null ? 0 : 1;

		/// <summary>
		/// The index is ignored and the one touch is returned; Unity returns the touch at that
		/// index.
		/// </summary>
		public static Touch GetTouch (int index) => Engine.touch.Value;

		/// <summary>
		/// The button number is ignored, so any reported press counts; Unity answers for the button
		/// asked.
		/// </summary>
		public static bool GetMouseButtonDown (int button) => Engine.press;

		public static bool GetMouseButtonUp (int button) => Engine.release;
	}

	/// <summary>Saved values, kept in memory.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static int GetInt (string key, int defaultValue) => ints.TryGetValue (key, out int v) ? v : defaultValue;

		public static void SetInt (string key, int value)
		{
			ints[key] = value;
		}

		public static void DeleteAll ()
		{
			ints.Clear ();
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine ("log: " + message);
		}
	}

	public static class Application
	{
		public static void OpenURL (string url)
		{
			// Prints the address where Unity opens it.
			Console.WriteLine ("open: " + url);
		}
	}

	public class SphereCollider : Component
	{
		public float radius = 0.5f;
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Transform transform;
		public float distance;
	}

	public static class Physics
	{
		/// <summary>The nearest active sphere collider that the ray meets.</summary>
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			hitInfo = default (RaycastHit);
			Vector3 d = direction.normalized;
			foreach (var s in Engine.all<SphereCollider> ()) {
				Vector3 c = s.transform.position - origin;
				float along = Vector3.Dot (c, d);
				Vector3 off = c - d * along;
				float inside = s.radius * s.radius - Vector3.Dot (off, off);
				float distance = along - (float)Math.Sqrt (Math.Max (inside, 0));
				if (inside >= 0 && distance >= 0 && (hitInfo.transform == null || distance < hitInfo.distance)) {
					hitInfo = new RaycastHit { point = origin + d * distance, transform = s.transform, distance = distance };
				}
			}
			return hitInfo.transform != null;
		}
	}

	public class AudioClip : Object
	{
	}

	/// <summary>Plays nothing; it only keeps what it was told.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;

		public bool isPlaying { get; private set; }

		public void Play ()
		{
			isPlaying = true;
		}

		public static void PlayClipAtPoint (AudioClip clip, Vector3 position)
		{
		}
	}

	public static class AudioListener
	{
		public static float volume { get; set; } = 1;
	}

	public class Camera : Behaviour
	{
		/// <summary>The first active, enabled camera of the open scene tagged MainCamera.</summary>
		public static Camera main => Engine.all<Camera> ().FirstOrDefault (c => c.enabled && c.gameObject.tag == "MainCamera");
	}

	public class Material
	{
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2> ();

		public void SetTextureOffset (string name, Vector2 value)
		{
			offsets[name] = value;
		}

		public Vector2 GetTextureOffset (string name) => offsets.TryGetValue (name, out Vector2 v) ? v : Vector2.zero;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] materials = { new Material () };
	}

	public class Texture2D : Object
	{
		public Texture2D (int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		public int width { get; }

		public int height { get; }
	}

	public class Sprite : Object
	{
		/// <summary>
		/// All arguments are ignored and the sprite holds no image; Unity's cuts the rect from the
		/// texture.
		/// </summary>
		public static Sprite Create (Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) => new Sprite ();
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class Image : Behaviour
	{
		float fill = 1;
		public Sprite sprite, overrideSprite;
		public Color color = Color.white;

		/// <summary>Kept within 0 to 1.</summary>
		public float fillAmount {
			get { return fill; }
			set { fill = Mathf.Clamp (value, 0f, 1f); }
		}
	}

	public class Button : Behaviour
	{
		public bool interactable = true;

		public Image image => GetComponent<Image> ();
	}
}
