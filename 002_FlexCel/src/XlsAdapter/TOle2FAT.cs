/*
 * Builds the sector allocation table of an OLE2 compound file as a flat list of 32-bit sector
 * links. It reads the FAT sectors listed in the header block, then those listed in each extra
 * sector of the header's DIFAT chain, appending every entry; a free marker expands to a full
 * sector's worth of free entries. GetIndex then follows links, so applying it n times from a
 * stream's start sector gives that stream's nth sector. A one-entry cache lets repeated walks from
 * the same start resume where the last one stopped.
 */
using System;
using System.IO;
using FlexCel.Core;

namespace FlexCel.XlsAdapter
{
	internal class TOle2FAT : UInt32List
	{
		private TOle2Header FHeader;
		private TOle2FAT()
		{
		}

		internal static TOle2FAT LoadInstance(TOle2Header Header,
			Stream RamFile)
		{
			TOle2FAT Result = new TOle2FAT();
			Result.FHeader = Header;

			if (RamFile == null) return Result;

			// Upper bound on sectors: (L - Offset) / SectorSize + 1, so 8704 bytes with 512-byte
			// sectors allows 18; header counts above it mark the file invalid.
			long MaxSectors = (RamFile.Length - Header.Offset) / Header.SectorSize + 1;
			if (Header.FFileAllotTableCapacity > MaxSectors || Header.FDifatCount > MaxSectors)
			{
				throw new IOException(XlsMessages.GetString(XlsErr.ErrExcelInvalid));
			}

			// Preallocates one entry per 4 bytes of every FAT sector, plus the 109 entries of the
			// header table and 16 spare.
			Result.Capacity = ((int)Header.FFileAllotTableCapacity << Result.GetShift()) + 109 + 16;

			// The last 436 bytes of the 512-byte header block hold 109 four-byte FAT sector
			// numbers.
			byte[] Buffer = new byte[436];

			RamFile.Seek(Result.FHeader.Offset + 512 - 436, SeekOrigin.Begin);
			Sh.BlockRead(RamFile, Buffer, 0, Buffer.Length, false);
			Result.GetChain(Buffer, 0, 436, RamFile);

			uint FSectIndex = Result.FHeader.FDifatIndex;
			byte[] RamBuffer = new byte[(long)Result.FHeader.SectorSize];

			for (uint j = 0; j < Result.FHeader.FDifatCount; j++)
			{
				// uint.MaxValue - 1 marks end of chain; meeting it before FDifatCount sectors were
				// read means the header count and the chain disagree.
				if (FSectIndex == uint.MaxValue - 1)//Eof
				{
					throw new IOException(XlsMessages.GetString(XlsErr.ErrExcelInvalid));
				}
				RamFile.Seek(Result.FHeader.GetOffset(FSectIndex), SeekOrigin.Begin);
				Sh.BlockRead(RamFile, RamBuffer, 0, RamBuffer.Length, false);
				// The last 4 bytes of each DIFAT sector hold the index of the next DIFAT sector
				// instead of an entry; they are read on the next line.
				Result.GetChain(RamBuffer, 0, Header.SectorSize - 4, RamFile);
				FSectIndex = BitConverter.ToUInt32(RamBuffer, (int)Header.SectorSize - 4);
			}
			return Result;
		}

		/// <summary>
		/// Log2 of entries per sector: shift 9 (512-byte sectors) gives 7, so 128 entries.
		/// </summary>
		internal int GetShift()
		{
			return FHeader.SectorShift - 2;
		}

		internal long GetIndex(long index)
		{
			return this[(int)index];
		}

		private long mGetIndex = 0;
		private long mGetPos = -1;
		private long mGetIndex2 = -1;
		/// <summary>
		/// If called with the same start index and a Count at least as large as before, it resumes
		/// from the cached sector and walks only the extra steps: (5, 3) then (5, 4) walks 3 links,
		/// then 1. Any other call walks from index.
		/// </summary>
		internal long GetIndex(long index, long Count)
		{
			long lastindex = index;
			long lastcount = Count;

			if (mGetPos == index && Count >= mGetIndex2)
			{
				lastindex = mGetIndex;
				lastcount -= mGetIndex2;
			}

			for (int i = 0; i < lastcount; i++)
			{
				lastindex = GetIndex(lastindex);
			}
			mGetPos = index;
			mGetIndex2 = Count;
			mGetIndex = lastindex;
			return lastindex;
		}

		/// <summary>
		/// Each entry names a FAT sector to read; a free marker adds entries without reading, and
		/// the end marker stops the scan early.
		/// </summary>
		private void GetChain(byte[] Buffer, uint BufferBeginPos, uint BufferEndPos, Stream RamFile)
		{
			byte[] RamBuffer = new byte[(long)FHeader.SectorSize];
			int id = 1 << GetShift();

			for (uint i = BufferBeginPos; i < BufferEndPos; i += 4)
			{
				uint j = BitConverter.ToUInt32(Buffer, (int)i);

				if (j == uint.MaxValue - 1) //Eof
				{
					return;
				}

				if (j == uint.MaxValue) //Free
				{
					for (int k = 0; k < id; k++)
					{
						Add(uint.MaxValue);
					}
				}
				else
				{
					RamFile.Seek(FHeader.GetOffset(j), SeekOrigin.Begin);
					Sh.BlockRead(RamFile, RamBuffer, 0, RamBuffer.Length, false);
					GetChain(RamBuffer);
				}
			}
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
