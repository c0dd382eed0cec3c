namespace FlexCel.XlsAdapter
{
	/// <summary>
	/// Summary description for TInterfaceEndRecord.	
	/// </summary>
	internal class TInterfaceEndRecord : TxBaseRecord
	{
		#region Initialization
		/// <summary>
		/// Adds nothing to TxBaseRecord; the data is kept as read.
		/// </summary>
		internal TInterfaceEndRecord(int aId, byte[] aData) : base(aId, aData)
		{
		}
		#endregion
	}
}
