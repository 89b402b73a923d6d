// Stand-in for Unity's audio, animation, 2D physics, rendering, camera and canvas components: they hold values and remember calls; nothing plays, moves or draws.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop, mute;
		public bool isPlaying { get; private set; }
		// The last clip asked for, by Play or PlayOneShot.
		public AudioClip LastClip { get; private set; }
		public void Play() { LastClip = clip; isPlaying = true; }
		public void PlayOneShot(AudioClip clip, float volumeScale = 1) { LastClip = clip; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1;
		public static bool pause;
	}

	public class Animator : Behaviour
	{
		public float speed = 1;
		public RuntimeAnimatorController runtimeAnimatorController;
		// What the scripts asked last; a test reads these.
		public string LastTrigger { get; private set; }
		public string LastState { get; private set; }
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		public void SetTrigger(string name) { LastTrigger = name; parameters[name] = true; }
		public void ResetTrigger(string name) { parameters.Remove(name); }
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && v is bool b && b;
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public int GetInteger(string name) => parameters.TryGetValue(name, out var v) && v is int i ? i : 0;
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public float GetFloat(string name) => parameters.TryGetValue(name, out var v) && v is float f ? f : 0;
		public void Play(string stateName, int layer = -1, float normalizedTime = 0) { LastState = stateName; }
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		public bool playAutomatically = true;
		public bool isPlaying { get; private set; }
		public string LastPlayed { get; private set; }
		Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		public void AddClip(AnimationClip clip, string newName) { clips[newName] = clip; }
		public AnimationClip GetClip(string name) => clips.TryGetValue(name, out var c) ? c : null;
		public bool Play() { if (clip == null) return false; LastPlayed = clip.name; return isPlaying = true; }
		public bool Play(string name) { if (!clips.ContainsKey(name)) return false; LastPlayed = name; return isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public enum ForceMode2D { Force, Impulse }

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity, gravityScale = 1, mass = 1;
		public bool isKinematic;
		// Nothing moves: an impulse only changes the held velocity; a force is ignored.
		public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) { if (mode == ForceMode2D.Impulse) velocity += force / mass; }
		public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force) { if (mode == ForceMode2D.Impulse) angularVelocity += torque / mass; }
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		public Vector2 center { get => offset; set => offset = value; }
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		public Vector2 center { get => offset; set => offset = value; }
	}

	// Built by whoever delivers a contact (the start's `call`), from the other object.
	public class Collision2D
	{
		public GameObject gameObject;
		public Collider2D collider;
		public Rigidbody2D rigidbody;
		public Collision2D() { }
		public Collision2D(GameObject other)
		{
			gameObject = other;
			collider = other.GetComponent<Collider2D>();
			rigidbody = other.GetComponent<Rigidbody2D>();
		}
		public Transform transform => gameObject != null ? gameObject.transform : null;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
		public Material sharedMaterial { get => material; set => material = value; }
		public string sortingLayerName = "Default";
		public int sortingOrder;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public bool flipX, flipY;
	}

	public class ParticleSystemRenderer : Renderer { }

	[RequireComponent(typeof(ParticleSystemRenderer))]
	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public bool loop = true;
		public void Play(bool withChildren = true) { isPlaying = true; }
		public void Stop(bool withChildren = true) { isPlaying = false; }
		public void Pause(bool withChildren = true) { isPlaying = false; }
		public void Clear(bool withChildren = true) { }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public bool orthographic = true;
		public Color backgroundColor = Color.black;
		public float aspect => Screen.height > 0 ? (float)Screen.width / Screen.height : 1;
		public static Camera main
		{
			get
			{
				foreach (var c in FindObjectsOfType<Camera>())
					if (c.enabled)
						return c;
				return null;
			}
		}
		// No projection: screen and world points are the same.
		public Vector3 ScreenToWorldPoint(Vector3 p) => p;
		public Vector3 WorldToScreenPoint(Vector3 p) => p;
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Color color = Color.gray;
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		public int fontSize;
		public Font font;
		public Color color = Color.white;
	}

	public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

	public class Canvas : Behaviour
	{
		public RenderMode renderMode;
		public Camera worldCamera { get; set; }
		public bool pixelPerfect, overrideSorting;
		public int sortingOrder;
		public string sortingLayerName = "Default";
		public float planeDistance = 100;
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1;
		public bool interactable = true, blocksRaycasts = true, ignoreParentGroups;
	}
}
