namespace FlexCel.XlsAdapter
{
	using System;
	using System.Collections;
	
	#region TRBreak
	/// <summary>
	/// One break per continue record that the sheet is split into; Id is the record type written
	/// for it and Size its payload length.
	/// </summary>
	internal class TRBreak
	{
		//We need to use a different structure than the file, because we need a cumulative size.
		public int Id;
		public int Size;
		/// <summary>
		/// Running total of Size over this break and every earlier one, so a write position can be
		/// found without summing the list again.
		/// </summary>
		public int AcumSize;
	}
	#endregion

	/// <summary>
	/// A TBreakList contains a list of pairs (register, 8224) an AcumOffset.
	/// This class is used to store a sheet on the target Ole2 File.
	/// </summary>
	internal class TBreakList
	{
		#region Variables
		protected System.Collections.ArrayList FList;
		protected System.Type ItemType;

		private int _FindPos;
		private long _ZeroPos;

		private byte[] _ExtraData;
		private byte[] _PosExtraData;
		#endregion

		#region Construction
		internal TBreakList(long aZeroPos, byte[] aExtraData) : base()
		{
			FList = new ArrayList();
			ItemType = typeof(TRBreak);

			_ZeroPos = aZeroPos;
			_FindPos = 0;
			_ExtraData = aExtraData;
			// Every continue record after the first carries this copy instead of the original
			// extra data. Byte 12 is overwritten only when the array is longer than 12 bytes;
			// shorter arrays are copied unchanged.
			_PosExtraData = new byte[_ExtraData.Length];
			Array.Copy(_ExtraData, 0, _PosExtraData, 0, _PosExtraData.Length);
			if (_PosExtraData.Length > 12) //check length < 12 => Data will not be changed
				_PosExtraData[12] = (byte)0x6;
		}
		#endregion

		#region Virtual Methods
		internal int Add (TRBreak value)
		{
			if (!ItemType.IsInstanceOfType(value))
			{
				throw new ArgumentException(XlsMessages.GetString(XlsErr.ErrWrongType, ItemType.Name));
			}

			int Result = FList.Add(value);
			return Result;
		}

		internal void Insert (int index, TRBreak value)
		{
			if (!ItemType.IsInstanceOfType(value))
			{
				throw new ArgumentException(XlsMessages.GetString(XlsErr.ErrWrongType, ItemType.Name));
			}

			FList.Insert(index, value);
		}

		protected void SetThis(TRBreak value, int index)
		{
			FList[index] = value;
		}

		internal TRBreak this[int index]
		{
			get
			{
				return (TRBreak)FList[index];
			}
			set	
			{
				SetThis(value, index);
			}
		}

		#endregion

		#region Properties

		internal int Count
		{
			get
			{
				return FList.Count;
			}
		}

		#endregion

		#region Public Methods

		internal void AddBreak(int Id, int Size)
		{
			TRBreak oBreak = new TRBreak();
			oBreak.Id = Id;
			oBreak.Size = Size;
			// Every break except the first counts the extra data written at the start of its
			// continue record.
			if (Count > 0) oBreak.Size = oBreak.Size + _ExtraData.Length;

			oBreak.AcumSize = oBreak.Size;
			if (Count > 0) oBreak.AcumSize = oBreak.AcumSize + this[Count - 1].AcumSize;

			Add(oBreak);
		}

		//Returns the position where the next continue record must be written.
		internal long GetContinuePos()
		{
			if (_FindPos >= Count || _FindPos < 0) XlsMessages.ThrowException(XlsErr.ErrInternal);
			// Each earlier break adds a 4-byte record header. Example: _ZeroPos 100, sizes 50 and
			// 8224 with no extra data give AcumSize 50 and 8274, so position 0 is 150 and position
			// 1 is 8274 + 100 + 4 = 8378.
			return this[_FindPos].AcumSize + _ZeroPos + 4 * _FindPos;
		}

		//Update after writing a new register, so calls to GetContinuePos get updated
		internal void AddZeroPos(int ExtraSize)
		{
			// Moves every pending continue position by ExtraSize, because AcumSize itself is never
			// changed.
			_ZeroPos = _ZeroPos + ExtraSize;
		}

		//Id of the next continue record
		internal int GetRecordSize()
		{
			if (_FindPos >= Count || _FindPos < 0) XlsMessages.ThrowException(XlsErr.ErrInternal);
			// Returns the record type (Id) of the current break, not a size.
			return this[_FindPos].Id;
		}

		//Size of the next continue record
		internal int GetContinueSize()
		{
			// Reads the following break, so calling this at the last break throws.
			if (_FindPos + 1 >= Count || _FindPos + 1 < 0) XlsMessages.ThrowException(XlsErr.ErrInternal);
			return this[_FindPos + 1].Size;
		}

		//Move to next break
		internal void NextBreak()
		{
			// No bounds check here; the next Get call throws once past the last break.
			_FindPos++;
		}

		internal int GetExtraDataLen()
		{
			return _ExtraData.Length;
		}

		internal byte[] GetExtraData()
		{
			// The first continue record gets the original extra data and later ones get the
			// patched copy.
			if (_FindPos == 0) return _ExtraData;
			return _PosExtraData;
		}
		#endregion
	}
}
