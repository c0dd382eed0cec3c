using FlexCel.Core;

namespace FlexCel.XlsAdapter
{
	/// <summary>
	/// Summary description for TDValRecord.
	/// </summary>
	internal class TDValRecord : TRangeRecord
	{
		#region Initialization
		/// <summary>
		/// Adds nothing to TRangeRecord.
		/// </summary>
		internal TDValRecord(int aId, byte[] aData) : base(aId, aData)
		{
		}
		#endregion
	}
}
