/*
 * Models the records of an Escher drawing tree as objects backed by a byte array, where each one
 * links itself into a shared cache or into its parent shape container. The constructors and
 * DoCopyTo register a record with its parent container (anchors, shape record), its drawing cache
 * (Dg, solver, shape list) or its drawing-group cache (BStore, Dgg), and report an error through
 * XlsMessages when a second record of a one-per-cache kind registers; Destroy removes those links
 * again. The image anchor moves its cells when a range is inserted and decides whether it goes
 * along with a range copy or delete. Picture entries keep a reference count in their own data and
 * leave the store when it drops to zero, while copied shapes take new ids from the drawing's Dg
 * record.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using FlexCel.Core;

namespace FlexCel.XlsAdapter
{
    /// <summary>
    /// Data holds ten 16-bit fields read with BitConverter: the anchor type at offset 0, then Col1,
    /// Dx1, Row1, Dy1, Col2, Dx2, Row2 and Dy2 at offsets 2 through 16.
    /// </summary>
    internal class TEscherImageAnchorRecord: TEscherBaseClientAnchorRecord
    {
        internal TEscherImageAnchorRecord(TEscherRecordHeader aEscherHeader, TEscherDwgGroupCache aDwgGroupCache, TEscherDwgCache aDwgCache, TEscherContainerRecord aParent)
            : base(aEscherHeader, aDwgGroupCache, aDwgCache, aParent)
        {
        }

        /// <summary>
        /// Takes its bytes from the given anchor, and makes the loaded size equal to the full data
        /// size so the record counts as complete.
        /// </summary>
        internal TEscherImageAnchorRecord(TClientAnchor aAnchor, TEscherRecordHeader aEscherHeader, TEscherDwgGroupCache aDwgGroupCache, TEscherDwgCache aDwgCache, TEscherContainerRecord aParent)
            : base(aEscherHeader, aDwgGroupCache, aDwgCache, aParent)
        {
            Data = aAnchor.GetData();
            LoadedDataSize = TotalDataSize;
        }

        /// <summary>
        /// Unlinks the record from the drawing's anchor list when a drawing exists, and clears the
        /// parent container's right-anchor link so the container does not keep a destroyed anchor.
        /// </summary>
        internal override void Destroy()
        {
            base.Destroy();
            if (DwgCache.FDrawing != null)
                DwgCache.FDrawing.RemoveAnchor(this);
            if (FParent != null)
                ((TEscherSpContainerRecord)FParent).FRightAnchor = null;
        }

        /// <summary>
        /// The base copy belongs to the new caches; the copy is then linked as its parent's right
        /// anchor and shifted by the offsets. For example, Row1 3 and Row2 5 copied with RowOfs 10
        /// become 13 and 15.
        /// </summary>
        protected override TEscherRecord DoCopyTo(TEscherDwgCache NewDwgCache, TEscherDwgGroupCache NewDwgGroupCache, int RowOfs, int ColOfs)
        {
            TEscherImageAnchorRecord res = (TEscherImageAnchorRecord)base.DoCopyTo(NewDwgCache, NewDwgGroupCache, RowOfs, ColOfs);
            res.Init();
            ((TEscherSpContainerRecord)res.FParent).FRightAnchor = res;
            res.Row1 += RowOfs;
            res.Row2 += RowOfs;
            res.Col1 += ColOfs;
            res.Col2 += ColOfs;
            return res;
        }

        /// <summary>
        /// Only the low two bits matter to ArrangeInsertRange, AllowCopy and AllowDelete. As with
        /// every field here, the setter casts to ushort, so any value outside 0 to 65535 wraps.
        /// </summary>
        internal int AnchorType
        {
            get
            {
                return BitConverter.ToUInt16(Data, 0);
            }
            set
            {
                BitConverter.GetBytes((ushort)value).CopyTo(Data, 0);
            }
        }

        internal override int Col1
        {
            get
            {
                return BitConverter.ToUInt16(Data, 2);
            }
            set
            {
                BitConverter.GetBytes((ushort)value).CopyTo(Data, 2);
            }
        }

        internal int Dx1
        {
            get
            {
                return BitConverter.ToUInt16(Data, 4);
            }
            set
            {
                BitConverter.GetBytes((ushort)value).CopyTo(Data, 4);
            }
        }

        internal override int Row1
        {
            get
            {
                return BitConverter.ToUInt16(Data, 6);
            }
            set
            {
                BitConverter.GetBytes((ushort)value).CopyTo(Data, 6);
            }
        }

        internal int Dy1
        {
            get
            {
                return BitConverter.ToUInt16(Data, 8);
            }
            set
            {
                BitConverter.GetBytes((ushort)value).CopyTo(Data, 8);
            }
        }

        internal int Col2
        {
            get
            {
                return BitConverter.ToUInt16(Data, 10);
            }
            set
            {
                BitConverter.GetBytes((ushort)value).CopyTo(Data, 10);
            }
        }

        internal int Dx2
        {
            get
            {
                return BitConverter.ToUInt16(Data, 12);
            }
            set
            {
                BitConverter.GetBytes((ushort)value).CopyTo(Data, 12);
            }
        }

        internal int Row2
        {
            get
            {
                return BitConverter.ToUInt16(Data, 14);
            }
            set
            {
                BitConverter.GetBytes((ushort)value).CopyTo(Data, 14);
            }
        }

        internal int Dy2
        {
            get
            {
                return BitConverter.ToUInt16(Data, 16);
            }
            set
            {
                BitConverter.GetBytes((ushort)value).CopyTo(Data, 16);
            }
        }

        /// <summary>
        /// The TClientAnchor argument order is row, dy, col, dx, which differs from the stored
        /// order of col, dx, row, dy.
        /// </summary>
        internal TClientAnchor GetAnchor()
        {
            return new TClientAnchor((TFlxAnchorType)AnchorType, Row1, Dy1, Col1, Dx1, Row2, Dy2, Col2, Dx2);
        }

        internal void SetAnchor(TClientAnchor value)
        {
            // Each field has its own offset, so the order of these writes does not change the
            // result.
            this.AnchorType = (int) value.AnchorType;
            this.Row1 = value.Row1;
            this.Dy1 = value.Dy1;
            this.Row2 = value.Row2;
            this.Dy2 = value.Dy2;
            this.Col1 = value.Col1;
            this.Dx1 = value.Dx1;
            this.Col2 = value.Col2;
            this.Dx2 = value.Dx2;
        }


        /// <summary>
        /// Moves the anchor's cells after rows or columns are inserted into the range, or removed
        /// from it when the counts are negative.
        /// </summary>
        internal override void ArrangeInsertRange(TXlsCellRange CellRange, int aRowCount, int aColCount, TSheetInfo SheetInfo, bool Forced)
        {
            base.ArrangeInsertRange(CellRange, aRowCount, aColCount, SheetInfo, Forced);

            // Anchors move only while the first sheet of the operation is being parsed.
            if (SheetInfo.ParsedSheetIndex != SheetInfo.FirstSheetIndex) return;

            int anchorType = AnchorType;
            // Forced insertion treats every anchor as type 2, so both corners move together.
            if (Forced) anchorType = 2;

            // The low two bits choose the behaviour, and a value of 3 leaves the anchor unchanged.
            switch (anchorType & 3)
            {
                // Each corner moves on its own here, so inserting rows between Row1 and Row2 makes
                // the shape taller.
                case 0:
                    if (Row1 >= CellRange.Top && Col1 >= CellRange.Left && Col1 <= CellRange.Right)
                    {
                        // For example, with Row1 10, range Top 5, RowCount 3 and aRowCount 2,
                        // TmpRow is 16 and Row1 is asked to shift by 6, with 65535 and the range
                        // top passed as limits.
                        int TmpRow = Row1 + aRowCount * CellRange.RowCount;
                        
                        Row1 = BitOps.AdjustLetS(Row1, TmpRow - Row1, 65535, CellRange.Top);
                        
                        // When the target lands above the range top (for example Row1 6, Top 5,
                        // RowCount 3, aRowCount -1 gives 3), the row offset is reset to 0.
                        if (TmpRow < CellRange.Top) Dy1 = 0;
                    }
                    // Both row tests check Col1, so the second corner follows the column of the
                    // first.
                    if (Row2 >= CellRange.Top && Col1 >= CellRange.Left && Col1 <= CellRange.Right)
                    {
                        int TmpRow = Row2 + aRowCount * CellRange.RowCount;
                        
                        Row2 = BitOps.AdjustLetS(Row2, TmpRow - Row2, 65535, CellRange.Top);
                        
                        if (TmpRow < CellRange.Top) Dy2 = 0;
                    }

                    // This runs after the row step, so the test uses Row1 as it has already been
                    // moved.
                    if (Col1 >= CellRange.Left && Row1 >= CellRange.Top && Row1 <= CellRange.Bottom)
                    {
                        int TmpCol = Col1 + aColCount * CellRange.ColCount;

                        Col1 = BitOps.AdjustLetS(Col1, TmpCol - Col1, 255, CellRange.Left);
                        
                        if (TmpCol < CellRange.Left) Dx1 = 0;
                    }
                    // The Col2 test also checks Row1 rather than Row2.
                    if (Col2 >= CellRange.Left && Row1 >= CellRange.Top && Row1 <= CellRange.Bottom)
                    {
                        int TmpCol = Col2 + aColCount * CellRange.ColCount;
                        
                        Col2 = BitOps.AdjustLetS(Col2, TmpCol - Col2, 255, CellRange.Left);
                        
                        if (TmpCol < CellRange.Left) Dx2 = 0;
                    }
                    break;

                //if two cell we need to move left or up the second cell when the first one moves
                case 1:
                // Only the first corner decides whether the anchor moves, and the second corner
                // follows it by the same amount so the shape keeps its size.
                case 2:
                    if (Row1 >= CellRange.Top && Col1 >= CellRange.Left && Col1 <= CellRange.Right)
                    {
                        // The starting row is saved so that Row2 shifts by how far Row1 actually
                        // moved after the limits, and not by the requested amount.
                        int InitRow = Row1;                        
                        Row1 = BitOps.AdjustLetS(Row1, aRowCount * CellRange.RowCount, 65535, CellRange.Top);
                        // For example, with Row1 10 and Row2 14, Top 5, RowCount 2 and aRowCount
                        // 1, Row1 becomes 12 and Row2 moves by 2 to 16, with the new Row1 passed
                        // as its lower limit.
                        Row2 = BitOps.AdjustLetS(Row2, Row1 - InitRow, 65535, Row1);
                    }
                    // Like the row branch, an anchor right of the left edge moves only when its
                    // row lies inside the range.
                    if (Col1 >= CellRange.Left && Row1 >= CellRange.Top && Row1 <= CellRange.Bottom)
                    {
                        int InitCol = Col1;
                        Col1 = BitOps.AdjustLetS(Col1, aColCount * CellRange.ColCount, 255, CellRange.Left);
                        // The same size-keeping rule applies to columns, with 255 as the column
                        // limit.
                        Col2 = BitOps.AdjustLetS(Col2, Col1 - InitCol, 255, Col1);
                    }
                    break;
            }
        }

        /// <summary>
        /// Copying is allowed only for types 0 and 2 in the low bits, and only when the whole
        /// rectangle lies inside the bounds; for example, rows 2 to 4 and columns 1 to 3 inside
        /// rows 1 to 10 and columns 1 to 5 give true.
        /// </summary>
        internal override bool AllowCopy(int FirstRow, int LastRow, int FirstCol, int LastCol)
        {
            if ((AnchorType & 3) != 0 && (AnchorType & 3) != 2) return false;
            return (Row1 >= FirstRow && Row2 <= LastRow && Col1 >= FirstCol && Col2 <= LastCol);
        }

        internal override bool AllowDelete(int FirstRow, int LastRow, int FirstCol, int LastCol)
        {
            // Low bits of 0 pass, and so does a type of exactly 1, because the second test
            // compares the whole value; a type of 5 (low bits 1) returns false.
            if ((AnchorType & 3) != 0 && AnchorType != 1) return false;
            return (Row1 >= FirstRow && Row2 <= LastRow && Col1 >= FirstCol && Col2 <= LastCol);
        }
    }

    /// <summary>
    /// Data holds four signed 32-bit coordinates, x1, y1, x2 and y2, at offsets 0, 4, 8 and 12, and
    /// the record registers itself as its parent container's left anchor.
    /// </summary>
    internal class TEscherChildAnchorRecord : TEscherDataRecord
    {
        internal TEscherChildAnchorRecord(TEscherRecordHeader aEscherHeader, TEscherDwgGroupCache aDwgGroupCache, TEscherDwgCache aDwgCache, TEscherContainerRecord aParent)
            : base(aEscherHeader, aDwgGroupCache, aDwgCache, aParent)
        {
            Init();
        }

        /// <summary>
        /// Kept separate from the constructor so that DoCopyTo can link the copy to its own parent.
        /// </summary>
        protected void Init()
        {
            if (FParent != null)
                ((TEscherSpContainerRecord)FParent).FLeftAnchor = this;
        }

        /// <summary>
        /// Clears the parent's left-anchor link so the container does not point at a destroyed
        /// record.
        /// </summary>
        internal override void Destroy()
        {
            base.Destroy();
            if (FParent != null)
                ((TEscherSpContainerRecord)FParent).FLeftAnchor = null;
        }

        protected override TEscherRecord DoCopyTo(TEscherDwgCache NewDwgCache, TEscherDwgGroupCache NewDwgGroupCache, int RowOfs, int ColOfs)
        {
            TEscherChildAnchorRecord res = (TEscherChildAnchorRecord)base.DoCopyTo(NewDwgCache, NewDwgGroupCache, RowOfs, ColOfs);
            res.Init();
            ((TEscherSpContainerRecord)res.FParent).FLeftAnchor = res;
            return res;
        }

        internal int x1
        {
            get
            {
                return BitConverter.ToInt32(Data, 0);
            }
            set
            {
                BitConverter.GetBytes(value).CopyTo(Data, 0);
            }
        }

        internal int y1
        {
            get
            {
                return BitConverter.ToInt32(Data, 4);
            }
            set
            {
                BitConverter.GetBytes(value).CopyTo(Data, 4);
            }
        }

        internal int x2
        {
            get
            {
                return BitConverter.ToInt32(Data, 8);
            }
            set
            {
                BitConverter.GetBytes(value).CopyTo(Data, 8);
            }
        }

        internal int y2
        {
            get
            {
                return BitConverter.ToInt32(Data, 12);
            }
            set
            {
                BitConverter.GetBytes(value).CopyTo(Data, 12);
            }
        }
    }

    /// <summary>
    /// Holds the picture entries of a drawing group, and only one store can register with each
    /// group cache.
    /// </summary>
    internal class TEscherBStoreRecord : TEscherContainerRecord
    {

        internal TEscherBStoreRecord(TEscherRecordHeader aEscherHeader, TEscherDwgGroupCache aDwgGroupCache, TEscherDwgCache aDwgCache, TEscherContainerRecord aParent)
            : base(aEscherHeader, aDwgGroupCache, aDwgCache, aParent)
        {
            SaveBStore(this);
        }

        /// <summary>
        /// A second store in the same group reports ErrBStoreDuplicated instead of replacing the
        /// first one.
        /// </summary>
        void SaveBStore(TEscherBStoreRecord bStore)
        {
            if (DwgGroupCache.FBStore == null)
            {
                DwgGroupCache.FBStore = bStore;
                return;
            }

            XlsMessages.ThrowException(XlsErr.ErrBStoreDuplicated);
        }

        override protected TEscherRecord DoCopyTo(TEscherDwgCache NewDwgCache, TEscherDwgGroupCache NewDwgGroupCache, int RowOfs, int ColOfs)
        {
            TEscherBStoreRecord res = (TEscherBStoreRecord)base.DoCopyTo(NewDwgCache, NewDwgGroupCache, RowOfs, ColOfs);
            // The copy registers with its own group cache, so the copied group gets its own store.
            res.SaveBStore(res);
            return res;
        }

        internal override void Destroy()
        {
            base.Destroy();
            // Clearing the link lets another store register in this group later.
            DwgGroupCache.FBStore = null;
        }


        /// <summary>
        /// Indexes are 1-based, so index 1 increments Records[0], and 0 or any value above Count
        /// reports ErrExcelInvalid.
        /// </summary>
        internal void Used(int index)
        {
            if (index < 1 || index > Records.Count)
                XlsMessages.ThrowException(XlsErr.ErrExcelInvalid);
            ((TEscherBSERecord)Records[index - 1]).Inc();
        }

        /// <summary>
        /// Dec can remove the entry from Records, which moves every later entry down by one 1-based
        /// index.
        /// </summary>
        internal void Unused(int index)
        {
            if (index < 1 || index > Records.Count)
                XlsMessages.ThrowException(XlsErr.ErrExcelInvalid);
            ((TEscherBSERecord)Records[index - 1]).Dec();
        }

        /// <summary>
        /// Renumbers the entries before writing, so UserIndex matches each entry's current
        /// position; after the second of three entries is removed, the old third entry gets 2.
        /// </summary>
        internal override void SaveToStream(TOle2File DataStream, TBreakList BreakList)
        {
            for (int i = 0; i < Records.Count; i++)
            {
                ((TEscherBSERecord)Records[i]).UserIndex = i + 1;
            }            

            base.SaveToStream(DataStream, BreakList);

        }

    }

    /// <summary>
    /// Data starts with a 36-byte entry header, whose first byte is the picture type and whose
    /// bytes 2 to 17 serve as the comparison key, with a reference count as a cardinal at offset
    /// 24. The picture record follows the header.
    /// </summary>
    internal class TEscherBSERecord : TEscherDataRecord
    {
        /// <summary>
        /// Set from the entry's 1-based position each time the store is saved.
        /// </summary>
        internal int UserIndex;

        internal TEscherBSERecord(TEscherRecordHeader aEscherHeader, TEscherDwgGroupCache aDwgGroupCache, TEscherDwgCache aDwgCache, TEscherContainerRecord aParent)
            : base(aEscherHeader, aDwgGroupCache, aDwgCache, aParent)
        {
        }

        internal void Inc()
        {
            BitOps.IncCardinal(this.Data, 24, 1);
        }

        internal void Dec()
        {
            // When the count reaches zero, the entry removes itself from the group's store, which
            // changes the indexes of the entries after it.
            BitOps.IncCardinal(this.Data, 24, -1);
            if (RefCount == 0 && DwgGroupCache.FBStore != null)
                DwgGroupCache.FBStore.Records.Remove(this);
        }

        internal long RefCount
        {
            get
            {
                return BitOps.GetCardinal(this.Data, 24);
            }
        }

        /// <summary>
        /// Orders entries by total size first, then byte by byte over offsets 2 to 17, so the
        /// reference count is ignored and two entries for the same picture with different counts
        /// compare equal.
        /// </summary>
        internal override int CompareRec(TEscherRecord aRecord)
        {

            //Even when Escher files are supposed to be different if they don't have the same number of records,
            //here we don't care and do a very optimistic compare.
            if (TotalDataSize < aRecord.TotalDataSize) return -1;
            if (TotalDataSize > aRecord.TotalDataSize) return +1;
            // This cast is reached only when the sizes are equal, and it throws
            // InvalidCastException if the other record is not a BSE record.
            TEscherBSERecord TheOther = (TEscherBSERecord)aRecord;

            for (int i = 2; i < 18; i++)
            {
                if (this.Data[i] < TheOther.Data[i]) return -1;
                if (this.Data[i] > TheOther.Data[i]) return +1;
            }
            return 0;
        }

        internal void SaveToStream(byte[] bse, TEscherRecordHeader blipHeader, Stream blipStream)
        {
            // The sizes must match exactly: with a header of 8 bytes and a picture of 1000 bytes,
            // TotalDataSize must be 36 + 8 + 1000 = 1044.
            if (36 + blipStream.Length + blipHeader.HeaderSize != TotalDataSize) XlsMessages.ThrowException(XlsErr.ErrInternal); //should never happen.

            // The layout is the entry header at 0, the picture record header at 36 and the picture
            // bytes right after that header.
            bse.CopyTo(Data, 0);
            blipHeader.GetData().CopyTo(Data, 36);
            Sh.StreamCopy(blipStream, Data, 36 + blipHeader.HeaderSize, (int)blipStream.Length);            
            LoadedDataSize = TotalDataSize;
        }

        /// <summary>
        /// Writes the picture as a standalone file and reports its type through aImgF, based on the
        /// picture type byte.
        /// </summary>
        internal void SaveBlip(Stream fileStream, ref TXlsImgType aImgF)
        {
            msoblip blipType = (msoblip)this.Data[0];
            switch (blipType)
            {
                case msoblip.EMF:
                    aImgF = TXlsImgType.Emf;
                    break;

                case msoblip.WMF:
                    aImgF = TXlsImgType.Wmf;
                    break;

                case msoblip.JPEG:
                    aImgF = TXlsImgType.Jpeg;
                    break;

                case msoblip.PNG:
                    aImgF = TXlsImgType.Png;
                    break;

                case msoblip.DIB:
                    aImgF = TXlsImgType.Bmp;
                    break;

                default:
                    aImgF = TXlsImgType.Unknown;
                    break;
            }


            // Bitmap-style pictures skip one extra byte before the image data, so the data starts
            // at 36 + 8 + headerOfs, which is 61 for PNG and 60 for a metafile.
            int headerOfs = 16;
            if (aImgF == TXlsImgType.Jpeg || aImgF == TXlsImgType.Png || aImgF == TXlsImgType.Bmp) headerOfs = 17;

            if (aImgF == TXlsImgType.Bmp)
            {
                // DIB data has no file header, so a 14-byte one is built: the BMP signature at 0,
                // the file size at 2 (14 plus the image bytes), reserved bytes left at zero, and a
                // pixel offset of 54 (14 plus a 40-byte info header).
                byte[] BmpHeader = new byte[14];
                BitConverter.GetBytes((ushort)0x4D42).CopyTo(BmpHeader, 0);
                BitConverter.GetBytes((uint)(14 + TotalDataSize - 36 - 8 - headerOfs)).CopyTo(BmpHeader, 2);
                BitConverter.GetBytes((uint)54).CopyTo(BmpHeader, 10);
                fileStream.Write(BmpHeader, 0, BmpHeader.Length);

            }

            if (aImgF == TXlsImgType.Wmf || aImgF == TXlsImgType.Emf)
            {                
                // Metafiles and unknown types both go through TiffToWmf from the same offset,
                // differing only in the last flag, and return before the raw write below.
                XlsMetafiles.TiffToWmf(Data, 44 + headerOfs, fileStream, false);                
                return;
            }

            if (aImgF == TXlsImgType.Unknown)
            {
                XlsMetafiles.TiffToWmf(Data, 44 + headerOfs, fileStream, true);
                return;
            }

            // For example, a PNG entry with TotalDataSize 1061 writes 1000 bytes starting at
            // offset 61.
            fileStream.Write(Data, 44 + headerOfs, TotalDataSize - 36 - 8 - headerOfs);
        }

    }

    /// <summary>
    /// The drawing's one Dg record, with Data holding the shape count at offset 0 and the last
    /// shape id handed out at offset 4, both as 32-bit cardinals.
    /// </summary>
    internal class TEscherDgRecord : TEscherDataRecord
    {

        internal TEscherDgRecord(TEscherRecordHeader aEscherHeader, TEscherDwgGroupCache aDwgGroupCache, TEscherDwgCache aDwgCache, TEscherContainerRecord aParent)
            : base(aEscherHeader, aDwgGroupCache, aDwgCache, aParent)
        {
            SaveDg(this);
        }

        void SaveDg(TEscherDgRecord dg)
        {
            if (DwgCache.FDgRecord == null)
            {
                DwgCache.FDgRecord = dg;
                return;
            }

            XlsMessages.ThrowException(XlsErr.ErrDgDuplicated);
        }

        /// <summary>
        /// Builds a fresh record with eight data bytes, seeded with the given count and id.
        /// </summary>
        internal TEscherDgRecord(long ShapeCount, long MaxSpId, TEscherDwgGroupCache aDwgGroupCache, TEscherDwgCache aDwgCache, TEscherContainerRecord aParent)
            : base(new TEscherRecordHeader(0x10, 0xF008, 8), aDwgGroupCache, aDwgCache, aParent)
        {
            SaveDg(this);
            BitOps.SetCardinal(this.Data, 0, ShapeCount);
            BitOps.SetCardinal(this.Data, 4, MaxSpId);
            LoadedDataSize = TotalDataSize;
        }

        internal override void Destroy()
        {
            base.Destroy();
            DwgCache.FDgRecord = null;
        }

        override protected TEscherRecord DoCopyTo(TEscherDwgCache NewDwgCache, TEscherDwgGroupCache NewDwgGroupCache, int RowOfs, int ColOfs)
        {
            // The copied drawing starts again with no shapes and a last id of 1025, so its first
            // GetAnchorID call returns 1026 and sets the count to 1.
            TEscherDgRecord res = (TEscherDgRecord)base.DoCopyTo(NewDwgCache, NewDwgGroupCache, RowOfs, ColOfs);
            res.SaveDg(res);
            BitOps.SetCardinal(res.Data, 0, 0);
            BitOps.SetCardinal(res.Data, 4, 1024 + 1);
            return res;
        }

        /// <summary>
        /// Each new shape bumps both the shape count and the last id; the last id, not the count,
        /// is returned as the new id.
        /// </summary>
        internal long GetAnchorID()
        {
            BitOps.IncCardinal(Data, 0, 1);
            BitOps.IncCardinal(Data, 4, 1);

            // For example, with a count of 3 and a last id of 1030, the call leaves 4 and 1031 and
            // returns 1031.
            return BitOps.GetCardinal(Data, 4);
        }

        /// <summary>
        /// Only the count goes down; the last id stays, so the ids of removed shapes are not handed
        /// out again.
        /// </summary>
        internal void DestroyClientAnchor()
        {
            BitOps.IncCardinal(Data, 0, -1);
        }

    }

    /// <summary>
    /// The drawing group's one Dgg record; a second one in the same group reports ErrDggDuplicated.
    /// </summary>
    internal class TEscherDggRecord : TEscherDataRecord
    {
        internal TEscherDggRecord(TEscherRecordHeader aEscherHeader, TEscherDwgGroupCache aDwgGroupCache, TEscherDwgCache aDwgCache, TEscherContainerRecord aParent)
            : base(aEscherHeader, aDwgGroupCache, aDwgCache, aParent)
        {
            SaveDgg(this);
        }

        void SaveDgg(TEscherDggRecord dgg)
        {
            if (DwgGroupCache.FDggRecord == null)
            {
                DwgGroupCache.FDggRecord = dgg;
                return;
            }

            XlsMessages.ThrowException(XlsErr.ErrDggDuplicated);
        }

        /// <summary>
        /// A fresh record has 24 data bytes, with cardinals 1, 2, 1 and 1 at offsets 0 to 12 and
        /// the bytes at 16 and 20 set to 1.
        /// </summary>
        internal TEscherDggRecord(TEscherDwgGroupCache aDwgGroupCache, TEscherDwgCache aDwgCache, TEscherContainerRecord aParent)
            : base(new TEscherRecordHeader(0, 0xF006, 24), aDwgGroupCache, aDwgCache, aParent)
        {
            SaveDgg(this);
            BitOps.SetCardinal(this.Data, 0, 1);
            BitOps.SetCardinal(this.Data, 4, 2);
            BitOps.SetCardinal(this.Data, 8, 1);
            BitOps.SetCardinal(this.Data, 12, 1);

            this.Data[16] = 1;

            this.Data[20] = 1;

            LoadedDataSize = 24;
        }

        internal override void Destroy()
        {
            base.Destroy();
            DwgGroupCache.FDggRecord = null;
        }

        override protected TEscherRecord DoCopyTo(TEscherDwgCache NewDwgCache, TEscherDwgGroupCache NewDwgGroupCache, int RowOfs, int ColOfs)
        {
            TEscherDggRecord res = (TEscherDggRecord)base.DoCopyTo(NewDwgCache, NewDwgGroupCache, RowOfs, ColOfs);
            res.SaveDgg(res);
            return res;
        }

        /// <summary>
        /// The fourth cardinal, at offset 12, which starts at 1 in a fresh record.
        /// </summary>
        internal long ClusterID
        {
            get
            {
                return BitOps.GetCardinal(Data, 0xC);
            }
            set
            {
                BitOps.SetCardinal(Data, 0xC, value);
            }
        }

    }

    /// <summary>
    /// A shape record, with ShapeID at offset 0 and Flags at offset 4, linked into the drawing's
    /// shape list and into its parent container.
    /// </summary>
    internal class TEscherSpRecord : TEscherDataRecord
    {
        internal TEscherSpRecord(TEscherRecordHeader aEscherHeader, TEscherDwgGroupCache aDwgGroupCache, TEscherDwgCache aDwgCache, TEscherContainerRecord aParent)
            : base(aEscherHeader, aDwgGroupCache, aDwgCache, aParent)
        {
            AddSpId(this);
        }

        /// <summary>
        /// Passes no header, caches or parent and skips AddSpId, so the record carries only a
        /// 4-byte id and is not registered anywhere.
        /// </summary>
        internal TEscherSpRecord(long aShapeId)
            : base(null, null, null, null)
        {
            Data = new byte[4];
            ShapeID = aShapeId;
        }

        internal TEscherSpRecord(int Pre, long aShapeId, long Flags, TEscherDwgGroupCache aDwgGroupCache, TEscherDwgCache aDwgCache, TEscherContainerRecord aParent)
            : base(new TEscherRecordHeader(Pre, 0xF00A, 8), aDwgGroupCache, aDwgCache, aParent)
        {
            // The record enters the shape list before its id is written here.
            AddSpId(this);
            ShapeID = aShapeId;
            BitOps.SetCardinal(this.Data, 4, Flags);
            LoadedDataSize = 8;
        }

        /// <summary>
        /// Adds the record to the drawing's shape list and makes it the parent container's shape
        /// record.
        /// </summary>
        void AddSpId(TEscherSpRecord sp)
        {
            if (DwgCache.FSpList != null)
                DwgCache.FSpList.Add(this);
            if (FParent != null)
                ((TEscherSpContainerRecord)FParent).FSpRecord = this;
        }

        /// <summary>
        /// Tears the shape down in order: lower the Dg shape count, let the solver drop rules that
        /// reference it, remove it from the shape list by id, then unlink it from the parent.
        /// </summary>
        internal override void Destroy()
        {
            base.Destroy();
            int i = -1;

            if (DwgCache.FDgRecord != null)
                DwgCache.FDgRecord.DestroyClientAnchor();
            if (DwgCache.FEscherSolver != null)
                DwgCache.FEscherSolver.SpRecordDeleted(this);
            // ContainsSpId fills i with the index of the match, and RemoveAt uses it.
            if (DwgCache.FSpList != null && DwgCache.FSpList.ContainsSpId(ShapeID, ref i))
                DwgCache.FSpList.RemoveAt(i);
            if (FParent != null)
                ((TEscherSpContainerRecord)FParent).FSpRecord = null;
        }

        override protected TEscherRecord DoCopyTo(TEscherDwgCache NewDwgCache, TEscherDwgGroupCache NewDwgGroupCache, int RowOfs, int ColOfs)
        {
            TEscherSpRecord res = (TEscherSpRecord)base.DoCopyTo(NewDwgCache, NewDwgGroupCache, RowOfs, ColOfs);
            res.AddSpId(res);
            // The copy takes a fresh id from the new drawing's Dg record so it does not reuse the
            // original id. The copy's DwgCache must have FDgRecord set, or this line throws
            // NullReferenceException.
            res.ShapeID = res.DwgCache.FDgRecord.GetAnchorID();
            return res;
        }

        internal long ShapeID
        {
            get
            {
                return BitOps.GetCardinal(Data, 0);
            }
            set
            {
                BitOps.SetCardinal(Data, 0, value);
            }
        }

        internal long Flags
        {
            get
            {
                return BitOps.GetCardinal(Data, 4);
            }
            set
            {
                BitOps.SetCardinal(Data, 4, value);
            }
        }
    }

    /// <summary>
    /// The drawing's one solver container, whose child records are rule records, along with a
    /// counter for the shape ids it hands out.
    /// </summary>
    internal class TEscherSolverContainerRecord : TEscherContainerRecord
    {
        internal long SolverShapeId;

        internal TEscherSolverContainerRecord(TEscherRecordHeader aEscherHeader, TEscherDwgGroupCache aDwgGroupCache, TEscherDwgCache aDwgCache, TEscherContainerRecord aParent)
            : base(aEscherHeader, aDwgGroupCache, aDwgCache, aParent)
        {
            SaveSolver(this);

        }

        void SaveSolver(TEscherSolverContainerRecord solver)
        {
            if (DwgCache.FEscherSolver == null)
            {
                DwgCache.FEscherSolver = solver;
                return;
            }

            XlsMessages.ThrowException(XlsErr.ErrSolverDuplicated);
        }

        /// <summary>
        /// Clears only the drawing's solver link, so another solver can register.
        /// </summary>
        internal override void Destroy()
        {
            DwgCache.FEscherSolver = null;
        }

        override protected TEscherRecord DoCopyTo(TEscherDwgCache NewDwgCache, TEscherDwgGroupCache NewDwgGroupCache, int RowOfs, int ColOfs)
        {
            TEscherSolverContainerRecord res = (TEscherSolverContainerRecord)base.DoCopyTo(NewDwgCache, NewDwgGroupCache, RowOfs, ColOfs);
            res.SaveSolver(res);
            return res;
        }

        internal long GetNewShapeId()
        {
            // Ids advance in steps of 2, so a counter of 10 returns 12.
            SolverShapeId += 2;
            return SolverShapeId;
        }

        internal void SetMaxShapeId(long value)
        {
            // The counter only rises: with a counter of 12, a value of 8 leaves it at 12, while 20
            // raises it to 20 and the next id is 22.
            if (SolverShapeId < value)
                SolverShapeId = value;
        }

        internal void SpRecordDeleted(TEscherSpRecord spRecord)
        {
            // Walks backwards so that RemoveAt does not skip the rule that follows a removed one;
            // a rule is dropped when DeleteRef returns true.
            for (int i = Records.Count - 1; i >= 0; i--)
            {
                if (((TRuleRecord)Records[i]).DeleteRef(spRecord))
                    Records.RemoveAt(i);
            }
        }

        /// <summary>
        /// Passes the call to each rule in turn.
        /// </summary>
        internal void FixPointers()
        {
            for (int i = 0; i < Records.Count; i++)
            {
                ((TRuleRecord)Records[i]).FixPointers();
            }
        }

        /// <summary>
        /// Lets each rule adjust itself after a range copy, in list order.
        /// </summary>
        internal void ArrangeCopyRange()
        {
            for (int i = 0; i < Records.Count; i++)
            {
                ((TRuleRecord)Records[i]).ArrangeCopyRange();
            }
        }

    }
}
