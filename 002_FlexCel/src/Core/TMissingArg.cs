using System;

namespace FlexCel.Core
{
	/// <summary>
	/// This class handles missing arguments in function calls.
	/// </summary>
	/// <remarks>
	/// You can often call a function with missing arguments, if those arguments have a default value. This happens
	/// i.e. when you omit the last argument in a SUM. In that case these arguments are filled with TMissingArg.Value
	/// that behaves as a zero value when added, converted to string, etc.
	/// </remarks>
	internal class TMissingArg : IConvertible
	{
		#region Static members
		#endregion Static members

		private TMissingArg()
		{
		}

		/// <summary>
		/// A single shared instance, so missing arguments can be compared by reference.
		/// </summary>
		internal static TMissingArg Value = new TMissingArg();

		/// <inheritdoc/>
		public ulong ToUInt64(IFormatProvider provider)
		{
			// Every numeric conversion gives zero, so a missing argument adds nothing to sums.
			return 0;
		}
		/// <inheritdoc/>
		public sbyte ToSByte(IFormatProvider provider)
		{
			return 0;
		}
		/// <inheritdoc/>
		public double ToDouble(IFormatProvider provider)
		{
			return 0;
		}
		/// <inheritdoc/>
		public DateTime ToDateTime(IFormatProvider provider)
		{
			// Dates give DateTime.MinValue and not an exception.
			return DateTime.MinValue;
		}
		/// <inheritdoc/>
		public float ToSingle(IFormatProvider provider)
		{
			return 0;
		}
		/// <inheritdoc/>
		public bool ToBoolean(IFormatProvider provider)
		{
			return false;
		}
		/// <inheritdoc/>
		public int ToInt32(IFormatProvider provider)
		{
			return 0;
		}
		/// <inheritdoc/>
		public ushort ToUInt16(IFormatProvider provider)
		{
			return 0;
		}
		/// <inheritdoc/>
		public short ToInt16(IFormatProvider provider)
		{
			return 0;
		}
		/// <inheritdoc/>
		public string ToString(IFormatProvider provider)
		{
			return String.Empty;
		}
		/// <inheritdoc/>
		public byte ToByte(IFormatProvider provider)
		{
			return 0;
		}
		/// <inheritdoc/>
		public char ToChar(IFormatProvider provider)
		{
			return '\0';
		}
		/// <inheritdoc/>
		public long ToInt64(IFormatProvider provider)
		{
			return 0;
		}
		/// <inheritdoc/>
		public TypeCode GetTypeCode()
		{
			// TypeCode.Empty marks the value as empty and not as a number.
			return TypeCode.Empty;
		}
		/// <inheritdoc/>
		public decimal ToDecimal(IFormatProvider provider)
		{
			return 0;
		}
		/// <inheritdoc/>
		public object ToType(Type conversionType, IFormatProvider provider)
		{
			// ToType always gives null, whatever type is asked for.
			return null;
		}
		/// <inheritdoc/>
		public uint ToUInt32(IFormatProvider provider)
		{
			return 0;
		}
	}
}
