/*
 * Holds one workbook as a globals section plus a list of sheets, and coordinates loading, saving
 * and whole-workbook edits between them. Loading reads records in sequence and hands each BOF
 * substream to the globals or to a new worksheet, chart or unsupported sheet according to its
 * type. Saving first names unnamed sheets, runs FixRows, computes each sheet's stream offset from
 * the sizes and checks that a visible sheet is selected, then writes the globals followed by the
 * sheets. Range and sheet operations check bounds, build a TSheetInfo describing source and
 * target, and apply the change to both sheets and globals.
 */
using System;
using FlexCel.Core;

namespace FlexCel.XlsAdapter
{
	#region TWorkbook
	/// <summary>
	/// Workbook that handles every sheet type.
	/// </summary>
	internal class TWorkbook
	{
		#region Variables
		private TWorkbookGlobals Globals;
		private TSheetList FSheets;
		#endregion 
		
		#region BaseClass routines
		internal TWorkbook()
		{
			if (Globals == null)
			{
				Globals = new TWorkbookGlobals();
			}

			if (FSheets == null)
			{
				FSheets = new TSheetList();
			}
		}

		#endregion

		#region Indexers
		internal TWorkbookGlobals FGlobals
		{
			get
			{
				return Globals;
			}
		}
		internal TSheetList Sheets
		{
			get
			{
				return FSheets;
			}
		}
		#endregion

		#region Sheet Routines
		internal bool IsWorksheet(int SheetIndex)
		{
			TSheet Sh = Sheets[SheetIndex];
			return Sh is TWorkSheet;
		}

		internal TSheetType GetSheetType(int SheetIndex)
		{
			TSheet Sh = Sheets[SheetIndex];
			if (Sh is TWorkSheet)
				return TSheetType.Worksheet;
			if (Sh is TFlxChart)	
				return TSheetType.Chart;
			return TSheetType.Other;
		}


		internal TWorkSheet GetWorkSheet(int SheetIndex)
		{
			return (TWorkSheet)Sheets[SheetIndex];
		}

		internal int SelSheet
		{
			get
			{
				return FGlobals.FSelSheet;
			}
			set
			{
				// Clears FSelected on every sheet so that only Sheets[value] ends up selected;
				// value must be a valid sheet index.
				for (int i = Sheets.Count - 1; i >= 0; i--)
				{
					Sheets[i].FSelected = false;
				}

				FGlobals.FSelSheet = value;
				Sheets[value].FSelected = true;
			}
		}

		internal void FixRows()
		{
			for (int i = 0; i < Sheets.Count; i++)
			{
				Sheets[i].FixRows();
			}
		}
		#endregion

		#region File Routines

