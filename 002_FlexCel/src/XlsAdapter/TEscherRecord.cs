/*
 * Base type for Escher drawing records: it holds the header fields, the parent container, the
 * drawing caches and the load cursor FFilePos. Saving takes two passes. SplitRecords works out how
 * the bytes fall into records of at most 8224 payload bytes and fills a TBreakList. SaveToStream
 * then writes the bytes, and CheckSplit starts a new record each time the stream reaches a break.
 * Copies use MemberwiseClone, and FxCopiedTo links copied children to their copied parents.
 */
namespace FlexCel.XlsAdapter
{
	using System;
	using FlexCel.Core;

	/// <summary>
	/// Summary description for TEscherRecord.
	/// </summary>
	internal abstract class TEscherRecord: IComparable
	{
		#region Variables
		protected TEscherContainerRecord FParent; //We don't get this in the constructor in all records.
		protected TEscherDwgCache DwgCache;
		protected TEscherDwgGroupCache DwgGroupCache;

		internal int Pre;
		internal int Id;
		internal int Size;
		/// <summary>
		/// Payload bytes loaded so far; the record is complete when this equals Size.
		/// </summary>
		internal int FFilePos = 0;
		/// <summary>
		/// Set by DoCopyTo to this record's latest copy so later copies in the same pass can find
		/// it.
		/// </summary>
		internal TEscherRecord FxCopiedTo;
		#endregion
		
		#region Construction
		internal TEscherRecord(TEscherRecordHeader aEscherHeader, TEscherDwgGroupCache aDwgGroupCache, TEscherDwgCache aDwgCache, TEscherContainerRecord aParent)
		{
			FFilePos = 0;
			if (aEscherHeader != null) 
			{
				Size = (int)aEscherHeader.Size();
				Id = aEscherHeader.Id();
				Pre = aEscherHeader.Pre();
			}

			DwgGroupCache = aDwgGroupCache;
			DwgCache = aDwgCache;
			FParent = aParent;
		}

		#endregion

		internal abstract void Load(ref TxBaseRecord aRecord, ref int aPos, bool HeaderImage);

		#region Methods
		/// <summary>
		/// This function gets the parent record.
		/// </summary>
		internal TEscherContainerRecord GetParent()
		{
			return FParent;
		}

		/// <summary>
		/// This function sets the parent record. 
		/// </summary>
		internal void SetParent(TEscherContainerRecord Value)
		{
			FParent = Value;
		}

		protected virtual TEscherRecord DoCopyTo(TEscherDwgCache NewDwgCache, TEscherDwgGroupCache NewDwgGroupCache, int RowOfs, int ColOfs)
		{
			// Shallow copy; the parent becomes the parent's copy if one was made in this pass,
			// otherwise the original parent is kept.
			TEscherRecord Result = (TEscherRecord) MemberwiseClone();
			Result.DwgGroupCache = NewDwgGroupCache;
			Result.DwgCache = NewDwgCache;
			Result.FParent = null;
			if (FParent != null)
			{
				if (FParent.FxCopiedTo != null) Result.FParent = (TEscherContainerRecord)FParent.FxCopiedTo; else Result.FParent = FParent;
			}
			FxCopiedTo = Result;
			return Result;
		}

		internal virtual void Destroy()
		{

		}

		internal virtual void AfterCreate()
		{
		}

		protected static void IncNextPos(ref int NextPos, int Size, ref int RealSize, TBreakList BreakList, int ContinueRecord, int ExtraDataLen)
		{
			// NextPos is the offset inside the current record, whose room is 8224 minus the extra
			// bytes repeated after each continue header. Each overflow adds one break and 4 header
			// bytes plus the extra data to RealSize. With ExtraDataLen 0, NextPos 8000 and Size
			// 500, NextPos becomes 8500 and then 276 after one break.
			if (NextPos > 8224 - ExtraDataLen) XlsMessages.ThrowException(XlsErr.ErrInternal);
			NextPos = NextPos + Size;
			RealSize = RealSize + Size;
			while (NextPos > 8224 - ExtraDataLen)
			{
				NextPos = NextPos - (8224 - ExtraDataLen);//Next record Size
				RealSize = RealSize + 4 + ExtraDataLen;
				if (BreakList != null) BreakList.AddBreak(ContinueRecord, 8224 - ExtraDataLen);
			}
		}

		protected static void CheckSplit(TOle2File DataStream, TBreakList BreakList)
		{
			// Being past the break means bytes were already written across a record boundary.
			if (DataStream.GetOfs() > BreakList.GetContinuePos()) XlsMessages.ThrowException(XlsErr.ErrInternal);
			if (DataStream.GetOfs() == BreakList.GetContinuePos())
			{
				ShiftDataToNextRecord(DataStream, BreakList);
				BreakList.NextBreak();
			}
		}

		private static void ShiftDataToNextRecord(TOle2File DataStream, TBreakList BreakList)
		{
			// The new record takes the Id stored at the current break and the size stored at the
			// following one, and the extra data is repeated at its start.
			DataStream.AddRecord((ushort)BreakList.GetRecordSize(), (ushort)BreakList.GetContinueSize());
			DataStream.WriteData(BreakList.GetExtraData(), BreakList.GetExtraDataLen());
		}

