// Stand-in for the Unity 4 engine (UnityEngine.dll): scene objects, components and scripts' messages,
// with only the members that the game's scripts and the host example call. No renderer, no physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		internal bool destroyed;
		string objectName;

		public virtual string name {
			get { return objectName; }
			set { objectName = value; }
		}

		public static implicit operator bool (Object o) {
			return (object)o != null && !o.destroyed;
		}

		// Clones an object with its children and components; references inside the copy point at the copy.
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
			var map = new Dictionary<object, object>();
			GameObject copy = CloneTree(source, null, map);
			foreach (var pair in map.ToList()) {
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields((Component)pair.Key, (Component)pair.Value, map);
			}
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Awaken(copy);
			return original is Component ? (Object)map[original] : copy;
		}

		static GameObject CloneTree (GameObject source, Transform parent, Dictionary<object, object> map) {
			var copy = new GameObject(source.name);
			copy.activeSelf = source.activeSelf;
			copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components) {
				if (c is Transform)
					continue;
				Component made = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.Attach(made);
				map[c] = made;
			}
			foreach (Transform child in source.transform.children.ToList())
				CloneTree(child.gameObject, copy.transform, map);
			return copy;
		}

		/// <summary>
		/// Copies every instance field declared below Component and MonoBehaviour, private and
		/// non-serialized ones too, swapping any reference to a cloned object or component for its
		/// copy; Unity copies only serialized fields, so there a private field of a clone starts
		/// from its initializer instead.
		/// </summary>
		static void CopyFields (Component from, Component to, Dictionary<object, object> map) {
			for (Type t = from.GetType(); t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object value = f.GetValue(from);
					object mapped;
					if (value != null && map.TryGetValue(value, out mapped))
						value = mapped;
					f.SetValue(to, value);
				}
			}
		}

		public override string ToString () {
			return name;
		}
	}

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool activeSelf = true;
		Transform ownTransform;

		public GameObject (string name) {
			this.name = name;
			ownTransform = new Transform();
			Attach(ownTransform);
			Engine.objects.Add(this);
		}

		internal void Attach (Component c) {
			c.owner = this;
			components.Add(c);
		}

		public Transform transform {
			get { return ownTransform; }
		}

		internal bool activeInHierarchy {
			get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public bool active {
			get { return activeInHierarchy; }
			set { SetActive(value); }
		}

		public void SetActive (bool value) {
			if (activeSelf == value)
				return;
			activeSelf = value;
			if (value)
				Engine.Awaken(this);
			else
				Engine.StopTree(this);
		}

		public T AddComponent<T> () where T : Component {
			return (T)AddComponent(typeof(T));
		}

		// Like Unity's serializer, null public fields of serializable non-engine classes are created.
		public Component AddComponent (Type type) {
			Component c = (Component)Activator.CreateInstance(type, true);
			foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public)) {
				if (f.GetValue(c) != null)
					continue;
				if (f.FieldType.IsArray)
					f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
				else if (f.FieldType.IsClass && f.FieldType.IsSerializable && !typeof(Object).IsAssignableFrom(f.FieldType) && f.FieldType != typeof(string))
					f.SetValue(c, Activator.CreateInstance(f.FieldType, true));
			}
			Attach(c);
			if (!Engine.loading)
				Engine.Awaken(this);
			return c;
		}

		public T GetComponent<T> () where T : Component {
			return (T)GetComponent(typeof(T));
		}

		internal Component GetComponent (Type type) {
			return components.FirstOrDefault(c => type.IsInstanceOfType(c));
		}

		internal Component GetComponent (string type) {
			return components.FirstOrDefault(c => c.GetType().Name == type);
		}

		public Component[] GetComponentsInChildren (Type type) {
			var found = new List<Component>();
			Collect(this, type, found);
			return found.ToArray();
		}

		static void Collect (GameObject go, Type type, List<Component> found) {
			if (!go.activeSelf)
				return;
			found.AddRange(go.components.Where(c => type.IsInstanceOfType(c)));
			foreach (Transform child in go.transform.children)
				Collect(child.gameObject, type, found);
		}

		public AudioSource audio {
			get { return GetComponent<AudioSource>(); }
		}

		public Rigidbody rigidbody {
			get { return GetComponent<Rigidbody>(); }
		}

		public static GameObject Find (string name) {
			return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}
	}

	public class Component : Object {
		internal GameObject owner;

		public GameObject gameObject {
			get { return owner; }
		}

		public Transform transform {
			get { return owner.transform; }
		}

		public override string name {
			get { return owner.name; }
			set { owner.name = value; }
		}

		public bool active {
			get { return owner.active; }
			set { owner.active = value; }
		}

		public AudioSource audio {
			get { return owner.audio; }
		}

		public Rigidbody rigidbody {
			get { return owner.rigidbody; }
		}

		public T GetComponent<T> () where T : Component {
			return owner.GetComponent<T>();
		}

		public Component GetComponent (string type) {
			return owner.GetComponent(type);
		}
	}

	public class MonoBehaviour : Component {
		internal bool awoken, started, enabledNow;

		public static void print (object message) {
			Debug.Log(message);
		}

		/// <summary>
		/// Returns nothing, where Unity returns a Coroutine that another coroutine can yield to
		/// wait for it; as in Unity, the first step runs at once.
		/// </summary>
		public void StartCoroutine (IEnumerator routine) {
			var co = new Coroutine(this, routine);
			Engine.coroutines.Add(co);
			co.Step();
		}

		public void StartCoroutine (string methodName) {
			StartCoroutine(methodName, null);
		}

		// A method by name that returns an IEnumerator runs as a coroutine; one that returns nothing is simply called.
		public void StartCoroutine (string methodName, object value) {
			object result = Engine.Send(this, methodName, value);
			if (result is IEnumerator)
				StartCoroutine((IEnumerator)result);
		}

		public void Invoke (string methodName, float time) {
			Engine.invokes.Add(new KeyValuePair<float, Action>(Time.time + time, () => Engine.Send(this, methodName, null)));
		}
	}

	class Coroutine {
		internal MonoBehaviour owner;
		IEnumerator routine;
		object waitFor;
		float until;
		internal bool done;
		internal int frame;

		internal Coroutine (MonoBehaviour owner, IEnumerator routine) {
			this.owner = owner;
			this.routine = routine;
		}

		internal bool Ready () {
			if (waitFor is WaitForSeconds)
				return Time.time >= until;
			if (waitFor is WWW)
				return ((WWW)waitFor).isDone;
			return true;
		}

		internal void Step () {
			if (done || !routine.MoveNext()) {
				done = true;
				return;
			}
			frame = Engine.frame;
			waitFor = routine.Current;
			if (waitFor is WaitForSeconds)
				until = Time.time + ((WaitForSeconds)waitFor).seconds;
		}
	}

	public sealed class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public sealed class AddComponentMenu : Attribute {
		public AddComponentMenu (string menuName) {
		}
	}
}
