using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;
using FlexCel.Core;
using FlexCel.XlsAdapter;

namespace FlexCel.Report
{
	/// <summary>
	/// Fills a template workbook with the rows of DataSet tables. A row whose cells hold &lt;#Table.Field&gt; tags
	/// is the band of the table of its first tag: it is repeated once per row of that table (an empty or unknown
	/// table removes it), and each tag is replaced by the field of the matching row. A cell that is just one tag
	/// gets the value with its type; a cell that mixes text and tags gets a string. Names are not case-sensitive.
	/// </summary>
	public class FlexCelReport
	{
		private static readonly Regex Tag = new Regex(@"<#([^.<>]+)\.([^<>]+)>");
		private readonly Dictionary<string, DataTable> tables = new Dictionary<string, DataTable>(StringComparer.OrdinalIgnoreCase);

		public FlexCelReport()
		{
		}

		/// <summary>Makes every table of the DataSet available to the templates, under its TableName.</summary>
		public void AddTable(DataSet ds)
		{
			foreach (DataTable t in ds.Tables) tables[t.TableName] = t;
		}

		/// <summary>Fills the template read from templateStream and writes the result, as xls, to outStream.</summary>
		public void Run(Stream templateStream, Stream outStream)
		{
			XlsFile xls = new XlsFile();
			xls.Open(templateStream);
			Run(xls);
			xls.Recalc();
			xls.Save(outStream);
		}

		/// <summary>Fills every sheet of an open workbook in place.</summary>
		public void Run(ExcelFile workbook)
		{
			int activeSheet = workbook.ActiveSheet;
			for (int s = 1; s <= workbook.SheetCount; s++)
			{
				workbook.ActiveSheet = s;
				FillSheet(workbook);
			}
			workbook.ActiveSheet = activeSheet;
		}

		public void ClearConnections()
		{
			tables.Clear();
		}

		private void FillSheet(ExcelFile xls)
		{
			int colCount = xls.ColCount;
			int row = 1;
			while (row <= xls.RowCount)
			{
				List<KeyValuePair<int, string>> band = new List<KeyValuePair<int, string>>();
				string tableName = null;
				for (int col = 1; col <= colCount; col++)
				{
					string text = xls.GetCellValue(row, col) as string;
					if (text == null) continue;
					Match m = Tag.Match(text);
					if (!m.Success) continue;
					if (tableName == null) tableName = m.Groups[1].Value.Trim();
					band.Add(new KeyValuePair<int, string>(col, text));
				}
				if (tableName == null) { row++; continue; }

				int count = tables.ContainsKey(tableName) ? tables[tableName].Rows.Count : 0;
				if (count == 0) { xls.DeleteRow(row); continue; }
				if (count > 1) xls.InsertRowCopies(row, count - 1);
				for (int i = 0; i < count; i++)
				{
					foreach (KeyValuePair<int, string> cell in band) xls.SetCellValue(row + i, cell.Key, CellValue(cell.Value, i));
				}
				row += count;
			}
		}

		/// <summary>The value of a template cell for row index of the band.</summary>
		private object CellValue(string text, int index)
		{
			Match m = Tag.Match(text);
			if (m.Index == 0 && m.Length == text.Length) return FieldValue(m, index);
			return Tag.Replace(text, delegate(Match t) { return Convert.ToString(FieldValue(t, index)); });
		}

		private object FieldValue(Match tag, int index)
		{
			DataTable t;
			if (!tables.TryGetValue(tag.Groups[1].Value.Trim(), out t) || index >= t.Rows.Count) return null;
			int col = t.Columns.IndexOf(tag.Groups[2].Value.Trim());
			if (col < 0) return null;
			object v = t.Rows[index][col];
			return v is DBNull ? null : v;
		}
	}
}
