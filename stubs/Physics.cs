// Stand-in for the Unity engine's physics (Rigidbody, ConstantForce, Collider, BoxCollider,
// Collision, ContactPoint, Physics, RaycastHit, Camera): a plain stand-in that keeps the bodies'
// state and answers the queries; it moves nothing. Collisions come from the host (Engine.Hit).
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

	public class Rigidbody : Component
	{
		public float mass = 1f;
		public Vector3 velocity;
		public bool isKinematic;
		public bool useGravity = true;
		public RigidbodyConstraints constraints;

		/// <summary>Adds to the velocity by the mode; a kinematic body takes no force.</summary>
		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (isKinematic) return;
			if (mode == ForceMode.Force) velocity += force / mass * Engine.step;
			if (mode == ForceMode.Acceleration) velocity += force * Engine.step;
			if (mode == ForceMode.Impulse) velocity += force / mass;
			if (mode == ForceMode.VelocityChange) velocity += force;
		}
	}

	public class ConstantForce : Behaviour
	{
		public Vector3 force;
		public Vector3 torque;
	}

	public class Collider : Component
	{
		public bool isTrigger;
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		public Vector3 center;
		public override Bounds bounds { get { return new Bounds(transform.position, Vector3.Scale(size, transform.lossyScale)); } }
	}

	public struct ContactPoint
	{
		public Collider thisCollider;
		public Collider otherCollider;
	}

	public class Collision
	{
		public ContactPoint[] contacts;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		/// <summary>The nearest box collider of the scene that the ray meets within the distance.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit { distance = float.MaxValue };
			foreach (BoxCollider box in Object.FindObjectsOfType(typeof(BoxCollider)))
			{
				float t = Enter(ray, box.bounds);
				if (t >= 0f && t <= distance && t < hit.distance) hit = new RaycastHit { collider = box, distance = t };
			}
			return hit.collider != null;
		}

		static float Enter(Ray ray, Bounds b)
		{
			float near = float.MinValue, far = float.MaxValue;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] min = { b.min.x, b.min.y, b.min.z }, max = { b.max.x, b.max.y, b.max.z };
			for (int i = 0; i < 3; i++)
			{
				if (d[i] == 0f)
				{
					if (o[i] < min[i] || o[i] > max[i]) return -1f;
					continue;
				}
				float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
				near = System.Math.Max(near, System.Math.Min(t1, t2));
				far = System.Math.Min(far, System.Math.Max(t1, t2));
			}
			return near <= far && far >= 0f ? System.Math.Max(near, 0f) : -1f;
		}

		/// <summary>The colliders of active objects whose position lies within the radius.</summary>
		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return Object.FindObjectsOfType(typeof(Collider)).Cast<Collider>()
				.Where(c => Vector3.Distance(c.transform.position, position) <= radius).ToArray();
		}
	}

	public class Camera : Behaviour
	{
		/// <summary>Half the screen's height in world units.</summary>
		public float orthographicSize = 1f;

		/// <summary>An orthographic ray: the screen's centre is the camera's position.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			float unit = 2f * orthographicSize / Screen.height;
			Quaternion r = transform.rotation;
			Vector3 offset = r * Vector3.right * ((position.x - Screen.width / 2f) * unit) + r * Vector3.up * ((position.y - Screen.height / 2f) * unit);
			return new Ray(transform.position + offset, transform.forward);
		}
	}
}
