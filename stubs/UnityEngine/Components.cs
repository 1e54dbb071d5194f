// Stand-in for the Unity engine: the components that the scripts use. Animation only keeps time,
// audio only remembers what it played, and physics is the plain work that the scripts rely on:
// colliders are the spheres that bound them, bodies move by their velocity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public float length;
	}

	public class AnimationState
	{
		public int layer;
		public WrapMode wrapMode;
		public float speed = 1;
		internal float time, length;
		internal bool playing;

		internal AnimationState Copy() => (AnimationState)MemberwiseClone();
	}

	public sealed class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name]
		{
			get
			{
				AnimationState state;
				if (!states.TryGetValue(name, out state))
					states[name] = state = new AnimationState();
				return state;
			}
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			this[newName].length = clip.length;
		}

		public bool Play(string animation) => Play(animation, PlayMode.StopSameLayer);

		public bool Play(string animation, PlayMode mode)
		{
			AnimationState state = this[animation];
			foreach (AnimationState other in states.Values)
				if (other != state && (mode == PlayMode.StopAll || other.layer == state.layer))
					other.playing = false;
			if (!state.playing)
			{
				state.playing = true;
				state.time = 0;
			}
			return true;
		}

		public void CrossFade(string animation, float fadeLength) => Play(animation);

		public void Stop()
		{
			foreach (AnimationState state in states.Values)
				state.playing = false;
		}

		public void Stop(string name) => this[name].playing = false;

		public bool IsPlaying(string name) => states.ContainsKey(name) && states[name].playing;

		/// <summary>A clip that plays once stops when its length has passed.</summary>
		internal void Advance(float deltaTime)
		{
			foreach (AnimationState state in states.Values.Where(s => s.playing))
			{
				state.time += deltaTime * state.speed;
				if ((state.wrapMode == WrapMode.Once || state.wrapMode == WrapMode.Default) && state.time >= state.length)
					state.playing = false;
			}
		}

		internal override Component Copy()
		{
			Animation copy = (Animation)base.Copy();
			copy.states = states.ToDictionary(s => s.Key, s => s.Value.Copy());
			return copy;
		}
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, minDistance = 1;
		public bool mute;

		/// <summary>The last clip played: nothing is heard here.</summary>
		public AudioClip played { get; private set; }

		public void Play() => played = clip;
		public void PlayOneShot(AudioClip clip, float volumeScale) => played = clip;
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public sealed class Camera : Behaviour
	{
		/// <summary>The first active camera tagged "MainCamera".</summary>
		public static Camera main => (Camera)Host.current.Active().Where(o => o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c);
	}

	public sealed class GUITexture : Behaviour
	{
		public Rect pixelInset;
	}

	/// <summary>Walks its object straight to the destination: the plain stand-in for the navigation mesh.</summary>
	public sealed class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		Vector3? destination;

		public bool SetDestination(Vector3 target)
		{
			destination = target;
			return true;
		}

		internal void Walk(float deltaTime)
		{
			if (enabled && destination.HasValue)
				transform.position = Vector3.MoveTowards(transform.position, destination.Value, speed * deltaTime);
		}
	}

	public sealed class Rigidbody : Component
	{
		public Vector3 velocity;
		public RigidbodyConstraints constraints;
		/// <summary>Kept; gravity is not simulated.</summary>
		public bool useGravity = true;

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }

		public void MovePosition(Vector3 position) => this.position = position;

		public void AddForce(float x, float y, float z) => velocity += new Vector3(x, y, z) * Time.deltaTime;
	}

	public class Collider : Component
	{
		public bool enabled = true, isTrigger;

		/// <summary>The sphere that bounds the collider.</summary>
		internal virtual Vector3 Center => transform.position;
		internal virtual float Radius => 0.5f;
	}

	public sealed class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f, height = 2;
		public int direction = 1;

		internal override Vector3 Center => transform.position + transform.rotation * center;
		internal override float Radius => Math.Max(radius, height / 2);
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point, normal;
	}

	public static class Physics
	{
		/// <summary>The nearest collider that the ray enters; colliders that hold the origin are skipped.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			float nearest = float.MaxValue;
			foreach (Collider c in Host.current.Colliders())
			{
				Vector3 toCenter = c.Center - origin;
				float along = Vector3.Dot(toCenter, d), r = c.Radius;
				float miss = toCenter.magnitude * toCenter.magnitude - along * along;
				if (toCenter.magnitude <= r || along < 0 || miss > r * r)
					continue;
				float t = along - (float)Math.Sqrt(r * r - miss);
				if (t < nearest)
				{
					nearest = t;
					hitInfo.collider = c;
					hitInfo.point = origin + d * t;
					hitInfo.normal = (hitInfo.point - c.Center).normalized;
				}
			}
			return hitInfo.collider != null;
		}

		public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore = true)
		{
			var pair = Tuple.Create(collider1, collider2);
			if (ignore)
				Host.current.ignored.Add(pair);
			else
				Host.current.ignored.RemoveWhere(p => p.Equals(pair) || p.Equals(Tuple.Create(collider2, collider1)));
		}

		/// <summary>Moves the bodies by their velocity, then sends OnTriggerEnter to both sides of each pair that began to overlap.</summary>
		internal static void Step(float deltaTime)
		{
			Host host = Host.current;
			List<Collider> colliders = host.Colliders().ToList();
			Dictionary<Collider, Vector3> before = colliders.ToDictionary(c => c, c => c.Center);
			foreach (Rigidbody body in host.Active().Select(o => o.GetComponent<Rigidbody>()).Where(b => b).ToList())
				body.position += body.velocity * deltaTime;
			var overlapping = new HashSet<Tuple<Collider, Collider>>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					var pair = Tuple.Create(a, b);
					if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger) || !(a.GetComponent<Rigidbody>() || b.GetComponent<Rigidbody>())
						|| host.ignored.Contains(pair) || host.ignored.Contains(Tuple.Create(b, a)))
						continue;
					// The closest approach of the two centres during the step, so fast bullets do not pass through.
					Vector3 start = before[a] - before[b], end = a.Center - b.Center, path = end - start;
					float t = path.magnitude == 0 ? 0 : Math.Max(0, Math.Min(1, -Vector3.Dot(start, path) / Vector3.Dot(path, path)));
					if ((start + path * t).magnitude > a.Radius + b.Radius)
						continue;
					overlapping.Add(pair);
					if (!host.overlapping.Contains(pair))
					{
						host.Send(a.gameObject, "OnTriggerEnter", b);
						host.Send(b.gameObject, "OnTriggerEnter", a);
					}
				}
			host.overlapping = overlapping;
		}
	}
}
