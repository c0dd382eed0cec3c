/*
 * Holds a TXO record; the parameterless constructor builds an 18-byte record with 0x212 in its
 * first word.
 */
namespace FlexCel.XlsAdapter
{
	/// <summary>
	/// Summary description for TTXORecord.	
	/// </summary>
	internal class TTXORecord : TxBaseRecord
	{
		#region Initialization
		internal TTXORecord(int aId, byte[] aData) : base(aId, aData)
		{
		}

		internal TTXORecord() : base(0X01B6, new byte[18])
		{
			SetWord(0,0x212);
		} 
		#endregion

	}
}
