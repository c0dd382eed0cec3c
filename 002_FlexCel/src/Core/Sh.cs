using System;
using System.IO;
using System.Resources;
using FlexCel.Render;
using System.Text;


namespace FlexCel.Core
{
	internal class Sh
	{
		
		private Sh()
		{
		}

		#region Set of methods to read and write exact number of bytes in Streams.



		/// <summary>
		///  Reads exactly count bytes from the stream in the specified offset.
		/// </summary>
		/// <param name="s">Stream to read bytes from</param>
		/// <param name="Buffer">Must be count bytes or more.</param>
		/// <param name="Offset">Where to start storing the data in Buffer</param>
		/// <param name="Count">Number of bytes to read.</param>
		internal static void BiffRead(Stream s, byte[] Buffer, int Offset, int Count)
		{
			BiffRead(s, Buffer, Offset, Count, true);
		}


		/// <summary>
		/// Loops because Stream.Read may return fewer bytes than asked.
		/// </summary>
		internal static void BiffRead(Stream s, byte[] Buffer, int Offset, int Count, bool eofException)
		{
			int curOffset = Offset;
			int curCount = Count;

			while (curCount > 0)
			{
				int len = s.Read(Buffer, curOffset, curCount);
				if (len <= 0)
				{
					// Hitting end of stream before any byte is read always throws. With
					// eofException false, a partial read fills the rest with zeros and counts as
					// complete.
					if (curCount == Count || eofException)
					{
						throw new System.IO.EndOfStreamException(FlxMessages.GetString(FlxErr.ErrBiffReadOnEOF, curCount));
					}

					// Example: asking for 10 bytes and getting 6 zeroes bytes 6 to 9 of the range,
					// then ends the loop.
					for (int i = curOffset; i < Offset + Count; i++) Buffer[i] = 0;
					len = curCount;
				}

				curOffset += len;
				curCount -= len;
			}
		}


		/// <summary>
		///  Writes exactly count bytes to the stream in the specified offset.
		/// </summary>
		/// <param name="s">Stream where to store the data.</param>
		/// <param name="Buffer">Data to store.</param>
		/// <param name="Offset">Where to start reading the bytes from Buffer.</param>
		/// <param name="Count">Number of bytes to store.</param>
		internal static void BiffWrite(Stream s, byte[] Buffer, int Offset, int Count)
		{
			// Stream.Write writes the whole count, so no loop is needed, unlike the read.
			s.Write(Buffer, Offset, Count);
		}

		#endregion
	}
}
