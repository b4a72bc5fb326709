// Stand-in for the Unity engine (UnityEngine): Object, GameObject, Component, Behaviour, MonoBehaviour, Transform, yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		internal string nameField = "";
		internal bool destroyed;

		public virtual string name { get { return nameField; } set { nameField = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		// a destroyed object equals null, as in Unity
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		public override bool Equals(object other) { return (other == null || other is Object) && this == (Object)other; }
		public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		internal Object ShallowCopy() { return (Object)MemberwiseClone(); }

		public static Object Instantiate(Object original) { return Engine.Instantiate(original, false, Vector3.zero, Quaternion.identity); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Instantiate(original, true, position, rotation);
		}

		public static void Destroy(Object obj) { Engine.Destroy(obj); }

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Engine.LiveObjects())
			{
				if (type.IsInstanceOfType(go)) return go;
				foreach (Component c in go.components)
					if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			}
			return null;
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeField = true;
		internal bool assetFlag;
		readonly Transform t;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			t = new Transform();
			t.go = this;
			components.Add(t);
			Engine.objects.Add(this);
		}

		/// <summary>
		/// Any string is accepted as a tag in this stub, unlike Unity, which throws when the tag is
		/// not defined.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public Transform transform { get { return t; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeField; } }

		public bool activeInHierarchy
		{
			get { return activeField && (t.parentT == null || t.parentT.go.activeInHierarchy); }
		}

		// a prefab (or a part of one), marked by the host
		internal bool IsAsset { get { return assetFlag || (t.parentT != null && t.parentT.go.IsAsset); } }

		public void SetActive(bool value)
		{
			if (activeField == value) return;
			bool was = activeInHierarchy;
			activeField = value;
			Engine.ActiveChanged(this, was);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			components.Add(c);
			if (!Engine.building && !IsAsset && activeInHierarchy) Engine.AwakeComponent(c);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		/// <summary>
		/// Names match only as a whole here, while Unity's GameObject.Find also takes a
		/// slash-separated hierarchy path.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.LiveObjects())
				if (go.name == name) return go;
			return null;
		}

		public void SendMessage(string methodName) { Engine.SendMessage(this, methodName, null, false); }
		public void SendMessage(string methodName, object value) { Engine.SendMessage(this, methodName, value, true); }

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
	}

	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }

		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }

		public Rigidbody rigidbody { get { return go.rigidbody; } }
		public Collider collider { get { return go.collider; } }
		public Renderer renderer { get { return go.renderer; } }
		public Animation animation { get { return go.animation; } }
		public Light light { get { return go.light; } }
		public ParticleSystem particleSystem { get { return go.particleSystem; } }

		// engine hooks
		internal virtual void EngineAwake() { }
		internal virtual void EngineDestroy() { }
		internal virtual void EngineUpdate(float dt) { }
	}

	public class Behaviour : Component
	{
		internal bool enabledField = true;
		internal bool enableSent;

		public bool enabled
		{
			get { return enabledField; }
			set
			{
				if (enabledField == value) return;
				enabledField = value;
				if (!awoken || destroyed || go.IsAsset || !go.activeInHierarchy) return;
				if (value && !enableSent) { enableSent = true; EngineEnable(); }
				else if (!value && enableSent) { enableSent = false; EngineDisable(); }
			}
		}

		internal virtual void EngineEnable() { }
		internal virtual void EngineDisable() { }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		internal override void EngineAwake() { Engine.Send(this, "Awake"); }
		internal override void EngineEnable() { Engine.Send(this, "OnEnable"); }
		internal override void EngineDisable() { Engine.Send(this, "OnDisable"); }
		internal override void EngineDestroy() { Engine.Send(this, "OnDestroy"); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }

		public Coroutine StartCoroutine(string methodName)
		{
			var m = Engine.FindMethod(GetType(), methodName);
			IEnumerator routine = null;
			if (m != null && m.GetParameters().Length == 0) routine = m.Invoke(this, null) as IEnumerator;
			if (routine == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return Engine.StartCoroutine(this, routine, methodName);
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in Engine.coroutines)
				if (ReferenceEquals(c.owner, this) && c.methodName == methodName) c.done = true;
		}
	}

	public class Transform : Component
	{
		internal Vector3 lp;
		internal Quaternion lr = Quaternion.identity;
		internal Vector3 ls = Vector3.one;
		internal Transform parentT;
		internal List<Transform> children = new List<Transform>();

		internal Transform() { }

		public Transform parent { get { return parentT; } set { SetParent(value); } }

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Quaternion localRotation { get { return lr; } set { lr = value.IsZero ? Quaternion.identity : value; } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }
		public Vector3 localEulerAngles { get { return lr.eulerAngles; } set { lr = Quaternion.Euler(value); } }

		public Vector3 position
		{
			get { return parentT == null ? lp : parentT.TransformPoint(lp); }
			set { lp = parentT == null ? value : parentT.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentT == null ? lr : parentT.rotation * lr; }
			set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale { get { return parentT == null ? ls : Vector3.Scale(parentT.lossyScale, ls); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		public Vector3 TransformPoint(Vector3 point)
		{
			Vector3 v = lp + lr * Vector3.Scale(ls, point);
			return parentT == null ? v : parentT.TransformPoint(v);
		}

		/// <summary>
		/// Internal in this stub, while Unity's Transform.InverseTransformPoint is public.
		/// </summary>
		internal Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 v = parentT == null ? point : parentT.InverseTransformPoint(point);
			v = Quaternion.Inverse(lr) * (v - lp);
			return new Vector3(Div(v.x, ls.x), Div(v.y, ls.y), Div(v.z, ls.z));
		}

		static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

		// keeps the world pose
		void SetParent(Transform p)
		{
			if (ReferenceEquals(p, parentT) || (object)p != null && p.destroyed) return;
			for (Transform a = p; a != null; a = a.parentT)
				if (ReferenceEquals(a, this)) return;
			bool was = go.activeInHierarchy;
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			if (parentT != null) parentT.children.RemoveAll(c => ReferenceEquals(c, this));
			parentT = p;
			if (p != null) p.children.Add(this);
			position = pos;
			rotation = rot;
			ls = p == null ? scale : new Vector3(Div(scale.x, p.lossyScale.x), Div(scale.y, p.lossyScale.y), Div(scale.z, p.lossyScale.z));
			Engine.ActiveChanged(go, was);
		}
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal bool done;
		internal object wait;
		internal int yieldFrame;
		internal double until;

		internal Coroutine() { }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal AsyncOperation() { }

		public bool isDone { get; internal set; }
	}
}
