/*
 * Evaluates a two-operand statistic. Each operand is fetched as an array, and a lone number is
 * wrapped as a one-by-one array. The result is the figure from DoStatsStDev divided by the Sum1
 * figure from DoStatsAvgSumCount. Any error value from either helper is returned as the result.
 */
using System;

namespace FlexCel.Core
{
	#region Covar
	/// <summary>
	/// This class implements the fomula COVAR(array1, array2) 
	/// </summary>
	internal sealed class TCoVarToken: TStatToken
	{
		private TCoVarToken()
			:base(2)
		{
		}

		internal override Object Evaluate(TParsedTokenList FTokenList, TBaseAggregate f, TSubTotalInfo STotal)
		{
			// The two identical calls yield the two operands in turn; a value that is neither an
			// array nor a double leaves its list null.
			object o = FTokenList.DoBinaryAggregate(TArrayAggregate.NotAgg, STotal);
			object[,] RefList1 = o as object[,];
			object p = FTokenList.DoBinaryAggregate(TArrayAggregate.NotAgg, STotal);		
			object[,] RefList2 = p as object[,];
			
			// A scalar such as 5.0 becomes a 1x1 array, so the array helpers below can treat it
			// like a one-cell range.
			if (o is double) 
			{ 
				RefList1 = new object[1,1];
				RefList1[0,0] = o;
			}

			if (p is double) 
			{ 
				RefList2 = new object[1,1];
				RefList2[0,0] = p;
			}

			if (RefList1 == null || RefList2 == null) return TFlxFormulaErrorValue.ErrValue;	
			
			object StDev1 = null;
			double Sum1, Avg1, Avg2, dStDev1;
			// The index arguments passed to both helpers differ depending on whether the two
			// arrays have the same number of rows.
			if (RefList1.GetLength(0) != RefList2.GetLength(0)) 
			{
				object Err = DoStatsAvgSumCount(RefList1, RefList2, out Sum1, out Avg1, out Avg2, 0, 1, 1, 0);
				if (Err != null) return Err;

				StDev1 = DoStatsStDev(RefList1, RefList2, Avg1, Avg2, 0, 1, 1, 0);
				if (StDev1 is TFlxFormulaErrorValue) return StDev1;
				if (!(StDev1 is  double)) return TFlxFormulaErrorValue.ErrNA;
			}
			else
			{
				object Err = DoStatsAvgSumCount(RefList1, RefList2, out Sum1, out Avg1, out Avg2, 0, 0, 1, 1);
				if (Err != null) return Err;

				StDev1 = DoStatsStDev(RefList1, RefList2, Avg1, Avg2, 0, 0, 1, 1);
				if (StDev1 is TFlxFormulaErrorValue) return StDev1;
				if (!(StDev1 is  double)) return TFlxFormulaErrorValue.ErrNA;
			}

			// A Sum1 of zero or less gives a division-by-zero error instead of dividing.
			if (Sum1 <= 0) return TFlxFormulaErrorValue.ErrDiv0;

			return ((double)StDev1/Sum1);
		}


		internal static readonly TCoVarToken NotAgg = new TCoVarToken();
	}
	#endregion
}
