using System;
using System.Drawing;
using System.IO;
using FlexCel.Core;
using FlexCel.Pdf;

namespace FlexCel.Render
{
	/// <summary>
	/// Exports the used cells of the workbook's active sheet to PDF as text on Letter pages: rows top
	/// to bottom, each column as wide as its longest text, numbers aligned right. The font shrinks
	/// when the columns are wider than the page.
	/// </summary>
	public class FlexCelPdfExport
	{
		private const float Margin = 36;
		private const float MaxFontSize = 10;
		private ExcelFile Workbook;

		public FlexCelPdfExport(ExcelFile aWorkbook)
		{
			Workbook = aWorkbook;
		}

		public void Export(Stream aStream)
		{
			TPaperDimensions Paper = new TPaperDimensions(612, 792);
			int RowCount = Workbook.RowCount;
			int ColCount = Workbook.ColCount;
			string[,] Cells = new string[RowCount + 1, ColCount + 1];
			float[] ColWidth = new float[ColCount + 1];
			float TotalWidth = 0;
			for (int c = 1; c <= ColCount; c++)
			{
				for (int r = 1; r <= RowCount; r++)
				{
					string s = Workbook.GetStringFromCell(r, c);
					Cells[r, c] = s;
					// A gap of half the font size separates the columns.
					if (!string.IsNullOrEmpty(s)) ColWidth[c] = Math.Max(ColWidth[c], TPdfFont.MeasureString(s, MaxFontSize) + MaxFontSize / 2);
				}
				TotalWidth += ColWidth[c];
			}
			float Scale = Math.Min(1, (Paper.Width - 2 * Margin) / Math.Max(TotalWidth, 1));
			float FontSize = MaxFontSize * Scale;
			float LineHeight = FontSize * 1.3f;

			TPdfStream stream = new TPdfStream(aStream);
			TXRefSection XRef = new TXRefSection();
			THeaderSection.SaveToStream(stream);
			TBodySection Body = TBodySection.Create();
			Body.SaveSection(stream, XRef, Paper);
			using (Font CellFont = new Font("Helvetica", FontSize))
			{
				float y = Paper.Height - Margin;
				for (int r = 1; r <= RowCount; r++)
				{
					y -= LineHeight;
					if (y < Margin)
					{
						Body.SaveSectionForExtended(stream, XRef, Paper);
						y = Paper.Height - Margin - LineHeight;
					}
					float x = Margin;
					for (int c = 1; c <= ColCount; c++)
					{
						string s = Cells[r, c];
						if (!string.IsNullOrEmpty(s))
						{
							float tx = x;
							if (Workbook.GetCellValue(r, c) is double) tx += (ColWidth[c] - MaxFontSize / 2) * Scale - TPdfFont.MeasureString(s, FontSize);
							TBaseRecord.WriteLine(stream, "BT");
							Body.AddFont(stream, TFontMapping.ReplaceAllFonts, CellFont, s, TFontEmbed.None, false, null);
							TBaseRecord.WriteLine(stream, TBaseRecord.FloatToString(tx) + " " + TBaseRecord.FloatToString(y) + " Td " + TBaseRecord.PdfString(s) + " Tj ET");
						}
						x += ColWidth[c] * Scale;
					}
				}
			}

			TPdfProperties Properties = new TPdfProperties();
			Properties.Title = Workbook.SheetName;
			Body.SaveSection(stream, XRef, Properties);
			XRef.SaveSection(stream);
			TTrailerSection.SaveSection(stream, XRef, Body.CatalogNum, Body.InfoNumber);
		}
	}
}
