// Plain stand-in for the Unity engine's value types and math helpers (UnityEngine), written from the game's callers.
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static Vector2 zero => new Vector2(0f, 0f);
		public static Vector2 one => new Vector2(1f, 1f);
		public static Vector2 up => new Vector2(0f, 1f);
		public static Vector2 down => new Vector2(0f, -1f);
		public static Vector2 right => new Vector2(1f, 0f);
		public static Vector2 left => new Vector2(-1f, 0f);

		public float sqrMagnitude => x * x + y * y;
		public float magnitude => (float)Math.Sqrt(x * x + y * y);
		public Vector2 normalized { get { var v = this; v.Normalize(); return v; } }
		public void Normalize()
		{
			float m = magnitude;
			if (m > 1E-05f) { x /= m; y /= m; } else { x = 0f; y = 0f; }
		}

		public static float Dot(Vector2 a, Vector2 b) => a.x * b.x + a.y * b.y;
		public static float Distance(Vector2 a, Vector2 b) => (a - b).magnitude;
		/// <summary>
		/// Vectors of zero length normalize to zero here, giving a dot of 0 and so 90 degrees,
		/// while Unity returns 0 when either vector is near zero.
		/// </summary>
		public static float Angle(Vector2 from, Vector2 to) =>
			(float)(Math.Acos(Mathf.Clamp(Dot(from.normalized, to.normalized), -1f, 1f)) * Mathf.Rad2Deg);
		public static Vector2 Lerp(Vector2 a, Vector2 b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
		}

		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
		public static Vector2 operator -(Vector2 a) => new Vector2(-a.x, -a.y);
		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
		public static Vector2 operator *(float d, Vector2 a) => new Vector2(a.x * d, a.y * d);
		public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
		public static bool operator ==(Vector2 a, Vector2 b) => (a - b).sqrMagnitude < 9.99999944E-11f;
		public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

		public override bool Equals(object o) => o is Vector2 v && x.Equals(v.x) && y.Equals(v.y);
		public override int GetHashCode() => x.GetHashCode() ^ (y.GetHashCode() << 2);
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public Vector3(float x, float y) { this.x = x; this.y = y; z = 0f; }
		public float this[int i]
		{
			// Any index other than 0 or 1 reads and writes z here, while Unity throws for an index
			// outside 0 to 2.
			get => i == 0 ? x : i == 1 ? y : z;
			set { if (i == 0) x = value; else if (i == 1) y = value; else z = value; }
		}

		public static Vector3 zero => new Vector3(0f, 0f, 0f);
		public static Vector3 one => new Vector3(1f, 1f, 1f);
		public static Vector3 up => new Vector3(0f, 1f, 0f);
		public static Vector3 down => new Vector3(0f, -1f, 0f);
		public static Vector3 right => new Vector3(1f, 0f, 0f);
		public static Vector3 left => new Vector3(-1f, 0f, 0f);
		public static Vector3 forward => new Vector3(0f, 0f, 1f);
		public static Vector3 back => new Vector3(0f, 0f, -1f);

		public float sqrMagnitude => x * x + y * y + z * z;
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
		public Vector3 normalized { get { var v = this; v.Normalize(); return v; } }
		public void Normalize()
		{
			float m = magnitude;
			if (m > 1E-05f) { x /= m; y /= m; z /= m; } else { x = 0f; y = 0f; z = 0f; }
		}
		public static Vector3 Normalize(Vector3 v) => v.normalized;

		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static Vector3 Cross(Vector3 a, Vector3 b) =>
			new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
		/// <summary>
		/// A zero-length vector gives 90 degrees here, since its normalized form is zero and acos
		/// of 0 is 90, while Unity returns 0 for it.
		/// </summary>
		public static float Angle(Vector3 from, Vector3 to) =>
			(float)(Math.Acos(Mathf.Clamp(Dot(from.normalized, to.normalized), -1f, 1f)) * Mathf.Rad2Deg);
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}
		public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		public void Scale(Vector3 s) { x *= s.x; y *= s.y; z *= s.z; }

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator *(float d, Vector3 a) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
		public static bool operator ==(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 9.99999944E-11f;
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

		public override bool Equals(object o) => o is Vector3 v && x.Equals(v.x) && y.Equals(v.y) && z.Equals(v.z);
		public override int GetHashCode() => x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2);
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			Vector3 n = axis.normalized;
			if (n.sqrMagnitude == 0f) return identity;
			double h = angle * Mathf.Deg2Rad * 0.5;
			float s = (float)Math.Sin(h);
			return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(h));
		}

		// Unity order: Z first, then X, then Y (q = qY * qX * qZ).
		public static Quaternion Euler(float x, float y, float z) =>
			AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
		public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);

		public Vector3 eulerAngles
		{
			get
			{
				double qx = x, qy = y, qz = z, qw = w;
				double n = qx * qx + qy * qy + qz * qz + qw * qw;
				if (n > 0) { n = Math.Sqrt(n); qx /= n; qy /= n; qz /= n; qw /= n; }
				// Rotation matrix entries of R = Ry * Rx * Rz.
				double m12 = 2 * (qy * qz - qw * qx);
				double sx = Math.Max(-1.0, Math.Min(1.0, -m12));
				double ex, ey, ez;
				if (Math.Abs(sx) < 0.9999995)
				{
					ex = Math.Asin(sx);
					ey = Math.Atan2(2 * (qx * qz + qw * qy), 1 - 2 * (qx * qx + qy * qy));
					ez = Math.Atan2(2 * (qx * qy + qw * qz), 1 - 2 * (qx * qx + qz * qz));
				}
				else
				{
					ex = sx > 0 ? Math.PI / 2 : -Math.PI / 2;
					ey = Math.Atan2(-2 * (qx * qz - qw * qy), 1 - 2 * (qy * qy + qz * qz));
					ez = 0;
				}
				return new Vector3(Wrap360(ex), Wrap360(ey), Wrap360(ez));
			}
			set { this = Euler(value); }
		}

		static float Wrap360(double rad)
		{
			double d = rad * (180.0 / Math.PI) % 360.0;
			if (d < 0) d += 360.0;
			if (d == 0) d = 0.0;
			float f = (float)d;
			return f >= 360f ? 0f : f;
		}

		public static Quaternion LookRotation(Vector3 forward) => LookRotation(forward, Vector3.up);
		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
		{
			Vector3 f = forward.normalized;
			// A zero forward gives identity here with nothing logged, while Unity also logs that
			// the look rotation viewing vector is zero.
			if (f.sqrMagnitude == 0f) return identity;
			Vector3 r = Vector3.Cross(upwards, f);
			if (r.sqrMagnitude < 1E-10f) return FromToRotation(Vector3.forward, f);
			r.Normalize();
			Vector3 u = Vector3.Cross(f, r);
			// Columns of the rotation matrix are r, u, f.
			float m00 = r.x, m01 = u.x, m02 = f.x;
			float m10 = r.y, m11 = u.y, m12 = f.y;
			float m20 = r.z, m21 = u.z, m22 = f.z;
			float tr = m00 + m11 + m22;
			Quaternion q;
			if (tr > 0f)
			{
				float s = (float)Math.Sqrt(tr + 1f) * 2f;
				q = new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, 0.25f * s);
			}
			else if (m00 > m11 && m00 > m22)
			{
				float s = (float)Math.Sqrt(1f + m00 - m11 - m22) * 2f;
				q = new Quaternion(0.25f * s, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s);
			}
			else if (m11 > m22)
			{
				float s = (float)Math.Sqrt(1f + m11 - m00 - m22) * 2f;
				q = new Quaternion((m01 + m10) / s, 0.25f * s, (m12 + m21) / s, (m02 - m20) / s);
			}
			else
			{
				float s = (float)Math.Sqrt(1f + m22 - m00 - m11) * 2f;
				q = new Quaternion((m02 + m20) / s, (m12 + m21) / s, 0.25f * s, (m10 - m01) / s);
			}
			return Normalized(q);
		}

		public static Quaternion FromToRotation(Vector3 from, Vector3 to)
		{
			Vector3 a = from.normalized, b = to.normalized;
			float d = Vector3.Dot(a, b);
			if (d < -0.999999f)
			{
				Vector3 axis = Vector3.Cross(Vector3.right, a);
				if (axis.sqrMagnitude < 1E-10f) axis = Vector3.Cross(Vector3.up, a);
				return AngleAxis(180f, axis);
			}
			Vector3 c = Vector3.Cross(a, b);
			return Normalized(new Quaternion(c.x, c.y, c.z, 1f + d));
		}

		static Quaternion Normalized(Quaternion q)
		{
			float m = (float)Math.Sqrt(Dot(q, q));
			return m < Mathf.Epsilon ? identity : new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
		}

		public static float Dot(Quaternion a, Quaternion b) => a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
		public static Quaternion Inverse(Quaternion q)
		{
			float n = Dot(q, q);
			return n < Mathf.Epsilon ? identity : new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
		}
		public static float Angle(Quaternion a, Quaternion b)
		{
			float d = Math.Min(Math.Abs(Dot(a, b)), 1f);
			return d > 0.999999f ? 0f : (float)(Math.Acos(d) * 2.0 * Mathf.Rad2Deg);
		}

		public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp01(t);
			float sgn = Dot(a, b) < 0f ? -1f : 1f;
			return Normalized(new Quaternion(a.x + (sgn * b.x - a.x) * t, a.y + (sgn * b.y - a.y) * t,
											 a.z + (sgn * b.z - a.z) * t, a.w + (sgn * b.w - a.w) * t));
		}

		public static Quaternion operator *(Quaternion l, Quaternion r) => new Quaternion(
			l.w * r.x + l.x * r.w + l.y * r.z - l.z * r.y,
			l.w * r.y + l.y * r.w + l.z * r.x - l.x * r.z,
			l.w * r.z + l.z * r.w + l.x * r.y - l.y * r.x,
			l.w * r.w - l.x * r.x - l.y * r.y - l.z * r.z);

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			float x2 = q.x * 2f, y2 = q.y * 2f, z2 = q.z * 2f;
			float xx = q.x * x2, yy = q.y * y2, zz = q.z * z2;
			float xy = q.x * y2, xz = q.x * z2, yz = q.y * z2;
			float wx = q.w * x2, wy = q.w * y2, wz = q.w * z2;
			return new Vector3(
				(1f - (yy + zz)) * v.x + (xy - wz) * v.y + (xz + wy) * v.z,
				(xy + wz) * v.x + (1f - (xx + zz)) * v.y + (yz - wx) * v.z,
				(xz - wy) * v.x + (yz + wx) * v.y + (1f - (xx + yy)) * v.z);
		}

		public static bool operator ==(Quaternion a, Quaternion b) => Dot(a, b) > 0.999999f;
		public static bool operator !=(Quaternion a, Quaternion b) => !(a == b);

		public override bool Equals(object o) => o is Quaternion q && x.Equals(q.x) && y.Equals(q.y) && z.Equals(q.z) && w.Equals(q.w);
		public override int GetHashCode() => x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2) ^ (w.GetHashCode() >> 1);
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w);
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Infinity = float.PositiveInfinity;
		public const float NegativeInfinity = float.NegativeInfinity;
		public const float Epsilon = float.Epsilon;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;

		public static float Abs(float f) => Math.Abs(f);
		public static int Abs(int i) => Math.Abs(i);
		public static float Min(float a, float b) => a < b ? a : b;
		public static int Min(int a, int b) => a < b ? a : b;
		public static float Min(params float[] v) { if (v.Length == 0) return 0f; float m = v[0]; foreach (var f in v) if (f < m) m = f; return m; }
		public static int Min(params int[] v) { if (v.Length == 0) return 0; int m = v[0]; foreach (var f in v) if (f < m) m = f; return m; }
		public static float Max(float a, float b) => a > b ? a : b;
		public static int Max(int a, int b) => a > b ? a : b;
		public static float Max(params float[] v) { if (v.Length == 0) return 0f; float m = v[0]; foreach (var f in v) if (f > m) m = f; return m; }
		public static int Max(params int[] v) { if (v.Length == 0) return 0; int m = v[0]; foreach (var f in v) if (f > m) m = f; return m; }
		public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
		public static int Clamp(int v, int min, int max) => v < min ? min : v > max ? max : v;
		public static float Clamp01(float v) => v < 0f ? 0f : v > 1f ? 1f : v;

		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
		public static float Repeat(float t, float length) => Clamp(t - (float)Math.Floor(t / length) * length, 0f, length);
		public static float PingPong(float t, float length)
		{
			t = Repeat(t, length * 2f);
			return length - Math.Abs(t - length);
		}

		public static float Round(float f) => (float)Math.Round(f);
		public static float Floor(float f) => (float)Math.Floor(f);
		public static float Sign(float f) => f >= 0f ? 1f : -1f;

		public static float Sqrt(float f) => (float)Math.Sqrt(f);
		public static float Pow(float f, float p) => (float)Math.Pow(f, p);
		public static float Sin(float f) => (float)Math.Sin(f);
		public static float Cos(float f) => (float)Math.Cos(f);
		public static float Asin(float f) => (float)Math.Asin(f);
		public static float Acos(float f) => (float)Math.Acos(f);
		public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

		public float xMin { get => x; set { float m = xMax; x = value; width = m - x; } }
		public float yMin { get => y; set { float m = yMax; y = value; height = m - y; } }
		public float xMax { get => x + width; set => width = value - x; }
		public float yMax { get => y + height; set => height = value - y; }
		public Vector2 center
		{
			get => new Vector2(x + width / 2f, y + height / 2f);
			set { x = value.x - width / 2f; y = value.y - height / 2f; }
		}

		public bool Contains(Vector2 p) => p.x >= xMin && p.x < xMax && p.y >= yMin && p.y < yMax;
		public bool Contains(Vector3 p) => p.x >= xMin && p.x < xMax && p.y >= yMin && p.y < yMax;

		public static bool operator ==(Rect a, Rect b) => a.x == b.x && a.y == b.y && a.width == b.width && a.height == b.height;
		public static bool operator !=(Rect a, Rect b) => !(a == b);
		public override bool Equals(object o) => o is Rect r && this == r;
		public override int GetHashCode() => x.GetHashCode() ^ (width.GetHashCode() << 2) ^ (y.GetHashCode() >> 2) ^ (height.GetHashCode() >> 1);
		public override string ToString() =>
			string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height);
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; a = 1f; }

		public static Color white => new Color(1f, 1f, 1f, 1f);
		public static Color red => new Color(1f, 0f, 0f, 1f);
		public static Color blue => new Color(0f, 0f, 1f, 1f);

		public static Color Lerp(Color x, Color y, float t)
		{
			t = Mathf.Clamp01(t);
			return new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
		}

		public static Color operator +(Color x, Color y) => new Color(x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a);
		public static Color operator -(Color x, Color y) => new Color(x.r - y.r, x.g - y.g, x.b - y.b, x.a - y.a);
		public static Color operator *(Color x, Color y) => new Color(x.r * y.r, x.g * y.g, x.b * y.b, x.a * y.a);
		public static Color operator *(Color x, float d) => new Color(x.r * d, x.g * d, x.b * d, x.a * d);
		public static Color operator *(float d, Color x) => new Color(x.r * d, x.g * d, x.b * d, x.a * d);
		public static Color operator /(Color x, float d) => new Color(x.r / d, x.g / d, x.b / d, x.a / d);
		public static bool operator ==(Color x, Color y)
		{
			float dr = x.r - y.r, dg = x.g - y.g, db = x.b - y.b, da = x.a - y.a;
			return dr * dr + dg * dg + db * db + da * da < 9.99999944E-11f;
		}
		public static bool operator !=(Color x, Color y) => !(x == y);

		public override bool Equals(object o) => o is Color c && r.Equals(c.r) && g.Equals(c.g) && b.Equals(c.b) && a.Equals(c.a);
		public override int GetHashCode() => r.GetHashCode() ^ (g.GetHashCode() << 2) ^ (b.GetHashCode() >> 2) ^ (a.GetHashCode() >> 1);
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
	}

	public struct LayerMask
	{
		int mask;
		public int value { get => mask; set => mask = value; }
		public static implicit operator int(LayerMask m) => m.mask;
		public static implicit operator LayerMask(int i) => new LayerMask { mask = i };
	}

	public struct Ray
	{
		Vector3 m_Origin, m_Direction;
		public Ray(Vector3 origin, Vector3 direction) { m_Origin = origin; m_Direction = direction.normalized; }
		public Vector3 origin { get => m_Origin; set => m_Origin = value; }
		public Vector3 direction { get => m_Direction; set => m_Direction = value.normalized; }
		public Vector3 GetPoint(float distance) => m_Origin + m_Direction * distance;
		public override string ToString() => string.Format("Origin: {0}, Dir: {1}", m_Origin, m_Direction);
	}

	public static class Random
	{
		static int s_seed = Environment.TickCount;
		/// <summary>
		/// Numbers come from System.Random, so a given seed yields a different sequence here than
		/// Unity's own generator gives for it.
		/// </summary>
		static System.Random s_rng = new System.Random(s_seed);

		public static int seed
		{
			get => s_seed;
			set { s_seed = value; s_rng = new System.Random(value); }
		}

		// Uniform in [0, 1], both ends included.
		public static float value => (float)(s_rng.Next() / (double)(int.MaxValue - 1));

		public static float Range(float min, float max) => min + (max - min) * value;
		public static int Range(int min, int max) =>
			max <= min ? min : (int)(min + s_rng.NextInt64((long)max - min));

		public static Vector2 insideUnitCircle
		{
			get
			{
				double r = Math.Sqrt(s_rng.NextDouble()), th = s_rng.NextDouble() * 2.0 * Math.PI;
				return new Vector2((float)(r * Math.Cos(th)), (float)(r * Math.Sin(th)));
			}
		}

		public static Vector3 onUnitSphere
		{
			get
			{
				double z = s_rng.NextDouble() * 2.0 - 1.0, ph = s_rng.NextDouble() * 2.0 * Math.PI;
				double r = Math.Sqrt(Math.Max(0.0, 1.0 - z * z));
				return new Vector3((float)(r * Math.Cos(ph)), (float)(r * Math.Sin(ph)), (float)z);
			}
		}

		public static Vector3 insideUnitSphere => onUnitSphere * (float)Math.Cbrt(s_rng.NextDouble());
	}
}
