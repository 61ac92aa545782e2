// Stand-in for the Unity engine (3.x API): the members the game's scripts call, plus the few a
// host needs to build a scene and run frames (Engine). Rendering, sound output and the editor
// are not rebuilt; physics is plain boxes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	public enum SendMessageOptions { DontRequireReceiver }
	public enum KeyCode { C, V }
	[Flags] public enum CollisionFlags { Sides = 1, CollidedAbove = 2, CollidedBelow = 4 }

	/// <summary>The host's part: the scene's objects, the frame loop and what it has scheduled.</summary>
	public static class Engine
	{
		public static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<(MonoBehaviour owner, IEnumerator routine, float due)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
		static readonly List<(MonoBehaviour owner, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();

		/// <summary>Drops the scene and everything the engine keeps, as at a fresh start.</summary>
		public static void Clear()
		{
			objects.Clear(); routines.Clear(); invokes.Clear();
			Time.time = 0; Time.timeScale = 1;
			Input.Set(new Dictionary<string, float>());
			Screen.showCursor = true;
			Application.levelAsked = -1; Application.quitAsked = false;
		}

		public static void Frame()
		{
			// Each frame here advances by a fixed 0.02 seconds times timeScale and calls
			// FixedUpdate exactly once. In Unity, deltaTime follows the real frame time and
			// FixedUpdate may run zero or several times in one frame.
			Time.deltaTime = 0.02f * Time.timeScale;
			Time.time += Time.deltaTime;
			var live = objects.Where(o => o.active).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
			// Awake waits for the next Frame here, whereas Unity calls it as soon as the component
			// is added to, or instantiated on, an active object.
			foreach (var b in live.Where(b => !b.awoken)) { b.awoken = true; Call(b, "Awake"); }
			foreach (var b in live.Where(b => !b.started)) { b.started = true; Call(b, "Main"); Call(b, "Start"); }
			foreach (var b in live) if (b.Live) Call(b, "FixedUpdate");
			foreach (var b in live) if (b.Live) Call(b, "Update");
			foreach (var i in invokes.Where(i => i.due <= Time.time).ToList())
			{
				invokes.Remove(i);
				if (i.owner.Live) Call(i.owner, i.method);
			}
			foreach (var r in routines.Where(r => r.due <= Time.time).ToList())
			{
				routines.Remove(r);
				if (!r.owner.gameObject.destroyed) Step(r.owner, r.routine);
			}
			foreach (var c in objects.Where(o => o.active).SelectMany(o => o.components.OfType<Camera>()))
			{
				c.velocity = (c.transform.position - (c.lastPosition ?? c.transform.position)) / Time.deltaTime;
				c.lastPosition = c.transform.position;
			}
			Input.EndFrame();
		}

		/// <summary>Calls the behaviour's method of that name; one that returns IEnumerator runs as a coroutine.</summary>
		internal static void Call(MonoBehaviour b, string name, params object[] args)
		{
			var method = b.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
				.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
			if (method?.Invoke(b, args) is IEnumerator routine) b.StartCoroutine(routine);
		}

		internal static void Send(GameObject target, string name, params object[] args)
		{
			foreach (var b in target.components.OfType<MonoBehaviour>().ToList()) Call(b, name, args);
		}

		internal static void Step(MonoBehaviour owner, IEnumerator routine)
		{
			// A coroutine started before a frame's routine pass that yields null or a zero wait
			// gets a due time equal to Time.time. Frame then resumes it later in that same frame,
			// whereas Unity resumes it on the next frame.
			if (routine.MoveNext())
				routines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}

		internal static void Later(MonoBehaviour owner, string method, float delay) => invokes.Add((owner, method, Time.time + delay));
	}

	public class Object
	{
		public string name;

		/// <summary>
		/// Destruction takes effect at once here, children included, whereas Unity delays
		/// destruction until after the current Update loop.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is Component c) { c.gameObject.components.Remove(c); return; }
			var go = (GameObject)obj;
			foreach (var child in go.transform.children.ToList()) Destroy(child.gameObject);
			go.transform.parent = null;
			go.destroyed = true;
			Engine.objects.Remove(go);
		}

		public static void DestroyObject(Object obj) => Destroy(obj);

		/// <summary>
		/// Only the object's own components are copied here, by shallow clone. Children are not
		/// copied, and a Renderer shares its material with the original, whereas Unity clones the
		/// whole hierarchy.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var source = (GameObject)original;
			var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
			copy.components.Clear();
			foreach (var c in source.components) copy.components.Add(c.CopyTo(copy));
			copy.transform = copy.GetComponent<Transform>();
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public Renderer renderer => gameObject.renderer;
		public AudioSource audio => gameObject.GetComponent<AudioSource>();
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

		/// <summary>
		/// Components of inactive children are included here, whereas Unity's overload without
		/// includeInactive leaves them out.
		/// </summary>
		public Component[] GetComponentsInChildren(Type type) =>
			gameObject.components.Where(type.IsInstanceOfType)
				.Concat(transform.children.SelectMany(t => t.GetComponentsInChildren(type))).ToArray();

		/// <summary>
		/// The options are ignored here, and a method that no behaviour has passes silently. Unity
		/// logs an error for that case unless DontRequireReceiver is given.
		/// </summary>
		public void SendMessage(string methodName, SendMessageOptions options) => Engine.Send(gameObject, methodName);

		internal virtual Component CopyTo(GameObject owner)
		{
			var copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;
		internal bool Live => gameObject.active && !gameObject.destroyed && gameObject.components.Contains(this);

		public void StartCoroutine(IEnumerator routine) => Engine.Step(this, routine);
		public void Invoke(string methodName, float time) => Engine.Later(this, methodName, time);

		internal override Component CopyTo(GameObject owner)
		{
			var copy = (MonoBehaviour)base.CopyTo(owner);
			copy.awoken = copy.started = false;
			return copy;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool destroyed;
		public Transform transform;
		/// <summary>
		/// Any string is accepted as a tag here, whereas Unity throws when a tag not defined in the
		/// project is assigned.
		/// </summary>
		public string tag = "Untagged";
		/// <summary>The object's own flag, as in 3.x: a child is not turned off with its parent.</summary>
		public bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Renderer renderer => GetComponent<Renderer>();

		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.active && o.name == name);
		public static GameObject FindWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.active && o.tag == tag);

		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (var child in transform.children) child.gameObject.SetActiveRecursively(state);
		}

		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
		public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		/// <summary>Adds the required components first, fills null [Serializable] fields and calls Reset, as the editor does.</summary>
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent need in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(need.m_Type0) == null) AddComponent(need.m_Type0);
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			foreach (var f in type.GetFields())
				if (f.GetValue(c) == null && f.FieldType.IsDefined(typeof(SerializableAttribute), false) && f.FieldType != typeof(object)
					&& !typeof(Object).IsAssignableFrom(f.FieldType) && f.FieldType.GetConstructor(Type.EmptyTypes) != null)
					f.SetValue(c, Activator.CreateInstance(f.FieldType));
			type.GetMethod("Reset", Type.EmptyTypes)?.Invoke(c, null);
			return c;
		}
	}

	/// <summary>Keeps world values: a child does not follow its parent.</summary>
	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = new Quaternion(0, 0, 0, 1);
		public Vector3 localScale = new Vector3(1, 1, 1);
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent
		{
			get => parentTransform;
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public void Rotate(Vector3 eulerAngles) => rotation = (rotation * Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z)).Normalized();
		public void Rotate(float xAngle, float yAngle, float zAngle) => Rotate(new Vector3(xAngle, yAngle, zAngle));
		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

		public Vector3 TransformPoint(Vector3 point) =>
			position + rotation * new Vector3(point.x * localScale.x, point.y * localScale.y, point.z * localScale.z);

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			var local = new Quaternion(-rotation.x, -rotation.y, -rotation.z, rotation.w) * (point - position);
			return new Vector3(local.x / localScale.x, local.y / localScale.y, local.z / localScale.z);
		}

		public void DetachChildren()
		{
			foreach (var child in children.ToList()) child.parent = null;
		}

		internal override Component CopyTo(GameObject owner)
		{
			var copy = (Transform)base.CopyTo(owner);
			copy.children = new List<Transform>();
			copy.parentTransform = null;
			return copy;
		}
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);

		public float this[int axis]
		{
			get => axis == 0 ? x : axis == 1 ? y : z;
			set { if (axis == 0) x = value; else if (axis == 1) y = value; else z = value; }
		}

		public float sqrMagnitude => x * x + y * y + z * z;
		public float magnitude => (float)Math.Sqrt(sqrMagnitude);
		/// <summary>
		/// A zero vector gives NaN components here, whereas Unity's normalized returns the zero
		/// vector.
		/// </summary>
		public Vector3 normalized => this / magnitude;

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		static Quaternion Axis(float degrees, float ax, float ay, float az)
		{
			double half = degrees * Math.PI / 360;
			float s = (float)Math.Sin(half);
			return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
		}

		/// <summary>Degrees, applied about Z, then X, then Y.</summary>
		public static Quaternion Euler(float x, float y, float z) => Axis(y, 0, 1, 0) * Axis(x, 1, 0, 0) * Axis(z, 0, 0, 1);

		/// <summary>The angles Euler would take to give this rotation, each in 0 to 360.</summary>
		public Vector3 eulerAngles
		{
			get
			{
				double ex = Math.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1));
				double ey = Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
				double ez = Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
				Func<double, float> degrees = r => (float)((r * 180 / Math.PI + 360) % 360);
				return new Vector3(degrees(ex), degrees(ey), degrees(ez));
			}
		}

		/// <summary>Looks along forward with world up, so it only turns about Y and X.</summary>
		public static Quaternion LookRotation(Vector3 forward) =>
			Euler((float)(Math.Atan2(-forward.y, Math.Sqrt(forward.x * forward.x + forward.z * forward.z)) * 180 / Math.PI),
				(float)(Math.Atan2(forward.x, forward.z) * 180 / Math.PI), 0);

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp(t, 0, 1);
			float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
			if (dot < 0) { dot = -dot; b = new Quaternion(-b.x, -b.y, -b.z, -b.w); }
			double wa = 1 - t, wb = t;
			if (dot < 0.9995f)
			{
				double angle = Math.Acos(dot), sin = Math.Sin(angle);
				wa = Math.Sin((1 - t) * angle) / sin;
				wb = Math.Sin(t * angle) / sin;
			}
			return new Quaternion((float)(wa * a.x + wb * b.x), (float)(wa * a.y + wb * b.y), (float)(wa * a.z + wb * b.z), (float)(wa * a.w + wb * b.w)).Normalized();
		}

		internal Quaternion Normalized()
		{
			float length = (float)Math.Sqrt(x * x + y * y + z * z + w * w);
			return new Quaternion(x / length, y / length, z / length, w / length);
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			var p = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
			return new Vector3(p.x, p.y, p.z);
		}
	}

	public static class Mathf
	{
		public static float Abs(float f) => Math.Abs(f);
		public static float Clamp(float value, float min, float max) => Math.Min(Math.Max(value, min), max);
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0, 1);
		public static float Sqrt(float f) => (float)Math.Sqrt(f);
		public static float Max(float a, float b) => Math.Max(a, b);
		public static float Sign(float f) => f >= 0 ? 1 : -1;
	}

	public static class Random
	{
		static readonly System.Random source = new System.Random();
		public static int Range(int min, int max) => source.Next(min, max);
	}

	public static class Time
	{
		public static float time, deltaTime, timeScale = 1;
	}

	/// <summary>Axes, buttons and keys are held by name, as the host sets them for the frames to come.</summary>
	public static class Input
	{
		static Dictionary<string, float> held = new Dictionary<string, float>(), before = held;

		public static void Set(Dictionary<string, float> inputs) => held = inputs;
		internal static void EndFrame() => before = new Dictionary<string, float>(held);

		/// <summary>
		/// The held value is returned at once, so GetAxisRaw gives the same result. Unity's GetAxis
		/// instead smooths keyboard axes toward their target over several frames.
		/// </summary>
		public static float GetAxis(string axisName) => held.TryGetValue(axisName, out var value) ? value : 0;
		public static float GetAxisRaw(string axisName) => GetAxis(axisName);
		public static bool GetButton(string buttonName) => held.ContainsKey(buttonName);
		public static bool GetButtonDown(string buttonName) => GetButton(buttonName) && !before.ContainsKey(buttonName);
		public static bool GetKeyUp(KeyCode key) => !held.ContainsKey(key.ToString()) && before.ContainsKey(key.ToString());
	}

	public static class Screen
	{
		public static bool showCursor = true;
	}

	/// <summary>Keeps what the scripts asked for, for the host: the level to load and whether to quit.</summary>
	public static class Application
	{
		public static int levelAsked = -1;
		public static bool quitAsked;
		public static void LoadLevel(int index) => levelAsked = index;
		public static void Quit() => quitAsked = true;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Resources
	{
		/// <summary>One asset per file of the Resources folder beside the program, in ordinal order of names.</summary>
		public static Object[] LoadAll(string path, Type systemTypeInstance) =>
			Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources", path))
				.OrderBy(f => f, StringComparer.Ordinal)
				.Select(f =>
				{
					var asset = (Object)Activator.CreateInstance(systemTypeInstance);
					asset.name = Path.GetFileNameWithoutExtension(f);
					return asset;
				}).ToArray();
	}

	public class AudioClip : Object { }

	public class AudioSource : Component
	{
		public AudioClip clip, lastPlayed;
		public float volume = 1, pitch = 1;
		public void Play() => lastPlayed = clip;
	}

	public class Material
	{
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>(), scales = new Dictionary<string, Vector2>();
		public void SetTextureOffset(string propertyName, Vector2 offset) => offsets[propertyName] = offset;
		public void SetTextureScale(string propertyName, Vector2 scale) => scales[propertyName] = scale;
		public Vector2 GetTextureOffset(string propertyName) => offsets.TryGetValue(propertyName, out var v) ? v : default;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class Camera : Component
	{
		public Vector3 velocity;
		public float orthographicSize;
		internal Vector3? lastPosition;
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
	}

	public class WaitForSeconds
	{
		public float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class ControllerColliderHit
	{
		public GameObject gameObject;
	}

	/// <summary>A box of its object's localScale at its position; solid unless isTrigger.</summary>
	public class Collider : Component
	{
		public bool isTrigger;
		internal Vector3 Half => new Vector3(Math.Abs(transform.localScale.x), Math.Abs(transform.localScale.y), Math.Abs(transform.localScale.z)) * 0.5f;

		internal bool Overlaps(Vector3 center, Vector3 half)
		{
			var own = Half;
			for (int i = 0; i < 3; i++)
				if (Math.Abs(center[i] - transform.position[i]) >= half[i] + own[i] - 1e-4f) return false;
			return true;
		}

		internal static IEnumerable<Collider> Active => Engine.objects.Where(o => o.active).SelectMany(o => o.components.OfType<Collider>());
	}

	public class CharacterController : Collider
	{
		public bool isGrounded;
		public Vector3 velocity;
		HashSet<Collider> touching = new HashSet<Collider>();

		/// <summary>Moves along x, then y, then z, stopping at the face of each solid box in the way.</summary>
		public CollisionFlags Move(Vector3 motion)
		{
			CollisionFlags flags = 0;
			var start = transform.position;
			var position = start;
			var half = Half;
			var hits = new List<Collider>();
			for (int axis = 0; axis < 3; axis++)
			{
				if (motion[axis] == 0) continue;
				var from = position;
				position[axis] += motion[axis];
				foreach (var c in Active.Where(c => c != this && !c.isTrigger && !c.Overlaps(from, half)).ToList())
				{
					var swept = (from + position) * 0.5f;
					var sweptHalf = half;
					sweptHalf[axis] += Math.Abs(position[axis] - from[axis]) * 0.5f;
					if (!c.Overlaps(swept, sweptHalf)) continue;
					position[axis] = c.transform.position[axis] + (motion[axis] > 0 ? -1 : 1) * (c.Half[axis] + half[axis]);
					flags |= axis != 1 ? CollisionFlags.Sides : motion[axis] > 0 ? CollisionFlags.CollidedAbove : CollisionFlags.CollidedBelow;
					hits.Add(c);
				}
			}
			transform.position = position;
			isGrounded = (flags & CollisionFlags.CollidedBelow) != 0;
			velocity = (position - start) / Time.deltaTime;
			foreach (var c in hits) Engine.Send(gameObject, "OnControllerColliderHit", new ControllerColliderHit { gameObject = c.gameObject });
			var now = new HashSet<Collider>(Active.Where(c => c != this && c.isTrigger && c.Overlaps(position, half)));
			foreach (var c in now.Except(touching).ToList())
				if (c.gameObject.active && !c.gameObject.destroyed) Engine.Send(gameObject, "OnTriggerEnter", c);
			touching = now;
			return flags;
		}
	}
}
