// Stand-in for the Unity engine's object model (UnityEngine): objects and components, the transform
// hierarchy, MonoBehaviour's invokes and coroutines, scene loading, and the components that only hold
// state (audio, renderers, colliders, rigidbodies). Plain C#: no renderer, physics or sound; the
// player loop that drives it is in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get => objectName; set => objectName = value; }

		/// <summary>False for null and for destroyed objects.</summary>
		public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
		public static bool operator ==(Object a, Object b)
		{
			bool aliveA = a, aliveB = b;
			return aliveA && aliveB ? ReferenceEquals(a, b) : aliveA == aliveB;
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object other) => base.Equals(other);
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name;

		public static void Destroy(Object o) => Host.Destroy(o);
		public static void Destroy(Object o, float seconds) => Host.After(null, seconds, () => Host.Destroy(o));

		/// <summary>A copy of a GameObject, with its components' field values and its children.</summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject copy = Host.Copy((GameObject)(Object)original, null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Host.Wake(copy);
			return (T)(Object)copy;
		}

		public static T FindObjectOfType<T>() where T : Object =>
			Host.Active().SelectMany(o => o.components).OfType<T>().FirstOrDefault();

		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o as GameObject ?? ((Component)o).gameObject;
			go.keep = true;
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keep;
		bool active = true;
		public string tag = "Untagged";
		public bool isStatic;
		public int layer;

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Host.objects.Add(this);
		}

		public Transform transform => (Transform)components[0];
		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			active = value;
			Host.Wake(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			// As in the engine, an object holds one Rigidbody at most; a second is refused.
			if (typeof(T) == typeof(Rigidbody) && GetComponent<Rigidbody>() != null)
			{
				Debug.LogError("A second Rigidbody can't be added to " + name);
				return null;
			}
			T c = new T { gameObject = this };
			components.Add(c);
			Host.Wake(this);
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

		/// <summary>This object's components and its active descendants', depth first.</summary>
		public T[] GetComponentsInChildren<T>()
		{
			var found = new List<T>(components.OfType<T>());
			foreach (Transform child in transform.children)
				if (child.gameObject.activeInHierarchy)
					found.AddRange(child.gameObject.GetComponentsInChildren<T>());
			return found.ToArray();
		}

		public static GameObject Find(string name) => Host.Active().FirstOrDefault(o => o.name == name);

		public static GameObject[] FindGameObjectsWithTag(string tag) => Host.Active().Where(o => o.tag == tag).ToArray();

		public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);

		/// <summary>Calls the named method on every MonoBehaviour of this object that has it.</summary>
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
				if (b) received |= Host.Call(b, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public static void print(object message) => Debug.Log(message);

		public void Invoke(string methodName, float time) => Host.After(this, time, () => Host.Call(this, methodName, null), methodName);

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Host.After(this, time, () =>
			{
				Host.Call(this, methodName, null);
				InvokeRepeating(methodName, repeatRate, repeatRate);
			}, methodName);
		}

		public void CancelInvoke(string methodName) => Host.timers.RemoveAll(t => t.owner == this && t.method == methodName);

		/// <summary>Runs the routine to its first yield now, and on from there in the player loop.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Host.Step(this, routine);
			return new Coroutine();
		}
	}

	public class Coroutine { }
	public class YieldInstruction { }

	/// <summary>Waits in scaled time.</summary>
	public class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>A coroutine that yields it waits while keepWaiting is true.</summary>
	public abstract class CustomYieldInstruction
	{
		public abstract bool keepWaiting { get; }
	}

	/// <summary>Position, rotation and scale relative to the parent; the world pose follows the parent chain.</summary>
	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get => parentTransform; set => SetParent(value); }
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public Transform Find(string name) => children.FirstOrDefault(c => c.name == name);

		/// <summary>Keeps the world position and rotation.</summary>
		public void SetParent(Transform newParent)
		{
			Vector3 p = position;
			Quaternion r = rotation;
			parentTransform?.children.Remove(this);
			parentTransform = newParent;
			newParent?.children.Add(this);
			position = p;
			rotation = r;
			Host.Wake(gameObject);
		}

		Vector3 ToParent(Vector3 p) => localPosition + localRotation * Vector3.Scale(localScale, p);

		Vector3 FromParent(Vector3 p)
		{
			Vector3 q = Quaternion.Inverse(localRotation) * (p - localPosition);
			return new Vector3(Div(q.x, localScale.x), Div(q.y, localScale.y), Div(q.z, localScale.z));
		}

		static float Div(float a, float b) => b == 0 ? 0 : a / b;

		Vector3 TransformPoint(Vector3 p) => parentTransform == null ? ToParent(p) : parentTransform.TransformPoint(ToParent(p));
		Vector3 InverseTransformPoint(Vector3 p) => FromParent(parentTransform == null ? p : parentTransform.InverseTransformPoint(p));

		public Vector3 position
		{
			get => parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition);
			set => localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
		}

		public Quaternion rotation
		{
			get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
			set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
		}

		public Vector3 eulerAngles => rotation.eulerAngles;
		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
		public Vector3 right => rotation * Vector3.right;

		/// <summary>Moves along the object's own axes.</summary>
		public void Translate(Vector3 translation) => position += rotation * translation;
		/// <summary>Turns about the object's own axes.</summary>
		public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
		public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public void Play() => Debug.Log("Sound: " + clip?.name);
		public void PlayOneShot(AudioClip oneShot) => Debug.Log("Sound: " + oneShot?.name);
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public class Material : Object
	{
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public Color color = Color.white;
		public void SetTextureOffset(string name, Vector2 value) => offsets[name] = value;
		public Vector2 GetTextureOffset(string name) => offsets.TryGetValue(name, out Vector2 v) ? v : new Vector2(0, 0);
	}

	public class Renderer : Component
	{
		public Material material;
	}

	public class MeshRenderer : Renderer { }

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider { }
	public class MeshCollider : Collider { }

	public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

	/// <summary>Holds its settings; no physics is simulated.</summary>
	public class Rigidbody : Component
	{
		public float drag;
		public RigidbodyConstraints constraints;
		public void AddForce(Vector3 force) { }
	}

	/// <summary>What a contact tells of the other object.</summary>
	public class Collision
	{
		public GameObject gameObject { get; }
		public Transform transform => gameObject.transform;
		internal Collision(GameObject other) { gameObject = other; }
	}

	public class Sprite : Object { }

	public static class Application
	{
		public static string productName = "Game";
		public static string version = "1.0";

		/// <summary>The scene loads at the end of the frame.</summary>
		public static void LoadLevel(string name) => Host.pendingLoad = name;
		public static void OpenURL(string url) => Debug.Log("Open URL: " + url);
		public static void Quit() => Debug.Log("Quit");
	}

	/// <summary>A scene loading in the background.</summary>
	public class AsyncOperation
	{
		internal readonly string scene;
		internal AsyncOperation(string scene) { this.scene = scene; }
		/// <summary>Rises to 0.9 and waits there until allowSceneActivation is true.</summary>
		public float progress { get; internal set; }
		public bool allowSceneActivation = true;
	}

	public enum AndroidActivityIndicatorStyle { Large }

	/// <summary>No device: prints what it would do.</summary>
	public static class Handheld
	{
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) => Debug.Log("Activity indicator style: " + style);
		public static void StartActivityIndicator() => Debug.Log("Activity indicator started");
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			var operation = new AsyncOperation(sceneName);
			Host.loads.Add(operation);
			return operation;
		}
	}
}

namespace UnityEngine.AI
{
	/// <summary>Nothing of the navigation module is used; the namespace is imported.</summary>
	internal static class NavigationModule { }
}
