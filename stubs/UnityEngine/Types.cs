// Stand-in for the Unity engine (not the engine): the values, components and services the
// scripts name, with plain behaviour; physics is gravity and velocity only.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero {
			get { return new Vector3 (0f, 0f, 0f); }
		}

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float d)
		{
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity {
			get { return new Quaternion (0f, 0f, 0f, 1f); }
		}

		// Turns about z, then x, then y, as the engine does.
		public static Quaternion Euler (Vector3 euler)
		{
			return Axis (0f, 1f, 0f, euler.y) * Axis (1f, 0f, 0f, euler.x) * Axis (0f, 0f, 1f, euler.z);
		}

		static Quaternion Axis (float x, float y, float z, float degrees)
		{
			double half = degrees * Math.PI / 360.0;
			float s = (float)Math.Sin (half);
			return new Quaternion (x * s, y * s, z * s, (float)Math.Cos (half));
		}

		public static Quaternion operator * (Quaternion a, Quaternion b)
		{
			return new Quaternion (
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		// Turns from towards to by at most maxDegreesDelta, along the shortest way.
		public static Quaternion RotateTowards (Quaternion from, Quaternion to, float maxDegreesDelta)
		{
			double dot = from.x * to.x + from.y * to.y + from.z * to.z + from.w * to.w;
			double angle = Math.Acos (Math.Min (Math.Abs (dot), 1.0)) * 360.0 / Math.PI;
			if (angle <= maxDegreesDelta)
				return to;
			double theta = Math.Acos (Math.Abs (dot)), t = maxDegreesDelta / angle;
			double a = Math.Sin ((1 - t) * theta) / Math.Sin (theta), b = Math.Sign (dot) * Math.Sin (t * theta) / Math.Sin (theta);
			return new Quaternion ((float)(a * from.x + b * to.x), (float)(a * from.y + b * to.y), (float)(a * from.z + b * to.z), (float)(a * from.w + b * to.w));
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a = 1f)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public override string ToString ()
		{
			return string.Format ("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
		}
	}

	public struct GradientColorKey
	{
		public Color color;
		public float time;

		public GradientColorKey (Color color, float time)
		{
			this.color = color;
			this.time = time;
		}
	}

	public struct GradientAlphaKey
	{
		public float alpha, time;

		public GradientAlphaKey (float alpha, float time)
		{
			this.alpha = alpha;
			this.time = time;
		}
	}

	public class Gradient
	{
		public GradientColorKey[] colorKeys;
		public GradientAlphaKey[] alphaKeys;

		public void SetKeys (GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys)
		{
			this.colorKeys = colorKeys;
			this.alphaKeys = alphaKeys;
		}
	}

	public static class Mathf
	{
		public static float Ceil (float f)
		{
			return (float)Math.Ceiling (f);
		}

		public static float Sqrt (float f)
		{
			return (float)Math.Sqrt (f);
		}

		public static float Clamp01 (float value)
		{
			return Math.Clamp (value, 0f, 1f);
		}
	}

	public static class Random
	{
		static System.Random random = new System.Random ();

		public static float Range (float min, float max)
		{
			// NextDouble stays below 1, so this never returns max, unlike Unity's float Range,
			// which can.
			return min + (float)random.NextDouble () * (max - min);
		}

		// The upper bound is exclusive.
		public static int Range (int min, int max)
		{
			return random.Next (min, max);
		}
	}

	public static class Time
	{
		/// <summary>
		/// This is fixed here, while Unity measures deltaTime each frame. So 50 Steps always make
		/// one second.
		/// </summary>
		public static float deltaTime = 0.02f;
		public static float time;
	}

	public static class Input
	{
		internal static bool mouseDown;

		public static bool GetMouseButtonDown (int button)
		{
			return button == 0 && mouseDown;
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}

		public static void LogError (object message)
		{
			Console.WriteLine (message);
		}
	}

	// Kept in memory for the run.
	public static class PlayerPrefs
	{
		public static SortedDictionary<string, int> values = new SortedDictionary<string, int> ();

		public static int GetInt (string key)
		{
			return values.GetValueOrDefault (key);
		}

		public static void SetInt (string key, int value)
		{
			values [key] = value;
		}

		public static bool HasKey (string key)
		{
			return values.ContainsKey (key);
		}

		public static void Save ()
		{
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class AsyncOperation
	{
		internal string scene;
		/// <summary>
		/// This starts at 0.9, a value Unity only reaches by loading. Here nothing loads until
		/// Step, which then sets progress to 1 and isDone to true.
		/// </summary>
		public float progress = 0.9f;
		public bool allowSceneActivation = true, isDone;
	}

	public static class Social
	{
		public static ISocialPlatform Active;
	}

	[AttributeUsage (AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute (string header)
		{
		}
	}

	public class SpaceAttribute : Attribute
	{
		public SpaceAttribute (float height)
		{
		}
	}

	public enum ForceMode
	{
		Impulse
	}

	public class Rigidbody : Component
	{
		internal const float gravity = -9.81f;
		public Vector3 velocity;
		public float mass = 1f;

		// Only the impulse is known: force over mass is added to the velocity.
		public void AddForce (float x, float y, float z, ForceMode mode)
		{
			velocity += new Vector3 (x, y, z) * (1f / mass);
		}
	}

	public class Collider : Component
	{
	}

	public class AudioSource : Component
	{
		public bool isPlaying;

		public void Play ()
		{
			isPlaying = true;
		}

		public void Stop ()
		{
			isPlaying = false;
		}

		public void Pause ()
		{
			isPlaying = false;
		}
	}

	public class ParticleSystem : Component
	{
		public Color startColor;
		public Gradient colorGradient;

		public MainModule main {
			get { return new MainModule { system = this }; }
		}

		public ColorOverLifetimeModule colorOverLifetime {
			get { return new ColorOverLifetimeModule { system = this }; }
		}

		public struct MainModule
		{
			internal ParticleSystem system;

			public Color startColor {
				set { system.startColor = value; }
			}
		}

		public struct ColorOverLifetimeModule
		{
			internal ParticleSystem system;

			/// <summary>
			/// The value stays in the struct copy that colorOverLifetime returns, so setting it
			/// does not reach the system. In Unity, a module passes the setting on to its particle
			/// system.
			/// </summary>
			public bool enabled { get; set; }

			public Gradient color {
				set { system.colorGradient = value; }
			}
		}
	}

	public class Sprite : Object
	{
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = new Color (1f, 1f, 1f);
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
	}

	public class Image : Component
	{
		public Sprite sprite;
		public Color color = new Color (1f, 1f, 1f);
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;

		public static bool operator == (Scene a, Scene b)
		{
			return a.name == b.name;
		}

		public static bool operator != (Scene a, Scene b)
		{
			return a.name != b.name;
		}
	}

	// Loads are carried out by the next frame step.
	public static class SceneManager
	{
		public static void LoadScene (string sceneName)
		{
			Engine.nextScene = sceneName;
		}

		public static AsyncOperation LoadSceneAsync (string sceneName)
		{
			return Engine.loading = new AsyncOperation { scene = sceneName };
		}

		public static Scene GetActiveScene ()
		{
			return new Scene { name = Engine.scene };
		}

		// A scene that is not loaded has no name, so it equals no active scene.
		public static Scene GetSceneByName (string name)
		{
			return new Scene { name = name == Engine.scene ? name : null };
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ISocialPlatform
	{
	}
}
