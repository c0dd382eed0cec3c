using System;
using System.Collections;
using FlexCel.Core;

namespace FlexCel.XlsAdapter
{
    /// <summary>
    /// A list of records of the same type (for example, a list of rows).
    /// It may also contain records created for a special usage (for example, to cache unsorted entries).
    /// </summary>
    internal class TBaseRecordList
    {
        #region Variables

        protected ArrayList FList;
        protected bool FSorted;
        int ads;
        protected Type ItemType;
        long adt;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a new instance of TBaseRecordList.
        /// </summary>
        internal TBaseRecordList()
        {
            // An empty list counts as sorted.
            FSorted = true;
            FList = new ArrayList();
            ItemType = typeof(TBaseRecord);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Adds a new item to the end of the list.
        /// </summary>
        /// <param name="Item">The item to add.</param>
        internal int Add(TBaseRecord Item)
        {
            // adt is kept equal to the sum of TotalSize of all non-null records. Every add,
            // replace and delete must update it.
            int Result = FList.Add(Item);
            if (Item != null)
            {
                adt += Item.TotalSize();
            }

            // Count - 1 is the index of the record just added.
            OnAdd(Item, Count - 1);
            // The virtual is only asked while the list is still sorted. The base AddUnSorts always
            // returns true, so any Add marks the list unsorted.
            if (FSorted && AddUnSorts(Item))
            {
                FSorted = false;
            }

            return Result;
        }

        /// <summary>
        /// Inserts a new item at Index position.
        /// </summary>
        /// <param name="Index">The inedx where the item will be added to the list.</param>
        /// <param name="Item">The item to add.</param>
        internal void Insert(int Index, TBaseRecord Item)
        {
            // FSorted is left unchanged, so Index should keep the order, for example the position
            // returned by BSearch.
            FList.Insert(Index, Item);
            if (Item != null)
            {
                adt += Item.TotalSize();
            }

            OnAdd(Item, Index);
        }


        /// <summary>
        /// Replaces the item with Index position with a new one
        /// </summary>
        /// <param name="Index">The position where the item will be added to the list.</param>
        /// <param name="value">The new value.</param>
        protected void SetThis(TBaseRecord value, int Index)
        {
            if (FList[Index] != null)
            {
                OnDelete((TBaseRecord)FList[Index], Index);
            }

            // adt changes by the size difference. Replacing a 20-byte record with a 30-byte one
            // adds 10. Null counts as 0.
            int dSize = 0;
            if (value!=null)
            {
                dSize = value.TotalSize();
            }

            if (FList[Index] != null)
            {
                dSize -= ((TBaseRecord)FList[Index]).TotalSize();
            }

            FList[Index] = (Object)value;
            adt += dSize;
            // A replaced record can break the order, so the list is always marked unsorted.
            FSorted = false;

            if (value != null)
            {
                OnAdd(value, Index);
            }
        }

        /// <summary>
        /// Gets or sets the item in the specified Index Position.
        /// </summary>
        /// <param name="Index">The position to look item up.</param>
        internal TBaseRecord this[int Index]
        {
            get
            {
                return (TBaseRecord)FList[Index];
            }
            set
            {
                SetThis(value, Index);
            }
        }

        /// <summary>
        /// Returns the number of records in the list.
        /// </summary>
        internal int Count
        {
            get
            {
                return FList.Count;
            }
        }

        /// <summary>Removes all records from the list</summary>
        public virtual void Clear()
        {
            // OnDelete sees every record while it is still in the list, before the list is
            // emptied.
            for (int i = 0; i < Count; i++)
            {
                OnDelete((TBaseRecord)FList[i], i);
            }
            FList.Clear();
            adt = 0;
        }

        /// <summary>Deletes an elements from the array</summary>
        /// <param name="Index">Position of the Object to delete</param>
        virtual internal void Delete(int Index)
        {
            if (FList[Index] != null)
            {
                // The size is subtracted before the record is removed.
                SizeChange(-this[Index].TotalSize());
            }

            OnDelete((TBaseRecord) FList [Index], Index);
			FList.RemoveAt(Index);
        }

        internal virtual void OnAdd(TBaseRecord r, int index)
        {
        }

        /// <summary>
        /// Returns true if the class contains records that should not be consider when a sort is done.
        /// </summary>
        internal virtual bool AddUnSorts(TBaseRecord r)
        {
            return true;
        }

        internal virtual void OnDelete(TBaseRecord r, int index)
        {

        }

        /// <summary>
        /// Sorts the cells arrays.
        /// </summary>
        virtual internal void Sort()
        {
            FList.Sort();
            FSorted = true;
        }

        /// <summary>
        /// Binary searches the list for target, sorting it first if needed.
        /// </summary>
        /// <param name="target">The record to look for.</param>
        /// <param name="Index">Returns the position of the record, or the position where it should be inserted.</param>
        /// <returns>True if the record was found.</returns>
        internal bool BSearch(TBaseRecord target, ref int Index)
        {
            // The null comparer makes BinarySearch use the records' own comparison, so the list
            // must be sorted the same way first.
            if (!FSorted) Sort();
            Index = FList.BinarySearch(0, FList.Count, target, null);

            bool Result = Index >= 0;
            // BinarySearch returns the bitwise complement of the insertion point on a miss. For
            // example -3 becomes 2.
            if (Index < 0) Index = ~Index;
            return Result;
        }

        internal void SizeChange(int ChangeBy)
        {
            adt += ChangeBy;
        }

        /// <summary>
        /// Adds a complete list into this one. The other list will not be modified.
        /// </summary>
        /// <param name="aList">The list to copy the records from.</param>
        internal void AddList(TBaseRecordList aList)
        {
            // Copying a list into itself would never end, because the loop reads aList.Count on
            // every pass while the same list grows.
            if (aList != null && aList.FList == FList) XlsMessages.ThrowException(XlsErr.ErrInternal);
            
            if (aList != null)
            {
                // Grows the capacity once for the whole copy.
                FList.Capacity += aList.Count;
                for (int i = 0; i < aList.Count; i++)
                {
                    TBaseRecord iCell = TBaseRecord.DuplicateRecord(aList[i]);
                    FList.Add(iCell);
                    OnAdd(iCell, i);
                    if (iCell != null) adt += iCell.TotalSize();
                    if (FSorted && AddUnSorts(iCell)) FSorted = false;
                }
            }
        }

        #endregion

        #region Saving Methods

        internal virtual long TotalSize
        {
            get { return adt; }
        }

        /// <summary>
        /// Saves all the top cells
        /// </summary>
        /// <param name="DataStream">Ole2 Stream to save in</param>
        /// <param name="Row">The row to save</param>
        virtual internal void SaveToStream(TOle2File DataStream, int Row)
        {
            for (int i = 0, Count = FList.Count; i < Count; i++)
            {
                TBaseRecord iCell = (TBaseRecord)FList[i];
                if (iCell != null) iCell.SaveToStream(DataStream, Row);
            }
        }

        /// <summary>
        /// Saves the records up to the end of the XF, IXFE and Format records, or up to the first FO or BND record.
        /// The position where it stopped is remembered so SaveFromSheet can save the rest.
        /// </summary>
        /// <param name="DataStream">Ole2 Stream to save in</param>
        /// <param name="TXFCell"></param>
        /// <param name="TIXFECell"></param>
        /// <param name="TFormat"></param>
        /// <param name="TFO"></param>
        /// <param name="TBND"></param>
        internal void SaveUntilXF(TOle2File DataStream, xlr TXFCell, xlr TIXFECell, xlr TFormat, xlr TFO, xlr TBND)
        {
            int Count = FList.Count;
            bool FX = false;
            // ads is left on the first record not written, so SaveFromSheet must run after
            // SaveUntilXF. Null entries are skipped but still advance it.
            ads = 0;
            while (ads < Count)
            {
                TBaseRecord iCell = (TBaseRecord)FList[ads];
                TxBaseRecord iXls = iCell as TxBaseRecord;
                // Once an XF, IXFE or Format record has been written, the first record of any
                // other id ends the format section and stays unwritten for SaveFromSheet. Records
                // that are not TxBaseRecord never end it.
                if (FX && iXls != null && iXls.Id != (int)TXFCell && iXls.Id !=(int)TIXFECell && iXls.Id != (int)TFormat) return;
				if (iXls != null)
				{
					// An FO or BND record stops saving even before any format record has been
					// seen.
					if (iXls.Id ==(int)TFO || iXls.Id ==(int)TBND) return;
				}
                if (iCell!=null) iCell.SaveToStream(DataStream, 0);
                if (iXls != null)
                {
                    if (iXls.Id ==(int)TXFCell || iXls.Id ==(int)TIXFECell || iXls.Id==(int)TFormat)
                    {
                        FX = true;
                    }
                }
                ads++;
            }
        }

        internal void SaveFromSheet(TOle2File DataStream)
        {
            // Starts at the record where SaveUntilXF stopped. If SaveUntilXF never ran, ads is 0
            // and every record is written.
            for (int i = FList.Count, j = ads; j < i; j++)
            {
                TBaseRecord iCell = (TBaseRecord)FList[j];
                if (iCell != null) iCell.SaveToStream(DataStream, 0);
            }
        }

        #endregion
    }

