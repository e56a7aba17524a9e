// Stand-in for CodeStage Anti-Cheat Toolkit: ObscuredFloat (holds the plain float), written for this project.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredFloat : IEquatable<ObscuredFloat>, IFormattable
	{
		/// <summary>
		/// This stub keeps the float in plain memory, unlike Anti-Cheat Toolkit, which stores it
		/// encrypted.
		/// </summary>
		float m_value;

		ObscuredFloat( float value ) { m_value = value; }

		public static implicit operator ObscuredFloat( float value ) { return new ObscuredFloat( value ); }
		public static implicit operator float( ObscuredFloat value ) { return value.m_value; }

		public bool Equals( ObscuredFloat other ) { return m_value.Equals( other.m_value ); }
		public override bool Equals( object obj ) { return obj is ObscuredFloat ? Equals( (ObscuredFloat)obj ) : m_value.Equals( obj ); }
		public override int GetHashCode() { return m_value.GetHashCode(); }
		public override string ToString() { return m_value.ToString(); }
		public string ToString( string format, IFormatProvider provider ) { return m_value.ToString( format, provider ); }
	}
}
