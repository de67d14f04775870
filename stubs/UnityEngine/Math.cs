// Stand-in for Unity's engine, not Unity itself: vectors, rotations, rectangles, colours and the
// maths helpers the game's scripts call, computed for real.
using System;
using System.Globalization;

namespace UnityEngine
{
	public static class Mathf
	{
		public const float PI = 3.14159274f;

		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
		public static float Atan(float f) { return (float)Math.Atan(f); }
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
		public static float Round(float f) { return (float)Math.Round(f); }
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp(t, 0f, 1f); }

		/// <summary>Wraps t into 0..length.</summary>
		public static float Repeat(float t, float length)
		{
			return Clamp(t - (float)Math.Floor(t / length) * length, 0f, length);
		}

		/// <summary>Goes from 0 up to length and back down, over and over.</summary>
		public static float PingPong(float t, float length)
		{
			return length - Math.Abs(Repeat(t, length * 2f) - length);
		}

		public static float MoveTowards(float current, float target, float maxDelta)
		{
			if (Math.Abs(target - current) <= maxDelta)
				return target;
			return current + Math.Sign(target - current) * maxDelta;
		}

		/// <summary>
		/// Eases an angle toward a target by the shorter way round, as a critically damped spring
		/// that settles in about smoothTime, over this frame's Time.deltaTime.
		/// </summary>
		public static float SmoothDampAngle(float current, float target, ref float currentVelocity, float smoothTime)
		{
			float gap = Repeat(target - current, 360f);
			if (gap > 180f)
				gap -= 360f;
			float omega = 2f / Math.Max(0.0001f, smoothTime);
			float t = Time.deltaTime;
			float offset = -gap;
			// Uses the exact exponential decay. Unity's SmoothDamp uses a polynomial approximation
			// of it and also stops at the target instead of overshooting, so results here can
			// differ slightly from Unity's.
			float decay = (float)Math.Exp(-omega * t);
			float drift = currentVelocity + omega * offset;
			currentVelocity = (currentVelocity - omega * drift * t) * decay;
			return current + gap + (offset + drift * t) * decay;
		}
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }

		public float magnitude { get { return Mathf.Sqrt(x * x + y * y + z * z); } }

		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		/// <summary>
		/// Prints up to two decimals with trailing zeros dropped, as in (1.5, 0, 2), where Unity
		/// prints one fixed decimal. Adding 0.0 turns negative zero into 0.
		/// </summary>
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x + 0.0, y + 0.0, z + 0.0); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		static Quaternion Axis(float degrees, float ax, float ay, float az)
		{
			double half = degrees * Math.PI / 360.0;
			float s = (float)Math.Sin(half);
			return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
		}

		/// <summary>Turns z degrees about z, then x about x, then y about y (Unity's order).</summary>
		public static Quaternion Euler(float x, float y, float z)
		{
			return Axis(y, 0f, 1f, 0f) * Axis(x, 1f, 0f, 0f) * Axis(z, 0f, 0f, 1f);
		}

		public static Quaternion Euler(Vector3 euler) { return Euler(euler.x, euler.y, euler.z); }

		public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

		public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp(t, 0f, 1f);
			float sign = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0f ? -1f : 1f;
			var q = new Quaternion(a.x + (sign * b.x - a.x) * t, a.y + (sign * b.y - a.y) * t, a.z + (sign * b.z - a.z) * t, a.w + (sign * b.w - a.w) * t);
			float n = Mathf.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
		}

		/// <summary>The angles Euler would take to give this rotation, each in 0..360.</summary>
		public Vector3 eulerAngles
		{
			get
			{
				float m12 = 2f * (y * z - w * x);
				float m02 = 2f * (x * z + w * y), m22 = 1f - 2f * (x * x + y * y);
				float m10 = 2f * (x * y + w * z), m11 = 1f - 2f * (x * x + z * z);
				float m20 = 2f * (x * z - w * y), m00 = 1f - 2f * (y * y + z * z);
				double ex = Math.Asin(Math.Max(-1f, Math.Min(1f, -m12))), ey, ez;
				if (Math.Abs(m12) < 0.9999f)
				{
					ey = Math.Atan2(m02, m22);
					ez = Math.Atan2(m10, m11);
				}
				else
				{
					ey = Math.Atan2(-m20, m00);
					ez = 0;
				}
				return new Vector3(Degrees(ex), Degrees(ey), Degrees(ez));
			}
		}

		static float Degrees(double radians)
		{
			float d = (float)(radians * 180.0 / Math.PI);
			return d < 0f ? d + 360f : d;
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			var r = q * new Quaternion(v.x, v.y, v.z, 0f) * Inverse(q);
			return new Vector3(r.x, r.y, r.z);
		}
	}

	public struct Matrix4x4
	{
		float[] m;

		/// <summary>
		/// A matrix with no array, such as new Matrix4x4(), reads as the identity here; in Unity a
		/// default matrix is all zeros.
		/// </summary>
		float this[int row, int col] { get { return m == null ? (row == col ? 1f : 0f) : m[row * 4 + col]; } }

		public static Matrix4x4 identity { get { return new Matrix4x4(); } }

		public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b)
		{
			var r = new Matrix4x4 { m = new float[16] };
			for (int i = 0; i < 4; i++)
				for (int j = 0; j < 4; j++)
					for (int k = 0; k < 4; k++)
						r.m[i * 4 + j] += a[i, k] * b[k, j];
			return r;
		}

		/// <summary>Moves by pos after turning by q after scaling by s.</summary>
		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
		{
			var r = new Matrix4x4 { m = new float[16] };
			Vector3[] axes = { q * new Vector3(s.x, 0f, 0f), q * new Vector3(0f, s.y, 0f), q * new Vector3(0f, 0f, s.z), pos };
			for (int col = 0; col < 4; col++)
			{
				r.m[col] = axes[col].x;
				r.m[4 + col] = axes[col].y;
				r.m[8 + col] = axes[col].z;
			}
			r.m[15] = 1f;
			return r;
		}

		/// <summary>How far this matrix turns the screen plane, in degrees (clockwise on screen).</summary>
		public float angle { get { return Mathf.Atan2(this[1, 0], this[0, 0]) * 180f / Mathf.PI; } }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public Vector2 center { get { return new Vector2(x + width / 2f, y + height / 2f); } }

		public bool Contains(Vector2 point)
		{
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}

		/// <summary>
		/// Prints whole numbers as (x, y, WxH); Unity's Rect prints labelled fields with two
		/// decimals.
		/// </summary>
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:0}, {1:0}, {2:0}x{3:0})", x, y, width, height); }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
		public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }
		public static Color yellow { get { return new Color(1f, 0.92156863f, 0.015686275f, 1f); } }
		public static Color green { get { return new Color(0f, 1f, 0f, 1f); } }

		public override string ToString()
		{
			// Gives a name for exact matches of four colours; Unity's Color.ToString always prints
			// RGBA with three decimals.
			if (this == white) return "white";
			if (this == red) return "red";
			if (this == yellow) return "yellow";
			if (this == green) return "green";
			return string.Format(CultureInfo.InvariantCulture, "RGBA({0:0.##}, {1:0.##}, {2:0.##}, {3:0.##})", r, g, b, a);
		}

		public static bool operator ==(Color p, Color q) { return p.r == q.r && p.g == q.g && p.b == q.b && p.a == q.a; }
		public static bool operator !=(Color p, Color q) { return !(p == q); }
		public override bool Equals(object o) { return o is Color && (Color)o == this; }
		public override int GetHashCode() { return r.GetHashCode() ^ g.GetHashCode() ^ b.GetHashCode() ^ a.GetHashCode(); }
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
	}
}
