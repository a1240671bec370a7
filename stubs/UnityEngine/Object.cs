// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform and RectTransform, with Instantiate, Destroy at the end of the frame and
// the Awake/Start/Update messages that the player's frame loop (Engine) sends.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool m_Destroyed;

		public string name { get; set; }

		// Unity's overloaded ==: a destroyed object equals null.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.m_Destroyed, bNull = (object)b == null || b.m_Destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object other) { return other is Object o ? this == o : other == null && this == null; }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static void Destroy(Object obj)
		{
			// A Transform is queued like any other object. At the end of the frame it is only
			// marked destroyed, so it then equals null while its GameObject lives on. Unity
			// refuses to destroy a Transform and logs an error instead.
			if ((object)obj != null) {
				Engine.s_ToDestroy.Add(obj);
			}
		}

		public static void DontDestroyOnLoad(Object target)
		{
			Transform t = target is GameObject go ? go.transform : ((Component)target).transform;
			while (t.parent != null) {
				t = t.parent;
			}
			t.gameObject.m_Kept = true;
		}

		// Copies a GameObject with its children and components; references between them are pointed
		// at the copies. With a parent the copy keeps its local position under it.
		public static T Instantiate<T>(T original, Transform parent = null) where T : Object
		{
			// A component passed as original gives null here, and the copy then throws. Unity
			// instead clones that component's GameObject and returns the copied component.
			GameObject src = original as GameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = Engine.Copy(src, map);
			foreach (Object c in map.Values) {
				if (c is Component) {
					for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType) {
						foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
							// Only a field that itself holds an Object is pointed at its copy, so
							// an array or list of them still refers to the originals. Unity also
							// remaps references inside serialized arrays and lists.
							if (f.GetValue(c) is Object v && map.TryGetValue(v, out Object to)) {
								f.SetValue(c, to);
							}
						}
					}
				}
			}
			copy.name = src.name + "(Clone)";
			copy.m_Asset = false;
			if (parent != null) {
				copy.transform.Attach(parent);
			}
			Engine.Wake(copy);
			return copy as T;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_Asset, m_Kept;
		bool m_Active = true;

		public Transform transform { get; private set; }
		public string tag { get; set; } = "Untagged";

		public GameObject(string name) : this(name, false) { }

		internal GameObject(string name, bool rect)
		{
			this.name = name;
			transform = rect ? new RectTransform() : new Transform();
			transform.gameObject = this;
			m_Components.Add(transform);
			Engine.s_Objects.Add(this);
		}

		public bool activeSelf { get { return m_Active; } }
		public bool activeInHierarchy { get { return m_Active && !m_Destroyed && (transform.parent != null ? transform.parent.gameObject.activeInHierarchy : !m_Asset); } }

		/// <summary>
		/// Unity also sends OnEnable to enabled behaviours when the object becomes active, and
		/// OnDisable when it goes inactive. Here activation only gives not-yet-awoken behaviours
		/// their Awake, and deactivation sends nothing.
		/// </summary>
		public void SetActive(bool value)
		{
			m_Active = value;
			if (value) {
				Engine.Wake(this);
			}
		}

		public bool CompareTag(string tag) { return this.tag == tag; }

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			m_Components.Add(c);
			if (c is MonoBehaviour b) {
				Engine.s_Behaviours.Add(b);
				if (activeInHierarchy) {
					Engine.Awake(b);
				}
			}
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in m_Components) {
				if (c is T t) {
					return t;
				}
			}
			return default(T);
		}

		// Only objects active in the hierarchy are searched, this one included, unless includeInactive.
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var list = new List<T>();
			Collect(list, includeInactive);
			return list.ToArray();
		}

		void Collect<T>(List<T> list, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) {
				return;
			}
			foreach (Component c in m_Components) {
				if (c is T t) {
					list.Add(t);
				}
			}
			foreach (Transform child in transform.m_Children) {
				child.gameObject.Collect(list, includeInactive);
			}
		}

		// Calls the named method, private too, on every component that has it.
		public void SendMessage(string methodName, object value)
		{
			// Unity lets a receiving method take no parameter and ignore the value, and by default
			// it logs an error when no component receives the message. Here a method without a
			// parameter makes Invoke throw, and a message with no receiver passes silently.
			foreach (Component c in m_Components.ToArray()) {
				MethodInfo m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (m != null) {
					m.Invoke(c, new[] { value });
				}
			}
		}

		// A name without '/' matches any active object; a path starts at a root.
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.s_Objects.ToArray()) {
				if (!go.activeInHierarchy) {
					continue;
				}
				if (!name.Contains("/")) {
					if (go.name == name) {
						return go;
					}
				} else if (go.transform.parent == null && name.StartsWith(go.name + "/")) {
					Transform t = go.transform.Find(name.Substring(go.name.Length + 1));
					if (t != null && t.gameObject.activeInHierarchy) {
						return t.gameObject;
					}
				}
			}
			return null;
		}

		public static GameObject FindWithTag(string tag)
		{
			// Unity throws for a tag that is not defined in the project. This stub keeps no tag
			// list, so it gives null for any tag it does not find.
			foreach (GameObject go in Engine.s_Objects) {
				if (go.tag == tag && go.activeInHierarchy) {
					return go;
				}
			}
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }

		public bool CompareTag(string tag) { return gameObject.CompareTag(tag); }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }

		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : default(T);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken, m_Started;
	}

	public class Transform : Component
	{
		internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;

		public Transform parent { get { return m_Parent; } }

		public Vector3 position {
			get { return m_Parent == null ? localPosition : m_Parent.position + m_Parent.rotation * localPosition; }
			set { localPosition = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * (value - m_Parent.position); }
		}

		public Quaternion rotation {
			get { return m_Parent == null ? localRotation : m_Parent.rotation * localRotation; }
			set { localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		// Moves in the object's own axes.
		public void Translate(Vector3 translation)
		{
			position = position + rotation * translation;
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		public void LookAt(Transform target)
		{
			rotation = Quaternion.LookRotation(target.position - position, Vector3.up);
		}

		// A path of child names; inactive children are found too.
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string name in path.Split('/')) {
				t = t.m_Children.Find(c => c.gameObject.name == name);
				if (t == null) {
					return null;
				}
			}
			return t;
		}

		internal void Attach(Transform parent)
		{
			m_Parent?.m_Children.Remove(this);
			m_Parent = parent;
			parent?.m_Children.Add(this);
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition { get; set; }
		public Vector2 sizeDelta { get; set; }
	}

	public class SerializeField : Attribute
	{
	}

	// The frame loop's engine room: object lists, messages by name, destruction and scene loading.
	internal static class Engine
	{
		internal static readonly List<GameObject> s_Objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		internal static readonly List<Object> s_ToDestroy = new List<Object>();
		internal static string s_PendingScene;
		static readonly Dictionary<(Type, string), MethodInfo> s_Messages = new Dictionary<(Type, string), MethodInfo>();

		internal static void Send(MonoBehaviour b, string message)
		{
			Type t = b.GetType();
			if (!s_Messages.TryGetValue((t, message), out MethodInfo m)) {
				m = s_Messages[(t, message)] = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			}
			m?.Invoke(b, null);
		}

		internal static void Awake(MonoBehaviour b)
		{
			b.m_Awoken = true;
			Send(b, "Awake");
		}

		// Awake for each component that has become active in the hierarchy for the first time.
		internal static void Wake(GameObject go)
		{
			if (!go.activeInHierarchy) {
				return;
			}
			foreach (Component c in go.m_Components.ToArray()) {
				if (c is MonoBehaviour b && !b.m_Awoken && !b.m_Destroyed) {
					Awake(b);
				}
			}
			foreach (Transform child in go.transform.m_Children.ToArray()) {
				Wake(child.gameObject);
			}
		}

		internal static GameObject Copy(GameObject src, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name, src.transform is RectTransform) { tag = src.tag, m_Asset = true };
			go.SetActive(src.activeSelf);
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			if (src.transform is RectTransform r) {
				((RectTransform)go.transform).anchoredPosition = r.anchoredPosition;
				((RectTransform)go.transform).sizeDelta = r.sizeDelta;
			}
			foreach (Component c in src.m_Components) {
				if (c is Transform) {
					continue;
				}
				var copy = (Component)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, null);
				copy.gameObject = go;
				if (copy is MonoBehaviour b) {
					b.m_Awoken = b.m_Started = false;
					s_Behaviours.Add(b);
				}
				go.m_Components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in src.transform.m_Children) {
				GameObject c = Copy(child.gameObject, map);
				c.m_Asset = false;
				c.transform.Attach(go.transform);
			}
			return go;
		}

		static bool Live(MonoBehaviour b)
		{
			return !b.m_Destroyed && b.enabled && b.gameObject.activeInHierarchy;
		}

		static void Each(string message, Func<MonoBehaviour, bool> when)
		{
			foreach (MonoBehaviour b in s_Behaviours.ToArray()) {
				if (b.m_Started && Live(b) && when(b)) {
					Send(b, message);
				}
			}
		}

		// One frame: Start for new behaviours, the fixed steps due, Update, LateUpdate, OnPostRender,
		// then destruction and a pending scene load with the new scene's first frame.
		internal static void Frame()
		{
			Time.s_DeltaTime = Time.FRAME;
			Time.time += Time.FRAME;
			bool started = true;
			while (started) {
				started = false;
				foreach (MonoBehaviour b in s_Behaviours.ToArray()) {
					if (!b.m_Started && b.m_Awoken && Live(b)) {
						b.m_Started = started = true;
						Send(b, "Start");
					}
				}
			}
			while (Time.s_FixedTime + Time.fixedDeltaTime <= Time.time + 1e-6f) {
				Time.s_FixedTime += Time.fixedDeltaTime;
				Time.s_InFixed = true;
				Each("FixedUpdate", b => true);
				Time.s_InFixed = false;
			}
			Each("Update", b => true);
			Each("LateUpdate", b => true);
			Each("OnPostRender", b => b.GetComponent<Camera>() != null);
			Input.EndFrame();
			EndOfFrame();
		}

		internal static void EndOfFrame()
		{
			while (s_ToDestroy.Count > 0) {
				Object o = s_ToDestroy[0];
				s_ToDestroy.RemoveAt(0);
				if (!o.m_Destroyed) {
					Kill(o);
				}
			}
			if (s_PendingScene != null) {
				string scene = s_PendingScene;
				s_PendingScene = null;
				foreach (GameObject go in s_Objects.ToArray()) {
					if (go.transform.parent == null && !go.m_Asset && !go.m_Kept) {
						Kill(go);
					}
				}
				GameObject[] roots = Scenes.Build(scene);
				foreach (GameObject root in roots) {
					root.m_Asset = false;
				}
				foreach (GameObject root in roots) {
					Wake(root);
				}
				// The new scene's first frame: its Start methods run before the next touch reaches it.
				Frame();
			}
		}

		static void Kill(Object o)
		{
			o.m_Destroyed = true;
			if (o is GameObject go) {
				foreach (Transform child in go.transform.m_Children.ToArray()) {
					Kill(child.gameObject);
				}
				foreach (Component c in go.m_Components) {
					Kill(c);
				}
				go.transform.Attach(null);
				s_Objects.Remove(go);
			} else if (o is MonoBehaviour b) {
				if (b.m_Awoken) {
					Send(b, "OnDestroy");
				}
				s_Behaviours.Remove(b);
			}
		}
	}
}
