/*
 * Evaluates cell references and the reference operators in formulas. Single, area and 3-D
 * reference tokens add the token list's row and column offsets to their relative parts and
 * validate the result with CheckRange. They then either aggregate the cells through f.Agg or
 * return addresses from EvaluateRef. TBaseRefOpToken subclasses pop two operands as address lists,
 * combine them with ManageRange (intersection or bounding box) and aggregate the resulting areas,
 * while TUnionToken merges its two operands. Stored rows and columns are 0-based: they are checked
 * in that form and then converted to 1-based with wrapping.
 */
using System;
using System;
using System.Collections;

namespace FlexCel.Core
{
	#region Base
	internal abstract class TBaseRefToken: TBaseParsedToken
	{
        internal TBaseRefToken(int aArgCount): base(aArgCount)
        {
        }

		/// <summary>
		/// Adds 1 after masking, so a 1-based row wraps into 1..65536: r = 0 gives 65536 and r =
		/// 65537 gives 1. The subtraction binds before the &amp;.
		/// </summary>
		internal static int ConvertToAbsRow(int r)
		{
			return (r - 1 & 65535) + 1;
		}

		/// <summary>
		/// Same wrap for columns, into 1..256: c = 257 gives 1.
		/// </summary>
		internal static int ConvertToAbsCol(int c)
		{
			return (c - 1 & 255) + 1;
		}

		/// <summary>
		/// Takes a 0-based row and column. The sheet must lie in 1..SheetCount; when the token list
		/// is marked Supbook, the row and column bounds are not checked.
		/// </summary>
		internal static bool CheckRange(ExcelFile aXls, TParsedTokenList FTokenList, int aSheetIndex, int aRow, int aCol)
		{
			if (aSheetIndex < 1 || aSheetIndex > aXls.SheetCount) return false;
			if (FTokenList.Supbook) return true;
			if (aRow < 0 || aRow > 65535 || aCol < 0 || aCol > 255) return false;
			return true;
		}
	}
	#endregion

	#region Refs Singles
	internal class TRefToken: TBaseRefToken
    {
		private int vSheetIndex;
		private int vRow;
		private int vCol;
		private bool vRowAbs;
		private bool vColAbs;
		private ExcelFile vXls;



		internal TRefToken(int aRow, int aCol, bool aRowAbs, bool aColAbs, ExcelFile aXls, int aSheetIndex): base(0)
		{
            vRow = aRow;
			vCol = aCol;
			vRowAbs = aRowAbs;
			vColAbs = aColAbs;
			vXls = aXls;
			vSheetIndex = aSheetIndex;
        }

		/// <summary>
		/// A relative row or column adds the list's offset. Example: a relative vRow = 4 with
		/// RowOffset 2 checks 0-based row 6 and aggregates 1-based row 7. The same cell is passed
		/// as both corners.
		/// </summary>
		internal override object Evaluate(TParsedTokenList FTokenList, TBaseAggregate f, TSubTotalInfo STotal)
		{
			int RowOff = 0;
			if (!vRowAbs) 
			{
				RowOff = FTokenList.RowOffset;
			}
			int ColOff = 0;
			if (!vColAbs) 
			{
				ColOff = FTokenList.ColOffset;
			}

			if (!CheckRange(vXls, FTokenList, vSheetIndex, vRow + RowOff, vCol + ColOff)) return TFlxFormulaErrorValue.ErrRef;

			return f.Agg(vXls, vSheetIndex, vSheetIndex, 
				ConvertToAbsRow(vRow + 1 + RowOff), ConvertToAbsCol(vCol + 1+ ColOff),
				ConvertToAbsRow(vRow + 1 + RowOff), ConvertToAbsCol(vCol + 1 + ColOff), STotal);
		}

