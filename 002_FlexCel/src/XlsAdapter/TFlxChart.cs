/*
 * Loads, sizes, copies and saves a chart sheet as a flat list of raw records. BOF, EOF and
 * CODENAME are held apart, and protection records move into the inherited protection object.
 * LoadCachePointers points the base class's cached records into that same list. Cell edits and
 * pane changes are ignored, and range sizes and saves cover the whole sheet.
 */
using System;
using FlexCel.Core;

namespace FlexCel.XlsAdapter
{
	/// <summary>
	/// Summary description for Chart.
	/// </summary>
	internal class TFlxChart : TSheet
	{
		/// <summary>
		/// Owns every record of the chart sheet except BOF, EOF and CODENAME, which are
		/// kept apart. It is also the list the base class searches when it inserts margin records.
		/// </summary>
		private TChartRecordList FRecords;
		
		public TFlxChart(TWorkbookGlobals aWorkbookGlobals):
			base(aWorkbookGlobals)
		{
			FRecords = new TChartRecordList();
			FPrintRecords = FRecords;
		}

		protected override void FixCachePointers()
		{
			base.FixCachePointers();
			for (int i = 0; i < FRecords.Count; i++)
			{
				// r is a local variable, so when LoadCachePointers sets it to null for protection
				// records the list is untouched; only the cached pointers change.
				TBaseRecord r = FRecords[i] as TxBaseRecord;
				if (r != null) LoadCachePointers(ref r);
			}
		}

		protected override TSheet DoCopyTo()
		{
			TFlxChart r = (TFlxChart)base.DoCopyTo();
			// MemberwiseClone left the clone sharing this sheet's list and cached pointers. A new
			// list is built, and the pointers are cleared and rebound to the records it holds.
			r.FRecords = new TChartRecordList();
			r.FRecords.Add(FRecords);
			r.FPrintRecords = r.FRecords;
			r.FixCachePointers();
			return r;
		}

		protected override void SetPageHeaderFooter(TPageHeaderFooterRecord P, String s)
		{
			if (P == null) return;
			// Measures the record before and after the text change and passes the difference to
			// IncreaseOffsets; for example, 10 bytes growing to 14 gives 4. If the header or
			// footer record is missing, the set does nothing.
			int SizeChange  = ((TxBaseRecord)P).DataSize();
			P.Text = s;
			SizeChange = ((TxBaseRecord)P).DataSize() - SizeChange;
			FRecords.IncreaseOffsets(SizeChange);
		}

		protected override void AddZoomRecord()
		{
			// Add returns the new index, so the SCL record with zoom 100 is appended at the end
			// and cached in one step.
			FZoom = (TSCLRecord)FRecords[FRecords.Add(new TSCLRecord(100))];
		}

		protected override void AddPrinterDriverRecord(TPlsRecord aPlsRecord)
		{
			AddPrinterDriverRecord(aPlsRecord, FRecords);
		}


		protected override void AddOrRemovePane(bool Add)
		{
		}

		protected override void RemovePrinterDriverRecord()
		{
			RemovePrinterDriverRecord(FRecords);
		}

		internal override long TotalSize(TEncryptionData Encryption)
		{
			return base.TotalSize(Encryption) + FRecords.TotalSize;
		}

		internal override long TotalRangeSize(int SheetIndex, TXlsCellRange CellRange, TEncryptionData Encryption)
		{
			// Sizes the whole sheet, which matches SaveRangeToStream because it writes all of it.
			return TotalSize(Encryption);
		}

		internal override void LoadFromStream(TRecordLoader RecordLoader, TBOFRecord First)
		{
			Clear();
			int RecId = 0;
			
			do 
			{
				// Peeks at the next record id before loading the record, so the loop stops only
				// after the EOF record itself has been read and stored in FEOF.
				RecId = RecordLoader.ZipReader.TestNext();
				int NumberOfBytesLoaded = 0;
				TBaseRecord aRecord = RecordLoader.LoadRecord(ref NumberOfBytesLoaded, false);
				LoadCachePointers(ref aRecord);

				if (aRecord is TCellRecord) aRecord = new TCellRecordWrapper((TCellRecord)aRecord, NumberOfBytesLoaded);

				if (aRecord is TBOFRecord)
				{
					// A BOF found before the EOF is rejected as an invalid file.
					XlsMessages.ThrowException(XlsErr.ErrExcelInvalid);
				}
				else if (aRecord == null)
				{
					aRecord = null;
				}
				else if (aRecord is TDimensionsRecord)
				{
					// Dimensions is also cached, and stays in place so SaveToStream writes it.
					Dimensions = (TDimensionsRecord)aRecord;
					FRecords.Add(aRecord);
				}
				else if (aRecord is TEOFRecord)
				{
					FEOF  = (TEOFRecord)aRecord;
				}
				else if (aRecord is TCodeNameRecord)
				{
					FCodeName = (TCodeNameRecord)aRecord;
				}
				else
				{
					FRecords.Add(aRecord);
				}
			
			} while (RecId != (ushort)xlr.EOF);
			FBOF = First;
		}

		internal override void SaveToStream(TOle2File DataStream)
		{
			// Without both a BOF and an EOF, as before any load, saving throws.
			if (FBOF == null || FEOF == null) XlsMessages.ThrowException(XlsErr.ErrSectionNotLoaded);
			// Write order: BOF, the list call bounded by the UNITS and ChartChart ids, the first
			// protection part, the plain list call, the second protection part, the optional
			// CODENAME, then EOF.
			FBOF.SaveToStream(DataStream, 0);
			FRecords.SaveToStream(DataStream, xlr.UNITS, xlr.UNITS, xlr.UNITS, xlr.UNITS, xlr.ChartChart);		
			FSheetProtection.SaveToStream1(DataStream);
			FRecords.SaveToStream(DataStream);		
			FSheetProtection.SaveToStream2(DataStream);
			if (FCodeName != null) FCodeName.SaveToStream(DataStream, 0);
			FEOF.SaveToStream(DataStream, 0);
		}

		internal override void SaveRangeToStream(TOle2File DataStream, int SheetIndex, TXlsCellRange CellRange)
		{
			SaveToStream(DataStream);
		}

		internal override void Clear()
		{
			base.Clear();
			if (FRecords != null) FRecords.Clear();
		}

		internal void InsertAndCopyRanges(int Row, int DstRow)
		{
			FRecords.InsertAndCopyRanges(Row, DstRow);
		}

        internal override void ArrangeCopySheet(TSheetInfo SheetInfo)
        {
            FRecords.ArrangeCopySheet(SheetInfo);
        }

		internal override void ArrangeInsertRange(TXlsCellRange CellRange, int aRowCount, int aColCount, TSheetInfo SheetInfo)
		{
            FRecords.ArrangeInsertRange(CellRange, aRowCount, aColCount, SheetInfo);
		}

		internal override void InsertAndCopyRange(TXlsCellRange SourceRange, int DestRow, int DestCol, int aRowCount, int aColCount, TRangeCopyMode CopyMode, TSheetInfo SheetInfo)
		{
		}

		internal override void DeleteRange(TXlsCellRange CellRange, int aRowCount, int aColCount, TSheetInfo SheetInfo)
		{
		}

		internal override void ClearRange(TXlsCellRange CellRange)
		{
		}

		internal bool HasImage()
		{
			return FRecords.HasImage();
		}
	}
}
