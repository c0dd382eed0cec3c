/*
 * Holds one worksheet as separate lists of records: print setup, view, page breaks, cells, merges,
 * conditional formats, drawings, notes, column info and hyperlinks. A sheet is filled either by
 * LoadFromStream, where each loaded record places itself through TLoaderInfo, or from an embedded
 * empty workbook read through the same loader. Insert, delete, copy and clear operations are
 * passed on to every list that stores cell positions, and page breaks move only for full-width
 * rows or full-height columns. SaveToStream writes the lists in a fixed order, and TotalSize adds
 * up these same lists on top of the base sum. Record fields cached by TSheet are re-pointed by
 * FixCachePointers after any copy.
 */
using System;
using System.IO;
using System.Drawing;
using FlexCel.Core;
using FlexCel.XlsAdapter;

namespace FlexCel.XlsAdapter
{
	#region TWorkSheet
	internal class TWorkSheet: TSheet
	{
		#region Variables
		/// <summary>
		/// FPrintRecordList is also published to the base class as FPrintRecords, so both names
		/// must always refer to the same list object. FViewRecords keeps its pane or zoom record at
		/// index 1.
		/// </summary>
		private TMiscRecordList FPrintRecordList, FViewRecords;
        private THPageBreakList FPageBreaks;
        private TVPageBreakList FVPageBreaks;
		private TDrawing FExcelDrawing;
        private TDrawing FHeaderPictures;
        /// <summary>
        /// Built with a reference to FColInfos, so the cells and the column info of one sheet must
        /// stay paired. A copy must pair its new cell list with its own column list.
        /// </summary>
        private TCells FCellList;
        private TRangeList FMergedCellList;
		private TRangeList FCondFmtList;
		private TNoteList FNotes;
        private TColInfoList FColInfos;
		private THLinkList FHLinks;
        /// <summary>
        /// Row height and column width used when a row or column has no record of its own. Read by
        /// GetRowHeight, GetColWidth and the column constructors below.
        /// </summary>
        private int FDefaultRowHeight;
        private int FDefaultColWidth;
		#endregion

		#region Creator
		/// <summary>
		/// Creates only empty lists. Create also loads the embedded template, so a sheet built here
		/// directly has no section records until LoadFromStream runs. Saving such a sheet throws
		/// ErrSectionNotLoaded.
		/// </summary>
		internal TWorkSheet(TWorkbookGlobals aWorkbookGlobals): base (aWorkbookGlobals)
		{
			FPrintRecordList = new TMiscRecordList();
			FViewRecords = new TMiscRecordList();
			FPageBreaks = new THPageBreakList();
			FVPageBreaks = new TVPageBreakList();
			// Both drawings come from workbook-wide groups. Pictures placed in cells use
			// MSODRAWING records; header and footer images use HEADERIMG records.
			FExcelDrawing = new TDrawing(FWorkbookGlobals.GetDrawingGroup(), TBiffHeaders.MSODRAWING, THeaderAndFooterPos.Undefined);
			FHeaderPictures = new TDrawing(FWorkbookGlobals.GetHeaderImageGroup(), TBiffHeaders.HEADERIMG, THeaderAndFooterPos.GH);

			FColInfos = new TColInfoList();
			FCellList = new TCells(aWorkbookGlobals, FColInfos);
			FMergedCellList = new TRangeList();
			FCondFmtList = new TRangeList();
			FNotes = new TNoteList();
			FHLinks = new THLinkList();

			// Shares the list with the base class instead of copying it, so records that the base
			// adds or finds are the ones that get saved here.
			FPrintRecords = FPrintRecordList;
			FDefaultRowHeight = 255;
			// The default column width is 8 pixels converted with the first font of the workbook.
			// If the workbook has no fonts, GetStandardFont passes null.
			FDefaultColWidth = ExcelMetrics.ConvertFromPixels(8, GetStandardFont());
		}

        /// <summary>
        /// Factory used for new sheets: it builds the empty lists, then fills them from the
        /// embedded empty workbook using the caller's SST and font list.
        /// </summary>
        internal static TWorkSheet Create(TWorkbookGlobals aWorkbookGlobals, TSST SST)
        {
            TWorkSheet Result = new TWorkSheet(aWorkbookGlobals);
            Result.InicializeWorkSheet(SST, aWorkbookGlobals.GetFontList());

            return Result;
        }

		/// <summary>
		/// Reads the workbook resource, base64-decodes it and opens it as an OLE2 file. It then
		/// reads through the first substream up to its EOF record. The next record must be the BOF
		/// of the template sheet, and the cast throws if it is not. LoadFromStream then loads that
		/// sheet into this object.
		/// </summary>
		private void InicializeWorkSheet(TSST SST, TFontRecordList FontList)
		{
			// The template is read with an empty password and no encryption data.
			TEncryptionData EmptyEncryption = new TEncryptionData(string.Empty, null, null);
			System.Resources.ResourceManager rm = new System.Resources.ResourceManager("FlexCel.XlsAdapter.EmptyWorkbooks", System.Reflection.Assembly.GetExecutingAssembly());
			string EmptyWorkbook = (string) rm.GetObject("EmptyWorkbook.xls");
			byte[] SourceWorkBook = Convert.FromBase64String(EmptyWorkbook);

			using (MemoryStream EmptyWorkbookStream = new MemoryStream(SourceWorkBook, false))
            using (TOle2File EWFile = new TOle2File(EmptyWorkbookStream))
			{
				EWFile.CurrentStream("Workbook");

				TRecordLoader RecordLoader = new TXlsRecordLoader(EWFile, SST, FontList, EmptyEncryption);
				RecordLoader.ReadHeader();

				TBaseRecord Rec = null;
				// Discards every record of the first substream. Only the first sheet's records
				// after it are kept.
				do {Rec = RecordLoader.LoadRecord(false);} while (!(Rec is TEOFRecord));
				TBOFRecord First = (TBOFRecord) RecordLoader.LoadRecord(false);

				this.LoadFromStream(RecordLoader, First);
			}
		}

        /// <summary>
        /// Copies the print and view state into sheet n. Each list is created new before CopyFrom,
        /// so the two sheets do not share list objects. n.FPrintRecords is reset to point at n's
        /// new print list.
        /// </summary>
        private void CopyViewRecords(TWorkSheet n)
        {
            n.FPrintRecordList = new TMiscRecordList();
            n.FPrintRecords = n.FPrintRecordList;
            n.FPrintRecordList.CopyFrom(FPrintRecordList);
            n.FViewRecords = new TMiscRecordList();
            n.FViewRecords.CopyFrom(FViewRecords);
            n.FPageBreaks = new THPageBreakList();
            n.FPageBreaks.CopyFrom(FPageBreaks);
            n.FVPageBreaks = new TVPageBreakList();
            n.FVPageBreaks.CopyFrom(FVPageBreaks);
            n.FDefaultRowHeight = FDefaultRowHeight;
            n.FDefaultColWidth = FDefaultColWidth;
        }

