/*
 * Reads and edits one Escher property table: Instance() entries of 6 bytes (2-byte id, 4-byte
 * value), followed by variable-length data for the entries flagged complex. AfterCreate parses the
 * bytes into cached fields: picture and shape names, crop values, the 0x107-0x10A values and the
 * blip references. InsertShapeName and RemoveInstance rewrite the bytes in place. The Create
 * factories build a record from a picture, a note template or a plain template, then run
 * AfterCreate and SetLength. Blip references are held as parallel BSEList/TipList arrays. The
 * anchor members reach the parent shape container, and through groups, to read or change
 * placement.
 */
using System;
using System.IO;
using System.Text;
using FlexCel.Core;

namespace FlexCel.XlsAdapter
{
	#region TEscherOPTRecord
	/// <summary>
	/// TEscherOPTRecord.
	/// </summary>
	internal class TEscherOPTRecord: TEscherDataRecord
	{
		/// <summary>
		/// Blip store entries this table refers to, in entry order; entry i pairs with TipList[i].
		/// </summary>
		private TEscherBSERecord[] BSEList;
		/// <summary>
		/// Offsets in Data of each blip reference's 4-byte value; SaveToStream overwrites them with
		/// the matching BSE's PointerInFile.
		/// </summary>
		private long[] TipList;

		private string ShapeName;
		private string PictureName;
		private TCropArea Crop;
		/// <summary>
		/// True only for the row-only instance made by the int constructor, whose GetRow returns
		/// Row without looking for an anchor.
		/// </summary>
		private bool SheetPr = false;
		private int Row;
		/// <summary>
		/// Stays -1 unless AfterCreate finds property 0x107.
		/// </summary>
		private long DxLineNamePtr = -1;
		private int FWicthPercent = 0;
  		/// <summary>
  		/// Returned by GetCharsWiFixed when property 0x108 is absent.
  		/// </summary>
  		private int FFWicthFixed = 65536;
  		private int FFWicthLock = 0;
		internal int FGroupShapeInfo = 0;

		internal TEscherOPTRecord(TEscherRecordHeader aEscherHeader, TEscherDwgGroupCache aDwgGroupCache, TEscherDwgCache aDwgCache, TEscherContainerRecord aParent):
			base (aEscherHeader, aDwgGroupCache, aDwgCache, aParent)
		{
			CreateThis();
		}

		private void CreateThis()
		{
			BSEList = new TEscherBSERecord[0] ;
			TipList = new long[0] ;
			// Links the table to its shape container through FOptRecord, which CheckGroup and
			// others read; Destroy clears the link.
			if (FParent != null && FParent is TEscherSpContainerRecord)
				((TEscherSpContainerRecord)FParent).FOptRecord = this;

			Crop = new TCropArea();
			DxLineNamePtr = -1;
			FWicthPercent = 0;
  			FFWicthFixed = 65536;
  			FFWicthLock = 0;
			FGroupShapeInfo = 0;
		}

		//Used in sheets without data only.
		internal TEscherOPTRecord(int aRow):
			base (null, null, null, null)
		{
			// CreateThis does not run here, so BSEList, TipList and Crop stay null.
			SheetPr = true;
			Row = aRow;
		}


