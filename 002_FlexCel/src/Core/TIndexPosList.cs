/*
 * An ArrayList whose read-only indexer returns each stored item cast to TIndexPos.
 */
using System.Collections;

namespace FlexCel.Core
{
	/// <internal/>
	internal class TIndexPosList: ArrayList 
	{
		#region Variables
		#endregion
		#region Properties
		public TIndexPos this[int index] {get {return (TIndexPos)base[index];}}
		#endregion
	}
}
