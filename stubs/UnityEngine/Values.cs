// Plain stand-in for Unity's engine, not Unity: the value types and the random numbers that the scripts use.
namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 down { get { return new Vector3(0, -1, 0); } }
		public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static implicit operator Vector2(Vector3 v) {
			return new Vector2 { x = v.x, y = v.y };
		}
	}

	public struct Vector2 {
		public float x, y;
	}

	// rotation is not simulated: nothing is drawn
	public struct Quaternion {
		public static Quaternion identity { get { return new Quaternion(); } }

		/// <summary>
		/// Euler ignores its angles and always gives identity here, while Unity gives the rotation
		/// for those angles.
		/// </summary>
		public static Quaternion Euler(float x, float y, float z) {
			return identity;
		}
	}

	public struct Ray {
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit {
		public Collider collider;
	}

	public static class Random {
		static System.Random rng = new System.Random();

		public static int seed { set { rng = new System.Random(value); } }

		// max is excluded
		public static int Range(int min, int max) {
			return max <= min ? min : rng.Next(min, max);
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}
}