		/// <summary>
		/// Deep copy: the base copies its own part, then every list is recreated and filled from
		/// this sheet. The order matters. The cell list is built on n.FColInfos only after that
		/// list exists, and notes are hooked to n's drawing, not this one. FixCachePointers runs
		/// last, once all the records it scans are in place.
		/// </summary>
		protected override TSheet DoCopyTo()
		{
			TWorkSheet n = (TWorkSheet) base.DoCopyTo();
            CopyViewRecords(n);
			n.FMergedCellList = new TRangeList();
			n.FMergedCellList.CopyFrom(FMergedCellList);
			n.FCondFmtList = new TRangeList();
			n.FCondFmtList.CopyFrom(FCondFmtList);
			n.FNotes = new TNoteList();
			n.FNotes.CopyFrom(FNotes);
			n.FColInfos = new TColInfoList();
            n.FColInfos.CopyFrom(FColInfos);
			n.FHLinks = new THLinkList();
			n.FHLinks.CopyFrom(FHLinks);
			// The drawings are rebuilt against the workbook's shared groups before copying, the
			// same way the constructor builds them.
			n.FExcelDrawing = new TDrawing(FWorkbookGlobals.GetDrawingGroup(), TBiffHeaders.MSODRAWING, THeaderAndFooterPos.Undefined);
			n.FExcelDrawing.CopyFrom(FExcelDrawing);
            n.FHeaderPictures = new TDrawing(FWorkbookGlobals.GetHeaderImageGroup(), TBiffHeaders.HEADERIMG, THeaderAndFooterPos.GH);
            n.FHeaderPictures.CopyFrom(FHeaderPictures);
            n.FCellList = new TCells(FWorkbookGlobals, n.FColInfos);
            n.FCellList.CopyFrom(FCellList);
			// Notes are linked to the copied drawing. Without this they would still refer to the
			// source sheet's drawing.
			n.FNotes.SetHeader(n.FExcelDrawing);
			n.FixCachePointers();

			return n;
		}

		/// <summary>
		/// Returns the first font in the workbook's font list, or null when the list is empty.
		/// </summary>
		internal TFlxFont GetStandardFont()
		{
			if (FWorkbookGlobals.GetFontList().Count > 0)
			{
				return FWorkbookGlobals.GetFontList()[0].GetFont();
			}
			return null;
		}

        internal TColInfoList GetColInfos
        {
            get
            {
                return FColInfos;
            }
        }
		#endregion

		#region Copy and destroy
		/// <summary>
		/// After the base copy, only a TWorkSheet source passes on its print and view records, page
		/// breaks and default sizes. Any other sheet type skips that step. Cached pointers are
		/// refreshed in both cases.
		/// </summary>
		internal override void CopyMiscData(TSheet SourceSheet)
		{
			base.CopyMiscData(SourceSheet);

			TWorkSheet s = SourceSheet as TWorkSheet;
			if (s != null) s.CopyViewRecords(this);
            FixCachePointers();
		}

		/// <summary>
		/// Extends the base refresh to both record lists: each record that is a TxBaseRecord goes
		/// through LoadCachePointers, and other records are skipped.
		/// </summary>
		protected override void FixCachePointers()
		{
			base.FixCachePointers();
			for (int i = 0; i < FPrintRecordList.Count; i++)
			{
				TBaseRecord br = FPrintRecordList[i] as TxBaseRecord;
				if (br != null) LoadCachePointers(ref br);
			}
			for (int i = 0; i < FViewRecords.Count; i++) 
			{
				TBaseRecord br = FViewRecords[i] as TxBaseRecord;
				if (br != null) LoadCachePointers(ref br);
			}
		}

        internal override void FixRows()
        {
            base.FixRows();
            FCellList.FixRows();
        }

		internal TRangeList MergedCellList
		{
			get {return FMergedCellList;}
		}

		internal TRangeList CondFmtList 
		{
			get {return FCondFmtList;}
		}

		internal THLinkList GetHLinkList
		{
			get{return FHLinks;}
		}

        /// <summary>
        /// Zoom is stored by overwriting index 1 of the view records with a 100 scale record. With
        /// one record or fewer, nothing changes and FZoom keeps its value.
        /// </summary>
        protected override void AddZoomRecord()
        {
            if (FViewRecords.Count > 1)
            {
                FViewRecords[1] = new TSCLRecord(100);
                FZoom = (TSCLRecord)FViewRecords[1];
            }
        }

        /// <summary>
        /// Adding a pane inserts a blank 10-byte PANE record at index 1, right after the first view
        /// record, and only if no pane exists yet. Removing searches the view list for the exact
        /// FPane object, deletes it and clears FPane. If the object is not found, FPane keeps its
        /// value.
        /// </summary>
        protected override void AddOrRemovePane(bool Add)
        {
            if (Add) 
            {
                if (FPane == null && FViewRecords.Count > 1)
                {  
                    FViewRecords.Insert(1, new TPaneRecord(TBiffHeaders.PANE, new byte[10]));
                    FPane = (TPaneRecord)FViewRecords[1];
                }
            }
            else
            {
                if (FPane == null) return;
                
                for (int i = FViewRecords.Count - 1; i >= 0; i--) 
                {
                    if (FViewRecords[i] == FPane)
                    {
                        FViewRecords.Delete(i);
                        FPane = null;
                        return;
                    }
                }
            }
        }

        protected override void AddPrinterDriverRecord(TPlsRecord aPlsRecord)
        {
            AddPrinterDriverRecord(aPlsRecord, FPrintRecordList);
        }

        protected override void RemovePrinterDriverRecord()
        {
            // A printer driver record may sit in either list, so both are searched. New ones are
            // only ever added to the print list.
            RemovePrinterDriverRecord(FPrintRecordList);
            RemovePrinterDriverRecord(FViewRecords);
        }
        
        /// <summary>
        /// Setting the text changes the record's size, and the difference is applied to the print
        /// list's total. Example: text grows a 20-byte record to 26 bytes, so the list total rises
        /// by 6 and TotalSize stays right.
        /// </summary>
        protected override void SetPageHeaderFooter(TPageHeaderFooterRecord P, string s)
        {
            if (P == null) return;
            int oldSize = P._Size;
            P.Text = s;
            FPrintRecordList.Delta(P._Size - oldSize);
        }

		/// <summary>
		/// Byte size of the full sheet stream: the base sum plus each list that SaveToStream writes
		/// here.
		/// </summary>
		internal override long TotalSize(TEncryptionData Encryption)
		{
			return base.TotalSize(Encryption)
			+ FPrintRecordList.TotalSize
            + FPageBreaks.Size()
            + FVPageBreaks.Size()
			+ FCellList.Size()
			+ FMergedCellList.TotalSize()
			+ FCondFmtList.TotalSize()
			+ FExcelDrawing.Size()
            + FHeaderPictures.Size()
			+ FViewRecords.TotalSize
			+ FNotes.TotalSize()
            + FColInfos.TotalSize()
			+ FHLinks.Size();
		}