    #region Comparers
    /// <summary>
    /// ColumnComparer compares two row/col records by Column (for sort)
    /// </summary>
    internal class ColumnComparer: IComparer
    {
        public int Compare(Object x, Object y)
        {
            // Both arguments must be non-null TBaseRowColRecord.
            return((TBaseRowColRecord)x).Col.CompareTo(((TBaseRowColRecord)y).Col);
        }

    }
    #endregion

    /// <summary>
    /// This class works like BaseRecordList, but will also search by Row or Col Index.
    /// </summary>
    internal class TBaseRowColRecordList: TBaseRecordList
    {

        protected TBaseRowColRecord SearchRecord;


        internal TBaseRowColRecordList(TBaseRowColRecord aSearchRecord): base ()

        {
            ItemType = typeof(TBaseRowColRecord);
            SearchRecord = aSearchRecord;
        }

        /// <summary>
        /// Gets or sets the item in the specified Index Position.
        /// </summary>
        /// <param name="Index">The position to look item up.</param>
        internal new TBaseRowColRecord this[int Index]
        {
            get
            {
                return (TBaseRowColRecord)FList[Index];
            }
            set
            {
                SetThis(value, Index);
            }
        }

        #region Sort Methods

        internal override void Delete(int Index)
        {
            TBaseRowColRecord iCell = this[Index];
            if (iCell != null)
            {
                SizeChange(-iCell.TotalSize());
                // Destroy runs only after the size is taken, because TotalSize is read from the
                // live record.
                iCell.Destroy();
            }
            OnDelete(iCell, Index);
            FList.RemoveAt(Index);
        }


