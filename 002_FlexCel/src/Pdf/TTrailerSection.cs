/*
 * Writes the end of the PDF file: the trailer dictionary with Size, Root and Info entries, then
 * the startxref keyword, the cross-reference table offset and the end-of-file marker.
 */
using System;
using System.Globalization;

namespace FlexCel.Pdf
{
	internal sealed class TTrailerSection: TBaseSection
	{
		#region Constructors
		private TTrailerSection()
		{
		}
		#endregion

		#region Methods
		/// <summary>
		/// XRef.SaveSection must run first, since StartPosition is read here; Size uses XRef.Count,
		/// which also counts the free entry for object 0.
		/// </summary>
		internal static void SaveSection(TPdfStream stream, TXRefSection XRef, int CatalogNumber, int InfoNumber)
		{
		
			TBaseRecord.WriteLine(stream, TPdfTokens.GetString(TPdfToken.Trailer));
			TDictionaryRecord.BeginDictionary(stream);

			TDictionaryRecord.SaveKey(stream, TPdfToken.SizeName, XRef.Count);
			TDictionaryRecord.SaveKey(stream, TPdfToken.RootName, TIndirectRecord.GetCallObj(CatalogNumber));
			TDictionaryRecord.SaveKey(stream, TPdfToken.InfoName, TIndirectRecord.GetCallObj(InfoNumber));
			TDictionaryRecord.EndDictionary(stream);

			TBaseRecord.WriteLine(stream, TPdfTokens.GetString(TPdfToken.StartXRef));
			TBaseRecord.WriteLine(stream, XRef.StartPosition.ToString(CultureInfo.InvariantCulture));
			TBaseRecord.WriteLine(stream, TPdfTokens.GetString(TPdfToken.Eof));
		}
		#endregion
	}
}
