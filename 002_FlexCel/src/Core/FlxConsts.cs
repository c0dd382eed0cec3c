using System; using System.IO; using System.Drawing; using FlexCel.Core;

namespace FlexCel.Core
{
/// <summary>
/// Defines the internal constants of FlexCelCore.
/// </summary>
public sealed class FlxConsts
{
	/// <summary>
	/// Max columns in a spreadsheet. Always 256 when saving to .xls.
	/// </summary>
	public const int Max_Columns = 255;

	/// <summary>
	/// Max rows in a spreadsheet.Always 65536 when saving to .xls.
	/// </summary>
	public const int Max_Rows = 65535;

	/// <summary>
	/// Max sheets in a spreadsheet.Always 255 when saving to .xls.
	/// </summary>
	public const int Max_Sheets = 255;


	/// <summary>
	/// Brightness of an image. 1.0 (FixedTo16/65535) = full brightness.
	/// </summary>
	public const int DefaultBrightness = 0;
	/// <summary>
	/// Contrast of an image. 1.0 (FixedTo16/65535) = full contrast.
	/// </summary>
	public const int DefaultContrast = 65536;
	/// <summary>
	/// Gamma of an image. 1.0 (FixedTo16/65535) = full gamma.
	/// </summary>
	public const int DefaultGamma = 0;
	/// <summary>
	/// Default rotation of an image.
	/// </summary>
	public const int DefaultRotation = 0;

	/// <summary>
	/// No Transparent color is defined for this image.
	/// </summary>
	public const long NoTransparentColor = -1;

	/// <summary>
	/// Object path separator string.
	/// </summary>
	public const string ObjectPathSeparator = "\\";


	private static bool CompareArray(byte[] a, byte[] b, int offset)
	{
		// Returns false when a is null or when no more than b.Length bytes lie after offset. A
		// match needs strictly more bytes than the signature.
		if (a == null || a.Length - offset <= b.Length) return false;

		for (int i = 0; i < b.Length; i++)
		{
			if (a[i + offset] != b[i]) return false;
		}
		return true;
	}

	/// <summary>
	/// Strips the OLE header of a bmp, emf or wmf file.
	/// </summary>
	/// <param name="data">Image data.</param>
	/// <returns>The image data without the OLE header.</returns>
	/// <remarks>Metafiles can be prepended with an OLE header of variable length. This will cause the metafile to be displayed in a wrong
	///	position when preceeded with this header. Stripping it causes the metafile to look correctly. This method does this. If the
	///	header is not found, it returns the same byte array.
    /// FlexCel does this automatically, so you wont need to use it.</remarks>
	public static byte[] StripOLEHeader(byte[] data)
	{
		byte[] OLEHeader = new byte[]{0x15, 0x1C};

		// Only data that starts with the two wrapper bytes and is at least 4 bytes long is
		// unwrapped. Anything else is returned as it is.
		if (data == null || data.Length < 4 || !CompareArray(data, OLEHeader, 0))
			return data;

		int SizeOfOLEHeader;
		int start;

		// The header size is read as a little-endian 16-bit value at byte 2, minus 1.
		SizeOfOLEHeader = BitConverter.ToUInt16(data, 2) - 1;
		start = -1;
		// At most 512 positions past the header are tried when looking for a known image
		// signature.
		int max = Math.Min(512, data.Length - SizeOfOLEHeader);

		for (int i = 0; i < max; i++)
		{
			if (GetImageType(data, SizeOfOLEHeader + i) != TXlsImgType.Unknown)
			{
				start = i; break;
			}
		}

		// No known signature found means the input array is returned unchanged.
		if (start < 0) return data;

		byte[] ret = new byte[data.Length - SizeOfOLEHeader - start];
		// The copy starts at SizeOfOLEHeader + start, which is data.Length - ret.Length.
		System.Array.Copy(data, data.Length - ret.Length, ret, 0, ret.Length);
		return ret;
	}

