/*
 * Adapts an NPOI HSSFWorkbook to the ExcelFile API. Rows, columns and sheets are 1-based here and
 * converted to NPOI's 0-based indexes, and cell and row members work on the active sheet, looked
 * up on each use. Formula cells are read from their cached results, which Recalc refreshes. Row
 * copies shift the rows below them and move the formulas of the copies by the row offset.
 * Protection members read and write workbook records and the sheet's protection block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using FlexCel.Core;
using NPOI.HSSF.Model;
using NPOI.HSSF.Record;
using NPOI.HSSF.UserModel;
using NPOI.POIFS.Crypt;
using NPOI.SS;
using NPOI.SS.Formula;
using NPOI.SS.Formula.PTG;
using NPOI.SS.UserModel;

namespace FlexCel.XlsAdapter
{
	/// <summary>
	/// An .xls workbook, read, written and recalculated through NPOI.
	/// </summary>
	public class XlsFile : ExcelFile
	{
		/// <summary>
		/// DateStyle gives this format to a cell that receives a DateTime while its style shows no
		/// date.
		/// </summary>
		private const short DateFormatIndex = 14; //built-in short date format
		private HSSFWorkbook wb;
		/// <summary>
		/// Date styles keyed by the index of the style they were cloned from; Open clears the map
		/// because indexes belong to one workbook.
		/// </summary>
		private readonly Dictionary<short, ICellStyle> dateStyles = new Dictionary<short, ICellStyle>();
		private readonly DataFormatter formatter = new DataFormatter();

		public XlsFile()
		{
			wb = new HSSFWorkbook();
			wb.CreateSheet("Sheet1");
		}

		private ISheet Sheet
		{
			get { return wb.GetSheetAt(wb.ActiveSheetIndex); }
		}

		private ICell FindCell(int row, int col)
		{
			IRow r = Sheet.GetRow(row - 1);
			return r == null ? null : r.GetCell(col - 1);
		}

		#region Sheets and cells
		public override int SheetCount
		{
			get { return wb.NumberOfSheets; }
		}

		public override int ActiveSheet
		{
			get { return wb.ActiveSheetIndex + 1; }
			set { wb.SetActiveSheet(value - 1); }
		}

		public override string SheetName
		{
			get { return wb.GetSheetName(wb.ActiveSheetIndex); }
		}

		/// <summary>
		/// LastRowNum is the 0-based index of the last row, so rows at indexes 0 and 9 give 10. It
		/// is also 0 on an empty sheet, hence the check on the number of rows.
		/// </summary>
		public override int RowCount
		{
			get { return Sheet.PhysicalNumberOfRows == 0 ? 0 : Sheet.LastRowNum + 1; }
		}

		public override int ColCount
		{
			get
			{
				// NPOI's LastCellNum is one past the last cell's index, so it is already a 1-based
				// count; an empty row gives -1 and never wins. Every row is scanned on each call.
				int result = 0;
				for (int r = 0; r < RowCount; r++)
				{
					IRow row = Sheet.GetRow(r);
					if (row != null && row.LastCellNum > result) result = row.LastCellNum;
				}
				return result;
			}
		}

		public override object GetCellValue(int row, int col)
		{
			ICell cell = FindCell(row, col);
			if (cell == null) return null;
			// A formula cell is read by its cached result type, so its value is what the file or
			// the last Recalc stored.
			CellType t = cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType;
			switch (t)
			{
				case CellType.Numeric:
					// A number in a date format comes back as a DateTime, using the workbook's
					// 1900 or 1904 date system.
					if (DateUtil.IsCellDateFormatted(cell)) return DateUtil.GetJavaDate(cell.NumericCellValue, wb.IsDate1904());
					return cell.NumericCellValue;
				case CellType.String: return cell.StringCellValue;
				case CellType.Boolean: return cell.BooleanCellValue;
				case CellType.Error: return (TFlxFormulaErrorValue)cell.ErrorCellValue;
			}
			return null;
		}

		public override string GetStringFromCell(int row, int col)
		{
			ICell cell = FindCell(row, col);
			if (cell == null) return string.Empty;
			// Other cells go through the formatter, which applies the cell's number format;
			// formula cells are formatted from their cached value below.
			if (cell.CellType != CellType.Formula) return formatter.FormatCellValue(cell);
			object v = GetCellValue(row, col);
			if (v == null) return string.Empty;
			if (v is TFlxFormulaErrorValue) return TFormulaMessages.ErrString((TFlxFormulaErrorValue)v);
			if (v is bool) return (bool)v ? "TRUE" : "FALSE";
			if (v is string) return (string)v;
			// Numbers use the cell's own format index and format string.
			return formatter.FormatRawCellContents(cell.NumericCellValue, cell.CellStyle.DataFormat, cell.CellStyle.GetDataFormatString());
		}

		public override void SetCellValue(int row, int col, object value)
		{
			IRow r = Sheet.GetRow(row - 1) ?? Sheet.CreateRow(row - 1);
			ICell cell = r.GetCell(col - 1) ?? r.CreateCell(col - 1);
			// Rich text is written as its plain Value.
			if (value is TRichString) value = ((TRichString)value).Value;
			switch (TExcelTypes.ObjectToCellType(value))
			{
				case TCellType.Empty: cell.SetBlank(); break;
				case TCellType.Number: cell.SetCellValue(Convert.ToDouble(value)); break;
				case TCellType.Bool: cell.SetCellValue((bool)value); break;
				case TCellType.Error: cell.SetCellErrorValue((byte)(TFlxFormulaErrorValue)value); break;
				case TCellType.DateTime:
					cell.SetCellValue((DateTime)value);
					// A date keeps its style when that style already shows dates; otherwise the
					// cell gets a clone of the style with the short date format.
					if (!DateUtil.IsCellDateFormatted(cell)) cell.CellStyle = DateStyle(cell.CellStyle);
					break;
				default: cell.SetCellValue(Convert.ToString(value)); break;
			}
		}

		/// <summary>The style with a date format that goes with a cell's style; one is made per style.</summary>
		private ICellStyle DateStyle(ICellStyle style)
		{
			ICellStyle result;
			// One clone per source style, so many dates with the same style share a single new
			// style.
			if (dateStyles.TryGetValue(style.Index, out result)) return result;
			result = wb.CreateCellStyle();
			result.CloneStyleFrom(style);
			result.DataFormat = DateFormatIndex;
			dateStyles.Add(style.Index, result);
			return result;
		}

		public override TFlxFont GetFont(int fontIndex)
		{
			IFont f = wb.GetFontAt((short)fontIndex);
			TFlxFont result = new TFlxFont();
			result.Name = f.FontName;
			// FontHeight is in twentieths of a point, matching Size20: a 10 pt font gives 200.
			result.Size20 = (int)f.FontHeight;
			result.Color = f.Color;
			if (f.IsBold) result.Style |= TFlxFontStyles.Bold;
			if (f.IsItalic) result.Style |= TFlxFontStyles.Italic;
			if (f.IsStrikeout) result.Style |= TFlxFontStyles.StrikeOut;
			if (f.Underline == FontUnderlineType.Single) result.Underline = TFlxUnderline.Single;
			else if (f.Underline == FontUnderlineType.Double) result.Underline = TFlxUnderline.Double;
			return result;
		}

		public override bool HideZeroValues
		{
			get { return !Sheet.DisplayZeros; }
		}

		internal override void InsertRowCopies(int row, int count)
		{
			ISheet sh = Sheet;
			// row is 1-based, so row - 1 is the source's index and the rows to move start at index
			// row. For row 3 and count 2, indexes 3 through the last move down two and the copies
			// fill indexes 3 and 4; when the source is the last row, nothing moves.
			IRow source = sh.GetRow(row - 1) ?? sh.CreateRow(row - 1);
			if (row <= sh.LastRowNum) sh.ShiftRows(row, sh.LastRowNum, count, true, false);
			for (int i = 1; i <= count; i++)
			{
				IRow dest = sh.CreateRow(row - 1 + i);
				dest.Height = source.Height;
				if (source.RowStyle != null) dest.RowStyle = source.RowStyle;
				// Only cells that exist are copied, and a blank cell gets its style but no value.
				foreach (ICell c in source.Cells)
				{
					ICell d = dest.CreateCell(c.ColumnIndex);
					d.CellStyle = c.CellStyle;
					switch (c.CellType)
					{
						case CellType.Numeric: d.SetCellValue(c.NumericCellValue); break;
						case CellType.String: d.SetCellValue(c.RichStringCellValue); break;
						case CellType.Boolean: d.SetCellValue(c.BooleanCellValue); break;
						case CellType.Error: d.SetCellErrorValue(c.ErrorCellValue); break;
						case CellType.Formula: d.SetCellFormula(CopiedFormula(c.CellFormula, row - 1, i)); break;
					}
				}
			}
		}

		/// <summary>The formula of a cell copied rowOffset rows down: its relative references move with it.</summary>
		private string CopiedFormula(string formula, int row0, int rowOffset)
		{
			int sheetIndex = wb.ActiveSheetIndex;
			Ptg[] ptgs = HSSFFormulaParser.Parse(formula, wb, FormulaType.Cell, sheetIndex);
			// Parsed in the active sheet's context; for example =A3 copied one row down (rowOffset
			// 1) becomes =A4.
			FormulaShifter.CreateForRowCopy(sheetIndex, SheetName, row0, row0, rowOffset, SpreadsheetVersion.EXCEL97).AdjustFormula(ptgs, sheetIndex);
			return HSSFFormulaParser.ToFormulaString(wb, ptgs);
		}

		internal override void DeleteRow(int row)
		{
			ISheet sh = Sheet;
			IRow r = sh.GetRow(row - 1);
			// The row's cells go first, then the rows below move up by one.
			if (r != null) sh.RemoveRow(r);
			int last = sh.LastRowNum;
			// Deleting the last row, or a row below it, leaves nothing to move. Otherwise,
			// deleting row 3 with a last index of 9 moves indexes 3 to 9 up to 2 to 8.
			if (row > last) return;
			sh.ShiftRows(row, last, -1, true, false);
			IRow vacated = sh.GetRow(last); //NPOI leaves the moved last row behind, empty
			if (vacated != null && vacated.Cells.Count == 0) sh.RemoveRow(vacated);
		}
		#endregion

		#region Files
		public override void Open(Stream aStream)
		{
			wb = new HSSFWorkbook(aStream);
			dateStyles.Clear();
		}

		public override void Save(string fileName)
		{
			using (FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write))
			{
				Save(fs);
			}
		}

		public override void Save(Stream aStream)
		{
			wb.Write(aStream, true);
		}

		public override void Recalc()
		{
			// Stores fresh cached results, which GetCellValue and GetStringFromCell then read for
			// formula cells.
			HSSFFormulaEvaluator.EvaluateAllFormulaCells(wb);
		}
		#endregion

		#region Protection
		private Record WorkbookRecord(short sid)
		{
			// The first record of that type at workbook level; it may be null, which the
			// FileSharing readers check.
			return wb.Workbook.FindFirstRecordBySid(sid);
		}

		private static int PasswordHash(string password)
		{
			// Null or empty gives 0, which HasModifyPassword and HasWorkbookPassword read as no
			// password.
			return string.IsNullOrEmpty(password) ? 0 : CryptoFunctions.CreateXorVerifier1(password);
		}

		public override void SetModifyPassword(string modifyPassword, bool recommendReadOnly, string reservingUser)
		{
			// No password and no read-only advice removes write protection altogether.
			if (string.IsNullOrEmpty(modifyPassword) && !recommendReadOnly) { wb.UnwriteProtectWorkbook(); return; }
			wb.WriteProtectWorkbook(modifyPassword ?? string.Empty, reservingUser ?? string.Empty);
			// Fetched after WriteProtectWorkbook, then given the hash and the flag. A null
			// password with recommendReadOnly gives hash 0, so HasModifyPassword stays false while
			// RecommendReadOnly is true.
			FileSharingRecord fs = (FileSharingRecord)WorkbookRecord(FileSharingRecord.sid);
			fs.Password = (short)PasswordHash(modifyPassword);
			fs.ReadOnly = (short)(recommendReadOnly ? 1 : 0);
		}

		public override bool HasModifyPassword
		{
			get
			{
				FileSharingRecord fs = (FileSharingRecord)WorkbookRecord(FileSharingRecord.sid);
				return fs != null && fs.Password != 0;
			}
		}

		public override bool RecommendReadOnly
		{
			get
			{
				FileSharingRecord fs = (FileSharingRecord)WorkbookRecord(FileSharingRecord.sid);
				return fs != null && fs.ReadOnly != 0;
			}
			set
			{
				FileSharingRecord fs = (FileSharingRecord)WorkbookRecord(FileSharingRecord.sid);
				// With no FileSharing record, true goes through SetModifyPassword with no
				// password, and false leaves the workbook unchanged.
				if (fs != null) fs.ReadOnly = (short)(value ? 1 : 0);
				else if (value) SetModifyPassword(null, true, null);
			}
		}

		public override void SetWorkbookProtection(string workbookPassword, TWorkbookProtectionOptions workbookProtectionOptions)
		{
			((PasswordRecord)WorkbookRecord(PasswordRecord.sid)).Password = PasswordHash(workbookPassword);
			// Null options write a new TWorkbookProtectionOptions into the window and structure
			// records.
			WorkbookProtectionOptions = workbookProtectionOptions ?? new TWorkbookProtectionOptions();
		}

		public override bool HasWorkbookPassword
		{
			get { return ((PasswordRecord)WorkbookRecord(PasswordRecord.sid)).Password != 0; }
		}

		public override TWorkbookProtectionOptions WorkbookProtectionOptions
		{
			get
			{
				return new TWorkbookProtectionOptions(((WindowProtectRecord)WorkbookRecord(WindowProtectRecord.sid)).Protect,
					((ProtectRecord)WorkbookRecord(ProtectRecord.sid)).Protect);
			}
			set
			{
				((WindowProtectRecord)WorkbookRecord(WindowProtectRecord.sid)).Protect = value.Window;
				((ProtectRecord)WorkbookRecord(ProtectRecord.sid)).Protect = value.Structure;
			}
		}

		public override void SetSheetProtection(string sheetPassword, TSheetProtectionOptions sheetProtectionOptions)
		{
			// The password reaches the sheet only when Contents is set; otherwise null is passed.
			TSheetProtectionOptions o = sheetProtectionOptions ?? new TSheetProtectionOptions();
			((HSSFSheet)Sheet).Sheet.ProtectionBlock.ProtectSheet(o.Contents ? sheetPassword ?? string.Empty : null, o.Objects, o.Scenarios);
		}

		public override bool HasSheetPassword
		{
			get { return Sheet.Protect && ((HSSFSheet)Sheet).Password != 0; }
		}

		public override TSheetProtectionOptions SheetProtectionOptions
		{
			get
			{
				HSSFSheet sh = (HSSFSheet)Sheet;
				TSheetProtectionOptions result = new TSheetProtectionOptions();
				result.Contents = sh.Protect; result.Objects = sh.ObjectProtect; result.Scenarios = sh.ScenarioProtect;
				return result;
			}
			set
			{
				// ProtectSheet with an empty password would replace the stored hash, so the hash
				// is read first and written back. Changing the options keeps the sheet's password,
				// and a sheet without one gets hash 0.
				PasswordRecord pr = ((HSSFSheet)Sheet).Sheet.ProtectionBlock.GetPasswordRecord();
				int hash = pr == null ? 0 : pr.Password;
				SetSheetProtection(string.Empty, value);
				pr = ((HSSFSheet)Sheet).Sheet.ProtectionBlock.GetPasswordRecord();
				if (pr != null) pr.Password = hash;
			}
		}
		#endregion
	}
}