		/// <summary>
		/// Range version of TotalSize. Cell-based lists count only CellRange, while both drawings,
		/// the print records and the view records count in full, the same split SaveRangeToStream
		/// uses.
		/// </summary>
		internal override long TotalRangeSize(int SheetIndex, TXlsCellRange CellRange, TEncryptionData Encryption)
		{
			return base.TotalRangeSize(SheetIndex, CellRange, Encryption)
				+ FPrintRecordList.TotalSize
                + FPageBreaks.RangeSize(CellRange)
                + FVPageBreaks.RangeSize(CellRange)
                + FCellList.RangeSize(CellRange)
				+ FMergedCellList.TotalRangeSize(CellRange)
				+ FCondFmtList.TotalRangeSize(CellRange)
				+ FExcelDrawing.Size()
                + FHeaderPictures.Size()
				+ FViewRecords.TotalSize
				+ FNotes.TotalSize(CellRange)
                + FColInfos.TotalSize(CellRange)
                + FHLinks.Size(CellRange);
		}

		/// <summary>
		/// Records nothing in the list itself. It points the loader at FViewRecords so that later
		/// records go there, and keeps the WINDOW2 record in FWindow2.
		/// </summary>
		internal void AddViewRecord(TWindow2Record aWindow2, ref TLoaderInfo Info)
		{
			Info.FViewRecords = FViewRecords;
			FWindow2 = aWindow2;
		}

		internal void AddPrintRecord(TBaseRecord aRecord)
		{
			FPrintRecordList.Add(aRecord);
		}

		/// <summary>
		/// Clears the sheet, then loads records until one of them sets Info.FContinue to false.
		/// Each record places itself through LoadIntoWorksheet, and null records are skipped.
		/// Afterwards the notes are linked to the drawing, blanks are recalculated, and column info
		/// is filled from the column records using the last XF seen. The base then fixes default
		/// XFs from the BOF record.
		/// </summary>
		internal override void LoadFromStream(TRecordLoader RecordLoader, TBOFRecord First)
		{
			Clear();
			TLoaderInfo Info = new TLoaderInfo(FPrintRecordList);
			do
			{
				int RecordLength = 0;
				TBaseRecord Rec = RecordLoader.LoadRecord(ref RecordLength, false);
				LoadCachePointers(ref Rec);
				if (Rec!=null) Rec.LoadIntoWorksheet(this, RecordLength, RecordLoader, ref Info);
			}
			while(Info.FContinue);
			FNotes.SetHeader(FExcelDrawing);
            FCellList.GetCellList().RecalcBlanks();
            FCellList.GetCellList().FillColInfoWithColRecords(Info.FLastXF);
            base.FixDefaultXFs(First);
		}

		/// <summary>
		/// Same record order as SaveToStream, but cell-based lists are written only for CellRange;
		/// both drawings are written in full, as TotalRangeSize counts them.
		/// </summary>
		internal override void SaveRangeToStream(TOle2File DataStream, int SheetIndex, TXlsCellRange CellRange)
		{
			if (FSection == null || FEndSection == null)
				XlsMessages.ThrowException(XlsErr.ErrSectionNotLoaded);

			FSection.SaveToStream(DataStream, 0);
			// The outline (guts) record lives in the print list, so it is updated from the row and
			// column outline levels before that list is written. The flag is reset so that an
			// unchanged save does not recalculate it.
			if (FGuts != null && FGuts.mIsChanged)
			{
                FCellList.GetRowList().UpdateGutsData(FGuts);
                FColInfos.UpdateGutsData(FGuts);
                FGuts.mIsChanged = false;
			}
            // The print list is written in two calls, with the pre-sheet protection records
            // between them. The first call receives SETUP, DEFCOLWIDTH and COLINFO headers, and
            // the second call gets no filter.
            FPrintRecordList.SaveToStream(DataStream, TBiffHeaders.SETUP, TBiffHeaders.SETUP, TBiffHeaders.SETUP, 
                TBiffHeaders.DEFCOLWIDTH, TBiffHeaders.COLINFO);
            FSheetProtection.SavePreSheet(DataStream);
            FPrintRecordList.SaveToStream(DataStream);
            FPageBreaks.SaveToStream(DataStream, CellRange);
            FVPageBreaks.SaveToStream(DataStream, CellRange);
            FColInfos.SaveToStream(DataStream, CellRange);
            FCellList.SaveToStream(DataStream, CellRange);
			FExcelDrawing.SaveToStream(DataStream);
            FHeaderPictures.SaveToStream(DataStream);
            FNotes.SaveToStream(DataStream, CellRange);
			// The view list is also written in two calls, with the selection records between them.
			// The first call gets WINDOW2, PANE, SCL, PHONETIC and CODENAME headers.
			FViewRecords.SaveToStream(DataStream, TBiffHeaders.WINDOW2, TBiffHeaders.PANE, TBiffHeaders.SCL, 
                TBiffHeaders.PHONETIC, TBiffHeaders.CODENAME);
            FSheetSelection.SaveToStream(DataStream);
            FViewRecords.SaveToStream(DataStream);
            FMergedCellList.SaveToStream(DataStream, CellRange);
            FCondFmtList.SaveToStream(DataStream, CellRange);
            FHLinks.SaveToStream(DataStream, CellRange);
            if (FCodeName != null) FCodeName.SaveToStream(DataStream, 0);
            FSheetProtection.SavePostSheet(DataStream);
			FEndSection.SaveToStream(DataStream, 0);
		}

		internal override void SaveToStream(TOle2File DataStream)
		{
			// Refuses to write a sheet without its BOF and EOF section records, for example one
			// made by the constructor and never loaded.
			if (FSection == null || FEndSection == null)
				XlsMessages.ThrowException(XlsErr.ErrSectionNotLoaded);

			// The record order here is the same as in SaveRangeToStream, except that every list is
			// written in full.
			FSection.SaveToStream(DataStream, 0);
			if (FGuts != null && FGuts.mIsChanged)
			{
                FCellList.GetRowList().UpdateGutsData(FGuts);
                FColInfos.UpdateGutsData(FGuts);
                FGuts.mIsChanged = false;
			}
			FPrintRecordList.SaveToStream(DataStream, TBiffHeaders.SETUP, TBiffHeaders.SETUP, TBiffHeaders.SETUP, 
                TBiffHeaders.DEFCOLWIDTH, TBiffHeaders.COLINFO);
            FSheetProtection.SavePreSheet(DataStream);
			FPrintRecordList.SaveToStream(DataStream);
            FPageBreaks.SaveToStream(DataStream);
            FVPageBreaks.SaveToStream(DataStream);
            FColInfos.SaveToStream(DataStream);
            FCellList.SaveToStream(DataStream);
			FExcelDrawing.SaveToStream(DataStream);
            FHeaderPictures.SaveToStream(DataStream);
			FNotes.SaveToStream(DataStream);
            FViewRecords.SaveToStream(DataStream, TBiffHeaders.WINDOW2, TBiffHeaders.PANE, TBiffHeaders.SCL, 
                TBiffHeaders.PHONETIC, TBiffHeaders.CODENAME);
            FSheetSelection.SaveToStream(DataStream);
            FViewRecords.SaveToStream(DataStream);
            FMergedCellList.SaveToStream(DataStream);
			FCondFmtList.SaveToStream(DataStream);
			FHLinks.SaveToStream(DataStream);
			if (FCodeName != null) FCodeName.SaveToStream(DataStream, 0);

            FSheetProtection.SavePostSheet(DataStream);
			FEndSection.SaveToStream(DataStream, 0);
		}

