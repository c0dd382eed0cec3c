using System.IO;
using System.IO.Compression;

namespace FlexCel.Pdf
{
	/// <summary>
	/// The output stream of a PDF file. Counts the bytes written, and while Compress is on deflates
	/// what is written into a zlib stream (header, deflate data, Adler-32).
	/// </summary>
	internal class TPdfStream
	{
		private Stream FStream;
		private long FPosition;
		private MemoryStream FBuffer;
		private DeflateStream FDeflate;
		private uint AdlerA, AdlerB;

		internal TPdfStream(Stream aStream)
		{
			FStream = aStream;
		}

		internal long Position
		{
			get {return FPosition;}
		}

		/// <summary>
		/// Turning it off ends the zlib stream and writes it out.
		/// </summary>
		internal bool Compress
		{
			get {return FDeflate != null;}
			set
			{
				if (value == Compress) return;
				if (value)
				{
					FBuffer = new MemoryStream();
					FDeflate = new DeflateStream(FBuffer, CompressionMode.Compress, true);
					AdlerA = 1; AdlerB = 0;
					return;
				}
				FDeflate.Close();
				FDeflate = null;
				if (FBuffer.Length == 0) FBuffer.Write(new byte[]{3, 0}, 0, 2); //an empty final block.
				uint Adler = (AdlerB << 16) | AdlerA;
				WriteRaw(new byte[]{0x78, 0x9C}, 0, 2);
				WriteRaw(FBuffer.GetBuffer(), 0, (int)FBuffer.Length);
				WriteRaw(new byte[]{(byte)(Adler >> 24), (byte)(Adler >> 16), (byte)(Adler >> 8), (byte)Adler}, 0, 4);
				FBuffer = null;
			}
		}

		internal void Write(byte[] Data, int Offset, int Count)
		{
			if (FDeflate == null) {WriteRaw(Data, Offset, Count); return;}
			for (int i = Offset; i < Offset + Count; i++)
			{
				AdlerA = (AdlerA + Data[i]) % 65521;
				AdlerB = (AdlerB + AdlerA) % 65521;
			}
			FDeflate.Write(Data, Offset, Count);
		}

		private void WriteRaw(byte[] Data, int Offset, int Count)
		{
			FStream.Write(Data, Offset, Count);
			FPosition += Count;
		}
	}
}
