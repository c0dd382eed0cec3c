using System;

using System.Collections;
using FlexCel.Core;

namespace FlexCel.XlsAdapter
{
	/// <summary>
	/// A list of Lists. All the columns of a row are grouped togeteher.
	/// </summary>
	internal abstract class TBaseRowColList
	{
		#region Variables
		/// <summary>
		/// Holds one TBaseRowColRecordList per row, and the position in FList is the row number.
		/// Rows with no records still take an empty slot, so later rows keep their index.
		/// </summary>
		protected ArrayList FList;
		protected Type ItemType;
		#endregion

		#region Initialization
		internal TBaseRowColList()
		{
			FList = new ArrayList();
			ItemType = typeof(TBaseRowColRecordList);
		}

		protected abstract TBaseRowColRecordList CreateRecord();
		#endregion

		#region Methods
		/// <summary>
		/// Appends a TRowColList to this list.
		/// </summary>
		/// <returns>The position of the recently added TRowColList</returns>
		internal int Add(TBaseRowColRecordList aRecordList)
		{
			int d = FList.Add(aRecordList);
			return d;
		}

		/// <summary>
		/// Inserts a TRowColList at the given position.
		/// </summary>
		internal void Insert(int index, TBaseRowColRecordList aRecordList)
		{
			FList.Insert(index, aRecordList);

			// The row list has already been inserted when this limit is checked, so it is still in
			// the list when the exception is thrown.
			if (Count > 65536)
				XlsMessages.ThrowException(XlsErr.ErrExcelInvalid, 65536);
		}

		/// <summary>
		///  Gets a TRowColList by position.
		/// </summary>
		internal TBaseRowColRecordList this[int index]
		{
			get
			{
				return (TBaseRowColRecordList)FList[index];
			}
		}

		/// <summary>
		/// Releases a TRowColList, and updates all of his subrecords' parents.
		/// </summary>
		internal void Delete(int index)
		{
			TBaseRowColRecordList r = this[index];
			// OnDelete runs for every record in the row, last to first, before the row list itself
			// is dropped from FList.
			for (int i = r.Count - 1; i >= 0; i--)
			{
				TBaseRowColRecord s = r[i];
				r.OnDelete(s, i);
			}
			FList.RemoveAt(index);
		}

		/// <summary>
		///Count.
		/// </summary>
		internal int Count
		{
			get
			{
				return FList.Count;
			}
		}

		/// <summary>
		/// Removes all TRowColList.
		/// </summary>
		public virtual void Clear()
		{
			int l = Count;
			for (int i = 0; i < l; i++)
			{
				this[i].Clear();
			}
			FList.Clear();
		}

		/// <summary>
		/// Gets the list for the particular row, and adds the record to the list.
		/// </summary>
		internal void AddRecord(TBaseRowColRecord aRecord, int aRow)
		{
			// Pads with empty row lists up to and including aRow. For example, with Count 3 and
			// aRow 5, rows 3, 4 and 5 are created.
			for (int i = Count; i <= aRow; i++)
				FList.Add(CreateRecord());

			this[aRow].Add(aRecord);
		}
		/// <summary>
		/// Makes a full copy of the alist.
		/// </summary>
		internal void CopyFrom(TBaseRowColList aList)
		{
			// The copy appends to FList while reading from aList, so copying a list into itself is
			// rejected. Existing rows are kept and the copies go after them.
			if (aList.FList == FList)
				XlsMessages.ThrowException(XlsErr.ErrInternal);
			int n = aList.Count;
			for (int i = 0; i < n; i++)
			{
				TBaseRowColRecordList r = CreateRecord();
				r.CopyFrom(aList[i]);
				FList.Add(r);
			}
		}

		/// <summary>
		/// Saves all the records to the stream.
		/// </summary>
		internal void SaveToStream(TOle2File DataStream)
		{
			int n = Count;
			for (int i = 0; i < n; i++)
			{
				this[i].SaveToStream(DataStream, i);
			}
		}

		/// <summary>
		/// Saves the records within the range to the stream.
		/// </summary>
		internal void SaveRangeToStream(TOle2File DataStream, TXlsCellRange aRange)
		{
			int n = Count;
			for (int i = 0; i < n; i++)
			{
				this[i].SaveRangeToStream(DataStream, i, aRange);
			}
		}

		/// <summary>
		/// The size needed to save this list.
		/// </summary>
		internal long TotalSize()
		{
			long c = 0;
			int n = Count;
			for (int i = 0; i < n; i++)
			{
				c += this[i].TotalSize;
			}
			return c;
		}