		internal void LoadFromStream(TRecordLoader RecordLoader, TProtection PassProtection)
		{
			// Existing content is discarded first. The loader then shares the SST, the names and
			// the encryption data with the globals, so the records read later resolve against
			// them.
			Sheets.Clear();
			FGlobals.Clear();

			TEncryptionData EncryptionData = new TEncryptionData(PassProtection.OpenPassword, PassProtection.OnPassword, PassProtection.PlainBiffStream());

			RecordLoader.SST = FGlobals.SST;
			RecordLoader.Names = FGlobals.Names;
			RecordLoader.EncryptionData = EncryptionData;

			RecordLoader.ReadHeader();
			int RecordType = RecordLoader.NextRecord.BiffIndex;

			// Loops until end of stream or a next record whose BiffIndex is 0. A BOF starts a
			// substream that the globals or the new sheet reads on its own; an EOF between
			// substreams is skipped; any other record marks the file invalid.
			while (!RecordLoader.Eof && RecordLoader.NextRecord.BiffIndex != 0)
			{
				RecordType = RecordLoader.NextRecord.BiffIndex;
				TBOFRecord TempRecord = RecordLoader.ReadRecord(false) as TBOFRecord;
				switch (RecordType)
				{
					case 0x0809: //BOF
					{
						switch (TempRecord.Dt)
						{
							case (int)TBOFType.Globals:
							FGlobals.LoadFromStream(RecordLoader, TempRecord);
							break;

							case (int)TBOFType.WorkSheet:
							// Sheets.Add returns the new index, which is used to load into the
							// sheet just added.
							Sheets[Sheets.Add(new TWorkSheet(FGlobals))].LoadFromStream(RecordLoader, TempRecord);
							break;

							case (int)TBOFType.Chart:
							Sheets[Sheets.Add(new TFlxChart(FGlobals))].LoadFromStream(RecordLoader, TempRecord);
							break;

							default:
							Sheets[Sheets.Add(new TFlxUnsupportedSheet(FGlobals))].LoadFromStream(RecordLoader, TempRecord);
							break;
						}

					}
						break;

					case 0x000A: //EOF
						break;

					default:
						XlsMessages.ThrowException(XlsErr.ErrExcelInvalid);
						break;

				}
				
			}
			Globals.SST.FixRefs();
			if (Globals.FExtendedData.ExtData.DefinedNames != null) Globals.FExtendedData.ExtData.DefinedNames.XtDefinedNameList.FixIndexes();
			// The password the encryption data ended up using is written back to the protection
			// object.
			PassProtection.OpenPassword = EncryptionData.CurrentPassword;
		}

		/// <summary>
		/// The first sheet starts right after the globals' total size, and each later sheet after
		/// the previous one: globals of 1000 bytes with sheets of 300 and 500 give offsets 1000 and
		/// 1300. The sheet count must match the globals' BoundSheetCount.
		/// </summary>
		private void FixBoundSheetPos(TEncryptionData EncryptionData)
		{
			FGlobals.SST.CalcSizes();
			long Offset = FGlobals.TotalSize(EncryptionData);
			if (FGlobals.BoundSheetCount != Sheets.Count) XlsMessages.ThrowException(XlsErr.ErrExcelInvalid);
			for (int i = 0; i < FGlobals.BoundSheetCount; i++)
			{
				FGlobals.SetSheetOffset(i, Offset);
				Offset += Sheets[i].TotalSize(EncryptionData);
			}
		}

		/// <summary>
		/// For a range save only the chosen sheet's offset is set, right after the range-limited
		/// globals size.
		/// </summary>
		private void FixRangeBoundSheetPos(int SheetIndex, TXlsCellRange Range, TEncryptionData EncryptionData)
		{
			FGlobals.SST.CalcSizes();
			long Offset = FGlobals.TotalRangeSize(SheetIndex, Range, EncryptionData);
			if (FGlobals.BoundSheetCount != Sheets.Count) XlsMessages.ThrowException(XlsErr.ErrExcelInvalid);
			FGlobals.SetSheetOffset(SheetIndex, Offset);
		}

