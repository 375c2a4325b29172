// Stand-in for the Unity engine (colliders, rendering, sound, animation, navigation, particles), not the real
// thing: these only store what they are given, except the plain physics that Engine runs.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;
		public bool enabled = true;
		public Vector3 center;
		public virtual Bounds bounds { get { return new Bounds(transform.position + center, Vector3.zero); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);
		/// <summary>
		/// These bounds ignore the object's scale and rotation, unlike Unity, whose collider bounds
		/// are the world-space box after both.
		/// </summary>
		public override Bounds bounds { get { return new Bounds(transform.position + center, size); } }
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		public override Bounds bounds { get { return new Bounds(transform.position + center, new Vector3(2, 2, 2) * radius); } }
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }

	public class Material
	{
		public Vector2 mainTextureOffset;
		public Color color = Color.white;
		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }
		public Texture GetTexture(string propertyName) { return textures.TryGetValue(propertyName, out Texture t) ? t : null; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class SpriteRenderer : Renderer { }

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera")) if (go.GetComponent<Camera>() != null) return go.GetComponent<Camera>();
				return null;
			}
		}
	}

	public class Projector : Behaviour
	{
		public Material material = new Material();
	}

	public static class Gizmos
	{
		public static Color color = Color.white;
		/// <summary>What was drawn: one line a cube, with its colour.</summary>
		public static List<string> cubes = new List<string>();
		public static void DrawCube(Vector3 center, Vector3 size) { cubes.Add("Cube " + center + " " + size + " " + color); }
	}

	public class AudioClip : Object { }

	public class AudioListener : Behaviour
	{
		public static float volume = 1;
	}

	public class AudioSource : Behaviour
	{
		public List<AudioClip> played = new List<AudioClip>();
		public void PlayOneShot(AudioClip clip) { played.Add(clip); }
	}

	public class AnimationClip : Object { }
	public enum AnimationBlendMode { Blend, Additive }

	public class AnimationState
	{
		public string name;
		public int layer;
		public float weight = 1;
		public AnimationBlendMode blendMode;
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		/// <summary>What was asked of it, one entry a call: "Play run", "Blend shoot 1 0.2".</summary>
		public List<string> played = new List<string>();

		public AnimationState this[string name]
		{
			get
			{
				if (!states.ContainsKey(name)) states[name] = new AnimationState { name = name };
				return states[name];
			}
		}
		/// <summary>
		/// Always returns true, unlike Unity, which returns false when no clip of that name can be
		/// played.
		/// </summary>
		public bool Play(string animation) { played.Add("Play " + animation); return true; }
		public void PlayQueued(string animation) { played.Add("PlayQueued " + animation); }
		public void CrossFade(string animation, float fadeLength = 0.3f) { played.Add("CrossFade " + animation + " " + fadeLength); }
		public void Blend(string animation, float targetWeight = 1, float fadeLength = 0.3f) { played.Add("Blend " + animation + " " + targetWeight + " " + fadeLength); }
	}

	public class NavMeshAgent : Behaviour
	{
		public Vector3 destination;
		public bool updateRotation = true;
		public bool stopped;
		public void Stop() { stopped = true; }
	}

	public class ParticleEmitter : Component
	{
		public int emitted;
		public void Emit() { emitted++; }
	}

	public class ParticleSystem : Component
	{
		public struct CollisionEvent { }

		public bool isPlaying;
		internal List<GameObject> hits = new List<GameObject>();
		/// <summary>
		/// Fixed at 1 here, and GetCollisionEvents reports at most one event, while Unity gives the
		/// real count.
		/// </summary>
		public int safeCollisionEventSize { get { return 1; } }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }

		public int GetCollisionEvents(GameObject go, CollisionEvent[] collisionEvents)
		{
			if (!hits.Contains(go)) return 0;
			collisionEvents[0] = new CollisionEvent();
			return 1;
		}
	}
}
