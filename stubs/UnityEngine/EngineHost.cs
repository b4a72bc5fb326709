// Stand-in for the Unity engine (UnityEngine): the host-facing class, the frame loop, messages, coroutines, scene loading and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	// The only non-Unity public part of the stand-in engine: what the host drives it with.
	public static class EngineHost
	{
		public static TextWriter LogWriter = Console.Error;

		public static List<string> GuiLabels { get; } = new List<string>();
		public static List<string> GuiButtons { get; } = new List<string>();

		public static void RegisterScene(string name, Action build) { Engine.scenes[name] = build; }
		public static void Frame(float deltaTime) { Engine.Frame(deltaTime); }

		public static void SetKey(KeyCode key, bool held)
		{
			if (held) Input.keys.Add(key);
			else Input.keys.Remove(key);
		}

		public static void SetMouseButton(int button, bool held)
		{
			if (button >= 0 && button < 3) Input.mouse[button] = held;
		}
		public static void SetMousePosition(Vector3 position) { Input.mousePosition = position; }
		public static void SetAxis(string axis, float value) { Input.axes[axis] = value; }
		public static void PressGUIButton(string caption) { Engine.pressedCaption = caption; }
		public static void MarkAsset(GameObject prefab) { prefab.assetFlag = true; }
		public static void SetPrefsFile(string path) { PlayerPrefs.SetFile(path); }
		public static void SetPlatform(RuntimePlatform platform) { Application.platform = platform; }
		public static void SetEditor(bool isEditor) { Application.isEditor = isEditor; }
		// what a scene file holds and Unity's scripting interface only reads
		public static void SetLength(AnimationClip clip, float length) { clip.length = length; }
		public static void SetDuration(ParticleSystem particles, float duration) { particles.duration = duration; }

		public static IEnumerable<GameObject> SceneObjects()
		{
			return Engine.objects.Where(o => !o.destroyed && !o.IsAsset).ToList();
		}
	}

	internal static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static bool building, frameRunning, loading;
		internal static string pressedCaption, pendingLevel;
		internal static AsyncOperation pendingOp;
		static double fixedAccumulator;
		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> methodCache = new Dictionary<Type, Dictionary<string, MethodInfo>>();

		// ---- queries over the live scene

		// active scene objects (not assets), creation order
		internal static List<GameObject> LiveObjects()
		{
			var list = new List<GameObject>();
			foreach (GameObject go in objects)
				if (!go.destroyed && !go.IsAsset && go.activeInHierarchy) list.Add(go);
			return list;
		}

		internal static List<T> Live<T>() where T : Component
		{
			var list = new List<T>();
			foreach (GameObject go in LiveObjects())
				foreach (Component c in go.components)
					if (c is T && !c.destroyed) list.Add((T)c);
			return list;
		}

		// ---- messages

		internal static MethodInfo FindMethod(Type type, string name)
		{
			Dictionary<string, MethodInfo> byName;
			if (!methodCache.TryGetValue(type, out byName)) methodCache[type] = byName = new Dictionary<string, MethodInfo>();
			MethodInfo found;
			if (byName.TryGetValue(name, out found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) { found = m; break; }
			byName[name] = found;
			return found;
		}

		internal static void Send(MonoBehaviour mb, string name) { Send(mb, name, null, false); }

		// calls the message if the behaviour has it; an exception is logged, never passed on
		internal static void Send(MonoBehaviour mb, string name, object arg, bool hasArg)
		{
			MethodInfo m = FindMethod(mb.GetType(), name);
			if (m == null) return;
			try
			{
				object[] args = m.GetParameters().Length == 0 ? null : new object[] { hasArg ? arg : null };
				IEnumerator routine = m.Invoke(mb, args) as IEnumerator;
				if (routine != null) StartCoroutine(mb, routine, null);
			}
			catch (TargetInvocationException e) { LogException(e.InnerException); }
			catch (Exception e) { LogException(e); }
		}

		internal static void LogException(Exception e) { Debug.Write(LogType.Exception, e); }

		// as Unity's: no message reaches an inactive object
		internal static void SendMessage(GameObject go, string name, object arg, bool hasArg)
		{
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) Send((MonoBehaviour)c, name, arg, hasArg);
		}

		static void Broadcast(string name)
		{
			foreach (MonoBehaviour mb in Live<MonoBehaviour>())
				if (mb.started && mb.enabledField && !mb.destroyed && mb.go.activeInHierarchy) Send(mb, name);
		}

		// ---- life cycle

		internal static void AwakeComponent(Component c)
		{
			if (!c.awoken)
			{
				c.awoken = true;
				c.EngineAwake();
			}
			Behaviour b = c as Behaviour;
			if (b != null && b.enabledField && !b.enableSent && !b.destroyed && b.go.activeInHierarchy)
			{
				b.enableSent = true;
				b.EngineEnable();
			}
		}

		static void AwakeObject(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy) return;
				if (!c.destroyed) AwakeComponent(c);
			}
		}

		static void Activate(GameObject go)
		{
			AwakeObject(go);
			foreach (Transform child in go.transform.children.ToArray())
				if (child.go.activeField && go.activeInHierarchy) Activate(child.go);
		}

		static void Deactivate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				Behaviour b = c as Behaviour;
				if (b != null && b.enableSent)
				{
					b.enableSent = false;
					b.EngineDisable();
				}
			}
			StopCoroutines(go);
			foreach (Transform child in go.transform.children.ToArray())
				if (child.go.activeField) Deactivate(child.go);
		}

		internal static void ActiveChanged(GameObject go, bool wasActive)
		{
			bool now = go.activeInHierarchy;
			if (now == wasActive || building || go.destroyed || go.IsAsset) return;
			if (now) Activate(go);
			else Deactivate(go);
		}

		static void StopCoroutines(GameObject go)
		{
			foreach (Coroutine c in coroutines)
				if (ReferenceEquals(c.owner.go, go)) c.done = true;
		}

		/// <summary>
		/// Destruction happens at once here, with OnDisable and OnDestroy running inside the call.
		/// Unity's Object.Destroy waits until after the current Update loop, so other scripts there
		/// still see the object for the rest of the frame.
		/// </summary>
		internal static void Destroy(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.destroyed) return;
			GameObject go = obj as GameObject;
			Component comp = obj as Component;
			if (go != null) DestroyTree(go);
			else if (comp is Transform) Debug.LogError("Can't destroy Transform component of '" + comp.name + "'.");
			else if (comp != null)
			{
				Behaviour b = comp as Behaviour;
				if (b != null && b.enableSent)
				{
					b.enableSent = false;
					b.EngineDisable();
				}
				if (comp.awoken) comp.EngineDestroy();
				comp.destroyed = true;
				comp.go.components.RemoveAll(c => ReferenceEquals(c, comp));
				foreach (Coroutine c in coroutines)
					if (ReferenceEquals(c.owner, comp)) c.done = true;
			}
			else obj.destroyed = true;
		}

		static void DestroyTree(GameObject go)
		{
			if (go.activeInHierarchy && !go.IsAsset) Deactivate(go);
			DestroyNode(go);
			Transform p = go.transform.parentT;
			if ((object)p != null) p.children.RemoveAll(c => ReferenceEquals(c, go.transform));
		}

		static void DestroyNode(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (c.awoken && !c.destroyed) c.EngineDestroy();
			foreach (Component c in go.components) c.destroyed = true;
			StopCoroutines(go);
			go.destroyed = true;
			objects.RemoveAll(o => ReferenceEquals(o, go));
			foreach (Transform child in go.transform.children.ToArray()) DestroyNode(child.go);
		}

		// ---- coroutines

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (owner.destroyed || owner.go.IsAsset || !owner.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			if (c.done) return;
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { LogException(e); more = false; }
			if (c.done) return; // stopped while it ran
			if (!more)
			{
				c.done = true;
				foreach (Coroutine waiting in coroutines.ToArray())
					if (!waiting.done && ReferenceEquals(waiting.wait, c)) Step(waiting);
				return;
			}
			c.wait = c.routine.Current;
			c.yieldFrame = Time.frameCount;
			WaitForSeconds w = c.wait as WaitForSeconds;
			if (w != null) c.until = Time.now + w.seconds;
		}

		static bool Ready(Coroutine c)
		{
			if (c.yieldFrame >= Time.frameCount) return false;
			if (c.wait is WaitForSeconds) return Time.now + 1e-6 >= c.until;
			if (c.wait is Coroutine) return ((Coroutine)c.wait).done;
			if (c.wait is WWW) return ((WWW)c.wait).isDone;
			if (c.wait is AsyncOperation) return ((AsyncOperation)c.wait).isDone;
			return true;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done) continue;
				if (c.owner.destroyed || !c.owner.go.activeInHierarchy) c.done = true;
				else if (Ready(c)) Step(c);
			}
			coroutines.RemoveAll(c => c.done);
		}

		// ---- the frame

		internal static void Frame(float dt)
		{
			frameRunning = true;
			try
			{
				Time.frameCount++;
				Time.now += dt;
				Time.deltaTime = dt;
				RunStarts();
				fixedAccumulator += dt;
				float step = Time.fixedDeltaTime;
				// Fixed steps run until the accumulated time is used up, with no cap. Unity limits
				// how much time one frame can add to the fixed loop by Time.maximumDeltaTime, so
				// after a long frame it runs fewer FixedUpdate calls than this loop does.
				while (step > 0 && fixedAccumulator >= step - 1e-6)
				{
					fixedAccumulator -= step;
					Time.deltaTime = step;
					Broadcast("FixedUpdate");
					Physics.Step(step);
					step = Time.fixedDeltaTime;
				}
				Time.deltaTime = dt;
				RunStarts();
				Broadcast("Update");
				foreach (Component c in Live<Component>())
				{
					Behaviour b = c as Behaviour;
					if (b == null || b.enabledField) c.EngineUpdate(dt);
				}
				RunCoroutines();
				Broadcast("LateUpdate");
				EngineHost.GuiLabels.Clear();
				EngineHost.GuiButtons.Clear();
				// OnGUI runs once per frame here. Unity calls it at least twice per frame, for the
				// layout and repaint events, and once more for each input event.
				Broadcast("OnGUI");
				pressedCaption = null;
			}
			finally
			{
				frameRunning = false;
				Input.EndFrame();
			}
			LoadPending();
		}

		// Start once, before a behaviour's first Update
		static void RunStarts()
		{
			foreach (MonoBehaviour mb in Live<MonoBehaviour>())
			{
				if (mb.started || !mb.awoken || !mb.enabledField || mb.destroyed || !mb.go.activeInHierarchy) continue;
				mb.started = true;
				Send(mb, "Start");
			}
		}

		// ---- scenes

		internal static AsyncOperation RequestLoad(string name)
		{
			var op = new AsyncOperation();
			if (name == null || !scenes.ContainsKey(name))
			{
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				op.isDone = true;
				return op;
			}
			pendingLevel = name;
			pendingOp = op;
			if (!frameRunning && !loading) LoadPending();
			return op;
		}

		static void LoadPending()
		{
			while (pendingLevel != null)
			{
				string name = pendingLevel;
				AsyncOperation op = pendingOp;
				pendingLevel = null;
				loading = true;
				try
				{
					foreach (GameObject go in objects.ToArray())
						if (!go.destroyed && (object)go.transform.parentT == null) DestroyTree(go);
					Application.loadedLevelName = name;
					building = true;
					try { scenes[name](); }
					finally { building = false; }
					foreach (GameObject go in objects.ToArray())
						if (!go.destroyed && !go.IsAsset && go.activeInHierarchy) AwakeObject(go);
				}
				finally { loading = false; }
				op.isDone = true;
			}
		}

		// ---- Instantiate: copies a GameObject with children and components, references inside the copy point at the copies

		internal static Object Instantiate(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			if (ReferenceEquals(original, null) || original.destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original is Component ? ((Component)original).go : original as GameObject;
			if (source == null)
			{
				Object copy = original.ShallowCopy();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var pairs = new List<KeyValuePair<Component, Component>>();
			GameObject root = CloneTree(source, null, map, pairs);
			root.name = source.name + "(Clone)";
			foreach (var p in pairs) CopyFields(p.Key, p.Value, map);
			if (place)
			{
				root.transform.position = position;
				root.transform.rotation = rotation;
			}
			if (!building && root.activeInHierarchy) Activate(root);
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			var go = new GameObject(src.name) { tag = src.tag, layer = src.layer };
			go.activeField = src.activeField;
			map[src] = go;
			map[src.transform] = go.transform;
			Transform t = go.transform;
			t.lp = src.transform.lp;
			t.lr = src.transform.lr;
			t.ls = src.transform.ls;
			if (parent != null)
			{
				t.parentT = parent;
				parent.children.Add(t);
			}
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.go = go;
				if (c is Behaviour) ((Behaviour)copy).enabledField = ((Behaviour)c).enabledField;
				go.components.Add(copy);
				map[c] = copy;
				pairs.Add(new KeyValuePair<Component, Component>(c, copy));
			}
			foreach (Transform child in src.transform.children) CloneTree(child.go, t, map, pairs);
			return go;
		}

		const BindingFlags InstanceFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		// every instance field of the script's own classes (not the engine's base classes); events are not copied
		static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			// Every declared field is copied here, including private and non-serialized ones.
			// Unity's Instantiate copies only serialized fields (public ones and those marked
			// SerializeField), so the other fields of a Unity clone keep the values their
			// initializers give.
			for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(InstanceFields))
					if (!typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(dst, Remap(f.GetValue(src), map, 0));
		}

		// an Object of the copied tree becomes its copy; lists, arrays and [Serializable] classes are copied
		static object Remap(object value, Dictionary<object, object> map, int depth)
		{
			if (value == null || value is string || value.GetType().IsValueType) return value;
			object copy;
			if (value is Object) return map.TryGetValue(value, out copy) ? copy : value;
			if (depth > 10) return value;
			Type type = value.GetType();
			Array array = value as Array;
			if (array != null)
			{
				Array a = (Array)array.Clone();
				if (!type.GetElementType().IsValueType)
					for (int i = 0; i < a.Length; i++) a.SetValue(Remap(a.GetValue(i), map, depth + 1), i);
				return a;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value) list.Add(Remap(item, map, depth + 1));
				return list;
			}
			if (type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly != typeof(object).Assembly)
			{
				copy = RuntimeHelpers.GetUninitializedObject(type);
				for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(InstanceFields))
						f.SetValue(copy, Remap(f.GetValue(value), map, depth + 1));
				return copy;
			}
			return value;
		}
	}
}
