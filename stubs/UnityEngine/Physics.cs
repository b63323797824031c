// Stand-in for the game engine's physics: plain bodies, colliders as boxes from their transforms,
// a ray query over them, and joints that only hold their settings.
namespace UnityEngine {
	public class Rigidbody : Component {
		public Vector3 velocity;
		public bool isKinematic;
		public float mass = 1;

		/// <summary>Changes the velocity by force / mass over one fixed step.</summary>
		public void AddForce(Vector3 force) {
			if (!isKinematic) velocity += force / mass * Time.fixedDeltaTime;
		}

		public void MovePosition(Vector3 position) { transform.position = position; }
		public void MoveRotation(Quaternion rotation) { transform.rotation = rotation; }
	}

	public class Collider : Component {
		public bool enabled = true;
	}

	public struct RaycastHit {
		public Collider collider;
		public float distance;
	}

	public static class Physics {
		/// <summary>The nearest enabled collider of an active object whose box (its transform's
		/// position and scale) the ray crosses.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit { distance = maxDistance };
			foreach (Collider c in Object.FindObjectsOfType<Collider>()) {
				if (!c.enabled) continue;
				Vector3 center = c.transform.position, half = c.transform.lossyScale / 2;
				float near = 0, far = maxDistance;
				bool crosses = Slab(origin.x, direction.x, center.x - half.x, center.x + half.x, ref near, ref far)
					&& Slab(origin.y, direction.y, center.y - half.y, center.y + half.y, ref near, ref far)
					&& Slab(origin.z, direction.z, center.z - half.z, center.z + half.z, ref near, ref far);
				if (crosses && (hitInfo.collider == null || near < hitInfo.distance))
					hitInfo = new RaycastHit { collider = c, distance = near };
			}
			return hitInfo.collider != null;
		}

		static bool Slab(float origin, float direction, float min, float max, ref float near, ref float far) {
			if (System.Math.Abs(direction) < 1e-8f) return origin >= min && origin <= max;
			float t1 = (min - origin) / direction, t2 = (max - origin) / direction;
			if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
			if (t1 > near) near = t1;
			if (t2 < far) far = t2;
			return near <= far;
		}
	}

	public class PhysicMaterial : Object {}

	public struct SoftJointLimit {
		public float limit;
	}

	public class Joint : Component {
		public Rigidbody connectedBody;
		public Vector3 anchor;
		public Vector3 connectedAnchor;
		public bool autoConfigureConnectedAnchor = true;
		public Vector3 axis = new Vector3(1, 0, 0);
		public float breakForce = Mathf.Infinity;
		public float breakTorque = Mathf.Infinity;
	}

	public class CharacterJoint : Joint {
		public Vector3 swingAxis = new Vector3(0, 1, 0);
		public SoftJointLimit lowTwistLimit;
		public SoftJointLimit highTwistLimit;
		public SoftJointLimit swing1Limit;
		public SoftJointLimit swing2Limit;
	}

	public class FixedJoint : Joint {}
}
