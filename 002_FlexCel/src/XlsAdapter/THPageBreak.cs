/*
 * Represents one horizontal page break as a row plus a column span, written as three 16-bit words
 * in Row, Col1, Col2 order. Both ordering and the search id use Row alone, so two breaks on the
 * same row compare as equal whatever their columns.
 */
using System;

namespace FlexCel.XlsAdapter
{
	/// <summary>
	/// Summary description for THPageBreak.	
	/// </summary>
	internal class THPageBreak : TPageBreak, IComparable
	{
        internal int Row;
        internal int Col1;
        internal int Col2;

        internal THPageBreak(int aRow, int aCol1, int aCol2)
        {
            Row = aRow;
            Col1 = aCol1;
            Col2 = aCol2;
        }

        internal THPageBreak Clone()
        {
            return new THPageBreak(Row, Col1, Col2);
        }

        /// <summary>
        /// Produces six bytes, the same as TPageBreak.Size, so entries built here line up with the
        /// per-entry offsets used when records are read.
        /// </summary>
        internal override byte[] Data()
        {
            byte[] D = new byte[6];

            BitOps.SetWord(D, 0, Row);
            BitOps.SetWord(D, 2, Col1);
            BitOps.SetWord(D, 4, Col2);

            return D;
        }

        protected override int GetSearchId()
        {
            return Row;
        }
        protected override void SetSearchId(int value)
        {
            Row = value;
        }
        #region IComparable Members

        public int CompareTo(object obj)
        {
            THPageBreak o = (THPageBreak)obj;
            if (Row < o.Row) return -1;
            if (Row > o.Row) return 1;
            return 0;
        }

        #endregion
    }
}
