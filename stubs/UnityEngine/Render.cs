// Stand-in for the Unity engine's rendering, sound, animation and particles: components that hold
// their values and draw or play nothing. What scripts read back is kept: camera rays and pixel
// sizes, text bounds, line vertices, audio playing state, animation time.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public bool orthographic;
		public float fieldOfView = 60f;
		public float farClipPlane = 1000f;
		public Rect rect = new Rect(0, 0, 1, 1);
		internal Shader replacementShader;

		/// <summary>The first enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (Object o in EngineLoop.FindAll(typeof(Camera)))
					if (((Camera)o).isEnabled && ((Camera)o).gameObject.tag == "MainCamera") return (Camera)o;
				return null;
			}
		}
		public float pixelWidth { get { return rect.width * Screen.width; } }
		public float pixelHeight { get { return rect.height * Screen.height; } }

		public Ray ScreenPointToRay(Vector3 position)
		{
			float vx = (position.x - rect.x * Screen.width) / pixelWidth * 2f - 1f;
			float vy = (position.y - rect.y * Screen.height) / pixelHeight * 2f - 1f;
			float aspect = pixelWidth / pixelHeight;
			if (orthographic)
				return new Ray(transform.TransformPoint(new Vector3(vx * orthographicSize * aspect, vy * orthographicSize, 0)), transform.forward);
			float h = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
			return new Ray(transform.position, transform.TransformDirection(new Vector3(vx * h * aspect, vy * h, 1f)));
		}

		public void SetReplacementShader(Shader shader, string replacementTag) { replacementShader = shader; }
	}

	public class Light : Behaviour
	{
		public float intensity = 1f;
		public Color color = Color.white;
	}

	public class Material : Object
	{
		public Shader shader;
		/// <summary>
		/// In Unity, color reads and writes the _Color property, so it and SetColor("_Color") share
		/// one value; here color is a field kept apart from the SetColor dictionary.
		/// </summary>
		public Color color = Color.white;
		public Texture mainTexture;
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; color = source.color; mainTexture = source.mainTexture; objectName = source.name; colors = new Dictionary<string, Color>(source.colors); }
		public void SetColor(string propertyName, Color value) { colors[propertyName] = value; }
		public Color GetColor(string propertyName) { Color c; return colors.TryGetValue(propertyName, out c) ? c : Color.black; }
	}

	public class Shader : Object
	{
		/// <summary>
		/// Any name yields a new Shader here, unlike Unity, which returns null for a shader it
		/// cannot find; two Finds of one name also give different objects, which == does not count
		/// as equal.
		/// </summary>
		public static Shader Find(string name) { return new Shader { objectName = name }; }
	}

	public class Texture : Object { }
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
	}
	public class Flare : Object { }

	public class Renderer : Component
	{
		public bool enabled = true;
		public bool castShadows = true;
		public Material sharedMaterial;
		bool ownMaterial;

		/// <summary>As in Unity, reading it gives this renderer its own copy of the shared material.</summary>
		public Material material
		{
			get
			{
				if (sharedMaterial != null && !ownMaterial) { sharedMaterial = new Material(sharedMaterial); ownMaterial = true; }
				return sharedMaterial;
			}
			set { sharedMaterial = value; ownMaterial = true; }
		}

		/// <summary>A box around the object at its scale; a text mesh is as wide as its characters.</summary>
		public Bounds bounds
		{
			get
			{
				Vector3 scale = transform.lossyScale;
				TextMesh text = GetComponent<TextMesh>();
				if (text != null)
					scale = new Vector3(scale.x * text.characterSize * 0.5f * (text.text ?? string.Empty).Length, scale.y * text.characterSize, 0);
				return new Bounds(transform.position, scale);
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		public bool useWorldSpace = true;
		Vector3[] positions = new Vector3[2];
		public void SetVertexCount(int count) { Array.Resize(ref positions, count); }
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
		public Vector3 GetPosition(int index) { return positions[index]; }
		public int positionCount { get { return positions.Length; } }
		public void SetWidth(float start, float end) { }
		public void SetColors(Color start, Color end) { }
	}

	public class TextMesh : Component
	{
		public string text = string.Empty;
		public float characterSize = 1f;
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public void RecalculateNormals() { }
		public void RecalculateBounds() { }
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		bool ownMesh;

		/// <summary>As in Unity, reading it gives this filter its own copy of the shared mesh.</summary>
		public Mesh mesh
		{
			get
			{
				if (sharedMesh != null && !ownMesh) { sharedMesh = new Mesh { vertices = (Vector3[])sharedMesh.vertices.Clone(), objectName = sharedMesh.name }; ownMesh = true; }
				return sharedMesh;
			}
			set { sharedMesh = value; ownMesh = true; }
		}
	}

	public class GUIElement : Behaviour { }

	public class GUITexture : GUIElement
	{
		public Rect pixelInset;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Texture texture;
	}

	public class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length) { objectName = name; this.length = length; }
	}

	public class AudioListener : Behaviour
	{
		public static bool pause;
	}

	/// <summary>Plays nothing; isPlaying holds while the clip's length has not run out (or it loops).</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool playOnAwake = true;
		bool playing;
		float played;

		public bool isPlaying { get { return playing && clip != null && (loop || played < clip.length); } }
		public void Play() { playing = true; played = 0; }
		public void Stop() { playing = false; }

		void Awake() { if (playOnAwake && clip != null) Play(); }
		/// <summary>
		/// Played time grows by deltaTime whatever the pitch, so a clip at pitch 2 stays playing
		/// for its full length here, whereas in Unity pitch changes how fast the clip runs out.
		/// </summary>
		void Update() { if (playing && !AudioListener.pause) played += Time.deltaTime; }
	}

	public class AnimationClip : Object
	{
		public float length;
	}

	[Serializable]
	public class AnimationState
	{
		public string name;
		public float length;
		public float time;
		public float speed = 1f;
		internal bool playing;
		public float normalizedTime { get { return length > 0 ? time / length : 0; } set { time = value * length; } }
	}

	/// <summary>Runs each playing state's time at its speed and stops it at either end of its clip.</summary>
	public class Animation : Behaviour
	{
		List<AnimationState> states = new List<AnimationState>();

		public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }
		public void AddClip(AnimationClip clip, string newName) { states.Add(new AnimationState { name = newName, length = clip.length }); }
		public bool isPlaying { get { return states.Exists(s => s.playing); } }
		public bool Play(string name)
		{
			AnimationState s = this[name];
			if (s == null) return false;
			foreach (AnimationState other in states) other.playing = false;
			s.playing = true;
			return true;
		}

		void Update()
		{
			foreach (AnimationState s in states)
			{
				if (!s.playing) continue;
				s.time += Time.deltaTime * s.speed;
				if (s.time >= s.length || s.time <= 0) { s.time = Mathf.Clamp(s.time, 0, s.length); s.playing = false; }
			}
		}
	}

	public class ParticleEmitter : Component
	{
		public bool enabled = true;
		public float minEnergy = 1f;
		public float maxEnergy = 1f;
		public Vector3 localVelocity;
	}
}