		internal override object EvaluateRef(TParsedTokenList FTokenList)
		{
			int RowOff = 0;
			if (!vRowAbs) 
			{
				RowOff = FTokenList.RowOffset;
			}
			int ColOff = 0;
			if (!vColAbs) 
			{
				ColOff = FTokenList.ColOffset;
			}

			if (!CheckRange(vXls, FTokenList, vSheetIndex, vRow + RowOff, vCol + ColOff)) return TFlxFormulaErrorValue.ErrRef;

			// Same offsets and check as Evaluate, but returns the 1-based address instead of
			// aggregating.
			return new TAddress(vSheetIndex, ConvertToAbsRow(vRow + 1 + RowOff), ConvertToAbsCol(vCol + 1+ ColOff));
		}
    }

	internal class TAreaToken: TBaseRefToken
	{
		private int vSheetIndex;
		private int vRow1;
		private int vCol1;
		private bool vRow1Abs;
		private bool vCol1Abs;
		private int vRow2;
		private int vCol2;
		private bool vRow2Abs;
		private bool vCol2Abs;
		private ExcelFile vXls;



		internal TAreaToken(int aRow1, int aCol1, bool aRowAbs1, bool aColAbs1, int aRow2, int aCol2, bool aRowAbs2, bool aColAbs2, ExcelFile aXls, int aSheetIndex): base(0)
		{
			vRow1 = aRow1;
			vCol1 = aCol1;
			vRow1Abs = aRowAbs1;
			vCol1Abs = aColAbs1;

			vRow2 = aRow2;
			vCol2 = aCol2;
			vRow2Abs = aRowAbs2;
			vCol2Abs = aColAbs2;

			vXls = aXls;
			vSheetIndex = aSheetIndex;
		}

		/// <summary>
		/// Each corner takes offsets from its own absolute flags, so a corner with an absolute row
		/// keeps it while the other corner's relative row moves. Both corners are checked before
		/// aggregating.
		/// </summary>
		internal override object Evaluate(TParsedTokenList FTokenList, TBaseAggregate f, TSubTotalInfo STotal)
		{
			int Row1Off = 0;
			if (!vRow1Abs) 
			{
				Row1Off = FTokenList.RowOffset;
			}
			int Col1Off = 0;
			if (!vCol1Abs) 
			{
				Col1Off = FTokenList.ColOffset;
			}
			int Row2Off = 0;
			if (!vRow2Abs) 
			{
				Row2Off = FTokenList.RowOffset;
			}
			int Col2Off = 0;
			if (!vCol2Abs) 
			{
				Col2Off = FTokenList.ColOffset;
			}

			if (!CheckRange(vXls, FTokenList, vSheetIndex, vRow1 + Row1Off, vCol1 + Col1Off)) return TFlxFormulaErrorValue.ErrRef;
			if (!CheckRange(vXls, FTokenList, vSheetIndex, vRow2 + Row2Off, vCol2 + Col2Off)) return TFlxFormulaErrorValue.ErrRef;

			return f.Agg(vXls, vSheetIndex, vSheetIndex, 
				ConvertToAbsRow(vRow1 + Row1Off + 1), ConvertToAbsCol(vCol1 + Col1Off + 1),
				ConvertToAbsRow(vRow2 + Row2Off + 1), ConvertToAbsCol(vCol2 + Col2Off + 1), STotal);
		}

