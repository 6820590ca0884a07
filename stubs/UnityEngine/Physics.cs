// Stand-in for the Unity engine: rigid bodies, colliders and trigger messages, one step each frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public float mass = 1;
		public bool useGravity = true;
		public Vector3 velocity;

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			// Only Force is scaled by deltaTime, and every mode divides by mass. Unity applies
			// Acceleration and VelocityChange without mass, so those two differ here, and
			// Acceleration also skips deltaTime.
			velocity = velocity + force / mass * (mode == ForceMode.Force ? Time.deltaTime : 1);
		}
		public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddForce(new Vector3(x, y, z), mode); }
	}

	// 盒子碰撞体: 边长随物体缩放
	public class Collider : Component
	{
		public bool isTrigger;

		internal Vector3 Half
		{
			get { Vector3 s = transform.lossyScale; return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) * 0.5f; }
		}
		internal virtual float Bottom { get { return transform.position.y - Half.y; } }
		internal virtual float Top { get { return transform.position.y + Half.y; } }
		internal bool Live
		{
			get { Vector3 s = transform.lossyScale; return Engine.Live(this) && s.x != 0 && s.y != 0 && s.z != 0; }
		}
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;

		internal float Radius { get { Vector3 h = Half; return radius * 2 * Math.Max(h.x, Math.Max(h.y, h.z)); } }
		internal override float Bottom { get { return transform.position.y - Radius; } }
		internal override float Top { get { return transform.position.y + Radius; } }
	}

	public static class Physics
	{
		static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
		internal static readonly HashSet<KeyValuePair<Collider, Collider>> contacts = new HashSet<KeyValuePair<Collider, Collider>>();

		static bool Overlap(Collider a, Collider b)
		{
			Vector3 pa = a.transform.position, pb = b.transform.position;
			var sa = a as SphereCollider;
			var sb = b as SphereCollider;
			if (sa != null && sb != null) return Vector3.Distance(pa, pb) < sa.Radius + sb.Radius;
			if (sa != null || sb != null)
			{
				SphereCollider s = sa ?? sb;
				Collider box = sa != null ? b : a;
				Vector3 c = s.transform.position, p = box.transform.position, h = box.Half;
				var nearest = new Vector3(Mathf.Clamp(c.x, p.x - h.x, p.x + h.x), Mathf.Clamp(c.y, p.y - h.y, p.y + h.y), Mathf.Clamp(c.z, p.z - h.z, p.z + h.z));
				return Vector3.Distance(c, nearest) < s.Radius;
			}
			Vector3 ha = a.Half, hb = b.Half;
			return Math.Abs(pa.x - pb.x) < ha.x + hb.x && Math.Abs(pa.y - pb.y) < ha.y + hb.y && Math.Abs(pa.z - pb.z) < ha.z + hb.z;
		}

		/// <summary>
		/// Solid colliders never push apart or send collision messages as they do in Unity. A
		/// falling body is only lifted onto the top of a solid collider without a Rigidbody, and
		/// only triggers send messages.
		/// </summary>
		internal static void Simulate()
		{
			List<Collider> colliders = Engine.objects.SelectMany(o => o.components.OfType<Collider>()).Where(c => c.Live).ToList();
			foreach (Rigidbody body in Engine.objects.SelectMany(o => o.components.OfType<Rigidbody>()).Where(Engine.Live).ToList())
			{
				if (body.useGravity) body.velocity = body.velocity + gravity * Time.deltaTime;
				body.transform.position = body.transform.position + body.velocity * Time.deltaTime;
				if (body.velocity.y > 0) continue;
				// 下落的物体停在没有刚体的实心碰撞体上
				foreach (Collider own in colliders.Where(c => c.gameObject == body.gameObject && !c.isTrigger))
					foreach (Collider ground in colliders.Where(c => !c.isTrigger && c.GetComponent<Rigidbody>() == null))
						if (Overlap(own, ground))
						{
							body.transform.position = body.transform.position + new Vector3(0, Math.Max(0, ground.Top - own.Bottom), 0);
							body.velocity = Vector3.zero;
						}
			}

			var now = new HashSet<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if (a.gameObject != b.gameObject && (a.isTrigger || b.isTrigger) && Overlap(a, b))
						now.Add(new KeyValuePair<Collider, Collider>(a, b));
				}
			foreach (var pair in now)
			{
				if (!contacts.Contains(pair)) Message(pair, "OnTriggerEnter");
				Message(pair, "OnTriggerStay");
			}
			foreach (var pair in contacts.Where(p => !now.Contains(p) && Engine.Live(p.Key) && Engine.Live(p.Value)).ToList()) Message(pair, "OnTriggerExit");
			contacts.Clear();
			contacts.UnionWith(now);
		}

		static void Message(KeyValuePair<Collider, Collider> pair, string message)
		{
			foreach (MonoBehaviour s in pair.Key.gameObject.components.OfType<MonoBehaviour>().ToList())
				if (s.awoken && Engine.Live(s)) Engine.Call(s, message, pair.Value);
			foreach (MonoBehaviour s in pair.Value.gameObject.components.OfType<MonoBehaviour>().ToList())
				if (s.awoken && Engine.Live(s)) Engine.Call(s, message, pair.Key);
		}
	}
}
