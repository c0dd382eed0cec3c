/*
 * Holds a name stored as one Excel string with a 16-bit length prefix that fills the whole record,
 * and on load passes itself to the sheet through SetCodeName. The name is decoded again on every
 * read, and every write rebuilds the data array at exactly the string's size.
 */
using FlexCel.Core;

namespace FlexCel.XlsAdapter
{
	/// <summary>
	/// Summary description for TCodeNameRecord.	
	/// </summary>
	internal class TCodeNameRecord : TxBaseRecord
	{
		#region Initialization
		internal TCodeNameRecord(int aId, byte[] aData) : base(aId, aData)
		{
		}
		/// <summary>
		/// Uses record id 0x1BA; the empty array given to the base is replaced once the encoded
		/// string's size is known.
		/// </summary>
		internal TCodeNameRecord(string aName) : base(0x1BA, new byte[0])
		{
            
            TExcelString MyName = new TExcelString(TStrLenLength.is16bits, aName, null, false);
            Data = new byte[MyName.TotalSize()];
			MyName.CopyToPtr(Data, 0);
		} 
		#endregion

		#region Properties
		internal string Name
		{
			get
			{
				int Pos = 0;
                TxBaseRecord  t = this;
                // Pos starts at 0 because the string begins at the first byte of the record.
                TExcelString MyName = new TExcelString(TStrLenLength.is16bits, ref t, ref Pos);
				return MyName.Value;			
			}
			set
			{
                TExcelString MyName = new TExcelString(TStrLenLength.is16bits, value, null, false);
				Data = new byte[MyName.TotalSize()];
				MyName.CopyToPtr(Data, 0); 

			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Virtual method to load this record.
		/// </summary>
		/// <param name="ws">Worksheet that holds this record.</param>
		internal override void LoadIntoWorksheet(TWorkSheet ws, int rRow, TRecordLoader RecordLoader, ref TLoaderInfo Loader)
		{
			((TSheet)ws).SetCodeName(this);
		} 
		#endregion
	}
}
