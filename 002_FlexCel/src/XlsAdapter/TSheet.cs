#if (WPF)
using FlexCel.Render;
using FlexCel.Axis;
#endif
#if (MONOTOUCH || ANDROID)
using FlexCel.Core;
#endif
#if (WPF || COMPACTFRAMEWORK || WINDOWS_PHONE || MONOTOUCH || ANDROID || SILVERLIGHT)
using FlexCel.Drawing;
#else
using System.Drawing;
#endif
using System;
using FlexCel.Core;

namespace FlexCel.XlsAdapter
{
	internal abstract class TSheet: TBaseSection
	{
		internal TSheet(TWorkbookGlobals aWorkbookGlobals)
		{
			FWorkbookGlobals = aWorkbookGlobals;
			FSheetProtection = new TSheetProtection();
			FSheetSelection = new TSheetSelection();
		}
		
		protected virtual TSheet DoCopyTo()
		{
			TSheet r = (TSheet)MemberwiseClone();
			r.FBOF = (TBOFRecord)TBaseRecord.Copy(FBOF);
			r.FEOF = (TEOFRecord)TBaseRecord.Copy(FEOF);
			r.FCodeName = null;
			r.Dimensions = (TDimensionsRecord)TBaseRecord.Copy(Dimensions);
			r.FSheetProtection = TSheetProtection.Copy(FSheetProtection);
			r.FSheetSelection = TSheetSelection.Copy(FSheetSelection);
			return r;
		}

		internal override void Clear()
		{
			base.Clear();
			FSheetProtection.DeleteCells();
			FSheetSelection = new TSheetSelection();
			Dimensions = null;
			FixCachePointers();
		}

		internal static TSheet Copy(TSheet r)
		{
			if (r == null) return null;
			return r.DoCopyTo();
		}

		internal TSheetProtection SheetProtection { get { return FSheetProtection; } }
		internal TSheetSelection SheetSelection { get { return FSheetSelection; } }

		protected TWorkbookGlobals FWorkbookGlobals;

		protected TWindow2Record FWindow2;
		protected TPageHeaderRecord FPageHeader;
		protected TPageFooterRecord FPageFooter;
		protected TPrintGridLinesRecord FPrintGridLines;
		protected TMarginRecord FLeftMargin;
		protected TMarginRecord FRightMargin;
		protected TMarginRecord FTopMargin;
		protected TMarginRecord FBottomMargin;		
		protected TSetupRecord FSetup;
		protected TPlsRecord FPrinterDriverSettings;
		protected TPrintHeadersRecord FPrintHeaders;
		protected TPrintCenteredRecord FHCenter;
		protected TPrintCenteredRecord FVCenter;
		protected TWsBoolRecord FWSBool;
		protected TSCLRecord FZoom;
		protected TPaneRecord FPane;
		protected TGutsRecord FGuts;
		
		protected TSheetProtection FSheetProtection;
		protected TSheetSelection FSheetSelection;
		protected TBaseRecordList FPrintRecords;
		
		internal TDimensionsRecord Dimensions;
		protected TCodeNameRecord FCodeName;
		
		protected abstract void AddOrRemovePane(bool Add);
		protected abstract void SetPageHeaderFooter(TPageHeaderFooterRecord P, String s);
		protected abstract void AddZoomRecord();
		protected abstract void AddPrinterDriverRecord(TPlsRecord aPlsRecord);
		protected abstract void RemovePrinterDriverRecord();
		
		internal abstract void ArrangeInsertRange(TXlsCellRange CellRange, int aRowCount, int aColCount, TSheetInfo SheetInfo);
		internal abstract void InsertAndCopyRange(TXlsCellRange SourceRange, int DestRow, int DestCol, int aRowCount, int aColCount, TRangeCopyMode CopyMode, TSheetInfo SheetInfo);
		internal abstract void DeleteRange(TXlsCellRange CellRange, int aRowCount, int aColCount, TSheetInfo SheetInfo);
		internal abstract void ClearRange(TXlsCellRange CellRange);

