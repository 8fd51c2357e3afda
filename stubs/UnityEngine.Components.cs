// Stand-in for the Unity engine's math, transforms and built-in components (camera, animator,
// placeholder audio and particles, UI text and image): only the members that src/, the example
// host and the tests call. Audio plays nothing: a played clip writes "sound <name>" instead.
using System.Collections.Generic;
using Numerics = System.Numerics;

namespace UnityEngine
{
	public enum Space { World, Self }

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public void Scale(Vector3 scale)
		{
			x *= scale.x;
			y *= scale.y;
			z *= scale.z;
		}

		public Vector3 normalized
		{
			get { return this * (1 / System.MathF.Sqrt(x * x + y * y + z * z)); }
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = System.Math.Clamp(t, 0, 1);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			a = 1;
		}

		public static Color red { get { return new Color(1, 0, 0); } }
		public static Color green { get { return new Color(0, 1, 0); } }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		public static float Range(float min, float max)
		{
			return min + (float)random.NextDouble() * (max - min);
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = Vector3.one;
		public Numerics.Quaternion rotation = Numerics.Quaternion.Identity;
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
			}
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Vector3 localEulerAngles
		{
			set { rotation = Euler(value); }
		}

		public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
		{
			rotation = relativeTo == Space.Self ? rotation * Euler(eulers) : Euler(eulers) * rotation;
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Numerics.Quaternion turn = Numerics.Quaternion.CreateFromAxisAngle(Numerics.Vector3.Normalize(ToNumerics(axis)), angle * System.MathF.PI / 180);
			position = FromNumerics(ToNumerics(point) + Numerics.Vector3.Transform(ToNumerics(position) - ToNumerics(point), turn));
			rotation = turn * rotation;
		}

		public void Translate(Vector3 translation, Space relativeTo = Space.Self)
		{
			position += relativeTo == Space.Self ? FromNumerics(Numerics.Vector3.Transform(ToNumerics(translation), rotation)) : translation;
		}

		// Unity's order: z first, then x, then y, which is roll, pitch, yaw.
		static Numerics.Quaternion Euler(Vector3 degrees)
		{
			float toRadians = System.MathF.PI / 180;
			return Numerics.Quaternion.CreateFromYawPitchRoll(degrees.y * toRadians, degrees.x * toRadians, degrees.z * toRadians);
		}

		static Numerics.Vector3 ToNumerics(Vector3 v)
		{
			return new Numerics.Vector3(v.x, v.y, v.z);
		}

		static Vector3 FromNumerics(Numerics.Vector3 v)
		{
			return new Vector3(v.X, v.Y, v.Z);
		}
	}

	public class RectTransform : Transform
	{
		public Vector3 anchoredPosition3D;
	}

	public class Camera : Component
	{
		public float orthographicSize;
	}

	/// <summary>
	/// Named bools, false until set, and the clips' animation events: an event added for a set of
	/// bools is sent to the GameObject when they have all held for its time.
	/// </summary>
	public class Animator : Component
	{
		class AnimationEvent
		{
			public string[] bools;
			public float time;
			public string methodName;
			public object argument;
			public bool holding;
			public int serial;
		}

		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		readonly List<AnimationEvent> events = new List<AnimationEvent>();

		public void AddEvent(string[] bools, float time, string methodName, object argument = null)
		{
			events.Add(new AnimationEvent { bools = bools, time = time, methodName = methodName, argument = argument });
		}

		public bool GetBool(string name)
		{
			bools.TryGetValue(name, out bool value);
			return value;
		}

		public void SetBool(string name, bool value)
		{
			bools[name] = value;
			foreach (AnimationEvent animationEvent in events)
			{
				bool holds = System.Array.TrueForAll(animationEvent.bools, GetBool);
				if (holds && !animationEvent.holding)
				{
					int serial = ++animationEvent.serial;
					Engine.timers.Add(new Engine.Timer
					{
						owner = this,
						due = Engine.now + animationEvent.time,
						action = () =>
						{
							if (animationEvent.holding && animationEvent.serial == serial)
								gameObject.SendMessage(animationEvent.methodName, animationEvent.argument);
						}
					});
				}
				animationEvent.holding = holds;
			}
		}
	}

	public class AudioClip : Object
	{
		public readonly float length;

		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool loop;
		bool playing;
		double startTime;

		public bool isPlaying
		{
			get { return playing && clip != null && (loop || Engine.now < startTime + clip.length); }
		}

		public void Play()
		{
			playing = clip != null;
			startTime = Engine.now;
			if (playing)
				System.Console.WriteLine("sound " + clip.name);
		}

		public void Stop()
		{
			playing = false;
		}
	}

	public class ParticleSystem : Component
	{
		public float duration = 1;
		public bool enableEmission = true;
		double stopTime = double.MinValue;

		public bool isPlaying
		{
			get { return Engine.now < stopTime; }
		}

		public void Play(bool withChildren = true)
		{
			foreach (ParticleSystem system in Systems(withChildren))
				system.stopTime = Engine.now + system.duration;
		}

		public void Stop()
		{
			stopTime = double.MinValue;
		}

		public bool IsAlive(bool withChildren)
		{
			foreach (ParticleSystem system in Systems(withChildren))
				if (system.enableEmission && system.isPlaying)
					return true;
			return false;
		}

		ParticleSystem[] Systems(bool withChildren)
		{
			return withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this };
		}
	}
}

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class Text : MonoBehaviour
	{
		public string text;
		public Color color;
	}

	[RequireComponent(typeof(RectTransform))]
	public class Image : MonoBehaviour
	{
		public float fillAmount = 1;
	}
}
