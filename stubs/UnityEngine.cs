// Stand-in for the Unity engine: a plain stand-in, not a rebuild. It holds the members the game's
// scripts call and the behaviour their comments rely on, plus Player, the loop that Unity runs.
// Transforms have no parents, so position is localPosition; colliders are upright boxes and circles.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
		public static bool operator ==(Object a, Object b) => !a || !b ? !a && !b : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);

		// Copies a GameObject and its components: fields copied, its own Transform, active, Awake at once.
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			// Only a GameObject can be copied here, whereas Unity also accepts a component. The
			// copy is always active, while Unity gives a clone its original's active state.
			var src = original as GameObject;
			var copy = new GameObject(src.name + "(Clone)");
			copy.transform.localPosition = position;
			copy.transform.localRotation = rotation;
			copy.transform.localScale = src.transform.localScale;
			foreach (var c in src.components.Where(c => !(c is Transform))) {
				var k = (Component)c.MemberwiseClone();
				k.gameObject = copy;
				k.transform = copy.transform;
				copy.components.Add(k);
			}
			Player.Awaken(copy);
			return copy as T;
		}

		// Takes effect at the end of the step, or of the first step t seconds later.
		public static void Destroy(Object obj, float t = 0) => Player.destroys.Add((obj, Player.now + t));

		public static T[] FindObjectsOfType<T>() where T : Component =>
			Player.objects.Where(o => o.active).SelectMany(o => o.components.OfType<T>()).ToArray();
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			transform.transform = transform;
			components.Add(transform);
			Player.objects.Add(this);
		}

		public void SetActive(bool value)
		{
			active = value;
			if (value && !Player.loading)
				Player.Awaken(this);
		}

		public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this, transform = transform };
			components.Add(c);
			if (active && !Player.loading)
				Player.Awaken(this);
			return c;
		}

		public static GameObject Find(string name) => Player.objects.Find(o => o.active && o.name == name);

		// Calls the method on each of its components, private ones too: what a button click does.
		public void SendMessage(string methodName)
		{
			if (!Send(methodName, null))
				Console.WriteLine("SendMessage " + methodName + " has no receiver!");
		}

		internal bool Send(string methodName, object arg)
		{
			bool found = false;
			foreach (var c in components.ToArray())
				found |= Player.Call(c, methodName, arg);
			return found;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform;
		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		internal bool awoken, started;
	}

	public class MonoBehaviour : Behaviour
	{
		// Runs later and never inside the call, in the order scheduled; a 0 delay runs on the next step.
		public void Invoke(string methodName, float time) => Player.invokes.Add((this, methodName, Player.now + time, Player.seq++));
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 position { get => localPosition; set => localPosition = value; }
		public Quaternion rotation { get => localRotation; set => localRotation = value; }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public Color backgroundColor;
		/// <summary>
		/// The camera is found by the name "Main Camera", whereas Unity looks for the camera tagged
		/// MainCamera.
		/// </summary>
		public static Camera main => GameObject.Find("Main Camera")?.GetComponent<Camera>();
	}

	public class Sprite : Object { }

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1;
		public float mass = 1;
		public void AddForce(Vector2 force) => velocity = velocity + force * (1 / mass * Time.fixedDeltaTime);
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
	}

	public static class Time
	{
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1;
		public static float time => (float)Player.now;
		public static float deltaTime => fixedDeltaTime;
	}

	public enum KeyCode { Escape = 27 }

	public static class Input
	{
		internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		// The example's key press: GetKeyDown holds for the next step.
		public static void Press(KeyCode key) => down.Add(key);
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
	}

	public static class Screen
	{
		/// <summary>
		/// The size is fixed at 1080 by 1920, whereas Unity reports the real screen size.
		/// </summary>
		public static int width = 1080;
		public static int height = 1920;
	}

	public static class Application
	{
		public static void LoadLevel(int index) => Player.pending = index;
		public static void LoadLevel(string name) => Player.pending = Player.scenes.FindIndex(s => s.name == name);

		public static void Quit()
		{
			Console.WriteLine("Application.Quit");
			Player.Running = false;
		}

		public static void OpenURL(string url) => Console.WriteLine("Application.OpenURL: " + url);
	}

	// Kept in the file that PLAYERPREFS_FILE names, else PlayerPrefs.txt in the working folder.
	public static class PlayerPrefs
	{
		static string Path => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt";

		static Dictionary<string, string> Read() => File.Exists(Path)
			? File.ReadAllLines(Path).Where(l => l.Contains('=')).ToDictionary(l => l.Split('=')[0], l => l.Split('=')[1])
			: new Dictionary<string, string>();

		/// <summary>
		/// The whole file is rewritten on every set, whereas Unity keeps prefs in memory and writes
		/// them on quit or Save.
		/// </summary>
		static void Set(string key, IFormattable value)
		{
			var d = Read();
			d[key] = value.ToString(null, CultureInfo.InvariantCulture);
			File.WriteAllLines(Path, d.Select(p => p.Key + "=" + p.Value));
		}

		public static bool HasKey(string key) => Read().ContainsKey(key);
		public static int GetInt(string key) => Read().TryGetValue(key, out var v) ? int.Parse(v, CultureInfo.InvariantCulture) : 0;
		public static float GetFloat(string key) => Read().TryGetValue(key, out var v) ? float.Parse(v, CultureInfo.InvariantCulture) : 0;
		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetFloat(string key, float value) => Set(key, value);
	}

	// Stand-in for the host's player loop: the scenes the example registers, loading, and each fixed step.
	public static class Player
	{
		internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(MonoBehaviour target, string method, double at, long seq)> invokes = new List<(MonoBehaviour, string, double, long)>();
		internal static readonly List<(Object obj, double at)> destroys = new List<(Object, double)>();
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static double now;
		internal static long seq;
		internal static int pending = -1;
		internal static bool loading;
		public static bool Running = true;

		public static void AddScene(string name, Action build) => scenes.Add((name, build));

		// Builds the scene's objects, then wakes them in the order made.
		public static void Load(int index)
		{
			foreach (var o in objects.ToArray())
				Kill(o);
			invokes.Clear();
			destroys.Clear();
			touching.Clear();
			pending = -1;
			loading = true;
			scenes[index].build();
			loading = false;
			foreach (var o in objects.ToArray())
				if (o.active)
					Awaken(o);
		}

		internal static void Awaken(GameObject o)
		{
			foreach (var b in o.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToArray()) {
				b.awoken = true;
				Call(b, "Awake", null);
			}
		}

		internal static bool Call(Component c, string name, object arg)
		{
			var type = c.GetType();
			if (!methods.TryGetValue((type, name), out var m))
				methods[(type, name)] = m = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
				return false;
			try {
				m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
			} catch (TargetInvocationException e) {
				Console.Error.WriteLine(e.InnerException);
			}
			return true;
		}

		static MonoBehaviour[] Live(bool started) => objects.Where(o => o.active).SelectMany(o => o.components.OfType<MonoBehaviour>())
			.Where(b => b && b.enabled && b.started == started).ToArray();

		// One fixed step: Start, due Invokes, FixedUpdate, physics, Update, then destroys and a pending load.
		public static void Step()
		{
			now = Math.Round(now + Time.fixedDeltaTime, 6);
			long mark = seq;
			foreach (var b in Live(false)) {
				b.started = true;
				Call(b, "Start", null);
			}
			foreach (var i in invokes.Where(i => i.at <= now && i.seq < mark).ToArray()) {
				invokes.Remove(i);
				if (i.target)
					Call(i.target, i.method, null);
			}
			foreach (var b in Live(true))
				Call(b, "FixedUpdate", null);
			Physics();
			// Update runs once per fixed step here, not once per rendered frame as in Unity, which
			// is why deltaTime equals fixedDeltaTime.
			foreach (var b in Live(true))
				Call(b, "Update", null);
			Input.down.Clear();
			foreach (var d in destroys.Where(d => d.at <= now).ToArray()) {
				destroys.Remove(d);
				if (d.obj is GameObject o)
					Kill(o);
				else if (d.obj is Component c) {
					c.destroyed = true;
					c.gameObject.components.Remove(c);
				}
			}
			if (pending >= 0)
				Load(pending);
		}

		static void Kill(GameObject o)
		{
			o.destroyed = true;
			o.components.ForEach(c => c.destroyed = true);
			objects.Remove(o);
		}

		// Gravity 9.81 down; a solid collider stops a body that falls onto it; trigger messages to both sides.
		static void Physics()
		{
			var bodies = objects.Where(o => o.active).Select(o => o.GetComponent<Rigidbody2D>()).Where(r => r != null).ToArray();
			foreach (var r in bodies) {
				r.velocity.y -= 9.81f * r.gravityScale * Time.fixedDeltaTime;
				r.transform.localPosition = r.transform.localPosition + (Vector3)(r.velocity * Time.fixedDeltaTime);
			}
			var cols = objects.Where(o => o.active).SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.enabled).ToArray();
			var current = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < cols.Length; i++)
				for (int j = i + 1; j < cols.Length; j++) {
					Collider2D a = cols[i], b = cols[j];
					var ra = a.GetComponent<Rigidbody2D>();
					var rb = b.GetComponent<Rigidbody2D>();
					if (ra == rb || !Overlap(a, b))
						continue;
					// Solid contacts send no OnCollisionEnter2D, unlike Unity. A body is only set
					// on top of a body-less collider, and two solid bodies pass through each
					// other.
					if (a.isTrigger || b.isTrigger)
						current.Add((a, b));
					else if (ra == null || rb == null)
						Land(ra ?? rb, ra == null ? a : b);
				}
			foreach (var p in current.Where(p => !touching.Contains(p)))
				Message(p, "OnTriggerEnter2D");
			foreach (var p in touching.Where(p => !current.Contains(p) && p.Item1 && p.Item2))
				Message(p, "OnTriggerExit2D");
			touching = current;
		}

		static void Message((Collider2D a, Collider2D b) p, string name)
		{
			p.a.gameObject.Send(name, p.b);
			p.b.gameObject.Send(name, p.a);
		}

		// The box or circle as centre and half extents; a circle's radius is its half width.
		static (Vector2 c, Vector2 h, bool round) Shape(Collider2D c)
		{
			var circle = c as CircleCollider2D;
			var box = c as BoxCollider2D;
			return (c.transform.position, circle ? new Vector2(circle.radius, circle.radius) : box.size * 0.5f, circle);
		}

		static bool Overlap(Collider2D a, Collider2D b)
		{
			var (ca, ha, ra) = Shape(a);
			var (cb, hb, rb) = Shape(b);
			if (ra && rb)
				return (ca - cb).sqrMagnitude < (ha.x + hb.x) * (ha.x + hb.x);
			if (ra || rb) {
				var (c, r, bc, bh) = ra ? (ca, ha.x, cb, hb) : (cb, hb.x, ca, ha);
				var d = c - new Vector2(Math.Clamp(c.x, bc.x - bh.x, bc.x + bh.x), Math.Clamp(c.y, bc.y - bh.y, bc.y + bh.y));
				return d.sqrMagnitude < r * r;
			}
			return Math.Abs(ca.x - cb.x) < ha.x + hb.x && Math.Abs(ca.y - cb.y) < ha.y + hb.y;
		}

		static void Land(Rigidbody2D body, Collider2D ground)
		{
			if (body.velocity.y > 0)
				return;
			var (g, gh, _) = Shape(ground);
			var own = body.gameObject.components.OfType<Collider2D>().First();
			var p = body.transform.localPosition;
			body.transform.localPosition = new Vector3(p.x, g.y + gh.y + Shape(own).h.y, p.z);
			body.velocity.y = 0;
		}
	}
}