		/// <summary>
		/// Each list is null-checked, so Clear can run on a sheet whose lists have not been
		/// created. The lists are emptied in place, not replaced, so FPrintRecords still shares
		/// FPrintRecordList.
		/// </summary>
		internal override void Clear()
		{
			base.Clear();            
			if (FHLinks != null) FHLinks.Clear();
			if (FMergedCellList != null) FMergedCellList.Clear();
			if (FCondFmtList != null) FCondFmtList.Clear();
            if (FCellList != null) FCellList.Clear();
            if (FNotes != null) FNotes.Clear();
            if (FColInfos != null) FColInfos.Clear();
			if (FExcelDrawing != null) FExcelDrawing.Clear();
            if (FHeaderPictures != null) FHeaderPictures.Clear();
            if (FVPageBreaks != null) FVPageBreaks.Clear();
            if (FPageBreaks != null) FPageBreaks.Clear();
			if (FPrintRecordList != null) FPrintRecordList.Clear();
			if (FViewRecords != null) FViewRecords.Clear();
		}
		#endregion

		#region Edition
		/// <summary>
		/// Each position-based list applies the same insert and copy. The pane is adjusted to the
		/// destination range. Page breaks shift only when the source spans every column (0 to 255)
		/// for rows, or every row (0 to 65535) for columns. Example: inserting 2 copies of a
		/// full-width 3-row range at row 10 moves the breaks at or after row 10 by 6.
		/// </summary>
		internal override void InsertAndCopyRange(TXlsCellRange SourceRange, 
			int DestRow, int DestCol, int aRowCount, int aColCount, TRangeCopyMode CopyMode, 
            TSheetInfo SheetInfo)
		{
			FCellList.InsertAndCopyRange(
				SourceRange, DestRow, DestCol, aRowCount, aColCount, CopyMode, SheetInfo);

			FMergedCellList.InsertAndCopyRange(SourceRange, DestRow, DestCol, aRowCount, aColCount, CopyMode, SheetInfo);
			
			FCondFmtList.InsertAndCopyRange(SourceRange, DestRow, DestCol, aRowCount, aColCount, CopyMode, SheetInfo);

			FNotes.InsertAndCopyRange(SourceRange, DestRow, DestCol, aRowCount, aColCount, CopyMode, SheetInfo);

            FExcelDrawing.InsertAndCopyRange(SourceRange, DestRow, DestCol, aRowCount, aColCount, CopyMode, SheetInfo);

            FHLinks.InsertAndCopyRange(SourceRange, DestRow, DestCol, aRowCount, aColCount, CopyMode, SheetInfo); 

			if (FPane != null) FPane.UpdatePaneData(SourceRange.Offset(DestRow, DestCol), aRowCount, aColCount, Window2Frozen);

            if (aRowCount > 0 && SourceRange.Left <= 0 && SourceRange.Right >= 255)
            {
                FPageBreaks.Shift(DestRow, SourceRange.RowCount * aRowCount);
            }
            if (aColCount > 0 && SourceRange.Top <= 0 && SourceRange.Bottom >= 65535)
            {
                FVPageBreaks.Shift(DestCol, SourceRange.ColCount * aColCount);
            }
		}

        /// <summary>
        /// Only cells, drawing objects, notes and hyperlinks in the range are cleared. Merges and
        /// conditional formats stay as they are.
        /// </summary>
        internal override void ClearRange(TXlsCellRange CellRange)
		{
			FCellList.Clear(CellRange);

            FExcelDrawing.Clear(CellRange);
            FNotes.Clear(CellRange);
			FHLinks.Clear(CellRange);
		}

        /// <summary>
        /// Mirror of InsertAndCopyRange. The pane moves by negative counts, and page breaks are
        /// deleted from the range's first row or column for RowCount*aRowCount rows, or
        /// ColCount*aColCount columns, when the range is full width or full height.
        /// </summary>
        internal override void DeleteRange(TXlsCellRange CellRange, int aRowCount, int aColCount, TSheetInfo SheetInfo)
		{
			FCellList.Delete(CellRange, aRowCount, aColCount, SheetInfo);

            FExcelDrawing.Delete(CellRange, aRowCount, aColCount, SheetInfo);
			FMergedCellList.Delete(CellRange, aRowCount, aColCount, SheetInfo);
		
			FCondFmtList.Delete(CellRange, aRowCount, aColCount, SheetInfo);
			FNotes.Delete(CellRange, aRowCount, aColCount, SheetInfo);
		
            FHLinks.Delete(CellRange, aRowCount, aColCount, SheetInfo);

			if (FPane != null) FPane.UpdatePaneData(CellRange, -aRowCount, -aColCount, Window2Frozen);

            if (aRowCount > 0 && CellRange.Left <= 0 && CellRange.Right >= 255)
            {
                FPageBreaks.Delete(CellRange.Top, CellRange.RowCount * aRowCount);
            }
            if (aColCount > 0 && CellRange.Top <= 0 && CellRange.Bottom >= 65535)
            {
                FVPageBreaks.Delete(CellRange.Left, CellRange.ColCount * aColCount);
            }
		}

		/// <summary>
		/// Only the cells and the drawing are updated here. The other lists are changed by the
		/// insert operations themselves.
		/// </summary>
		internal override void ArrangeInsertRange(TXlsCellRange CellRange, int aRowCount, int aColCount, TSheetInfo SheetInfo)
		{
			FCellList.ArrangeInsertRange(CellRange, aRowCount, aColCount, SheetInfo);
            FExcelDrawing.ArrangeInsertRange(CellRange, aRowCount, aColCount, SheetInfo);
		}

		internal override void ArrangeCopySheet(TSheetInfo SheetInfo)
		{
            base.ArrangeCopySheet(SheetInfo);
            FCellList.ArrangeCopySheet(SheetInfo);
            FExcelDrawing.ArrangeCopySheet(SheetInfo);
		}

        /// <summary>
        /// Throws away the sheet's content and reloads the embedded empty template.
        /// </summary>
        internal void AddClientData()
		{
			Clear();            
			InicializeWorkSheet(FWorkbookGlobals.Workbook(), FWorkbookGlobals.GetFontList());            
		}
		#endregion

		#region Cells

        internal TNoteList Notes
        {
            get { return FNotes; }
        }

        internal TCells Cells
        {
            get { return FCellList; }
        }
		#endregion

        #region Images
        internal int ImageCount
        {
            get { return FExcelDrawing.GetImageCount(); }
        }

        internal TDrawing Pictures
        {
            get { return FExcelDrawing; }
        }

        internal THPageBreakList HPageBreaks
        {
            get { return FPageBreaks; }
        }

        internal TVPageBreakList VPageBreaks
        {
            get { return FVPageBreaks; }
        }

        internal TDrawing Headers
        {
            get { return FHeaderPictures; }
        }

        internal void AddImage(int aPictureIndex, byte[] bptRec, TXlsImgType imgType)
        {
            FExcelDrawing.Add(aPictureIndex, bptRec, imgType);
        }