		/// <summary>
		/// Data length is 24 bytes of entries plus the picture name, terminator and optional shape
		/// name; e.g. picture name "ab" with no shape name gives 12 + 6 + 0 + 12 = 30 bytes.
		/// </summary>
		private TEscherOPTRecord(byte[] aPict, TXlsImgType aPicType, string aPictureName, string aShapeName, TEscherDwgGroupCache aDwgGroupCache, TEscherDwgCache aDwgCache, TEscherContainerRecord aParent):
			base (new TEscherRecordHeader(ShapeNameLen(aShapeName), 61451, 12 + aPictureName.Length *2 + 2 + NameLen(aShapeName) + 12), aDwgGroupCache, aDwgCache, aParent)
			{
				CreateThis();
				BitOps.SetValue(Data, 0, 16644);

				// Writes the store position plus one, because AfterCreate reads blip references as
				// 1-based (value - 1).
				BitOps.SetValue(Data, 2, (long)(AddPicture(aPict, aPicType) + 1));
				BitOps.SetValue(Data, 6, 49413);

				// A name entry's value is its byte length including the 2-byte terminator, so "ab"
				// gives 6.
				BitOps.SetValue(Data, 8, (long)(aPictureName.Length * 2 + 2));
				BitOps.SetValue(Data, 12, 447);
				BitOps.SetValue(Data, 14, 65536L);

				// The first three entries fill bytes 0-17; when a shape-name entry is present, the
				// last entry moves 6 bytes further.
				int ofs = 18;
				if (aShapeName != null && aShapeName.Length >0)
				{
					BitOps.SetValue(Data, ofs, 50048);
					BitOps.SetValue(Data, ofs + 2, (long)(aShapeName.Length * 2 + 2));
					ofs += 6;
				}

				BitOps.SetValue(Data, ofs, 959);
				ofs += 2;
				BitOps.SetValue(Data, ofs, 524288L);
				ofs += 4;

				// Variable data starts right after the last entry, in the same order as the
				// complex entries, because readers add up complex lengths in entry order.
				Encoding.Unicode.GetBytes(aPictureName).CopyTo(Data, ofs);
				BitOps.SetValue(Data, ofs + aPictureName.Length*2, 0);					//end unicode string.
				ofs += aPictureName.Length * 2 + 2;

				if (aShapeName != null && aShapeName.Length >0)
				{
					Encoding.Unicode.GetBytes(aShapeName).CopyTo(Data, ofs);
					BitOps.SetValue(Data, ofs + aShapeName.Length *2 , 0);				//end unicode string.
					ofs += aShapeName.Length * 2 + 2;
				}

			}


		private static int NameLen(string n)
		{
			// Bytes an optional shape name adds: a 6-byte entry plus the UTF-16 text and
			// terminator; 0 when the name is null or empty.
			if (n == null || n.Length == 0) return 0;
			return 6 + n.Length *2 + 2;
		}

		private static int ShapeNameLen(string n)
		{
			if (n == null || n.Length == 0) return 67;
			return  83;
		}

		internal static TEscherOPTRecord Create(byte[] aPict, TXlsImgType aPicType, string aPictureName, string aShapeName, TEscherDwgGroupCache aDwgGroupCache, TEscherDwgCache aDwgCache, TEscherContainerRecord aParent)
		{
			TEscherOPTRecord oRec = new TEscherOPTRecord(aPict, aPicType, aPictureName, aShapeName, aDwgGroupCache, aDwgCache, aParent);
			// AfterCreate fills BSEList and the names from the bytes just written, then the record
			// length is set from yt.
			oRec.AfterCreate();
			oRec.SetLength(oRec.yt);
			return oRec;
		}

		/// <summary>
		/// DataNoteDummy only selects this overload; the constructor never reads it.
		/// </summary>
		private TEscherOPTRecord(TEscherDwgGroupCache aDwgGroupCache, TEscherDwgCache aDwgCache, TEscherContainerRecord aParent, int DataNoteDummy):
			base (new TEscherRecordHeader(147, 61451, 54), aDwgGroupCache, aDwgCache, aParent)
		{
			byte[] b = {
						   0x80, 0x00,
						   0x00, 0x00,
						   0x00, 0x00,
						   0xBF, 0x00,
						   0x08, 0x00, 0x08, 0x00, 0x58, 0x01, 0x00, 0x00, 0x00, 0x00,
						   0x81, 0x01, 0x50, 0x00, 0x00, 0x08,							//Fill.Color.
						   0x83, 0x01, 0x50, 0x00, 0x00, 0x08,							//Fill2.Color.
						   0xBF, 0x01, 0x10, 0x00, 0x11, 0x00,
						   0x01, 0x02, 0x00, 0x00, 0x00, 0x00,
						   0x3F, 0x02, 0x03, 0x00, 0x03, 0x00,
						   0xBF, 0x03, 0x02, 0x00, 0x0A, 0x00
				};

			CreateThis();
			// The 54-byte template is the whole data, matching the header length.
			b.CopyTo(Data, 0);
		}

		internal static TEscherOPTRecord Create(TEscherDwgGroupCache aDwgGroupCache, TEscherDwgCache aDwgCache, TEscherContainerRecord aParent, int DataNoteDummy)
		{
			TEscherOPTRecord oRec = new TEscherOPTRecord(aDwgGroupCache, aDwgCache, aParent, DataNoteDummy);
			oRec.AfterCreate();
			oRec.SetLength(oRec.yt);
			return oRec;
		}


