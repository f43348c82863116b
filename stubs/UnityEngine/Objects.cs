// Stand-in for the Unity engine (not rebuilt): objects, components and the frame loop that the
// host (example/) drives. Start runs once before the first Update, in the order objects were made;
// Update runs on active objects only; Destroy takes effect at the frame's end.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

		public static void Destroy(Object obj) { Engine.doomed.Add(obj); }

		/// <summary>Copies the object with its components and children into the scene; references
		/// inside the copied tree point at the copies.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			GameObject copy = (original is Component c ? c.gameObject : (GameObject)original).Clone(copies);
			copy.name += "(Clone)";
			copy.transform.parent = null;
			// Only position is applied: the rotation argument is ignored here, unlike Unity, which
			// gives the copy that rotation.
			copy.transform.position = position;
			foreach (Component k in copies.Values.OfType<Component>())
			{
				foreach (FieldInfo f in k.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (f.GetValue(k) is Object o && copies.TryGetValue(o, out Object mine)) { f.SetValue(k, mine); }
				}
			}
			return copies[original];
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf = true;
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>
		/// Only the flag changes here, unlike Unity, which also calls OnEnable or OnDisable on the
		/// object's scripts.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }

		public T AddComponent<T>() where T : Component, new()
		{
			// No Awake runs here, unlike Unity, which calls a MonoBehaviour's Awake when it is
			// added to an active object.
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.scene.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}

		internal GameObject Clone(Dictionary<Object, Object> copies)
		{
			GameObject copy = new GameObject(name) { tag = tag, layer = layer, activeSelf = activeSelf };
			copies[this] = copy;
			copy.components.Clear();
			foreach (Component c in components)
			{
				Component k = c.Copy(copy);
				copies[c] = k;
				if (k is Transform t) { copy.transform = t; }
			}
			foreach (GameObject child in Engine.scene.Concat(Engine.prefabs).Where(g => g.transform.parent == transform).ToList())
			{
				child.Clone(copies);
			}
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Renderer renderer { get { return gameObject.renderer; } }

		internal Component Copy(GameObject owner)
		{
			// A shallow copy: arrays and lists are shared with the original here, unlike Unity,
			// which gives a copy its own serialized arrays.
			Component k = (Component)MemberwiseClone();
			k.gameObject = owner;
			if (k is MonoBehaviour m) { m.started = false; }
			owner.components.Add(k);
			return k;
		}
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public static void print(object message) { Console.WriteLine(message); }
	}

	public class Transform : Component
	{
		/// <summary>
		/// A plain world position that moving the parent does not change, unlike Unity, where
		/// children move with their parent.
		/// </summary>
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 eulerAngles;
		public Transform parent;

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			eulerAngles = new Vector3(eulerAngles.x + xAngle, eulerAngles.y + yAngle, eulerAngles.z + zAngle);
		}
	}

	public sealed class ExecuteInEditMode : Attribute { }

	/// <summary>The host's side of the engine: the scene, prefabs and one frame at a time.</summary>
	public static class Engine
	{
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<GameObject> prefabs = new List<GameObject>();
		internal static readonly List<Object> doomed = new List<Object>();
		static readonly List<IEnumerator> routines = new List<IEnumerator>();

		public static IEnumerable<GameObject> Objects { get { return scene; } }

		/// <summary>Takes an object and its children out of the scene, to be copied by Instantiate.</summary>
		public static void MakePrefab(GameObject root)
		{
			foreach (GameObject g in scene.Where(g => g == root || IsUnder(g, root)).ToList())
			{
				scene.Remove(g);
				prefabs.Add(g);
			}
		}

		public static void Step(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			List<MonoBehaviour> live = scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
			foreach (MonoBehaviour b in live.Where(b => !b.started))
			{
				if (!b.gameObject.activeInHierarchy) { continue; }
				b.started = true;
				if (Call(b, "Start") is IEnumerator routine && routine.MoveNext()) { routines.Add(routine); }
			}
			foreach (MonoBehaviour b in live.Where(b => b.started && b.gameObject.activeInHierarchy)) { Call(b, "Update"); }
			foreach (IEnumerator routine in routines.ToList())
			{
				if (routine.Current is WWW www && !www.isDone) { continue; }
				if (!routine.MoveNext()) { routines.Remove(routine); }
			}
			foreach (Object o in doomed.ToList())
			{
				o.destroyed = true;
				if (!(o is GameObject g)) { continue; }
				foreach (GameObject gone in scene.Where(s => s == g || IsUnder(s, g)).ToList())
				{
					gone.destroyed = true;
					scene.Remove(gone);
				}
			}
			doomed.Clear();
			Input.EndFrame();
		}

		static bool IsUnder(GameObject g, GameObject root)
		{
			for (Transform t = g.transform.parent; t != null; t = t.parent) { if (t.gameObject == root) { return true; } }
			return false;
		}

		static object Call(MonoBehaviour b, string method)
		{
			MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			return m == null ? null : m.Invoke(b, null);
		}
	}
}