        internal void AddHeaderPicture(THeaderAndFooterPos aPictureIndex, byte[] bptRec, TXlsImgType imgType, 
            THeaderOrFooterImageProperties imageProps)
        {
            FHeaderPictures.Add(aPictureIndex, bptRec, imgType, imageProps);
        }

        internal void AddEmbededImage(int aPictureIndex, string aName, System.IO.Stream aStream, ref TXlsImgType imgType)
        {
            FExcelDrawing.Add(aPictureIndex, aName, aStream, ref imgType);
        }

        internal void AddHeaderPicture(THeaderAndFooterPos aPictureIndex, System.IO.Stream aStream, ref TXlsImgType imgType)
        {
            FHeaderPictures.Add(aPictureIndex, aStream, ref imgType);
        }

        internal TImageProperties GetImageProperties(int PictureIndex)
        {
            return FExcelDrawing.GetImageProperties(PictureIndex);
        }

        internal THeaderOrFooterImageProperties GetHeaderPictureProperties(THeaderAndFooterPos PictureIndex)
        {
            return FHeaderPictures.GetHeaderPictureProperties(PictureIndex); 
        }

        internal void SetImageProperties(int PictureIndex, TImageProperties NewProperties)
        {
            FExcelDrawing.SetImageProperties(PictureIndex, NewProperties);
        }

        internal int GetImageSize(int PictureIndex)
        {
            return FExcelDrawing.GetImageSize(PictureIndex);
        }

        internal string GetImageName(int PictureIndex)
        {
            return FExcelDrawing.GetImageName(PictureIndex);
        }

        internal void DeleteImage(int PictureIndex)
        {
            FExcelDrawing.DeleteImage(PictureIndex);
        }

        internal void DeleteHeaderPicture(THeaderAndFooterPos PictureIndex)
        {
            FHeaderPictures.DeleteHeaderPicture(PictureIndex);
        }

        internal void ClearImage(int PictureIndex)
        {
            FExcelDrawing.ClearImage(PictureIndex);
        }

        internal void SendToBack(int PictureIndex)
        {
            FExcelDrawing.SendToBack(PictureIndex);
        }

        internal void BringToFront(int PictureIndex)
        {
            FExcelDrawing.BringToFront(PictureIndex);
        }

        internal void SendBackward(int PictureIndex)
        {
            FExcelDrawing.SendBackward(PictureIndex);
        }

        internal void SendForward(int PictureIndex)
        {
            FExcelDrawing.SendForward(PictureIndex);
        }

        internal int PictureScaleX
        {
            get { return FExcelDrawing.AverageImageScaleX; }
        }

        internal int GetPictureScaleX(int PictureIndex)
        {
            return FExcelDrawing.GetImageScaleX(PictureIndex);
        }

        internal int GetPictureScaleY(int PictureIndex)
        {
            return FExcelDrawing.GetImageScaleY(PictureIndex);
        }

        internal string GetPictureShapeName(int PictureIndex)
        {
            return FExcelDrawing.GetImageShapeName(PictureIndex);
        }

        internal TClientAnchor GetPictureAnchor(int PictureIndex)
        {
            return FExcelDrawing.GetImageAnchor(PictureIndex);
        }

        internal void SetPictureAnchor(int PictureIndex, TClientAnchor aAnchor)
        {
            FExcelDrawing.SetImageAnchor(PictureIndex, aAnchor);
        }

        internal TShapeProperties GetShapeProperties(int PictureIndex, bool FixLocProperties)
        {
            return FExcelDrawing.GetShape(PictureIndex, FixLocProperties);
        }

        internal void AddShape(int aPictureIndex, string ShapeName, TRichString jointText)
        {
            FExcelDrawing.Add(aPictureIndex, ShapeName, jointText, FWorkbookGlobals.GetFontList());
        }

        internal void AddShape(TShapeType aPictureIndex, TClientAnchor aAnchor, TRichString jointText)
        {
            FExcelDrawing.Add(aPictureIndex, aAnchor, jointText, FWorkbookGlobals.GetFontList());
        }

        internal void DeleteObject(int PictureIndex)
        {
            FExcelDrawing.DeleteObject(PictureIndex);
        }

        internal void AddImage(byte[] data, TXlsImgType ImageType, TImageProperties aProperties)
        {
            FExcelDrawing.Add(data, ImageType, aProperties, false, aProperties.ShapeName);
        }

        /// <summary>
        /// The note is added together with a drawing object in FExcelDrawing, which is why the
        /// drawing and font list are passed along.
        /// </summary>
        internal void AddComment(int row, int col, TRichString text, string aText, TImageProperties aProperties)
        {
            FNotes.Add(row, col, text, aText, FExcelDrawing, aProperties, FWorkbookGlobals.GetFontList());
        }

        /// <summary>
        /// Builds image properties from the size of the note object at Row, Col, with an empty name
        /// and an empty crop area.
        /// </summary>
        internal TImageProperties GetCommentProperties(int Row, int Col)
        {
            return new TImageProperties(FNotes.GetTObjData(Row).GetTXData(Col).GetOBJSize(), string.Empty, null, new TCropArea(), -1, 0, 65536, 0, true);
        } 
        #endregion

        #region Page Breaks
        /// <summary>
        /// Each page-break change is made first in the base class and then in this sheet's own
        /// list, so both stay in step.
        /// </summary>
        internal override void DeleteHPageBreak(int aRow)
        {
            base.DeleteHPageBreak(aRow);
            FPageBreaks.DeleteBreak(aRow);        
        }

        internal override void DeleteVPageBreak(int aCol)
        {
            base.DeleteVPageBreak(aCol);
            FVPageBreaks.DeleteBreak(aCol);
        }      

        internal override void ClearPageBreaks()
        {
            base.ClearPageBreaks();
            FVPageBreaks.Clear();
            FPageBreaks.Clear();
        }

        internal override void InsertHPageBreak(int aRow, bool ThrowExceptionOnTooManyBreaks)
        {
            base.InsertHPageBreak(aRow, ThrowExceptionOnTooManyBreaks);
            FPageBreaks.InsertBreak(aRow, ThrowExceptionOnTooManyBreaks);
        }

        internal override void InsertVPageBreak(int aCol, bool ThrowExceptionOnTooManyBreaks)
        {
            base.InsertVPageBreak(aCol, ThrowExceptionOnTooManyBreaks);
            FVPageBreaks.InsertBreak(aCol, ThrowExceptionOnTooManyBreaks);
        }
        #endregion

		#region Columns

		/// <summary>
		/// Returns true whenever any column record exists for Col, whatever its options.
		/// SetColOutlineLevel relies on this to tell whether a column already has a record.
		/// </summary>
		internal bool GetColHidden(int Col)
		{
            return FColInfos.GetColInfo(Col) != null;
		}

		/// <summary>
		/// Rows without a row record report options 0.
		/// </summary>
		internal int GetRowOptions(int Row)
		{
            if (!FCellList.GetRowList().IsAssigned(Row)) return 0;
            return FCellList.GetRowList().GetRowOptions(Row);
		}

