/*
 * Integer 3D vector value type with conversion from and to Vector3, component-wise clamping and
 * ordering, addition, subtraction and value equality.
 */
using UnityEngine;

public struct IntVector3
{
	public int x;
	public int y;
	public int z;

	public IntVector3(int x, int y, int z)
	{
		this.x = x;
		this.y = y;
		this.z = z;
	}

	public IntVector3(Vector3 v)
	{
		// Casting truncates toward zero, so (-0.5, 1.7, 2.2) becomes (0, 1, 2), while Floor gives
		// (-1, 1, 2).
		x = (int)v.x;
		y = (int)v.y;
		z = (int)v.z;
	}

	public static IntVector3 zero
	{
		get { return new IntVector3(0, 0, 0); }
	}

	public static IntVector3 one
	{
		get { return new IntVector3(1, 1, 1); }
	}

	public float magnitude
	{
		// The squares are int, so the result is exact only while x*x + y*y + z*z fits in an int.
		get { return Mathf.Sqrt(x * x + y * y + z * z); }
	}

	public Vector3 ToVector3()
	{
		return new Vector3(x, y, z);
	}

	public static IntVector3 Floor(Vector3 v)
	{
		return new IntVector3(Mathf.FloorToInt(v.x), Mathf.FloorToInt(v.y), Mathf.FloorToInt(v.z));
	}

	public static IntVector3 Clamp(IntVector3 v, IntVector3 min, IntVector3 max)
	{
		return new IntVector3(Mathf.Clamp(v.x, min.x, max.x), Mathf.Clamp(v.y, min.y, max.y), Mathf.Clamp(v.z, min.z, max.z));
	}

	// Orders each axis so that min holds the smaller and max the larger value.
	public static void Bounds(ref IntVector3 min, ref IntVector3 max)
	{
		// Copies are taken first because min is overwritten before max is computed from both.
		IntVector3 a = min;
		IntVector3 b = max;
		min = new IntVector3(Mathf.Min(a.x, b.x), Mathf.Min(a.y, b.y), Mathf.Min(a.z, b.z));
		max = new IntVector3(Mathf.Max(a.x, b.x), Mathf.Max(a.y, b.y), Mathf.Max(a.z, b.z));
	}

	public static IntVector3 operator +(IntVector3 a, IntVector3 b)
	{
		return new IntVector3(a.x + b.x, a.y + b.y, a.z + b.z);
	}

	public static IntVector3 operator -(IntVector3 a, IntVector3 b)
	{
		return new IntVector3(a.x - b.x, a.y - b.y, a.z - b.z);
	}

	public static bool operator ==(IntVector3 a, IntVector3 b)
	{
		return a.x == b.x && a.y == b.y && a.z == b.z;
	}

	public static bool operator !=(IntVector3 a, IntVector3 b)
	{
		return !(a == b);
	}

	public override bool Equals(object obj)
	{
		return obj is IntVector3 && this == (IntVector3)obj;
	}

	public override int GetHashCode()
	{
		// Multiplies each axis by a different large constant and XORs the results, so (1,2,3) and
		// (3,2,1) usually hash apart; equal vectors always hash equal, matching ==.
		return (x * 73856093) ^ (y * 19349663) ^ (z * 83492791);
	}

	public override string ToString()
	{
		return string.Format("({0}, {1}, {2})", x, y, z);
	}
}
