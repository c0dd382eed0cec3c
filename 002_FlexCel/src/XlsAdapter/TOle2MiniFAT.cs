/*
 * Builds the mini sector allocation table. It reads each sector of the mini-FAT chain, starting at
 * the header's FMinifatIndex and following links through an already loaded FAT, and appends every
 * 4-byte entry. GetIndex walks mini chains without caching: n steps from a start mini sector give
 * that stream's nth mini sector.
 */
using System;
using System.IO;
using FlexCel.Core;

namespace FlexCel.XlsAdapter
{
	internal class TOle2MiniFAT : UInt32List
	{
		private TOle2Header FHeader;

		private TOle2MiniFAT()
		{
		}

		internal static TOle2MiniFAT LoadInstance(TOle2Header Header, Stream RamFile, TOle2FAT FileAllotTable)
		{

			TOle2MiniFAT MinifatResult = new TOle2MiniFAT();

			MinifatResult.FHeader = Header;
			// Same bound as for the FAT: more mini-FAT sectors than the file can hold marks it
			// invalid.
			long MaxSectors = (RamFile.Length - Header.Offset) / Header.SectorSize + 1;
			if (Header.FMinifatSize > MaxSectors)
			{
				throw new IOException(XlsMessages.GetString(XlsErr.ErrExcelInvalid));
			}
			MinifatResult.Capacity = ((int)Header.FMinifatSize  << (Header.SectorShift - 2)) + 16;
			byte[] RamBuffer = new byte[(long)Header.SectorSize];
			long FSectIndex = Header.FMinifatIndex;

			for (uint j = 0; j < Header.FMinifatSize; j++)
			{
				// End-of-chain marker reached before FMinifatSize sectors were read.
				if (FSectIndex == uint.MaxValue - 1)//Eof
				{
					throw new IOException(XlsMessages.GetString(XlsErr.ErrExcelInvalid));
				}
				RamFile.Seek(Header.GetOffset(FSectIndex), SeekOrigin.Begin);
				Sh.BlockRead(RamFile, RamBuffer, 0, RamBuffer.Length, false);
				MinifatResult.GetChain(RamBuffer);
				FSectIndex = FileAllotTable.GetIndex(FSectIndex); //We could be exceeding the ints so we use long here.
			}

			return MinifatResult;
		}

		internal long GetIndex(long index)
		{
			return this[(int)index];
		}

		/// <summary>
		/// Count 0 returns index unchanged; Count 2 returns the entry stored at the entry of index.
		/// </summary>
		internal long GetIndex(long index, long Count)
		{
			long lastindex = index;
			for (int i = 0; i < Count; i++)
			{
				lastindex = GetIndex(lastindex);
			}
			return lastindex;


		}
		private void GetChain(byte[] Buffer)
		{
			uint BufferLen = FHeader.SectorSize;

			for (int i = 0; i < BufferLen; i += 4)
			{
				uint j = BitConverter.ToUInt32(Buffer, i);
				this.Add(j);
			}
		}
	}
}
