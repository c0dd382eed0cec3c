/*
 * Wraps a pane record whose words hold the column split, row split, first visible row, first
 * visible column and active pane at offsets 0, 2, 4, 6 and 8. FixActivePane makes the active pane
 * agree with which splits exist. ArrangeInsertRange moves the splits when full rows or columns are
 * inserted or removed on the same sheet.
 */
using System;
using FlexCel.Core;

namespace FlexCel.XlsAdapter
{
	/// <summary>
	/// Summary description for TPaneRecord.	
	/// </summary>
	internal class TPaneRecord : TxBaseRecord
	{
		#region Initialization
		internal TPaneRecord(int aId, byte[] aData) : base(aId, aData)
		{
		}
		#endregion

        internal int RowSplit
		{
			get
			{
				return GetWord(0x2);
			}
			set
			{
				SetWord(0x2, value);
			}
		}

        internal int ColSplit
		{
			get
			{
				return GetWord(0x0);
			}
			set
			{
				SetWord(0x0, value);
			}
		}

        internal int FirstVisibleRow
		{
			get
			{
				return GetWord(0x4);
			}
			set
			{
				SetWord(0x4, value);
			}
		}

        internal int FirstVisibleCol
		{
			get
			{
				return GetWord(0x6);
			}
			set
			{
				SetWord(0x6, value);
			}
		}

        internal int ActivePane
		{
			get
			{
				return GetWord(0x8);
			}
			set
			{
				SetWord(0x8, value);
			}
		}

		/// <summary>
		/// Pane 0 becomes 1 when there is only a column split, 2 when there is only a row split and
		/// 3 when there is neither. Panes 1 and 2 fall back to 3 once their split is gone, and any
		/// other value is left as it is.
		/// </summary>
		internal void FixActivePane()
		{
			switch (ActivePane)
			{
				default:
					break;

				case 0:
					if (ColSplit > 0)
					{
						if (RowSplit <= 0)
							ActivePane = 1;
					}
					else
					{
						if (RowSplit > 0)
							ActivePane = 2;
						else
							ActivePane = 3;
					}
					break;

				case 2:
					if (RowSplit <=0)
						ActivePane = 3;
					break;

				case 1:
					if (ColSplit <= 0)
						ActivePane = 3;
					break;
			}
		}

        internal void ArrangeInsertRange(TXlsCellRange CellRange, int aRowCount, int aColCount, bool SameSheet)
		{
			if (!SameSheet) return;

			int OldRowSplit = RowSplit;
			// Only ranges covering every column (0..255) and starting above the split move it.
			// Inserting rows 2..4 twice with split 10 gives 10 + 3*2 = 16; removing rows 8..12
			// with a negative count gives max(5, 8) = 8, so the split never goes above Top.
			if (aRowCount != 0 && CellRange.Left <= 0 && CellRange.Right >= 255 && CellRange.Top < OldRowSplit)
			{
				RowSplit = Math.Max(OldRowSplit + CellRange.RowCount * aRowCount, CellRange.Top);
				FirstVisibleRow = RowSplit;
			}

            int OldColSplit = ColSplit;
			// Columns follow the same rule, which applies only when the range covers rows
			// 0..65535.
			if (aColCount != 0 && CellRange.Top <= 0 && CellRange.Bottom >= 65535 && CellRange.Left < OldColSplit)
			{
                ColSplit = Math.Max(OldColSplit + CellRange.ColCount * aColCount, CellRange.Left);
				FirstVisibleCol = ColSplit;
			}				
		}
	}
}