		/// <summary>
		/// The size needed to save this list.
		/// </summary>
		internal long TotalRangeSize(TXlsCellRange aRange)
		{
			long c = 0;
			// Rows Top to Bottom are read by index. Rows past the end of the list hold no cells
			// and add nothing.
			for (int i = aRange.Top; i <= aRange.Bottom && i < Count; i++)
			{
				c += this[i].TotalRangeSize(aRange);
			}
			return c;
		}
		#endregion

		#region Move Records
		//these methods reorder the records
		private void RemoveRange(int SheetIndex, int ColFirst, int ColLast, int RowCount)
		{
			// Moves records in columns ColFirst..ColLast up by RowCount rows, starting at
			// SheetIndex + RowCount. A record whose column is already taken in the destination row
			// is deleted, and the destination record is kept.
			int LCount = Count;
			for (int i = SheetIndex + RowCount; i < LCount; i++)
			{
				TBaseRowColRecordList RCL = this[i];
				// Columns are walked last to first so that RemoveAt and Delete do not shift
				// records not yet visited.
				int j = RCL.Count - 1;
				while (j >= 0)
				{
					TBaseRowColRecord Rec = RCL[j];
					if (Rec.ColIndex >= ColFirst && Rec.ColIndex <= ColLast)
					{
						int ColIndex = 0;

						if (!this[i - RowCount].Find(Rec.ColIndex, ref ColIndex))
						{
							// Moves the record to the new position
							// We do it this way to avoid updating all the parent pointers
							// in the record.
							RCL.RemoveAt(j);
							this[i - RowCount].Insert(ColIndex, Rec);
						}
						else
						{
							// There is already a record for this col in the destination,
							// so the record being moved is deleted.
							RCL.Delete(j);
						}
					}
					j--;
				}
			}
		}

