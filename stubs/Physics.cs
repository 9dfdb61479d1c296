// Stand-in for Unity's physics queries: Physics.Raycast and SphereCast against the scene's BoxColliders, and LayerMask.
// No movement or collision is simulated.
using System;

namespace UnityEngine
{
	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~4;
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		public static bool Raycast(Ray ray, out RaycastHit hit) { return Cast(ray, 0, float.PositiveInfinity, DefaultRaycastLayers, out hit); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask) { return Cast(ray, 0, distance, layerMask, out hit); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask) { return Cast(new Ray(origin, direction), 0, distance, layerMask, out hit); }
		public static bool SphereCast(Ray ray, float radius, out RaycastHit hit) { return Cast(ray, radius, float.PositiveInfinity, DefaultRaycastLayers, out hit); }

		// The nearest box the ray (widened by radius) enters; a ray that starts inside a box does not hit it.
		static bool Cast(Ray ray, float radius, float maxDistance, int layerMask, out RaycastHit hit)
		{
			hit = new RaycastHit();
			float best = maxDistance;
			Vector3 direction = ray.direction / ray.direction.magnitude;
			foreach (GameObject go in PlayerLoop.objects.ToArray())
			{
				if ((layerMask & (1 << go.layer)) == 0) continue;
				foreach (BoxCollider box in go.GetComponents<BoxCollider>())
				{
					Transform t = box.transform;
					Vector3 scale = t.lossyScale;
					Quaternion toLocal = t.rotation.inverse;
					Vector3 o = toLocal * (ray.origin - t.position), d = toLocal * direction;
					o = new Vector3(o.x / scale.x, o.y / scale.y, o.z / scale.z);
					d = new Vector3(d.x / scale.x, d.y / scale.y, d.z / scale.z);
					Vector3 half = box.size / 2 + new Vector3(radius / Math.Abs(scale.x), radius / Math.Abs(scale.y), radius / Math.Abs(scale.z));
					float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
					bool miss = false;
					for (int axis = 0; axis < 3; axis++)
					{
						float oa = axis == 0 ? o.x - box.center.x : axis == 1 ? o.y - box.center.y : o.z - box.center.z;
						float da = axis == 0 ? d.x : axis == 1 ? d.y : d.z;
						float ha = axis == 0 ? half.x : axis == 1 ? half.y : half.z;
						if (Math.Abs(da) < 1e-9f) { if (Math.Abs(oa) > ha) miss = true; continue; }
						float t1 = (-ha - oa) / da, t2 = (ha - oa) / da;
						enter = Math.Max(enter, Math.Min(t1, t2));
						exit = Math.Min(exit, Math.Max(t1, t2));
					}
					if (miss || enter > exit || enter < 0 || enter >= best) continue;
					best = enter;
					// For SphereCast, point is the sphere's centre at contact, not the surface
					// point Unity gives. The widened box also counts corner hits that a real
					// sphere would pass.
					hit = new RaycastHit { collider = box, distance = enter, point = ray.origin + direction * enter };
				}
			}
			return hit.collider != null;
		}
	}
}
