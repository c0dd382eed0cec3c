/*
 * Holds a formula's text, its last computed result and an optional parsed byte form, and lets the
 * formula be converted as if it were its result. Setting Text through the property discards the
 * parsed bytes, while SetText and the internal constructor keep text and bytes together. Clone
 * copies the byte array, so a copy never shares it with the source. The IConvertible members
 * convert Result, mostly through System.Convert, and return a default value when Result is null.
 * Equality and hashing look only at Text, so formulas with different results compare equal.
 */
using System; using System.IO; using System.Drawing; using FlexCel.Core;

namespace FlexCel.Core
{
/// <summary>
/// Describes a formula.
/// </summary>
public class TFormula : System.ICloneable, IConvertible
{
	/// <summary>
	/// Parsed form of the formula; null means only the text is known, and FormulaDataLength then
	/// reports 0.
	/// </summary>
	private Byte[] fFormulaData = null;
	private object fResult = null;
	private String fText = string.Empty;

	/// <summary>
	/// Every constructor sets both owner indexes to 0, and Clone goes through a constructor, so a
	/// copy gets 0 rather than the source's values.
	/// </summary>
	internal int fOwnerFormulaGlobalIndex = 0;
	internal int fOwnerFormulaCellIndex = 0;

	/// <summary>
	/// The formula as text.
	/// </summary>
	public string Text
	{
		get{return this.fText;}
		set
		{
			this.fText = value;
			// Dropping the parsed bytes keeps them from describing the old text; SetText changes
			// the text while keeping them.
			this.fFormulaData = null;
		}
	}

	internal byte[] GetFormulaData(){return fFormulaData;}
	internal void SetFormulaData(byte[] fmla) {fFormulaData = fmla;}
	internal int FormulaDataLength
	{
		get{
			if (GetFormulaData() == null) return 0;
			return GetFormulaData().Length;
		}
	}


	/// <summary>
	/// The result of evaluating the formula, if it was evaluated.
	/// </summary>
	public object Result
	{
		get{return this.fResult;}
		set{this.fResult = value;}
	}
	

	/// <summary>
	/// Creates an empty TFormula.
	/// </summary>
	public TFormula()
	{
		this.fFormulaData = null;
		this.fResult = null;
		this.fText = string.Empty;

		this.fOwnerFormulaGlobalIndex = 0;
		this.fOwnerFormulaCellIndex = 0;
	}
	
	/// <summary>
	/// Creates a TFormula with the specified formula text and no result.
	/// </summary>
	/// <param name="aText">Formula text.</param>
	public TFormula(string aText)
	{
		// Goes through the Text setter, so the parsed bytes start out null.
		Text = aText;
		this.fResult = null;

		this.fOwnerFormulaGlobalIndex = 0;
		this.fOwnerFormulaCellIndex = 0;
	}

	/// <summary>
	/// Creates a new TFormula.
	/// </summary>
	/// <param name="aText">Formula text.</param>
	/// <param name="aResult">Formula result, if any.</param>
	public TFormula(string aText, object aResult)
	{
		Text = aText;
		this.fResult = aResult;

		this.fOwnerFormulaGlobalIndex = 0;
		this.fOwnerFormulaCellIndex = 0;
	}

	internal TFormula(string aText, object aResult, byte[] aData)
	{
		this.fText = aText;
		// A non-null array is copied, so later changes to the caller's array do not reach this
		// formula.
		if (aData == null) this.SetFormulaData(null);
		else 
		{
			this.SetFormulaData(new byte[aData.Length]);
			aData.CopyTo(this.GetFormulaData(),0);
		}
		this.fResult = aResult;

		this.fOwnerFormulaGlobalIndex = 0;
		this.fOwnerFormulaCellIndex = 0;
	}

	internal void SetText(string value)
	{
		// Unlike the Text setter, this leaves the parsed bytes in place.
		this.fText = value;
	}

	#region ICloneable Members
	///<exclude/>
	public object Clone()
	{
		// The internal constructor copies the byte array, so the clone's bytes are independent;
		// Result is shared by reference.
		return new TFormula(Text, Result, GetFormulaData());
	}

	#endregion

	#region IConvertible Members
	#region IConvertible Members

