/*
 * Configures the shared deviation token with 0 and true; TBaseStDevToken evaluates.
 */
namespace FlexCel.Core
{
	#region StDevP2003 TStDevPAToken
	internal sealed class TStDevPAToken: TBaseStDevToken
	{
		internal TStDevPAToken(int ArgCount): base(ArgCount, 0, true)
		{
		}
	}
	#endregion

}