		protected int Instance()
		{
			// Pre 0xF23 gives instance 0xF2 and version 3.
			return (Pre >> 4) & 0xFFF;
		}

		protected int Version()
		{
			return Pre & 0xF;
		}

		internal virtual bool HasExternRefs()
		{
			return false;
		}

		internal virtual void SaveToStream(TOle2File DataStream, TBreakList BreakList)
		{
			if (!Loaded()) XlsMessages.ThrowException(XlsErr.ErrEscherNotLoaded);

			// The length field counts everything after these 8 bytes. A header that straddles a
			// break is written in two parts around the continue header.
			TEscherRecordHeader Header = new TEscherRecordHeader(Pre, Id, TotalSizeNoSplit() - 8);
			CheckSplit(DataStream, BreakList);
			int FirstBlock = (int)(BreakList.GetContinuePos() - DataStream.GetOfs());
			if (Header.GetRecLen() > FirstBlock)
			{
				DataStream.WriteData(Header.GetRecInfo(), FirstBlock);
				CheckSplit(DataStream, BreakList);
				DataStream.WriteDataNoCheckRecord(Header.GetRecInfo(), FirstBlock, Header.GetRecLen() - FirstBlock);
			}
			else
			{
				DataStream.WriteData(Header.GetRecInfo(), Header.GetRecLen());
			}
		}
		#endregion

		#region Static Methods

		#region CopyTo
		internal static TEscherRecord CopyTo(TEscherRecord ASource, TEscherDwgCache NewDwgCache, TEscherDwgGroupCache NewDwgGroupCache, int RowOfs, int ColOfs)
		{
			if (ASource == null) return null;
			return ASource.DoCopyTo(NewDwgCache, NewDwgGroupCache, RowOfs, ColOfs);
		}

		#endregion

		#endregion
		
		#region Virtual Methods

		internal virtual long TotalSizeNoSplit()
		{
			return 8;
		}

		internal virtual bool Loaded()
		{
			// A zero-size record counts as loaded at once.
			if (FFilePos > Size) XlsMessages.ThrowException(XlsErr.ErrInternal);
			return Size == FFilePos;
		}

		internal static bool IsContainer(int aRecType)
		{
			return (aRecType & 0xF) == 0xF;
		}

		internal virtual bool WaitingClientData(ref TClientType ClientType)
		{
			ClientType = TClientType.Null;
			return false;
		}

		internal virtual void AssignClientData(TBaseClientData aClientData)
		{
			XlsMessages.ThrowException(XlsErr.ErrLoadingEscher);
		}

		internal virtual void SplitRecords(ref int NextPos, ref int RealSize, ref int NextDwg, TBreakList BreakList, int ContinueRecord, int ExtraDataLen)
		{
			// Consumes a pending record id once. The current block closes with a break of NextPos
			// bytes, and a new record with 4 header bytes begins.
			if (NextDwg > 0)//Check that a new dwg record starts
			{
				if (BreakList != null) BreakList.AddBreak(NextDwg, NextPos);
				RealSize = RealSize + 4;
				NextPos = 0;
				NextDwg = -1;
			}

			IncNextPos(ref NextPos, 8, ref RealSize, BreakList, ContinueRecord, ExtraDataLen);
		}

		internal virtual void ArrangeInsertRange(FlexCel.Core.TXlsCellRange CellRange, int aRowCount, int aColCount, TSheetInfo SheetInfo, bool Forced) 
		{
		}

		internal virtual void ClearCopiedTo()
		{
			FxCopiedTo = null;
		}

		#endregion

		#region Internal Methods
		internal TEscherRecord GetBoundingBox()
		{
			// Climbs to the ancestor directly under the bounding box group, or null if the chain
			// ends first.
			TEscherRecord Result = this;
			if (DwgCache != null)
			{
				while (Result != null && Result.GetParent() != DwgCache.BoundingBox) Result = Result.GetParent();  
			}
			return Result;

		}

		internal virtual TEscherRecord FindRec(Type RecClass)
		{
			return null;
		}

		internal TEscherSpgrContainerRecord GetSpgrRecord()
		{
			if (DwgCache == null) return null;
			return DwgCache.BoundingBox;
		}

		internal TEscherRecord Copy(int RowOfs, int ColOfs)
		{
			if (DwgCache.BoundingBox == null || GetBoundingBox() == null) XlsMessages.ThrowException(XlsErr.ErrLoadingEscher);
			// Copies the whole top-level shape with the offsets and returns the copy DoCopyTo left
			// in FxCopiedTo.
			DwgCache.BoundingBox.FList.Add(CopyTo(GetBoundingBox(), DwgCache, DwgGroupCache, RowOfs, ColOfs));
			return FxCopiedTo;
		}
		#endregion

		#region IComparable
		internal virtual int CompareRec(TEscherRecord aRecord)
		{
			// Orders by Id, then Pre, then Size.
			if (Id < aRecord.Id) return -1;
			if (Id > aRecord.Id) return 1;
			if (Pre < aRecord.Pre) return -1;
			if (Pre > aRecord.Pre) return 1;
			if (Size < aRecord.Size) return -1;
			if (Size > aRecord.Size) return 1;
			return 0;
		}
		public int CompareTo(object obj)
		{
			return CompareRec((TEscherRecord)obj);
		}

		#endregion
	}

}