		protected virtual void LoadCachePointers(ref TBaseRecord R)
		{
			TxBaseRecord xR = R as TxBaseRecord;
			if (xR == null) return;

			switch (xR.Id)
			{			
				case (int)xlr.WINDOW2:
					FWindow2 = (TWindow2Record)R;
					break;
				case (int)xlr.SCENPROTECT:
					FSheetProtection.ScenProtect = (TScenProtectRecord)R;
					R = null;
					break;
				case (int)xlr.SCL:
					FZoom = (TSCLRecord)R;
					break;
				case (int)xlr.FOOTER:
					FPageFooter = (TPageFooterRecord)R;
					break;
				case (int)xlr.HEADER:
					FPageHeader = (TPageHeaderRecord)R;
					break;
				case (int)xlr.PRINTGRIDLINES:
					FPrintGridLines = (TPrintGridLinesRecord)R;
					break;
				case (int)xlr.LEFTMARGIN:
					FLeftMargin = (TMarginRecord)R;
					break;
				case (int)xlr.RIGHTMARGIN:
					FRightMargin = (TMarginRecord)R;
					break;
				case (int)xlr.TOPMARGIN:
					FTopMargin = (TMarginRecord)R;
					break;
				case (int)xlr.BOTTOMMARGIN:
					FBottomMargin = (TMarginRecord)R;
					break;
				case (int)xlr.SETUP:
					FSetup = (TSetupRecord)R;
					break;
				case (int)xlr.WSBOOL:
					FWSBool = (TWsBoolRecord)R;
					break;
				case (int)xlr.PANE:
					FPane = (TPaneRecord)R;
					break;
				case (int)xlr.PLS:
					FPrinterDriverSettings = (TPlsRecord)R;
					break;
				case (int)xlr.PRINTHEADERS:
					FPrintHeaders = (TPrintHeadersRecord)R;
					break;
				case (int)xlr.HCENTER:
					FHCenter = (TPrintCenteredRecord)R;
					break;
				case (int)xlr.VCENTER:
					FVCenter = (TPrintCenteredRecord)R;
					break;
				case (int)xlr.GUTS:
					FGuts = (TGutsRecord)R;
					break;
				case (int)xlr.PROTECT:
					FSheetProtection.Protect = (TProtectRecord)R;
					R = null;
					break;
				case (int)xlr.OBJPROTECT:
					FSheetProtection.ObjProtect = (TObjProtectRecord)R;
					R = null;
					break;
				case (int)xlr.PASSWORD:
					FSheetProtection.Password = (TPasswordRecord)R;
					R = null;
					break;
				case (int)xlr.SHEETPROTECTION:
					FSheetProtection.SheetProtect = (TSheetProtectRecord)R;
					R = null;
					break;
			}
		}

		protected virtual void FixCachePointers()
		{
			FWindow2 = null;
			FPageHeader = null;
			FPageFooter = null;
			FPrintGridLines = null;
			FLeftMargin = null;
			FRightMargin = null;
			FTopMargin = null;
			FBottomMargin = null;	
			FSetup = null;
			FPrinterDriverSettings = null;
			FPrintHeaders = null;
			FHCenter = null;
			FVCenter = null;
			FWSBool = null;
			FZoom = null;
			FPane = null;
			FGuts = null;
		}

		internal override long TotalRangeSize(int SheetIndex, TXlsCellRange CellRange, TEncryptionData Encryption)
		{
			long Result = base.TotalRangeSize(SheetIndex, CellRange, Encryption) + FSheetProtection.TotalSize() + FSheetSelection.TotalSize();
			if (FCodeName != null) Result += FCodeName.TotalSize();
			return Result;
		}

