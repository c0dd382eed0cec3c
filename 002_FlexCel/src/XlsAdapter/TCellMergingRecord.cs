/*
 * Turns a merged-cells record into sheet state: loading it adds a new TMergedCells entry to the
 * sheet and has that entry read this record.
 */
namespace FlexCel.XlsAdapter
{
	/// <summary>
	/// Summary description for TCellMergingRecord.	
	/// </summary>
	internal class TCellMergingRecord : TRangeRecord
	{
		#region Initialization
		internal TCellMergingRecord(int aId, byte[] aData) : base(aId, aData)
		{
		}
		#endregion

		internal override void LoadIntoWorksheet(TWorkSheet ws, int rRow, TRecordLoader RecordLoader, ref TLoaderInfo Loader)
		{
			(ws.MergedCells[ws.MergedCells.Add(new TMergedCells())]).LoadFromStream(RecordLoader, this);
		}
	}
}