		/// <summary>
		/// Returns a two-element TAddress array, first corner then second, without reordering them.
		/// </summary>
		internal override object EvaluateRef(TParsedTokenList FTokenList)
		{
			int Row1Off = 0;
			if (!vRow1Abs) 
			{
				Row1Off = FTokenList.RowOffset;
			}
			int Col1Off = 0;
			if (!vCol1Abs) 
			{
				Col1Off = FTokenList.ColOffset;
			}
			int Row2Off = 0;
			if (!vRow2Abs) 
			{
				Row2Off = FTokenList.RowOffset;
			}
			int Col2Off = 0;
			if (!vCol2Abs) 
			{
				Col2Off = FTokenList.ColOffset;
			}

			if (!CheckRange(vXls, FTokenList, vSheetIndex, vRow1 + Row1Off, vCol1 + Col1Off)) return TFlxFormulaErrorValue.ErrRef;
			if (!CheckRange(vXls, FTokenList, vSheetIndex, vRow2 + Row2Off, vCol2 + Col2Off)) return TFlxFormulaErrorValue.ErrRef;

			TAddress[] Addresses = new TAddress[2];
			Addresses[0] = new TAddress(vSheetIndex, ConvertToAbsRow(vRow1 + 1 + Row1Off), ConvertToAbsCol(vCol1 + 1 + Col1Off));
			Addresses[1] = new TAddress(vSheetIndex, ConvertToAbsRow(vRow2 + 1 + Row2Off), ConvertToAbsCol(vCol2 + 1 + Col2Off));
			return Addresses; 
		}
	}

	internal class TRef3dToken: TBaseRefToken
	{
		/// <summary>
		/// Sheet span; equal values mean a single sheet. vSheetIndex is compared with them to
		/// decide whether offsets apply.
		/// </summary>
		private int vSheetFirst;
		private int vSheetLast;
		private int vRow;
		private int vCol;
		private bool vRowAbs;
		private bool vColAbs;
		private ExcelFile vXls;
		private int vSheetIndex;

		/// <summary>
		/// Chains with sheets 1 and 1, which GetSheetIndex then overwrites through its out
		/// parameters.
		/// </summary>
		internal TRef3dToken(string aExternSheet, int aRow, int aCol, bool aRowAbs, bool aColAbs, ExcelFile aXls, int aSheetIndex): this(1, 1, aRow, aCol, aRowAbs, aColAbs, aXls, aSheetIndex)
		{
			TCellAddress.GetSheetIndex(aXls, aExternSheet, out vSheetFirst, out vSheetLast);
		}

		internal TRef3dToken(int aSheet1, int aSheet2, int aRow, int aCol, bool aRowAbs, bool aColAbs, ExcelFile aXls, int aSheetIndex): base(0)
		{
			vSheetFirst = aSheet1;
			vSheetLast = aSheet2;
			vRow = aRow;
			vCol = aCol;
			vRowAbs = aRowAbs;
			vColAbs = aColAbs;
			vXls = aXls;
			vSheetIndex = aSheetIndex;
		}

		internal override object Evaluate(TParsedTokenList FTokenList, TBaseAggregate f, TSubTotalInfo STotal)
		{
			int RowOff = 0;
			// Offsets apply only when the reference covers a single sheet equal to vSheetIndex;
			// references into another sheet or across several sheets keep their stored row and
			// column.
			if (!vRowAbs && (vSheetIndex == vSheetFirst && vSheetFirst == vSheetLast)) 
			{
				RowOff = FTokenList.RowOffset;
			}
			int ColOff = 0;
			if (!vColAbs && (vSheetIndex == vSheetFirst && vSheetFirst == vSheetLast)) 
			{
				ColOff = FTokenList.ColOffset;
			}

			// The cell must be valid on both the first and the last sheet.
			if (!CheckRange(vXls, FTokenList, vSheetFirst, vRow + RowOff, vCol + ColOff)) return TFlxFormulaErrorValue.ErrRef;
			if (!CheckRange(vXls, FTokenList, vSheetLast, vRow + RowOff, vCol + ColOff)) return TFlxFormulaErrorValue.ErrRef;

			return f.Agg(vXls, vSheetFirst, vSheetLast, 
				ConvertToAbsRow(vRow + RowOff + 1), ConvertToAbsCol(vCol + ColOff + 1),
				ConvertToAbsRow(vRow + RowOff + 1), ConvertToAbsCol(vCol + ColOff + 1), STotal);
		}

