namespace FlexCel.Core
{
	/// <summary>
	/// Size of a page, in points (1/72 inch).
	/// </summary>
	internal class TPaperDimensions
	{
		internal readonly float Width;
		internal readonly float Height;

		internal TPaperDimensions(float aWidth, float aHeight)
		{
			Width = aWidth;
			Height = aHeight;
		}
	}
}
