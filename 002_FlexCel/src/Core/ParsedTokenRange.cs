/*
 * Provides formula tokens that fold a variable number of arguments into one number.
 * TRangeParsedToken.Evaluate pops each argument and reduces arrays with the supplied aggregate. It
 * passes every numeric value to EvalOne, which TSumToken and TMinToken override.
 * EvaluateWithErrorsAndEmpty instead keeps a running sum and count and serves the average and
 * count tokens. TAverageValue carries a partial sum and count from an aggregate into that loop,
 * and TUnsupportedToken always yields #N/A.
 */
namespace FlexCel.Core
{
	#region TUnsupportedToken
	internal sealed class TUnsupportedToken: TBaseParsedToken
	{
		internal TUnsupportedToken(int aArgCount): base(aArgCount)
		{
		}

		internal override object Evaluate(TParsedTokenList FTokenList, TBaseAggregate f, TSubTotalInfo STotal)
		{
			return TFlxFormulaErrorValue.ErrNA;
		}
	}
	#endregion

	#region TBaseRangeToken
	internal class TRangeParsedToken: TBaseParsedToken
	{
		/// <summary>
		/// First argument folded; the loops pop FArgCount - FStartArg values, one per iteration,
		/// and every subclass here passes 0.
		/// </summary>
		protected int FStartArg;

        internal TRangeParsedToken(int ArgCount, int StartArg): base(ArgCount)
        {
            FStartArg = StartArg;
        }


		internal override object Evaluate(TParsedTokenList FTokenList, TBaseAggregate f, TSubTotalInfo STotal)
		{
            // Starts at 0, which is also the result when no argument yields a number.
            double Result = 0;
            for (int i = FStartArg; i < FArgCount; i++)
			{
				object arg1 = FTokenList.Evaluate(f, STotal);
				object[,] ar = arg1 as object[,];
				if (ar != null) arg1 = f.AggArray(ar);

				// After conversion, booleans count as 1 or 0, an error ends the evaluation, and
				// any other non-double value is skipped.
				arg1 = TExcelTypes.ConvertToAllowedObject(arg1);
				if (arg1 is TFlxFormulaErrorValue) return arg1;
				if (arg1 is bool) if ((bool)arg1) arg1 = 1.0; else arg1 = 0.0;
				if (arg1 is double) EvalOne((double)arg1, ref Result);
			}

			return Result;
		}

		/// <summary>
		/// With ReturnErrors set it counts, ignores errors and returns the count as a double;
		/// otherwise it averages and returns the first error found. CountEmpty makes every non-null
		/// converted value count, not only doubles.
		/// </summary>
		internal object EvaluateWithErrorsAndEmpty(TParsedTokenList FTokenList, TBaseAggregate f, TSubTotalInfo STotal, bool ReturnErrors, bool CountEmpty)
		{
			int Count = 0;
			double Result = 0;
			for (int i = FStartArg; i < FArgCount; i++)
			{
				object arg1 = FTokenList.Evaluate(f, STotal);
				if (!ReturnErrors && arg1 is TFlxFormulaErrorValue) return arg1;

				object[,] ar = arg1 as object[,];
				if (ar != null) arg1 = f.AggArray(ar);
				if (!ReturnErrors && arg1 is TFlxFormulaErrorValue) return arg1;

				// A TAverageValue from an aggregate already holds a sum and a count, which are
				// merged as they are.
				TAverageValue ArgAvg = arg1 as TAverageValue;
				if (ArgAvg != null) 
				{
					if (!ReturnErrors && ArgAvg.Error) return ArgAvg.ErrorValue;
					Result += ArgAvg.Sum;
					Count += ArgAvg.ValueCount;
				}
				else
				{
					arg1 = TExcelTypes.ConvertToAllowedObject(arg1);
					if (CountEmpty && arg1 != null) Count++;
					else if (arg1 is double) 
					{
						Result = Result + (double)arg1;
						Count++;
					}
				}
			}

			if (ReturnErrors) return (double)Count;
			// Averaging with nothing numeric gives #DIV/0!. Example: values 2, 4 and a text value
			// give Result 6 and Count 2, so the average is 3.
			if (Count == 0) return TFlxFormulaErrorValue.ErrDiv0;
			return Result / Count;
		}

		/// <summary>
		/// Default does nothing, so a plain TRangeParsedToken evaluates to 0.
		/// </summary>
		internal virtual void EvalOne(double d, ref double Result){}
    }


	/// <summary>
	/// Partial sum and count for averaging; Error and ErrorValue let an aggregate report an error,
	/// which EvaluateWithErrorsAndEmpty returns in averaging mode.
	/// </summary>
	internal class TAverageValue
	{
		internal double Sum;
		internal int ValueCount;
		internal bool Error;
		internal TFlxFormulaErrorValue ErrorValue;

