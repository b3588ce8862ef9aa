// Stand-in for the game engine's physics (UnityEngine): 3D and 2D colliders, Physics.Raycast
// against 3D colliders on a layer mask, and trigger contacts (OnTriggerEnter/Exit, OnTriggerEnter2D/Exit2D)
// between overlapping colliders, checked on every fixed step. There are no bodies and no forces.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Keeps 3D and 2D colliders in static lists; Raycast returns the nearest live collider whose
	/// layer is in the mask. Each Step gathers the overlapping pairs where at least one collider is
	/// a trigger, then messages both objects when a pair first appears or disappears.
	/// </summary>
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		internal bool Live => enabled && !m_Destroyed && gameObject.activeInHierarchy;
		public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
		internal virtual bool Raycast(Ray ray, out float distance) { distance = 0f; return false; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public override Bounds bounds
		{
			get
			{
				Vector3 e = size * 0.5f;
				Bounds b = new Bounds(transform.TransformPoint(center - e), Vector3.zero);
				for (int i = 1; i < 8; i++)
					b.Encapsulate(transform.TransformPoint(center + new Vector3((i & 1) != 0 ? e.x : -e.x, (i & 2) != 0 ? e.y : -e.y, (i & 4) != 0 ? e.z : -e.z)));
				return b;
			}
		}
		/// <summary>The ray is taken into the box's own space, where the box is axis-aligned.</summary>
		internal override bool Raycast(Ray ray, out float distance)
		{
			Vector3 o = transform.InverseTransformPoint(ray.origin) - center;
			Vector3 d = transform.InverseTransformVector(ray.direction);
			Vector3 e = size * 0.5f;
			float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-9f)
				{
					if (o[i] < -e[i] || o[i] > e[i]) { distance = 0f; return false; }
					continue;
				}
				float t1 = (-e[i] - o[i]) / d[i], t2 = (e[i] - o[i]) / d[i];
				tMin = Math.Max(tMin, Math.Min(t1, t2));
				tMax = Math.Min(tMax, Math.Max(t1, t2));
			}
			// A ray that starts inside the box hits it at distance 0, and so does the sphere test
			// below; Unity's Raycast does not detect a collider its ray starts in.
			distance = Math.Max(tMin, 0f);
			return tMax >= tMin && tMax >= 0f;
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); } }
		public override Bounds bounds => new Bounds(transform.TransformPoint(center), Vector3.one * WorldRadius * 2f);
		internal override bool Raycast(Ray ray, out float distance)
		{
			Vector3 c = transform.TransformPoint(center);
			float r = WorldRadius, along = Vector3.Dot(c - ray.origin, ray.direction);
			float d2 = (ray.origin + ray.direction * along - c).sqrMagnitude;
			distance = Math.Max(0f, along - (float)Math.Sqrt(Math.Max(0f, r * r - d2)));
			return d2 <= r * r && along + r >= 0f;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform => collider == null ? null : collider.transform;
	}

	public class Collider2D : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector2 offset;
		internal bool Live => enabled && !m_Destroyed && gameObject.activeInHierarchy;
		internal Vector2 WorldCenter => transform.TransformPoint(offset);
		internal Vector2 Scale { get { Vector3 s = transform.lossyScale; return new Vector2(Math.Abs(s.x), Math.Abs(s.y)); } }
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		internal float WorldRadius => radius * Math.Max(Scale.x, Scale.y);
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		internal Vector2 Axis(int i) => transform.rotation * (i == 0 ? Vector3.right : Vector3.up);
		internal Vector2 HalfSize => new Vector2(size.x * Scale.x, size.y * Scale.y) * 0.5f;
	}

	public static class Physics
	{
		public static bool queriesHitTriggers = true;
		static readonly List<Collider> s_Colliders = new List<Collider>();
		static readonly List<Collider2D> s_Colliders2D = new List<Collider2D>();
		static readonly Dictionary<(Component, Component), bool> s_Contacts = new Dictionary<(Component, Component), bool>();

		internal static void Reset() { s_Colliders.Clear(); s_Colliders2D.Clear(); s_Contacts.Clear(); }
		internal static void Track(Component c)
		{
			if (c is Collider c3) s_Colliders.Add(c3);
			else if (c is Collider2D c2) s_Colliders2D.Add(c2);
		}
		internal static void Untrack(Component c)
		{
			if (c is Collider c3) s_Colliders.Remove(c3);
			else if (c is Collider2D c2) s_Colliders2D.Remove(c2);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			bool hit = false;
			foreach (Collider c in s_Colliders.ToArray())
			{
				if (!c.Live || (layerMask & (1 << c.gameObject.layer)) == 0 || (c.isTrigger && !queriesHitTriggers)) continue;
				if (c.Raycast(ray, out float d) && d <= maxDistance && (!hit || d < hitInfo.distance))
				{
					hit = true;
					hitInfo = new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d) };
				}
			}
			return hit;
		}
		/// <summary>
		/// Leaving out the mask means every layer here (-1); Unity's overload uses
		/// DefaultRaycastLayers, which skips the Ignore Raycast layer.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) => Raycast(ray, out hitInfo, maxDistance, -1);

		/// <summary>Finds the contacts of this fixed step and sends enter and exit messages to both sides.</summary>
		internal static void Step()
		{
			var now = new HashSet<(Component, Component)>();
			var events = new List<(Component, Component, bool)>();
			Collider2D[] live2 = s_Colliders2D.FindAll(c => c.Live).ToArray();
			// A circle round each collider rules out most pairs before the exact test.
			Vector2[] centre = Array.ConvertAll(live2, c => c.WorldCenter);
			float[] reach = Array.ConvertAll(live2, c => c is CircleCollider2D cc ? cc.WorldRadius : ((BoxCollider2D)c).HalfSize.magnitude);
			for (int i = 0; i < live2.Length; i++)
				for (int j = i + 1; j < live2.Length; j++)
					if ((centre[i] - centre[j]).sqrMagnitude <= (reach[i] + reach[j]) * (reach[i] + reach[j])
						&& Pairs(live2[i], live2[j], live2[i].isTrigger || live2[j].isTrigger) && Overlap(live2[i], live2[j]))
						now.Add((live2[i], live2[j]));
			Collider[] live3 = s_Colliders.FindAll(c => c.Live).ToArray();
			// 3D pairs meet by world-axis bounding boxes, not by shape as in Unity, and no side
			// needs a Rigidbody, which Unity requires for trigger messages.
			for (int i = 0; i < live3.Length; i++)
				for (int j = i + 1; j < live3.Length; j++)
					if (Pairs(live3[i], live3[j], live3[i].isTrigger || live3[j].isTrigger) && live3[i].bounds.Intersects(live3[j].bounds))
						now.Add((live3[i], live3[j]));
			foreach (var p in now) if (!s_Contacts.ContainsKey(p)) events.Add((p.Item1, p.Item2, true));
			foreach (var p in s_Contacts.Keys) if (!now.Contains(p) && Alive(p.Item1) && Alive(p.Item2)) events.Add((p.Item1, p.Item2, false));
			s_Contacts.Clear();
			foreach (var p in now) s_Contacts[p] = true;
			foreach (var e in events)
			{
				bool is2D = e.Item1 is Collider2D;
				string msg = (e.Item3 ? "OnTriggerEnter" : "OnTriggerExit") + (is2D ? "2D" : "");
				Send(e.Item1, e.Item2, msg);
				Send(e.Item2, e.Item1, msg);
			}
		}

		static bool Alive(Component c) => c is Collider c3 ? c3.Live : ((Collider2D)c).Live;

		/// <summary>Parts of one object, or of an object and its children, move as one body and never meet.</summary>
		static bool Pairs(Component a, Component b, bool trigger)
		{
			// Unity skips pairs that share a Rigidbody, not pairs on one object or hierarchy.
			if (!trigger || a.gameObject == b.gameObject) return false;
			return !a.transform.IsChildOf(b.transform) && !b.transform.IsChildOf(a.transform);
		}

		static void Send(Component to, Component other, string msg)
		{
			if (!Alive(to) || !Alive(other)) return;
			foreach (Component c in to.gameObject.m_Components.ToArray())
				if (c is MonoBehaviour b) Engine.Invoke(b, msg, other);
		}

		static bool Overlap(Collider2D a, Collider2D b)
		{
			if (a is CircleCollider2D ca && b is CircleCollider2D cb)
			{
				float r = ca.WorldRadius + cb.WorldRadius;
				return (ca.WorldCenter - cb.WorldCenter).sqrMagnitude <= r * r;
			}
			if (a is BoxCollider2D ba && b is BoxCollider2D bb) return BoxBox(ba, bb);
			if (a is CircleCollider2D c1 && b is BoxCollider2D b1) return CircleBox(c1, b1);
			if (a is BoxCollider2D b2 && b is CircleCollider2D c2) return CircleBox(c2, b2);
			return false;
		}

		static bool CircleBox(CircleCollider2D c, BoxCollider2D b)
		{
			Vector2 d = c.WorldCenter - b.WorldCenter, h = b.HalfSize, closest = Vector2.zero;
			for (int i = 0; i < 2; i++)
			{
				Vector2 axis = b.Axis(i);
				closest += axis * Mathf.Clamp(Vector2.Dot(d, axis), -h[i], h[i]);
			}
			return (d - closest).sqrMagnitude <= c.WorldRadius * c.WorldRadius;
		}

		static bool BoxBox(BoxCollider2D a, BoxCollider2D b)
		{
			Vector2 d = b.WorldCenter - a.WorldCenter;
			foreach (BoxCollider2D owner in new[] { a, b })
				for (int i = 0; i < 2; i++)
				{
					Vector2 axis = owner.Axis(i);
					float ra = Extent(a, axis), rb = Extent(b, axis);
					if (Math.Abs(Vector2.Dot(d, axis)) > ra + rb) return false;
				}
			return true;
		}

		static float Extent(BoxCollider2D box, Vector2 axis)
		{
			Vector2 h = box.HalfSize;
			return Math.Abs(Vector2.Dot(box.Axis(0), axis)) * h.x + Math.Abs(Vector2.Dot(box.Axis(1), axis)) * h.y;
		}
	}
}
