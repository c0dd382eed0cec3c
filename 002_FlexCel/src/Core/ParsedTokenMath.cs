/*
 * Evaluates the arithmetic operators and string concatenation. TBaseArithOpToken.Evaluate pops one
 * or two operands with the array aggregate and returns the first error it finds. It converts
 * values to double and either calls Op directly or, when an array is involved, broadcasts through
 * MathRanges. Subclasses are singletons that only define Op. As with concatenation, the first
 * value popped is the right-hand operand, so Op receives (right, left).
 */
using System;

namespace FlexCel.Core
{
	#region TBaseArithOpToken
	internal abstract class TBaseArithOpToken: TBaseParsedToken
	{


		#region Abstract Methods
		/// <summary>
		/// a1 is the first value popped; unary tokens receive the same value in both parameters.
		/// May return an error value instead of a double, which MathRanges then stores in that
		/// cell.
		/// </summary>
		protected abstract object Op(double a1, double a2);

		#endregion

        #region Constructors
        internal TBaseArithOpToken(int aArgCount): base(aArgCount)
        {
        }
        #endregion

        #region Privates

		/// <summary>
		/// Same-shaped operands are combined cell by cell into Arg1, and Arg1 itself is returned;
		/// otherwise a new broadcast array is built.
		/// </summary>
		private object MathRanges(object[,] Arg1, object[,] Arg2) //arrays are never empty.
		{
			if (Arg1.GetLength(0) == Arg2.GetLength(0) && Arg1.GetLength(1) == Arg2.GetLength(1))
			{
				for (int i = 0; i < Arg1.GetLength(0); i++)
				{
					for (int j = 0; j < Arg1.GetLength(1); j++)
					{
						double v1 = ConvertObjectToDouble(Arg1[i, j]);
						double v2 = ConvertObjectToDouble(Arg2[i, j]);
						Arg1[i, j] = Op(v1, v2);
					}
				}
			}
			else
			{
				// Shapes must match on each dimension unless one side has length 1. Example: a 2x2
				// array plus a wrapped scalar (1x1) gives 2x2 with the scalar reused in every
				// cell; 2x3 with 3x3 gives #N/A.
				if ((Arg1.GetLength(0) != Arg2.GetLength(0)) && (Arg1.GetLength(0) != 1) && (Arg2.GetLength(0) != 1)) return TFlxFormulaErrorValue.ErrNA;
				if ((Arg1.GetLength(1) != Arg2.GetLength(1)) && (Arg1.GetLength(1) != 1) && (Arg2.GetLength(1) != 1)) return TFlxFormulaErrorValue.ErrNA;

				int r = Math.Max(Arg1.GetLength(0), Arg2.GetLength(0));
				int c = Math.Max(Arg1.GetLength(1), Arg2.GetLength(1));
				object[,] Res = new object[r, c];
				for (int i = 0; i < r; i++)
				{
					int irow = 0;
					if (Arg1.GetLength(0) > 1) irow = i;
					int irow2 = 0;
					if (Arg2.GetLength(0) > 1) irow2 = i;
					for (int j = 0; j < c; j++)
					{
						int icol = 0;
						if (Arg1.GetLength(1) > 1) icol = j;
						int icol2 = 0;
						if (Arg2.GetLength(1) > 1) icol2 = j;

						double v1 = ConvertObjectToDouble(Arg1[irow, icol]);
						double v2 = ConvertObjectToDouble(Arg2[irow2, icol2]);
						Res[i, j] = Op(v1, v2);
					}
				}
				return Res;
			}

			return Arg1;
		}

		#endregion

