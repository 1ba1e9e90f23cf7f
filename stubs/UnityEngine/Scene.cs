// Stand-in for the Unity 4 engine (the host of these scripts, not rebuilt): the scene's components.
// Nothing is drawn or heard: renderers keep their materials, sounds and particles keep their
// playing state, the legacy Animation advances its states with time and calls their clips' events
// (every clip that the code names is a blank clip of one second unless the start gives it another
// length).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Shader : Object
	{
		/// <summary>
		/// Always returns a new shader carrying the name; Unity returns null when no shader of that
		/// name is found.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Texture : Object { }

	public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }

	public class Texture2D : Texture
	{
		/// <summary>
		/// Ignores every argument and keeps no size or format, unlike Unity, which allocates a
		/// texture of that size and format.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format = TextureFormat.RGBA32, bool mipmap = true) { }
	}

	public class Sprite : Object { }

	public class Mesh : Object { }

	public class Material : Object
	{
		public int renderQueue = 2000;
		[SerializeField] Dictionary<string, object> properties = new Dictionary<string, object>();

		/// <summary>
		/// The shader is ignored and not kept, unlike Unity's constructor, which builds the
		/// material on it.
		/// </summary>
		public Material(Shader shader) { }
		public Material(Material source)
		{
			renderQueue = source.renderQueue;
			properties = new Dictionary<string, object>(source.properties);
			name = source.name;
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public void SetColor(string property, Color value) { properties[property] = value; }
		public Color GetColor(string property) { object v; return properties.TryGetValue(property, out v) ? (Color)v : Color.white; }
		public void SetTexture(string property, Texture value) { properties[property] = value; }
		public Texture GetTexture(string property) { object v; return properties.TryGetValue(property, out v) ? (Texture)v : null; }
		public void SetFloat(string property, float value) { properties[property] = value; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		[SerializeField] Material shared;
		[NonSerialized] bool instanced;

		public Material sharedMaterial { get { return shared; } set { shared = value; instanced = false; } }
		public Material material
		{
			get
			{
				if (!instanced && shared != null)
				{
					shared = new Material(shared) { name = shared.name + " (Instance)" };
					instanced = true;
				}
				return shared;
			}
			set { shared = value; instanced = true; }
		}
		/// <summary>
		/// Only the enabled flag and active state count here; Unity reports whether any camera
		/// actually sees the renderer.
		/// </summary>
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer
	{
		[SerializeField] float[] blendShapes = new float[8];
		public float GetBlendShapeWeight(int index) { return blendShapes[index]; }
		public void SetBlendShapeWeight(int index, float value) { blendShapes[index] = value; }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public int sortingOrder;
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
	}

	public class Light : Behaviour
	{
		public float intensity = 1f;
		public Color color = Color.white;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f, nearClipPlane = 0.3f, orthographicSize = 5f;
		public bool orthographic;

		/// <summary>The first enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				return Engine.scene.Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled);
			}
		}

		float aspect { get { return (float)Screen.width / Screen.height; } }
		float halfHeight(float depth) { return orthographic ? orthographicSize : depth * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); }

		public Ray ScreenPointToRay(Vector3 p)
		{
			float x = p.x / Screen.width * 2f - 1f, y = p.y / Screen.height * 2f - 1f;
			Quaternion r = transform.rotation;
			if (orthographic)
				return new Ray(transform.position + r * new Vector3(x * orthographicSize * aspect, y * orthographicSize, nearClipPlane), r * Vector3.forward);
			float h = halfHeight(1f);
			return new Ray(transform.position, r * new Vector3(x * h * aspect, y * h, 1f));
		}
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float x = p.x / Screen.width * 2f - 1f, y = p.y / Screen.height * 2f - 1f, h = halfHeight(p.z);
			return transform.position + transform.rotation * new Vector3(x * h * aspect, y * h, p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float h = halfHeight(v.z);
			if (h == 0f)
				return new Vector3(Screen.width / 2f, Screen.height / 2f, v.z);
			return new Vector3((v.x / (h * aspect) + 1f) / 2f * Screen.width, (v.y / h + 1f) / 2f * Screen.height, v.z);
		}
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
		[NonSerialized] bool playing;

		public bool isPlaying { get { return playing; } }
		public void Play() { playing = true; }
		public void Stop() { playing = false; }
		/// <summary>
		/// Removes nothing in this stub; Unity removes the system's live particles.
		/// </summary>
		public void Clear() { }
	}

	public class AudioClip : Object
	{
		public float length = 1f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f;
		public bool loop;
		[NonSerialized] bool playing, paused;

		public bool isPlaying
		{
			get
			{
				if (playing && !loop && clip != null && Time.time - startedAt >= clip.length / Mathf.Max(pitch, 0.01f))
					playing = false;
				return playing && !paused;
			}
		}
		[NonSerialized] float startedAt;
		public void Play()
		{
			playing = true;
			paused = false;
			startedAt = Time.time;
		}
		public void Stop() { playing = paused = false; }
		public void Pause() { paused = true; }
	}

	public enum WrapMode { Default = 0, Once = 1, Loop = 2, ClampForever = 8 }
	public enum AnimationBlendMode { Blend }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public class AnimationClip : Object
	{
		public float length = 1f;
		public WrapMode wrapMode;
		internal List<AnimationEvent> events = new List<AnimationEvent>();

		public void AddEvent(AnimationEvent evt) { events.Add(evt); }
	}

	/// <summary>When its clip's time passes it, the function is called on the animated object.</summary>
	public sealed class AnimationEvent
	{
		public float time;
		public string functionName;
	}

	public class AnimationState
	{
		internal AnimationClip clip;
		public float time, speed = 1f, weight;
		public bool enabled;
		public int layer;
		public AnimationBlendMode blendMode;

		public float normalizedTime { get { return time / clip.length; } set { time = value * clip.length; } }

		internal void Advance(float dt, GameObject animated)
		{
			if (!enabled)
				return;
			float was = time;
			time += dt * speed;
			foreach (AnimationEvent e in clip.events)
				if (was < e.time && time >= e.time)
					animated.SendMessage(e.functionName, SendMessageOptions.DontRequireReceiver);
			if ((clip.wrapMode == WrapMode.Default || clip.wrapMode == WrapMode.Once) && (time >= clip.length || time < 0f))
			{
				enabled = false;
				time = 0f;
			}
		}
	}

	public class Animation : Behaviour, IEnumerable
	{
		public AnimationClip clip;
		public bool playAutomatically = true;
		[NonSerialized] Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!states.TryGetValue(name, out s))
					states[name] = s = new AnimationState { clip = new AnimationClip { name = name } };
				return s;
			}
		}
		public IEnumerator GetEnumerator() { return states.Values.ToList().GetEnumerator(); }

		public void AddClip(AnimationClip clip, string name)
		{
			states[name] = new AnimationState { clip = clip };
		}

		public bool isPlaying { get { return states.Values.Any(s => s.enabled); } }
		public bool IsPlaying(string name) { return states.ContainsKey(name) && states[name].enabled; }

		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(string name) { return Play(name, PlayMode.StopSameLayer); }
		public bool Play(string name, PlayMode mode)
		{
			AnimationState s = this[name];
			foreach (AnimationState o in states.Values)
				if (o != s && (mode == PlayMode.StopAll || o.layer == s.layer))
					o.enabled = false;
			s.enabled = true;
			s.weight = 1f;
			// Always true here, even for a name never added; Unity returns false when the named
			// animation cannot be played.
			return true;
		}
		/// <summary>
		/// Switches at once with no fade, ignoring fadeLength; Unity blends the weights over
		/// fadeLength seconds.
		/// </summary>
		public void CrossFade(string name, float fadeLength, PlayMode mode = PlayMode.StopSameLayer) { Play(name, mode); }
		public void Stop()
		{
			foreach (AnimationState s in states.Values)
			{
				s.enabled = false;
				s.time = 0f;
			}
		}
		public void Stop(string name)
		{
			this[name].enabled = false;
			this[name].time = 0f;
		}
		public void Rewind()
		{
			foreach (AnimationState s in states.Values)
				s.time = 0f;
		}

		public void Update()
		{
			foreach (AnimationState s in states.Values.ToList())
				s.Advance(Time.deltaTime, gameObject);
		}
		public void Start()
		{
			if (clip != null)
			{
				AddClip(clip, clip.name);
				if (playAutomatically)
					Play(clip.name);
			}
		}
	}
}
