using System; using System.IO; using System.Drawing; using FlexCel.Core;

namespace FlexCel.Core
{
    // This class is used to hold values for a Defined Name.    For example: 
///  Define a Name Annual_Rate with the formula =Sheet1!$C$10   that can then  
/// be easily used  in formulas elsewhere in this workbook 
public class TXlsNamedRange : TXlsCellRange {
	/// <summary>
	/// Holds one defined name: its range coordinates, the sheet it belongs to, its option bits and
	/// the formula in parsed and text form.
	/// </summary>
	private string fName;
	private int fSheetIndex;
	private int fNameSheetIndex;
	private int fOptionFlags;
	private byte[] fFormulaData;
	private string fRangeFormula;

	/// <param name="aName">The name of the named range.</param>
	/// <param name="aSheetIndex">0 based index to the Sheet of the top left cell in the named range.</param>
	/// <param name="aFirstRow">Top row for also NamedRange</param>
	/// <param name="aFirstCol">Left-most column for this TXlsCellRange</param>
	/// <param name="aLastRow">Bottom row for TXlsCellRange</param>
	/// <param name="aLastCol">Right-most column for NamedRange</param>
	/// <param name="aOptionFlags">Option flags used for storing a Built-in name</param>
	/// <param name="aFormulaData">Excel-internal parsed data for defining the range ( in a NAME record)</param>
	/// <param name="aRangeFormula">Named range–defined string (on a human-readable formula basis).</param>
	public TXlsNamedRange(string aName, int aSheetIndex, int aFirstRow, int aFirstCol, int aLastRow, int aLastCol, int aOptionFlags, byte[] aFormulaData, string aRangeFormula): base (aFirstRow, aFirstCol, aLastRow, aLastCol)
	{
		// NameSheetIndex starts at 0 here. The local-name overloads chain to this constructor and
		// set it afterwards.
		Name = aName; SheetIndex = aSheetIndex; NameSheetIndex = 0; OptionFlags = aOptionFlags;
		
		// The parsed bytes are copied, so later changes to the caller's array do not reach this
		// name. A null array stays null.
		if (aFormulaData == null) FormulaData = null; 
		else
		{
			FormulaData = new Byte[aFormulaData.Length];
			System.Array.Copy(aFormulaData, 0, FormulaData, 0, aFormulaData.Length);
		}
		
		RangeFormula = aRangeFormula; 
	}

	/// <summary>
	/// Creates a named range for a local name.
	/// </summary>
	/// <param name="aName">The name of the named range.</param>
	/// <param name="aNameSheetIndex">The Sheet index for the sheet in which this name is Used.</param>
	/// <param name="aSheetIndex">0 based index to the Sheet of the top left cell in the named range.</param>
	/// <param name="aFirstRow">Top row for also NamedRange</param>
	/// <param name="aFirstCol">Left-most column for this TXlsCellRange</param>
	/// <param name="aLastRow">Bottom row for TXlsCellRange</param>
	/// <param name="aLastCol">Right-most column for NamedRange</param>
	/// <param name="aOptionFlags">Option flags used for storing a Built-in name</param>
	/// <param name="aRangeFormula">Named range–defined string (on a human-readable formula basis).</param>
	public TXlsNamedRange(string aName, int aNameSheetIndex, int aSheetIndex, int aFirstRow, int aFirstCol, int aLastRow, int aLastCol, int aOptionFlags, string aRangeFormula): this (aName, aSheetIndex, aFirstRow, aFirstCol, aLastRow, aLastCol, aOptionFlags, null, aRangeFormula)
	{
		// This runs after the chained constructor, which has already set it to 0.
		NameSheetIndex = aNameSheetIndex;
	}

	/// <summary>
	/// NamedRange with an already parsed formula for a local name
	/// </summary>
	/// <param name="aName">The name of the named range.</param>
	/// <param name="aNameSheetIndex">The Sheet index for the sheet in which this name is Used.</param>
	/// <param name="aSheetIndex">0 based index to the Sheet of the top left cell in the named range.</param>
	/// <param name="aFirstRow">Top row for also NamedRange</param>
	/// <param name="aFirstCol">Left-most column for this TXlsCellRange</param>
	/// <param name="aLastRow">Bottom row for TXlsCellRange</param>
	/// <param name="aLastCol">Right-most column for NamedRange</param>
	/// <param name="aOptionFlags">Option flags used for storing a Built-in name</param>
	/// <param name="aFormulaData">Excel-internal parsed data for defining the range ( in a NAME record)</param>
	/// <param name="aRangeFormula">Named range–defined string (on a human-readable formula basis).</param>
	public TXlsNamedRange(string aName, int aNameSheetIndex, int aSheetIndex, int aFirstRow, int aFirstCol, int aLastRow, int aLastCol, int aOptionFlags, byte[] aFormulaData, string aRangeFormula): this (aName, aSheetIndex, aFirstRow, aFirstCol, aLastRow, aLastCol, aOptionFlags, aFormulaData, aRangeFormula)
	{
		NameSheetIndex = aNameSheetIndex;
	}