        /// <summary>
        /// Same as Delete but leaves the record intact, so it can still be used after it leaves
        /// this list.
        /// </summary>
        internal void DeleteNoDestroy(int Index)
        {
            TBaseRowColRecord iCell = this[Index];
            if (iCell != null)
            {
                SizeChange(-iCell.TotalSize());
            }

            OnDelete(iCell, Index);
            FList.RemoveAt(Index);
        }

        /// <summary>
        /// Destroys all items to remove memory.
        /// </summary>
        internal void ClearAllCells()
        {
            // Records stay in the list and TotalSize is unchanged. Null entries would throw here.
            for (int i = 0; i < Count; i++) this[i].Destroy();
        }


        /// <summary>
        /// Sorts the cells arrays.
        /// </summary>
        override internal void Sort()
        {
            FList.Sort(ColumnComparerMethod);
            FSorted = true;
        }

        /// <summary>
        /// Sorts cells if unsorted.
        /// </summary>
        internal void SortIfNeeded()
        {
            if (!FSorted) Sort();
        }

        /// <summary>
        /// Common Binary search algorithm. List should be sorted prior to search.
        /// </summary>
		internal bool ColumnBSearch(int Col, ref int Index)
        {
            TBaseRowColRecord aRec;
            int l = 0; int h = Count - 1;
            // The first guess is position Col, since in a list with one cell per column Col sits
            // at index Col. Each miss then jumps by the column gap and narrows l..h. Needs the
            // list sorted by Col with no null entries.
            Index = Col;
            while (true)
            {
                if (Index > h) Index = h;
                if (Index < l) Index = l;
                // On a miss Index ends equal to l, the insertion point. For columns [0,2,5] and
                // Col 3 the guesses are 2, 0, 1, 2 and it returns false with Index 2. An empty
                // list gives Index 0.
                if (l > h) return false;
                aRec = (TBaseRowColRecord)FList[Index];
                int m = aRec.Col;
                if (m == Col) return true;
                if (m > Col)
                {
                    h = Index - 1;
                    Index = Index + (Col - m);


                }
                else
                {
                    l = Index + 1;
                    Index = Index + (Col - m);

                }
            }

        }

