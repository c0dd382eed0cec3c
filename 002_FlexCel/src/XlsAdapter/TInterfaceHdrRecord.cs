/*
 * Holds a record that is written back unchanged: a header with its id and data length, followed by
 * the whole data array.
 */
namespace FlexCel.XlsAdapter
{
	/// <summary>
	/// Summary description for TInterfaceHdrRecord.	
	/// </summary>
	internal class TInterfaceHdrRecord : TxBaseRecord
	{
		#region Initialization
		internal TInterfaceHdrRecord(int aId, byte[] aData) : base(aId, aData)
		{
		}
		#endregion

		internal override void SaveToStream(TOle2File Workbook, int Row)
		{
			Workbook.WriteHeader((ushort)Id, (ushort)Data.Length);
			Workbook.WriteMem(Data, Data.Length);
		}
	}
}