		#region GetFinalWorkspaceName
		/// <summary>
		/// Runs only when the globals have a window defined. Each unnamed sheet takes the globals'
		/// suggested name, raising its trailing number until the uppercase form matches none
		/// already in use.
		/// </summary>
		private void FixSheetNames()
		{
			if (!FGlobals.WindowDefined) return;

			System.Collections.ArrayList Existing = new System.Collections.ArrayList();
			Existing.Add(FGlobals.WorkbookName);

			for (int i = 0; i < FSheets.Count; i++)
			{
				string Name = FSheets[i].SheetName;
				if (Name.Length > 0) Existing.Add(Name.ToUpper());
			}

			Existing.Sort();

			for (int i = 0; i < FSheets.Count; i++)
			{
				if (FSheets[i].SheetName.Length == 0)
				{
					string Suggested = FGlobals.GetSheetName(i);
					int Count = Suggested.Length - 1;

					// Splits off trailing digits: "Sheet12" gives "Sheet" and "12". With no digits
					// the count starts at 0 and the bare name is tried first, then "Sheet1",
					// "Sheet2" and so on.
					while (Count >= 0 && Char.IsDigit(Suggested[Count]))
					{
						Count--;
					}

					string SCount = Suggested.Substring(Count + 1);
					Suggested = Suggested.Substring(0, Count + 1);
					string UpperSuggested = Suggested.ToUpper();

					if (SCount.Length == 0)
					{
						Count = 0;
					}
					else
					{
						Count = Convert.ToInt32(SCount);
					}

					while (Existing.BinarySearch(0, Existing.Count, (UpperSuggested + SCount), null) >= 0)
					{
						Count++;
						SCount = Count.ToString();
					}

					FSheets[i].SheetName = (Suggested + SCount);
					// The name is known to be absent here, so BinarySearch returns a negative
					// value whose complement is the insertion point that keeps Existing sorted.
					int j = Existing.BinarySearch(0, Existing.Count, (UpperSuggested + SCount), null);
					Existing.Insert(~j, (UpperSuggested + SCount));
				}
			}
		}
		#endregion

		/// <summary>
		/// Walking backwards leaves VisibleSheet at the lowest visible index, which is then stored
		/// as the globals' SelSheet. A selected hidden sheet throws, as does having no visible
		/// sheet at all.
		/// </summary>
		private void FixShownSheets()
		{
			int VisibleSheet = -1;

			for (int i = Sheets.Count - 1; i >= 0; i--)
			{
				if (FGlobals.SheetVisible(i) == TXlsSheetVisible.Visible)
				{
					VisibleSheet = i;
				}
				else
				{
					if (Sheets[i].FSelected) XlsMessages.ThrowException(XlsErr.ErrHiddenSheetSelected);
				}
			}

			if (VisibleSheet == -1)
			{
				XlsMessages.ThrowException(XlsErr.ErrNoSheetVisible);
			}

			FGlobals.SelSheet = VisibleSheet;
		}

		internal void SaveToStream(TOle2File Workbook)
		{
			FixSheetNames();
			FixRows();

			// Offsets are computed after names and rows are handled and before anything is
			// written, so the globals written first carry the sheet positions.
			FixBoundSheetPos(Workbook.EncryptionData);
			FixShownSheets();

			FGlobals.SaveToStream(Workbook);
			Sheets.SaveToStream(Workbook);
		}

		internal void SaveRangeToStream(TOle2File Workbook, int SheetIndex, TXlsCellRange Range)
		{
			FixSheetNames();
			FixRows();

			FixRangeBoundSheetPos(SheetIndex, Range, Workbook.EncryptionData);

			FGlobals.SaveRangeToStream(Workbook, SheetIndex, Range);
			Sheets[SheetIndex].SaveRangeToStream(Workbook, SheetIndex, Range);
		}

		internal void FillSparklineGroups(ExcelFile xls)
		{
			int n = Sheets.Count;
			for (int i = 0; i < n; i++)
			{
				TWorkSheet ws = Sheets[i] as TWorkSheet;
				if (ws == null) continue;
				// Only worksheets are visited; the sheet number passed on is 1-based.
				ws.Cells.CellList.FillSparklineGroups(xls, i + 1);
			}		
		}

		internal void ClearSparklines()
		{
			int n = Sheets.Count;
			for (int i = 0; i < n; i++)
			{
				TWorkSheet ws = Sheets[i] as TWorkSheet;
				if (ws == null) continue;
				ws.Cells.CellList.ClearSparklines();
			}		
		}

