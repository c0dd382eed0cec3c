using System;
using System.Collections;

namespace FlexCel.Core
{
	/// <summary>
	/// Class to be used in TImplementedFunctionList.
	/// </summary>
	public class TImplementedFunction
	{
		private int FId;
		private string FFunctionName;
		private int FMinArgCount;
		private int FMaxArgCount;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="aId">Index of Function</param>
		/// <param name="aFunctionName">The name of the function in Xls</param>
		/// <param name="aMinArgCount">Min Arguments for function</param>
		/// <param name="aMaxArgCount">Max Arguments for function</param>
		public TImplementedFunction (int aId, string aFunctionName, int aMinArgCount, int aMaxArgCount)
		{
			Id = aId;
			FunctionName = aFunctionName;
			FMinArgCount = aMinArgCount;
			FMaxArgCount = aMaxArgCount;
		}

		/// <summary>
		/// The Index of the function.
		/// </summary>
		public int Id
		{
			get
			{
				return FId;
			}
			set
			{
				FId = value;
			}
		}

		/// <summary>
		/// Name of the function
		/// </summary>
		public string FunctionName
		{
			get
			{
				return FFunctionName;
			}
			set
			{
				FFunctionName = value;
			}
		}

		/// <summary>
		/// The minimun number of arguments for this function.
		/// </summary>
		public int MinArgCount
		{
			get
			{
				return FMinArgCount;
			}
			set
			{
				FMinArgCount = value;
			}
		}

		/// <summary>
		/// The maximun number of arguments for this function.
		/// </summary>
		public int MaxArgCount
		{
			get
			{
				return FMaxArgCount;
			}
			set
			{
				FMaxArgCount = value;
			}
		}

	}

	/// <summary>
	/// This is a list of what functions are implemented in FlexCel. This is a convenient way to build a function dropdown in your end user formula editor.
	/// </summary>
	public class TImplementedFunctionList: Hashtable
	{
		/// <summary>
		/// Ids passed to the function lookup when the list is built; each must resolve there or Add
		/// fails on a null entry.
		/// </summary>
		private static readonly int[] FunctionIds =
		{
			0, 169, 1, 4, 5, 31, 32, 115, 116, 112,
			113, 118, 111, 214, 119, 124, 336, 117, 114, 30,
			82, 162, 120, 48, 33, 121, 130, 131, 34, 35,
			36, 37, 38, 13, 14, 359, 6, 7, 8, 9,
			39, 27, 24, 288, 212, 213, 279, 298, 285, 21,
			25, 22, 109, 23, 19, 337, 63, 26, 20, 197,
			184, 276, 299, 344, 148, 342, 343, 15, 16, 17,
			18, 97, 98, 99, 229, 230, 231, 232, 233, 234,
			345, 346, 65, 140, 67, 68, 69, 66, 141, 71,
			72, 73, 74, 221, 261, 2, 3, 126, 127, 128,
			129, 190, 198, 105, 86, 10, 78, 100, 101, 102,
			28, 29, 64, 219, 228, 12, 193, 366, 364, 307,
			308, 125
		};

		/// <summary>
		/// Builds the list with all the functions implemented in FlexCel.
		/// </summary>
		public TImplementedFunctionList()
		{
			foreach (int FunctionId in FunctionIds)
			{
				// The hashtable key is the index of the looked-up entry, so a repeated entry would
				// make Add throw.
				Add(FunctionId);
			}
		}

		private void Add(int i)
		{
			TCellFunctionData d = null;
			d =TXlsFunction.GetXlsFunction(i);
			this.Add(d.Index, new TImplementedFunction(d.Index, d.Name, d.MinArgCount, d.MaxArgCount));
		}
		/// <summary>
		/// Copies the elements of the TImplementedFunctionList to an AImplementedFunction, starting at a particular index. 
		/// </summary>
		/// <param name="array">The one-dimensional AImplementedFunction that is the destination of the specified Dictionary.</param>
		/// <param name="arrayIndex">The zero-based index in array at which copying begins. </param>
		public void CopyTo(TImplementedFunction[] array, int arrayIndex)
		{ 
			// Values come out in hashtable order, not in the order of FunctionIds, and the array
			// needs room for Count entries from arrayIndex.
			base.Values.CopyTo(array, arrayIndex);
		}
	}
}
