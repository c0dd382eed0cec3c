/*
 * Evaluates a two-operand statistic: the figure from DoStatsStDev divided by the square root of
 * the product of two deviation figures, all computed from the same arrays and averages. Operands
 * that are not arrays give a division-by-zero error, and error values from the helpers are
 * returned unchanged.
 */
using System;

namespace FlexCel.Core
{
	#region Correl 
	internal sealed class TCorrelToken: TStatToken
	{
		private TCorrelToken()
			:base(2)
		{
		}

		internal override Object Evaluate(TParsedTokenList FTokenList, TBaseAggregate f, TSubTotalInfo STotal)
		{
			object o = FTokenList.DoBinaryAggregate(TArrayAggregate.NotAgg, STotal);
			object[,] RefList1 = o as object[,];
			object p = FTokenList.DoBinaryAggregate(TArrayAggregate.NotAgg, STotal);		
			object[,] RefList2 = p as object[,];
			// Scalar operands are not wrapped here, so a lone number ends up returning this error.
			if (RefList1 == null || RefList2 == null) return TFlxFormulaErrorValue.ErrDiv0;	
			
			object StDev1 = null;
			double Sum1, Avg1, Avg2, dStDev1, dStDev2;
			if (RefList1.GetLength(0) != RefList2.GetLength(0)) 
			{
				object Err = DoStatsAvgSumCount(RefList1, RefList2, out Sum1, out Avg1, out Avg2, 0, 1, 1, 0);
				if (Err != null) return Err;
				
				// This overload supplies the two deviation figures for the denominator; the call
				// after it supplies the numerator.
				Err = DoStatsStDev(RefList1, RefList2, Avg1, Avg2, out dStDev1, out dStDev2, 0, 1, 1, 0);
				if (Err != null) return Err;

				StDev1 = DoStatsStDev(RefList1, RefList2, Avg1, Avg2, 0, 1, 1, 0);
				if (StDev1 is TFlxFormulaErrorValue) return StDev1;
				if (!(StDev1 is  double)) return TFlxFormulaErrorValue.ErrNA;
			}
			else
			{
				object Err = DoStatsAvgSumCount(RefList1, RefList2, out Sum1, out Avg1, out Avg2, 0, 0, 1, 1);
				if (Err != null) return Err;
				
				Err = DoStatsStDev(RefList1, RefList2, Avg1, Avg2, out dStDev1, out dStDev2, 0, 0, 1, 1);
				if (Err != null) return Err;

				StDev1 = DoStatsStDev(RefList1, RefList2, Avg1, Avg2, 0, 0, 1, 1);
				if (StDev1 is TFlxFormulaErrorValue) return StDev1;
				if (!(StDev1 is  double)) return TFlxFormulaErrorValue.ErrNA;
			}

			// A deviation figure of zero or below would make the square root zero or undefined, so
			// an error is returned first.
			if (dStDev1 <= 0 || dStDev2 <= 0) return TFlxFormulaErrorValue.ErrDiv0;

			// Example: a numerator of 6 with deviation figures 4 and 9 gives 6 / sqrt(36) = 1.
			return ((double)StDev1/System.Math.Sqrt(dStDev1*dStDev2));
		}


		internal static readonly TCorrelToken NotAgg = new TCorrelToken();
	}
	#endregion
}
