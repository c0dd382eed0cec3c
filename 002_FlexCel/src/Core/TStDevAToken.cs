/*
 * Configures the shared deviation token with 1 and true; TBaseStDevToken evaluates.
 */
namespace FlexCel.Core
{
	#region StDev2003
	internal sealed class TStDevAToken: TBaseStDevToken
	{
		internal TStDevAToken(int ArgCount): base(ArgCount, 1, true)
		{
		}
	}
	#endregion
}