		internal override object EvaluateRef(TParsedTokenList FTokenList)
		{
			int RowOff = 0;
			if (!vRowAbs && (vSheetIndex == vSheetFirst && vSheetFirst == vSheetLast)) 
			{
				RowOff = FTokenList.RowOffset;
			}
			int ColOff = 0;
			if (!vColAbs && (vSheetIndex == vSheetFirst && vSheetFirst == vSheetLast)) 
			{
				ColOff = FTokenList.ColOffset;
			}

			if (!CheckRange(vXls, FTokenList, vSheetFirst, vRow + RowOff, vCol + ColOff)) return TFlxFormulaErrorValue.ErrRef;
			if (!CheckRange(vXls, FTokenList, vSheetLast, vRow + RowOff, vCol + ColOff)) return TFlxFormulaErrorValue.ErrRef;

			// A single sheet yields one TAddress; a span yields a pair holding the same cell on
			// the first and last sheets.
			if (vSheetFirst == vSheetLast) return new TAddress(vSheetFirst, ConvertToAbsRow(vRow + 1 + RowOff), ConvertToAbsCol(vCol + 1+ ColOff));
			TAddress[] Addresses = new TAddress[2];
			Addresses[0] = new TAddress(vSheetFirst, ConvertToAbsRow(vRow + 1 + RowOff), ConvertToAbsCol(vCol + 1+ ColOff));
			Addresses[1] = new TAddress(vSheetLast, ConvertToAbsRow(vRow + 1 + RowOff), ConvertToAbsCol(vCol + 1+ ColOff));
			return Addresses; 
		}
	}

	internal class T3dAreaToken: TBaseRefToken //For Instance, Sheet1:Sheet2!R1C1:R2C2
	{
		private int vSheetFirst;
		private int vSheetLast;
		private int vRow1;
		private int vCol1;
		private bool vRow1Abs;
		private bool vCol1Abs;
		private int vRow2;
		private int vCol2;
		private bool vRow2Abs;
		private bool vCol2Abs;
		private ExcelFile vXls;
		private int vSheetIndex;
		
		internal T3dAreaToken(string aExternSheet, int aRow1, int aCol1, bool aRowAbs1, bool aColAbs1, int aRow2, int aCol2, bool aRowAbs2, bool aColAbs2, ExcelFile aXls, int aSheetIndex): this(1, 1, aRow1, aCol1, aRowAbs1, aColAbs1, aRow2, aCol2, aRowAbs2, aColAbs2, aXls, aSheetIndex)
		{
			TCellAddress.GetSheetIndex(aXls, aExternSheet, out vSheetFirst, out vSheetLast);
		}
		

		internal T3dAreaToken(int aSheet1, int aSheet2, int aRow1, int aCol1, bool aRowAbs1, bool aColAbs1, int aRow2, int aCol2, bool aRowAbs2, bool aColAbs2, ExcelFile aXls, int aSheetIndex): base(0)
		{
			vSheetFirst = aSheet1;
			vSheetLast = aSheet2;
			vRow1 = aRow1;
			vCol1 = aCol1;
			vRow1Abs = aRowAbs1;
			vCol1Abs = aColAbs1;

			vRow2 = aRow2;
			vCol2 = aCol2;
			vRow2Abs = aRowAbs2;
			vCol2Abs = aColAbs2;

			vXls = aXls;
			vSheetIndex = aSheetIndex;
		}