		private void RemoveRangeReverse(int SheetIndex, int ColFirst, int ColLast, int RowCount)
		{
			// Same as RemoveRange, but it moves the records outside ColFirst..ColLast.
			int LCount = Count;
			for (int i = SheetIndex + RowCount; i < LCount; i++)
			{
				TBaseRowColRecordList RCL = this[i];
				int j = RCL.Count - 1;

				while (j >= 0)
				{
					TBaseRowColRecord Rec = RCL[j];
					if (Rec.ColIndex < ColFirst || Rec.ColIndex > ColLast)
					{
						int ColIndex = 0;

						if (!this[i - RowCount].Find(Rec.ColIndex, ref ColIndex))
						{
							// Moves the record to the new position
							// We do it this way to avoid updating all the parent pointers
							// in the record.
							RCL.RemoveAt(j);
							this[i - RowCount].Insert(ColIndex, Rec);
						}
						else
						{
							// There is already a record for this col in the destination,
							// so the record being moved is deleted.
							RCL.Delete(j);
						}
					}
					j--;
				}
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Row copies are done by inserting whole row lists. RemoveRangeReverse then pulls the
		/// cells outside the destination columns back up, so only the destination columns end up
		/// shifted down.
		/// </summary>
		internal virtual void InsertAndCopyRange(TXlsCellRange SourceRange, int DestRow, int DestCol,
			int aRowCount, int aColCount, TRangeCopyMode CopyMode, TSheetInfo SheetInfo)
		{
			TXlsCellRange DestRange = SourceRange.Offset(DestRow, DestCol);

			ArrangeInsertRange(DestRange, aRowCount, aColCount, SheetInfo);

			if (aRowCount > 0)
			{

				#region Copy in the rows
				int DestRow1 = DestRow;
				int CopiedRows = 0;	//Rows after the copied range, and after destination have already been moved
				//we have to adjust or they will be copied twice.

				for (int j = 1; j <= aRowCount; j++)
				{
					for (int i = SourceRange.Top; i <= SourceRange.Bottom; i++)
					{
						TBaseRowColRecordList CRL = CreateRecord();
						// When the source is at or below DestRow, each inserted row pushes the
						// source down by one, so the source is read at i + CopiedRows. For
						// example, with DestRow 5 and source row 10, after one insert the source
						// row sits at 11.
						if (i + CopiedRows < Count && CopyMode != TRangeCopyMode.None)
						{
							TBaseRowColRecordList CT = this[i + CopiedRows];

							#region Copy cell formats
							int cellHasCols = CT.Count;
							for (int Col1 = 0; Col1 < cellHasCols; Col1++)
							{
								bool isFormula = (CT[Col1] is TFormulaRecord);
								if (CopyMode == TRangeCopyMode.OnlyFormulas && !isFormula) continue;

								if (CT[Col1].ColIndex >= SourceRange.Left &&
									CT[Col1].ColIndex <= SourceRange.Right)
								{
									TBaseRowColRecord Rec = (TBaseRowColRecord)TBaseRecord.CopyRecord(CT[Col1]);

									// If we are copying a formula from a cell that itself is copied, we
									// do not want to offset this copied cell, because then the formula will be
									// out of synch.
									int OffsetRow = 0;
									if (SourceRange.Top >= DestRow && DestRange.HasCol(Rec.ColIndex))
										OffsetRow = aRowCount * SourceRange.RowCount;

									Rec.ArrangeCopyRange(i + CopiedRows, DestRow1 - (i + OffsetRow), DestCol - SourceRange.Left);
									CRL.Add(Rec);
								}
							}
							#endregion
							if (CRL != null)
								CRL.Sort();
						}

						// A row that gets no cells is still inserted when it falls inside the
						// existing rows, so the rows below shift. Past Count, the gap is first
						// filled with empty lists.
						if (CRL.Count > 0 || DestRow1 < Count)
						{
							for (int z = Count; z < DestRow1; z++)
								Add(CreateRecord());

							Insert(DestRow1, CRL);
						}
						CRL = null;
						DestRow1++;
						if (SourceRange.Top >= DestRow) CopiedRows++;
					}
				}
				#endregion

				if (aRowCount != 0)
				{

					#region Adjust row records
					// The inserted row count is aRowCount * SourceRange.RowCount. For example, 2
					// copies of 3 rows move the outside cells back up 6 rows.
					RemoveRangeReverse(DestRow, DestCol, DestCol + SourceRange.ColCount - 1, aRowCount * SourceRange.RowCount);
					#endregion
				}
			}

			if (aColCount > 0)
			{
				#region Copy in the cols
				int ColOffset = 0;
				// ArrangeInsertRange has already moved source columns at or right of DestCol. For
				// example, 2 copies of 3 columns means the source cells are read 6 columns to the
				// right.
				if (SourceRange.Left >= DestCol) ColOffset = aColCount * SourceRange.ColCount;

				int DestCol1 = DestCol;
				int FLCount = Count;
				// Rows past the end of the list hold no cells, so reading stops at the last
				// existing row.
				int BottomIdx = System.Math.Min(FLCount, SourceRange.Bottom + 1);
				for (int j = 1; j <= aColCount; j++)
				{
					for (int i = SourceRange.Left; i <= SourceRange.Right; i++)
					{
						for (int Row = SourceRange.Top; Row < BottomIdx; Row++)
						{
							int MIdx = 0;
							if (CopyMode !=TRangeCopyMode.None && this[Row].Find(i + ColOffset, ref MIdx))
							{
								if (CopyMode == TRangeCopyMode.OnlyFormulas && !(this[Row][MIdx] is TFormulaRecord)) continue;

								TBaseRowColRecord Rec = (TBaseRowColRecord)TBaseRecord.CopyRecord(this[Row][MIdx]);
								Rec.ArrangeCopyRange(Row, DestRow - SourceRange.Top, DestCol1 - (i + ColOffset));

								#region make sure the destination already exists.
								int NewMIdx = 0;
								if (Row + DestRow - SourceRange.Top >= Count)
								{
									for (int k = Count; k <= Row + DestRow - SourceRange.Top; k++)
										FList.Add(CreateRecord());
								}
								#endregion
								// Find gives the position that keeps the destination row sorted by
								// column.
								this[Row + DestRow - SourceRange.Top].Find(Rec.ColIndex, ref NewMIdx);
								this[Row + DestRow - SourceRange.Top].Insert(NewMIdx, Rec);
							}
						}
						DestCol1++;
					}
				}
				#endregion
			}

		}

		internal void RemoveRangeAndShift(TXlsCellRange aCellRange, int RowCount, int ColCount, TSheetInfo SheetInfo)
		{
			//avoid loading all the rows by doing a mass remove.
			if (RowCount > 0)
			{
				// Removes RowCount copies of the range height, limited to the rows that exist. For
				// example, Top 4, 2 copies of 3 rows clears rows 4 to 9.
				int RemoveRowTo = aCellRange.Top + RowCount * aCellRange.RowCount;
				if (RemoveRowTo > Count) RemoveRowTo = Count;
				// A range covering columns 0..255 drops whole row lists, so the rows below move up
				// by index alone. Narrower ranges only delete cells here, and RemoveRange moves
				// the rest later.
				if (aCellRange.Left <= 0 && aCellRange.Right >= 255)
				{
					for (int i = RemoveRowTo - 1; i >= aCellRange.Top; i--)
					{
						this[i].Clear();
						Delete(i);
					}

				}
				else
				{
					for (int i = RemoveRowTo - 1; i >= aCellRange.Top; i--)
					{
						for (int j = this[i].Count - 1; j >= 0; j--)
						{
							if (aCellRange.HasCol(this[i][j].ColIndex))
								this[i].Delete(j);
						}
					}
				}
			}

			if (ColCount > 0)
			{
				int ColIndex = 0;
				for (int i = aCellRange.Top; i <= aCellRange.Bottom; i++)
				{
					if (i >= Count) break;

					// Find positions ColIndex at the first record at or after Left. Matching
					// records are deleted in place without advancing j.
					this[i].Find(aCellRange.Left, ref ColIndex);
					int j = ColIndex;
					while (j < this[i].Count)
					{
						if (aCellRange.HasCol(this[i][j].ColIndex))
						{
							this[i].Delete(j);
						}
						else
						{
							if (j > ColIndex) break;
							j++;
						}
					}
				}
			}

			// Column shifts are applied to the remaining records before RemoveRange moves cells up
			// into the emptied rows.
			ArrangeInsertRange(aCellRange, -RowCount, -ColCount, SheetInfo);
			if (RowCount > 0)
			{
				if (aCellRange.Left > 0 || aCellRange.Right < 255)
				{
					RemoveRange(aCellRange.Top, aCellRange.Left, aCellRange.Right, RowCount * aCellRange.RowCount);
				}
			}
		}

		internal void ClearRange(TXlsCellRange aCellRange)
		{
			// Deletes the cells in the range without shifting anything, limited to the rows that
			// exist.
			int RemoveRowTo = aCellRange.Bottom + 1;
			if (RemoveRowTo > Count) RemoveRowTo = Count;


			for (int i = RemoveRowTo - 1; i >= aCellRange.Top; i--)
			{
				for (int j = this[i].Count - 1; j >= 0; j--)
				{
					if (aCellRange.HasCol(this[i][j].ColIndex))
						this[i].Delete(j);
				}
			}
		}


		internal virtual void ArrangeInsertRange(TXlsCellRange CellRange, int aRowCount, int aColCount, TSheetInfo SheetInfo)
		{

			// Row shifts are already handled by list positions, so only a column change needs each
			// row to update its records.
			if (aColCount == 0) return;
			int FLCount = Count;
			for (int i = 0; i < FLCount; i++)
			{
				this[i].ArrangeInsertRange(i, CellRange, aColCount, SheetInfo);
			}
		}

		#endregion
	}

	#region TNoteList
	/// <summary>
	/// Holds notes for all rows.
	/// </summary>
	internal class TNoteList : TBaseRowColList
	{
		#region Initialization
		internal TNoteList() : base()
		{
			ItemType = typeof(TNoteRecordList);
		}
		#endregion

		#region Methods


		/// <summary>
		/// Gets a note list by row.
		/// </summary>
		internal new TNoteRecordList this[int index]
		{
			get
			{
				return (TNoteRecordList)FList[index];
			}
		}


		protected override TBaseRowColRecordList CreateRecord()
		{
			return new TNoteRecordList();
		}

		internal void AssignDrawing(TDrawing Drawing)
		{
			int n = Count;
			for (int i = 0; i < n; i++)
			{
				this[i].AssignDrawing(Drawing);
			}
		}

		/// <summary>
		/// Adds a note to the worksheet.
		/// </summary>
		internal void AddNewComment(int aRow, int aCol, TRichString aText, string aNoteAuthor, TDrawing DrawingRec, TImageProperties aImage, TFontRecordList aFontList)
		{
			TNoteRecord N = new TNoteRecord(aCol, aText, aNoteAuthor, DrawingRec, aImage, aFontList);
				// The note is stored in the row list for aRow, which is created if needed.
				AddRecord((TBaseRowColRecord)N, aRow);
		}
		#endregion
	}
	#endregion
}
