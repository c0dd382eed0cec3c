/*
 * Models binary workbook records in memory. An abstract base supplies cloning through DoCopyTo and
 * a default load step. A concrete record holds an id, a raw data buffer and an optional chained
 * continue record. Read helpers decode little-endian values from the buffer. Saving writes a
 * header with the id and the buffer length, then the bytes, then asks the continue record, if any,
 * to save itself. The escher, drawing and header-image subclasses only pass their constructor
 * arguments through, except the header-image record, which hands itself to the worksheet's header
 * images instead of the backup list.
 */
using System;

namespace FlexCel.XlsAdapter
{
	#region TBaseRecord
	/// <summary>
	/// Base class for Binary Records.
	/// Descendants of this class wont be meant to use directly with the XlsFile. 
	/// </summary>
	internal abstract class TBaseRecord: ICloneable
	{
		#region Copy
		protected abstract TBaseRecord DoCopyTo();

		/// <summary>
		/// Null-tolerant copy entry: returns null for a null source, otherwise whatever the
		/// subclass's DoCopyTo builds.
		/// </summary>
		internal static TBaseRecord CopyFrom(TBaseRecord source)
		{
			if (source == null) return null;
			
			return source.DoCopyTo();
		}
		
		#endregion
	
		#region Abstracts

		internal abstract void SaveToStream(TOle2File Workbook, int Row);
		internal abstract int TotalSize();
		internal abstract int TotalSizeNoHeaders();

		#endregion


		#region Virtuals
		/// <summary>
		/// The default load step appends the record unchanged to Loader.Backup; subclasses override
		/// it to place their data in the worksheet instead.
		/// </summary>
		internal virtual	void LoadIntoWorksheet(TWorkSheet ws, int rRow, TRecordLoader RecordLoader, 
            ref TLoaderInfo Loader)
		{
			Loader.Backup.Add(this);
		}
		#endregion

		/// <summary>
		/// The ICloneable implementation goes through CopyFrom, so it returns the same deep copy as
		/// DoCopyTo.
		/// </summary>
		public object Clone()
		{
			return CopyFrom(this);
		}

		protected TBaseRecord()
		{
		}
		
		
	}
	#endregion

	#region TxBaseRecord
	/// <summary>
	/// Base class for all Records in XLS. 
	/// Descendants of this will be used when the XLS has a certain binary format.
	/// </summary>
	internal class TxBaseRecord : TBaseRecord
	{
		#region Variables
		/// <summary>
		/// FId is the record identifier written in the header; FBuffer holds the data bytes without
		/// the 4-byte header; FNextCont is the chained continue record, or null.
		/// </summary>
		internal int FId;
		internal byte[] FBuffer;
		internal TContinueRecord FNextCont;
		#endregion 

		#region BaseClass routines


		internal TxBaseRecord (int aId, byte[] aData)
		{
			FId = aId;
			FBuffer = aData;
		}
		#endregion

		#region Read Routines
		protected byte GetByte(int tPos)
		{
			return FBuffer[tPos];
		}
		
		protected void IncByte(int tPos, int Offset, int Max)
		{
			BitOps.SumToByte(FBuffer, tPos, Offset, Max);
		}

		/// <summary>
		/// Little-endian 16-bit read: bytes 0x34, 0x12 at tPos give 0x1234.
		/// </summary>
		protected int GetWord(int tPos)
		{
			return (FBuffer[tPos] + (FBuffer[tPos + 1] << 8));
		}

		/// <summary>
		/// Stores only the low 16 bits, low byte first; 0x12345 writes 0x45, 0x23 and the higher
		/// bits are dropped.
		/// </summary>
		protected void SetWord(int tPos, int number)
		{
			FBuffer[tPos] = (byte)(number & 0xFF);
			FBuffer[tPos + 1] = (byte)((number >> 8) & 0xFF);
		}

		protected void IncWord(int tPos, int Offset, int Max)
		{
			BitOps.SumToWord(FBuffer, tPos, Offset, Max);
		}

		protected long GetCardinal(int tPos)
		{
			return BitOps.GetCardinal(FBuffer, tPos);
		}

		protected void SetCardinal(int tPos, long  Value)
		{
			BitOps.CardinalToArray(FBuffer, tPos, Value);
		}

