/*
 * Holds an ordered list of sheets and rejects anything that is not a TSheet in Add and Insert.
 * Range edits run on the sheet at SheetInfo.SheetIndex. Every other sheet is then told to adjust,
 * with SheetInfo.OtherSheet set to its index.
 */
using System;
using System.Collections;

namespace FlexCel.XlsAdapter
{
	#region TSheetList
	/// <summary>
	/// TSheetList
	/// </summary>
	[System.Reflection.DefaultMemberAttribute("Item")]
	internal class TSheetList
	{
		#region Private Fields
		protected ArrayList FList;
		protected Type ItemType;
		#endregion
		
		#region TSheetList
		internal TSheetList():
			base()
		{
			FList = new System.Collections.ArrayList();
			ItemType = typeof(TSheet);
		}
		#endregion

		#region Public Methods
		#region Sheet
		internal int Add(TSheet Sheet)
		{
			if (!ItemType.IsInstanceOfType(Sheet)) throw new ArgumentException(XlsMessages.GetString(XlsErr.ErrClassMustImplementInterface, ItemType.Name));
			int result = FList.Add(Sheet);
			return result;
		}

		internal void Insert(int index, TSheet Sheet)
		{
			if (!ItemType.IsInstanceOfType(Sheet)) throw new ArgumentException(XlsMessages.GetString(XlsErr.ErrClassMustImplementInterface, ItemType.Name));
			FList.Insert(index, Sheet);
		}


		protected void SetThis(TSheet value, int index)
		{
			FList[index] = value;
		}

		#endregion
		#endregion

		#region Overrided properties

		internal TSheet this[int index]
		{
			get
			{
				return (TSheet)FList[index];
			}
			set
			{
				SetThis(value, index);
			}
		}
			
		#endregion
		
		#region Public Properties
		internal int Count
		{
			get
			{
				return FList.Count;
			}
		
		}
		#endregion

		#region Public Methods

		#region Sheet
		internal void Clear()
		{
			FList.Clear();
		}

		/// <summary>
		/// Removes up to NumberOfSheets sheets at FistSheet, clearing each one after it is removed;
		/// e.g. first 2 and count 5 on 4 sheets removes the sheets at 2 and 3, then stops.
		/// </summary>
		internal void ClearAll(int FistSheet, int NumberOfSheets)
		{
			for (int i = 0; i < NumberOfSheets; i++)
			{
				if (FistSheet >= Count) return;
				TSheet sh = this[FistSheet];
				FList.RemoveAt(FistSheet);
				sh.Clear();
			}
			
		}
		
		internal void InsertAndCopyRange(TXlsCellRange Range, int Rows, int Cols, int MaxRows, int MaxCols, TRangeCopyMode Mode, TSheetInfo SheetInfo)
		{
			// The other sheets receive the range shifted by Rows and Cols.
			TXlsCellRange MovedRange = Range.Offset(Rows, Cols);

			this[SheetInfo.SheetIndex].InsertAndCopyRange(Range, Rows, Cols, MaxRows, MaxCols, Mode, SheetInfo);
			for (int i = 0; i < Count; i++)
				if (i != SheetInfo.SheetIndex)
				{
					SheetInfo.OtherSheet = i;
					this[i].ArrangeInsertRange(MovedRange, MaxRows, MaxCols, SheetInfo);
				}
		}


		internal void DeleteRange(TXlsCellRange Range, int Rows, int Cols, TSheetInfo SheetInfo)
		{
			this[SheetInfo.SheetIndex].DeleteRange(Range, Rows, Cols, SheetInfo);
			for (int i = 0; i < Count; i++)
				if (i != SheetInfo.SheetIndex)
				{
					SheetInfo.OtherSheet = i;
					// Other sheets see a deletion as an insertion of the original range with
					// negated counts.
					this[i].ArrangeInsertRange(Range, -Rows, -Cols, SheetInfo);
				}
		}

		internal void SaveToStream(TOle2File xls)
		{
			for (int i = 0; i < Count; i++)
			{
				this[i].SaveToStream(xls);
			}
		}

		/// <summary>
		/// Merges sheets pairwise by index, so OtherList needs at least Count sheets.
		/// </summary>
		internal void MergeFromSheets(TSheetList OtherList, int rgbxPos)
		{
			for (int i = 0; i < Count; i++)
			{
				this[i].MergeFromSheet(OtherList[i], rgbxPos);
			}
		}
		#endregion

		#endregion

	}
	#endregion

}