		private TEscherOPTRecord(TEscherDwgGroupCache aDwgGroupCache, TEscherDwgCache aDwgCache, TEscherContainerRecord aParent):
			base (new TEscherRecordHeader(51, 61451, 18), aDwgGroupCache, aDwgCache, aParent)
		{
			byte[] b = {
						   0xBF ,0x00,
				   0x08 ,0x00 ,0x08 ,0x00 ,
						   0x81, 0x01 ,0x09 ,0x00 ,0x00 ,0x08,	//Fill color.
						   0xC0, 0x01 ,0x40 ,0x00 ,0x00 ,0x08};	//Line color.

			CreateThis();
			// The 18-byte template is the whole data, matching the header length.
			b.CopyTo(Data, 0);
		}

		internal static TEscherOPTRecord Create(TEscherDwgGroupCache aDwgGroupCache, TEscherDwgCache aDwgCache, TEscherContainerRecord aParent)
		{
			TEscherOPTRecord oRec = new TEscherOPTRecord(aDwgGroupCache, aDwgCache, aParent);
			oRec.AfterCreate();
			oRec.SetLength(oRec.yt);
			return oRec;
		}

		internal override void Destroy()
		{
			// Each referenced blip drops this table's reference. The drawing group forgets the
			// table, since AfterCreate adds a table there only if it has a blip reference.
			if (BSEList.Length > 0)
			{
				for (int i = 0; i < BSEList.Length; i++)
				{
					BSEList[i].DestroyWithoutParents();
				}
				if (DwgCache.FDwgGroup != null)
					DwgCache.FDwgGroup.DestroyOptAlong((TEscherRecord)this);
			}


			if (FParent != null && FParent is TEscherSpContainerRecord)
				((TEscherSpContainerRecord)FParent).FOptRecord = null;

		}

		protected override TEscherRecord DoCopyTo(TEscherDwgCache NewDwgCache, TEscherDwgGroupCache NewDwgGroupCache, int RowOfs, int ColOfs)
		{
			TEscherOPTRecord ARec = (TEscherOPTRecord)base.DoCopyTo(NewDwgCache, NewDwgGroupCache, RowOfs, ColOfs);

			// CreateThis empties the copy's arrays and registers it with its new parent, so every
			// cache below is copied explicitly.
			ARec.CreateThis();
			
			if (DwgCache.FDwgGroup != null && TipList.Length > 0) 
					NewDwgCache.FDwgGroup.AddOptAlong((TEscherRecord)ARec);

			ARec.BSEList = new TEscherBSERecord[BSEList.Length];
			ARec.TipList = new long[TipList.Length];
			BSEList.CopyTo(ARec.BSEList, 0);
			TipList.CopyTo(ARec.TipList, 0);

			ARec.ShapeName = ShapeName;
			ARec.PictureName =  PictureName;
			ARec.Crop = (TCropArea)Crop.Clone();
			ARec.DxLineNamePtr = DxLineNamePtr;
			ARec.FWicthPercent = FWicthPercent;
			ARec.FFWicthFixed = FFWicthFixed;
			ARec.FFWicthLock = FFWicthLock;
			ARec.FGroupShapeInfo = FGroupShapeInfo;

			// When the target drawing group differs, each blip is copied into that group's store.
			// An equal existing entry is reused and the duplicate destroyed, so the copy points
			// only into its own store.
			if (NewDwgGroupCache != DwgGroupCache)
			{
				TEscherBStoreRecord bStore = NewDwgGroupCache.FBStore;
				for (int i = 0; i < BSEList.Length; i++)
				{
					TEscherBSERecord BSERec = (TEscherBSERecord)TEscherRecord.CopyTo(BSEList[i], NewDwgCache, NewDwgGroupCache, 0,0);

					int aBSEIndex = -1;
					if (!bStore.BStore.IndexOf(BSERec, ref aBSEIndex))
						bStore.BStore.SetValue(aBSEIndex, BSERec);
					else
						BSERec.Destroy();

					ARec.BSEList[i] = (TEscherBSERecord)bStore.BStore.GetValue(aBSEIndex);
				}
			}

			// Each referenced blip gains a parent for the copy, which balances the
			// DestroyWithoutParents calls in Destroy.
			if (ARec.BSEList.Length > 0)
			{
				for(int i = 0; i <ARec.BSEList.Length; i++)
				{
					ARec.BSEList[i].AddParent();
				}
			}
			return ARec;
		}

