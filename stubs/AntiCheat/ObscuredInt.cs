// Stand-in for CodeStage Anti-Cheat Toolkit: ObscuredInt (holds the plain int), written for this project.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredInt : IEquatable<ObscuredInt>, IFormattable
	{
		/// <summary>
		/// This stub keeps the int in plain memory, with ++ and -- working on it directly, unlike
		/// Anti-Cheat Toolkit, which stores it encrypted.
		/// </summary>
		int m_value;

		ObscuredInt( int value ) { m_value = value; }

		public static implicit operator ObscuredInt( int value ) { return new ObscuredInt( value ); }
		public static implicit operator int( ObscuredInt value ) { return value.m_value; }
		public static ObscuredInt operator ++( ObscuredInt value ) { return new ObscuredInt( value.m_value + 1 ); }
		public static ObscuredInt operator --( ObscuredInt value ) { return new ObscuredInt( value.m_value - 1 ); }

		public bool Equals( ObscuredInt other ) { return m_value.Equals( other.m_value ); }
		public override bool Equals( object obj ) { return obj is ObscuredInt ? Equals( (ObscuredInt)obj ) : m_value.Equals( obj ); }
		public override int GetHashCode() { return m_value.GetHashCode(); }
		public override string ToString() { return m_value.ToString(); }
		public string ToString( string format, IFormatProvider provider ) { return m_value.ToString( format, provider ); }
	}
}