		internal override long TotalSize(TEncryptionData Encryption)
		{
			long Result = base.TotalSize(Encryption) + FSheetProtection.TotalSize() + FSheetSelection.TotalSize();
			if (FCodeName != null) Result += FCodeName.TotalSize();
			return Result;
		}

		internal String CodeName
		{
			get
			{
				if (FCodeName == null) return "";
				return FCodeName.CodeName;
			}
			set
			{
				FCodeName = new TCodeNameRecord(value);
			}
		}
		internal TCodeNameRecord CodeNameRecord { get { return FCodeName; } set { FCodeName = value; } }

		internal virtual void FixRows() {}

		internal void SetFreezedPanes(TPanePosition Position, int FRow, int FCol)
		{
			if (FWindow2 != null)
			{
				if (Position == TPanePosition.UpperLeft || Position == TPanePosition.UpperRight) FWindow2.TopRow = FRow;
				if (Position == TPanePosition.UpperLeft || Position == TPanePosition.LowerLeft) FWindow2.LeftCol = FCol;
			}
			if (FPane != null)
			{
				if (Position == TPanePosition.LowerLeft|| Position == TPanePosition.LowerRight) FPane.TopRow = FRow;
				if (Position == TPanePosition.UpperRight || Position == TPanePosition.LowerRight) FPane.LeftCol = FCol;
			}
		}

	
		protected bool Window2Frozen
		{
			get
			{
				return FWindow2 == null || FWindow2.Frozen;
			}
			set
			{
				if (FWindow2 != null) FWindow2.Frozen = value;
			}
		}

		internal TCellAddress GetFreezedPanes(TPanePosition Position)
		{
			int FRow = 0;
			int FCol = 0;
			
			if (FWindow2 != null)
			{
				if (Position == TPanePosition.UpperLeft || Position == TPanePosition.UpperRight) FRow = FWindow2.TopRow;
				if (Position == TPanePosition.UpperLeft || Position == TPanePosition.LowerLeft) FCol = FWindow2.LeftCol;
			}
			if (FPane != null)
			{
				if (Position == TPanePosition.LowerLeft|| Position == TPanePosition.LowerRight) FRow = FPane.TopRow;
				if (Position == TPanePosition.UpperRight || Position == TPanePosition.LowerRight) FCol = FPane.LeftCol;
			}
			

			return new TCellAddress(FRow, FCol);
		}

		internal void SetFreezedPanes(int FRow, int FCol)
		{
			bool Freezed = FRow > 0 || FCol > 0;
			Window2Frozen = Freezed;
			if (FWindow2 != null)
			{
				FWindow2.FrozenNoSplit = Freezed;
			}
			AddOrRemovePane(Freezed);
			if (FPane == null) return;

			int TopRow = FRow < 1 ? 1 : FRow;
			int LeftCol = FCol < 1? 1: FCol;
			FPane.RowSplit = FRow;
			if (FPane.TopRow < TopRow) FPane.TopRow = TopRow;
			FPane.ColSplit = FCol;
			if (FPane.LeftCol < LeftCol) FPane.LeftCol = LeftCol;
			FPane.NotEmpty();
		}

		internal void SetSplittedPanes(int XPos, int YPos)
		{
			bool Freezed = XPos > 0 || YPos > 0;
			Window2Frozen = false;
			if (FWindow2 != null) FWindow2.FrozenNoSplit=false;

			AddOrRemovePane(Freezed);

			if (FPane == null) return;

			FPane.RowSplit = YPos;
			FPane.ColSplit = XPos;

			if (FPane.TopRow < 1) FPane.TopRow = 1;
			if (FPane.LeftCol < 1) FPane.LeftCol = 1;
			FPane.NotEmpty();
			
		}

		internal TCellAddress FreezedPos
		{
			get
			{
				if (FPane != null && Window2Frozen)
				{
					return new TCellAddress(FPane.RowSplit, FPane.ColSplit);
				}
				else return new TCellAddress(0,0);
			}
		}