        #region Overrides
        internal override object Evaluate(TParsedTokenList FTokenList, TBaseAggregate f, TSubTotalInfo STotal)
		{
			// TArrayAggregate is used whatever f the caller passed, so range operands arrive as
			// arrays instead of being reduced to one value.
			object a1 = FTokenList.Evaluate(TArrayAggregate.Instance, STotal);
			if (a1 is TFlxFormulaErrorValue) return a1;
			// With a single argument, a2 is just a1, so unary Op implementations ignore their
			// second parameter.
			object a2 = FArgCount >= 2 ? FTokenList.Evaluate(TArrayAggregate.Instance, STotal) : a1;
			if (a2 is TFlxFormulaErrorValue) return a2;
			
			object[,] r1 = a1 as object[,];
			object[,] r2 = a2 as object[,];
			if (r1 != null)
			{
				if (r2 == null)
				{
					// The scalar is converted to double before being wrapped as 1x1, so it
					// broadcasts against every cell of the array.
					double v2 = ConvertObjectToDouble(a2);
					r2 = new object[1, 1];
					r2[0,0] = v2;
				}
				return MathRanges(r1, r2);
			}
			if (r2 != null)
			{
				double v1 = ConvertObjectToDouble(a1);
				r1 = new object[1, 1];
				r1[0,0] = v1;
				return MathRanges(r1, r2);
			}



			double arg1 = ConvertObjectToDouble(a1);
			double arg2 = ConvertObjectToDouble(a2);
            return Op(arg1, arg2);
		}
        #endregion
	}
	#endregion TBaseArithOpToken

	#region Instances
	internal sealed class TPercentToken: TBaseArithOpToken
	{
		internal static readonly TPercentToken Instance = new TPercentToken();

		private TPercentToken():base(1)
		{
		}
        protected override object Op(double a1, double a2)
        {
            // Only a1 is used: 50 becomes 0.5.
            return a1 / 100.0;
        }
	}

	internal sealed class TPowerToken: TBaseArithOpToken
	{
		internal static readonly TPowerToken Instance = new TPowerToken();

		private TPowerToken():base(2)
		{
		}
        protected override object Op(double a1, double a2)
        {
            // Operands arrive reversed, so this is left ^ right: for 2^3, a1 = 3 and a2 = 2,
            // giving 8.
            return Math.Pow(a2, a1);
        }

	}

	internal sealed class TNegToken: TBaseArithOpToken
	{
		internal static readonly TNegToken Instance = new TNegToken();

		private TNegToken():base(1)
		{
		}
        protected override object Op(double a1, double a2)
        {
            // Unary: the duplicated a2 is ignored.
            return -a1;
        }
	}

	internal sealed class TAddToken: TBaseArithOpToken
	{
		internal static readonly TAddToken Instance = new TAddToken();

		private TAddToken():base(2)
		{
		}
        protected override object Op(double a1, double a2)
        {
            return a1 + a2;
        }

	}

	internal sealed class TSubToken: TBaseArithOpToken
	{
		internal static readonly TSubToken Instance = new TSubToken();

		private TSubToken():base(2)
		{
		}
        protected override object Op(double a1, double a2)
        {
            // Equals a2 - a1, i.e. left minus right: for 10-4, a1 = 4 and a2 = 10, giving 6.
            return -a1 + a2;
        }
	}

	internal sealed class TMulToken: TBaseArithOpToken
	{
		internal static readonly TMulToken Instance = new TMulToken();

		private TMulToken():base(2)
		{
		}
        protected override object Op(double a1, double a2)
        {
            return a1 * a2;
        }
	}

	internal sealed class TDivToken: TBaseArithOpToken
	{
		internal static readonly TDivToken Instance = new TDivToken();

		private TDivToken():base(2)
		{
		}
        protected override object Op(double a1, double a2)
        {
            // a1 is the divisor (the right operand); zero gives #DIV/0! instead of an infinity or
            // NaN.
            if (a1 == 0) return TFlxFormulaErrorValue.ErrDiv0;
            return a2 / a1;
        }
	}

	internal sealed class TConcatToken: TBaseParsedToken
	{
		internal static readonly TConcatToken Instance = new TConcatToken();

		private TConcatToken():base(2)
		{
		}

		#region Overrides
		internal override object Evaluate(TParsedTokenList FTokenList, TBaseAggregate f, TSubTotalInfo STotal)
		{
			// Each error is returned before string conversion, so an error operand never appears
			// as text in the result.
			object arg1Obj = FTokenList.Evaluate();
			if (arg1Obj is TFlxFormulaErrorValue) return arg1Obj;
			string arg1 = FlxConvert.ToString(arg1Obj);

			object arg2Obj = FTokenList.Evaluate();
			if (arg2Obj is TFlxFormulaErrorValue) return arg2Obj;
			string arg2 = FlxConvert.ToString(arg2Obj);

			return arg2 + arg1; //note in PTG stack they are reversed.
		}


		#endregion
	}

	#endregion

}