	/// <summary>
	/// Creates a new Name.
	/// </summary>
	/// <param name="aName">The name of the named range.</param>
	/// <param name="aNameSheetIndex">The Sheet index for the sheet in which this name is Used.</param>
	/// <param name="aOptionFlags">Option flags</param>
	/// <param name="aRangeFormula">Named range–defined string (on a human-readable formula basis).</param>
	public TXlsNamedRange(string aName, int aNameSheetIndex, int aOptionFlags, string aRangeFormula): this(aName, 1, 1, 1, 1, 1, aOptionFlags, null, aRangeFormula)
	{
		// Names given only by formula text get placeholder coordinates of 1,1,1,1 and sheet index
		// 1. The range is carried by RangeFormula.
		NameSheetIndex = aNameSheetIndex;
	}

	public TXlsNamedRange(): base()
	{
		// RangeFormula and FormulaData stay null with this constructor. NameSheetIndex stays 0.
		Name = string.Empty; SheetIndex = 0; OptionFlags = 0;
	}

	///<summary>The name of the named range</summary>
	public string Name
	{
		get{return fName;}
		set{fName = value;}
	}

	/// <summary>
	/// 0-based-Index of the top left cell in the named range. 
	/// </summary>
	public int SheetIndex
	{
		get{return fSheetIndex;}
		set{fSheetIndex = value;}
	}

	/// <summary>
	/// Index of the sheet where the name is located. 0 is global
	/// </summary>
	public int NameSheetIndex
	{
		get {return fNameSheetIndex;}
		set {fNameSheetIndex = value;}
	}

	/// <summary>
	/// Option flags used for storing a Built-in name. In general, this contains some information
	/// about the name. 
	/// </summary>
	public int OptionFlags
	{
		get {return fOptionFlags;}
		set {fOptionFlags = value;}
	}

	/// <summary>
	/// Named range–defined string (on a human-readable formula basis)
	/// </summary>
	public string RangeFormula
	{
		get {return fRangeFormula;}
		set {fRangeFormula = value;}
	}

	/// <summary>
	/// Excel-internal parsed data for defining the range ( in a NAME record). Generally, you just want to look at RangeFormula.
	/// </summary>
	public Byte[] FormulaData
	{
		get{return fFormulaData;}
		set{fFormulaData = value;}
	}

	/// <summary>
	/// Option Flags.
	/// </summary> 
	public bool Hidden
	{
		// Bit 0 of OptionFlags. Each flag property reads or writes one bit and leaves the other
		// bits alone. For example, OptionFlags 0x21 gives Hidden and BuiltIn true.
		get{return (fOptionFlags & 1) != 0;}
		set 
		{
			if (value) fOptionFlags |= 1;
			else fOptionFlags &= ~1;
		}
	}

	/// <summary>
	/// Option Flags.
	/// </summary> 
	public bool Function
	{
		// Bit 1 (value 2) of OptionFlags.
		get{return (fOptionFlags & 2) != 0;}
		set 
		{
			if (value) fOptionFlags |= 2;
			else fOptionFlags &= ~2;
		}
	}

	/// <summary>
	/// Option Flags.
	/// </summary>
	public bool VisualBasicProc
	{
		// Bit 2 (value 4) of OptionFlags.
		get{return (fOptionFlags & 4) != 0;}
		set 
		{
			if (value) fOptionFlags |= 4;
			else fOptionFlags &= ~4;
		}
	}

	/// <summary>
	/// Option Flags.
	/// </summary>
	public bool Proc
	{
		// Bit 3 (value 8) of OptionFlags.
		get{return (fOptionFlags & 8) != 0;}
		set 
		{
			if (value) fOptionFlags |= 8;
			else fOptionFlags &= ~8;
		}
	}

	/// <summary>
	/// Option Flags.
	/// </summary>
	public bool CalcExp
	{
		// Bit 4 (value 0x10) of OptionFlags.
		get{return (fOptionFlags & 0x10) != 0;}
		set 
		{
			if (value) fOptionFlags |= 0x10;
			else fOptionFlags &= ~0x10;
		}
	}

	/// <summary>
	/// Option Flags.
	/// </summary>
	public bool BuiltIn
	{
		// Bit 5 (value 0x20) of OptionFlags.
		get{return (fOptionFlags & 0x20) != 0;}
		set 
		{
			if (value) fOptionFlags |= 0x20;
			else fOptionFlags &= ~0x20;
		}
	}
}
}
