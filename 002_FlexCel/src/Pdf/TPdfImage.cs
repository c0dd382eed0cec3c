using System;
using System.Drawing;
using System.IO;

namespace FlexCel.Pdf
{
	/// <summary>
	/// An image of a page, written as 8-bit RGB samples of its pixels. Equal images compare as 0, so
	/// each is written once.
	/// </summary>
	internal class TPdfImage: IComparable
	{
		private int Id;
		private int ObjNum;
		private int Width;
		private int Height;
		private byte[] Data;

		/// <summary>
		/// The pixels are read from aImage; ImageStream, ImageOffset and IsBmp (where its bytes came from) are not needed for that.
		/// </summary>
		internal TPdfImage(Image aImage, int aId, Stream ImageStream, long ImageOffset, bool IsBmp)
		{
			Id = aId;
			using (Bitmap Bmp = new Bitmap(aImage))
			{
				Width = Bmp.Width;
				Height = Bmp.Height;
				Data = new byte[Width * Height * 3];
				int k = 0;
				for (int y = 0; y < Height; y++)
					for (int x = 0; x < Width; x++)
					{
						Color c = Bmp.GetPixel(x, y);
						Data[k++] = c.R; Data[k++] = c.G; Data[k++] = c.B;
					}
			}
		}

		public int CompareTo(object obj)
		{
			TPdfImage o = (TPdfImage)obj;
			int Result = Width.CompareTo(o.Width);
			if (Result == 0) Result = Height.CompareTo(o.Height);
			for (int i = 0; Result == 0 && i < Data.Length; i++) Result = Data[i].CompareTo(o.Data[i]);
			return Result;
		}

		/// <summary>
		/// Paints the image in the unit square of the current transformation.
		/// </summary>
		internal void Select(TPdfStream stream)
		{
			TBaseRecord.WriteLine(stream, "/Im" + Id + " Do");
		}

		internal void WriteImage(TPdfStream stream, TXRefSection XRef)
		{
			ObjNum = XRef.GetNextObjNum(stream);
			TBaseRecord.WriteLine(stream, "/Im" + Id + " " + TIndirectRecord.GetCallObj(ObjNum));
		}

		internal void WriteImageObject(TPdfStream stream, TXRefSection XRef)
		{
			XRef.WriteToStream(ObjNum, stream);
			TIndirectRecord.SaveHeader(stream, ObjNum);
			TDictionaryRecord.BeginDictionary(stream);
			TDictionaryRecord.SaveKey(stream, TPdfToken.TypeName, TPdfToken.XObjectName);
			TDictionaryRecord.SaveKey(stream, TPdfToken.SubtypeName, TPdfToken.ImageName);
			TDictionaryRecord.SaveKey(stream, TPdfToken.WidthName, Width);
			TDictionaryRecord.SaveKey(stream, TPdfToken.HeightName, Height);
			TDictionaryRecord.SaveKey(stream, TPdfToken.ColorSpaceName, TPdfToken.DeviceRGBName);
			TDictionaryRecord.SaveKey(stream, TPdfToken.BitsPerComponentName, 8);
			TStreamRecord.SaveData(stream, Data);
			TIndirectRecord.SaveTrailer(stream);
		}
	}
}
