// Stand-in for CodeStage Anti-Cheat Toolkit: ObscuredBool (holds the plain bool), written for this project.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredBool : IEquatable<ObscuredBool>, IFormattable
	{
		/// <summary>
		/// This stub keeps the bool in plain memory, unlike Anti-Cheat Toolkit, which stores it
		/// encrypted.
		/// </summary>
		bool m_value;

		ObscuredBool( bool value ) { m_value = value; }

		public static implicit operator ObscuredBool( bool value ) { return new ObscuredBool( value ); }
		public static implicit operator bool( ObscuredBool value ) { return value.m_value; }

		public bool Equals( ObscuredBool other ) { return m_value.Equals( other.m_value ); }
		public override bool Equals( object obj ) { return obj is ObscuredBool ? Equals( (ObscuredBool)obj ) : m_value.Equals( obj ); }
		public override int GetHashCode() { return m_value.GetHashCode(); }
		public override string ToString() { return m_value.ToString(); }
		string IFormattable.ToString( string format, IFormatProvider provider ) { return m_value.ToString( provider ); }
	}
}
