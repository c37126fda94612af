// Stand-in for the Unity engine: only the members that the scripts call, and the engine's part
// (Engine.NewScene, Engine.Step).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Num = System.Numerics;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		/// <summary>
		/// Only a null reference counts as false here, whereas Unity's operator also returns false
		/// for an object that has been destroyed.
		/// </summary>
		public static implicit operator bool (Object o) => o != null;
	}

	public class GameObject : Object
	{
		internal static List<GameObject> all = new ();
		internal List<Component> components = new ();
		public bool activeSelf = true;
		public string tag;
		public Transform transform;

		public GameObject (string name)
		{
			this.name = name;
			all.Add (this);
			transform = AddComponent<Transform> ();
		}

		public GameObject gameObject => this;
		/// <summary>
		/// Only this object's own flag changes; unlike Unity, children of an inactive object still
		/// count as active to Find and Engine.Step, because nothing here checks parents.
		/// </summary>
		public void SetActive (bool value) => activeSelf = value;
		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		public T AddComponent<T> () where T : Component, new ()
		{
			T c = new T { gameObject = this };
			components.Add (c);
			return c;
		}

		public static GameObject Find (string name) => all.FirstOrDefault (g => g.activeSelf && g.name == name);
		public static GameObject FindGameObjectWithTag (string tag) => all.FirstOrDefault (g => g.activeSelf && g.tag == tag);

		/// <summary>
		/// A component without a method of that name is silently skipped, whereas Unity's default
		/// SendMessage logs an error when no receiver is found.
		/// </summary>
		public void SendMessage (string methodName, object value) =>
			components.OfType<MonoBehaviour> ().ToList ().ForEach (m => m.Call (methodName, value));
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		// Unity calls its messages by name, private methods too.
		internal void Call (string methodName, params object[] args) =>
			GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (this, args);

		public void StartCoroutine (IEnumerator routine) => Engine.Resume (routine);
	}

	public class Transform : Component, IEnumerable
	{
		public Vector3 position;
		public Quaternion rotation = new Quaternion { q = Num.Quaternion.Identity };
		public Transform parent;

		IEnumerable<Transform> children => GameObject.all.Select (g => g.transform).Where (t => t.parent == this);
		public int childCount => children.Count ();
		public IEnumerator GetEnumerator () => children.GetEnumerator ();

		// Euler angles in degrees, applied z, x, then y, in the drill's own space.
		public void Rotate (float x, float y, float z) =>
			rotation.q *= Num.Quaternion.CreateFromYawPitchRoll (y * MathF.PI / 180, x * MathF.PI / 180, z * MathF.PI / 180);

		public void LookAt (Transform target)
		{
			Num.Vector3 d = Num.Vector3.Normalize (target.position.v - position.v);
			rotation.q = Num.Quaternion.CreateFromYawPitchRoll (MathF.Atan2 (d.X, d.Z), -MathF.Asin (d.Y), 0);
		}
	}

	public struct Vector3
	{
		internal Num.Vector3 v;
		public Vector3 (float x, float y, float z) => v = new Num.Vector3 (x, y, z);
		public float z => v.Z;
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) => new Vector3 { v = Num.Vector3.Lerp (a.v, b.v, t) };
		public override string ToString () => v.ToString ("F2", null);
	}

	public struct Quaternion
	{
		internal Num.Quaternion q;
		public float y => q.Y;
		public float z => q.Z;
		public override string ToString () => $"({q.X:F2}, {q.Y:F2}, {q.Z:F2}, {q.W:F2})";
	}

	public static class Mathf
	{
		public static float PingPong (float t, float length) => length - Math.Abs (t % (2 * length) - length);
	}

	public static class Time
	{
		public static float time, deltaTime;
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
	}

	public class Collider : Component { }

	public class MeshRenderer : Behaviour { }

	public class WaitForSeconds (float seconds)
	{
		internal float seconds = seconds;
	}

	public class RangeAttribute (float min, float max) : Attribute { }

	public static class Debug
	{
		public static void Log (object message) => Console.WriteLine (message);
	}

	public static class Engine
	{
		static List<(IEnumerator routine, float at)> waiting = new ();

		public static void NewScene ()
		{
			GameObject.all.Clear ();
			waiting.Clear ();
			Time.time = 0;
		}

		// One frame: Start once, Update, then the coroutines whose wait is over.
		public static void Step (float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			List<MonoBehaviour> live = GameObject.all.Where (g => g.activeSelf)
				.SelectMany (g => g.components.OfType<MonoBehaviour> ()).Where (m => m.enabled).ToList ();
			foreach (MonoBehaviour m in live.Where (m => !m.started)) {
				m.started = true;
				m.Call ("Start");
			}
			foreach (MonoBehaviour m in live)
				m.Call ("Update");
			foreach ((IEnumerator routine, float at) w in waiting.ToList ())
				if (w.at <= Time.time && waiting.Remove (w))
					Resume (w.routine);
		}

		internal static void Resume (IEnumerator routine)
		{
			if (routine.MoveNext ())
				waiting.Add ((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		float fill;
		public float fillAmount { get => fill; set => fill = Math.Clamp (value, 0, 1); }
	}
}
