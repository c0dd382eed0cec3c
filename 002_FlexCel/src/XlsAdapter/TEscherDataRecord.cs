/*
 * Holds an Escher record whose body is a raw payload of Size bytes following the 8-byte header
 * written by TEscherRecord. Load fills Data across as many source records as the payload spans,
 * with FFilePos as the fill cursor. SplitRecords sizes the output so the TBreakList knows where
 * continue records fall, and SaveToStream then writes the payload, cutting it at those breaks.
 */
namespace FlexCel.XlsAdapter
{
	using System;
	using FlexCel.Core;

	/// <summary>
	/// Summary description for TEscherDataRecord.
	/// </summary>
	internal class TEscherDataRecord: TEscherRecord
	{
		#region Variables
		protected byte[] Data;
		#endregion

		#region Construction
		internal TEscherDataRecord(TEscherRecordHeader aEscherHeader,TEscherDwgGroupCache aDwgGroupCache, TEscherDwgCache aDwgCache, TEscherContainerRecord aParent) 
			: base(aEscherHeader, aDwgGroupCache, aDwgCache, aParent)
		{
			// Sized from the header up front; Load fills it in pieces.
			Data = new byte[Size];
		}
		#endregion

		protected override TEscherRecord DoCopyTo(TEscherDwgCache NewDwgCache, TEscherDwgGroupCache NewDwgGroupCache, int RowOfs, int ColOfs)
		{
			TEscherDataRecord Result = (TEscherDataRecord)base.DoCopyTo(NewDwgCache, NewDwgGroupCache, RowOfs, ColOfs);
			// MemberwiseClone in the base copies only the array reference, so the payload is
			// cloned to keep the copy's bytes separate.
			Result.Data = (byte[])Data.Clone();
			return Result;
		}

		#region Methods
		internal override void Load(ref TxBaseRecord aRecord, ref int aPos, bool HeaderImage)
		{
			if (Size == 0) return;
			// Bytes left in the current source record after aPos; none left means the payload runs
			// past the data.
			int ReadRecBytes = aRecord.TotalSizeNoHeaders() - aPos;
			if (ReadRecBytes <= 0) XlsMessages.ThrowException(XlsErr.ErrLoadingEscher);
			// Clamp to what the payload still needs: with Size 100, FFilePos 40 and 200 bytes
			// available, 60 are read.
			if (Size - FFilePos < ReadRecBytes) ReadRecBytes = Size - FFilePos;
			if (FFilePos + ReadRecBytes > Size) XlsMessages.ThrowException(XlsErr.ErrLoadingEscher);
			
			BitOps.ReadDataRec(ref aRecord, ref aPos, Data, FFilePos, ReadRecBytes);
			FFilePos = FFilePos + ReadRecBytes;
		}

		internal override void SaveToStream(TOle2File DataStream, TBreakList BreakList)
		{
			base.SaveToStream(DataStream, BreakList);

			// pos counts bytes still unwritten. Each pass writes up to the next continue position;
			// when the stream is already there, the block is zero bytes and CheckSplit opens the
			// continue record, so the next pass has a whole record's room. The remainder that fits
			// is written after the loop.
			if (Size > 0)
			{
				int pos = Size;
				while (pos > BreakList.GetContinuePos() - DataStream.GetOfs())
				{
					int blockSize = (int)(BreakList.GetContinuePos() - DataStream.GetOfs());
					CheckSplit(DataStream, BreakList);
					DataStream.WriteDataNoCheckRecord(Data, Size - pos, blockSize);
					pos = pos - blockSize;
				}
				CheckSplit(DataStream, BreakList);
				DataStream.WriteDataNoCheckRecord(Data, Size - pos, pos);
			}
		}

		internal override long TotalSizeNoSplit()
		{
			return base.TotalSizeNoSplit() + Size;
		}

		internal override void SplitRecords(ref int NextPos, ref int RealSize, ref int NextDwg, TBreakList BreakList, int ContinueRecord, int ExtraDataLen)
		{
			base.SplitRecords(ref NextPos, ref RealSize, ref NextDwg, BreakList, ContinueRecord, ExtraDataLen);
			IncNextPos(ref NextPos, this.Size, ref RealSize, BreakList, ContinueRecord, ExtraDataLen);
		}

		#endregion

		internal override int CompareRec(TEscherRecord aRecord)
		{
			int Result = base.CompareRec(aRecord);
			if (Result == 0)
			{
				for (int i = 0; i < Size; i++)
				{
					// Id, Pre and Size already match, so both payloads are compared byte by byte;
					// the argument must be a TEscherDataRecord.
					Result = Data[i].CompareTo(((TEscherDataRecord)aRecord).Data[i]);
					if (Result != 0) return Result;
				}
			}
			return Result;
		}

		internal void Clear()
		{
			Array.Clear(Data, 0, Data.Length);
		}
	}

	#region TEscherRecordGroups
	/// <summary>
	/// Summary description for TEscherRecordGroups.
	/// </summary>
	internal class TEscherRecordGroups: TEscherDataRecord
	{
		public TEscherRecordGroups(TEscherRecordHeader aEscherHeader, TEscherDwgGroupCache aDwgGroupCache, TEscherDwgCache aDwgCache, TEscherContainerRecord aParent)
			: base(aEscherHeader, aDwgGroupCache, aDwgCache, aParent)
		{
		}
	}
	#endregion

	internal abstract class TRuleRecord : TEscherDataRecord
	{
		public TRuleRecord(TEscherRecordHeader aEscherHeader, TEscherDwgGroupCache aDwgGroupCache, TEscherDwgCache aDwgCache, TEscherContainerRecord aParent) : base(aEscherHeader, aDwgGroupCache, aDwgCache, aParent)
		{
		}

		internal abstract bool DeleteRef(TEscherSpRecord aShape);
		internal abstract void FixPointers();
		internal abstract void ArrangeCopyRange();
	}
}
