/*
 * Reads and validates the OLE2 compound file header at the stream's current position and exposes
 * its fields. Only the first 76 bytes are kept in FBuffer; the remaining 436 bytes of the 512-byte
 * header block are read separately by the FAT loader. Properties decode fixed byte offsets with
 * BitConverter, setters write back into FBuffer, and SaveToStream writes those 76 bytes. Sector n
 * starts (n + 1) sector sizes after Offset, because the header takes the first sector's slot.
 */
using System;
using System.IO;
using System.Text;
using FlexCel.Core;

namespace FlexCel.XlsAdapter
{
	internal class TOle2Header
	{
		internal bool Error;
		internal byte[] FBuffer;
		internal long Offset;
		internal uint SectorSize;
		internal int SectorShift;
		internal uint MiniStreamCutoff;
		#region Const
		private readonly byte[] Ole2FileSignature = new byte[] {0xD0, 0xCF, 0x11, 0xE0, 0xA1, 0xB1, 0x1A, 0xE1};
		#endregion

		#region Init
		/// <summary>
		/// Offset records the starting position before any check. With AvoidExceptions a failed
		/// check sets Error and returns with the sizes left at zero; otherwise it throws
		/// IOException.
		/// </summary>
		internal TOle2Header(Stream aStream, bool AvoidExceptions)
		{
			Offset = aStream.Position;
			// 512 - 436 = 76 bytes.
			FBuffer = new Byte[512 - 436];

			if (aStream.Length - Offset < FBuffer.Length)
			{
				if (AvoidExceptions)
				{
					Error = true;
					return;
				}
				else
					throw new IOException(XlsMessages.GetString(XlsErr.ErrFileIsNotXLS));
			}

			Sh.BlockRead(aStream, FBuffer, 0, FBuffer.Length, false);

			// Compares the first 8 bytes with the compound file signature.
			if (!CompareArray(FBuffer, Ole2FileSignature, Ole2FileSignature.Length))
			{
				if (AvoidExceptions)
				{
					Error = true;
					return;
				}
				else
					throw new IOException(XlsMessages.GetString(XlsErr.ErrFileIsNotXLS));
			}

			// Only sector shifts 9 to 12 are accepted, i.e. 512- to 4096-byte sectors.
			if (FileShift < 9 || FileShift > 12)
			{
				if (AvoidExceptions)
				{
					Error = true;
					return;
				}
				else
					throw new IOException(XlsMessages.GetString(XlsErr.ErrExcelInvalid));
			}

			// Sizes are cached only after every check has passed.
			SectorShift = FileShift;
			SectorSize = FileSectorSize;
			MiniStreamCutoff = FMiniStreamCutoff;
		}
		#endregion

		#region Save
		internal void SaveToStream(Stream aStream)
		{
			Sh.BlockWrite(aStream, FBuffer, 0, FBuffer.Length);
		}
		#endregion 

		#region Private utils

		private static bool CompareArray(byte[] array1, byte[] array2, int Length)
		{
			for (int i = 0; i < Length; i++)
			{
				if (array1[i] != array2[i]) return false;
			}

			return true;
		}

		#endregion

		internal int GetShift()
		{
			return SectorShift - 2;
		}

		internal long GetOffset(long i)
		{
			// With 512-byte sectors and Offset 0, sector 0 starts at 512 and sector 3 at 2048.
			return ((i + 1) << SectorShift) + Offset;
		}

		internal long GetOffset(long secid, long blockstart)
		{
			// Same formula, measured from a caller-given base instead of Offset.
			return ((secid + 1) << SectorShift) + blockstart;
		}

		#region Properties

		private int FileShift
		{
			get
			{
				// Sector shift, stored as a 16-bit value at byte 0x1E.
				return BitConverter.ToUInt16(FBuffer, 0x1E);
			}
		}

		private uint FileSectorSize
		{
			get
			{
				return 1u << FileShift;
			}
		}

		internal int MiniSectorShift
		{
			get
			{
				return BitConverter.ToUInt16(FBuffer, 0x20);
			}
		}

		internal uint MiniSectorSize
		{
			get
			{
				return 1u << MiniSectorShift;
			}
		}
												  
		internal uint FFileAllotTableCapacity
		{
			get
			{
				return BitConverter.ToUInt32(FBuffer, 0x2C);
			}

			set
			{
				BitConverter.GetBytes(value).CopyTo(FBuffer, 0x2C);
			}
		}

		internal uint FDirIndex
		{
			get
			{
				return BitConverter.ToUInt32(FBuffer, 0x30);
			}

			set
			{
				BitConverter.GetBytes(value).CopyTo(FBuffer, 0x30);
			}
		}

		internal uint FMiniStreamCutoff
		{
			get
			{
				return BitConverter.ToUInt32(FBuffer, 0x38);
			}
		}

		internal uint FMinifatIndex
		{
			get
			{
				return BitConverter.ToUInt32(FBuffer, 0x3C);
			}

			set
			{
				BitConverter.GetBytes(value).CopyTo(FBuffer, 0x3C);
			}
		}

		internal uint FMinifatSize
		{
			get
			{
				return BitConverter.ToUInt32(FBuffer, 0x40);
			}

			set
			{
				BitConverter.GetBytes(value).CopyTo(FBuffer, 0x40);
			}
		}

		internal uint FDifatIndex
		{
			get
			{
				return BitConverter.ToUInt32(FBuffer, 0x44);
			}

			set
			{
				BitConverter.GetBytes(value).CopyTo(FBuffer, 0x44);
			}
		}

		internal uint FDifatCount
		{
			get
			{
				return BitConverter.ToUInt32(FBuffer, 0x48);
			}

			set
			{
				BitConverter.GetBytes(value).CopyTo(FBuffer, 0x48);
			}
		}
		#endregion

	}
}
