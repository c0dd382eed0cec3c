namespace FlexCel.Core
{
	#region Hyperlink
	/// <summary>
	/// Evaluates the Hyperlink function. With two arguments it returns the display value, otherwise the link location.
	/// An error in any argument is returned as the result.
	/// </summary>
	internal sealed class THyperlinkToken: TBaseParsedToken
	{
		private THyperlinkToken(int aArgCount) :base(aArgCount)
		{
		}


		internal override object Evaluate(TParsedTokenList FTokenList, TBaseAggregate f, TSubTotalInfo STotal)
		{
			object valueToReturn = null;
			
			// With two arguments the display value comes first in the token list, so it must be
			// read before the link location.
			if (FArgCount > 1) 
			{
				object o = FTokenList.EvaluateToken();
				if (o is TFlxFormulaErrorValue) return o;
				valueToReturn = o;
			}

			object linkLocation = FTokenList.EvaluateToken();
			// The link location is still evaluated with two arguments, so an error in it overrides
			// a valid display value.
			if (linkLocation is TFlxFormulaErrorValue) return linkLocation;

			if (FArgCount > 1) return valueToReturn;
			return linkLocation;
		}
			
		/// <summary>
		/// One shared instance for each argument count, since the count picks which value is
		/// returned.
		/// </summary>
		internal static readonly THyperlinkToken NotAgg1 = new THyperlinkToken(1);
		internal static readonly THyperlinkToken NotAgg2 = new THyperlinkToken(2);
	}
	#endregion
}
