/*
 * Keeps a sheet of a kind the library does not edit as a raw record list, so that it can be
 * loaded, sized, copied and written back. BOF, EOF and CODENAME are held apart, and protection
 * records go to the inherited protection object. The Dimensions record is cached but not kept in
 * the list. Range edits, reference updates and adding pane or zoom records do nothing.
 */
using System;
using FlexCel.Core;

namespace FlexCel.XlsAdapter
{
	internal class TFlxUnsupportedSheet : TSheet
	{

		#region Variables
		private TSheetRecordList FRecords;
		#endregion

		internal TFlxUnsupportedSheet(TWorkbookGlobals aWorkbookGlobals):
			base(aWorkbookGlobals)
		{
			FRecords = new TSheetRecordList();
			FPrintRecords = FRecords;
		}

		protected override void SetPageHeaderFooter(TPageHeaderFooterRecord P, String s)
		{
			if (P == null) return;
			int SizeChange  = ((TxBaseRecord)P).DataSize();
			P.Text = s;
			SizeChange = ((TxBaseRecord)P).DataSize() - SizeChange;
			// Passes the change in the record's size to IncreaseOffsets; for example, shrinking
			// from 20 to 17 bytes gives -3.
			FRecords.IncreaseOffsets(SizeChange);
		}

		/// <summary>
		/// Left empty, so setting Zoom on a sheet with no loaded SCL record leaves FZoom null and
		/// changes nothing.
		/// </summary>
		protected override void AddZoomRecord()
		{
		}
		
		/// <summary>
		/// If no PANE record was loaded, SetFreezedPanes and SetSplittedPanes return right after
		/// this call with no effect.
		/// </summary>
		protected override void AddOrRemovePane(bool Add)
		{
		}

		protected override void AddPrinterDriverRecord(TPlsRecord aPlsRecord)
		{
			AddPrinterDriverRecord(aPlsRecord, FRecords);
		}

		protected override void RemovePrinterDriverRecord()
		{
			RemovePrinterDriverRecord(FRecords);
		}
		
		protected override void FixCachePointers()
		{
			base.FixCachePointers();
			for (int i = 0; i < FRecords.Count; i++)
			{
				TBaseRecord r = FRecords[i] as TxBaseRecord;
				if (r != null) LoadCachePointers(ref r);
			}
		}

		protected override TSheet DoCopyTo()
		{
			TFlxUnsupportedSheet r = (TFlxUnsupportedSheet)base.DoCopyTo();
			// Replaces the list the clone shares after MemberwiseClone. Then the cached pointers,
			// which still point at this sheet's records, are rebound to the new list's records.
			r.FRecords = new TSheetRecordList();
			r.FRecords.Add(FRecords);
			r.FPrintRecords = r.FRecords;
			r.FixCachePointers();
			return r;
		}

		internal override long TotalSize(TEncryptionData Encryption)
		{
			return base.TotalSize(Encryption) + FRecords.TotalSize;
		}

		internal override long TotalRangeSize(int SheetIndex, TXlsCellRange CellRange, TEncryptionData Encryption)
		{
			return TotalSize(Encryption);
		}
		
		internal override void LoadFromStream(TRecordLoader RecordLoader, TBOFRecord First)
		{
			Clear();
			int RecId = 0;

			do 
			{
				RecId = RecordLoader.ZipReader.TestNext();
				int NumberOfBytesLoaded = 0;
				TBaseRecord aRecord = RecordLoader.LoadRecord(ref NumberOfBytesLoaded, false);
				LoadCachePointers(ref aRecord);

				if (aRecord is TCellRecord) aRecord = new TCellRecordWrapper((TCellRecord)aRecord, NumberOfBytesLoaded);

				if (aRecord is TBOFRecord)
				{
					XlsMessages.ThrowException(XlsErr.ErrExcelInvalid);
				}
				else if (aRecord == null)
				{
					aRecord = null;
				}
				else if (aRecord is TDimensionsRecord)
				{
					// Unlike in a chart, the Dimensions record is only cached and is dropped from
					// the list.
					Dimensions = (TDimensionsRecord)aRecord;
					aRecord = null;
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
			if (FBOF == null || FEOF == null) XlsMessages.ThrowException(XlsErr.ErrSectionNotLoaded);
			FBOF.SaveToStream(DataStream, 0);
			// The list is written in two calls around the protection records, with the SETUP,
			// DEFCOLWIDTH and DIMENSIONS ids passed to the first call.
			FRecords.SaveToStream(DataStream, xlr.SETUP, xlr.SETUP, xlr.SETUP, xlr.DEFCOLWIDTH, xlr.DIMENSIONS);		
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

        /// <summary>
        /// Empty, so record references are never shifted when sheets are copied or when rows and
        /// columns are inserted.
        /// </summary>
        internal override void ArrangeCopySheet(TSheetInfo SheetInfo)
        {
        }


        internal override void ArrangeInsertRange(TXlsCellRange CellRange, int aRowCount, int aColCount, TSheetInfo SheetInfo)
		{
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
	}
}
