/*
 * Keeps Escher drawing records in ArrayList-backed collections. TEscherRecordList owns its
 * records: replacing or removing one destroys it, and the list saves, copies and sizes them in
 * order. TEscherRecordCache and its subclasses are indexes over records held elsewhere, so they
 * remove without destroying. Each subclass narrows the accepted item type, and some set a comparer
 * so Sort and BinarySearch work by shape ID or OPT tag. BinarySearch sorts lazily whenever FSorted
 * is false, and Add, Swap and the list's setter clear that flag.
 */
namespace FlexCel.XlsAdapter
{
	using System;
	using FlexCel.Core;
	using System.Collections;

	#region TEscherRecordList
	/// <summary>
	/// Summary description for TEscherRecordList.
	/// </summary>
	internal class TEscherRecordList
	{
		#region Variables
		/// <summary>
		/// Backing store, kept in insertion order until Sort reorders it.
		/// </summary>
		protected System.Collections.ArrayList FList;
		/// <summary>
		/// Add and Insert reject values that are not instances of this type; the cache subclasses
		/// narrow it in their constructors.
		/// </summary>
		protected System.Type ItemType;

		/// <summary>
		/// True right after Sort; BinarySearch re-sorts when it is false.
		/// </summary>
		protected bool FSorted;
		#endregion

		#region Construction
		internal TEscherRecordList()
		{
			FSorted = false;
			FList = new ArrayList();
			ItemType = typeof(TEscherRecord);
		}
		#endregion

		/// <summary>
		/// Calls Destroy on every non-null record but leaves them in the list, so Count is
		/// unchanged afterwards.
		/// </summary>
		internal void Destroy()
		{
			for (int i = 0; i < Count; i++)
			{
				if (this[i] != null) this[i].Destroy();
			}
		}

		#region Virtual Methods
		/// <summary>
		/// Appends and returns the new index. A null value fails the IsInstanceOfType check and
		/// raises ArgumentException. FSorted is cleared because the new item may break the order.
		/// </summary>
		internal int Add (TEscherRecord value)
		{
			if (!ItemType.IsInstanceOfType(value))
			{
				throw new ArgumentException(XlsMessages.GetString(XlsErr.ErrWrongType, ItemType.Name));
			}

			int Result = FList.Add(value);
			FSorted = false;
			return Result;
		}

		internal void Insert (int index, TEscherRecord value)
		{
			if (!ItemType.IsInstanceOfType(value))
			{
				throw new ArgumentException(XlsMessages.GetString(XlsErr.ErrWrongType, ItemType.Name));
			}

			FList.Insert(index, value);
		}

		/// <summary>
		/// Destroys the record being replaced before overwriting it, because the list owns its
		/// entries.
		/// </summary>
		protected void SetThis(TEscherRecord value, int index)
		{
			if (FList[index] != null)
			{
				this[index].Destroy();
			}

			FList[index] = value;
			FSorted = false;
		}

		internal TEscherRecord this[int index]
		{
			get
			{
				return (TEscherRecord)FList[index];
			}
			set	
			{
				SetThis(value, index);
			}
		}

		/// <summary>
		/// Exchanging two entries can break the sort order, so FSorted is cleared.
		/// </summary>
		internal void Swap(int i, int j)
		{
			object oTmp = FList[i];
			FList[i] = FList[j];
			FList[j] = oTmp;

			FSorted = false;
		}

		internal int Count
		{
			get
			{
				return FList.Count;
			}
		}

		/// <summary>
		/// With no comparer, ArrayList.Sort orders the records by their own IComparable
		/// implementation.
		/// </summary>
		internal void Sort()
		{
			FList.Sort();
			FSorted = true;
		}

		/// <summary>
		/// Returns true with index set to the match. Otherwise index gets the insertion point: for
		/// keys 2,5,9, a search for 7 gives ~2 (-3), and the complement turns that back into 2.
		/// </summary>
		internal bool BinarySearch(TEscherRecord ValueToFind, ref int index)
		{
			if (!FSorted) Sort();
			index = FList.BinarySearch(0, FList.Count, ValueToFind, null);
			bool Result = (index >= 0);
			if (index < 0) index = ~index;
			return Result;
		}

		internal void SaveToStream(TOle2File DataStream, TBreakList BreakList)
		{
			for (int i = 0; i < Count; i++)
			{
				if (this[i] != null) this[i].SaveToStream(DataStream, BreakList);
			}
		}

		/// <summary>
		/// A null source is a no-op. Copying from itself is refused because the loop re-reads Count
		/// on each pass and would keep finding the copies it appends. Each copy is shifted by
		/// RowOfs/ColOfs and registered in the new caches.
		/// </summary>
		internal void CopyFrom(TEscherRecordList aRecordList, TEscherDwgCache NewDwgCache, TEscherDwgGroupCache NewDwgGroupCache, int RowOfs, int ColOfs)
		{
			if (aRecordList == null) return;
			if (aRecordList.FList == FList) XlsMessages.ThrowException(XlsErr.ErrInternal);
			for (int i = 0; i < aRecordList.Count; i++)
			{
				Add(TEscherRecord.CopyTo(aRecordList[i], NewDwgCache, NewDwgGroupCache, RowOfs, ColOfs));
			}
		}

