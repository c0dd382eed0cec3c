using System;

using FlexCel.Core;
using FlexCel.Pdf;

namespace FlexCel.Render
{
	#region TRepeatingRange

	/// <summary>
	/// defines a range of rows (or cols) to be repeated after it.
	/// </summary>
	internal class TRepeatingRange
	{
		/// <summary>
		/// 1st Row to repeat (included).
		/// </summary>
		internal int FirstRow;
		/// <summary>
		/// Last Row to repeat (included).
		/// </summary>
		internal int LastRow;
		/// <summary>
		/// 1st Col to repeat (included).
		/// </summary>
		internal int FirstCol;
		/// <summary>
		/// Last Col to repeat (included).
		/// </summary>
		internal int LastCol;
		
		#region Constructor

		internal TRepeatingRange(int aFirstRow, int aLastRow, int aFirstCol, int aLastCol)
		{
			FirstRow = aFirstRow;
			LastRow = aLastRow;
			FirstCol = aFirstCol;
			LastCol = aLastCol;
		}
		#endregion

		#region Methods
		
		/// <summary>
		/// Returns the last header row that is inside an area of Rows rows, never past LastRow.
		/// </summary>
		internal int FitRow(int Rows)
		{
			return Math.Min(LastRow, Rows - 1);
		}

		internal int FitCol(int Cols)
		{
			return Math.Min(LastCol, Cols - 1);
		}

		/// <summary>
		/// Returns the number of rows in the header that still fit in the visible area.
		/// </summary>
		internal int RowCount(int Rows)
		{
			int r = FitRow(Rows);
			// Clamps the header to the last valid index (Rows - 1), so Rows appears to be a count
			// of 0-based indexes. For example, FirstRow 2, LastRow 5 and Rows 4 give 3 - 2 + 1 = 2
			// rows.
			if (r >= FirstRow) return r - FirstRow + 1;

			// Nothing fits when the area ends before FirstRow, or when LastRow is below FirstRow.
			return 0;
		}

		internal int ColCount(int Cols)
		{
			int c = FitCol(Cols);
			if (c >= FirstCol) return c - FirstCol + 1;

			return 0;
		}
		#endregion
	}
	#endregion

}
