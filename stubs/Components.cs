// Stand-in for the Unity engine: the components the scripts use. Clips, sounds and meshes are art, so
// each is a blank placeholder: a clip or a sound lasts 1 s, a mesh is a unit cube.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public float length = 1;
	}

	public class AnimationState
	{
		public float speed = 1;
		public float length = 1;
		public float time;
		internal bool playing;

		public float normalizedTime => time / length;
	}

	public class Animation : Component
	{
		public AnimationClip clip = new AnimationClip ();
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState> ();

		/// <summary>
		/// Any name gets a state here, made on first use, where Unity's indexer gives null for a
		/// clip the component does not hold.
		/// </summary>
		public AnimationState this [string name] => states.TryGetValue (name, out AnimationState state) ? state : states [name] = new AnimationState ();

		public bool IsPlaying (string name) => states.TryGetValue (name, out AnimationState state) && state.playing;

		public void Play (string name) => CrossFade (name, 0);

		/// <summary>
		/// fadeLength is ignored and other clips stop at once, where Unity fades them out over
		/// fadeLength seconds.
		/// </summary>
		public void CrossFade (string name, float fadeLength)
		{
			foreach (KeyValuePair<string, AnimationState> state in states)
				if (state.Key != name)
					state.Value.playing = false;
			Blend (name);
		}

		// Plays the clip beside the others; one that has stopped starts again from 0.
		public void Blend (string name)
		{
			AnimationState state = this [name];
			if (!state.playing)
				state.time = 0;
			state.playing = true;
		}

		internal void Advance (float deltaTime)
		{
			foreach (AnimationState state in states.Values)
				if (state.playing && (state.time += deltaTime * state.speed) >= state.length)
					state.playing = false;
		}

		internal override Component Clone ()
		{
			Animation clone = (Animation)base.Clone ();
			clone.states = new Dictionary<string, AnimationState> ();
			return clone;
		}
	}

	public class AudioSource : Component
	{
		public float pan;
		public float volume = 1;
		public float pitch = 1;
		float end;

		public bool isPlaying => Time.time < end;
		public void Play () => end = Time.time + 1;
	}

	public class Shader : Object
	{
	}

	public class Texture : Object
	{
	}

	public class RenderTexture : Texture
	{
	}

	public class Material : Object
	{
		Shader shader;
		Dictionary<string, object> properties = new Dictionary<string, object> ();

		public Material (Shader shader)
		{
			this.shader = shader;
		}

		public Color color { get => GetColor ("_Color"); set => SetColor ("_Color", value); }

		T Get<T> (string name) => properties.TryGetValue (name, out object value) ? (T)value : default;
		public float GetFloat (string name) => Get<float> (name);
		public Color GetColor (string name) => Get<Color> (name);
		public Texture GetTexture (string name) => Get<Texture> (name);
		public void SetFloat (string name, float value) => properties [name] = value;
		public void SetColor (string name, Color value) => properties [name] = value;
		public void SetTexture (string name, Texture value) => properties [name] = value;

		internal Material Copy () => new Material (shader) { name = name, properties = new Dictionary<string, object> (properties) };
	}

	public class Renderer : Component
	{
		public Material sharedMaterial;
		Material ownMaterial;

		// The renderer's own copy of its shared material, made on first use.
		public Material material => ownMaterial ??= sharedMaterial?.Copy () ?? new Material (null);
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
		public Bounds bounds => new Bounds { center = transform.position, extents = Vector3.one * 0.5f };
	}

	public class Light : Component
	{
		public float intensity = 1;
	}

	public class ParticleSystem : Component
	{
		public float emissionRate;
	}

	public class NavMeshAgent : Component
	{
		public Vector3 destination;
	}

	// An axis-aligned box: its object's position and localScale.
	public class Collider : Component
	{
	}
}
