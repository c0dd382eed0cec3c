/*
 * Maps each PDF keyword or name to the text written for it. GetString indexes the Tokens array by
 * the enum's numeric value, so the array must list its strings in exactly the enum's order.
 */
namespace FlexCel.Pdf
{
	/// <summary>
	/// Keywords and names of the PDF file format. Members ending in Name are written as /Name.
	/// </summary>
	internal enum TPdfToken
	{
		/// <summary>
		/// Inserting or moving a member here needs the same change in Tokens, or every later member
		/// gets a neighbour's string.
		/// </summary>
		Header, HeaderComment, XRef, Trailer, StartXRef, Eof, Obj, EndObj, Stream, EndStream,
		SizeName, RootName, InfoName, FontName, XObjectName, PatternName, ColorSpaceName, ExtGStateName,
		TypeName, SubtypeName, CatalogName, PagesName, PageName, KidsName, CountName, ParentName,
		MediaBoxName, ResourcesName, ContentsName, LengthName, FilterName, FlateDecodeName,
		Type1Name, BaseFontName, EncodingName, WinAnsiEncodingName, FirstCharName, LastCharName, WidthsName,
		TitleName, CreationDateName, AnnotsName, AnnotName, TextName, RectName, ColorName,
		ImageName, WidthName, HeightName, BitsPerComponentName, DeviceRGBName,
		PatternTypeName, PaintTypeName, TilingTypeName, BBoxName, XStepName, YStepName,
		StrokeAlphaName, FillAlphaName
	}

	internal sealed class TPdfTokens
	{
		/// <summary>
		/// The private constructor leaves only the static GetString in use.
		/// </summary>
		private TPdfTokens(){}

		// Same order as TPdfToken.
		private static readonly string[] Tokens =
		{
			"%PDF-1.4", "%\u00e2\u00e3\u00cf\u00d3", "xref", "trailer", "startxref", "%%EOF", "obj", "endobj", "stream", "endstream",
			"/Size", "/Root", "/Info", "/Font", "/XObject", "/Pattern", "/ColorSpace", "/ExtGState",
			"/Type", "/Subtype", "/Catalog", "/Pages", "/Page", "/Kids", "/Count", "/Parent",
			"/MediaBox", "/Resources", "/Contents", "/Length", "/Filter", "/FlateDecode",
			"/Type1", "/BaseFont", "/Encoding", "/WinAnsiEncoding", "/FirstChar", "/LastChar", "/Widths",
			"/Title", "/CreationDate", "/Annots", "/Annot", "/Text", "/Rect", "/C",
			"/Image", "/Width", "/Height", "/BitsPerComponent", "/DeviceRGB",
			"/PatternType", "/PaintType", "/TilingType", "/BBox", "/XStep", "/YStep",
			"/CA", "/ca"
		};

		internal static string GetString(TPdfToken Token)
		{
			// A plain array lookup: for example ColorName gives /C, StrokeAlphaName gives /CA and
			// FillAlphaName gives /ca.
			return Tokens[(int)Token];
		}
	}
}
