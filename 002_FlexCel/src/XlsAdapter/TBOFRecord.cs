using FlexCel.Core;

namespace FlexCel.XlsAdapter
{
	/// <summary>
	/// Summary description for TBOFRecord.		
	/// </summary>
	internal class TBOFRecord : TxBaseRecord
	{

		#region Initialization
		internal TBOFRecord(int aId, byte[] aData) : base(aId, aData)
		{
			// Only version 0x0600 is accepted, and any other value throws while the record is
			// being built.
			if (GetWord(0) != 0x0600) XlsMessages.ThrowException(XlsErr.ErrInvalidVersion);
		}
		#endregion

		#region Properties
		internal int BofType
		{
			get { return GetWord(2); }
		}
		#endregion

		#region Methods
		/// <summary>
		/// Virtual method to save a record.
		/// </summary>
		/// <param name="Workbook">Ole object to save to.</param>
		internal override void SaveToStream(TOle2File Workbook, int Row)
		{
			// Written back byte for byte, with the length taken from Data.
			Workbook.WriteHeader((ushort)Id, (ushort)Data.Length);
			Workbook.WriteMem(Data, Data.Length);
		}

		/// <summary>
		/// Virtual method to load this record.
		/// </summary>
		/// <param name="ws">Worksheet that holds this record.</param>
		internal override void LoadIntoWorksheet(TWorkSheet ws, int rRow, TRecordLoader RecordLoader, ref TLoaderInfo Loader)
		{
			// A BOF handed to a worksheet loader is treated as an invalid file.
			XlsMessages.ThrowException(XlsErr.ErrExcelInvalid);
		}
		#endregion
	}
}
