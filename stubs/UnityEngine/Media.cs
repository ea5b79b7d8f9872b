/*
 * Stand-in for Unity's rendering, audio, animation, particle, settings and input classes (a plain
 * stand-in, not the engine): Renderer, MeshRenderer, LineRenderer, Material, Texture, Sprite,
 * Camera, Canvas, RenderSettings, QualitySettings, Screen, Application, PlayerPrefs, Input,
 * AudioSource, AudioClip, AudioListener, AudioMixer, Animator, StateMachineBehaviour,
 * ParticleSystem and Gizmos. They hold the state that the code reads back; nothing is drawn or
 * heard. A component's configuration lives in public or [SerializeField] fields so Instantiate
 * copies it; what it is doing right now (playing, the animation's time, the triggers it was
 * given) starts afresh in a copy, as in Unity.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public class Texture : Object
	{
	}

	public class Sprite : Object
	{
	}

	public class Material : Object
	{
		[SerializeField]
		private Texture m_MainTexture;
		private readonly Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();

		public Material()
		{
		}

		public Material(Material source)
		{
			name = source.name;
			m_MainTexture = source.m_MainTexture;
			foreach (KeyValuePair<string, Color> pair in source.m_Colors)
			{
				m_Colors[pair.Key] = pair.Value;
			}
		}

		public Texture mainTexture
		{
			get { return m_MainTexture; }
			set { m_MainTexture = value; }
		}

		public void SetColor(string name, Color value)
		{
			m_Colors[name] = value;
		}

		// Black, as in Unity, for a colour that was never set.
		public Color GetColor(string name)
		{
			return m_Colors.TryGetValue(name, out Color value) ? value : new Color(0f, 0f, 0f, 0f);
		}
	}

	public class Renderer : Component
	{
		[SerializeField]
		private bool m_Enabled = true;
		[SerializeField]
		private Material m_SharedMaterial;
		private Material m_Instance;

		public bool enabled
		{
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}

		public Material sharedMaterial
		{
			get { return m_SharedMaterial; }
			set { m_SharedMaterial = value; }
		}

		// The renderer's own copy of its shared material, made on first use (and again after
		// sharedMaterial was pointed elsewhere), so changing it changes only this renderer.
		public Material material
		{
			get
			{
				if (m_Instance is null || !ReferenceEquals(m_Instance, m_SharedMaterial))
				{
					m_Instance = m_SharedMaterial is null ? new Material() : new Material(m_SharedMaterial);
					m_Instance.name = (m_SharedMaterial is null ? "Default-Material" : m_SharedMaterial.name) + " (Instance)";
					m_SharedMaterial = m_Instance;
				}
				return m_Instance;
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	// Nothing reads a line back, so its width and points are not kept.
	public class LineRenderer : Renderer
	{
		public void SetWidth(float start, float end)
		{
		}

		public void SetPositions(Vector3[] positions)
		{
		}
	}

	public enum DepthTextureMode
	{
		None = 0,
		Depth = 1
	}

	public class Camera : Behaviour
	{
		// World units the viewport spans from bottom to top (see WorldToViewportPoint).
		public static float ViewSize = 20f;

		public DepthTextureMode depthTextureMode;

		// The first enabled camera tagged "MainCamera" on an active object, or null.
		public static Camera main
		{
			get
			{
				foreach (Camera camera in (Camera[])FindObjectsOfType(typeof(Camera)))
				{
					if (camera.gameObject.activeInHierarchy && camera.tag == "MainCamera")
					{
						return camera;
					}
				}
				return null;
			}
		}

		// A plain top-down orthographic view: the camera looks straight down at its own x/z, the
		// viewport spans ViewSize world units of z from bottom to top and ViewSize * aspect of x
		// from left to right, so a point under the camera maps to (0.5, 0.5); z is the distance
		// from the camera.
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 camera = transform.position;
			float aspect = Screen.height > 0 ? (float)Screen.width / Screen.height : 1f;
			float x = 0.5f + (position.x - camera.x) / (ViewSize * aspect);
			float y = 0.5f + (position.z - camera.z) / ViewSize;
			return new Vector3(x, y, Vector3.Distance(position, camera));
		}

		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
		}
	}

	public class Canvas : Behaviour
	{
	}

	public static class RenderSettings
	{
		public static float ambientIntensity = 1f;

		internal static void ResetState()
		{
			ambientIntensity = 1f;
		}
	}

	public static class QualitySettings
	{
		private static readonly string[] s_Names = { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" };
		private const int c_DefaultLevel = 3;
		private static int s_Level = c_DefaultLevel;

		public static string[] names
		{
			get { return (string[])s_Names.Clone(); }
		}

		public static int GetQualityLevel()
		{
			return s_Level;
		}

		public static void SetQualityLevel(int index)
		{
			s_Level = Math.Clamp(index, 0, s_Names.Length - 1);
		}

		internal static void ResetState()
		{
			s_Level = c_DefaultLevel;
		}
	}

	public static class Screen
	{
		private static readonly Resolution[] s_Resolutions =
		{
			new Resolution { width = 1280, height = 720, refreshRate = 60 },
			new Resolution { width = 1366, height = 768, refreshRate = 60 },
			new Resolution { width = 1600, height = 900, refreshRate = 60 },
			new Resolution { width = 1920, height = 1080, refreshRate = 60 }
		};
		private static Resolution s_Current = s_Resolutions[s_Resolutions.Length - 1];
		private static bool s_FullScreen = true;

		public static int width
		{
			get { return s_Current.width; }
		}

		public static int height
		{
			get { return s_Current.height; }
		}

		public static Resolution currentResolution
		{
			get { return s_Current; }
		}

		public static Resolution[] resolutions
		{
			get { return (Resolution[])s_Resolutions.Clone(); }
		}

		public static bool fullScreen
		{
			get { return s_FullScreen; }
		}

		public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate)
		{
			s_Current = new Resolution { width = width, height = height, refreshRate = preferredRefreshRate };
			s_FullScreen = fullscreen;
		}

		internal static void ResetState()
		{
			s_Current = s_Resolutions[s_Resolutions.Length - 1];
			s_FullScreen = true;
		}
	}

	public static class Application
	{
		public static int targetFrameRate = -1;

		// Where FileHelper keeps its files; the host may point it elsewhere.
		public static string persistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "RogueAdventure");

		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL: " + url);
		}

		// The program is not ended.
		public static void Quit()
		{
			Console.WriteLine("Quit");
		}

		internal static void ResetState()
		{
			targetFrameRate = -1;
		}
	}

	// Kept in a plain file under Application.persistentDataPath, one "key<TAB>int|float<TAB>value"
	// line each: read at first use, written whenever a value is set.
	public static class PlayerPrefs
	{
		private static Dictionary<string, object> s_Values;

		private static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); }
		}

		private static Dictionary<string, object> Values
		{
			get
			{
				if (s_Values == null)
				{
					s_Values = new Dictionary<string, object>();
					foreach (string line in File.Exists(FilePath) ? File.ReadAllLines(FilePath) : new string[0])
					{
						string[] parts = line.Split('\t');
						s_Values[parts[0]] = parts[1] == "int" ? (object)int.Parse(parts[2], CultureInfo.InvariantCulture) : float.Parse(parts[2], CultureInfo.InvariantCulture);
					}
				}
				return s_Values;
			}
		}

		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		public static int GetInt(string key, int defaultValue)
		{
			return Values.TryGetValue(key, out object value) && value is int i ? i : defaultValue;
		}

		public static float GetFloat(string key)
		{
			return GetFloat(key, 0f);
		}

		public static float GetFloat(string key, float defaultValue)
		{
			return Values.TryGetValue(key, out object value) && value is float f ? f : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Set(key, value);
		}

		public static void SetFloat(string key, float value)
		{
			Set(key, value);
		}

		private static void Set(string key, object value)
		{
			Values[key] = value;
			var lines = new List<string>();
			foreach (KeyValuePair<string, object> pair in s_Values)
			{
				lines.Add(string.Format(CultureInfo.InvariantCulture, "{0}\t{1}\t{2}", pair.Key, pair.Value is int ? "int" : "float", pair.Value));
			}
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(FilePath, lines);
		}

		// A fresh engine reads the file again, from wherever persistentDataPath points by then.
		internal static void ResetState()
		{
			s_Values = null;
		}
	}

	public static class Input
	{
		private static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> s_PressedSinceLatch = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> s_DownThisFrame = new HashSet<KeyCode>();

		// True on the frame after the host pressed the key (see SetKey).
		public static bool GetKeyDown(KeyCode key)
		{
			return s_DownThisFrame.Contains(key);
		}

		// Host side: presses or releases a key. A press counts on the next frame, even if the key
		// is released again before it.
		public static void SetKey(KeyCode key, bool down)
		{
			if (!down)
			{
				s_Held.Remove(key);
			}
			else if (s_Held.Add(key))
			{
				s_PressedSinceLatch.Add(key);
			}
		}

		// Called once at the start of each frame: the keys pressed since the last frame are down.
		internal static void Latch()
		{
			s_DownThisFrame.Clear();
			s_DownThisFrame.UnionWith(s_PressedSinceLatch);
			s_PressedSinceLatch.Clear();
		}

		internal static void ResetState()
		{
			s_Held.Clear();
			s_PressedSinceLatch.Clear();
			s_DownThisFrame.Clear();
		}
	}

	public class AudioClip : Object
	{
		// Seconds; set by the host.
		public float length { get; set; }
	}

	public static class AudioListener
	{
		public static bool pause;

		internal static void ResetState()
		{
			pause = false;
		}
	}

	public class AudioSource : Behaviour
	{
		[SerializeField]
		private float m_Volume = 1f;
		[SerializeField]
		private float m_Pitch = 1f;
		[SerializeField]
		private AudioClip m_Clip;
		[SerializeField]
		private bool m_Loop;
		private bool m_Playing;
		private float m_PlayStart;
		private float m_OneShotEnd = float.NegativeInfinity;

		// Host side: every clip given to PlayOneShot, in order.
		public readonly List<AudioClip> OneShots = new List<AudioClip>();

		public float volume
		{
			get { return m_Volume; }
			set { m_Volume = Math.Clamp(value, 0f, 1f); }
		}

		public float pitch
		{
			get { return m_Pitch; }
			set { m_Pitch = value; }
		}

		public AudioClip clip
		{
			get { return m_Clip; }
			set { m_Clip = value; }
		}

		public bool loop
		{
			get { return m_Loop; }
			set { m_Loop = value; }
		}

		// Playing from Play until Stop or until the clip's length has passed (never, when
		// looping), and while the longest one-shot has not ended.
		public bool isPlaying
		{
			get
			{
				bool main = m_Playing && !(m_Clip is null) && (m_Loop || Time.time < m_PlayStart + m_Clip.length);
				return main || Time.time < m_OneShotEnd;
			}
		}

		public void Play()
		{
			m_Playing = !(m_Clip is null);
			m_PlayStart = Time.time;
		}

		public void Stop()
		{
			m_Playing = false;
		}

		public void PlayOneShot(AudioClip clip)
		{
			if (clip is null)
			{
				return;
			}
			OneShots.Add(clip);
			m_OneShotEnd = Math.Max(m_OneShotEnd, Time.time + clip.length);
		}
	}

	public struct AnimatorStateInfo
	{
		// 0 when the state starts, 1 when its clip has played once, and on from there.
		public float normalizedTime { get; internal set; }
	}

	public class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
		}

		public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
		}
	}

	// A trigger starts a state whose clip lasts ClipLength seconds; the state's time runs with
	// Time.deltaTime * speed on every frame the animator is enabled on an active object, and when it
	// is not, it goes back to its default state (already played: normalizedTime stays >= 1).
	// Behaviours the host binds to a trigger get OnStateEnter on the frame after it and
	// OnStateUpdate on each frame after that, until another trigger is set.
	public class Animator : Behaviour
	{
		// Seconds every triggered animation takes to play once.
		public static float ClipLength = 1f;

		private static bool s_Hooked;

		[SerializeField]
		private float m_Speed = 1f;
		[SerializeField]
		private List<StateBinding> m_Bindings = new List<StateBinding>();
		private string m_State = string.Empty;
		private float m_StateTime = float.PositiveInfinity;
		private bool m_EnterPending;

		// Host side: every trigger set, in order, and the last one.
		public readonly List<string> Triggers = new List<string>();
		public string LastTrigger { get; private set; }

		public Animator()
		{
			if (!s_Hooked)
			{
				s_Hooked = true;
				Host.BeforeUpdate += Tick;
			}
		}

		public float speed
		{
			get { return m_Speed; }
			set { m_Speed = value; }
		}

		public bool isInitialized
		{
			get { return true; }
		}

		public void SetTrigger(string name)
		{
			Triggers.Add(name);
			LastTrigger = name;
			m_State = name;
			m_StateTime = 0f;
			m_EnterPending = true;
		}

		// Nothing reads the parameters back, so they are not kept.
		public void SetFloat(string name, float value)
		{
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo { normalizedTime = ClipLength > 0f ? m_StateTime / ClipLength : float.PositiveInfinity };
		}

		// Host side: runs behaviour for the state that the trigger starts, as a state's behaviours
		// in an animator controller would run.
		public void AddStateBehaviour(string trigger, StateMachineBehaviour behaviour)
		{
			m_Bindings.Add(new StateBinding { trigger = trigger, behaviour = behaviour });
		}

		private static void Tick()
		{
			foreach (GameObject go in Host.LiveObjects())
			{
				foreach (Component c in go.m_Components.ToArray())
				{
					if (c is Animator animator && !c.m_Destroyed)
					{
						if (animator.enabled && go.activeInHierarchy)
						{
							animator.Step();
						}
						else
						{
							animator.Rewind();
						}
					}
				}
			}
		}

		// Switched off, an animator goes back to its default state, as Unity's does.
		private void Rewind()
		{
			m_State = string.Empty;
			m_StateTime = float.PositiveInfinity;
			m_EnterPending = false;
		}

		private void Step()
		{
			m_StateTime += Time.deltaTime * m_Speed;
			bool enter = m_EnterPending;
			m_EnterPending = false;
			foreach (StateBinding binding in m_Bindings.ToArray())
			{
				if (binding.trigger != m_State || binding.behaviour is null)
				{
					continue;
				}
				try
				{
					if (enter)
					{
						binding.behaviour.OnStateEnter(this, GetCurrentAnimatorStateInfo(0), 0);
					}
					else
					{
						binding.behaviour.OnStateUpdate(this, GetCurrentAnimatorStateInfo(0), 0);
					}
				}
				catch (Exception e)
				{
					Host.Report(e);
				}
			}
		}

		[Serializable]
		private sealed class StateBinding
		{
			public string trigger;
			public StateMachineBehaviour behaviour;
		}
	}

	public struct ParticleCollisionEvent
	{
		internal Vector3 m_Intersection;

		public Vector3 intersection
		{
			get { return m_Intersection; }
		}
	}

	// Each emitted particle leaves the system's position along its forward at startSpeed, falls with
	// gravityModifier times the world's gravity and moves every frame until a line from where it was
	// to where it goes meets a collider that is no trigger: then the system's object gets
	// OnParticleCollision(that collider's object) and the particle is gone.
	public class ParticleSystem : Component
	{
		private static bool s_Hooked;

		// Seconds a Play lasts.
		public float duration = 1f;
		public float startSpeed = 5f;
		public float gravityModifier;

		private bool m_Playing;
		private float m_PlayStart;
		private readonly List<(Vector3 position, Vector3 velocity)> m_Particles = new List<(Vector3, Vector3)>();
		// The collision being reported to OnParticleCollision, for GetCollisionEvents.
		internal readonly List<ParticleCollisionEvent> m_Collisions = new List<ParticleCollisionEvent>();

		public ParticleSystem()
		{
			if (!s_Hooked)
			{
				s_Hooked = true;
				Host.BeforeUpdate += Tick;
			}
		}

		// Host side: how many particles Emit was asked for.
		public int EmittedCount { get; private set; }

		public bool isPlaying
		{
			get { return m_Playing && Time.time < m_PlayStart + duration; }
		}

		public void Emit(int count)
		{
			EmittedCount += count;
			for (int i = 0; i < count; i++)
			{
				m_Particles.Add((transform.position, transform.forward * startSpeed));
			}
		}

		public void Play()
		{
			m_Playing = true;
			m_PlayStart = Time.time;
		}

		private static void Tick()
		{
			foreach (GameObject go in Host.LiveObjects())
			{
				foreach (Component c in go.m_Components.ToArray())
				{
					if (c is ParticleSystem system && !c.m_Destroyed && go.activeInHierarchy)
					{
						system.Step();
					}
				}
			}
		}

		private void Step()
		{
			foreach (var particle in m_Particles.ToArray())
			{
				m_Particles.Remove(particle);
				Vector3 velocity = particle.velocity + new Vector3(0f, -9.81f, 0f) * gravityModifier * Time.deltaTime;
				Vector3 from = particle.position;
				Vector3 to = from + velocity * Time.deltaTime;
				RaycastHit hit;
				// A cast that starts inside a collider does not meet it, so a trigger is passed by
				// casting again from just inside it.
				while (Physics.Linecast(from, to, out hit, ~0) && hit.collider.isTrigger)
				{
					from = hit.point + velocity.normalized * 0.001f;
				}
				if (hit.collider is null)
				{
					m_Particles.Add((to, velocity));
					continue;
				}
				m_Collisions.Add(new ParticleCollisionEvent { m_Intersection = hit.point });
				Host.SendToObject(gameObject, "OnParticleCollision", hit.collider.gameObject);
				m_Collisions.Clear();
			}
		}
	}

	public static class ParticlePhysicsExtensions
	{
		public static int GetCollisionEvents(this ParticleSystem ps, GameObject go, List<ParticleCollisionEvent> collisionEvents)
		{
			collisionEvents.Clear();
			collisionEvents.AddRange(ps.m_Collisions);
			return collisionEvents.Count;
		}
	}

	public static class Gizmos
	{
		public static Color color = Color.white;

		public static void DrawWireCube(Vector3 center, Vector3 size)
		{
		}

		public static void DrawCube(Vector3 center, Vector3 size)
		{
		}

		public static void DrawLine(Vector3 from, Vector3 to)
		{
		}
	}

	// Puts the static state above back as a fresh engine has it; for Host.Reset.
	internal static class MediaState
	{
		internal static void Reset()
		{
			RenderSettings.ResetState();
			QualitySettings.ResetState();
			Screen.ResetState();
			Application.ResetState();
			PlayerPrefs.ResetState();
			Input.ResetState();
			AudioListener.ResetState();
		}
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
		private readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();

		public bool SetFloat(string name, float value)
		{
			m_Floats[name] = value;
			return true;
		}

		public bool GetFloat(string name, out float value)
		{
			return m_Floats.TryGetValue(name, out value);
		}
	}
}
