using System;

namespace FlexCel.Core
{
	/// <summary>Error codes of the library; each name is a key of the flxmsg resource.</summary>
	public enum FlxErr
	{
		ErrInternal,
		ErrBiffReadOnEOF,
		ErrInvalidDate
	}

	/// <summary>Message keys of the flxmsg resource that are not errors.</summary>
	public enum FlxMessage
	{
	}

	/// <summary>Kind of whitespace kept in a formula.</summary>
	public enum FormulaAttr
	{
	}

	/// <summary>Image formats that can be stored in a workbook.</summary>
	public enum TXlsImgType
	{
		Unknown, Emf, Wmf, Jpeg, Png, Bmp
	}

	/// <summary>Encryption used when a file is saved with an open password.</summary>
	public enum TEncryptionType
	{
		Standard
	}

	/// <summary>Kind of value held by a cell.</summary>
	public enum TCellType
	{
		Empty, Number, DateTime, String, Bool, Error
	}

	/// <summary>Error values a formula can give, with their codes in the file.</summary>
	public enum TFlxFormulaErrorValue
	{
		ErrNull = 0x00, ErrDiv0 = 0x07, ErrValue = 0x0F, ErrRef = 0x17, ErrName = 0x1D, ErrNum = 0x24, ErrNA = 0x2A
	}

	/// <summary>Called when a file needs a password to be opened.</summary>
	public delegate void OnPasswordEventHandler(object sender, OnPasswordEventArgs e);

	/// <summary>A list of the fonts of a workbook.</summary>
	public interface IFlexCelFontList
	{
		TFlxFont GetFont(int fontIndex);
	}

	/// <summary>First and last position of a match.</summary>
	public struct TIndexPos
	{
		public int I1;
		public int I2;

		public TIndexPos(int aI1, int aI2)
		{
			I1 = aI1;
			I2 = aI2;
		}
	}
}
