/*
 * Writes the PDF body: the document catalog, then one page object with its content stream per
 * page, and finally the page tree and info records. The first SaveSection overload reserves the
 * catalog and page-tree numbers and opens the first page. SaveSectionForExtended closes the open
 * page and opens another. The overload taking properties closes the last page and writes the tree
 * and info, so calls must come in that order. While a page is open, drawing and resource calls go
 * to the page tree record Root.
 */
using System.IO;
using FlexCel.Core;
using System.Drawing;
using System.Globalization;
using System.Drawing.Drawing2D;

namespace FlexCel.Pdf
{
	internal class TBodySection: TBaseSection
	{
		#region Atributes
		/// <summary>
		/// Object number reserved in BeginPageSection and passed to TStreamRecord.BeginSave; when
		/// the page closes, an object with this number is written holding only the content's byte
		/// length.
		/// </summary>
		private int CatalogNumber;
		private bool Compress;
		/// <summary>
		/// Stream positions around the open page's content; their difference is the length written
		/// at close, e.g. 1200 and 3248 give 2048.
		/// </summary>
		private long StartContent;
		private long EndContent;
		private TPageTreeRecord Root;
		internal int CatalogNum;
		internal TInfoRecord Info;
		#endregion
		
		#region Constructors
		internal TBodySection(bool aCompress)
		{
			Compress = aCompress;
			
		}

		internal static TBodySection Create()
		{
			TBodySection Body = new TBodySection(false);
			Body.Root = new TPageTreeRecord(0);
			return Body;
		}

		#endregion

		#region Properties
		/// <summary>
		/// Fails if read before the first SaveSection overload runs, because Info is still null
		/// until then.
		/// </summary>
		internal int InfoNumber
		{
			get {return Info.InfoNumber;}
		}

		#endregion
		#region Methods

		#region Saving
		/// <summary>
		/// With no numbers reserved earlier, the catalog and page tree get 1 and 2, and the first
		/// page's resources, page and length objects get 3, 4 and 5.
		/// </summary>
		internal void SaveSection(TPdfStream stream, TXRefSection XRef, FlexCel.Core.TPaperDimensions PaperDimensions)
		{
			CatalogNum = XRef.GetNextObjNum(stream);
			int RootNumber = XRef.GetNextObjNum(stream);
			Root = new TPageTreeRecord(RootNumber);
			Info = new TInfoRecord();
			
			TDocumentCatalogRecord.SaveToStream(stream, XRef, CatalogNum, RootNumber);
			BeginPageSection(stream, XRef, PaperDimensions);
		}

		/// <summary>
		/// The open page's content stream is ended first, because no other object can be written
		/// while it is still open.
		/// </summary>
		internal void SaveSection(TPdfStream stream, TXRefSection XRef, TPdfProperties Properties)
		{
			SaveSection(stream, XRef);
			Root.SaveToStream(stream, XRef);
			Info.SaveToStream(stream, XRef, Properties);
		}

		/// <summary>
		/// Compression is turned off before the stream ends so the closing records are written
		/// plain; then the length object's offset is recorded and the object is written with the
		/// content's byte count.
		/// </summary>
		internal void SaveSection(TPdfStream stream, TXRefSection XRef)
		{
			stream.Compress = false;
			EndContent = stream.Position;
			TStreamRecord.EndSave(stream);
			TIndirectRecord.SaveTrailer(stream);

			XRef.WriteToStream(CatalogNumber, stream);
			TIndirectRecord.SaveHeader(stream, CatalogNumber); 
			TBaseRecord.WriteLine(stream, (EndContent - StartContent).ToString(CultureInfo.InvariantCulture));
			TIndirectRecord.SaveTrailer(stream);
		}

		/// <summary>
		/// StartContent is read after the stream header is written and compression is set, so the
		/// measured length covers only the page content.
		/// </summary>
		private void BeginPageSection(TPdfStream stream, TXRefSection XRef, FlexCel.Core.TPaperDimensions PaperDimensions)
		{
			int ResourcesNum = XRef.GetNextObjNum(stream);
			int PageNum = XRef.GetNextObjNum(stream);
			Root.SaveToStream(ResourcesNum, PageNum, PaperDimensions);

			TIndirectRecord.SaveHeader(stream, PageNum);

			CatalogNumber = XRef.GetNextObjNum(stream);
			TStreamRecord.BeginSave(stream, CatalogNumber, Compress); 
			stream.Compress = Compress;
			StartContent = stream.Position;
		}
		internal void SaveSectionForExtended(TPdfStream stream, TXRefSection XRef, FlexCel.Core.TPaperDimensions PaperDimensions)
		{
			SaveSection(stream, XRef);
			BeginPageSection(stream, XRef, PaperDimensions);
		}

		/// <summary>
		/// Fonts, images, patterns and graphics states all go to Root for the open page; fonts also
		/// receive the body's Compress setting.
		/// </summary>
		internal TPdfFont AddFont(TPdfStream stream, TFontMapping mapping, System.Drawing.Font Font, string s, TFontEmbed Embed, bool HideWysiwyg, TFontEvents FontEvents)
		{
			return Root.AddFontToPage(stream, mapping, Font, s, Embed, Compress, HideWysiwyg, FontEvents);
		}

		internal TPdfFont AddEmptyFont(TPdfStream stream, TFontMapping mapping, System.Drawing.Font Font, string s, TFontEmbed Embed, bool HideWysiwyg, TFontEvents FontEvents)
		{
			return Root.AddEmptyFontToPage(stream, mapping, Font, s, Embed, Compress, HideWysiwyg, FontEvents);
		}

		internal void AddImage(TPdfStream stream, Image Image, Stream ImageStream, long ImageOffset, bool isBmp)
		{
			Root.AddImageToPage(stream, Image, ImageStream, ImageOffset, isBmp);
		}

		internal void AddPattern(TPdfStream stream, HatchBrush Brush)
		{
			Root.AddPatternToPage(stream, Brush);
		}

		internal void AddGState(TPdfStream stream, int Value, TPdfToken Mode)
		{
			Root.AddGStateToPage(stream, Value, Mode);
		}

		internal void DrawRectangle(float Ax, float Ay, float AWidth, float AHeight, string Text)
		{
			Root.DrawRectangle(Ax, Ay, AWidth, AHeight, Text);
		}
		internal void DrawRectangle(float Ax, float Ay, float AWidth, float AHeight, string Text, TPdfCommentProperties Properties)
		{
			Root.DrawRectangle(Ax, Ay, AWidth, AHeight, Text, Properties);
		}
		#endregion
		#endregion
	}
}