		internal void RemoveSpecialCF(int sheet, bool removeOverlappingOnly)
		{
			TWorkSheet ws = Sheets[sheet] as TWorkSheet;
			if (ws == null) return;
			TCellList cl = ws.Cells.CellList;
			int rowCount = cl.Count;
			for (int i = 0; i < rowCount; i++)
			{
				TBaseRecordList row = cl[i];
				int cellCount = row.Count;
				// Cells are scanned from the end of each row so deletions do not shift cells not
				// yet visited. When removeOverlappingOnly is false, every formula cell is passed
				// to Delete; otherwise only those reporting overlapping conditional formats.
				for (int j = cellCount-1; j >= 0; j--)
				{
					TFormulaRecord cr = row[j] as TFormulaRecord;
					if (cr == null) continue;

					if (!removeOverlappingOnly || cr.HasOverlappingCFs())
					{
						cl.Delete(i, cr.FRw, cr.FCol, ((TCellRecord)cr).Xf);
					}
				}
			}
		}

		internal void ClearSpecialCF()
		{
			int n = Sheets.Count;
			for (int i = 0; i < n; i++)
			{
				TWorkSheet ws = Sheets[i] as TWorkSheet;
				if (ws == null) continue;
				ws.Cells.CellList.ClearSpecialCF();
			}		
		}

		internal void ClearOverlappingSpecialCF()
		{
			int n = Sheets.Count;
			for (int i = 0; i < n; i++)
			{
				TWorkSheet ws = Sheets[i] as TWorkSheet;
				if (ws == null) continue;
				ws.Cells.CellList.ClearOverlappingSpecialCF();
			}		
		}


		#endregion

		#region CopyRanges
		internal void CopyRange(int SheetIndex, TXlsCellRange SourceRange, int destRow1, int destCol1, 
			int totalrows, int totalcols, TRangeCopyMode mode)
		{
			// Rows must stay within 0..65535 including the last repeated copy: source rows 10..12
			// copied 3 times at row 100 end at 100 + 3 * 3 - 1 = 108. When mode is not None and
			// copies are requested, a destination starting inside the source after its first row
			// is rejected.
			if (SourceRange.Bottom < SourceRange.Top || SourceRange.Top < 0 || destRow1 > 65535 ||
				mode != TRangeCopyMode.None && totalrows > 0 && SourceRange.Top < destRow1 && destRow1 <= SourceRange.Bottom || 
				destRow1 + (SourceRange.Bottom - SourceRange.Top + 1) * totalrows- 1 > 65535 || destRow1 < 0)
			{
				XlsMessages.ThrowException(XlsErr.ErrBadCopyRows);
			}

			// Same rules for columns, limited to 0..255; failures here also raise ErrBadCopyRows.
			if (SourceRange.Right < SourceRange.Left || SourceRange.Left < 0 || destCol1 > 255 ||
				mode != TRangeCopyMode.None && totalcols > 0 && SourceRange.Left < destCol1 && destCol1 <= SourceRange.Right || 
				destCol1 + (SourceRange.Right - SourceRange.Left + 1) * totalcols - 1 > 255 || destCol1 < 0)
			{
				XlsMessages.ThrowException(XlsErr.ErrBadCopyRows);
			}

			if (SheetIndex < 0 || SheetIndex >= Sheets.Count)
			{
				XlsMessages.ThrowException(XlsErr.ErrSheetOutOfBounds, SheetIndex, 0, Sheets.Count -1);
			}

			// The same sheet is both source and target, so init1 and init2 are equal.
			TSheetInfo Info = new TSheetInfo();
			Info.init1 = SheetIndex;
			Info.init2 = SheetIndex;
			Info.all = FGlobals.FAllXFList;

			Sheets.CopyUnarrangedRange(SourceRange, destRow1, destCol1, totalrows, totalcols, mode, Info);
			FGlobals.CopyStylesUnarrangedRange(SourceRange, destRow1, destCol1, totalrows, totalcols, Info);
		}

