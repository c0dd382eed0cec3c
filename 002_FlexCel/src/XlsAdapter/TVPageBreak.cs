/*
 * Represents one vertical page break as a column plus a row span, written as three 16-bit words in
 * Col, Row1, Row2 order. Both comparison and the search id use Col alone, so breaks on the same
 * column compare as equal whatever their rows.
 */
using System;

namespace FlexCel.XlsAdapter
{
	/// <summary>
	/// Summary description for TVPageBreak.
	/// </summary>
	internal class TVPageBreak : TPageBreak, IComparable
	{
        internal int Col;
        internal int Row1;
        internal int Row2;

		internal TVPageBreak(int aCol, int aRow1, int aRow2)
		{
			Col = aCol;
			Row1 = aRow1;
			Row2 = aRow2;
		}

        internal TVPageBreak Clone()
        {
            return new TVPageBreak(Col, Row1, Row2);
        }

        /// <summary>
        /// Produces six bytes, the size TPageBreak.Size reports, matching the per-entry offsets
        /// used when reading.
        /// </summary>
        internal override byte[] Data()
        {
            byte[] D = new byte[6];

            BitOps.SetWord(D, 0, Col);
            BitOps.SetWord(D, 2, Row1);
            BitOps.SetWord(D, 4, Row2);

            return D;
        }
        #region IComparable Members

        public int CompareTo(object obj)
        {
            TVPageBreak o = (TVPageBreak)obj;
            if (Col < o.Col) return -1;
            if (Col > o.Col) return 1;
            return 0;
        }

        #endregion

        protected override int GetSearchId()
        {
            return Col;
        }

        protected override void SetSearchId(int value)
        {
            Col = value;
        }
    }
}
