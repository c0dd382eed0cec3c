/*
 * Keeps horizontal page breaks sorted by row with one entry per row. Loading, adding, deleting and
 * lookup all go through the inherited GetItem, which returns whether the row exists and sets
 * Position to its index or to the index where it would be inserted. Breaks read from a file are
 * merged in by Load, and ShiftThese and AddShiftPB move or drop breaks when rows are inserted or
 * removed.
 */
using FlexCel.Core;

namespace FlexCel.XlsAdapter
{
	/// <summary>
	/// List of horizontal page breaks.	
	/// </summary>
	internal class THPageBreakList : TPageBreakList
	{	

		#region Initialization
		internal THPageBreakList() : base()

		{
			RecordId = 27;
			SearchRecord = new THPageBreak(0, 0, 0);
		} 
		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets a page break by index.
		/// </summary>
		internal new THPageBreak this[int index]
		{
			get
			{
				return (THPageBreak)FList[index];
			}
			set
			{
				SetThis(value, index);
			}
		}
		#endregion

		#region Searching

        /// <summary>
        /// Scans every break, taking the first with Row at or below Top as the start and the last
        /// with Row at or above Bottom as the end. If FirstRecord is still negative after the base
        /// call, rows 5, 10 and 20 with range 8..15 give FirstRecord 1 and RecordCount 1; no
        /// overlap gives 0 and 0.
        /// </summary>
        protected override void CalcIncludedRangeRecords(TXlsCellRange CellRange, ref int FirstRecord, ref int RecordCount)
        {
            base.CalcIncludedRangeRecords(CellRange, ref FirstRecord, ref RecordCount);
			int LastRecord =  -1;
			for (int i = 0; i < Count; i++)
			{
                if (FirstRecord < 0 && ((THPageBreak)FList[i]).Row >= CellRange.Top) FirstRecord = i;
                if (((THPageBreak)FList[i]).Row <= CellRange.Bottom) LastRecord = i;
			}

            if (FirstRecord >= 0 && LastRecord >= 0 && FirstRecord <= LastRecord)
			{
				RecordCount = LastRecord - FirstRecord + 1;
			}
			else
			{
                FirstRecord = 0;
				RecordCount = 0;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// A row that is already present is skipped, so the first break read for a row is kept and
        /// inserting at Position keeps the list sorted.
        /// </summary>
        internal void Load(THPageBreakRecord TR)
        {
            int Position = -1;
			int TRCount = TR.Count;
			for (int i = 0; i < TRCount; i++)
			{
				if (!GetItem(TR.GetRow(i), ref Position))
					FList.Insert(Position, TR.Get(i)); 
			}
		}

        internal void Add(int Row, bool RaiseErrors)
        {
            // Once the list holds more than 1025 breaks, a further add either throws or is
            // silently ignored, depending on RaiseErrors.
            if (Count > 1025)
            {
                if (RaiseErrors) XlsMessages.ThrowException(XlsErr.ErrTooManyPageBreaks);
                else return;
            }
            int Position = -1;
            if (!GetItem(Row, ref Position))
            {
                // New breaks span columns 0 to 255.
                FList.Insert(Position, new THPageBreak(Row, 0, 255));
            }
        }

        internal void DeleteBreak(int Row)
        {
            int Position = -1;
            if (GetItem(Row, ref Position))
            {
                FList.RemoveAt(Position);
            }
        }

		/// <summary>
		/// Appends clones, so the two lists can then change independently. A list that shares this
		/// list's storage is rejected as an internal error.
		/// </summary>
		internal void Duplicate(THPageBreakList l)
		{
			if (l == null) return;
			if (l.FList == FList)
				XlsMessages.ThrowException(XlsErr.ErrInternal);
			int lcount = l.Count;
			for (int i = 0; i < lcount; i++)
			{
				FList.Add(l[i].Clone());
			}
		}

        /// <summary>
        /// Starts at the first break at or after StartRow and raises that break and every later one
        /// by RowCount, through IncWord with a 0xFFFF limit.
        /// </summary>
        internal void ShiftThese(int StartRow, int RowCount)
        {
            int FirstRecord = -1;
            GetItem(StartRow, ref FirstRecord);

            int i = FirstRecord;
            while (i < Count)
            {
                BitOps.IncWord(ref ((THPageBreak)FList[i]).Row, RowCount, 0xFFFF);
                i++;
            }
        }

        /// <summary>
        /// Walks backward from the end to the first break at or after StartRow, so RemoveAt never
        /// skips an entry. Breaks below StartRow + RowCount are dropped and later ones move up by
        /// RowCount; with StartRow 10 and RowCount 3, a break at 11 goes and one at 15 becomes 12.
        /// </summary>
        internal void AddShiftPB(int StartRow, int RowCount)
		{
            int FL = -1;
            GetItem(StartRow, ref FL);

            int i = Count - 1;
            while (i >= FL)
            {
                if (((THPageBreak)FList[i]).Row < StartRow + RowCount) FList.RemoveAt(i);
                else ((THPageBreak)FList[i]).Row -= RowCount;
                i--;
            }

		}

        internal bool Contains(int aIndex)
        {
            int Pos = -1;
            return GetItem(aIndex, ref Pos);
        }
		#endregion
	}
}
