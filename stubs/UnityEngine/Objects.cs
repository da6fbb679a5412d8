// Stand-in for the Unity engine, not the engine itself: scene objects, components and behaviours,
// only with the members that src/ and the other stand-ins call. Host.cs runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		// A destroyed object counts as null, as in the engine.
		public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
		public static bool operator ==(Object a, Object b) => (a || b) ? ReferenceEquals(a, b) : true;
		public static bool operator !=(Object a, Object b) => !(a == b);

		/// <summary>
		/// Only a GameObject can be copied here, so passing a component throws an invalid cast,
		/// whereas Unity clones the component's whole object and returns the matching component of
		/// the copy.
		/// </summary>
		public static Object Instantiate(Object original) => ((GameObject)original).CloneTree(null);

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = ((GameObject)original).CloneTree(null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);

		public static void Destroy(Object obj) => Destroy(obj, 0f);

		/// <summary>Takes effect at the end of the frame in which t seconds have passed.</summary>
		public static void Destroy(Object obj, float t)
		{
			if (obj) Host.destroys.Add((obj, Time.now + t));
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject go in Host.objects.ToArray())
				if (go.activeInHierarchy && go.GetComponent<T>() is T found) return found;
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool active = true;

		public string tag = "Untagged";
		public Transform transform { get; }
		public GameObject gameObject => this;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Host.objects.Add(this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public bool CompareTag(string t) => tag == t;

		/// <summary>Deactivating calls OnDisable and stops the coroutines of the behaviours below;
		/// activating leaves OnEnable (and a first Awake and Start) to the next frame.</summary>
		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			active = value;
			if (was && !activeInHierarchy) Host.Deactivated(this);
		}

		public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());

		internal Component Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			Host.FillSerializedDefaults(c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T found && !c.destroyed) return found;
			return default;
		}

		public T[] GetComponents<T>()
		{
			var found = new List<T>();
			foreach (Component c in components)
				if (c is T t && !c.destroyed) found.Add(t);
			return found.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : default;
		}

		public T[] GetComponentsInChildren<T>()
		{
			var found = new List<T>();
			Collect(found);
			return found.ToArray();
		}

		void Collect<T>(List<T> found)
		{
			if (!activeInHierarchy) return;
			found.AddRange(GetComponents<T>());
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.Collect(found);
		}

		/// <summary>Calls the named method, at any visibility, on every MonoBehaviour here.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			if (!activeInHierarchy) return;
			bool received = false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed)
					received |= Host.Message(mb, methodName, value == null ? new object[0] : new[] { value });
			// Unity reports a missing receiver as an error by default; this stub writes a plain
			// log line instead.
			if (!received) Debug.Log("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name) =>
			Host.objects.Find(go => go.name == name && go.activeInHierarchy);

		public static GameObject FindGameObjectWithTag(string tag) =>
			Host.objects.Find(go => go.tag == tag && go.activeInHierarchy);

		public static GameObject[] FindGameObjectsWithTag(string tag) =>
			Host.objects.FindAll(go => go.tag == tag && go.activeInHierarchy).ToArray();

		internal GameObject CloneTree(Transform parent)
		{
			var copy = new GameObject(parent == null ? name + "(Clone)" : name) { tag = tag, active = active };
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.rotation = transform.rotation;
			copy.transform.localScale = transform.localScale;
			foreach (Component c in components)
				if (!(c is Transform) && !c.destroyed) copy.components.Add(c.CloneFor(copy));
			foreach (Transform child in transform.children)
				child.gameObject.CloneTree(copy.transform);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }

		public bool CompareTag(string t) => gameObject.CompareTag(t);
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
		public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);

		internal virtual Component CloneFor(GameObject owner)
		{
			// A shallow member copy, so fields that point at objects in the original tree still
			// point there, whereas Unity's Instantiate redirects references inside the cloned
			// hierarchy to their clones.
			var c = (Component)MemberwiseClone();
			c.gameObject = owner;
			return c;
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get => isEnabled;
			set
			{
				isEnabled = value;
				if (!value && this is MonoBehaviour mb) Host.Disable(mb);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, onEnableCalled;

		internal override Component CloneFor(GameObject owner)
		{
			var c = (MonoBehaviour)base.CloneFor(owner);
			c.awoken = c.started = c.onEnableCalled = false;
			return c;
		}

		/// <summary>Runs the routine up to its first yield now; it stops when this object goes
		/// inactive or is destroyed, not when this behaviour is disabled.</summary>
		public Coroutine StartCoroutine(IEnumerator routine) => Host.StartRoutine(this, routine);

		public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);

		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Host.FindMethod(GetType(), methodName, value == null ? 0 : 1);
			return Host.StartRoutine(this, (IEnumerator)m.Invoke(this, value == null ? null : new[] { value }), methodName);
		}

		/// <summary>Stops only the coroutines started with this method name.</summary>
		public void StopCoroutine(string methodName) =>
			Host.coroutines.RemoveAll(c => ReferenceEquals(c.owner, this) && c.method == methodName);

		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			Host.invokes.Add(new Host.Invoke { owner = this, method = methodName, next = Time.now + time, rate = repeatRate });

		public void CancelInvoke(string methodName) =>
			Host.invokes.RemoveAll(i => ReferenceEquals(i.owner, this) && i.method == methodName);
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string method;
		internal double resumeAt;
		internal int frame;
		internal bool endOfFrame;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame { }

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		/// <summary>The parent's position plus localPosition; parents do not rotate or scale children here.</summary>
		public Vector3 position
		{
			get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
			set => localPosition = parentTransform == null ? value : value - parentTransform.position;
		}

		public Vector3 eulerAngles
		{
			get => rotation.eulerAngles;
			set => rotation = Quaternion.Euler(value.x, value.y, value.z);
		}

		public Vector3 forward => rotation * Vector3.forward;

		/// <summary>Keeps the world position, as the engine does.</summary>
		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 world = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = world;
			}
		}

		/// <summary>
		/// Matches only a direct child by its exact name; Unity's Transform.Find also accepts a
		/// slash-separated path to deeper descendants.
		/// </summary>
		public Transform Find(string name) => children.Find(c => c.name == name);
		public Transform FindChild(string name) => Find(name);

		public void LookAt(Transform target) => LookAt(target.position);

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 direction = worldPosition - position;
			if (direction.magnitude > 0f) rotation = Quaternion.LookRotation(direction);
		}

		public void Rotate(float xAngle, float yAngle, float zAngle) => rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle);

		public void Translate(float x, float y, float z) => position = position + rotation * new Vector3(x, y, z);
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		/// <summary>
		/// The type argument is ignored, so AddComponent adds nothing extra here, while Unity also
		/// adds the required component.
		/// </summary>
		public RequireComponent(Type requiredComponent) { }
	}
}