		internal override object Evaluate(TParsedTokenList FTokenList, TBaseAggregate f, TSubTotalInfo STotal)
		{
			int Row1Off = 0;
			// The first corner's offsets depend on vSheetIndex matching the first sheet, the
			// second corner's on it matching the last sheet.
			if (!vRow1Abs && vSheetIndex == vSheetFirst) 
			{
				Row1Off = FTokenList.RowOffset;
			}
			int Col1Off = 0;
			if (!vCol1Abs && vSheetIndex == vSheetFirst) 
			{
				Col1Off = FTokenList.ColOffset;
			}
			int Row2Off = 0;
			if (!vRow2Abs && vSheetIndex == vSheetLast) 
			{
				Row2Off = FTokenList.RowOffset;
			}
			int Col2Off = 0;
			if (!vCol2Abs && vSheetIndex == vSheetLast) 
			{
				Col2Off = FTokenList.ColOffset;
			}

			// Corner 1 is checked against the first sheet and corner 2 against the last.
			if (!CheckRange(vXls, FTokenList, vSheetFirst, vRow1 + Row1Off, vCol1 + Col1Off)) return TFlxFormulaErrorValue.ErrRef;
			if (!CheckRange(vXls, FTokenList, vSheetLast, vRow2 + Row2Off, vCol2 + Col2Off)) return TFlxFormulaErrorValue.ErrRef;

			return f.Agg(vXls, vSheetFirst, vSheetLast, 
				ConvertToAbsRow(vRow1 + Row1Off + 1), ConvertToAbsCol(vCol1 + Col1Off + 1),
				ConvertToAbsRow(vRow2 + Row2Off + 1), ConvertToAbsCol(vCol2 + Col2Off + 1), STotal);
		}

		internal override object EvaluateRef(TParsedTokenList FTokenList)
		{
			int Row1Off = 0;
			if (!vRow1Abs && vSheetIndex == vSheetFirst) 
			{
				Row1Off = FTokenList.RowOffset;
			}
			int Col1Off = 0;
			if (!vCol1Abs && vSheetIndex == vSheetFirst) 
			{
				Col1Off = FTokenList.ColOffset;
			}
			int Row2Off = 0;
			if (!vRow2Abs && vSheetIndex == vSheetLast) 
			{
				Row2Off = FTokenList.RowOffset;
			}
			int Col2Off = 0;
			if (!vCol2Abs && vSheetIndex == vSheetLast) 
			{
				Col2Off = FTokenList.ColOffset;
			}

			if (!CheckRange(vXls, FTokenList, vSheetFirst, vRow1 + Row1Off, vCol1 + Col1Off)) return TFlxFormulaErrorValue.ErrRef;
			if (!CheckRange(vXls, FTokenList, vSheetLast, vRow2 + Row2Off, vCol2 + Col2Off)) return TFlxFormulaErrorValue.ErrRef;


			TAddress[] Addresses = new TAddress[2];
			Addresses[0] = new TAddress(vSheetFirst, ConvertToAbsRow(vRow1 + 1 + Row1Off), ConvertToAbsCol(vCol1 + 1+ Col1Off));
			Addresses[1] = new TAddress(vSheetLast, ConvertToAbsRow(vRow2 + 1 + Row2Off), ConvertToAbsCol(vCol2 + 1+ Col2Off));
			return Addresses; 
		}

	}

	#endregion Refs

	#region Ref Operations
	#region Base
	internal abstract class TBaseRefOpToken: TBaseParsedToken
	{
		/// <summary>
		/// Workbook passed to f.Agg for every area.
		/// </summary>
		private ExcelFile vXls;

        internal TBaseRefOpToken(ExcelFile aXls): base(2)
        {
			vXls = aXls;
        }

		/// <summary>
		/// Combines the two operands' area lists into a TAddress pair, a TAddressList or an error
		/// value.
		/// </summary>
		protected abstract object ManageRange(TAddressList adr1, TAddressList adr2);

