using System;

namespace FlexCel.Core
{
	/// <summary>A range of cells, 1-based.</summary>
	public class TXlsCellRange
	{
		public int Top;
		public int Left;
		public int Bottom;
		public int Right;

		public TXlsCellRange()
		{
		}

		public TXlsCellRange(int aFirstRow, int aFirstCol, int aLastRow, int aLastCol)
		{
			Top = aFirstRow; Left = aFirstCol; Bottom = aLastRow; Right = aLastCol;
		}
	}

	/// <summary>Position of an object on a sheet: the cells its corners are on, and the offsets inside them.</summary>
	public class TClientAnchor : ICloneable
	{
		public int Row1;
		public int Col1;
		public int Dy1;
		public int Dx1;
		public int Row2;
		public int Col2;
		public int Dy2;
		public int Dx2;

		public object Clone()
		{
			return MemberwiseClone();
		}
	}

	/// <summary>Size of an image in a header or footer.</summary>
	public class THeaderOrFooterAnchor : ICloneable
	{
		public int Width;
		public int Height;

		public THeaderOrFooterAnchor(int aWidth, int aHeight)
		{
			Width = aWidth;
			Height = aHeight;
		}

		public object Clone()
		{
			return MemberwiseClone();
		}
	}
}
