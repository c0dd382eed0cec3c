/*
 * Configures the shared deviation token with 1 and false; TBaseStDevToken evaluates.
 */
namespace FlexCel.Core
{
	#region Standard Deviation
	internal sealed class TStDevToken: TBaseStDevToken
	{
		internal TStDevToken(int ArgCount): base(ArgCount, 1, false)
		{
		}
	}
	#endregion
}
