// Stand-in for the Unity engine: the members that the scripts and the start call, and a small host
// (Host) that replaces the scene and runs frames. It is not the engine and renders nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		/// <summary>
		/// Destroys at once and accepts only a GameObject, so a component fails the cast. Unity
		/// instead destroys at the end of the frame and can remove a single component.
		/// </summary>
		public static void Destroy(Object obj)
		{
			GameObject gameObject = (GameObject)obj;
			gameObject.transform.parent = null;
			gameObject.Remove();
		}

		/// <summary>
		/// The clone keeps the original's name and gets no Awake or OnEnable calls. Unity instead
		/// adds (Clone) to the name and calls both on an active clone.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object
		{
			Dictionary<object, object> copies = new Dictionary<object, object>();
			GameObject clone = ((GameObject)(object)original).Copy(null, copies);
			foreach (object copy in copies.Values)
			{
				for (Type type = copy.GetType(); type != typeof(Object); type = type.BaseType)
				{
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						field.SetValue(copy, Object.Remap(field.GetValue(copy), copies));
					}
				}
			}
			return (T)(object)clone;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.Cast<Object>().Append(g)).OfType<T>().ToArray();
		}

		private static object Remap(object value, Dictionary<object, object> copies)
		{
			if (value is Object && copies.ContainsKey(value))
			{
				return copies[value];
			}
			if (value is Array array)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++)
				{
					copy.SetValue(Object.Remap(copy.GetValue(i), copies), i);
				}
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
				{
					copy.Add(Object.Remap(item, copies));
				}
				return copy;
			}
			return value;
		}

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			return object.ReferenceEquals(a, b) || ((object)a == null || a.destroyed) && ((object)b == null || b.destroyed);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return base.Equals(other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public string name;

		internal bool destroyed;
	}

	public class GameObject : Object
	{
		public GameObject(string name)
		{
			this.name = name;
			this.transform = new Transform();
			this.transform.gameObject = this;
			GameObject.all.Add(this);
		}

		public static GameObject Find(string name)
		{
			return GameObject.all.Find(g => g.name == name && g.activeInHierarchy);
		}

		public T GetComponent<T>()
		{
			return this.components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)this.AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			component.name = this.name;
			this.components.Add(component);
			if (this.activeInHierarchy)
			{
				// Awake is never called in this stub, unlike Unity, which calls it before
				// OnEnable.
				Host.Call(component, "OnEnable");
			}
			return component;
		}

		/// <summary>
		/// Deactivating calls no OnDisable here, unlike Unity.
		/// </summary>
		public void SetActive(bool value)
		{
			bool wasActive = this.activeInHierarchy;
			this.activeSelf = value;
			if (!wasActive && this.activeInHierarchy)
			{
				this.Enable();
			}
		}

		public GameObject gameObject
		{
			get
			{
				return this;
			}
		}

		public bool activeInHierarchy
		{
			get
			{
				return this.activeSelf && (this.transform.parent == null || this.transform.parent.gameObject.activeInHierarchy);
			}
		}

		private void Enable()
		{
			foreach (Component component in this.components.ToArray())
			{
				Host.Call(component, "OnEnable");
			}
			foreach (Transform child in this.transform.children.ToArray())
			{
				if (child.gameObject.activeSelf)
				{
					child.gameObject.Enable();
				}
			}
		}

		internal void Remove()
		{
			this.destroyed = true;
			GameObject.all.Remove(this);
			foreach (Transform child in this.transform.children)
			{
				child.gameObject.Remove();
			}
		}

		internal GameObject Copy(Transform parent, Dictionary<object, object> copies)
		{
			GameObject copy = new GameObject(this.name);
			copy.activeSelf = this.activeSelf;
			copy.transform.parent = parent;
			copy.transform.localPosition = this.transform.localPosition;
			copy.transform.localScale = this.transform.localScale;
			copies[this] = copy;
			copies[this.transform] = copy.transform;
			foreach (Component component in this.components)
			{
				Component clone = (Component)component.MemberwiseCopy();
				copy.components.Add(clone);
				copies[component] = clone;
			}
			foreach (Transform child in this.transform.children)
			{
				child.gameObject.Copy(copy.transform, copies);
			}
			return copy;
		}

		public Transform transform;

		public bool activeSelf = true;

		internal List<Component> components = new List<Component>();

		internal static List<GameObject> all = new List<GameObject>();
	}

	public class Component : Object
	{
		public T GetComponent<T>()
		{
			return this.gameObject.GetComponent<T>();
		}

		internal object MemberwiseCopy()
		{
			return this.MemberwiseClone();
		}

		public Transform transform
		{
			get
			{
				return this.gameObject.transform;
			}
		}

		public GameObject gameObject;
	}

	public class Transform : Component
	{
		public Transform parent
		{
			get
			{
				return this.parentTransform;
			}
			set
			{
				if (this.parentTransform != null)
				{
					this.parentTransform.children.Remove(this);
				}
				this.parentTransform = value;
				if (value != null)
				{
					value.children.Add(this);
				}
			}
		}

		/// <summary>
		/// Only direct children with the exact name match, unlike Unity, which also accepts paths
		/// such as a/b.
		/// </summary>
		public Transform Find(string name)
		{
			return this.children.Find(t => t.gameObject.name == name);
		}

		public Vector3 localPosition;

		public Vector3 localScale = new Vector3(1f, 1f, 1f);

		private Transform parentTransform;

		internal List<Transform> children = new List<Transform>();
	}

	public class MonoBehaviour : Component
	{
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				Host.coroutines.Add(Tuple.Create(this, routine));
			}
		}
	}

	public struct Vector3
	{
		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float x;

		public float y;

		public float z;
	}

	public static class Time
	{
		public static float time;
	}

	public static class Random
	{
		public static int Range(int min, int max)
		{
			return Random.random.Next(min, max);
		}

		private static System.Random random = new System.Random();
	}

	public class WWW
	{
		/// <summary>
		/// Fetches synchronously in the constructor, unlike Unity's WWW, which downloads in the
		/// background and reports isDone.
		/// </summary>
		public WWW(string url)
		{
			this.url = url;
			try
			{
				this.text = url.StartsWith("file://") ? File.ReadAllText(new Uri(url).LocalPath) : WWW.client.GetStringAsync(url).Result;
			}
			catch (Exception ex)
			{
				this.error = ex.Message;
			}
		}

		public string url;

		public string error;

		public string text;

		private static HttpClient client = new HttpClient();
	}

	/// <summary>
	/// The host's part of the engine: NewScene drops every object; Frame advances Time.time and runs
	/// one frame: Start where it is due, Update, the coroutines, then Start for what the frame enabled.
	/// </summary>
	public static class Host
	{
		public static void NewScene()
		{
			foreach (GameObject gameObject in GameObject.all.ToArray())
			{
				gameObject.Remove();
			}
			Host.started.Clear();
			Host.coroutines.Clear();
		}

		public static void Frame(float deltaTime)
		{
			Time.time += deltaTime;
			Host.StartNew();
			foreach (MonoBehaviour behaviour in Host.Active())
			{
				if (behaviour.gameObject.activeInHierarchy && !behaviour.gameObject.destroyed)
				{
					Host.Call(behaviour, "Update");
				}
			}
			foreach (Tuple<MonoBehaviour, IEnumerator> coroutine in Host.coroutines.ToArray())
			{
				// Each coroutine resumes once per frame whatever it yields, unlike Unity, which
				// honours waits such as WaitForSeconds.
				if (coroutine.Item1.gameObject.destroyed || coroutine.Item1.gameObject.activeInHierarchy && !coroutine.Item2.MoveNext())
				{
					Host.coroutines.Remove(coroutine);
				}
			}
			Host.StartNew();
		}

		private static void StartNew()
		{
			foreach (MonoBehaviour behaviour in Host.Active())
			{
				if (Host.started.Add(behaviour) && Host.Call(behaviour, "Start") is IEnumerator routine)
				{
					behaviour.StartCoroutine(routine);
				}
			}
		}

		private static MonoBehaviour[] Active()
		{
			return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().ToArray();
		}

		internal static object Call(object target, string method)
		{
			MethodInfo methodInfo = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return methodInfo == null ? null : methodInfo.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		private static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

		internal static List<Tuple<MonoBehaviour, IEnumerator>> coroutines = new List<Tuple<MonoBehaviour, IEnumerator>>();
	}
}
