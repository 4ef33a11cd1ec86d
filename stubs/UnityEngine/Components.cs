// Stand-in for the Unity engine: bodies and colliders, animation, the camera, sound and the UI slider.
using System;
using System.Collections.Generic;
using System.Linq;
using N = System.Numerics;

namespace UnityEngine
{
	public enum ForceMode { Impulse, Acceleration }

	/// <summary>
	/// Mass 1 and no simulation: an impulse changes the velocity at once, an acceleration over one frame.
	/// </summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;

		public void AddForce(float x, float y, float z, ForceMode mode) =>
			velocity = velocity + new Vector3(x, y, z) * (mode == ForceMode.Impulse ? 1 : Time.deltaTime);
	}

	/// <summary>
	/// A box of that size around its object's position.
	/// </summary>
	public class Collider : Component
	{
		public bool isTrigger;
		public Vector3 size = new(1, 1, 1);
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public static class Physics
	{
		/// <summary>
		/// True when the ray meets a live collider's box that does not hold its origin.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction) =>
			Object.FindObjectsOfType(typeof(Collider)).Cast<Collider>().Any(c => Meets(c, origin, direction));

		static bool Meets(Collider c, N.Vector3 origin, N.Vector3 direction)
		{
			N.Vector3 low = c.transform.position - c.size * 0.5f, high = c.transform.position + c.size * 0.5f;
			if (N.Vector3.Clamp(origin, low, high) == origin)
				return false;
			N.Vector3 a = (low - origin) / direction, b = (high - origin) / direction;
			N.Vector3 near = N.Vector3.Min(a, b), far = N.Vector3.Max(a, b);
			float enter = MathF.Max(near.X, MathF.Max(near.Y, near.Z)), leave = MathF.Min(far.X, MathF.Min(far.Y, far.Z));
			return leave >= MathF.Max(enter, 0);
		}
	}

	/// <summary>
	/// Keeps each parameter's last value; a trigger reads as true once set.
	/// </summary>
	public class Animator : Behaviour
	{
		public float speed = 1;
		public readonly SortedDictionary<string, object> parameters = new();

		public void SetInteger(string name, int value) => parameters[name] = value;
		public void SetBool(string name, bool value) => parameters[name] = value;
		public void SetTrigger(string name) => parameters[name] = true;
	}

	/// <summary>
	/// A 1920 x 1080 screen seen with a vertical field of view of 60 degrees.
	/// </summary>
	public class Camera : Behaviour
	{
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float focal = 540 / MathF.Tan(MathF.PI / 6);
			return new Vector3(960 + focal * p.x / p.z, 540 + focal * p.y / p.z, p.z);
		}
	}

	/// <summary>
	/// Missing sound art: a named clip with no data.
	/// </summary>
	public class AudioClip : Object
	{
	}

	/// <summary>
	/// The speaker's stand-in writes a line for each sound that starts.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public AudioClip clip;

		public void Play() => PlayOneShot(clip);

		public void PlayOneShot(AudioClip clip) => Console.WriteLine($"sound: {clip.name} (volume {volume:0.##})");
	}
}

namespace UnityEngine.UI
{
	public class Slider : Behaviour
	{
		public float value;
		public float maxValue = 1;
	}
}