		/// <summary>
		/// Sums each record's unsplit size as a long so that large drawings cannot overflow an int.
		/// </summary>
		internal long Size()
		{
			long Result = 0;
			for (int i = 0; i < Count; i++)
			{
				Result = Result + this[i].TotalSizeNoSplit();
			}
			return Result;
		}

		/// <summary>
		/// The record is read before RemoveAt so it can still be destroyed after it leaves the
		/// list.
		/// </summary>
		internal void Remove(int index)
		{
			TEscherRecord aRec = this[index];
			FList.RemoveAt(index);
			aRec.Destroy();
		}

		/// <summary>
		/// Removes the first matching reference, then destroys the record.
		/// </summary>
		internal void Remove(TEscherRecord aRec)
		{
			FList.Remove(aRec);
			aRec.Destroy();
		}

		internal int IndexOf(TEscherRecord aRec)
		{
			return FList.IndexOf(aRec);
		}

		
		#endregion
	}
	#endregion

	#region TEscherRecordCache
	/// <summary>
	/// Summary description for TEscherRecordCache
	/// </summary>
	internal class TEscherRecordCache
	{
		#region Variables
		protected System.Collections.ArrayList FList;
		protected System.Type ItemType;
		/// <summary>
		/// Null in the base class, so Sort falls back to the records' IComparable; the shape and
		/// OPT caches set their own comparers.
		/// </summary>
		protected System.Collections.IComparer CacheComparer = null;
		protected bool FSorted;
		#endregion

		#region Construction
		internal TEscherRecordCache()
		{
			FSorted = false;
			FList = new ArrayList();
			ItemType = typeof(TEscherRecord);
		}
		#endregion

		#region Virtual Methods
		internal int Add (TEscherRecord value)
		{
			if (!ItemType.IsInstanceOfType(value))
			{
				throw new ArgumentException(XlsMessages.GetString(XlsErr.ErrWrongType, ItemType.Name));
			}
			int Result = FList.Add(value);
			FSorted = false;
			return Result;
		}

		internal void Insert (int index, TEscherRecord value)
		{
			if (!ItemType.IsInstanceOfType(value))
			{
				throw new ArgumentException(XlsMessages.GetString(XlsErr.ErrWrongType, ItemType.Name));
			}

			FList.Insert(index, value);
		}

		/// <summary>
		/// Overwrites without destroying the replaced record, since cache entries are references
		/// that Remove does not destroy either.
		/// </summary>
		protected void SetThis(TEscherRecord value, int index)
		{
			FList[index] = value;
		}


		internal TEscherRecord this[int index]
		{
			get
			{
				return (TEscherRecord)FList[index];
			}
			set	
			{
				SetThis(value, index);
			}
		}

		internal int Count
		{
			get
			{
				return FList.Count;
			}
		}

		/// <summary>
		/// Passes the inserted range and its row/column counts on to every cached record, so each
		/// one can shift its own references.
		/// </summary>
		internal void AdjustIndices(FlexCel.Core.TXlsCellRange CellRange, int aRowCount, int aColCount, TSheetInfo SheetInfo, bool Forced)
		{
			for (int i = 0; i < Count; i++)
			{
				this[i].ArrangeInsertRange(CellRange, aRowCount, aColCount, SheetInfo, Forced);
			}
		}

		internal void Sort()
		{
			FList.Sort(CacheComparer);
			FSorted = true;
		}

		/// <summary>
		/// Only drops the reference; the record stays alive in its owning list.
		/// </summary>
		internal void Remove(int index)
		{
			FList.RemoveAt(index);
		}

		internal void Remove(TEscherRecord aRec)
		{
			FList.Remove(aRec);
		}

		#endregion

	}
	#endregion

	#region TEscherObjCache
	/// <summary>
	/// Summary description for TEscherObjCache.
	/// </summary>
	internal class TEscherObjCache : TEscherRecordCache
	{
		#region Construction
		/// <summary>
		/// Restricts the cache to client data records.
		/// </summary>
		internal TEscherObjCache()
		{
			ItemType = typeof(TEscherClientDataRecord);
		}
		#endregion

		internal new TEscherClientDataRecord this[int index]
		{
			get
			{
				return (TEscherClientDataRecord)FList[index];
			}
			set	
			{
				SetThis(value, index);
			}
		}

		/// <summary>
		/// Lets each record's client data update its references after a sheet copy, using
		/// SheetInfo.
		/// </summary>
		internal void AdjustIndices(TSheetInfo SheetInfo)
		{
			for (int i = 0; i < Count; i++)
			{
				this[i].ClientData.ArrangeCopySheet(SheetInfo);
			}
		}
	}
	#endregion

	#region TEscherShapeCache

