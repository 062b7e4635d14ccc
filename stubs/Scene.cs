// Stand-in for the Unity engine: scene objects, and the host's part (Engine) that plays the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject can be cloned here; any other Object throws InvalidCastException,
			// where Unity also clones components and assets.
			GameObject source = (GameObject)original;
			GameObject clone = source.Clone (position - source.transform.position, "(Clone)");
			clone.transform.rotation = rotation;
			return clone;
		}

		// The object goes, with its children, at the end of the frame that is t seconds on.
		public static void Destroy (Object obj, float t = 0)
		{
			// Only GameObjects can be destroyed here; a component throws InvalidCastException,
			// where Unity removes just that component.
			Engine.destroys [(GameObject)obj] = Time.time + t;
		}
	}

	public class GameObject : Object
	{
		public string tag;
		public int layer;
		public Transform transform { get; }
		internal List<Component> components = new List<Component> ();

		public GameObject (string name = "New Game Object")
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.scene.Add (this);
		}

		public T AddComponent<T> () where T : Component, new()
		{
			return (T)Add (new T ());
		}

		Component Add (Component component)
		{
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();
		public T GetComponentInChildren<T> () => SelfAndDescendants ().SelectMany (g => g.components.OfType<T> ()).FirstOrDefault ();
		public Renderer renderer => GetComponent<Renderer> ();

		/// <summary>
		/// Unity throws for a tag that is not defined, but here any tag that no object carries
		/// simply gives null.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag) => Engine.scene.Find (g => g.tag == tag);

		internal IEnumerable<GameObject> SelfAndDescendants ()
		{
			return new [] { this }.Concat (transform.children.SelectMany (c => c.gameObject.SelfAndDescendants ()));
		}

		internal GameObject Clone (Vector3 offset, string suffix)
		{
			GameObject clone = new GameObject (name + suffix) { tag = tag, layer = layer };
			foreach (Component component in components.Where (c => c != transform))
				clone.Add (component.Clone ());
			clone.transform.position = transform.position + offset;
			clone.transform.rotation = transform.rotation;
			clone.transform.localScale = transform.localScale;
			foreach (Transform child in transform)
				child.gameObject.Clone (offset, "").transform.parent = clone.transform;
			return clone;
		}

		internal void LeaveScene ()
		{
			foreach (GameObject g in SelfAndDescendants ())
				Engine.scene.Remove (g);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public AudioSource audio => GetComponent<AudioSource> ();

		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T> () => gameObject.GetComponent<T> ();
		public T GetComponentInChildren<T> () => gameObject.GetComponentInChildren<T> ();
		public T[] GetComponentsInChildren<T> () => gameObject.SelfAndDescendants ().SelectMany (g => g.components.OfType<T> ()).ToArray ();

		internal virtual Component Clone () => (Component)MemberwiseClone ();
	}

	public class MonoBehaviour : Component
	{
	}

	// Keeps world values only: children do not follow their parent.
	public class Transform : Component, IEnumerable
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		internal List<Transform> children = new List<Transform> ();
		Transform parentTransform;

		public Vector3 eulerAngles => rotation.eulerAngles;
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 right => rotation * Vector3.right;
		public Vector3 up => rotation * Vector3.up;

		public Transform parent {
			get => parentTransform;
			set {
				parentTransform?.children.Remove (this);
				parentTransform = value;
				parentTransform?.children.Add (this);
			}
		}

		public int childCount => children.Count;
		/// <summary>
		/// Only a direct child with that exact name is found; Unity's Find also takes
		/// slash-separated paths to deeper children.
		/// </summary>
		public Transform Find (string name) => children.Find (c => c.name == name);
		public IEnumerator GetEnumerator () => children.GetEnumerator ();

		public void LookAt (Transform target) => LookAt (target.position);
		public void LookAt (Vector3 worldPosition) => rotation = Quaternion.LookRotation (worldPosition - position);
		public void Rotate (Vector3 eulers) => rotation *= Quaternion.Euler (eulers);
	}

	// The host's part: what Unity does for a scene, called by the example and the tests.
	public static class Engine
	{
		// The objects in the scene, for the host to look at.
		public static List<GameObject> scene = new List<GameObject> ();
		internal static Dictionary<GameObject, float> destroys = new Dictionary<GameObject, float> ();
		static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour> ();

		public static void Frame (float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			List<Component> components = scene.SelectMany (g => g.components).ToList ();
			List<MonoBehaviour> behaviours = components.OfType<MonoBehaviour> ().ToList ();
			foreach (MonoBehaviour b in behaviours)
				if (started.Add (b))
					Call (b, "Start");
			// FixedUpdate runs once per frame with the frame's deltaTime, where Unity runs it zero
			// or more times per frame at a fixed step.
			foreach (string message in new [] { "FixedUpdate", "Update", "LateUpdate", "OnRenderImage" })
				foreach (MonoBehaviour b in behaviours.Where (b => scene.Contains (b.gameObject)))
					Call (b, message);
			foreach (Animation animation in components.OfType<Animation> ())
				animation.Advance (deltaTime);
			foreach (GameObject g in destroys.Where (d => d.Value <= Time.time).Select (d => d.Key).ToList ()) {
				destroys.Remove (g);
				g.transform.parent = null;
				g.LeaveScene ();
			}
		}

		static void Call (MonoBehaviour behaviour, string message)
		{
			MethodInfo method = behaviour.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			object[] args = method?.GetParameters ().Length == 2 ? new object[] { new RenderTexture (), new RenderTexture () } : null;
			method?.Invoke (behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		public static void Reset ()
		{
			scene.Clear ();
			destroys.Clear ();
			started.Clear ();
			Time.time = 0;
			Input.Clear ();
			Resources.assets.Clear ();
		}
	}
}