		/// <summary>
		/// Returns a new array holding Length bytes starting at StartPos; Array.Copy throws if that
		/// range runs past the buffer.
		/// </summary>
		protected byte[] GetArray(int StartPos, int Length)
		{
			byte[] Result = new byte[Length];
			Array.Copy(FBuffer, StartPos, Result, 0, Length);
			return Result;
		}
		#endregion 

		#region Indexers
		internal int Length
		{
			get
			{
				return FBuffer.Length;
			}
		}

		#endregion

		#region Write Routines
		/// <summary>
		/// The header length is taken from FBuffer while the written bytes come from FNewBuffer, so
		/// callers must pass a buffer of the same length as FBuffer.
		/// </summary>
		internal void SaveRecordToStream(TOle2File Workbook, byte[] FNewBuffer)
		{
			Workbook.WriteHeader((ushort)FId, (ushort)FBuffer.Length);
			Workbook.WriteBytes(FNewBuffer, FNewBuffer.Length);
		}
		#endregion 

		#region Copy

		/// <summary>
		/// MemberwiseClone copies every field, then the buffer and the continue record are replaced
		/// by copies so the clone shares neither with the original.
		/// </summary>
		protected override TBaseRecord DoCopyTo()
		{
			TxBaseRecord Result = (TxBaseRecord)this.MemberwiseClone();

			if (FBuffer != null) Result.FBuffer = (byte[])FBuffer.Clone();
			Result.FId = FId;
			if (FNextCont != null)	Result.FNextCont = (TContinueRecord)TContinueRecord.CopyFrom(FNextCont);
			return Result;	
		}
		#endregion

		#region Continue

		/// <summary>
		/// Adds a Continue Record to the chain.
		/// </summary>
		internal void AddContinue(TContinueRecord Record)
		{
			// A record holds at most one direct continue record; a second call throws
			// ErrInvalidContinue.
			if (this.FNextCont != null) XlsMessages.ThrowException(XlsErr.ErrInvalidContinue);
			this.FNextCont = Record;
		}
		#endregion
		/// <summary>
		/// Row is passed through unchanged to the continue record.
		/// </summary>
		internal override void SaveToStream(TOle2File Workbook, int Row)
		{
			SaveRecordToStream(Workbook, FBuffer);

			if (FNextCont != null) FNextCont.SaveToStream(Workbook, Row);

		}

		internal override int TotalSize()
		{
			// Each record counts 4 header bytes plus its data; a 10-byte record whose continue
			// record reports 24 gives 14 + 24 = 38.
			int Result = this.FBuffer.Length + 4;

			if (FNextCont != null) Result += FNextCont.TotalSize();

			return (Result);
		}

		///<summary>
		///Same as TotalSize, but does not count the Header of the record.
		///</summary>
		internal override int TotalSizeNoHeaders()
		{
			int Result = this.FBuffer.Length;

			if (FNextCont != null) Result += FNextCont.TotalSizeNoHeaders();

			return Result;
		}
	}
	#endregion

	#region TXlsEscherRecord
	internal class TXlsEscherRecord : TxBaseRecord
	{
		internal TXlsEscherRecord(int aId, byte[] aData) : base(aId, aData) {} 
	}
	#endregion

	#region TBaseDrawingGroupRecord
	internal class TBaseDrawingGroupRecord : TXlsEscherRecord
	{
		internal TBaseDrawingGroupRecord(int aId, byte[] aData) : base(aId, aData){}
	}
	#endregion

	#region THeaderImageGroupRecord
	internal class THeaderImageGroupRecord : TBaseDrawingGroupRecord
	{
		internal THeaderImageGroupRecord(int aId, byte[] aData) : base(aId, aData) {}
	}
	#endregion

	#region TBaseDrawingRecord
	internal class TBaseDrawingRecord : TXlsEscherRecord
	{
		internal TBaseDrawingRecord(int aId, byte[] aData) : base(aId, aData){}
	}
	#endregion

	#region THeaderImageRecord
	internal class THeaderImageRecord : TBaseDrawingRecord
	{
		internal THeaderImageRecord(int aId, byte[] aData) : base(aId, aData){}

		internal override void LoadIntoWorksheet(TWorkSheet ws, int rRow, TRecordLoader RecordLoader, 
            ref TLoaderInfo Loader)
		{
			// Header-image records go to the worksheet's HeaderImages, which reads them through
			// the record loader, rather than to Loader.Backup.
			ws.HeaderImages.LoadFromStream(RecordLoader, this);
		}
	}
	#endregion

}