	#region ShapeComparer
	/// <summary>
	/// Orders shape records by SpID ascending. It uses &lt; and &gt; rather than subtraction, so
	/// large IDs cannot overflow the result.
	/// </summary>
	internal class ShapeComparer : System.Collections.IComparer
	{
		public int Compare(object x, object y)
		{
			TEscherSpRecord s1 = (TEscherSpRecord)x;
			TEscherSpRecord s2 = (TEscherSpRecord)y;
			if (s1.SpID < s2.SpID) return - 1;
			if (s1.SpID > s2.SpID) return 1;
			return 0;
		}
	}


	#endregion
	/// <summary>
	/// Summary description for TEscherShapeCache.
	/// </summary>
	internal class TEscherShapeCache : TEscherRecordCache
	{
		#region Variables
		/// <summary>
		/// One comparer shared by all shape caches.
		/// </summary>
		private static ShapeComparer oCSp = new ShapeComparer();
		/// <summary>
		/// Reusable search key: BinarySearch writes the wanted SpID into it instead of allocating a
		/// new record on every lookup.
		/// </summary>
		private TEscherSpRecord spTmp = new TEscherSpRecord(0);
		#endregion

		#region Construction
		internal TEscherShapeCache()
		{
			ItemType = typeof(TEscherSpRecord);
			CacheComparer = oCSp;
		}
		#endregion

		internal new TEscherSpRecord this[int index]
		{
			get
			{
				return (TEscherSpRecord)FList[index];
			}
			set	
			{
				SetThis(value, index);
			}
		}

		/// <summary>
		/// Same result convention as TEscherRecordList.BinarySearch, keyed by SpID.
		/// </summary>
		internal bool BinarySearch(long ValueToFind, ref int index)
		{
			if (!FSorted) Sort();
			spTmp.SpID = ValueToFind;
			index = FList.BinarySearch(0, FList.Count, spTmp, CacheComparer);
			bool Result = (index >= 0);
			if (index < 0) index = ~index;
			return Result;
		}
	}
	#endregion

	#region TEscherOPTCache

	#region OPTComparer
	/// <summary>
	/// Orders OPT records by OPTTag ascending.
	/// </summary>
	internal class OPTComparer : System.Collections.IComparer
	{
		public int Compare(object x, object y)
		{
			int cTag1 = ((TEscherOPTRecord)x).OPTTag;
			int cTag2 = ((TEscherOPTRecord)y).OPTTag;
			if (cTag1 < cTag2) return -1;
			if (cTag1 > cTag2) return 1;
			return 0;
		}
	}


	#endregion

	/// <summary>
	/// Summary description for TEscherOPTCache.
	/// </summary>
	internal class TEscherOPTCache : TEscherRecordCache
	{
		#region Variables
		private static OPTComparer oCOpt = new OPTComparer();
		#endregion

		#region Construction
		internal TEscherOPTCache()
		{
			ItemType = typeof(TEscherOPTRecord);
			CacheComparer = oCOpt;
		}
		#endregion

		internal new TEscherOPTRecord this[int index]
		{
			get
			{
				return (TEscherOPTRecord)FList[index];
			}
			set	
			{
				SetThis(value, index);
			}
		}

		/// <summary>
		/// Builds a temporary OPT record carrying the tag as the search key; the result convention
		/// matches the other BinarySearch methods.
		/// </summary>
		internal bool BinarySearch(int ValueToFind, ref int index)
		{
			if (!FSorted) Sort();
			index = FList.BinarySearch(0, FList.Count, new TEscherOPTRecord(ValueToFind), CacheComparer);
			bool Result = (index >= 0);
			if (index < 0) index = ~index;
			return Result;
		}

	}
	#endregion

	#region TEscherAnchorCache
	/// <summary>
	/// Summary description for TEscherAnchorCache.
	/// </summary>
	internal class TEscherAnchorCache : TEscherRecordCache
	{
		#region Construction
		/// <summary>
		/// Restricts the cache to client anchor records.
		/// </summary>
		internal TEscherAnchorCache()
		{
			ItemType = typeof(TEscherBaseClientAnchorRecord);
		}
		#endregion

		internal new TEscherBaseClientAnchorRecord this[int index]
		{
			get
			{
				return (TEscherBaseClientAnchorRecord)FList[index];
			}
			set	
			{
				SetThis(value, index);
			}
		}

		/// <summary>
		/// Exchanges two anchors and clears FSorted, as the list's Swap does.
		/// </summary>
		internal void Swap(int i, int j)
		{
			object oTmp = FList[i];
			FList[i] = FList[j];
			FList[j] = oTmp;

			FSorted = false;
		}

		internal int Count
		{
			get
			{
				return FList.Count;
			}
		}

		/// <summary>
		/// Linear scan that treats each anchor's parent as a shape container and compares that
		/// container's ShapeID. It returns the first match, or null when none matches.
		/// </summary>
		internal TEscherBaseClientAnchorRecord GetByShapeId(int spId)
		{
			for (int i = 0; i < Count; i++)
				if (((TEscherSpContainerRecord)this[i].GetParent()).SP.ShapeID == spId) return this[i];
			return null;
		}

		/// <summary>
		/// Returns spId unchanged.
		/// </summary>
		internal int GetIP(int spId)
		{
			return spId;
		}
	}
	#endregion
}
