// Stand-in for the Unity engine (UnityEngine): Ray, RaycastHit, Collider and BoxCollider (a ray meets a box collider).
namespace UnityEngine
{
	public struct Ray
	{
		Vector3 m_Direction;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; m_Direction = direction.normalized; }

		public Vector3 origin { get; set; }
		public Vector3 direction { get { return m_Direction; } set { m_Direction = value.normalized; } }
		public Vector3 GetPoint(float distance) => origin + m_Direction * distance;
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public float distance { get; set; }
		public Collider collider { get; set; }
		public Transform transform => collider?.transform;
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;

		/// <summary>
		/// Any collider other than a BoxCollider never reports a hit here; in Unity
		/// Collider.Raycast tests the collider's actual shape.
		/// </summary>
		public virtual bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			return false;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;

		public override bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			if (!enabled || !m_GameObject.activeInHierarchy) return false;
			// In the box's own space the ray keeps its parameter, so the slab test gives world distances.
			Vector3 a = transform.InverseTransformPoint(ray.origin), d = transform.InverseTransformPoint(ray.origin + ray.direction) - a;
			a -= center;
			float near = 0f, far = maxDistance;
			for (int i = 0; i < 3; i++)
			{
				float h = Mathf.Abs(size[i]) * 0.5f;
				if (Mathf.Abs(d[i]) < 1E-08f)
				{
					if (a[i] < -h || a[i] > h) return false;
					continue;
				}
				float t1 = (-h - a[i]) / d[i], t2 = (h - a[i]) / d[i];
				near = Mathf.Max(near, Mathf.Min(t1, t2));
				far = Mathf.Min(far, Mathf.Max(t1, t2));
				if (near > far) return false;
			}
			hitInfo = new RaycastHit { point = ray.GetPoint(near), distance = near, collider = this };
			return true;
		}
	}
}