	/// <summary>
	/// Gets the image type.
	/// </summary>
	public static TXlsImgType GetImageType(Byte[] data, int position)
	{
		byte[] EMFHeader = new byte[]{0x20, 0x45, 0x4D, 0x46}; //Header.dSignature=0x20454D46
		// The EMF signature sits 40 bytes into the header record, not at its start.
		if (CompareArray(data, EMFHeader, position + 40)) 
			return TXlsImgType.Emf; 

		byte[] PNGHeader = new byte[]{0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A}; //89 50 4E 47 0D 0A 1A 0A
		if (CompareArray(data, PNGHeader, position)) 
			return TXlsImgType.Png;  

		byte[] JPGHeader = new byte[]{0xFF, 0xD8, 0xFF, 0xE0}; //FF D8 FF E0
		byte[] JPEGHeader = new byte[]{0x4A, 0x46, 0x49, 0x46, 0x00};//"JFIF\0"
		// JPEG needs both the start marker and the JFIF tag 6 bytes later.
		if (CompareArray(data, JPGHeader, position) && CompareArray(data, JPEGHeader, position + 6))
			return TXlsImgType.Jpeg;  

		byte[] WMFHeader = new byte[]{0xD7, 0xCD, 0xC6, 0x9A}; //D7 CD C6 9A
		if (CompareArray(data, WMFHeader, position)) 
			return TXlsImgType.Wmf;  

		byte[] BMPHeader = new byte[]{0x42, 0x4D};  //"BM"
		// This is checked last because a two-byte match is the loosest test.
		if (CompareArray(data, BMPHeader, position)) 
			return TXlsImgType.Bmp;  
   
		return TXlsImgType.Unknown;
	}

	/// <summary>
	/// Returns the file type for a byte array with an image.
	/// </summary>
	/// <param name="data">byte array to test</param>
	/// <returns>The image type, or Unknown if it is not recognized.</returns>
	public static TXlsImgType GetImageType(Byte[] data)
	{
		return GetImageType(data, 0);
	}

	/// <summary>
	/// Transforms a column number into a column letter (Column A, etc).
	/// </summary>
	/// <param name="C">1-based column number.</param>
	/// <returns>The column letters.</returns>
	public static string EncodeColumn(int C)
	{
		int i = 26;
		// C is 1-based. For example, 1 gives "A", 26 gives "Z", and 28 gives EncodeColumn(1) +
		// 'B', which is "AB".
		if (C <= i) return ((char)('A' + C - 1)).ToString();
		return EncodeColumn((C - 1) / i) + ((char)('A' + (C - 1) % i)).ToString();
	}

	internal static long GetTag(int i, int j)
	{
		// i goes in the bits above 16 and j is added. A j of 65536 or more runs into i's bits. For
		// example, (2, 3) gives 131075.
		return ((long)i << 16) + j;
	}

	///<summary>Constructor for TFlxConsts. It is never used</summary>
	private FlxConsts()
	{
	}

    ///<summary>This is the column width used by "Excel adapt to content" when you have EarlyColumnWidth = true.</summary>
    [Obsolete("This constant will not work when the user modifies the default font on a file. Use ExcelMetrics.DefColWidthAdapt instead.")]
    public readonly static int DefColWidthAdapt = 293;

    /// <summary>
    ///  This is the factor you should use to multiply a value on points to convert to a column width unit in the Excel UI.
    /// </summary>
    [Obsolete("This constant will not work when the user modifies the default font on a file. Use ExcelMetrics.ColMult instead.")]
    public readonly static float ColMult = 36.57143f;

    /// <summary>
    /// This is the factor you should use to multiply a value on points to convert to a row height unit in the Excel UI.
    /// </summary>
    public readonly static float RowMult = 15f;

    /// <summary>
    /// This is the factor you should use to multiply a value that is in pixels, Points or in Excel UI Cell Heights to convert to a Row height value as seen in a screen.
    /// </summary>
    [Obsolete("This constant will not work when the user modifies the default font on a file. Use ExcelMetrics.ColMultDisplay instead.")]
    public readonly static float ColMultDisplay = 33.45f;


    /// <summary>
    /// This is the factor you should use to multiply a value that is in 1/20 of a points or in Excel UI Row Heights to convert to a Row height value as seen in a screen.
    /// </summary>
    [Obsolete("Use ExcelMetrics.ColMultDisplay instead.")]
    public readonly static float RowMultDisplay = 14.72f;

}
}
