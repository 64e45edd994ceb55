// Stand-in for the Unity engine: colliders as spheres of their radius, trigger messages and raycasts; no dynamics.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		[SerializeField] bool m_Enabled = true;
		public bool isTrigger;
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		internal virtual float Radius { get { return 0.5f; } }
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		internal override float Radius { get { return radius; } }
	}

	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f;
		public float height = 2f;
		/// <summary>
		/// The height is not used here, so a capsule acts as a sphere of its radius; Unity collides
		/// with the full capsule shape.
		/// </summary>
		internal override float Radius { get { return radius; } }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static List<Collider> Enabled()
		{
			return UnityPlayer.LiveObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToList();
		}

		// After each Update: a trigger that starts or stops overlapping another collider of another body
		// sends OnTriggerEnter or OnTriggerExit to the scripts of both objects.
		internal static void UpdateTriggers()
		{
			List<Collider> all = Enabled();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					// Any enabled trigger overlap counts here, with no Rigidbody needed; Unity
					// sends trigger messages only when at least one of the two colliders has a
					// Rigidbody.
					if ((a.isTrigger || b.isTrigger) && a.transform.root != b.transform.root
						&& Vector3.Distance(a.transform.position, b.transform.position) <= a.Radius + b.Radius)
						now.Add((a, b));
				}
			var before = touching;
			touching = now;
			foreach (var pair in now.Where(p => !before.Contains(p))) Send("OnTriggerEnter", pair);
			foreach (var pair in before.Where(p => !now.Contains(p) && all.Contains(p.Item1) && all.Contains(p.Item2))) Send("OnTriggerExit", pair);
		}

		static void Send(string message, (Collider a, Collider b) pair)
		{
			foreach (MonoBehaviour mb in pair.a.gameObject.GetComponents<MonoBehaviour>()) if (mb) UnityPlayer.Call(mb, message, pair.b);
			foreach (MonoBehaviour mb in pair.b.gameObject.GetComponents<MonoBehaviour>()) if (mb) UnityPlayer.Call(mb, message, pair.a);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction) { RaycastHit hit; return Raycast(origin, direction, out hit, Mathf.Infinity); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) { return Raycast(origin, direction, out hitInfo, Mathf.Infinity); }

		// The nearest enabled collider on the ray within maxDistance; one that holds the origin is not hit.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = maxDistance;
			foreach (Collider c in Enabled())
			{
				Vector3 oc = origin - c.transform.position;
				float r = c.Radius, b = Vector3.Dot(oc, d), disc = b * b - (oc.sqrMagnitude - r * r);
				if (oc.sqrMagnitude <= r * r || disc < 0) continue;
				float t = -b - Mathf.Sqrt(disc);
				if (t < 0 || t > best) continue;
				best = t;
				hitInfo = new RaycastHit { collider = c, point = origin + d * t, distance = t };
			}
			return hitInfo.collider != null;
		}
	}
}
