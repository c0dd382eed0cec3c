/*
 * Writes the text parts of a PDF. TBaseRecord encodes every line through code page 1252 and
 * formats strings, numbers and colors, and the derived records build dictionaries, indirect-object
 * headers and trailers, streams, the catalog and the info dictionary from those pieces. An
 * indirect object goes out as header, dictionary and trailer, in that order. The catalog and info
 * records call the TXRefSection before their header, and the info record keeps the number it was
 * given in InfoNumber.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Text;

namespace FlexCel.Pdf
{
	/// <summary>
	/// Writes text to a PDF file. Text is WinAnsi (code page 1252).
	/// </summary>
	internal class TBaseRecord
	{
		internal static readonly Encoding Coder = Encoding.GetEncoding(1252);

		internal static void WriteLine(TPdfStream stream, string s)
		{
			byte[] b = Coder.GetBytes(s + "\n");
			stream.Write(b, 0, b.Length);
		}

		/// <summary>
		/// A PDF literal string: ( ) and \ escaped, control characters written as spaces.
		/// </summary>
		internal static string PdfString(string s)
		{
			StringBuilder Result = new StringBuilder("(");
			foreach (char c in s)
			{
				// Example: "a(b)" becomes (a\(b\)) and a tab becomes a space; all other chars pass
				// through as they are.
				if (c == '(' || c == ')' || c == '\\') Result.Append('\\');
				Result.Append(c < ' ' ? ' ' : c);
			}
			return Result.Append(')').ToString();
		}

		internal static string FloatToString(float f)
		{
			// The invariant culture keeps '.' as the decimal point, and the pattern keeps at most
			// three decimals and drops trailing zeros: 12.5 gives "12.5", 1 gives "1".
			return f.ToString("0.###", CultureInfo.InvariantCulture);
		}

		internal static string ColorToString(Color c)
		{
			// Each channel is scaled to 0..1: Color (255, 128, 0) gives "1 0.502 0".
			return FloatToString(c.R / 255f) + " " + FloatToString(c.G / 255f) + " " + FloatToString(c.B / 255f);
		}
	}

	internal class TPdfHeaderRecord: TBaseRecord
	{
		internal static void SaveToStream(TPdfStream stream, string Header)
		{
			WriteLine(stream, Header);
		}
	}

	internal class TDictionaryRecord: TBaseRecord
	{
		internal static void BeginDictionary(TPdfStream stream)
		{
			WriteLine(stream, "<<");
		}

		internal static void EndDictionary(TPdfStream stream)
		{
			WriteLine(stream, ">>");
		}

		internal static void SaveKey(TPdfStream stream, TPdfToken Key, object Value)
		{
			// Converts with the invariant culture, so numeric values also keep '.' as decimal
			// point.
			WriteLine(stream, TPdfTokens.GetString(Key) + " " + Convert.ToString(Value, CultureInfo.InvariantCulture));
		}

		internal static void SaveKey(TPdfStream stream, TPdfToken Key, TPdfToken Value)
		{
			SaveKey(stream, Key, TPdfTokens.GetString(Value));
		}
	}

	internal class TIndirectRecord: TBaseRecord
	{
		internal static void SaveHeader(TPdfStream stream, int ObjNum)
		{
			WriteLine(stream, ObjNum.ToString(CultureInfo.InvariantCulture) + " 0 " + TPdfTokens.GetString(TPdfToken.Obj));
		}

		internal static void SaveTrailer(TPdfStream stream)
		{
			WriteLine(stream, TPdfTokens.GetString(TPdfToken.EndObj));
		}

		internal static string GetCallObj(int ObjNum)
		{
			return ObjNum.ToString(CultureInfo.InvariantCulture) + " 0 R";
		}
	}

	internal class TStreamRecord: TDictionaryRecord
	{
		/// <summary>
		/// Writes the dictionary of a stream whose length is held in object LengthNum, and opens the stream.
		/// </summary>
		internal static void BeginSave(TPdfStream stream, int LengthNum, bool Compress)
		{
			BeginDictionary(stream);
			// The length is an indirect reference to object LengthNum rather than a number, so
			// data can be written before its size is known; that object must be written later with
			// the real length.
			SaveKey(stream, TPdfToken.LengthName, TIndirectRecord.GetCallObj(LengthNum));
			if (Compress) SaveKey(stream, TPdfToken.FilterName, TPdfToken.FlateDecodeName);
			EndDictionary(stream);
			WriteLine(stream, TPdfTokens.GetString(TPdfToken.Stream));
		}

		internal static void EndSave(TPdfStream stream)
		{
			// The leading newline keeps the data's last byte apart from the endstream keyword.
			WriteLine(stream, "\n" + TPdfTokens.GetString(TPdfToken.EndStream));
		}

		/// <summary>
		/// Closes an open dictionary with the length of Data, then writes Data as its stream.
		/// </summary>
		internal static void SaveData(TPdfStream stream, byte[] Data)
		{
			// Here the length goes in as a plain number, because Data is complete before writing,
			// unlike with BeginSave.
			SaveKey(stream, TPdfToken.LengthName, Data.Length);
			EndDictionary(stream);
			WriteLine(stream, TPdfTokens.GetString(TPdfToken.Stream));
			stream.Write(Data, 0, Data.Length);
			EndSave(stream);
		}
	}

	internal class TDocumentCatalogRecord: TDictionaryRecord
	{
		internal static void SaveToStream(TPdfStream stream, TXRefSection XRef, int CatalogNum, int PagesNum)
		{
			XRef.WriteToStream(CatalogNum, stream);
			TIndirectRecord.SaveHeader(stream, CatalogNum);
			BeginDictionary(stream);
			SaveKey(stream, TPdfToken.TypeName, TPdfToken.CatalogName);
			SaveKey(stream, TPdfToken.PagesName, TIndirectRecord.GetCallObj(PagesNum));
			EndDictionary(stream);
			TIndirectRecord.SaveTrailer(stream);
		}
	}

	internal class TInfoRecord: TDictionaryRecord
	{
		internal int InfoNumber;

		internal void SaveToStream(TPdfStream stream, TXRefSection XRef, TPdfProperties Properties)
		{
			InfoNumber = XRef.GetNextObjNum(stream);
			TIndirectRecord.SaveHeader(stream, InfoNumber);
			BeginDictionary(stream);
			if (!string.IsNullOrEmpty(Properties.Title)) SaveKey(stream, TPdfToken.TitleName, PdfString(Properties.Title));
			// The date uses local time and carries no time zone part.
			SaveKey(stream, TPdfToken.CreationDateName, PdfString("D:" + DateTime.Now.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture)));
			EndDictionary(stream);
			TIndirectRecord.SaveTrailer(stream);
		}
	}
}
