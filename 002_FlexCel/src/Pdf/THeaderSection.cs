/*
 * Writes the start of the PDF file: the header record from the Header token, then a line with the
 * header comment token; the class is used only through its static method.
 */
namespace FlexCel.Pdf
{
	internal sealed class THeaderSection: TBaseSection
	{
		#region Constructor
		private THeaderSection()
		{
		}
		#endregion

		#region Methods

		#region Writing
		internal static void SaveToStream(TPdfStream stream)
		{
			TPdfHeaderRecord.SaveToStream(stream, TPdfTokens.GetString(TPdfToken.Header));
			TBaseRecord.WriteLine(stream, TPdfTokens.GetString(TPdfToken.HeaderComment));
		}
		#endregion Writing
		
		#endregion
	}
}
