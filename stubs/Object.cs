// Stand-in for Unity: objects, components and the player loop, only as far as the game's code and its host call them.
// A prefab here is a GameObject that the host leaves inactive; Instantiate gives an active copy of it.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		public virtual string name { get; set; }

		// As in Unity, a destroyed Object compares equal to null.
		public static bool operator ==(Object a, Object b) {
			bool an = ReferenceEquals(a, null) || a.destroyed, bn = ReferenceEquals(b, null) || b.destroyed;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject g = ((GameObject)original).Clone();
			g.name += "(Clone)";
			g.active = true;
			g.transform.position = position;
			g.transform.rotation = rotation;
			// Awake reaches scripts on inactive objects too; Unity skips them and also sends
			// OnEnable.
			foreach (MonoBehaviour b in g.Tree().SelectMany(k => k.comps.OfType<MonoBehaviour>()).ToList()) b.Call("Awake");
			return g;
		}

		public static void Destroy(Object obj, float t = 0) { PlayerLoop.Later(t, obj.Kill); }
		/// <summary>
		/// No OnDestroy or OnDisable is sent, unlike Unity.
		/// </summary>
		internal virtual void Kill() { destroyed = true; }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class GameObject : Object {
		internal static List<GameObject> scene = new List<GameObject>();
		internal List<Component> comps = new List<Component>();
		internal bool active = true;
		public Transform transform;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) {
			this.name = name;
			transform = new Transform { go = this };
			scene.Add(this);
		}

		/// <summary>
		/// Only this flag changes: children keep updating and no OnEnable or OnDisable is sent,
		/// unlike Unity.
		/// </summary>
		public void SetActive(bool value) { active = value; }
		public T GetComponent<T>() { return comps.OfType<T>().FirstOrDefault(); }
		/// <summary>
		/// Inactive children are searched too; Unity skips them by default.
		/// </summary>
		public T GetComponentInChildren<T>() { return Tree().SelectMany(g => g.comps).OfType<T>().FirstOrDefault(); }

		public T AddComponent<T>() where T : Component, new() {
			T c = new T { go = this };
			Serialized(c);
			comps.Add(c);
			(c as MonoBehaviour)?.Call("Awake");
			return c;
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
			Receive(new[] { this }, methodName, value, options);
		}
		public void BroadcastMessage(string methodName, object value, SendMessageOptions options) {
			Receive(Tree(), methodName, value, options);
		}
		static void Receive(IEnumerable<GameObject> gs, string m, object value, SendMessageOptions options) {
			int n = gs.SelectMany(g => g.comps.OfType<MonoBehaviour>()).ToList().Count(b => b.Call(m, value));
			if (n == 0 && options == SendMessageOptions.RequireReceiver) System.Console.Error.WriteLine("SendMessage " + m + " has no receiver!");
		}

		public static GameObject Find(string name) { return scene.FirstOrDefault(g => g.active && g.name == name); }
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return scene.Where(g => g.active && g.tag == tag).ToArray();
		}

		internal IEnumerable<GameObject> Tree() {
			return new[] { this }.Concat(transform.children.ToList().SelectMany(t => t.gameObject.Tree()));
		}

		internal GameObject Clone() {
			GameObject g = new GameObject(name) { tag = tag, layer = layer, active = active };
			g.transform.localPosition = transform.localPosition;
			g.transform.localRotation = transform.localRotation;
			g.transform.localScale = transform.localScale;
			foreach (Component c in comps) g.comps.Add(c.CloneTo(g));
			foreach (Transform t in transform.children) {
				Transform k = t.gameObject.Clone().transform;
				k.p = g.transform;
				g.transform.children.Add(k);
			}
			return g;
		}

		internal override void Kill() {
			base.Kill();
			transform.destroyed = true;
			scene.Remove(this);
			foreach (Component c in comps.ToList()) c.Kill();
			foreach (Transform t in transform.children.ToList()) t.gameObject.Kill();
			transform.p?.children.Remove(transform);
		}

		// As Unity's serializer does: no public or [SerializeField] field of a new component is left null.
		static void Serialized(object o) {
			foreach (FieldInfo f in o.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)) {
				System.Type t = f.FieldType;
				if (f.GetValue(o) != null || !(f.IsPublic || f.IsDefined(typeof(SerializeField)))) continue;
				if (t == typeof(string)) f.SetValue(o, "");
				else if (t.IsArray) f.SetValue(o, System.Array.CreateInstance(t.GetElementType(), 0));
				else if (t.IsClass && t.IsDefined(typeof(System.SerializableAttribute), false) && !typeof(System.Delegate).IsAssignableFrom(t) && t.GetConstructor(System.Type.EmptyTypes) != null) {
					object v = System.Activator.CreateInstance(t);
					Serialized(v);
					f.SetValue(o, v);
				}
			}
		}
	}

	public class Component : Object {
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
			go.SendMessage(methodName, value, options);
		}

		internal Component CloneTo(GameObject g) {
			// Shallow copy: references into the original's hierarchy are not remapped to the
			// copies, as Unity does.
			Component c = (Component)MemberwiseClone();
			c.go = g;
			return c;
		}
		internal override void Kill() {
			base.Kill();
			go.comps.Remove(this);
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;

		public void Invoke(string methodName, float time) {
			PlayerLoop.Later(time, () => { if (this != null) Call(methodName); });
		}
		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			PlayerLoop.Later(time, () => {
				if (this == null) return;
				Call(methodName);
				InvokeRepeating(methodName, repeatRate, repeatRate);
			});
		}

		// Calls this script's method of that name, as Unity does for its messages; a coroutine is started.
		internal bool Call(string m, object value = null) {
			MethodInfo f = GetType().GetMethod(m, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (f == null) return false;
			object r = f.Invoke(this, BindingFlags.DoNotWrapExceptions, null, f.GetParameters().Length == 0 ? null : new[] { value }, null);
			if (r is IEnumerator e) PlayerLoop.Resume(e);
			return true;
		}
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// What Unity runs each frame; the host calls Frame once a frame and Clear to unload the scene.
	public static class PlayerLoop {
		static List<(float time, System.Action call)> due = new List<(float, System.Action)>();

		internal static void Later(float t, System.Action call) { due.Add((Time.time + t, call)); }
		internal static void Resume(IEnumerator e) {
			// Any yield but WaitForSeconds is due at once, so a coroutine started in Update
			// resumes in that same Frame; Unity waits a frame.
			if (e.MoveNext()) Later(e.Current is WaitForSeconds w ? w.seconds : 0, () => Resume(e));
		}

		public static void Frame(float seconds) {
			Time.deltaTime = seconds;
			Time.time += seconds;
			List<MonoBehaviour> all = GameObject.scene.Where(g => g.active).SelectMany(g => g.comps.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour b in all) {
				if (b.started || b == null) continue;
				b.started = true;
				b.Call("Start");
			}
			// FixedUpdate runs once a frame with that frame's deltaTime, not on Unity's fixed
			// step.
			foreach (string m in new[] { "FixedUpdate", "Update", "LateUpdate" })
				foreach (MonoBehaviour b in all) if (b != null) b.Call(m);
			var now = due.Where(d => d.time <= Time.time).OrderBy(d => d.time).ToList();
			due.RemoveAll(now.Contains);
			foreach (var d in now) d.call();
		}

		public static void Clear() {
			foreach (GameObject g in GameObject.scene.ToList()) g.Kill();
			due.Clear();
			Time.time = 0;
		}
	}
}