	/// <exclude/>
	[System.CLSCompliant(false)]
	public ulong ToUInt64(System.IFormatProvider provider)
	{
		// A null Result becomes 0; any other value goes through Convert.ToUInt64, which throws for
		// values it cannot convert.
		if (Result == null) return 0;
		return Convert.ToUInt64(Result);
	}

	/// <exclude/>
	[System.CLSCompliant(false)]
	public sbyte ToSByte(System.IFormatProvider provider)
	{
		if (Result == null) return 0;
		return Convert.ToSByte(Result, provider);
	}

	/// <exclude/>
	public double ToDouble(System.IFormatProvider provider)
	{
		if (Result == null) return 0;
		return Convert.ToDouble(Result);
	}

	/// <exclude/>
	public DateTime ToDateTime(System.IFormatProvider provider)
	{
		// With no result this yields DateTime.MinValue instead of throwing.
		if (Result == null) return DateTime.MinValue;
		return Convert.ToDateTime(Result, provider);
	}

	/// <exclude/>
	public float ToSingle(System.IFormatProvider provider)
	{
		if (Result == null) return 0;
		return Convert.ToSingle(Result);
	}

	/// <exclude/>
	public bool ToBoolean(System.IFormatProvider provider)
	{
		if (Result == null) return false;
		return Convert.ToBoolean(Result, provider);
	}

	/// <exclude/>
	public int ToInt32(System.IFormatProvider provider)
	{
		if (Result == null) return 0;
		return Convert.ToInt32(Result);
	}

	/// <exclude/>
	[System.CLSCompliant(false)]
	public ushort ToUInt16(System.IFormatProvider provider)
	{
		if (Result == null) return 0;
		return Convert.ToUInt16(Result);
	}

	/// <exclude/>
	public short ToInt16(System.IFormatProvider provider)
	{
		if (Result == null) return 0;
		return Convert.ToInt16(Result, provider);
	}

	/// <exclude/>
	public string ToString(System.IFormatProvider provider)
	{
		if (Result == null) return string.Empty;
		return Convert.ToString(Result);
	}

	/// <exclude/>
	public byte ToByte(System.IFormatProvider provider)
	{
		if (Result == null) return 0;
		return Convert.ToByte(Result, provider);
	}

	/// <exclude/>
	public char ToChar(System.IFormatProvider provider)
	{
		// A null Result gives a space character.
		if (Result == null) return ' ';
		return Convert.ToChar(Result, provider);
	}

	/// <exclude/>
	public long ToInt64(System.IFormatProvider provider)
	{
		if (Result == null) return 0;
		return Convert.ToInt64(Result);
	}

	/// <exclude/>
	public TypeCode GetTypeCode()
	{
		// Reports Object whatever Result holds.
		return TypeCode.Object;
	}

	/// <exclude/>
	public decimal ToDecimal(System.IFormatProvider provider)
	{
		if (Result == null) return 0;
		return Convert.ToDecimal(Result);
	}

	/// <exclude/>
	public object ToType(System.Type conversionType, System.IFormatProvider provider)
	{
		// With no result, value types get their default instance (0 for int) and reference types
		// get null; otherwise Result must implement IConvertible or the cast throws.
		if (Result == null) return conversionType.IsValueType ? Activator.CreateInstance(conversionType) : null;
		return ((IConvertible)Result).ToType(conversionType, provider);
	}

	/// <exclude/>
	[System.CLSCompliant(false)]
	public uint ToUInt32(System.IFormatProvider provider)
	{
		if (Result == null) return 0;
		return Convert.ToUInt32(Result);
	}


	#endregion

	#endregion

	#region Object members

	/// <summary>
	///  Returns the formula result as a string.
	/// </summary>
	public override string ToString()
	{
		if (Result == null) return string.Empty;
		return Convert.ToString(Result);
	}

	/// <exclude/>
	public override bool Equals(object obj)
	{
		// Compares Text only, so new TFormula("=A1", 1) equals new TFormula("=A1", 2); two null
		// texts count as equal.
		TFormula func = obj as TFormula;
		if (func == null) return false;
		if (Text == null) 
		{
			if (func.Text == null) return true;
			return false;
		}
		return Text.Equals(func.Text);
	}

	/// <exclude/>
	public override int GetHashCode()
	{
		// Hashes Text only, matching Equals; a null Text hashes to 0.
		if (Text == null) return 0;
		return Text.GetHashCode();
	}
	

	#endregion

}
}