		internal override void AfterCreate()
		{
			// Without a drawing group there is no blip store to resolve indexes against, so
			// nothing is parsed.
			if (DwgCache.FDwgGroup == null) return;

			int i = 0;
			long ofsComplex = 0;
			// ofsComplex sums the lengths of earlier complex entries, so the current entry's
			// variable data starts at Instance()*6 + ofsComplex; e.g. with 4 entries and a 6-byte
			// picture name first, the name sits at 24 and the next complex data at 30.
			for (int aInstance = Instance(); aInstance > 0; aInstance--)
			{
				if (i + 6 > yt) XlsMessages.ThrowException(XlsErr.ErrLoadingEscher);
				int aPropId = BitOps.GetWord(Data, i);
				// The 0x4000 bit with 0x8000 clear marks a blip reference; its value is a 1-based
				// store index, and the offset of that value goes to TipList.
				if ((aPropId & 0x8000) == 0 && (aPropId & 0x4000) == 0x4000)
				{
					TEscherBSERecord[] oldBSE = BSEList;
					BSEList =  new TEscherBSERecord[oldBSE.Length + 1] ;
					oldBSE.CopyTo(BSEList, 0);
					BSEList[BSEList.Length-1] = (TEscherBSERecord)DwgGroupCache.FBStore.BStore.GetValue((int)BitOps.GetDWord(Data, i + 2) - 1);

					long[] oldTip = TipList;
					TipList =  new long[oldTip.Length + 1] ;
					oldTip.CopyTo(TipList, 0);
					TipList[TipList.Length-1] = i + 2;

					if (DwgCache.FDwgGroup != null && TipList.Length == 1) //Add it only in the first one.
						DwgCache.FDwgGroup.AddOptAlong((TEscherRecord)this);
				}

				// The low 14 bits are the property id; the name cases drop 2 bytes from the length
				// so the terminator is not decoded.
				switch(aPropId & 0x3fff)
				{
					case 0x105:
						int PictureNameLen = (int)BitOps.GetDWord(Data, i + 2);
						long ofsPictureName = ofsComplex;
						PictureName = Encoding.Unicode.GetString(Data, (int)ofsPictureName + Instance() * 6, PictureNameLen - 2);
						break;
					case 0x100:
						Crop.CropFromTop = BitOps.GetDWordP(Data, i + 2);
						break;
					case 0x101:
						Crop.CropFromBottom = BitOps.GetDWordP(Data, i + 2);
						break;
					case 0x102:
						Crop.CropFromLeft = BitOps.GetDWordP(Data, i + 2);
						break;
					case 0x103:
						Crop.CropFromRight = BitOps.GetDWordP(Data, i + 2);
						break;
					case 0x107:
						DxLineNamePtr = BitOps.GetDWord(Data, i + 2);
						break;
					case 0x108:
						FFWicthFixed = (int)BitOps.GetDWord(Data, i+2);
						break;
					case 0x109:
						FWicthPercent = (int)BitOps.GetDWord(Data, i+2);
						break;
					case 0x10A:
						FFWicthLock = (int)BitOps.GetDWord(Data, i+2);
						break;
					case 0x380:
						int aShapeNameLen = (int)BitOps.GetDWord(Data, i + 2);
						long ofsShapeName = ofsComplex;
						ShapeName = Encoding.Unicode.GetString(Data, (int)ofsShapeName + Instance() * 6, aShapeNameLen - 2);
						break;
					case 0x04:
						FGroupShapeInfo = (int)BitOps.GetDWord(Data, i + 2);
						break;
				}

				// Only complex entries move the variable-data offset.
				if ((aPropId & 0x8000) == 0x8000)
				{
					ofsComplex += BitOps.GetDWord(Data, i + 2);
				}

				i += 6;
			}
		}


		/// <summary>
		/// Lists every entry: complex ones as UTF-16 strings over their full stored length,
		/// terminator included, and simple ones as their 4-byte value.
		/// </summary>
		internal TShapeOptionList GetShapeOptionList()
		{
			TShapeOptionList ShapeOptionList = new TShapeOptionList();
			int i = 0;
			long ofsComplex = 0;
			for (int aInstance = Instance(); aInstance > 0; aInstance--)
			{
				if (i + 6 > yt) XlsMessages.ThrowException(XlsErr.ErrLoadingEscher);
				int aPropId = BitOps.GetWord(Data, i);

				if ((aPropId & 0x8000) == 0x8000)
				{
					long aValueLen = BitOps.GetDWord(Data, i + 2);
					string aValue = Encoding.Unicode.GetString(Data, (int)ofsComplex + Instance() * 6, (int)aValueLen);
					ofsComplex += aValueLen;
					ShapeOptionList.Add((TShapeOption)(aPropId & 0x3fff), aValue);
				}
				else
				{
					ShapeOptionList.Add((TShapeOption)(aPropId & 0x3fff), BitOps.GetDWord(Data, i + 2));
				}

				i += 6;
			}
			return ShapeOptionList;
		}

