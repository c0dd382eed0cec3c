namespace FlexCel.XlsAdapter
{
	/// <summary>
	/// Summary description for TEOFRecord.	
	/// </summary>
	internal class TEOFRecord : TxBaseRecord
	{

		#region Initialization
		internal TEOFRecord(int aId, byte[] aData) : base (aId, aData)
		{
		}
		#endregion

		#region Methods
		/// <summary>
		/// Virtual method to load this record.
		/// </summary>
		/// <param name="ws">Worksheet that holds this record.</param>
		internal override void LoadIntoWorksheet(TWorkSheet ws, int rRow, TRecordLoader RecordLoader, ref TLoaderInfo Loader)
		{
			((TBaseSection)ws).SetEof(this);
			// The sheet stores this EOF, then the loader is marked as no longer inside a section.
			Loader.InSection = false;
		}

		#endregion
	}
}
