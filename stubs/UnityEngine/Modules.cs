// Stand-in for Unity's audio, animation, 2D physics, rendering, camera and canvas components: they hold values and remember calls; nothing plays, moves or draws.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }
		// The last clip asked for, by Play or PlayOneShot.
		public AudioClip LastClip { get; private set; }
		public void Play() { LastClip = clip; isPlaying = true; }
		public void PlayOneShot(AudioClip clip, float volumeScale = 1) { LastClip = clip; }
		public void Stop() { isPlaying = false; }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1;
	}

	public class Animator : Behaviour
	{
		public float speed = 1;
		public RuntimeAnimatorController runtimeAnimatorController;
		// The trigger the scripts set last.
		public string LastTrigger { get; private set; }
		public void SetTrigger(string name) { LastTrigger = name; }
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		public bool playAutomatically = true;
		Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		public void AddClip(AnimationClip clip, string newName) { clips[newName] = clip; }
		public AnimationClip GetClip(string name) => clips.TryGetValue(name, out var c) ? c : null;
		public bool Play() { return clip != null; }
	}

	public enum ForceMode2D { Force, Impulse }

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity;
		// Nothing moves: an impulse only changes the held velocity (the mass is 1); a force is ignored.
		public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) { if (mode == ForceMode2D.Impulse) velocity += force; }
		public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force) { if (mode == ForceMode2D.Impulse) angularVelocity += torque; }
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 center;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
	}

	// Built by whoever delivers a contact (the start's `call`), from the other object.
	public class Collision2D
	{
		public GameObject gameObject;
		public Collision2D(GameObject other) { gameObject = other; }
	}

	public class Renderer : Component
	{
		public string sortingLayerName = "Default";
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class ParticleSystemRenderer : Renderer { }

	[RequireComponent(typeof(ParticleSystemRenderer))]
	public class ParticleSystem : Component { }

	public class Camera : Behaviour
	{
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
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		public int fontSize;
	}

	public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera }

	public class Canvas : Behaviour
	{
		public RenderMode renderMode;
		public Camera worldCamera { get; set; }
		public bool pixelPerfect;
		public int sortingOrder;
		public string sortingLayerName = "Default";
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1;
		public bool interactable = true, blocksRaycasts = true;
	}
}
