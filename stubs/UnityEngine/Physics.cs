// Stand-in for Unity's physics, plain: a Rigidbody moves by its velocity with gravity and drag; a
// non-trigger sphere is pushed out of non-trigger boxes and bounces; overlaps that involve a
// trigger call OnTriggerEnter once, then OnTriggerStay, on both objects; Raycast hits boxes on the
// mask's layers; a character controller is kept out of boxes. Boxes are axis-aligned; a
// CharacterController counts as a sphere at its center.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;
		public bool enabled = true;
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public class CharacterController : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
		public bool useGravity = true;
		public float drag;
		/// <summary>
		/// Share of the speed into a box that comes back from it.
		/// </summary>
		public float bounciness = 0.6f;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		static readonly HashSet<Tuple<Collider, Collider>> ignored = new HashSet<Tuple<Collider, Collider>>();
		static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

		internal static void Reset()
		{
			ignored.Clear();
			touching.Clear();
		}

		public static void IgnoreCollision(Collider a, Collider b, bool ignore = true)
		{
			if (ignore) { ignored.Add(Tuple.Create(a, b)); ignored.Add(Tuple.Create(b, a)); }
			else { ignored.Remove(Tuple.Create(a, b)); ignored.Remove(Tuple.Create(b, a)); }
		}

		static bool Live(Collider c) { return c.enabled && c.gameObject.activeInHierarchy; }

		static void Sphere(Collider c, out Vector3 center, out float radius)
		{
			Vector3 s = c.transform.lossyScale;
			float scale = Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
			SphereCollider sc = c as SphereCollider;
			CharacterController cc = c as CharacterController;
			center = c.transform.TransformPoint(sc != null ? sc.center : cc.center);
			radius = (sc != null ? sc.radius : cc.radius) * scale;
		}

		static void Box(BoxCollider b, out Vector3 min, out Vector3 max)
		{
			Vector3 c = b.transform.TransformPoint(b.center);
			Vector3 s = b.transform.lossyScale;
			Vector3 half = new Vector3(Math.Abs(b.size.x * s.x), Math.Abs(b.size.y * s.y), Math.Abs(b.size.z * s.z)) / 2;
			min = c - half;
			max = c + half;
		}

		static Vector3 Closest(Vector3 p, Vector3 min, Vector3 max)
		{
			return new Vector3(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y), Mathf.Clamp(p.z, min.z, max.z));
		}

		static bool Overlap(Collider a, Collider b)
		{
			BoxCollider ba = a as BoxCollider, bb = b as BoxCollider;
			Vector3 minA, maxA, minB, maxB, ca, cb;
			float ra, rb;
			if (ba != null && bb != null)
			{
				Box(ba, out minA, out maxA);
				Box(bb, out minB, out maxB);
				return minA.x <= maxB.x && maxA.x >= minB.x && minA.y <= maxB.y && maxA.y >= minB.y && minA.z <= maxB.z && maxA.z >= minB.z;
			}
			if (ba != null || bb != null)
			{
				Box(ba ?? bb, out minA, out maxA);
				Sphere(ba != null ? b : a, out ca, out ra);
				return (Closest(ca, minA, maxA) - ca).sqrMagnitude <= ra * ra;
			}
			Sphere(a, out ca, out ra);
			Sphere(b, out cb, out rb);
			return (ca - cb).sqrMagnitude <= (ra + rb) * (ra + rb);
		}

		internal static void Step(float dt)
		{
			List<Collider> colliders = Engine.Components<Collider>().Where(Live).ToList();
			List<BoxCollider> solidBoxes = colliders.OfType<BoxCollider>().Where(b => !b.isTrigger).ToList();

			foreach (Rigidbody rb in Engine.Components<Rigidbody>().ToList())
			{
				if (rb.isKinematic || !rb.gameObject.activeInHierarchy) continue;
				if (rb.useGravity) rb.velocity += gravity * dt;
				rb.velocity *= Math.Max(0, 1 - rb.drag * dt);
				rb.transform.position += rb.velocity * dt;

				SphereCollider sphere = rb.GetComponent<SphereCollider>();
				if (sphere == null || sphere.isTrigger || !Live(sphere)) continue;
				PushOut(sphere, solidBoxes, false, n =>
				{
					float into = Vector3.Dot(rb.velocity, n);
					if (into < 0)
						rb.velocity -= n * (into * (into < -1f ? 1 + rb.bounciness : 1));
				});
			}

			// A character controller does not walk through walls.
			foreach (CharacterController cc in colliders.OfType<CharacterController>().Where(c => !c.isTrigger))
				PushOut(cc, solidBoxes, true, null);

			HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					// No Rigidbody is needed for trigger messages here, whereas Unity sends them
					// only when at least one object in the pair has a Rigidbody or
					// CharacterController.
					if (!(a.isTrigger || b.isTrigger) || a.gameObject == b.gameObject || ignored.Contains(Tuple.Create(a, b))) continue;
					if (!Overlap(a, b)) continue;
					Tuple<Collider, Collider> pair = Tuple.Create(a, b);
					now.Add(pair);
					string message = touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter";
					if (a.destroyed || b.destroyed) continue;
					Engine.SendToObject(a.gameObject, message, b);
					if (a.destroyed || b.destroyed) continue;
					Engine.SendToObject(b.gameObject, message, a);
				}
			}
			// Pairs that stop overlapping are simply dropped, with no OnTriggerExit call, which
			// Unity would send.
			touching = now;
		}

		/// <summary>
		/// Moves the collider's object out of each solid box it overlaps (sideways only, if asked),
		/// and tells hit the box's normal.
		/// </summary>
		static void PushOut(Collider collider, List<BoxCollider> boxes, bool sideways, Action<Vector3> hit)
		{
			foreach (BoxCollider box in boxes)
			{
				if (box.gameObject == collider.gameObject || ignored.Contains(Tuple.Create(collider, (Collider)box))) continue;
				Vector3 c, min, max;
				float r;
				Sphere(collider, out c, out r);
				Box(box, out min, out max);
				Vector3 d = c - Closest(c, min, max);
				if (d.sqrMagnitude > r * r) continue;
				if (sideways && d.sqrMagnitude > 1e-10f)
				{
					d.y = 0;
					if (d.sqrMagnitude < 1e-10f) continue;
				}
				Vector3 n;
				float push;
				if (d.sqrMagnitude > 1e-10f)
				{
					n = d.normalized;
					push = r - d.magnitude;
				}
				else
				{
					// The center is inside: leave by the nearest face.
					float[] gaps = { c.x - min.x, max.x - c.x, c.y - min.y, max.y - c.y, c.z - min.z, max.z - c.z };
					if (sideways) gaps[2] = gaps[3] = float.MaxValue;
					int i = Array.IndexOf(gaps, gaps.Min());
					Vector3[] normals = { Vector3.left, Vector3.right, Vector3.down, Vector3.up, Vector3.back, Vector3.forward };
					n = normals[i];
					push = gaps[i] + r;
				}
				collider.transform.position += n * push;
				if (hit != null) hit(n);
			}
		}

		/// <summary>
		/// Hits the nearest non-trigger box on the mask's layers that the ray enters within maxDistance.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			bool hit = false;
			// Only box colliders can be hit, whereas Unity's Raycast tests every collider type.
			foreach (BoxCollider box in Engine.Components<BoxCollider>())
			{
				// Triggers are always skipped, whereas Unity's default settings let raycasts hit
				// trigger colliders.
				if (!Live(box) || box.isTrigger || ((1 << box.gameObject.layer) & layerMask) == 0) continue;
				Vector3 min, max;
				Box(box, out min, out max);
				float enter = 0, exit = maxDistance;
				Vector3 normal = Vector3.zero;
				bool miss = false;
				for (int axis = 0; axis < 3 && !miss; axis++)
				{
					float o = axis == 0 ? ray.origin.x : axis == 1 ? ray.origin.y : ray.origin.z;
					float d = axis == 0 ? ray.direction.x : axis == 1 ? ray.direction.y : ray.direction.z;
					float lo = axis == 0 ? min.x : axis == 1 ? min.y : min.z;
					float hi = axis == 0 ? max.x : axis == 1 ? max.y : max.z;
					if (Math.Abs(d) < 1e-8f)
					{
						miss = o < lo || o > hi;
						continue;
					}
					float t1 = (lo - o) / d, t2 = (hi - o) / d;
					Vector3 n = axis == 0 ? Vector3.right : axis == 1 ? Vector3.up : Vector3.forward;
					if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
					else n = -n;
					if (t1 > enter) { enter = t1; normal = n; }
					if (t2 < exit) exit = t2;
					miss = enter > exit;
				}
				if (miss || normal == Vector3.zero || (hit && enter >= hitInfo.distance)) continue;
				hit = true;
				hitInfo = new RaycastHit { point = ray.origin + ray.direction * enter, normal = normal, distance = enter, collider = box };
			}
			return hit;
		}
	}
}
