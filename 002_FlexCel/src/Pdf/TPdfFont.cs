using System;
using System.Collections;
using System.Drawing;
using System.Text;

namespace FlexCel.Pdf
{
	/// <summary>
	/// How fonts of the sheet are replaced by PDF fonts.
	/// </summary>
	internal enum TFontMapping
	{
		/// <summary>Every font is written as the standard Helvetica family.</summary>
		ReplaceAllFonts
	}

	/// <summary>
	/// Which fonts are embedded in the file.
	/// </summary>
	internal enum TFontEmbed
	{
		None
	}

	/// <summary>
	/// Handlers called while fonts are added. Nothing is called for standard fonts.
	/// </summary>
	internal class TFontEvents
	{
	}

	/// <summary>
	/// A standard PDF font of a page, with the range of characters shown in it.
	/// </summary>
	internal class TPdfFont
	{
		// Helvetica widths of characters 32 to 126, in 1/1000 of the font size.
		private static readonly int[] HelveticaWidths =
		{
			278, 278, 355, 556, 556, 889, 667, 191, 333, 333, 389, 584, 278, 333, 278, 278,
			556, 556, 556, 556, 556, 556, 556, 556, 556, 556, 278, 278, 584, 584, 584, 556,
			1015, 667, 667, 722, 722, 667, 611, 778, 722, 278, 500, 667, 556, 833, 722, 778,
			667, 778, 722, 667, 611, 722, 667, 944, 667, 667, 611, 278, 278, 278, 469, 556,
			333, 556, 556, 500, 556, 556, 278, 556, 556, 222, 222, 500, 222, 833, 556, 556,
			556, 556, 333, 500, 278, 556, 500, 722, 500, 500, 500, 334, 260, 334, 584
		};

		private int Id;
		private int ObjNum;
		private bool Bold;
		private bool Italic;
		private int FirstChar = 255;
		private int LastChar = 0;

		private TPdfFont(int aId, bool aBold, bool aItalic)
		{
			Id = aId;
			Bold = aBold;
			Italic = aItalic;
		}

		/// <summary>
		/// Standard fonts need no data in the file, so mapping, Embed, Compress, HideWysiwyg and
		/// FontEvents change nothing; a Unicode string shows its WinAnsi characters.
		/// </summary>
		internal static TPdfFont CreatePdfFont(TFontMapping mapping, Font aFont, bool IsUnicode, int aId, TFontEmbed Embed, bool Compress, bool HideWysiwyg, TFontEvents FontEvents)
		{
			return new TPdfFont(aId, aFont.Bold, aFont.Italic);
		}

		/// <summary>
		/// Accented letters are as wide as their base letter.
		/// </summary>
		private static int CharWidth(int c)
		{
			if (c > 126) c = TBaseRecord.Coder.GetString(new byte[]{(byte)c}).Normalize(NormalizationForm.FormD)[0];
			return c >= 32 && c <= 126 ? HelveticaWidths[c - 32] : 556;
		}

		/// <summary>
		/// Width in points of s written in (regular) Helvetica of the given size.
		/// </summary>
		internal static float MeasureString(string s, float Size)
		{
			int w = 0;
			foreach (byte b in TBaseRecord.Coder.GetBytes(s)) w += CharWidth(b);
			return w * Size / 1000f;
		}

		/// <summary>
		/// Widens the range of characters written in the font's widths.
		/// </summary>
		internal void AddString(string s)
		{
			foreach (byte b in TBaseRecord.Coder.GetBytes(s))
			{
				FirstChar = Math.Min(FirstChar, b);
				LastChar = Math.Max(LastChar, b);
			}
		}

		internal void Select(TPdfStream stream, float Size)
		{
			TBaseRecord.WriteLine(stream, "/F" + Id + " " + TBaseRecord.FloatToString(Size) + " Tf");
		}

		internal void WriteFont(TPdfStream stream, TXRefSection XRef)
		{
			ObjNum = XRef.GetNextObjNum(stream);
			TBaseRecord.WriteLine(stream, "/F" + Id + " " + TIndirectRecord.GetCallObj(ObjNum));
		}

		internal void WriteFontObject(TPdfStream stream, TXRefSection XRef)
		{
			XRef.WriteToStream(ObjNum, stream);
			TIndirectRecord.SaveHeader(stream, ObjNum);
			TDictionaryRecord.BeginDictionary(stream);
			TDictionaryRecord.SaveKey(stream, TPdfToken.TypeName, TPdfToken.FontName);
			TDictionaryRecord.SaveKey(stream, TPdfToken.SubtypeName, TPdfToken.Type1Name);
			TDictionaryRecord.SaveKey(stream, TPdfToken.BaseFontName, "/Helvetica" + (Bold || Italic ? "-" : "") + (Bold ? "Bold" : "") + (Italic ? "Oblique" : ""));
			TDictionaryRecord.SaveKey(stream, TPdfToken.EncodingName, TPdfToken.WinAnsiEncodingName);
			if (!Bold && FirstChar <= LastChar) //Oblique has the widths of the regular font; bold ones are left to the viewer.
			{
				string Widths = "[";
				for (int c = FirstChar; c <= LastChar; c++) Widths += (c % 16 == 0 ? "\n" : " ") + CharWidth(c);
				TDictionaryRecord.SaveKey(stream, TPdfToken.FirstCharName, FirstChar);
				TDictionaryRecord.SaveKey(stream, TPdfToken.LastCharName, LastChar);
				TDictionaryRecord.SaveKey(stream, TPdfToken.WidthsName, Widths + "]");
			}
			TDictionaryRecord.EndDictionary(stream);
			TIndirectRecord.SaveTrailer(stream);
		}
	}

	/// <summary>
	/// The fonts of a page by key; SortedFonts is the order they are written in.
	/// </summary>
	internal class TPdfFontList: Hashtable
	{
		internal ArrayList SortedFonts = new ArrayList();

		internal void InitFontPass1()
		{
			SortedFonts.Clear();
		}
	}
}
