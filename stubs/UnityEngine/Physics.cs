// Stands in for the Unity engine: box colliders, triggers, rays, the character controller and rigid bodies.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>A box: center and size in the object's space, scaled with it; its rotation is ignored.</summary>
	public class Collider : Component
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public bool isTrigger;
		public bool enabled = true;

		internal Vector3 Min => transform.TransformPoint(center) - Extents;
		internal Vector3 Max => transform.TransformPoint(center) + Extents;

		Vector3 Extents
		{
			get
			{
				Vector3 scaled = Vector3.Scale(size, transform.lossyScale) / 2;
				return new Vector3(Math.Abs(scaled.x), Math.Abs(scaled.y), Math.Abs(scaled.z));
			}
		}

		internal static bool Overlap(Vector3 min, Vector3 max, Vector3 otherMin, Vector3 otherMax)
		{
			return min.x <= otherMax.x && max.x >= otherMin.x && min.y <= otherMax.y && max.y >= otherMin.y && min.z <= otherMax.z && max.z >= otherMin.z;
		}
	}

	public class CharacterController : Collider
	{
		bool grounded;

		/// <summary>Whether the last Move ended resting on a solid collider.</summary>
		public bool isGrounded => grounded;

		/// <summary>Moves the object, but not into a solid collider: down onto one it stops on it, sideways against one it stops.</summary>
		public void Move(Vector3 motion)
		{
			float bottom = Min.y;
			Vector3 target = transform.position + motion;
			grounded = false;
			if (motion.y <= 0)
				foreach (Collider floor in Physics.Solid())
				{
					Vector3 min = Min + motion, max = Max + motion, floorMin = floor.Min, floorMax = floor.Max;
					bool under = min.x <= floorMax.x && max.x >= floorMin.x && min.z <= floorMax.z && max.z >= floorMin.z;
					if (floor != this && under && floorMax.y <= bottom + 1e-3f && min.y <= floorMax.y)
					{
						target.y = Math.Max(target.y, transform.position.y + floorMax.y - bottom);
						grounded = true;
					}
				}
			foreach (Collider wall in Physics.Solid())
				if (wall != this && !Inside(wall, Vector3.zero))
				{
					if (Inside(wall, new Vector3(motion.x, 0, 0)))
						target.x = transform.position.x;
					if (Inside(wall, new Vector3(0, 0, motion.z)))
						target.z = transform.position.z;
				}
			transform.position = target;
		}

		/// <summary>Whether this box, shifted, would overlap the other by more than a touch.</summary>
		bool Inside(Collider other, Vector3 shift)
		{
			const float touch = 1e-3f;
			Vector3 min = Min + shift + Vector3.one * touch, max = Max + shift - Vector3.one * touch;
			return Overlap(min, max, other.Min, other.Max);
		}
	}

	/// <summary>Unit mass; it moves by its velocity, turns by its angular velocity and falls every frame.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;

		public void AddForce(Vector3 force) => velocity += force * Time.deltaTime;
		public void AddForce(float x, float y, float z) => AddForce(new Vector3(x, y, z));
		public void AddTorque(Vector3 torque) => angularVelocity += torque * Time.deltaTime;
		public void AddTorque(float x, float y, float z) => AddTorque(new Vector3(x, y, z));

		internal void Advance(float deltaTime)
		{
			velocity += new Vector3(0, -9.81f, 0) * deltaTime;
			transform.position += velocity * deltaTime;
			transform.Rotate(angularVelocity * (180 / (float)Math.PI) * deltaTime, Space.World);
		}
	}

	public static class Physics
	{
		internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static List<Collider> Active() => Engine.Live<Collider>().FindAll(c => c.enabled);

		internal static List<Collider> Solid() => Active().FindAll(c => !c.isTrigger);

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return Active().FindAll(c =>
			{
				Vector3 min = c.Min, max = c.Max;
				Vector3 nearest = new Vector3(Mathf.Clamp(position.x, min.x, max.x), Mathf.Clamp(position.y, min.y, max.y), Mathf.Clamp(position.z, min.z, max.z));
				return Vector3.Distance(nearest, position) <= radius;
			}).ToArray();
		}

		/// <summary>The nearest solid collider on a layer in the mask.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			float nearest = distance;
			bool hit = false;
			foreach (Collider c in Solid())
				if ((layerMask & (1 << c.gameObject.layer)) != 0 && Enter(ray, c, out float t) && t <= nearest)
				{
					nearest = t;
					hitInfo.point = ray.origin + ray.direction * t;
					hit = true;
				}
			return hit;
		}

		static bool Enter(Ray ray, Collider box, out float enter)
		{
			float[] origin = { ray.origin.x, ray.origin.y, ray.origin.z };
			float[] direction = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] min = { box.Min.x, box.Min.y, box.Min.z };
			float[] max = { box.Max.x, box.Max.y, box.Max.z };
			float near = 0, far = float.PositiveInfinity;
			for (int axis = 0; axis < 3; axis++)
			{
				if (Math.Abs(direction[axis]) < 1e-9f)
				{
					if (origin[axis] < min[axis] || origin[axis] > max[axis])
						near = float.PositiveInfinity;
					continue;
				}
				float a = (min[axis] - origin[axis]) / direction[axis], b = (max[axis] - origin[axis]) / direction[axis];
				near = Math.Max(near, Math.Min(a, b));
				far = Math.Min(far, Math.Max(a, b));
			}
			enter = near;
			return near <= far;
		}

		/// <summary>
		/// After LateUpdate: for each pair of colliders with a trigger among them, OnTriggerEnter when they first
		/// overlap, OnTriggerStay while they do and OnTriggerExit when they part, to the scripts of both.
		/// </summary>
		internal static void Triggers()
		{
			List<Collider> colliders = Active();
			Vector3[] min = colliders.ConvertAll(c => c.Min).ToArray(), max = colliders.ConvertAll(c => c.Max).ToArray();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if ((a.isTrigger || b.isTrigger) && Collider.Overlap(min[i], max[i], min[j], max[j]))
						now.Add(a.id < b.id ? (a, b) : (b, a));
				}
			HashSet<Collider> live = new HashSet<Collider>(colliders);
			foreach (var (a, b) in now)
				Both(a, b, touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach (var (a, b) in touching)
				if (!now.Contains((a, b)) && live.Contains(a) && live.Contains(b))
					Both(a, b, "OnTriggerExit");
			touching = now;
		}

		static void Both(Collider a, Collider b, string message)
		{
			Engine.Send(a.gameObject, message, true, b, SendMessageOptions.DontRequireReceiver);
			Engine.Send(b.gameObject, message, true, a, SendMessageOptions.DontRequireReceiver);
		}
	}
}