		internal Point SplitterPos

		{
			get
			{
				if (FPane != null && !Window2Frozen)
				{
					return new Point(FPane.ColSplit, FPane.RowSplit);
				}
				else return new Point(0,0);
			}
		}

		private void InitRecord(ref TMarginRecord R, xlr aCode, double aMargin)
		{
			int FirstSheetProtectionRecord = FPrintRecords.Count - 1;
			int RecId;
			for (int i = FPrintRecords.Count - 1; i >= 0; i--)
			{
				RecId = ((TxBaseRecord)FPrintRecords[i]).Id;
				if (RecId	==(int)xlr.LEFTMARGIN||
					RecId	==(int)xlr.RIGHTMARGIN	||
					RecId	==(int)xlr.TOPMARGIN||
					RecId	==(int)xlr.BOTTOMMARGIN	||
					RecId	==(int)xlr.VCENTER	|| 
					RecId	==(int)xlr.DEFAULTROWHEIGHT)
				{
					FirstSheetProtectionRecord = i;
					break;
				}
			}

			byte[] Data = new byte[8];

			FPrintRecords.Insert(FirstSheetProtectionRecord + 1, new TMarginRecord((int)aCode, Data));

			R = (TMarginRecord)FPrintRecords[FirstSheetProtectionRecord + 1];
			R.Margin = aMargin;
		}

		protected void AddPrinterDriverRecord(TPlsRecord aPlsRecord, TBaseRecordList FRecords)
		{
			if (FPrinterDriverSettings != null) RemovePrinterDriverRecord();
			int Position = FRecords.Count;

			if (FSetup != null)
			{
				for (int i = 0; i < Position; i++)
				{
					if (FRecords[i] == FSetup)
					{
						Position = i;
						break;
					}
				}
			}
			FRecords.Insert(Position, aPlsRecord);
			FPrinterDriverSettings = aPlsRecord;
		}
		
		protected static void RemovePrinterDriverRecord(TBaseRecordList FRecords)
		{
			for (int i = FRecords.Count - 1; i >= 0; i--)
			{
				if (FRecords[i] is TPlsRecord) FRecords.Delete(i);
			}
		}

		#region Methods not supported by all the sheets		
		internal virtual void ArrangeCopySheet(TSheetInfo SheetInfo) {}		
		internal virtual void DeleteHPageBreak(int aRow) {}
		internal virtual void DeleteVPageBreak(int aCol) {}
		internal virtual void InsertHPageBreak(int aRow, bool ThrowExceptionOnTooManyBreaks) {}
		internal virtual void InsertVPageBreak(int aCol, bool ThrowExceptionOnTooManyBreaks) {}
		internal virtual void ClearPageBreaks() {}
		internal virtual void CopyMiscData(TSheet SourceSheet) {}
		#endregion

		#region Properties not supported by some sheets
		internal String FlxCodeName
		{ 
			get 
			{ 
				if (FCodeName != null) return FCodeName.CodeName;
				return String.Empty;
			}
		}
		internal bool DispGridLines
		{ 
			get 
			{ 
				return FWindow2 != null && FWindow2.DisplayGridlines;
			}
			set
			{
				if (FWindow2 != null) FWindow2.DisplayGridlines = value;
			}
		}
		
		internal bool DispZeros			
		{ 
			get 
			{
				return FWindow2 == null || FWindow2.DisplayZeros;
			}
			set 
			{ 
				if (FWindow2 != null) FWindow2.DisplayZeros=value;
			}
		}		
		internal bool PrintGridLines		
		{ 
			get
			{ 
				return FPrintGridLines == null || FPrintGridLines.PrintGridLines;
			}
			set 
			{ 
				if (FPrintGridLines != null) FPrintGridLines.PrintGridLines = value;
			}
		}
		
