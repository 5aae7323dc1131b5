// Stand-in for the Unity 4 engine: rigid bodies that move by their velocity each frame, colliders, wheel
// colliders that keep what is set on them, and contacts that the host sends. No physics engine.
namespace UnityEngine {

	public class Rigidbody : Component {
		public Vector3 velocity;
		public Vector3 centerOfMass;
		public float drag;
	}

	public class Collider : Component {
	}

	public class WheelCollider : Collider {
		public float motorTorque, brakeTorque, steerAngle;
		internal float radius = 0.5f;

		// Revolutions a minute of a wheel rolling at its rigid body's speed.
		public float rpm {
			get {
				Transform t = transform;
				while (t != null && !t.GetComponent<Rigidbody>())
					t = t.parent;
				return t == null ? 0 : t.GetComponent<Rigidbody>().velocity.magnitude / (2 * (float)System.Math.PI * radius) * 60;
			}
		}
	}

	public struct ContactPoint {
		public Collider otherCollider { get; internal set; }
	}

	public class Collision {
		public Vector3 relativeVelocity { get; internal set; }
		public ContactPoint[] contacts { get; internal set; }
	}
}
