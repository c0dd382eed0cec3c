using System;

using FlexCel.Core;

namespace FlexCel.XlsAdapter
{
	/// <summary>
	/// Summary description for TBoundSheetRecord.	
	/// </summary>
	internal class TBoundSheetRecord : TxBaseRecord
	{ 
		#region Initialization
		internal TBoundSheetRecord(int aId, byte[] aData) : base(aId, aData)
		{
		}

        /// <summary>
        /// Layout: the stream position (4 bytes) at 0, the option word at 4, and the name (8-bit
        /// length) from 6. The position starts at 0 and is filled in later through SetStreamPos.
        /// </summary>
        internal TBoundSheetRecord(int aOptionFlags, string aName)
            : base(0x85, new byte[0])
		{
			TExcelString MyName;
            MyName= new TExcelString(TStrLenLength.is8bits, aName, null, false);
            Data = new byte[6 + MyName.TotalSize()];
			SetCardinal(0, 0);
			SetWord(4, aOptionFlags);
			MyName.CopyToPtr(Data, 6);
		} 
		#endregion

		#region Properties
		internal int VisibleState
		{
			get
			{
				return GetWord(4);
			}
			set
			{
				SetWord(4, value);
			}
		}

		/// <summary>
		/// Byte 5 is also the high byte of the word VisibleState uses, so writing either one changes
		/// the other.
		/// </summary>
		internal byte SheetType
		{
			get
			{
				return Data[5];
			}
			set
			{
				Data[5] = value;
			}
		}

		internal void SetStreamPos(long value)
		{
			SetCardinal(0, value);
		}

		//Retrieving the name is slow, and only needed once (when loading the sheet)
		//so we won't keep it in the record.
		internal string Name
		{
			// The name is decoded from offset 6 on every read.
			get
			{
                TxBaseRecord t = this;
                int offset = 6;
                TExcelString MyName = new TExcelString(TStrLenLength.is8bits, ref t, ref offset);
				return MyName.Value;
			}
			set
			{
                // The name can change size, so Data is reallocated and only the first 6 bytes are
                // carried over.
                TExcelString MyName = new TExcelString(TStrLenLength.is8bits, value, null, false);
				byte[] NewData = new byte[6 + MyName.TotalSize()];
				Array.Copy(Data, 0, NewData, 0, 6);
				Data = NewData;
				MyName.CopyToPtr(Data, 6);
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Virtual method to save a record.
		/// </summary>
		/// <param name="Workbook">Ole object to save to.</param>
		internal override void SaveToStream(TOle2File Workbook, int Row)
		{
			// The header length comes from Data.Length, so Data must already hold the final name
			// when this runs.
			Workbook.WriteHeader((ushort)Id, (ushort)Data.Length);

			//we need to write the stream pointer separately, because it's available only after
			//all the record has been written.
			byte[] Change = new byte[4];
			Array.Copy(Data, 0, Change, 0, 4);
			Workbook.WriteMem(Change, Change.Length);
			Workbook.WriteMem(Data, 4, Data.Length - 4);
		}
		#endregion
	}
}
