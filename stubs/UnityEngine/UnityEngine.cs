// Stand-in for the Unity engine, which no package registry serves: only the members that src/
// calls, plus the host's part (Host.Frame runs one frame). It is not Unity rebuilt: no rendering,
// physics, scenes on disk or editor; a scene is the objects a host program creates.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		internal float destroyAt = float.PositiveInfinity;
		internal virtual bool Dead => destroyed;

		// As in Unity, a destroyed object compares equal to null.
		static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.Dead;
		public static bool operator ==(Object a, Object b) => Alive(a) ? ReferenceEquals(a, b) : !Alive(b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object other) => other is Object o && this == o;
		public override int GetHashCode() => base.GetHashCode();

		// Removed at the end of the frame by which t seconds have passed.
		public static void Destroy(Object obj, float t = 0f) => obj.destroyAt = Time.time + t;
	}

	public class GameObject : Object
	{
		public string name;
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			transform = AddComponent<Transform>();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			// Unity's serializer creates the public UnityEvent fields of a new component.
			foreach (var field in typeof(T).GetFields().Where(f => f.FieldType == typeof(UnityEvent)))
				field.SetValue(component, new UnityEvent());
			Host.components.Add(component);
			return component;
		}

		public void SetActive(bool value) => activeSelf = value;
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string name => gameObject.name;
		internal override bool Dead => destroyed || gameObject.destroyed;
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;

		// Runs the named IEnumerator method (private too) at once, up to its first yield.
		public void StartCoroutine(string methodName) => Host.Step(this, (IEnumerator)GetType()
			.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, null));

		public void StopAllCoroutines() => Host.Stop(this);
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
		public Quaternion localRotation = Quaternion.identity;
		public Transform parent;

		// The world rotation: the parent's rotation turns this one.
		public Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}
	}

	public class Camera : Component
	{
		// The current scene's first camera.
		public static Camera main => Host.components.OfType<Camera>().FirstOrDefault(c => c != null);
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Math.Clamp(t, 0f, 1f);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		// Approximate, as Unity's: equal when less than 1e-5 apart.
		public static bool operator ==(Vector3 a, Vector3 b)
		{
			float dx = a.x - b.x, dy = a.y - b.y, dz = a.z - b.z;
			return dx * dx + dy * dy + dz * dz < 1e-10f;
		}
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
		public override bool Equals(object other) => other is Vector3 v && this == v;
		public override int GetHashCode() => 0;
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

		// For unit rotations the inverse is the conjugate.
		public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public enum KeyCode { Escape = 27 }

	public static class Input
	{
		internal static KeyCode[] held = { };
		public static bool GetKey(KeyCode key) => held.Contains(key);
	}

	// Saved in playerprefs.txt in the working folder, a key=value line each.
	public static class PlayerPrefs
	{
		const string FileName = "playerprefs.txt";
		static Dictionary<string, string> prefs;

		static Dictionary<string, string> Prefs => prefs ??= File.Exists(FileName)
			? File.ReadAllLines(FileName).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
			: new Dictionary<string, string>();

		public static int GetInt(string key, int defaultValue = 0) =>
			Prefs.TryGetValue(key, out var v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0f) =>
			Prefs.TryGetValue(key, out var v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
		public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
		public static void SetFloat(string key, float value) => Set(key, value.ToString(CultureInfo.InvariantCulture));

		public static void DeleteAll()
		{
			Prefs.Clear();
			Save();
		}

		static void Set(string key, string value)
		{
			Prefs[key] = value;
			Save();
		}

		static void Save() => File.WriteAllLines(FileName, Prefs.Select(p => p.Key + "=" + p.Value));
	}

	// The host's part: what Unity does between the scripts' calls.
	public static class Host
	{
		internal static readonly List<Component> components = new List<Component>();
		static readonly List<(MonoBehaviour owner, IEnumerator routine, float at)> routines = new List<(MonoBehaviour, IEnumerator, float)>();

		// One frame: Awake for new behaviours, then Start, Update for live ones, coroutines that
		// are due, then objects whose Destroy time has come. keys are held during the frame.
		public static void Frame(float deltaTime, params KeyCode[] keys)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Input.held = keys;
			var due = routines.FindAll(r => r.at <= Time.time);
			routines.RemoveAll(r => r.at <= Time.time);
			var behaviours = components.OfType<MonoBehaviour>().ToList();
			foreach (var b in behaviours.Where(b => !b.awoken))
			{
				b.awoken = true;
				Call(b, "Awake");
			}
			foreach (var b in behaviours.Where(b => !b.started))
			{
				b.started = true;
				Call(b, "Start");
			}
			foreach (var b in behaviours)
				Call(b, "Update");
			foreach (var r in due.Where(r => r.owner != null))
				Step(r.owner, r.routine);
			foreach (var c in components)
			{
				c.destroyed |= c.destroyAt <= Time.time;
				c.gameObject.destroyed |= c.gameObject.destroyAt <= Time.time;
			}
			components.RemoveAll(c => c == null);
		}

		static void Call(MonoBehaviour b, string method)
		{
			if (b != null)
				b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, null);
		}

		internal static void Step(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext())
				routines.Add((owner, routine, Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0f)));
		}

		internal static void Stop(MonoBehaviour owner) => routines.RemoveAll(r => r.owner == owner);

		// The current scene ends: its objects are destroyed and get no more calls.
		internal static void EndScene()
		{
			foreach (var c in components)
				c.gameObject.destroyed = true;
			components.Clear();
			routines.Clear();
		}
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		UnityAction calls;
		public void AddListener(UnityAction call) => calls += call;
		public void Invoke() => calls?.Invoke();
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}

	public class Button : Component
	{
		public bool interactable = true;
	}
}

namespace UnityEngine.SceneManagement
{
	// Scenes are not part of this code: loading one ends the current scene and records its name.
	public static class SceneManager
	{
		public static string loadedScene { get; private set; }

		public static void LoadScene(string sceneName)
		{
			loadedScene = sceneName;
			Host.EndScene();
		}
	}
}
