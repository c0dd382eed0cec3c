/*
 * Reads a horizontal page break record: a count word followed by six-byte entries of row, first
 * column and last column. On load it hands itself to the sheet's horizontal break list.
 */
using FlexCel.Core;

namespace FlexCel.XlsAdapter
{
	/// <summary>
	/// Summary description for THPageBreakRecords.	
	/// </summary>
	internal class THPageBreakRecord : TxBaseRecord
	{

		#region Initialization
		internal THPageBreakRecord(int aId, byte[] aData) : base(aId, aData)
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

        internal THPageBreak Get(int i)
		{
			// Entry i starts at 2 + i*6; for example, entry 1 reads the words at offsets 8, 10 and
			// 12.
			return new THPageBreak(GetWord(2 + i*TPageBreak.Size), GetWord(4 + i*TPageBreak.Size), GetWord(6 + i*TPageBreak.Size));
		}

        internal int GetRow(int i)
		{
            return GetWord(2 + i * TPageBreak.Size);
        }
        #endregion

        internal override void LoadIntoWorksheet(TWorkSheet ws, int rRow, TRecordLoader RecordLoader, ref TLoaderInfo Loader)
        {
            ws.HPageBreaks.Load(this);
        }
    }
}
