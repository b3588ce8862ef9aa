// Stand-in for the game engine's player loop (UnityEngine): the scene registry, the life cycle
// (Awake, OnEnable, Start, FixedUpdate, Update, coroutines, LateUpdate, OnDisable, OnDestroy),
// SendMessage, Instantiate and Destroy. The host drives it one fixed frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>Seconds of game time per frame at a time scale of 1.</summary>
		public static float FrameStep = 1f / 60f;
		/// <summary>Where Debug and the stand-ins write; the console unless the host changes it.</summary>
		public static TextWriter Out = Console.Out;
		/// <summary>Exceptions thrown by the game's code, logged and counted as the engine does.</summary>
		public static int ExceptionCount;

		internal static readonly List<GameObject> Objects = new List<GameObject>();
		static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<float, Object>> s_DestroyQueue = new List<KeyValuePair<float, Object>>();
		static readonly List<KeyValuePair<float, Action>> s_Later = new List<KeyValuePair<float, Action>>();
		static bool s_Loading;
		static int s_Frame;
		static readonly List<GameObject> s_Loaded = new List<GameObject>();

		/// <summary>Runs an answer from outside (a store, an ad network) at the start of the first frame after the delay, in real time.</summary>
		public static void Later(Action answer, float delay = 0f) { s_Later.Add(new KeyValuePair<float, Action>(Time.realtimeSinceStartup + delay, answer)); }

		/// <summary>Drops every object and resets time, input, physics and assets: a new start.</summary>
		public static void Reset()
		{
			foreach (GameObject g in Objects.ToArray())
			{
				g.m_Destroyed = true;
				foreach (Component c in g.m_Components) c.m_Destroyed = true;
			}
			Objects.Clear(); s_Behaviours.Clear(); s_Coroutines.Clear(); s_DestroyQueue.Clear(); s_Later.Clear(); s_Loaded.Clear();
			s_Loading = false; s_Frame = 0; ExceptionCount = 0;
			Time.Reset(); Input.SetTouches(); Physics.Reset(); Resources.Reset();
		}

		/// <summary>Objects built between BeginLoad and EndLoad wake together, as a loaded scene does.</summary>
		public static void BeginLoad() { s_Loading = true; }
		public static void EndLoad()
		{
			foreach (GameObject g in s_Loaded) if (!g.m_Destroyed) foreach (Component c in g.m_Components) FillSerialized(c, 0);
			s_Loaded.Clear();
			s_Loading = false;
			foreach (GameObject g in Objects.ToArray()) if (g.transform.m_Parent == null) RefreshActive(g);
		}

		/// <summary>Turns a built object into a prefab asset: outside the scene, never run, only copied.</summary>
		public static void MakeAsset(GameObject go)
		{
			foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
			{
				t.gameObject.m_IsAsset = true;
				Objects.Remove(t.gameObject);
				foreach (Component c in t.gameObject.m_Components) if (c is MonoBehaviour b) s_Behaviours.Remove(b);
			}
		}

		public static int FrameCount => s_Frame;

		/// <summary>One frame: fixed steps with physics, Start, Update, coroutines, LateUpdate, destruction.</summary>
		public static void Frame()
		{
			s_Frame++;
			Time.BeginFrame(FrameStep);
			Input.BeginFrame();
			foreach (var a in s_Later.ToArray())
			{
				if (a.Key > Time.realtimeSinceStartup) continue;
				s_Later.Remove(a);
				try { a.Value(); } catch (Exception e) { LogException(e); }
			}
			while (Time.fixedTime + Time.fixedDeltaTime <= Time.time)
			{
				Time.BeginFixed();
				foreach (MonoBehaviour b in Live()) { StartIfNeeded(b); if (Runs(b)) Invoke(b, "FixedUpdate"); }
				Time.EndFixed();
				Physics.Step();
			}
			foreach (MonoBehaviour b in Live()) StartIfNeeded(b);
			foreach (MonoBehaviour b in Live()) if (Runs(b) && b.m_Started) Invoke(b, "Update");
			StepCoroutines();
			foreach (MonoBehaviour b in Live()) if (Runs(b) && b.m_Started) Invoke(b, "LateUpdate");
			ProcessDestroyQueue();
		}

		public static void Run(float seconds)
		{
			int frames = Mathf.CeilToInt(seconds / FrameStep - 0.001f);
			for (int i = 0; i < frames; i++) Frame();
		}

		static MonoBehaviour[] Live() => s_Behaviours.ToArray();
		static bool Runs(MonoBehaviour b) => !b.m_Destroyed && b.enabled && b.m_GameObject.activeInHierarchy;
		static void StartIfNeeded(MonoBehaviour b)
		{
			if (b.m_Started || !Runs(b)) return;
			b.m_Started = true;
			MethodInfo m = Method(b.GetType(), "Start");
			if (m == null) return;
			object r = Call(m, b, null);
			if (r is IEnumerator e) StartCoroutine(b, e, null);
		}

		// ---------------------------------------------------------------- registry and life cycle

		internal static void Register(GameObject g)
		{
			Objects.Add(g);
			if (s_Loading) s_Loaded.Add(g);
			g.m_SeenActive = !s_Loading && g.activeInHierarchy;
		}

		internal static void Attach(GameObject g, Component c)
		{
			c.m_GameObject = g;
			g.m_Components.Add(c);
			if (c is MonoBehaviour b && !g.m_IsAsset) s_Behaviours.Add(b);
			Physics.Track(c);
		}

		internal static Component AddComponent(GameObject g, Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(g, c);
			// A particle system comes with its renderer, as the engine's RequireComponent adds it.
			if (c is ParticleSystem) Attach(g, new ParticleSystemRenderer());
			if (c is Behaviour b && !s_Loading && g.m_SeenActive) Wake(b);
			return c;
		}

		static void Wake(Behaviour b)
		{
			if (!b.m_Awoken)
			{
				b.m_Awoken = true;
				Invoke(b, "Awake");
			}
			if (b.enabled && !b.m_EnableCalled && b.m_GameObject.activeInHierarchy && !b.m_Destroyed)
			{
				b.m_EnableCalled = true;
				Invoke(b, "OnEnable");
			}
		}

		static void Sleep(Behaviour b)
		{
			if (b.m_EnableCalled)
			{
				b.m_EnableCalled = false;
				Invoke(b, "OnDisable");
			}
		}

		internal static void SetActive(GameObject g, bool value)
		{
			if (g.m_ActiveSelf == value) return;
			g.m_ActiveSelf = value;
			RefreshActive(g);
		}

		/// <summary>Runs Awake/OnEnable or OnDisable for every object below g whose activeInHierarchy changed.</summary>
		internal static void RefreshActive(GameObject g)
		{
			if (s_Loading || g.m_IsAsset) return;
			bool now = g.activeInHierarchy;
			if (now != g.m_SeenActive)
			{
				g.m_SeenActive = now;
				foreach (Component c in g.m_Components.ToArray())
				{
					if (!(c is Behaviour b)) { c.ActiveChanged(now); continue; }
					if (now)
					{
						if (!g.activeInHierarchy) break;
						Wake(b);
					}
					else
					{
						Sleep(b);
						if (b is MonoBehaviour mb) StopCoroutines(mb, x => true);
					}
				}
			}
			foreach (Transform ch in g.transform.m_Children.ToArray()) RefreshActive(ch.gameObject);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (s_Loading || b.m_GameObject == null || !b.m_GameObject.m_SeenActive) return;
			if (b.enabled) Wake(b); else Sleep(b);
		}

		internal static List<T> FindAll<T>(bool includeInactive)
		{
			List<T> r = new List<T>();
			foreach (GameObject g in Objects.ToArray())
			{
				if (g.m_Destroyed || (!includeInactive && !g.activeInHierarchy)) continue;
				if (g is T gt) r.Add(gt);
				foreach (Component c in g.m_Components) if (c is T t) r.Add(t);
			}
			return r;
		}

		// ---------------------------------------------------------------- destruction

		internal static void Destroy(Object obj, float t)
		{
			if (obj == null) return;
			s_DestroyQueue.Add(new KeyValuePair<float, Object>(Time.time + t, obj));
		}

		static void ProcessDestroyQueue()
		{
			foreach (var e in s_DestroyQueue.ToArray())
			{
				if (e.Key > Time.time) continue;
				s_DestroyQueue.Remove(e);
				DestroyNow(e.Value);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			// A Transform passed alone falls to the last branch and is only marked destroyed while
			// it stays in its object's component list, unlike Unity, which refuses to destroy a
			// Transform and logs an error.
			if (obj is GameObject g)
			{
				foreach (Transform ch in g.transform.m_Children.ToArray()) DestroyNow(ch.gameObject);
				foreach (Component c in g.m_Components.ToArray()) Finish(c);
				Transform p = g.transform.m_Parent;
				if (p != null) p.m_Children.Remove(g.transform);
				g.m_Destroyed = true;
				Objects.Remove(g);
			}
			else if (obj is Component c && !(c is Transform))
			{
				Finish(c);
				c.m_GameObject.m_Components.Remove(c);
			}
			else obj.m_Destroyed = true;
		}

		static void Finish(Component c)
		{
			if (c is Behaviour b)
			{
				Sleep(b);
				if (b.m_Awoken) Invoke(b, "OnDestroy");
			}
			if (c is MonoBehaviour mb) { StopCoroutines(mb, x => true); s_Behaviours.Remove(mb); }
			c.m_Destroyed = true;
			Physics.Untrack(c);
		}

		// ---------------------------------------------------------------- reflection calls

		static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();

		/// <summary>A method of that name declared on the type or any base, private ones included.</summary>
		internal static MethodInfo FindMethod(Type type, string name, bool withArgument)
		{
			MethodInfo best = null;
			for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					int n = m.GetParameters().Length;
					if (n > 1) continue;
					if (n == (withArgument ? 1 : 0)) return m;
					if (best == null) best = m;
				}
			}
			return best;
		}

		static MethodInfo Method(Type type, string name, int args = 0)
		{
			var key = (type, name, args);
			if (!s_Methods.TryGetValue(key, out MethodInfo m))
			{
				m = FindMethod(type, name, args == 1);
				if (m != null && m.GetParameters().Length != args) m = null;
				s_Methods[key] = m;
			}
			return m;
		}

		internal static object Call(MethodInfo m, object target, object[] args)
		{
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				LogException(e.InnerException ?? e);
				return null;
			}
			catch (ArgumentException e)
			{
				LogException(e);
				return null;
			}
		}

		internal static void LogException(Exception e)
		{
			ExceptionCount++;
			Out.WriteLine("[exception] " + e.GetType().Name + ": " + e.Message);
			Out.WriteLine(e.StackTrace);
		}

		/// <summary>Calls a message method such as Update or OnTriggerEnter2D if the behaviour has one.</summary>
		internal static void Invoke(Behaviour b, string name, object arg = null)
		{
			MethodInfo m = Method(b.GetType(), name, arg == null ? 0 : 1);
			if (m == null) return;
			object r = Call(m, b, arg == null ? null : new[] { arg });
			if (r is IEnumerator e && b is MonoBehaviour mb && mb.m_GameObject.activeInHierarchy) StartCoroutine(mb, e, null);
		}

		internal static void SendMessage(GameObject g, string name, object value, bool hasValue, SendMessageOptions options)
		{
			bool received = false;
			if (g.activeInHierarchy)
			{
				foreach (Component c in g.m_Components.ToArray())
				{
					if (!(c is MonoBehaviour b)) continue;
					MethodInfo m = FindMethod(b.GetType(), name, hasValue);
					if (m == null) continue;
					received = true;
					object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
					object r = Call(m, b, args);
					if (r is IEnumerator e) StartCoroutine(b, e, null);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		// ---------------------------------------------------------------- coroutines

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null || !owner.m_GameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { m_Owner = owner, m_Routine = routine, m_MethodName = methodName };
			s_Coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (Coroutine c in s_Coroutines.ToArray())
			{
				if (c.m_Owner == (object)owner && which(c))
				{
					c.m_Done = true;
					s_Coroutines.Remove(c);
				}
			}
		}

		static void Step(Coroutine c)
		{
			c.m_LastFrame = s_Frame;
			bool more;
			try
			{
				more = c.m_Routine.MoveNext();
			}
			catch (Exception e)
			{
				LogException(e);
				more = false;
			}
			if (c.m_Done) return;
			if (!more)
			{
				c.m_Done = true;
				s_Coroutines.Remove(c);
				return;
			}
			object y = c.m_Routine.Current;
			c.m_Wait = y;
			if (y is WaitForSeconds w) c.m_ResumeAt = Time.time + w.m_Seconds;
			else if (y is IEnumerator nested) c.m_Wait = StartCoroutine(c.m_Owner, nested, null);
		}

		static bool Ready(Coroutine c)
		{
			object y = c.m_Wait;
			if (y == null) return true;
			if (y is WaitForSeconds) return Time.time >= c.m_ResumeAt;
			if (y is Coroutine inner) return inner.m_Done;
			// Any other yielded value, a WaitForEndOfFrame or WaitForFixedUpdate among them,
			// counts as ready, so the routine resumes at the next frame's coroutine pass; Unity
			// instead resumes those after the frame has rendered or after the next fixed step.
			return true;
		}

		static void StepCoroutines()
		{
			foreach (Coroutine c in s_Coroutines.ToArray())
			{
				if (c.m_Done || c.m_LastFrame == s_Frame) continue;
				if (c.m_Owner.m_Destroyed || !c.m_Owner.m_GameObject.activeInHierarchy) continue;
				if (Ready(c)) Step(c);
			}
		}

		// ---------------------------------------------------------------- Instantiate

		internal static Object Clone(Object original, Transform parent, bool place, Vector3 position, Quaternion rotation)
		{
			if (original is GameObject go) return CloneTree(go, parent, place, position, rotation);
			if (original is Component comp)
			{
				GameObject copy = CloneTree(comp.m_GameObject, parent, place, position, rotation);
				return copy.m_Components[comp.m_GameObject.m_Components.IndexOf(comp)];
			}
			// Objects other than game objects and components get one shallow memberwise copy, so
			// arrays, lists and other reference fields stay shared with the original, unlike
			// Unity's Instantiate, which gives the clone its own copies of serialized fields.
			Object o = (Object)s_MemberwiseClone.Invoke(original, null);
			o.m_InstanceID = new Object().m_InstanceID;
			o.m_Destroyed = false;
			o.name = original.name + "(Clone)";
			return o;
		}

		static readonly MethodInfo s_MemberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		static GameObject CloneTree(GameObject original, Transform parent, bool place, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			var pairs = new List<KeyValuePair<Component, Component>>();
			GameObject root = CopyObject(original, null, map, pairs);
			root.name = original.name + "(Clone)";
			foreach (var p in pairs) CopyFields(p.Key, p.Value, map);
			Transform rt = root.transform;
			if (parent != null) rt.SetParent(parent, false);
			if (place) { rt.position = position; rt.rotation = rotation; }
			foreach (Transform t in root.GetComponentsInChildren<Transform>(true)) t.gameObject.m_SeenActive = false;
			RefreshActive(root);
			return root;
		}

		static GameObject CopyObject(GameObject src, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject dst = new GameObject(src.name) { tag = src.tag, layer = src.layer };
			dst.m_ActiveSelf = src.m_ActiveSelf;
			map[src] = dst;
			map[src.transform] = dst.transform;
			pairs.Add(new KeyValuePair<Component, Component>(src.transform, dst.transform));
			if (parent != null) { dst.transform.m_Parent = parent; parent.m_Children.Add(dst.transform); }
			foreach (Component c in src.m_Components)
			{
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				Attach(dst, n);
				map[c] = n;
				pairs.Add(new KeyValuePair<Component, Component>(c, n));
			}
			foreach (Transform ch in src.transform.m_Children) CopyObject(ch.gameObject, dst.transform, map, pairs);
			return dst;
		}

		/// <summary>
		/// A saved scene holds no nulls where the serializer writes values: strings, arrays, lists,
		/// curves and [Serializable] classes come back empty rather than null, as the editor saves them.
		/// </summary>
		static void FillSerialized(object o, int depth)
		{
			if (depth > 7) return;
			for (Type t = o.GetType(); t != null && t != typeof(object) && t.Assembly != s_EngineAssembly; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly || f.IsLiteral) continue;
					if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					Type ft = f.FieldType;
					object v = f.GetValue(o);
					if (v == null)
					{
						if (ft == typeof(string)) v = "";
						else if (ft.IsArray && ft.GetArrayRank() == 1) v = Array.CreateInstance(ft.GetElementType(), 0);
						else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) v = Activator.CreateInstance(ft);
						else if (ft == typeof(AnimationCurve)) v = new AnimationCurve();
						else if (Serialized(ft)) v = Activator.CreateInstance(ft, true);
						if (v != null) f.SetValue(o, v);
					}
					else if (Serialized(ft) && !ft.IsValueType) FillSerialized(v, depth + 1);
					else if (v is IList l && !(v is Array a && a.GetType().GetElementType().IsValueType))
						foreach (object e in l) if (e != null && Serialized(e.GetType()) && !e.GetType().IsValueType) FillSerialized(e, depth + 1);
				}
			}
		}

		static bool Serialized(Type t) => t.IsClass && !t.IsAbstract && t.IsSerializable && !typeof(Object).IsAssignableFrom(t)
			&& t.Assembly != typeof(object).Assembly && t.Assembly != s_EngineAssembly && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;

		static readonly object Skip = new object();
		static readonly Assembly s_EngineAssembly = typeof(Engine).Assembly;

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			for (Type t = src.GetType(); t != null && t != typeof(object); t = t.BaseType)
			{
				bool engineType = t.Assembly == s_EngineAssembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly || f.IsLiteral) continue;
					if (!engineType && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					object v = CopyValue(f.GetValue(src), f.FieldType, map, engineType);
					if (v != Skip) f.SetValue(dst, v);
				}
			}
		}

		static object CopyValue(object v, Type declared, Dictionary<Object, Object> map, bool engineType)
		{
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string) return v;
			if (v is Delegate || v is IEnumerator) return engineType ? v : Skip;
			if (t.IsArray)
			{
				Array a = (Array)v;
				if (a.Rank != 1) return Skip;
				Array n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
				{
					object e = CopyValue(a.GetValue(i), t.GetElementType(), map, engineType);
					n.SetValue(e == Skip ? null : e, i);
				}
				return n;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList l = (IList)v, n = (IList)Activator.CreateInstance(t);
				foreach (object e in l) { object c = CopyValue(e, t.GetGenericArguments()[0], map, engineType); n.Add(c == Skip ? null : c); }
				return n;
			}
			if (t.Assembly == s_EngineAssembly && t.IsValueType) return v;
			if (t.IsSerializable && t.Assembly != typeof(object).Assembly)
			{
				object n = RuntimeHelpers.GetUninitializedObject(t);
				ConstructorInfo ctor = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				if (ctor != null) ctor.Invoke(n, null);
				CopyFields(v, n, map);
				return n;
			}
			if (engineType) return v;
			return Skip;
		}
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Routine;
		internal string m_MethodName;
		internal object m_Wait;
		internal float m_ResumeAt;
		internal int m_LastFrame;
		internal bool m_Done;
	}

	/// <summary>Waits in scaled game time.</summary>
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}
}
