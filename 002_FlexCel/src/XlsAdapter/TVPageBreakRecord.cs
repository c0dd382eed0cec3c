/*
 * Reads a vertical page break record: a count word followed by six-byte entries of column, first
 * row and last row. On load it hands itself to the sheet's vertical break list.
 */
namespace FlexCel.XlsAdapter
{
	/// <summary>
	/// Summary description for TVPageBreakRecords.	
	/// </summary>
	internal class TVPageBreakRecord : TxBaseRecord
	{

		#region Initialization
		internal TVPageBreakRecord(int aId, byte[] aData) : base(aId, aData)
		{
		} 
		#endregion

		#region Properties
        internal int Count
		{
			get
			{
				return GetWord(0);
			}
		}

        internal TVPageBreak Get(int i)
		{
			// Entry i starts at 2 + i*6, so entry 0 reads the words at offsets 2, 4 and 6.
			return new TVPageBreak(GetWord(2 + i*TPageBreak.Size), GetWord(4 + i*TPageBreak.Size), GetWord(6 + i*TPageBreak.Size));
		}

        internal int GetCol(int i)
		{
            return GetWord(2 + i * TPageBreak.Size);
        }
        #endregion

        internal override void LoadIntoWorksheet(TWorkSheet ws, int rRow, TRecordLoader RecordLoader, ref TLoaderInfo Loader)
        {
            ws.VPageBreaks.Load(this);
        }
    }
}