		internal bool DispRowColHeaders		
		{ 
			get 
			{ 
				return FWindow2 == null || FWindow2.RowColHeaders;
			}
			set 
			{ 
				if (FWindow2 != null) FWindow2.RowColHeaders = value;
			}
		}
		
		internal int AutoFilterRow
		{ 
			get 
			{ 
				if (FWindow2 != null) return FWindow2.FirstVisibleRow;
				return -1;
			}
			set 
			{
				if (FWindow2 != null) FWindow2.FirstVisibleRow = value;
			}
		}
		internal bool DispFormulas		
		{ 
			get 
			{
				return FWindow2 != null && FWindow2.DisplayFormulas;
			}
			set 
			{ 
				if (FWindow2 != null )FWindow2.DisplayFormulas = value;
			}
		}
		
		internal String PageHeader		
		{
			get 
			{ 
				if (FPageHeader != null) return FPageHeader.Text;
				return string.Empty;
			}
			set 
			{
				SetPageHeaderFooter(FPageHeader, value);
			}
		}
		
		internal String PageFooter		
		{ 
			get 
			{ 
				if (FPageFooter != null) return FPageFooter.Text;
				return string.Empty;
			}
			set 
			{
				SetPageHeaderFooter(FPageFooter, value);
			}
		}
		
		internal TXlsMargins Margins		
		{
			get 
			{
				byte[] DefMargin = {252, 253, 126, 191, 223, 239, 231, 63};
				byte[] DefTopBottom = {224, 239, 247, 251, 253, 126, 239, 63};
				TXlsMargins Result = new TXlsMargins();
				if (FLeftMargin != null)
				{
					Result.Left = FLeftMargin.Margin;
				}
				else
				{
					Result.Left = BitConverter.ToDouble(DefMargin, 0);
				}
				if (FRightMargin != null)
				{
					Result.Right = FRightMargin.Margin;
				}
				else
				{
					Result.Right = BitConverter.ToDouble(DefMargin, 0);
				}
				if (FTopMargin != null)
				{
					Result.Top = FTopMargin.Margin;
				}
				else
				{
					Result.Top = BitConverter.ToDouble(DefTopBottom, 0);
				}
				if (FBottomMargin != null)
				{
					Result.Bottom = FBottomMargin.Margin;
				}
				else
				{
					Result.Bottom = BitConverter.ToDouble(DefTopBottom, 0);
				}
				if (FSetup != null)
				{
					Result.Header = FSetup.TopMargin;
					Result.Footer = FSetup.BottomMargin;
				}
				
				return Result;
			}

			set
			{
				if (FLeftMargin == null)
				{
					InitRecord(ref FLeftMargin, xlr.LEFTMARGIN, value.Left);
				}
				else
				{
					FLeftMargin.Margin = value.Left;
				}
				if (FRightMargin == null)
				{
					InitRecord(ref FRightMargin, xlr.RIGHTMARGIN, value.Right);
				}
				else
				{
					FRightMargin.Margin = value.Right;
				}
				if (FTopMargin == null)
				{
					InitRecord(ref FTopMargin, xlr.TOPMARGIN, value.Top);
				}
				else
				{
					FTopMargin.Margin = value.Top;
				}
				if (FBottomMargin == null)
				{
					InitRecord(ref FBottomMargin, xlr.BOTTOMMARGIN, value.Bottom);
				}
				else
				{
					FBottomMargin.Margin = value.Bottom;
				}
				if (FSetup != null)
				{
					FSetup.TopMargin = value.Header;
					FSetup.BottomMargin = value.Footer;
				}
			}
		}
		
		internal int Zoom		
		{ 
			get 
			{ 
				if (FZoom != null) return FZoom.Zoom;
				
				return 100;
			}
			set 
			{
				if (FZoom == null)
				{
					AddZoomRecord();
				}
				if (FZoom == null) return;
				FZoom.Zoom = value;
			}
		}
		internal virtual void MergeFromSheet(TSheet Source, int BaseXF){}
		#endregion

	}
}
