// Stand-in for the Unity 4 engine (the host of these scripts, not rebuilt): colliders and ray casts.
// Rays are cast against the boxes and spheres of the active, enabled colliders on the layers of
// the mask (a mesh collider, with no mesh here, is the unit box); triggers are hit, as in Unity 4.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
	}

	public static class LayerMask
	{
		public static string[] names = new string[32];
		public static string LayerToName(int layer) { return names[layer] ?? ""; }
	}

	public class Collider : Component
	{
		public bool enabled = true, isTrigger;

		public bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			float d = enabled ? Cast(ray, 0f) : -1f;
			hit = new RaycastHit { collider = d >= 0f && d <= distance ? this : null, distance = d, point = ray.GetPoint(d) };
			return hit.collider != null;
		}

		/// <summary>Distance along the ray to where it enters this collider grown by radius, or -1.</summary>
		internal virtual float Cast(Ray ray, float radius) { return -1f; }

		internal float CastBox(Ray ray, Vector3 center, Vector3 size, float radius)
		{
			Vector3 o = transform.InverseTransformPoint(ray.origin);
			Vector3 end = transform.InverseTransformPoint(ray.origin + ray.direction);
			Vector3 s = transform.lossyScale;
			float grow = radius / Mathf.Max(Mathf.Min(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)), 0.0001f);
			Bounds b = new Bounds(center, size + Vector3.one * (2f * grow));
			float d;
			if (b.Contains(o) || !b.IntersectRay(new Ray(o, end - o), out d))
				return -1f;
			return Vector3.Distance(ray.origin, transform.TransformPoint(o + (end - o).normalized * d));
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		internal override float Cast(Ray ray, float radius) { return CastBox(ray, center, size, radius); }
	}

	public class MeshCollider : Collider
	{
		/// <summary>
		/// Casts against a unit box at the local origin, scaled by the transform, because this stub
		/// holds no mesh; Unity casts against the collider's mesh.
		/// </summary>
		internal override float Cast(Ray ray, float radius) { return CastBox(ray, Vector3.zero, Vector3.one, radius); }
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		internal override float Cast(Ray ray, float grow)
		{
			Vector3 s = transform.lossyScale;
			float r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)) + grow;
			Vector3 oc = ray.origin - transform.position;
			float b = Vector3.Dot(oc, ray.direction), c = oc.sqrMagnitude - r * r;
			float disc = b * b - c;
			if (c <= 0f || b > 0f || disc < 0f)
				return -1f;
			return -b - Mathf.Sqrt(disc);
		}
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);

		public static RaycastHit[] SphereCastAll(Ray ray, float radius, float distance, int layerMask) { return Cast(ray, radius, distance, layerMask).ToArray(); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return SphereCast(ray, 0f, out hit, distance, layerMask);
		}
		public static bool SphereCast(Ray ray, float radius, out RaycastHit hit, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			hit = Cast(ray, radius, distance, layerMask).OrderBy(h => h.distance).FirstOrDefault();
			return hit.collider != null;
		}

		static IEnumerable<RaycastHit> Cast(Ray ray, float radius, float distance, int layerMask)
		{
			foreach (GameObject go in Engine.scene.ToList())
			{
				if ((layerMask & (1 << go.layer)) == 0 || !go.activeInHierarchy)
					continue;
				foreach (Collider c in go.components.OfType<Collider>())
				{
					if (!c.enabled || c.destroyed)
						continue;
					float d = c.Cast(ray, radius);
					if (d >= 0f && d <= distance)
						yield return new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d) };
				}
			}
		}
	}

	public static class Gizmos
	{
		public static Color color;
		/// <summary>
		/// Draws nothing in this stub; Unity draws a solid sphere gizmo in the scene view.
		/// </summary>
		public static void DrawSphere(Vector3 center, float radius) { }
	}
}
