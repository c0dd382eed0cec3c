/*
 * Holds TFlxChart objects in an ArrayList in the order they were added. Saving writes every chart
 * to the stream in list order, and a range insert is passed unchanged to each chart.
 */
using System.Collections;
using FlexCel.Core;

namespace FlexCel.XlsAdapter
{
	/// <summary>
	/// Summary description for XlsChartList.
	/// </summary>
	[System.Reflection.DefaultMember("Item")]
	internal class TChartList
	{
		protected ArrayList FList; 
		internal TChartList()
		{
			FList = new ArrayList();
		}

		/// <summary>
		/// Returns the index where the chart was stored, which is Count before the call.
		/// </summary>
		internal int Add(TFlxChart b)
		{
			int Result = FList.Add(b);
			return Result;
		}
		internal void Insert( int aPos, TFlxChart b)
		{
			FList.Insert(aPos, b);
		}

		internal TFlxChart this[int i]
		{
			get
			{
				return (TFlxChart)FList[i];
			}
			set
			{
				FList[i] = value;
			}
		}
	
		internal int Count	
		{
			get
			{
				return FList.Count;
			}
		}

		internal void SaveToStream(TOle2File aOutStream)
		{
			for (int i = 0; i < Count; i++)
			{
				this[i].SaveToStream(aOutStream);
			}
		}

        internal void ArrangeInsertRange(TXlsCellRange CellRange, int aRowCount, int aColCount, TSheetInfo SheetInfo)
        {
            for (int i = 0; i < Count; i++)
			{
                this[i].ArrangeInsertRange(CellRange, aRowCount, aColCount, SheetInfo);
			}
        }
	}
}
