// Stand-in for the Unity engine's built-in components (UnityEngine), not the engine: cameras, sphere
// colliders with a ray cast, rigidbodies, animations that only keep time, audio that only remembers
// the clip, and GUI textures. Nothing is rendered, simulated or heard.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fov = 60;

		/// <summary>The active camera tagged "MainCamera".</summary>
		public static Camera main
		{
			get { return Host.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}
		public static Camera mainCamera { get { return main; } }

		/// <summary>A ray from the camera through a screen point, from its pose, fov and the screen size.</summary>
		public Ray ScreenPointToRay(Vector3 screenPoint)
		{
			float tan = (float)System.Math.Tan(fov * 0.5f / Mathf.Rad2Deg);
			float x = (screenPoint.x / Screen.width * 2 - 1) * tan * Screen.width / Screen.height;
			float y = (screenPoint.y / Screen.height * 2 - 1) * tan;
			return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1));
		}
	}

	/// <summary>A sphere around its transform.</summary>
	public class Collider : Component
	{
		public float radius = 0.5f;
	}

	public static class Physics
	{
		/// <summary>The nearest active collider whose object's layer is in the mask.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = -5)
		{
			hitInfo = new RaycastHit { distance = float.MaxValue };
			foreach (GameObject g in Host.objects.Where(g => g.activeInHierarchy && (layerMask & 1 << g.layer) != 0))
			{
				Collider c = g.GetComponent<Collider>();
				if (c == null) continue;
				Vector3 toRay = ray.origin - g.transform.position;
				float b = Vector3.Dot(toRay, ray.direction), disc = b * b - Vector3.Dot(toRay, toRay) + c.radius * c.radius;
				if (disc < 0) continue;
				float root = (float)System.Math.Sqrt(disc), t = -b - root < 0 ? -b + root : -b - root;
				if (t < 0 || t > maxDistance || t >= hitInfo.distance) continue;
				hitInfo = new RaycastHit { point = ray.origin + ray.direction * t, distance = t, collider = c };
			}
			return hitInfo.collider != null;
		}
	}

	public class Rigidbody : Component
	{
		public float mass = 1;
		public Vector3 velocity;
		/// <summary>Changes the velocity by force / mass.</summary>
		public void AddForce(Vector3 force) { velocity = velocity + force / mass; }
	}

	/// <summary>What the physics hands to OnCollisionEnter: the object that was hit.</summary>
	public class Collision
	{
		public GameObject gameObject { get; private set; }
		public Collision(GameObject other) { gameObject = other; }
	}

	public class AnimationClip : Object
	{
		public float length;
	}

	public class AnimationState
	{
		public float speed = 1;
		public AnimationClip clip;
	}

	/// <summary>Keeps which clip plays and for how long (its length / speed).</summary>
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;
		float endTime;

		/// <summary>The default clip.</summary>
		public AnimationClip clip;

		public void AddClip(AnimationClip newClip, string newName)
		{
			states[newName] = new AnimationState { clip = newClip };
			if (clip == null) clip = newClip;
		}
		public AnimationState this[string name] { get { return states.TryGetValue(name, out AnimationState s) ? s : null; } }
		public bool isPlaying { get { return playing != null && Time.time < endTime; } }
		public bool IsPlaying(string name) { return isPlaying && playing == name; }

		public bool Play(string name)
		{
			if (!states.ContainsKey(name)) return false;
			playing = name;
			endTime = Time.time + states[name].clip.length / states[name].speed;
			return true;
		}
		public void CrossFade(string name) { Play(name); }
		public void Stop() { playing = null; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		/// <summary>The clip PlayOneShot played last.</summary>
		public AudioClip lastPlayed;
		public void PlayOneShot(AudioClip clip) { lastPlayed = clip; }
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
	}
}