        internal int GetColOptions(int ix)
        {
            TColInfo inf = FColInfos.GetColInfo(ix);
            if (inf == null) return 0;
            return inf.ColOptions;
        }

		internal void SetRowOptions(int Row, int Options)
		{
            FCellList.GetRowList().SetRowOptions(Row, Options);
		}

        /// <summary>
        /// When there is no column record, a new one is created with the default width and the
        /// given options.
        /// </summary>
        internal void SetColOptions(int ix, int Options)
        {
			TColInfo c = FColInfos.GetColInfo(ix);
			if (c != null) c.ColOptions = Options;
			else FColInfos[ix] = new TColInfo(GetDefaultWidth, 15, Options);
        }

		/// <summary>
		/// Rows without a row record use the sheet default height.
		/// </summary>
		internal int GetRowHeight(int Row)
		{
            if (!FCellList.GetRowList().IsAssigned(Row)) return GetDefaultHeight;
            return FCellList.GetRowList().GetRowHeight(Row);
		}

        /// <summary>
        /// Columns without a record get the sheet default width. With NullIfDefault, a column with
        /// bit 0 of ColOptions set reports 0. GetColCollapsed reads that same bit.
        /// </summary>
        internal int GetColWidth(int ix, bool NullIfDefault)
        {
            TColInfo c = FColInfos.GetColInfo(ix);
            if (c == null) return GetDefaultWidth;
            if (NullIfDefault && ((c.ColOptions & 1) == 1)) return 0;
            return c.Width;
        }

		internal void SetRowHeight(int Row, int aHeight)
		{
			FCellList.GetRowList().SetRowHeight(Row, aHeight);
		}

        internal void SetColWidth(int ix, int aWidth)
        {
            TColInfo c = FColInfos.GetColInfo(ix);
            if (c != null) c.Width = aWidth;
            else FColInfos[ix] = new TColInfo(aWidth, 15, 0);
        }

		internal bool GetRowHidden(int Row)
		{
            if (!FCellList.GetRowList().IsAssigned(Row)) return false;
            return FCellList.GetRowList()[Row].Hidden;
		}

        internal bool GetColCollapsed(int ix)
        {
            TColInfo c = FColInfos.GetColInfo(ix);
            if (c == null) return false;
            return (c.ColOptions & 1) == 1;
        }

		/// <summary>
		/// Adds a row record first, so hiding a row that has no record still works.
		/// </summary>
		internal void SetRowHidden(int Row, bool Value)
		{
            FCellList.GetRowList().Add(Row);
            FCellList.GetRowList()[Row].Hidden = Value;
		}

        /// <summary>
        /// Collapsing sets bit 0. Expanding clears it and raises a zero width to 10, so the column
        /// does not stay invisible. A missing record is created only when collapsing, since
        /// expanding a column with no record has nothing to change.
        /// </summary>
        internal void SetColCollapsed(int ix, bool Value)
        {
            TColInfo c = FColInfos.GetColInfo(ix);
            if (c != null)
            {
                if (Value) c.ColOptions |= 1;
                else 
                {
                    if (c.Width == 0) c.Width = 10;
                    c.ColOptions &= ~1;
                }
            }
            else if (Value) FColInfos[ix] = new TColInfo(10, 21, 1);
        }
		#endregion

		#region DefaultSizes

        internal int GetDefaultHeight
		{
			get{return FDefaultRowHeight;}
		}

        internal void SetDefaultHeight(int value)
		{
			FDefaultRowHeight = value;
		}

        internal int GetDefaultWidth
        {
            get { return FDefaultColWidth; }
		}

        internal void SetDefaultWidth(int value)
		{
			FDefaultColWidth = value;
		}
		#endregion

        #region Row and column formats
        /// <summary>
        /// Returns -1 when the row has no record or its record is not marked as formatted.
        /// Otherwise it returns the row's XF.
        /// </summary>
        internal int GetRowFormat(int aRow)
        {
            if (!FCellList.GetRowList().IsAssigned(aRow) || !FCellList.GetRowList()[aRow].IsFormatted)
                return -1;
            return FCellList.GetRowList()[aRow].XF;
        }

        internal int GetColFormat(int aCol)
        {
            TColInfo c = FColInfos.GetColInfo(aCol);
            if (c == null) return -1;
            return c.XF;
        }

        /// <summary>
        /// Stores the XF on the row record, creating the record if needed. It also applies the XF
        /// to every existing cell in that row, provided the cell list has an entry for the row.
        /// </summary>
        internal void SetRowFormat(int aRow, int aXF)
        {
            FCellList.GetRowList().Add(aRow);
            FCellList.GetRowList()[aRow].XF = aXF;

            if (aRow >= 0 && aRow < FCellList.GetCellList().Count)
            {
                for (int i = 0; i < FCellList.GetCellList()[aRow].Count; i++)
				{
					FCellList.GetCellList()[aRow][i].XF = aXF;
				}
			}
		}
        
        /// <summary>
        /// Sets the column XF, creating a record with the default width if needed. With
        /// ResetFormats, every row is searched for a cell in aCol and that cell's XF is
        /// overwritten. Rows with no cell there are left alone.
        /// </summary>
        internal void SetColFormat(int aCol, int aXF, bool ResetFormats)
        {
            TColInfo cinf = FColInfos.GetColInfo(aCol);
            if (cinf != null)
            {
                cinf.XF = aXF;
            }
            else FColInfos[aCol] = new TColInfo(this.GetDefaultWidth, aXF, 0);

            if (ResetFormats)
			{
                int af = -1;
                for (int r = 0; r < FCellList.GetCellList().Count; r++)
				{
					if (FCellList.GetCellList()[r].TryGetRecordByCol(aCol, ref af))
					{
						FCellList.GetCellList()[r][af].XF = aXF;
					}
				}
			}
		}
        #endregion

        #region Conditional Formatting
        /// <summary>
        /// Scans the conditional formats from last to first, so a later entry wins over an earlier
        /// one that covers the same cell. The matching format is applied to a clone, so aValue is
        /// never changed. Returns null when no entry contains the cell.
        /// </summary>
        internal TFlxFormat GetCondFmt(ExcelFile xls, int SheetIndex, TFlxFormat aValue, int Row, int Col)
        {
            for (int j = FCondFmtList.Count - 1; j >= 0; j--)
            {
                TCondFmt cf = (TCondFmt)FCondFmtList[j];
                if (cf.Contains(Row, Col))
                {
                    TFlxFormat Result = (TFlxFormat)aValue.Clone();
                    cf.SetFormat(Result, xls, SheetIndex, Row, Col);
                    return Result;
                }
            }
            return null;
        }
        #endregion

        #region Merges
        /// <summary>
        /// Starts from the single-cell range at aRow, aCol and passes it to each merge list's
        /// Contains. The search stops at the first match. The same range object is returned either
        /// way, so a cell outside every merge gets its own one-cell range.
        /// </summary>
        internal TXlsCellRange GetMergedArea(int aRow, int aCol)
        {
            TXlsCellRange FromRange = new TXlsCellRange();
            FromRange.Left = aCol;
            FromRange.Right = aCol;
            FromRange.Top = aRow;
            FromRange.Bottom = aRow;

            for (int i = 0; i < FMergedCellList.Count; i++)
            {
                TMergedCells FMerged = FMergedCellList[i] as TMergedCells;

                if (FMerged != null)
                    if (FMerged.Contains(aRow, aCol, FromRange)) return FromRange;
            }
            return FromRange;
        }

