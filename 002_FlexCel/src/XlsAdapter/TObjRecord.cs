namespace FlexCel.XlsAdapter
{
	/// <summary>
	/// Summary description for TObjRecord.
	/// </summary>
	internal class TObjRecord : TxBaseRecord
	{
		#region Initialization
		internal TObjRecord(int aId, byte[] aData) : base(aId, aData)
		{
		} 
		#endregion

		#region Properties
		internal int ObjType
		{
			get
			{
				return GetWord(0);
			}
		}
		internal int ObjID
		{
			get
			{
				// The id at offset 6 is read only when ObjType is 0x15. Every other type reports
				// 0.
				if (ObjType == 0x15)
				{
					return GetWord(6);
				}
				return 0;
			}
		}

		#endregion
	
	}
}
