using System;
using System.IO;

namespace FlexCel.Core
{
	/// <summary>
	/// A spreadsheet workbook. Rows, columns and sheets are 1-based; cell members work on the active sheet.
	/// </summary>
	public abstract class ExcelFile : IFlexCelFontList
	{
		#region Sheets and cells
		public abstract int SheetCount { get; }
		public abstract int ActiveSheet { get; set; }
		public abstract string SheetName { get; }
		/// <summary>Last used row of the active sheet (0 when it is empty).</summary>
		public abstract int RowCount { get; }
		/// <summary>Last used column of the active sheet (0 when it is empty).</summary>
		public abstract int ColCount { get; }
		/// <summary>A double, string, bool, DateTime, TFlxFormulaErrorValue or null. Formulas give their calculated value.</summary>
		public abstract object GetCellValue(int row, int col);
		/// <summary>The value as it is shown, with the cell's number or date format.</summary>
		public abstract string GetStringFromCell(int row, int col);
		/// <summary>Writes a number, string, bool, DateTime (with a date format) or error; null or DBNull empties the cell. The cell keeps its format.</summary>
		public abstract void SetCellValue(int row, int col, object value);
		public abstract TFlxFont GetFont(int fontIndex);
		public abstract bool HideZeroValues { get; }

		/// <summary>Inserts count copies of the row below it (values, formats and formulas); rows below move down.</summary>
		internal abstract void InsertRowCopies(int row, int count);
		/// <summary>Removes the row; rows below move up.</summary>
		internal abstract void DeleteRow(int row);
		#endregion

		#region Files
		public abstract void Open(Stream aStream);
		public abstract void Save(string fileName);
		/// <summary>Writes the workbook to the stream and leaves the stream open.</summary>
		public abstract void Save(Stream aStream);
		/// <summary>Calculates every formula of the workbook.</summary>
		public abstract void Recalc();
		#endregion

		#region Protection
		public abstract void SetModifyPassword(string modifyPassword, bool recommendReadOnly, string reservingUser);
		public abstract bool HasModifyPassword { get; }
		public abstract bool RecommendReadOnly { get; set; }
		public abstract void SetWorkbookProtection(string workbookPassword, TWorkbookProtectionOptions workbookProtectionOptions);
		public abstract bool HasWorkbookPassword { get; }
		public abstract TWorkbookProtectionOptions WorkbookProtectionOptions { get; set; }
		/// <summary>Protects the active sheet; a null password or options that protect nothing remove the protection.</summary>
		public abstract void SetSheetProtection(string sheetPassword, TSheetProtectionOptions sheetProtectionOptions);
		public abstract bool HasSheetPassword { get; }
		public abstract TSheetProtectionOptions SheetProtectionOptions { get; set; }
		#endregion
	}
}
