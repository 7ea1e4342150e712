// Stand-in for the Unity engine's game objects, components, behaviours and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name = "";

		/// <summary>
		/// Puts an active copy of a prefab's whole tree into the open scene; references inside the copy point into the copy.
		/// Its messages are sent at once.
		/// </summary>
		public static Object Instantiate (Object original)
		{
			var map = new Dictionary<Object, Object> ();
			GameObject copy = ((GameObject)original).copy (null, map);
			foreach (var c in map.Values.OfType<Component> ().Where (c => !(c is Transform))) {
				for (Type t = c.GetType (); t != typeof (Component); t = t.BaseType) {
					foreach (var f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						object value = f.GetValue (c);
						if (value is Object o && map.ContainsKey (o)) {
							f.SetValue (c, map[o]);
						} else if (value is Object[] a) {
							var b = (Object[])a.Clone ();
							for (int i = 0; i < b.Length; i++) {
								b[i] = b[i] != null && map.ContainsKey (b[i]) ? map[b[i]] : b[i];
							}
							f.SetValue (c, b);
						}
					}
				}
			}
			Engine.sync (copy);
			return copy;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		bool active = true;
		public string tag = "Untagged";

		/// <summary>A new object is a root of the open scene; RectTransform among the types makes it a UI object.</summary>
		public GameObject (string name = "GameObject", params Type[] types)
		{
			this.name = name;
			transform = types.Contains (typeof (RectTransform)) ? new RectTransform () : new Transform ();
			transform.gameObject = this;
			components.Add (transform);
			Engine.roots.Add (this);
		}

		public Transform transform { get; }

		public GameObject gameObject => this;

		public bool activeSelf => active;

		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive (bool value)
		{
			if (active != value) {
				active = value;
				Engine.sync (this);
			}
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T AddComponent<T> () where T : Component, new()
		{
			return (T)AddComponent (typeof (T));
		}

		public Component AddComponent (Type componentType)
		{
			var c = (Component)Activator.CreateInstance (componentType);
			c.gameObject = this;
			components.Add (c);
			Engine.sync (this);
			return c;
		}

		/// <summary>Calls the method on every behaviour of this object that has it.</summary>
		public void SendMessage (string methodName, object value)
		{
			components.OfType<MonoBehaviour> ().ToList ().ForEach (b => b.send (methodName, value));
		}

		internal GameObject copy (Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject (name, transform.GetType ());
			go.active = active;
			if (parent != null) {
				go.transform.SetParent (parent, false);
			}
			map[this] = go;
			map[transform] = go.transform;
			go.transform.localPosition = transform.localPosition;
			go.transform.localRotation = transform.localRotation;
			go.transform.localScale = transform.localScale;
			foreach (var c in components.Skip (1)) {
				var clone = c.clone ();
				clone.gameObject = go;
				go.components.Add (clone);
				map[c] = clone;
			}
			transform.children.ForEach (t => t.gameObject.copy (go.transform, map));
			return go;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}

		public void SendMessage (string methodName, object value)
		{
			gameObject.SendMessage (methodName, value);
		}

		internal virtual Component clone ()
		{
			return (Component)MemberwiseClone ();
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled {
			get { return isEnabled; }
			set {
				if (isEnabled != value) {
					isEnabled = value;
					Engine.sync (gameObject);
				}
			}
		}
	}

	/// <summary>A script: gets the engine's messages by name, runs coroutines and invokes.</summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, on, started;

		/// <summary>Runs the routine up to its first yield at once; it belongs to this behaviour.</summary>
		public Coroutine StartCoroutine (IEnumerator routine)
		{
			var c = new Coroutine { owner = this, routine = routine };
			Engine.coroutines.Add (c);
			c.step ();
			return c;
		}

		public void StopCoroutine (IEnumerator routine)
		{
			Engine.coroutines.Where (c => c.routine == routine).ToList ().ForEach (c => c.done = true);
		}

		/// <summary>Calls the method by name after the delay in scaled time; a delay of 0 is the next frame.</summary>
		public void Invoke (string methodName, float time)
		{
			Engine.invokes.Add ((this, methodName, Engine.now + time, Engine.frameCount));
		}

		public void CancelInvoke ()
		{
			Engine.invokes.RemoveAll (i => i.owner == this);
		}

		internal void send (string method, object value = null)
		{
			Engine.send (this, method, value);
		}

		internal override Component clone ()
		{
			var b = (MonoBehaviour)base.clone ();
			b.awoken = b.on = b.started = false;
			return b;
		}
	}

	/// <summary>Position, rotation and scale in a hierarchy; world values go through the parents' position and rotation.</summary>
	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent => parentTransform;

		public Transform root => parent == null ? this : parent.root;

		public int childCount => children.Count;

		public Transform GetChild (int index)
		{
			return children[index];
		}

		public void SetParent (Transform parent, bool worldPositionStays)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			if (parentTransform == null) {
				Engine.roots.Remove (gameObject);
			} else {
				parentTransform.children.Remove (this);
			}
			parentTransform = parent;
			if (parent == null) {
				Engine.roots.Add (gameObject);
			} else {
				parent.children.Add (this);
			}
			if (worldPositionStays) {
				position = pos;
				rotation = rot;
			}
		}

		public void SetAsLastSibling ()
		{
			parent.children.Remove (this);
			parent.children.Add (this);
		}

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse (parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse (parent.rotation) * value; }
		}

		public Vector3 forward => rotation * Vector3.forward;

		/// <summary>Moves along the transform's own axes.</summary>
		public void Translate (Vector3 translation)
		{
			position += rotation * translation;
		}

		/// <summary>Turns by Euler degrees about the transform's own axes.</summary>
		public void Rotate (Vector3 eulers)
		{
			localRotation = localRotation * Quaternion.Euler (eulers.x, eulers.y, eulers.z);
		}

		public void LookAt (Transform target)
		{
			LookAt (target.position);
		}

		public void LookAt (Vector3 worldPosition)
		{
			if (worldPosition != position) {
				rotation = Quaternion.LookRotation (worldPosition - position);
			}
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
	}
}