        /// <summary>
        /// Treats all merge lists as one flat sequence. Example: lists holding 3 and 2 ranges with
        /// aIndex 4 skip the first list (n becomes 3) and return the second list's range at 4-3=1.
        /// A negative or too-large index returns the all-zero range.
        /// </summary>
        internal TXlsCellRange GetMergeBlock(int aIndex)
        {
            TXlsCellRange FromRange = new TXlsCellRange();
            FromRange.Left = 0;
            FromRange.Right = 0;
            FromRange.Top = 0;
            FromRange.Bottom = 0;

            if (aIndex < 0) return FromRange;

            int n = 0;
            for (int i = 0; i < FMergedCellList.Count; i++)
            {
                TMergedCells FMerged = (TMergedCells)FMergedCellList[i];
                int rcount = FMerged.Count;

                if (aIndex < n + rcount)
                {
                    FromRange = FMerged[aIndex - n];
                    return FromRange;
                }
                n += rcount;
            }
            return FromRange;
        }

        internal int GetMergeBlockCount()
        {
            int Result = 0;
            for (int i = 0; i < FMergedCellList.Count; i++)
            {
                Result += ((TMergedCells)FMergedCellList[i]).Count;
            }
            return Result;
        }

        /// <summary>
        /// Corners are swapped first, so any two opposite corners are accepted. Example: rows 5..2
        /// become 2..5.
        /// </summary>
        internal void MergeCell(int firstRow, int firstCol, int lastRow, int lastColumn)
        {
            if (lastRow < firstRow)
            {
                int swap = lastRow;
                lastRow = firstRow;
                firstRow = swap;
            }
            if (lastColumn < firstCol)
            {
                int swap = lastColumn;
                lastColumn = firstCol;
                firstCol = swap;
            }

            TMergedCells merge = null;
            int firstRow2 = firstRow;
            int lastRow2 = lastRow;
            int firstCol2 = firstCol;
            int lastColumn2 = lastColumn;

            // Each pass lets every merge list widen the bounds through its ref parameters. The
            // loop repeats until a pass leaves all four bounds unchanged, so ranges that touch the
            // area only after it grows are still joined. If a pass widens the rows to 1..3,
            // another pass follows and checks every list against the larger area.
            do
            {
                firstRow2 = firstRow;
                lastRow2 = lastRow;
                firstCol2 = firstCol;
                lastColumn2 = lastColumn;

                for (int i = 0; i < FMergedCellList.Count; i++)
                {
                    merge = (TMergedCells)FMergedCellList[i];
                    merge.Merge(ref firstRow, ref firstCol, ref lastRow, ref lastColumn);
                }

            } while (firstRow != firstRow2 || lastRow != lastRow2 || firstCol != firstCol2 || lastColumn != lastColumn2);

            // After the loop, merge is the last list scanned. With no lists at all, a new one is
            // created and the range is added to it.
            if (merge == null) merge = (TMergedCells)FMergedCellList[FMergedCellList.Add(new TMergedCells())];

            merge.Add(firstRow, firstCol, lastRow, lastColumn);
        }

        /// <summary>
        /// Corners are normalised as in MergeCell, then every merge list removes the given area.
        /// </summary>
        internal void UnMergeCell(int firstRow, int firstCol, int lastRow, int lastColumn)
        {
            if (lastRow < firstRow)
            {
                int swap = lastRow;
                lastRow = firstRow;
                firstRow = swap;
            }
            if (lastColumn < firstCol)
            {
                int swap = lastColumn;
                lastColumn = firstCol;
                firstCol = swap;
            }
            for (int i = 0; i < FMergedCellList.Count; i++)
            {
                ((TMergedCells)FMergedCellList[i]).UnMerge(firstRow, firstCol, lastRow, lastColumn);
            }
        }

        #endregion

        #region Page break lookup
        internal bool HasHPageBreak(int aRow)
        {
            return FPageBreaks.Contains(aRow);
        }

        internal bool HasVPageBreak(int aCol)
        {
            return FVPageBreaks.Contains(aCol);
        }
        #endregion

        #region Printing
        /// <summary>
        /// With no gridline record, the getter reports false and the setter does nothing.
        /// </summary>
        internal bool GetGridLineOn
        {
            get
            {
                if (FWSBool == null) return false;
                return FWSBool.IsPrintGridLinesOn();
            }

            set
            {
                if (FWSBool != null) FWSBool.SetPrintGridLines(value);
            }
        }

        /// <summary>
        /// Each print setup setter rejects values outside 0..65535 before storing them. When FSetup
        /// is null, the value is checked but dropped, and the getter returns its fixed default.
        /// </summary>
        internal int GetPrintScale
        {
            get
            {
                if (FSetup == null) return 100;
                return FSetup.GetScale();
            }

            set
            {
                if (value < 0 || value > 65535)
                    XlsMessages.ThrowException(XlsErr.ErrPropertyOutOfRange, value, "PrintScale", 0, 65535);

                if (FSetup != null) FSetup.SetScale(value);
            }
        }

        internal int GetNPagHor
        {
            get
            {
                if (FSetup == null) return 1;
                return FSetup.GetNPagHor();
            }

            set
            {
                if (value < 0 || value > 65535)
                    XlsMessages.ThrowException(XlsErr.ErrPropertyOutOfRange, value, "PrintNumberHorizontalPages", 0, 65535);

                if (FSetup != null) FSetup.SetNPagHor(value);
            }
        }

        internal int GetNPagVer
        {
            get
            {
                if (FSetup == null) return 1;
                return FSetup.GetNPagVer();
            }

            set
            {
                if (value < 0 || value > 65535)
                    XlsMessages.ThrowException(XlsErr.ErrPropertyOutOfRange, value, "PrintNumberVerticalPages", 0, 65535);

                if (FSetup != null) FSetup.SetNPagVer(value);
            }
        }

        internal int GetPrintCopies
        {
            get
            {
                if (FSetup == null) return 1;
                return FSetup.GetPrintCopies();
            }

            set
            {
                if (value < 0 || value > 65535)
                    XlsMessages.ThrowException(XlsErr.ErrPropertyOutOfRange, value, "PrintCopies", 0, 65535);

                if (FSetup != null) FSetup.SetPrintCopies(value);
            }
        }

        internal int GetPrintResolutionX
        {
            get
            {
                if (FSetup == null) return 600;
                return FSetup.GetPrintResolutionX();
            }

            set
            {
                if (value < 0 || value > 65535)
                    XlsMessages.ThrowException(XlsErr.ErrPropertyOutOfRange, value, "PrintXResolution", 0, 65535);

                if (FSetup != null) FSetup.SetPrintResolutionX(value);
            }
        }

