/*
 * Configures the shared deviation token with 0 and false; TBaseStDevToken evaluates.
 */
namespace FlexCel.Core
{
	#region Standard Deviation Population
	internal sealed class TStDevPToken: TBaseStDevToken
	{
		internal TStDevPToken(int ArgCount): base(ArgCount, 0, false)
		{
		}
	}
	#endregion
}
