using System.Drawing;

namespace FlexCel.Pdf
{
	/// <summary>
	/// Document properties written in the file's information dictionary.
	/// </summary>
	internal class TPdfProperties
	{
		internal string Title;
	}

	/// <summary>
	/// How a comment (text annotation) is shown.
	/// </summary>
	internal class TPdfCommentProperties
	{
		internal Color BackgroundColor;
	}
}
