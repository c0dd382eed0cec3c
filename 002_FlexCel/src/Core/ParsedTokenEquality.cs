/*
 * Evaluates the six comparison operators for formulas. Evaluate pops two operands and returns the
 * first error it meets. Otherwise it hands both operands to CompareArrValues, which compares
 * scalars directly or broadcasts arrays cell by cell through CompareValues. Each sealed singleton
 * subclass only turns CompareValues' integer into a bool through Op.
 */
using System;

namespace FlexCel.Core
{
	#region TBaseEqualityToken
	internal abstract class TEqualityToken: TBaseParsedToken
	{
        #region Constructors
        protected TEqualityToken(int aArgCount): base(aArgCount)
        {
        }
		#endregion

		#region Abstract Methods
		/// <summary>
		/// Maps CompareValues' integer result to the operator's bool; it is reached only when that
		/// result is not an error value.
		/// </summary>
		protected abstract bool Op(int res);

		#endregion

		/// <summary>
		/// Returns a bool for two scalars, or an object[,] of bools and per-cell errors when either
		/// side is an array; a scalar side is wrapped as 1x1 so it repeats across the other side.
		/// </summary>
		protected object CompareArrValues(object v1, object v2) //arrays are never empty.
		{
			object[,] r1 = v1 as object[,];
			object[,] r2 = v2 as object[,];
			if (r1 == null && r2 == null) 
			{
				object o = CompareValues(v1, v2);
				if (o is TFlxFormulaErrorValue) return o;
				return Op((int)o);
			}

			if (r1 == null) {r1 = new object[1, 1]; r1[0, 0] = v1;}
			if (r2 == null) {r2 = new object[1, 1]; r2[0, 0] = v2;}

			// Each dimension must match unless one side has length 1 there. Example: 3x1 against
			// 1x4 gives a 3x4 result, while 3x1 against 2x1 gives #N/A.
			if ((r1.GetLength(0) != r2.GetLength(0)) && (r1.GetLength(0) != 1) && (r2.GetLength(0) != 1)) return TFlxFormulaErrorValue.ErrNA;
			if ((r1.GetLength(1) != r2.GetLength(1)) && (r1.GetLength(1) != 1) && (r2.GetLength(1) != 1)) return TFlxFormulaErrorValue.ErrNA;

			int r = Math.Max(r1.GetLength(0), r2.GetLength(0));
			int c = Math.Max(r1.GetLength(1), r2.GetLength(1));
			object[,] Res = new object[r, c];
			for (int i = 0; i < r; i++) 
			{
				// A side with a single row (or, below, a single column) always reads index 0,
				// which is how a one-row or 1x1 operand is repeated.
				int irow = 0;
				if (r1.GetLength(0) > 1) irow = i;
				int irow2 = 0;
				if (r2.GetLength(0) > 1) irow2 = i;
				for (int j = 0; j < c; j++) 
				{
					int icol = 0;
					if (r1.GetLength(1) > 1) icol = j;
					int icol2 = 0;
					if (r2.GetLength(1) > 1) icol2 = j;

					object res = CompareValues(r1[irow, icol], r2[irow2, icol2]);
					// An error from one pair stays in that cell only; the other cells are still
					// compared.
					if (res is TFlxFormulaErrorValue)
					{
						Res[i, j] = res;
					}
					else
					{
						Res[i, j] = Op((int)res);
					}
				}
			}
			return Res;
		}


        #region Overrides
        internal override object Evaluate(TParsedTokenList FTokenList, TBaseAggregate f, TSubTotalInfo STotal)
		{
			// The first value evaluated is the right-hand operand, since the stack order is
			// reversed as the concat token notes. That is why the subclasses mirror their tests:
			// GE accepts res <= 0 and LE accepts res >= 0. Swapping a1 and a2 would invert GE/LE
			// and GT/LT.
			object a1 = FTokenList.Evaluate(f, STotal);
			if (a1 is TFlxFormulaErrorValue) return a1;
			object a2 = FTokenList.Evaluate(f, STotal);
			if (a2 is TFlxFormulaErrorValue) return a2;

			object res = CompareArrValues(a1, a2);
			return res;
		}
        #endregion

    }
	#endregion

	#region Instances
	internal sealed class TEQToken : TEqualityToken
    {
        /// <summary>
        /// Shared stateless instance; the private constructor keeps it the only one, and the other
        /// operator tokens below follow the same pattern.
        /// </summary>
        internal static readonly TEQToken Instance = new TEQToken();

		private TEQToken(): base(2)
		{
		}

		protected override bool Op(int res)
		{
			return res == 0;
		}

    }

	internal sealed class TNEToken : TEqualityToken
	{
		internal static readonly TNEToken Instance = new TNEToken();

		private TNEToken(): base(2)
		{
		}

		protected override bool Op(int res)
		{
			return res != 0;
		}
	
	}


	internal sealed class TGEToken : TEqualityToken
	{
		internal static readonly TGEToken Instance = new TGEToken();

		private TGEToken(): base(2)
		{
		}

		protected override bool Op(int res)
		{
			return res <= 0;
		}

	}


	internal sealed class TLEToken : TEqualityToken
	{
		internal static readonly TLEToken Instance = new TLEToken();

		private TLEToken(): base(2)
		{
		}

		protected override bool Op(int res)
		{
			return res >= 0;
		}

    }


	internal sealed class TGTToken : TEqualityToken
	{
		internal static readonly TGTToken Instance = new TGTToken();

		private TGTToken(): base(2)
		{
		}

		protected override bool Op(int res)
		{
			return res < 0;
		}
	}


	internal sealed class TLTToken : TEqualityToken
	{
		internal static readonly TLTToken Instance = new TLTToken();

		private TLTToken(): base(2)
		{
		}

		protected override bool Op(int res)
		{
			return res > 0;
		}
	}


	#endregion

}
