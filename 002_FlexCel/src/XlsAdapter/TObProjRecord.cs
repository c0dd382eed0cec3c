namespace FlexCel.XlsAdapter
{
	/// <summary>
	/// Summary description for TObProjRecord.	
	/// </summary>
	internal class TObProjRecord : TxBaseRecord
	{
		#region Initialization
		/// <summary>
		/// Adds nothing to TxBaseRecord; the data is kept as read.
		/// </summary>
		internal TObProjRecord(int aId, byte[] aData) : base(aId, aData)
		{
		} 
		#endregion
	}
}
