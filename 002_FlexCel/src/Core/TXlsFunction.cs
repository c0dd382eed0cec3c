using System;
using NPOI.SS.Formula.Function;

namespace FlexCel.Core
{
	/// <summary>A built-in worksheet function: its index in the file format, name and argument counts.</summary>
	public class TCellFunctionData
	{
		public int Index;
		public string Name;
		public int MinArgCount;
		public int MaxArgCount;

		public TCellFunctionData(int aIndex, string aName, int aMinArgCount, int aMaxArgCount)
		{
			Index = aIndex; Name = aName; MinArgCount = aMinArgCount; MaxArgCount = aMaxArgCount;
		}
	}

	/// <summary>The table of built-in functions, read from NPOI's function registry.</summary>
	public sealed class TXlsFunction
	{
		private TXlsFunction()
		{
		}

		public static TCellFunctionData GetXlsFunction(int index)
		{
			FunctionMetadata fm = FunctionMetadataRegistry.GetFunctionByIndex(index);
			if (fm == null) return null;
			return new TCellFunctionData(fm.Index, fm.Name, fm.MinParams, fm.MaxParams);
		}
	}
}