		internal string GetShapeName()
		{
			return ShapeName;
		}

		internal void SetShapeName(string value)
		{
			InsertShapeName(value);
			ShapeName = value;
		}



		/// <summary>
		/// For ids in [anId, aMaxId], reports the first match's offset, the number of matches,
		/// where its variable data starts and the total variable length of the matches. MinRecPos
		/// and MinCompRecPos give the first entry with id &gt;= anId and its variable-data
		/// position, which is where a new anId entry would go.
		/// </summary>
		private void FindVariableRecord(int anId, int aMaxId, out long aMinPos, out int aFoundCount, out long aComplPos, out long ComplexLen, out int MinRecPos, out int MinCompRecPos)
		{
			int i = 0;
			long ofsComplex = 0;

			int aCount = Instance();

			aMinPos = -1;
			ComplexLen = 0;
			aComplPos = -1;

			// Defaults point past the last entry and to the end of the data, which are used when
			// every id is below anId.
			MinRecPos = aCount * 6 ;
			MinCompRecPos = Data.Length;
			aFoundCount = 0;

			for (int aInstance = 0; aInstance < aCount; aInstance++)
			{
				if (i + 6 > yt) XlsMessages.ThrowException(XlsErr.ErrLoadingEscher); 
				int aPropId = BitOps.GetWord(Data, i);

				if ((aPropId & 0x3fff) >= anId && MinRecPos > i)
				{
					MinRecPos = i;
					MinCompRecPos = (int)(ofsComplex + aCount * 6);
				}

				if ((aPropId & 0x3fff) >= anId && (aPropId & 0x3fff) <= aMaxId)
				{
					if (aFoundCount == 0) aMinPos = i;
					if ((aPropId & 0x8000) == 0x8000) ComplexLen += BitOps.GetDWord(Data, i + 2);
					if (aFoundCount == 0) aComplPos = (ofsComplex + aCount * 6);
					aFoundCount++;
				}

				// Stops at the first id >= aMaxId, so entries are expected in ascending id order
				// and nothing past that point is counted.
				if (((aPropId & 0x3fff)) >= aMaxId) return;

				if ((aPropId & 0x8000) == 0x8000)
				{
					ofsComplex += BitOps.GetDWord(Data, i + 2);
				}

				i += 6;
			}
		}


		/// <summary>
		/// Removes OptRecordCount consecutive entries at ofsOpt and ComplexLen variable bytes at
		/// ofsComplex by copying three slices; e.g. for 40 bytes, one entry at 6 and 6 bytes at 30,
		/// it copies 0-5, then 12-29 to 6, then 36-39 to 24, giving 28 bytes.
		/// </summary>
		private void DoRemoveInstance(long ofsOpt, int OptRecordCount, long ofsComplex, long ComplexLen)
		{
			if (OptRecordCount <= 0) return;

			byte[] newData = new byte[Data.Length - 6 * OptRecordCount - ComplexLen];
			System.Array.Copy(Data, 0, newData, 0, (int)ofsOpt);
			System.Array.Copy(Data, (int)ofsOpt + 6 * OptRecordCount, newData, (int)ofsOpt, (int)(ofsComplex - ofsOpt - 6 * OptRecordCount));
			System.Array.Copy(Data, (int)ofsComplex + (int)ComplexLen, newData, (int)ofsComplex - 6 * OptRecordCount, Data.Length - (int)ofsComplex - (int)ComplexLen);
			Data = newData;

			// yr, yt and the record length shrink together; yr changes by 16 per entry.
			yr -= 16 * OptRecordCount;
			yt -= 6 * OptRecordCount + (int)ComplexLen;
			SetLength(Length - (6 * OptRecordCount + (int)ComplexLen));
		}

		/// <summary>
		/// Deletes every entry whose id is in [anId, aMaxId] together with its variable data; if
		/// there are no matches, nothing changes.
		/// </summary>
		internal void RemoveInstance(int anId, int aMaxId)
		{
			long ofsOpt, ComplexLen;
			long ofsComplex;
			int AddOfsOpt, AddOfsComplex, AddComplexLen; 

			FindVariableRecord(anId, aMaxId, out ofsOpt, out AddOfsOpt, out ofsComplex, out ComplexLen, out AddOfsComplex, out AddComplexLen);
			DoRemoveInstance(ofsOpt, AddOfsOpt, ofsComplex, ComplexLen);
		}




