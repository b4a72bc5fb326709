// Stand-in for the Unity engine (UnityEngine): renderers, materials, meshes, camera, light, particles, animation and audio.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		Material shared;
		bool own;

		public bool enabled { get; set; } = true;
		public Material sharedMaterial { get { return shared; } set { shared = value; own = false; } }

		// the renderer's own copy, made on first read
		public Material material
		{
			get
			{
				if (!own && shared != null)
				{
					shared = new Material(shared) { name = shared.name + " (Instance)" };
					own = true;
				}
				return shared;
			}
			set { shared = value; own = false; }
		}

		// from the mesh's vertices through the transform, else the object's position and scale
		public Bounds bounds
		{
			get
			{
				MeshFilter filter = GetComponent<MeshFilter>();
				Vector3[] vertices = filter != null && filter.mesh != null ? filter.mesh.verts : new Vector3[0];
				if (vertices.Length == 0) return new Bounds(transform.position, transform.lossyScale);
				Vector3 min = transform.TransformPoint(vertices[0]), max = min;
				foreach (Vector3 vertex in vertices)
				{
					Vector3 p = transform.TransformPoint(vertex);
					min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
					max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
				}
				return new Bounds((min + max) * 0.5f, max - min);
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

		Shader() { }

		/// <summary>
		/// Unity returns null for a shader name it does not know, but this stub creates and caches
		/// a new shader for any name, so Find never returns null.
		/// </summary>
		public static Shader Find(string name)
		{
			Shader s;
			if (!shaders.TryGetValue(name, out s)) shaders[name] = s = new Shader { name = name };
			return s;
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();

		public Material(Shader shader) { this.shader = shader; }

		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			floats = new Dictionary<string, float>(source.floats);
		}

		public Shader shader { get; set; }
		public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
	}

	public class Mesh : Object
	{
		internal Vector3[] verts = new Vector3[0];

		public Vector3[] vertices
		{
			get { return (Vector3[])verts.Clone(); }
			set { verts = value == null ? new Vector3[0] : (Vector3[])value.Clone(); }
		}

		/// <summary>
		/// This does nothing in the stub; in Unity it only hints that the mesh will change often.
		/// </summary>
		public void MarkDynamic() { }
	}

	public class MeshFilter : Component
	{
		public Mesh mesh { get; set; }
	}

	// perspective, looking down its transform's +Z
	public class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60f;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.LiveObjects())
				{
					if (go.tag != "MainCamera") continue;
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}

		float Focal { get { return Screen.height * 0.5f / (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3(Screen.width * 0.5f + p.x / p.z * Focal, Screen.height * 0.5f + p.y / p.z * Focal, p.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			var local = new Vector3((position.x - Screen.width * 0.5f) / Focal, (position.y - Screen.height * 0.5f) / Focal, 1f);
			return new Ray(transform.position, transform.rotation * local);
		}
	}

	public class Light : Behaviour
	{
		public Color color { get; set; } = Color.white;
		public float intensity { get; set; } = 1f;
		public float shadowStrength { get; set; } = 1f;
	}

	public class ParticleSystem : Component
	{
		public struct Particle
		{
			public Vector3 position;
			public Vector3 velocity;
			public Color color;
			public float size;
			public float lifetime;
			public float startLifetime;
			public float angularVelocity;
		}

		Particle[] particles = new Particle[0];
		bool playing;
		double startTime;

		public bool playOnAwake { get; set; } = true;
		public float duration { get; internal set; } = 1f;
		public bool isPlaying { get { return playing && Time.now - startTime < duration; } }

		// the particles last set
		public int particleCount { get { return particles.Length; } }

		public void Play()
		{
			playing = true;
			startTime = Time.now;
		}

		public void SetParticles(Particle[] particles, int size)
		{
			this.particles = new Particle[Math.Max(0, Math.Min(size, particles.Length))];
			Array.Copy(particles, this.particles, this.particles.Length);
		}

		internal override void EngineAwake()
		{
			if (playOnAwake) Play();
		}
	}

	public class AnimationClip : Object
	{
		public float length { get; internal set; }
	}

	[Serializable]
	public class AnimationState
	{
		internal AnimationClip clip;

		internal AnimationState() { }

		public string name { get; internal set; }
		public float time { get; set; }
		public float length { get { return clip != null ? clip.length : 0f; } }

		public float normalizedTime
		{
			get { return length > 0 ? time / length : 0f; }
			set { time = value * length; }
		}
	}

	// each clip plays once; then its time goes back to 0 and the next queued clip plays
	public class Animation : Behaviour, IEnumerable
	{
		internal List<AnimationState> states = new List<AnimationState>();
		internal List<string> queue = new List<string>();
		internal string playing;

		public AnimationClip clip { get; set; }
		public bool isPlaying { get { return playing != null; } }
		public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }

		public IEnumerator GetEnumerator() { return states.GetEnumerator(); }

		public void AddClip(AnimationClip clip, string newName)
		{
			AnimationState state = this[newName];
			if (state == null) states.Add(new AnimationState { name = newName, clip = clip });
			else state.clip = clip;
		}

		public AnimationClip GetClip(string name)
		{
			AnimationState state = this[name];
			return state != null ? state.clip : null;
		}

		public bool Play()
		{
			if (clip == null) return false;
			if (this[clip.name] == null) AddClip(clip, clip.name);
			queue.Clear();
			Begin(this[clip.name]);
			return true;
		}

		public AnimationState PlayQueued(string animation)
		{
			AnimationState state = this[animation];
			if (state == null) return null;
			if (playing == null) Begin(state);
			else queue.Add(animation);
			return state;
		}

		void Begin(AnimationState state)
		{
			state.time = 0f;
			playing = state.name;
		}

		internal override void EngineUpdate(float dt)
		{
			AnimationState state = playing != null ? this[playing] : null;
			if (state == null)
			{
				playing = null;
				return;
			}
			state.time += dt;
			if (state.time < state.length) return;
			state.time = 0f;
			playing = null;
			while (queue.Count > 0 && playing == null)
			{
				AnimationState next = this[queue[0]];
				queue.RemoveAt(0);
				if (next != null) Begin(next);
			}
		}
	}

	public sealed class AudioClip : Object
	{
		AudioClip() { }

		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = frequency > 0 ? (float)lengthSamples / frequency : 0f };
		}
	}

	// plays for its clip's length unless it loops
	public class AudioSource : Behaviour
	{
		bool playing;
		double startTime;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }

		public bool isPlaying { get { return playing && clip != null && (loop || Time.now - startTime < clip.length); } }

		public void Play()
		{
			if (clip == null) return;
			playing = true;
			startTime = Time.now;
		}

		public void Stop() { playing = false; }
	}
}
