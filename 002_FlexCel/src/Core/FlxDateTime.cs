/*
 * Converts between DateTime and the serial numbers a workbook stores dates as, sorts a .NET value
 * into the cell kind it would be, and gives the text of each formula error value. Each class is a
 * set of static helpers with a private constructor, so none of them can be created.
 */
using System;

namespace FlexCel.Core
{
	/// <summary>Converts between dates and the serial numbers a workbook stores them as.</summary>
	public sealed class FlxDateTime
	{
		private FlxDateTime()
		{
		}

		public static DateTime FromOADate(double serial)
		{
			// Negative serials, which DateTime.FromOADate itself would accept, count as invalid
			// dates here too.
			if (serial < 0 || serial >= 2958466) FlxMessages.ThrowException(FlxErr.ErrInvalidDate, serial);
			return DateTime.FromOADate(serial);
		}

		public static double ToOADate(DateTime date)
		{
			return date.ToOADate();
		}
	}

	/// <summary>Kinds of values a cell can hold.</summary>
	public sealed class TExcelTypes
	{
		private TExcelTypes()
		{
		}

		public static TCellType ObjectToCellType(object value)
		{
			// Order matters: DateTime, bool, error values and strings are caught first, numeric
			// type codes next, and any other type, char included, falls through to String.
			if (value == null || value is DBNull) return TCellType.Empty;
			if (value is DateTime) return TCellType.DateTime;
			if (value is bool) return TCellType.Bool;
			if (value is TFlxFormulaErrorValue) return TCellType.Error;
			if (value is string || value is TRichString) return TCellType.String;
			switch (Type.GetTypeCode(value.GetType()))
			{
				case TypeCode.Byte: case TypeCode.SByte: case TypeCode.Int16: case TypeCode.UInt16:
				case TypeCode.Int32: case TypeCode.UInt32: case TypeCode.Int64: case TypeCode.UInt64:
				case TypeCode.Single: case TypeCode.Double: case TypeCode.Decimal:
					return TCellType.Number;
			}
			return TCellType.String;
		}
	}

	/// <summary>The texts of the formula error values.</summary>
	public sealed class TFormulaMessages
	{
		private TFormulaMessages()
		{
		}

		public static string ErrString(TFlxFormulaErrorValue err)
		{
			switch (err)
			{
				case TFlxFormulaErrorValue.ErrNull: return "#NULL!";
				case TFlxFormulaErrorValue.ErrDiv0: return "#DIV/0!";
				case TFlxFormulaErrorValue.ErrValue: return "#VALUE!";
				case TFlxFormulaErrorValue.ErrRef: return "#REF!";
				case TFlxFormulaErrorValue.ErrName: return "#NAME?";
				case TFlxFormulaErrorValue.ErrNum: return "#NUM!";
				// ErrNA and any value outside the enum both give "#N/A".
				default: return "#N/A";
			}
		}
	}
}