		/// <summary>
		/// Replaces the 0x380 name entry: any existing one is removed, then a new entry goes at the
		/// first position with id &gt;= 0x380 and its text at the matching variable-data position.
		/// A null or empty name only removes the entry.
		/// </summary>
		private void InsertShapeName(string aNewName)
		{
			if (aNewName == ShapeName) return;
			if (DwgCache.FDwgGroup == null) return;
			long ofsOpt, ofsComplex, ComplexLen;
			int RecPos, CompRecPos, FoundCount;
			FindVariableRecord(0x380, 0x380, out ofsOpt, out FoundCount, out ofsComplex, out ComplexLen, out RecPos, out CompRecPos);

			if (FoundCount >= 0)
			{
				DoRemoveInstance(ofsOpt, FoundCount, ofsComplex, ComplexLen);
				// CompRecPos was measured before the removal, so it moves back by the removed
				// entry bytes.
				CompRecPos -= 6 * FoundCount;
			}

			if (aNewName != null && aNewName.Length > 0)
			{
				// The data grows by a 6-byte entry, the UTF-16 name and a 2-byte terminator; e.g.
				// "Pic" adds 6 + 6 + 2 = 14 bytes.
				byte[] newData = new byte[Data.Length + 6 + aNewName.Length * 2 + 2];
				int i = (int)RecPos;
			
				System.Array.Copy(Data, 0, newData, 0, i);

				// The 0x8000 bit makes readers treat this as complex. The 0x4000 bit alone does
				// not make it a blip reference, because that test needs 0x8000 clear.
				BitOps.SetValue(newData, i, 0xC380); 
				i += 2;

				BitOps.SetValue(newData, i, (long)(aNewName.Length *2 + 2));

				// Entries and earlier variable data between the insertion point and CompRecPos
				// shift right by 6; the name follows them, then the rest of the data.
				System.Array.Copy(Data, RecPos, newData, RecPos + 6, CompRecPos - RecPos);

				Encoding.Unicode.GetBytes(aNewName).CopyTo(newData, CompRecPos + 6);

				i = CompRecPos + 6 + aNewName.Length *2;
				BitOps.SetValue(newData, i, 0); 
				i += 2;

				System.Array.Copy(Data, CompRecPos, newData, i, Data.Length - CompRecPos);

				Data = newData;

				yr += 16;
				yt += 6 + aNewName.Length *2 + 2;
				SetLength(Length + 6 + aNewName.Length *2 + 2);
			}

		}

		internal TCropArea GetCrop()
		{
			// Returns a clone, so callers cannot change the cached crop.
			return (TCropArea)Crop.Clone();
		}

		internal long GetDxLineNamePtr()
		{
			return DxLineNamePtr;
		}

		internal int GetCharsWiOffset()
		{
			// Property 0x109 as cached by AfterCreate, or 0 when it is absent.
			return FWicthPercent;
		}

		internal int GetCharsWiFixed()
		{
			return FFWicthFixed;
		}

		internal int GetCharsWiLock()
		{
			return FFWicthLock;
		}


		/// <summary>
		/// Builds a blip from the bytes and reuses an equal store entry (destroying the new one),
		/// or stores it at the position IndexOf gives. The stored entry gains a parent, and the
		/// 0-based index is returned.
		/// </summary>
		private int AddPicture(byte[] aPict, TXlsImgType aPicType)
		{
			TEscherBStoreRecord bStore = DwgGroupCache.FBStore;

			TEscherBSERecord BSERec = EscherGraphToBSE.CreateBSE(aPict, aPicType, DwgGroupCache, DwgCache);

			int aBSEIndex = 0;
			if (!bStore.BStore.IndexOf(BSERec, ref aBSEIndex))
				bStore.BStore.SetValue(aBSEIndex, BSERec);
			else
				BSERec.Destroy();

			((TEscherBSERecord)bStore.BStore.GetValue(aBSEIndex)).AddParent();

			return aBSEIndex;
		}



		internal override void SaveToStream(TOle2File DataStream, TBreakList BreakList)
		{
			// Each blip reference value in Data is overwritten with its BSE's PointerInFile just
			// before writing.
			for (int i = 0; i < TipList.Length; i++)
			{
				BitOps.SetValue(Data, (int)TipList[i], (long)BSEList[i].PointerInFile);
			}
			base.SaveToStream(DataStream, BreakList);
		}