		internal TAverageValue(double aSum, int aValueCount)
		{
			Sum = aSum;
			ValueCount = aValueCount;
			Error = false;
		}

		/// <summary>
		/// Returns a new instance and leaves this one unchanged; a value that cannot be converted
		/// to double gives #VALUE!.
		/// </summary>
		internal object AddPass1(object o)
		{
			TAverageValue avg = o as TAverageValue;
			if (avg != null) return new TAverageValue(Sum + avg.Sum, ValueCount + avg.ValueCount);
			
			double d;
			if (!TBaseParsedToken.ConvertObjectToDouble(o, out d)) return TFlxFormulaErrorValue.ErrValue;
			return new TAverageValue(Sum + d, ValueCount + 1);
			
		}

		/// <summary>
		/// Accumulates squared deviations from avg: d = 5 with avg = 3 adds 4. A TAverageValue
		/// argument is merged by adding its Sum unchanged.
		/// </summary>
		internal object AddPass2(object o, double avg)
		{
			TAverageValue a = o as TAverageValue;
			if (a != null) return new TAverageValue(Sum + a.Sum, ValueCount + a.ValueCount);
			
			double d;
			if (!TBaseParsedToken.ConvertObjectToDouble(o, out d)) return TFlxFormulaErrorValue.ErrValue;
			return new TAverageValue(Sum + (d - avg) * (d - avg), ValueCount + 1);

		}
	}

	#endregion

	#region TAverageToken
	internal class TAverageToken: TRangeParsedToken
	{
		#region Constructors
		internal TAverageToken(int ArgCount): base(ArgCount, 0)
		{
		}

		#endregion

		#region Overrides
		internal override object Evaluate(TParsedTokenList FTokenList, TBaseAggregate f, TSubTotalInfo STotal) 
		{
			return EvaluateWithErrorsAndEmpty(FTokenList, TAverageAggregate.Instance, STotal, false, false);
		}

		#endregion
	}
	#endregion

	#region TSumToken
	internal class TSumToken: TRangeParsedToken
	{
		#region Constructors
		internal TSumToken(int ArgCount): base(ArgCount, 0)
		{
		}

		#endregion

		#region Overrides
		internal override object Evaluate(TParsedTokenList FTokenList, TBaseAggregate f, TSubTotalInfo STotal)
		{
			return base.Evaluate(FTokenList, TSumAggregate.Instance, STotal);
		}

		internal override void EvalOne(double d, ref double Result)
		{
			Result = Result + d;
		}
		#endregion
	}
	#endregion

	#region TCountToken
	internal class TCountToken: TRangeParsedToken
	{
		#region Constructors
		internal TCountToken(int ArgCount): base(ArgCount, 0)
		{
		}

		#endregion

		#region Overrides
		internal override object Evaluate(TParsedTokenList FTokenList, TBaseAggregate f, TSubTotalInfo STotal)
		{
			// Counting mode without CountEmpty, so only doubles and aggregate value counts are
			// counted.
			return EvaluateWithErrorsAndEmpty(FTokenList, TCountAggregate.Instance, STotal, true, false);
		}
		#endregion
	}
	#endregion

	#region TCountAToken
	internal class TCountAToken: TRangeParsedToken
	{
		#region Constructors
		internal TCountAToken(int ArgCount): base(ArgCount, 0)
		{
		}

		#endregion

		#region Overrides
		internal override object Evaluate(TParsedTokenList FTokenList, TBaseAggregate f, TSubTotalInfo STotal)
		{
			return EvaluateWithErrorsAndEmpty(FTokenList, TCountAAggregate.Instance, STotal, true, true);
		}
		#endregion
	}
	#endregion


	#region TMinToken
	internal class TMinToken: TRangeParsedToken
	{
		/// <summary>
		/// True until the first value is seen; Evaluate sets it on each call, and the instance
		/// keeps it between EvalOne calls.
		/// </summary>
		bool MinInit;
		#region Constructors
		internal TMinToken(int ArgCount): base(ArgCount, 0)
		{
		}
		#endregion

		#region Overrides
		internal override void EvalOne(double d, ref double Result)
		{
			// The first value always replaces the starting 0, so MIN(5, 7) gives 5 rather than 0;
			// with no numbers the result stays 0.
			if (MinInit || d < Result) Result = d;
			MinInit = false;

		}

		internal override object Evaluate(TParsedTokenList FTokenList, TBaseAggregate f, TSubTotalInfo STotal) 
		{
			MinInit = true;
			return base.Evaluate(FTokenList, TMinAggregate.Instance, STotal);
		}
		#endregion
	}
	#endregion
}