		internal void InsertAndCopyRange(int SheetIndex, TXlsCellRange SourceRange, TFlxInsertMode Shift)
		{
			if (SheetIndex >= Sheets.Count || SheetIndex < 0)
			{
				XlsMessages.ThrowException(XlsErr.ErrSheetOutOfBounds, SheetIndex, 0, Sheets.Count -1);
			}

			TSheetInfo Info = new TSheetInfo();
			Info.init1 = SheetIndex;
			Info.init2 = SheetIndex;
			Info.all = FGlobals.FAllXFList;

			// NoneDown only clears the range; the two down modes shift by one row, every other
			// mode by one column.
			if (Shift == TFlxInsertMode.NoneDown)
			{
				Sheets[SheetIndex].ClearRange(SourceRange);
				return;				
			}

			int InsRow = 0;
			int InsCol = 0;

			if (Shift == TFlxInsertMode.ShiftRangeDown || Shift == TFlxInsertMode.ShiftRowDown)
			{
				InsRow = 1;
			}
			else
			{
				InsCol = 1;
			}

			Sheets.InsertAndShiftRange(SourceRange, InsRow, InsCol, Info);
			FGlobals.InsertAndShiftRange(SourceRange, InsRow, InsCol, Info);
			
		}


		internal void CopySheet(byte SheetSource, int Index)
		{
			if (SheetSource > Sheets.Count)  //We dont need to check for < 0 here, as a Byte cannot be < 0.
			{
				XlsMessages.ThrowException(XlsErr.ErrSheetOutOfBounds, SheetSource, 0, Sheets.Count);
			}

			// Globals are updated before the sheet list.
			FGlobals.CopySheetData(SheetSource, Index);
			Sheets.CopySheetData(SheetSource, Index);

		}

		internal void AddSheet(int Index, int InsertPos, byte Count)
		{
			if (Index >= Sheets.Count)
			{
				XlsMessages.ThrowException(XlsErr.ErrSheetOutOfBounds, Index, -1, Sheets.Count - 1);
			}

			if (InsertPos > Sheets.Count)
			{
				XlsMessages.ThrowException(XlsErr.ErrSheetOutOfBounds, InsertPos, 0, Sheets.Count);
			}

			TSheet SourceSheet = null;
			int Preffixnum = 0;

			// A negative Index inserts blank worksheets with default formats; otherwise each new
			// sheet is a clone of Sheets[Index].
			if (Index >= 0)
			{
				SourceSheet = Sheets[Index];
				Preffixnum = FGlobals.GetSheetCount(Index);
			}
			FGlobals.AddSheets(Index, InsertPos, Preffixnum, XlsMessages.GetString(XlsErr.BaseSheetName), Count);

			TSheetInfo Info = new TSheetInfo();
			Info.all = FGlobals.FAllXFList;
			Info.all2 = FGlobals.FStyleXFList;

			for (int i = 0; i < Count; i++)
			{
				// Each sheet is inserted at InsertPos and pushes the earlier ones right, so init1
				// is its final position: Count 3 at InsertPos 2 gives 4, 3, 2.
				Info.init1 = InsertPos + Count - 1 - i;
				Info.init2 = Index;

				if (SourceSheet == null)
				{
					Sheets.AddSheets(InsertPos, TWorkSheet.NewSheetWithXFs(FGlobals, FGlobals.SST));
				}
				else
				{
					Sheets.AddSheets(InsertPos, TSheet.SheetCloneFrom(SourceSheet));
					Sheets[InsertPos].ArrangeCopySheet(Info);
				}

			}
		}

		internal void CopyMiscData(int DestPos, TWorkbook Source, int SourcePos)
		{
			Sheets[DestPos].CopyMiscData(Source.Sheets[SourcePos]);
		}

		internal void CopyGlobalsTo(TWorkbook destWorkbook)
		{
			// The source's sheet XF count is captured before the globals copy and passed to the
			// sheet copy.
			int xfCount = Globals.FSheetXFs.Count;
			Globals.CopyGlobalsTo(destWorkbook.Globals);
			Sheets.CopySheets(destWorkbook.Sheets, xfCount);
		}
		#endregion
	}
	#endregion
}