		internal int GetRow()
		{
			// Other instances return 0 when there is no anchor cache, anchor record or client
			// anchor.
			if (SheetPr)
				return Row;

			TEscherRecord r = this.GetAnchor();
			TEscherSpContainerRecord scr = r as TEscherSpContainerRecord;

			if (DwgCache.FAnchorCache == null || r == null || scr.FIClientAnchor == null)
				return 0;

			
			return scr.GetRow();
		}

		internal int GetCol()
		{
			TEscherRecord r = this.GetAnchor();
			TEscherSpContainerRecord scr = r as TEscherSpContainerRecord;

			if (DwgCache.FAnchorCache == null || r == null || scr.FIClientAnchor == null)
				return 0;

			return scr.GetCol();
		}

		/// <summary>
		/// Used when a group's first shape has no client anchor. It takes the anchor of the first
		/// shape in the group's own parent and narrows it to FirstRecord with Adjust; otherwise it
		/// returns an empty anchor.
		/// </summary>
		private static TClientAnchor CheckGroup(TEscherSpgrContainerRecord ParentGroup, TEscherSpContainerRecord FirstRecord)
		{
			TEscherContainerRecord ParentAnchor = ParentGroup.GetParent();
			if (ParentAnchor != null && ParentAnchor.FChildContainers.Count > 0)
			{
				TEscherSpContainerRecord OldParent = ParentAnchor.FChildContainers[0] as TEscherSpContainerRecord;
				if (OldParent != null && OldParent.FOptRecord != null)
				{
					TClientAnchor aResult = OldParent.FOptRecord.GetClientAnchor();
					Adjust(aResult, FirstRecord, OldParent);
					return aResult;
				}
			}
			return new TClientAnchor();
		}

		/// <summary>
		/// Expresses MyParent's child rectangle as fractions of OldParent's group coordinates and
		/// stores them, or nests them inside an existing ChildAnchor. E.g. group 0-1000 wide with a
		/// child at 250-750 gives 0.25-0.75; inside an existing 0.2-0.6 that becomes 0.3-0.5.
		/// </summary>
		private static void Adjust(TClientAnchor aAnchor, TEscherSpContainerRecord MyParent, TEscherSpContainerRecord OldParent)
		{
			TEscherSpgrRecord group = OldParent.FindRec(typeof(FlexCel.XlsAdapter.TEscherSpgrRecord)) as TEscherSpgrRecord;
			if (group != null)
			{
				double GroupWidth = group.GetCoords()[2] - group.GetCoords()[0];
				double GroupHeight = group.GetCoords()[3] - group.GetCoords()[1];

				// A zero or negative group size leaves the anchor untouched and avoids dividing by
				// zero.
				if (GroupWidth > 0 && GroupHeight > 0)
				{
					TChildAnchor NewJoin = new TChildAnchor(
						(MyParent.FIAnchor.GetX1() - group.GetCoords()[0]) / GroupWidth,
						(MyParent.FIAnchor.GetY1() - group.GetCoords()[1]) / GroupHeight,
						(MyParent.FIAnchor.GetX2() - group.GetCoords()[0]) / GroupWidth,
						(MyParent.FIAnchor.GetY2() - group.GetCoords()[1]) / GroupHeight);

					if (aAnchor.ChildAnchor == null)
						aAnchor.ChildAnchor = NewJoin;
					else
					{
						aAnchor.ChildAnchor = new TChildAnchor(
							aAnchor.ChildAnchor.Dx1 + (aAnchor.ChildAnchor.Dx2 - aAnchor.ChildAnchor.Dx1) * NewJoin.Dx1,
							aAnchor.ChildAnchor.Dy1 + (aAnchor.ChildAnchor.Dy2 - aAnchor.ChildAnchor.Dy1) * NewJoin.Dy1,
							aAnchor.ChildAnchor.Dx1 + (aAnchor.ChildAnchor.Dx2 - aAnchor.ChildAnchor.Dx1) * NewJoin.Dx2,
							aAnchor.ChildAnchor.Dy1 + (aAnchor.ChildAnchor.Dy2 - aAnchor.ChildAnchor.Dy1) * NewJoin.Dy2);
					}
				}
			}
		}