		internal override object Evaluate(TParsedTokenList FTokenList, TBaseAggregate f, TSubTotalInfo STotal)
		{
			// Reference operators work on addresses, so Evaluate resolves them through EvaluateRef
			// first and only then aggregates.
			object RefEval = EvaluateRef(FTokenList);
			
			if (RefEval is TFlxFormulaErrorValue) return RefEval;
			TAddress[] adr = RefEval as TAddress[];
			// A single area is aggregated on its first corner's sheet.
			if (adr != null) return  f.Agg(vXls, adr[0].Sheet, adr[0].Sheet, adr[0].Row, adr[0].Col, adr[1].Row, adr[1].Col, STotal);

			TAddressList adrl = RefEval as TAddressList;
			if (adrl != null)
			{
				// Several areas are aggregated one by one and merged with f.AggValues; an error
				// from one area is returned before the next area is read.
				object o = null;
				for (int j = 0; j < adrl.Count; j++)
				{
					if (o is TFlxFormulaErrorValue) return o;
					adr = (TAddress[])adrl[j];
					o = f.AggValues(o, f.Agg(vXls, adr[0].Sheet, adr[1].Sheet, adr[0].Row, adr[0].Col, adr[1].Row, adr[1].Col, STotal));
				}
				return o;
			}
			else return TFlxFormulaErrorValue.ErrRef;
		}

		internal override object EvaluateRef(TParsedTokenList FTokenList)
		{
			TAddressList Range1;
			object[,] ArrRange;
			// Pops the first operand as an address list; the array output is not used, and a
			// non-null return is an error that is passed on.
			object Err = GetRangeOrArray(FTokenList, out Range1, out ArrRange, false);
			if (Err != null) return Err;

			TAddressList Range2;
			Err = GetRangeOrArray(FTokenList, out Range2, out ArrRange, false);
			if (Err != null) return Err;

			return ManageRange(Range1, Range2);
		}
	}
	#endregion

	#region Ref Types
	internal class TISectToken: TBaseRefOpToken 
	{
		internal TISectToken(ExcelFile aXls): base(aXls)
		{
		}

		/// <summary>
		/// Intersects every area of one operand with every area of the other. No overlap gives
		/// #NULL!, one overlap gives a single TAddress pair, and several give a TAddressList.
		/// </summary>
		protected override object ManageRange(TAddressList adr1, TAddressList adr2)
		{			
			ArrayList adrs = new ArrayList();
			for (int i = 0; i < adr1.Count; i++)
			{
				for (int j = 0; j < adr2.Count; j++)
				{
					TAddress[] colIntersect = IntersectRanges(adr1[i], adr2[j]);
					if (colIntersect != null) adrs.Add(colIntersect);
				}

			}
			if (adrs.Count == 0) return TFlxFormulaErrorValue.ErrNull;
			if (adrs.Count == 1) return (TAddress[])adrs[0];
			return new TAddressList(adrs);
		}

		/// <summary>
		/// Returns null when either area spans several sheets, when the two areas are on different
		/// sheets, or when they don't overlap.
		/// </summary>
		protected static TAddress[] IntersectRanges(TAddress[] c1, TAddress[] c2)
		{
			if (c1[0].Sheet != c1[1].Sheet) return null;
			if (c2[0].Sheet != c1[1].Sheet) return null;
			if (c1[0].Sheet != c2[0].Sheet) return null;

			// Start is the larger of the two top-left bounds and end the smaller of the two
			// bottom-right bounds, so corners may come in any order. Example: rows and columns
			// 1..3 with 2..5 give 2..3 on both axes; rows 1..2 with 5..5 give start 5 > end 2, so
			// null.
			TAddress[] colIntersect = new TAddress[2] { new TAddress(c1[0].Sheet, Math.Max(Math.Min(c1[0].Row, c1[1].Row), Math.Min(c2[0].Row, c2[1].Row)), 
				Math.Max(Math.Min(c1[0].Col, c1[1].Col), Math.Min(c2[0].Col, c2[1].Col))),
				new TAddress(c1[0].Sheet, Math.Min(Math.Max(c1[0].Row, c1[1].Row), Math.Max(c2[0].Row, c2[1].Row)), 
					Math.Min(Math.Max(c1[0].Col, c1[1].Col), Math.Max(c2[0].Col, c2[1].Col)))};

			if (colIntersect[0].Col > colIntersect[1].Col || colIntersect[0].Row > colIntersect[1].Row) return null;
			return colIntersect;
		}
	}

