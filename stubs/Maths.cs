// Stand-in for the Unity engine (UnityEngine): vectors, rotations and the maths helpers that the
// scripts call.
using System;
using System.Globalization;

namespace UnityEngine
{
  public struct Vector2
  {
    public float x, y;

    public Vector2(float x, float y)
    {
      this.x = x;
      this.y = y;
    }
  }

  public struct Vector3
  {
    public float x, y, z;

    public static readonly Vector3 zero = new Vector3(0, 0, 0);
    public static readonly Vector3 one = new Vector3(1, 1, 1);
    public static readonly Vector3 up = new Vector3(0, 1, 0);
    public static readonly Vector3 down = new Vector3(0, -1, 0);
    public static readonly Vector3 forward = new Vector3(0, 0, 1);

    public Vector3(float x, float y, float z)
    {
      this.x = x;
      this.y = y;
      this.z = z;
    }

    /// <summary>
    /// Any index other than 0 or 1 gives z here, while Unity throws IndexOutOfRangeException for
    /// indexes outside 0 to 2.
    /// </summary>
    public float this[int index] => index == 0 ? x : index == 1 ? y : z;

    public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

    public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

    public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
    /// <summary>
    /// This compares exactly, while Unity's == also treats vectors that differ only by a tiny
    /// amount as equal.
    /// </summary>
    public static bool operator ==(Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
    public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

    public override bool Equals(object other) => other is Vector3 v && this == v;
    public override int GetHashCode() => HashCode.Combine(x, y, z);

    public override string ToString() => ToString("F2");

    /// <summary>
    /// "(x, y, z)", each value in format.
    /// </summary>
    public string ToString(string format)
    {
      var culture = CultureInfo.InvariantCulture;
      return "(" + x.ToString(format, culture) + ", " + y.ToString(format, culture) + ", " + z.ToString(format, culture) + ")";
    }
  }

  public struct Quaternion
  {
    public float x, y, z, w;

    public static readonly Quaternion identity = new Quaternion(0, 0, 0, 1);

    public Quaternion(float x, float y, float z, float w)
    {
      this.x = x;
      this.y = y;
      this.z = z;
      this.w = w;
    }

    /// <summary>
    /// Degrees about z, then x, then y.
    /// </summary>
    public static Quaternion Euler(float x, float y, float z)
    {
      return about(new Vector3(0, 1, 0), y) * about(new Vector3(1, 0, 0), x) * about(new Vector3(0, 0, 1), z);
    }

    static Quaternion about(Vector3 axis, float degrees)
    {
      double half = degrees * Math.PI / 360;
      var v = axis * (float)Math.Sin(half);
      return new Quaternion(v.x, v.y, v.z, (float)Math.Cos(half));
    }

    public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
      a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
      a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
      a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
      a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
      var u = new Vector3(q.x, q.y, q.z);
      var t = Vector3.Cross(u, v) * 2;
      return v + t * q.w + Vector3.Cross(u, t);
    }
  }

  public static class Mathf
  {
    public const float PI = (float)Math.PI;
    public const float Rad2Deg = 180f / PI;

    public static float Abs(float f) => Math.Abs(f);
    public static float Atan(float f) => (float)Math.Atan(f);
    public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
  }

  public static class Random
  {
    static readonly System.Random source = new System.Random();

    public static float Range(float minInclusive, float maxInclusive)
    {
      // NextDouble stays below 1, so this never returns maxInclusive, which Unity's float Range
      // can return.
      return minInclusive + (float)source.NextDouble() * (maxInclusive - minInclusive);
    }
  }
}
