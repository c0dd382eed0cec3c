/*
 * Collects the pages of a document while it is drawn and writes them all at the end. The
 * four-argument SaveToStream adds a page that becomes the current one, and the Add* methods and
 * DrawRectangle attach fonts, images, patterns, graphics states and comments to that last page.
 * The two-argument SaveToStream then writes, for each page in order, the page object, its
 * resources object and the objects those resources hold. After the pages, it writes the Pages root
 * with its Kids and Count.
 */
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using FlexCel.Core;

namespace FlexCel.Pdf
{
	/// <summary>
	/// The root of the page tree. Keeps every page with its resources and comments, and writes the
	/// page objects, their resources and the root at the end of the document.
	/// </summary>
	internal class TPageTreeRecord: TDictionaryRecord
	{
		private class TPage
		{
			internal int ResourcesNum;
			internal int ContentsNum;
			internal TPaperDimensions Paper;
			internal TPdfResources Resources = new TPdfResources();
			internal ArrayList Annots = new ArrayList();
		}

		private int Number;
		private ArrayList Pages = new ArrayList();

		internal TPageTreeRecord(int aNumber)
		{
			Number = aNumber;
		}

		private TPage Current
		{
			// With no page added, Pages[-1] throws ArgumentOutOfRangeException, so a page must be
			// added before any Add* call or DrawRectangle.
			get {return (TPage)Pages[Pages.Count - 1];}
		}

		/// <summary>
		/// Adds a page whose resources and content stream will be objects ResourcesNum and ContentsNum.
		/// </summary>
		internal void SaveToStream(int ResourcesNum, int ContentsNum, TPaperDimensions Paper)
		{
			TPage p = new TPage();
			p.ResourcesNum = ResourcesNum;
			p.ContentsNum = ContentsNum;
			p.Paper = Paper;
			Pages.Add(p);
		}

		internal void SaveToStream(TPdfStream stream, TXRefSection XRef)
		{
			// Kids collects each page reference as the page gets its number, e.g. "[ 5 0 R 9 0 R",
			// and is closed with " ]" when the root is written.
			string Kids = "[";
			foreach (TPage p in Pages)
			{
				int PageNum = XRef.GetNextObjNum(stream);
				Kids += " " + TIndirectRecord.GetCallObj(PageNum);
				TIndirectRecord.SaveHeader(stream, PageNum);
				BeginDictionary(stream);
				SaveKey(stream, TPdfToken.TypeName, TPdfToken.PageName);
				// Number was fixed in the constructor, so each page can point at the root before
				// the root itself is written.
				SaveKey(stream, TPdfToken.ParentName, TIndirectRecord.GetCallObj(Number));
				SaveKey(stream, TPdfToken.MediaBoxName, "[0 0 " + FloatToString(p.Paper.Width) + " " + FloatToString(p.Paper.Height) + "]");
				SaveKey(stream, TPdfToken.ResourcesName, TIndirectRecord.GetCallObj(p.ResourcesNum));
				SaveKey(stream, TPdfToken.ContentsName, TIndirectRecord.GetCallObj(p.ContentsNum));
				// Annots holds only strings, each a whole inline dictionary built by
				// DrawRectangle, joined by spaces.
				if (p.Annots.Count > 0) SaveKey(stream, TPdfToken.AnnotsName, "[" + string.Join(" ", (string[])p.Annots.ToArray(typeof(string))) + "]");
				EndDictionary(stream);
				TIndirectRecord.SaveTrailer(stream);

				// The resources dictionary is written as its own object right after the page. The
				// objects it refers to follow only after its trailer, because one indirect object
				// can't be written inside another.
				XRef.WriteToStream(p.ResourcesNum, stream);
				TIndirectRecord.SaveHeader(stream, p.ResourcesNum);
				p.Resources.SaveResources(stream, XRef);
				TIndirectRecord.SaveTrailer(stream);
				p.Resources.SaveObjects(stream, XRef);
			}

			XRef.WriteToStream(Number, stream);
			TIndirectRecord.SaveHeader(stream, Number);
			BeginDictionary(stream);
			SaveKey(stream, TPdfToken.TypeName, TPdfToken.PagesName);
			SaveKey(stream, TPdfToken.KidsName, Kids + " ]");
			SaveKey(stream, TPdfToken.CountName, Pages.Count);
			EndDictionary(stream);
			TIndirectRecord.SaveTrailer(stream);
		}

		internal TPdfFont AddFontToPage(TPdfStream stream, TFontMapping mapping, Font aFont, string s, TFontEmbed Embed, bool Compress, bool HideWysiwyg, TFontEvents FontEvents)
		{
			return Current.Resources.AddFont(stream, mapping, aFont, s, Embed, Compress, HideWysiwyg, FontEvents);
		}

		internal TPdfFont AddEmptyFontToPage(TPdfStream stream, TFontMapping mapping, Font aFont, string s, TFontEmbed Embed, bool Compress, bool HideWysiwyg, TFontEvents FontEvents)
		{
			return Current.Resources.AddEmptyFont(stream, mapping, aFont, s, Embed, Compress, HideWysiwyg, FontEvents);
		}

		internal void AddImageToPage(TPdfStream stream, Image aImage, Stream ImageStream, long ImageOffset, bool IsBmp)
		{
			Current.Resources.AddImage(stream, aImage, ImageStream, ImageOffset, IsBmp);
		}

		internal void AddPatternToPage(TPdfStream stream, HatchBrush Brush)
		{
			Current.Resources.AddPattern(stream, Brush.HatchStyle, Brush.ForegroundColor);
		}

		internal void AddGStateToPage(TPdfStream stream, int Value, TPdfToken Mode)
		{
			Current.Resources.AddGState(stream, Value, Mode);
		}

		internal void DrawRectangle(float Ax, float Ay, float AWidth, float AHeight, string Text)
		{
			DrawRectangle(Ax, Ay, AWidth, AHeight, Text, null);
		}

		/// <summary>
		/// Adds a comment (text annotation) over the rectangle, in PDF coordinates.
		/// </summary>
		internal void DrawRectangle(float Ax, float Ay, float AWidth, float AHeight, string Text, TPdfCommentProperties Properties)
		{
			// Example: Ax 10, Ay 20, width 100 and height 50 give Rect [10 20 110 70]; the text
			// goes through PdfString, so parentheses and backslashes are escaped.
			string Annot = "<< " + TPdfTokens.GetString(TPdfToken.TypeName) + " " + TPdfTokens.GetString(TPdfToken.AnnotName)
				+ " " + TPdfTokens.GetString(TPdfToken.SubtypeName) + " " + TPdfTokens.GetString(TPdfToken.TextName)
				+ " " + TPdfTokens.GetString(TPdfToken.RectName) + " [" + FloatToString(Ax) + " " + FloatToString(Ay) + " " + FloatToString(Ax + AWidth) + " " + FloatToString(Ay + AHeight) + "]"
				+ " " + TPdfTokens.GetString(TPdfToken.ContentsName) + " " + PdfString(Text);
			// The background color becomes three 0..1 values through ColorToString.
			if (Properties != null) Annot += " " + TPdfTokens.GetString(TPdfToken.ColorName) + " [" + ColorToString(Properties.BackgroundColor) + "]";
			// Kept on the current page; the two-argument SaveToStream writes it into that page's
			// Annots array.
			Current.Annots.Add(Annot + " >>");
		}
	}
}
