/*
 * Hatch fills become uncolored 8x8 tiling patterns that share one pattern color space, /CSp.
 * WritePattern reserves an object number and lists the pattern as /Pa plus its Id;
 * WritePatternObject writes that object later under the same number, so it must come after. The
 * static WriteColorSpace returns the number that WriteColorSpaceObject then writes. Patterns
 * compare by hatch style alone.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace FlexCel.Pdf
{
	/// <summary>
	/// A hatch pattern: an uncolored 8x8 tiling pattern, painted in the color given when it is selected.
	/// </summary>
	internal class TPdfPattern: IComparable
	{
		private const string ColorSpace = "/CSp";
		private int Id;
		private int ObjNum;
		private HatchStyle Style;

		internal TPdfPattern(int aId, HatchStyle aStyle)
		{
			Id = aId;
			Style = aStyle;
		}

		public int CompareTo(object obj)
		{
			// The same style compares as 0 whatever the Id; the color is not part of a pattern, so
			// one pattern object serves every color.
			return Style.CompareTo(((TPdfPattern)obj).Style);
		}

		/// <summary>
		/// Makes the pattern in color c the fill color.
		/// </summary>
		internal void Select(TPdfStream stream, Color c)
		{
			// For an uncolored pattern, scn takes the color components before the pattern name.
			TBaseRecord.WriteLine(stream, ColorSpace + " cs " + TBaseRecord.ColorToString(c) + " /Pa" + Id + " scn");
		}

		internal void WritePattern(TPdfStream stream, TXRefSection XRef)
		{
			ObjNum = XRef.GetNextObjNum(stream);
			TBaseRecord.WriteLine(stream, "/Pa" + Id + " " + TIndirectRecord.GetCallObj(ObjNum));
		}

		/// <summary>
		/// Writes the entry of the pattern color space and returns the object number it refers to.
		/// </summary>
		internal static int WriteColorSpace(TPdfStream stream, TXRefSection XRef)
		{
			int Result = XRef.GetNextObjNum(stream);
			TBaseRecord.WriteLine(stream, ColorSpace + " " + TIndirectRecord.GetCallObj(Result));
			return Result;
		}

		internal static void WriteColorSpaceObject(TPdfStream stream, TXRefSection XRef, int ColorSpaceNum)
		{
			XRef.WriteToStream(ColorSpaceNum, stream);
			TIndirectRecord.SaveHeader(stream, ColorSpaceNum);
			// Pattern over DeviceRGB is what lets the RGB color come from scn at selection.
			TBaseRecord.WriteLine(stream, "[" + TPdfTokens.GetString(TPdfToken.PatternName) + " " + TPdfTokens.GetString(TPdfToken.DeviceRGBName) + "]");
			TIndirectRecord.SaveTrailer(stream);
		}

		internal void WritePatternObject(TPdfStream stream, TXRefSection XRef)
		{
			string Lines;
			switch (Style)
			{
				// Tile coordinates, with y up: Horizontal strokes from (0,4) to (8,4) across the
				// middle, and the tile repeats every 8 units.
				case HatchStyle.Horizontal: Lines = "0 4 m 8 4 l"; break;
				case HatchStyle.Vertical: Lines = "4 0 m 4 8 l"; break;
				case HatchStyle.ForwardDiagonal: Lines = "0 8 m 8 0 l"; break;
				case HatchStyle.BackwardDiagonal: Lines = "0 0 m 8 8 l"; break;
				case HatchStyle.Cross: Lines = "0 4 m 8 4 l 4 0 m 4 8 l"; break;
				case HatchStyle.DiagonalCross: Lines = "0 8 m 8 0 l 0 0 m 8 8 l"; break;
				default: Lines = "3 4 m 5 4 l"; break; //other styles are drawn as dots.
			}

			XRef.WriteToStream(ObjNum, stream);
			TIndirectRecord.SaveHeader(stream, ObjNum);
			TDictionaryRecord.BeginDictionary(stream);
			TDictionaryRecord.SaveKey(stream, TPdfToken.TypeName, TPdfToken.PatternName);
			TDictionaryRecord.SaveKey(stream, TPdfToken.PatternTypeName, 1);
			// PaintType 2 makes the tile uncolored, so its stream sets no color of its own;
			// TilingType 1 keeps the spacing constant.
			TDictionaryRecord.SaveKey(stream, TPdfToken.PaintTypeName, 2);
			TDictionaryRecord.SaveKey(stream, TPdfToken.TilingTypeName, 1);
			TDictionaryRecord.SaveKey(stream, TPdfToken.BBoxName, "[0 0 8 8]");
			TDictionaryRecord.SaveKey(stream, TPdfToken.XStepName, 8);
			TDictionaryRecord.SaveKey(stream, TPdfToken.YStepName, 8);
			TDictionaryRecord.SaveKey(stream, TPdfToken.ResourcesName, "<< >>");
			TStreamRecord.SaveData(stream, TBaseRecord.Coder.GetBytes(Lines + " S"));
			TIndirectRecord.SaveTrailer(stream);
		}
	}
}
