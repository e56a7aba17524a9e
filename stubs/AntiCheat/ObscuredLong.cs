// Stand-in for CodeStage Anti-Cheat Toolkit: ObscuredLong (holds the plain long), written for this project.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredLong : IEquatable<ObscuredLong>, IFormattable
	{
		/// <summary>
		/// This stub keeps the long in plain memory, unlike Anti-Cheat Toolkit, which stores it
		/// encrypted.
		/// </summary>
		long m_value;

		ObscuredLong( long value ) { m_value = value; }

		public static implicit operator ObscuredLong( long value ) { return new ObscuredLong( value ); }
		public static implicit operator long( ObscuredLong value ) { return value.m_value; }

		public bool Equals( ObscuredLong other ) { return m_value.Equals( other.m_value ); }
		public override bool Equals( object obj ) { return obj is ObscuredLong ? Equals( (ObscuredLong)obj ) : m_value.Equals( obj ); }
		public override int GetHashCode() { return m_value.GetHashCode(); }
		public override string ToString() { return m_value.ToString(); }
		public string ToString( string format, IFormatProvider provider ) { return m_value.ToString( format, provider ); }
	}
}
