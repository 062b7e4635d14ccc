// Stand-in for the Unity engine: time, input, chance, logging, resources, rendering and raycasts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Input
	{
		static Dictionary<string, float> axes = new Dictionary<string, float> ();
		static HashSet<string> buttons = new HashSet<string> ();

		/// <summary>
		/// An axis gives its set value at once, without the smoothing Unity's GetAxis applies. An
		/// axis never set gives 0, where Unity throws for an axis not set up.
		/// </summary>
		public static float GetAxis (string axisName) => axes.GetValueOrDefault (axisName);
		public static float GetAxisRaw (string axisName) => GetAxis (axisName);
		/// <summary>
		/// A button never set reads false, where Unity throws for a button not set up in its input
		/// manager.
		/// </summary>
		public static bool GetButton (string buttonName) => buttons.Contains (buttonName);

		public static void SetAxis (string axisName, float value) => axes [axisName] = value;

		public static void SetButton (string buttonName, bool down)
		{
			if (down)
				buttons.Add (buttonName);
			else
				buttons.Remove (buttonName);
		}

		internal static void Clear ()
		{
			axes.Clear ();
			buttons.Clear ();
		}
	}

	public static class Random
	{
		static System.Random generator = new System.Random ();

		public static int seed { set => generator = new System.Random (value); }

		public static float Range (float min, float max) => min + (max - min) * (float)generator.NextDouble ();
		public static int Range (int min, int max) => max > min ? generator.Next (min, max) : min;
	}

	public static class Debug
	{
		public static void Log (object message) => Console.WriteLine (message);
	}

	public static class Resources
	{
		internal static Dictionary<string, Object> assets = new Dictionary<string, Object> ();

		public static Object Load (string path) => assets.GetValueOrDefault (path);

		// A GameObject registered here is a prefab: it leaves the scene and only its clones play.
		public static void Add (string path, Object asset)
		{
			assets [path] = asset;
			(asset as GameObject)?.LeaveScene ();
		}
	}

	public static class RenderSettings
	{
		public static Color ambientLight;
		public static Material skybox;
	}

	// There is no GPU: nothing is drawn.
	public static class Graphics
	{
		public static void Blit (RenderTexture source, RenderTexture dest, Material mat)
		{
		}
	}

	public struct LayerMask
	{
		int value;

		public static implicit operator LayerMask (int value) => new LayerMask { value = value };
		public static implicit operator int (LayerMask mask) => mask.value;
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Vector3 normal;
		public Collider collider;
	}

	public static class Physics
	{
		static float Axis (Vector3 v, int i) => i == 0 ? v.x : i == 1 ? v.y : v.z;

		// Nearest Collider box on the ray within distance, on a layer in layerMask. Boxes the ray
		// starts in are not hit.
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = default;
			direction.Normalize ();
			float nearest = distance;
			foreach (GameObject g in Engine.scene) {
				Collider collider = g.GetComponent<Collider> ();
				if (collider == null || (layerMask & 1 << g.layer) == 0)
					continue;
				Vector3 min = g.transform.position - g.transform.localScale * 0.5f;
				Vector3 max = g.transform.position + g.transform.localScale * 0.5f;
				float enter = 0, exit = nearest;
				int face = -1;
				for (int i = 0; i < 3; i++) {
					// A ray parallel to a slab gets infinite t1 and t2: outside the slab, it misses.
					float o = Axis (origin, i), d = Axis (direction, i);
					float t1 = (Axis (min, i) - o) / d, t2 = (Axis (max, i) - o) / d;
					if (t1 > t2)
						(t1, t2) = (t2, t1);
					if (t1 > enter) {
						enter = t1;
						face = i;
					}
					exit = Math.Min (exit, t2);
				}
				if (face < 0 || enter > exit)
					continue;
				nearest = enter;
				float side = Axis (direction, face) > 0 ? -1 : 1;
				Vector3 normal = new Vector3 (face == 0 ? side : 0, face == 1 ? side : 0, face == 2 ? side : 0);
				hitInfo = new RaycastHit { point = origin + direction * enter, normal = normal, collider = collider };
			}
			return hitInfo.collider != null;
		}
	}

	public class ControllerColliderHit
	{
	}

	public class ExecuteInEditMode : Attribute
	{
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu (string menuName)
		{
		}
	}
}
