// Stand-in for the BigInteger class the scripts were written against (Unity's old runtime had no
// System.Numerics): it takes its value from a decimal string, as the scripts construct it, and
// hands the arithmetic on to System.Numerics.BigInteger. Only the members the scripts use.
using System;
using Big = System.Numerics.BigInteger;

public struct BigInteger : IEquatable<BigInteger>, IComparable<BigInteger>
{
	readonly Big value;

	BigInteger(Big value) { this.value = value; }

	public BigInteger(string value) { this.value = Big.Parse(value); }

	public static implicit operator BigInteger(long value) { return new BigInteger((Big)value); }

	public static BigInteger operator +(BigInteger a, BigInteger b) { return new BigInteger(a.value + b.value); }
	public static BigInteger operator -(BigInteger a, BigInteger b) { return new BigInteger(a.value - b.value); }
	public static BigInteger operator *(BigInteger a, BigInteger b) { return new BigInteger(a.value * b.value); }
	public static BigInteger operator /(BigInteger a, BigInteger b) { return new BigInteger(a.value / b.value); }
	public static BigInteger operator ++(BigInteger a) { return new BigInteger(a.value + 1); }

	public static bool operator ==(BigInteger a, BigInteger b) { return a.value == b.value; }
	public static bool operator !=(BigInteger a, BigInteger b) { return a.value != b.value; }
	public static bool operator <(BigInteger a, BigInteger b) { return a.value < b.value; }
	public static bool operator >(BigInteger a, BigInteger b) { return a.value > b.value; }
	public static bool operator <=(BigInteger a, BigInteger b) { return a.value <= b.value; }
	public static bool operator >=(BigInteger a, BigInteger b) { return a.value >= b.value; }

	public bool Equals(BigInteger other) { return value == other.value; }
	public override bool Equals(object other) { return other is BigInteger b && Equals(b); }
	public override int GetHashCode() { return value.GetHashCode(); }
	public int CompareTo(BigInteger other) { return value.CompareTo(other.value); }
	public override string ToString() { return value.ToString(); }
}