	internal class TRangeToken: TBaseRefOpToken //For Instance, A1:B2
	{
		internal TRangeToken(ExcelFile aXls): base(aXls)
		{
		}

		/// <summary>
		/// Folds all areas of both operands into one bounding box, starting from the first area of
		/// adr1. Any area on another sheet or spanning sheets gives #REF!. Example: A1:B2 with D4
		/// gives A1:D4.
		/// </summary>
		protected override object ManageRange(TAddressList adr1, TAddressList adr2)
		{
			TAddress[] colExpande = adr1[0];
			for (int i = 1; i < adr1.Count; i++)
			{
				colExpande = ExpandRanges(colExpande, adr1[i]);
				if (colExpande == null) return TFlxFormulaErrorValue.ErrRef;
			}

			for (int j = 0; j < adr2.Count; j++)
			{
				colExpande = ExpandRanges(colExpande, adr2[j]);
				if (colExpande == null) return TFlxFormulaErrorValue.ErrRef;
			}

			return colExpande;
		}

		/// <summary>
		/// Areas that span several sheets or sit on different sheets return null. The caller then
		/// returns #REF!.
		/// </summary>
		protected static TAddress[] ExpandRanges(TAddress[] c1, TAddress[] c2)
		{
			if (c1[0].Sheet != c1[1].Sheet) return null;
			if (c2[0].Sheet != c1[1].Sheet) return null;
			if (c1[0].Sheet != c2[0].Sheet) return null;

			// Bounding box: from the smallest row and column of all four corners to the largest.
			TAddress[] colExpande = new TAddress[2] { new TAddress(c1[0].Sheet, Math.Min(Math.Min(c1[0].Row, c1[1].Row), Math.Min(c2[0].Row, c2[1].Row)), 
														Math.Min(Math.Min(c1[0].Col, c1[1].Col), Math.Min(c2[0].Col, c2[1].Col))),
												new TAddress(c1[0].Sheet, Math.Max(Math.Max(c1[0].Row, c1[1].Row), Math.Max(c2[0].Row, c2[1].Row)), 
													Math.Max(Math.Max(c1[0].Col, c1[1].Col), Math.Max(c2[0].Col, c2[1].Col)))};

			if (colExpande[0].Col > colExpande[1].Col || colExpande[0].Row > colExpande[1].Row) return null;
			return colExpande;
		}
	}

	internal class TUnionToken: TBaseParsedToken 
	{
		internal static readonly TUnionToken Instance = new TUnionToken();

		private TUnionToken(): base(2)
		{
		}

		#region Overrides
		/// <summary>
		/// Value form: both operands are evaluated with the caller's aggregate and merged by
		/// f.AggValues.
		/// </summary>
		internal override object Evaluate(TParsedTokenList FTokenList, TBaseAggregate f, TSubTotalInfo STotal)
		{
			object arg1Obj = FTokenList.Evaluate(f, STotal);
			if (arg1Obj is TFlxFormulaErrorValue) return arg1Obj;

			Object arg2Obj = FTokenList.Evaluate(f, STotal);
			if (arg2Obj is TFlxFormulaErrorValue) return arg2Obj;

			return f.AggValues(arg1Obj, arg2Obj);
		}


		/// <summary>
		/// Reference form: Add is called on the first operand's list with the second one, and that
		/// same list is returned.
		/// </summary>
		internal override object EvaluateRef(TParsedTokenList FTokenList)
		{
			TAddressList Range1;
			object[,] ArrRange;
			object Err = GetRangeOrArray(FTokenList, out Range1, out ArrRange, false);
			if (Err != null) return Err;

			TAddressList Range2;
			Err = GetRangeOrArray(FTokenList, out Range2, out ArrRange, false);
			if (Err != null) return Err;

			Range1.Add(Range2);

			return Range1;
		}
		#endregion

	}
	#endregion

	#endregion
}