        /// <summary>
        /// Sorts depending on wether the list is sorted or not.
        /// </summary>
        internal bool ColSearch(int Col, ref int Index)
        {
            if (!FSorted) Sort();
            return ColumnBSearch(Col, ref Index);
        }



        internal void ColumnArrangeChange(int aFirstArrangedXf, int LastArrangedXf, int ArrangeNo)
        {
            for (int i = Count, j = 0; j < i; j++)
            {
                TBaseRowColRecord ws = this[j];
                if (ws != null) ws.ArrangeCopyRange(aFirstArrangedXf, LastArrangedXf, ArrangeNo);
            }
        }

        internal void ColInsert(int Col, FlexCel.Core.TXlsCellRange CellRange, int ChangeAmount, TSheetInfo SheetInfo)
        {
            for (int i = Count, j = 0; j < i; j++)
            {
                TBaseRowColRecord ws = this[j];
                if (ws != null) ws.ArrangeInsertRange(Col, CellRange, 0, ChangeAmount, SheetInfo);

            }
        }

        /// <summary>
        /// Saves only cells within a ceratin range
        /// </summary>
        /// <param name="DataStream">Ole2 Stream to save in</param>
        /// <param name="Row">Row to save</param>
        /// <param name="CellRange">Range to save cells in.</param>
        virtual internal void SaveRangeToStream(TOle2File DataStream, int Row, TXlsCellRange CellRange)
        {
            // Sorting first writes the cells in column order.
            if (!FSorted) Sort();

            // Rows outside the range write nothing. Both the row and the column bounds are
            // inclusive.
            if (Row < CellRange.Top || Row > CellRange.Bottom) return;
            for (int i = Count, j = 0; j < i; j++)
            {
                TBaseRowColRecord iCell = this[j];
                if (iCell != null)
                {
                    int c = iCell.Col;
                    if (c >= CellRange.Left && c <= CellRange.Right) iCell.SaveToStream(DataStream, Row);
                }
            }
        }

        /// <summary>
        /// Gets the size of a certain range.
        /// </summary>
        virtual internal long TotalRangeSize(TXlsCellRange CellRange)
        {
            long Result = 0;
            // Only columns are checked here, with inclusive bounds. Order does not matter for a
            // sum.
            for (int i = Count, j = 0; j < i; j++)
            {
                TBaseRowColRecord iCell = this[j];
                if (iCell != null)
                {
                    int c = iCell.Col;
                    if (c >= CellRange.Left && c <= CellRange.Right) Result += iCell.TotalSize();
                }
            }
            return Result;
        }
        #endregion
        protected static ColumnComparer ColumnComparerMethod = new ColumnComparer();
    }
}