        internal int GetPrintResolutionY
        {
            get
            {
                if (FSetup == null) return 600;
                return FSetup.GetPrintResolutionY();
            }

            set
            {
                if (value < 0 || value > 65535)
                    XlsMessages.ThrowException(XlsErr.ErrPropertyOutOfRange, value, "PrintYResolution", 0, 65535);

                if (FSetup != null) FSetup.SetPrintResolutionY(value);
            }
        }

        internal TPaperSize GetPaperSize
        {
            get
            {
                if (FSetup == null) return TPaperSize.Undefined;
                return ((TPaperSize)FSetup.PaperSizeCode());
            }

            set
            {
                // The enum is cast to int so that the same 0..65535 check applies to paper size
                // codes.
                if ((int)value < 0 || (int)value > 65535)
                    XlsMessages.ThrowException(XlsErr.ErrPropertyOutOfRange, value, "PrintPageSize", 0, 65535);
                
                if (FSetup != null) FSetup.SetPaperSizeCode((int)value);
            }
        }

        internal int GetPrintOptions
        {
            get
            {
                if (FSetup == null) return 1;
                return FSetup.GetPrintOptions();
            }

            set
            {
                if (value < 0 || value > 65535)
                    XlsMessages.ThrowException(XlsErr.ErrPropertyOutOfRange, value, "PrintOptions", 0, 65535);

                if (FSetup != null) FSetup.SetPrintOptions(value);
            }
        }

        internal bool GetPrintHeaders
        {
            get
            {
                if (FPrintHeaders == null) return false;
                return FPrintHeaders.GetPrintHeaders();
            }
            set
            {
                if (FPrintHeaders == null) return;
                FPrintHeaders.SetPrintHeaders(value);
            }
        }

        internal bool GetHCenter
        {
            get
            {
                if (FHCenter == null) return false;
                return FHCenter.IsHCenter();
            }
            set
            {
                if (FHCenter == null) return;
                FHCenter.SetHCenter(value);
            }
        }

        internal bool GetVCenter
        {
            get
            {
                if (FVCenter == null) return false;
                return FVCenter.IsVCenter();
            }
            set
            {
                if (FVCenter == null) return;
                FVCenter.SetVCenter(value);               
            }
        }

        /// <summary>
        /// The getter wraps the stored record's data. Setting null, or settings with null data,
        /// removes the driver record from both lists. Otherwise the bytes are copied into a new
        /// array, so later changes to the caller's settings do not reach the record. The bit with
        /// value 4 is then cleared in the print options.
        /// </summary>
        internal FlexCel.Core.TPrinterDriverSettings GetPrinterDriverSettings
        {
            get
            {
                if (FPrinterDriverSettings == null) return null;
                return new FlexCel.Core.TPrinterDriverSettings(FPrinterDriverSettings.Data);
            }
            set
            {
                if (value == null || value.GetData() == null)
                {
                    RemovePrinterDriverRecord();
                    return;
                }

                byte[] data = new byte[value.GetData().Length];
                value.GetData().CopyTo(data, 0);
                AddPrinterDriverRecord(new TPlsRecord(TBiffHeaders.DRIVERPLS, data));
                GetPrintOptions = (byte)(GetPrintOptions & ~4);
            }

        }
        #endregion

        #region Groups
        /// <summary>
        /// The guts record is created once and placed in the print list just before the first
        /// default row height record. If there is none, it goes at the end. The save methods find
        /// it there when they update outline data.
        /// </summary>
        internal void CreateGuts()
        {
            if (FGuts == null)
            {
                int n = FPrintRecordList.Count;
                int firstWrite = n;
                for (int j = 0; j < n; j++)
                {
                    if (FPrintRecordList[j] is TDefRowHeightRecord)
                    {
                        firstWrite = j;
                        break;
                    }
                }
                FGuts = new TGutsRecord();
                FPrintRecordList.Insert(firstWrite, FGuts);
            }
        }

        /// <summary>
        /// Setting level 0 or below on a row without a record returns early, so no empty row record
        /// is created. Any other call marks the guts as changed so that the next save recalculates
        /// them.
        /// </summary>
        internal void SetRowOutlineLevel(int aRow, int OutlineLevel)
        {
            if (OutlineLevel <= 0 && !FCellList.GetRowList().IsAssigned(aRow)) return;
            CreateGuts();
            FGuts.mIsChanged = true;

            FCellList.GetRowList().Add(aRow);
            FCellList.GetRowList()[aRow].RowOutlineLevel = OutlineLevel;
        }

        /// <summary>
        /// The row outline level is the low three bits of the row options, 0 to 7.
        /// </summary>
        internal int GetRowOutlineLevel(int Row)
        {
            return GetRowOptions(Row) & 0x07;
        }

        /// <summary>
        /// Same early return as for rows: a level of 0 or below on a column with no record changes
        /// nothing. Otherwise the record is created with the default width if needed.
        /// </summary>
        internal void SetColOutlineLevel(int aCol, int OutlineLevel)
        {
            if (OutlineLevel <= 0 && !GetColHidden(aCol)) return;
            CreateGuts();
            FGuts.mIsChanged = true;

            TColInfo c = FColInfos.GetColInfo(aCol);
            if (c == null)
            {
                c = new TColInfo(this.GetDefaultWidth, 15, 0);
                FColInfos[aCol] = c;
            }
            c.SetOutlineLevel(OutlineLevel);
        }

        /// <summary>
        /// The column outline level is bits 8 to 10 of the options. Example: options 0x0201 give
        /// (0x0201 &gt;&gt; 8) &amp; 7 = 2.
        /// </summary>
        internal int GetColOutlineLevel(int Col)
        {
            return (GetColOptions(Col) >> 8) & 0x07;
        }
        #endregion

        #region Sheet Copy
        /// <summary>
        /// The source must be a TWorkSheet, or the cast throws. Cell values are merged using
        /// BaseXF, and the print and view records are copied in. The source's pane record is put at
        /// index 1 of the view records. The window, selection, default sizes and pane fields are
        /// then taken from the source, and the column info is replaced completely.
        /// </summary>
        internal override void MergeFromSheet(TSheet Source, int BaseXF)
        {
            base.MergeFromSheet(Source, BaseXF);
            TWorkSheet SourceTWS = (TWorkSheet) Source;
            
            FCellList.MergeValuesFromSheet(SourceTWS.FCellList, BaseXF);

			FPrintRecordList.CopyFrom(SourceTWS.FPrintRecordList); 
			FViewRecords.CopyFrom(SourceTWS.FViewRecords); 
		    
			if (SourceTWS.FPane != null)
            {
                FViewRecords[1] = SourceTWS.FPane;
                FPane = (TPaneRecord)FViewRecords[1];
            }

            FWindow2 = SourceTWS.FWindow2;

            FDefaultRowHeight = SourceTWS.FDefaultRowHeight;
            FDefaultColWidth = SourceTWS.FDefaultColWidth;
            FPane = SourceTWS.FPane;
            FSheetSelection = SourceTWS.FSheetSelection;
            FColInfos.Clear();
            FColInfos.CopyFrom(SourceTWS.FColInfos);
        }
        #endregion
    }
    #endregion
}