		/// <summary>
		/// Starts from the parent shape's client anchor. For a grouped shape (FIAnchor set), it
		/// uses the first group member's anchor, or CheckGroup when that member has none, then
		/// narrows the result to this shape with Adjust.
		/// </summary>
		internal TClientAnchor GetClientAnchor()
		{
			if (DwgCache.FAnchorCache == null) return new TClientAnchor();

			TEscherSpContainerRecord Parent = this.GetParent() as TEscherSpContainerRecord;

			if (Parent == null) return new TClientAnchor();
		
			TClientAnchor aResult;
			if (Parent.FIClientAnchor == null)
				aResult = new TClientAnchor();
			else 
				aResult = ((TEscherImageAnchorRecord)Parent.FIClientAnchor).GetAnchor();

			if (Parent.FIAnchor != null)
			{
				TEscherSpgrContainerRecord ParentGroup = Parent.GetParent() as TEscherSpgrContainerRecord;
				if (ParentGroup != null && ParentGroup.FChildContainers.Count > 0)
				{
					TEscherSpContainerRecord FirstRecord = ParentGroup.FChildContainers[0] as TEscherSpContainerRecord;
					if (FirstRecord.FIClientAnchor != null)
						aResult = ((TEscherImageAnchorRecord)FirstRecord.FIClientAnchor).GetAnchor();
					else 	
						aResult = CheckGroup(ParentGroup, FirstRecord);
					Adjust(aResult, Parent, FirstRecord);
				}
			}

			return aResult;

		}

		internal THeaderOrFooterAnchor GetHeaderOrFooterAnchor()
		{
			TEscherRecord r = this.GetAnchor();
			TEscherSpContainerRecord scr = r as TEscherSpContainerRecord;
			// Returns a (0, 0) anchor when no client anchor is reachable.
			if (DwgCache.FAnchorCache == null || scr == null || scr.FIClientAnchor == null)
				return new THeaderOrFooterAnchor(0, 0);

			return ((TEscherHeaderAnchorRecord)scr.FIClientAnchor).GetAnchor();
		}

		internal void SetClientAnchor(TClientAnchor NewAnchor)
		{
			TEscherRecord r = this.GetAnchor();
			TEscherSpContainerRecord scr = r as TEscherSpContainerRecord;
			// Does nothing when no client anchor is reachable.
			if (DwgCache.FAnchorCache == null || scr == null || scr.FIClientAnchor == null)
				return;

			((TEscherImageAnchorRecord)scr.FIClientAnchor).SetAnchor(NewAnchor);
		}

		internal void SetHeaderOrFooterAnchor(THeaderOrFooterAnchor NewAnchor)
		{
			TEscherRecord r = this.GetAnchor();
			TEscherSpContainerRecord scr = r as TEscherSpContainerRecord;
			if (DwgCache.FAnchorCache == null || scr == null || scr.FIClientAnchor == null)
				return;
			((TEscherHeaderAnchorRecord)scr.FIClientAnchor).SetAnchor(NewAnchor);
		}


		internal void SetPictureRecord(TEscherBSERecord aBSERecord)
		{
			// Needs exactly one blip reference. Data is not touched, because SaveToStream rewrites
			// the value from BSEList[0].
			if (BSEList.Length != 1)
				XlsMessages.ThrowException(XlsErr.ErrChangingEscher);

			if (BSEList[0] == aBSERecord) return;

			// The new entry gains its parent before the old one is released.
			aBSERecord.AddParent();
			BSEList[0].DestroyWithoutParents();
			BSEList[0] = aBSERecord;
		}
	

		
		internal void SetPictureRecord(byte[] aPic, TXlsImgType aPicType)
		{
			// Stores the picture in the blip store, reusing an equal entry, then swaps it in
			// through the overload above.
			TEscherBStoreRecord bStore = DwgGroupCache.FBStore;

			TEscherBSERecord BSERec = EscherGraphToBSE.CreateBSE(aPic, aPicType, DwgGroupCache, DwgCache);
			int aBSEIndex = -1;
			if (!bStore.BStore.IndexOf(BSERec, ref aBSEIndex))
				bStore.BStore.SetValue(aBSEIndex, BSERec);
			else
				BSERec.Destroy();

			SetPictureRecord((TEscherBSERecord)bStore.BStore.GetValue(aBSEIndex));
		}

		internal void GetPictureRecord(Stream Output, ref TXlsImgType aPicType)
		{
			// Only tables with exactly one blip reference can export their picture.
			if (BSEList.Length != 1)
				XlsMessages.ThrowException(XlsErr.ErrChangingEscher);

			BSEList[0].ExtractBlip(Output, ref aPicType);
		}

		internal long GetPictureSize()
		{
			if (BSEList.Length != 1)
				XlsMessages.ThrowException(XlsErr.ErrChangingEscher);

			return BSEList[0].GetBlipSize();
		}

	}
	#endregion
}
