// Stand-in for the Unity engine: a plain rigid body (no gravity, no collisions) and raycasts
// against box colliders.
using System;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public float mass = 1f;
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public Vector3 centerOfMass;
		Vector3 force, torque;

		Vector3 worldCenterOfMass { get { return transform.position + transform.rotation * centerOfMass; } }

		public void AddForceAtPosition(Vector3 f, Vector3 position)
		{
			force = force + f;
			torque = torque + Vector3.Cross(position - worldCenterOfMass, f);
		}

		public Vector3 GetPointVelocity(Vector3 worldPoint)
		{
			return velocity + Vector3.Cross(angularVelocity, worldPoint - worldCenterOfMass);
		}

		// One physics step: the forces change the velocities, the velocities move and turn the body.
		// The body turns as a box of its collider's size would about its vertical axis.
		internal void Step(float dt)
		{
			BoxCollider box = GetComponent<BoxCollider>();
			Vector3 s = box != null ? box.size : Vector3.one;
			velocity = velocity + force * (dt / mass);
			angularVelocity = angularVelocity + torque * (dt * 12f / (mass * (s.x * s.x + s.z * s.z)));
			force = torque = Vector3.zero;
			transform.position = transform.position + velocity * dt;
			float angle = angularVelocity.magnitude * dt * Mathf.Rad2Deg;
			if (angle > 0f) transform.rotation = Quaternion.AngleAxis(angle, angularVelocity) * transform.rotation;
		}
	}

	public class Collider : Component { }

	// A box centred on its transform (plus center), turned with it.
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
	}

	public static class Physics
	{
		// The nearest box within maxDistance; a box that holds the ray's start is not hit.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (GameObject g in Engine.Live)
			{
				BoxCollider box = g.GetComponent<BoxCollider>();
				if (box == null) continue;
				Quaternion back = Quaternion.Inverse(g.transform.rotation);
				Vector3 o = back * (ray.origin - g.transform.position) - box.center, d = back * ray.direction, h = box.size * 0.5f;
				if (Math.Abs(o.x) <= h.x && Math.Abs(o.y) <= h.y && Math.Abs(o.z) <= h.z) continue;
				float near = 0f, far = found ? hitInfo.distance : maxDistance;
				for (int i = 0; i < 3 && near <= far; i++)
				{
					if (Math.Abs(d[i]) < 1e-6f)
					{
						if (Math.Abs(o[i]) > h[i]) near = float.MaxValue;
						continue;
					}
					float t1 = (-h[i] - o[i]) / d[i], t2 = (h[i] - o[i]) / d[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near > far) continue;
				hitInfo.point = ray.origin + ray.direction * near;
				hitInfo.distance = near;
				hitInfo.collider = box;
				found = true;
			}
			return found;
		}
	}
}
