/*
 * Adds nothing to TBaseRecordList; it only gives a sheet's record list its own type.
 */
namespace FlexCel.XlsAdapter
{
	internal class TSheetRecordList: TBaseRecordList
	{
		internal TSheetRecordList()
		{
		}
	}
}
