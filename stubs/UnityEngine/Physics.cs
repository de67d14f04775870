// Stand-in for Unity's engine, not Unity itself. Physics is not rebuilt: the host sets the car's
// velocity, position and rotation; wheels stand on flat ground and roll without slip.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		bool sleeping;
		public Vector3 velocity;
		public Vector3 centerOfMass;
		public void Sleep() { sleeping = true; }
		public bool IsSleeping() { return sleeping; }
	}

	public class Collider : Component { }

	public struct JointSpring
	{
		public float spring;
		public float damper;
	}

	public struct WheelFrictionCurve
	{
		public float extremumSlip;
		public float extremumValue;
		public float asymptoteSlip;
		public float asymptoteValue;
		public float stiffness;
	}

	public struct WheelHit
	{
		public Vector3 point;
	}

	public class WheelCollider : Collider
	{
		/// <summary>Unity sizes a wheel from its mesh; there are no meshes here, so every wheel is 0.5 m.</summary>
		public float radius = 0.5f;
		public float suspensionDistance;
		public JointSpring suspensionSpring;
		public float mass;
		public WheelFrictionCurve forwardFriction;
		public WheelFrictionCurve sidewaysFriction;
		public float motorTorque;
		public float brakeTorque;
		public float steerAngle;

		/// <summary>Turns a minute of a wheel rolling at the body's forward speed.</summary>
		public float rpm
		{
			get
			{
				for (var t = transform; t != null; t = t.parent)
				{
					var body = t.GetComponent<Rigidbody>();
					if (body != null)
						return Vector3.Dot(body.velocity, t.forward) / (2f * Mathf.PI * radius) * 60f;
				}
				return 0f;
			}
		}

		/// <summary>Always on the ground, one radius below the wheel's centre.</summary>
		public bool GetGroundHit(out WheelHit hit)
		{
			hit = new WheelHit { point = transform.position - Vector3.up * radius };
			return true;
		}
	}

	public struct RaycastHit
	{
		public float distance;
	}

	public static class Physics
	{
		/// <summary>There is no level geometry here, so nothing is ever hit.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			return false;
		}
	}
}
