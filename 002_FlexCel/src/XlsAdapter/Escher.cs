/*
 * Reads, copies, writes and moves drawing records of a sheet, which form a tree of containers and
 * data records. The containers turn the bytes of each child header into a record subclass as they
 * load, and they pass save, size, split, insert and copy calls down to their children in list
 * order. Records record themselves in the shared per-drawing cache (TEscherDwgCache) when they are
 * created or copied, and remove themselves on Destroy. Client data objects reach the record that
 * waits for them through a container's last child. The object-id counter in that cache is raised
 * as client data is assigned.
 */
using System;
using System.Globalization;
using FlexCel.Core;

namespace FlexCel.XlsAdapter
{
	/// <summary>
	/// Data record that holds a client data object. It also keeps the drawing's object-id counter
	/// and the Obj cache in step with that object.
	/// </summary>
	internal class TEscherClientDataRecord: TEscherDataRecord
	{
		/// <summary>
		/// Stays null until AssignClientData runs. Every member below checks for null before using
		/// it, except HasExternRefs, which answers true in that case.
		/// </summary>
		internal TBaseClientData ClientData = null;

		internal TEscherClientDataRecord(TEscherRecordHeader aEscherHeader,
			TEscherDwgGroupCache aDwgGroupCache,
			TEscherDwgCache aDwgCache,
			TEscherContainerRecord aParent): base(aEscherHeader, aDwgGroupCache, aDwgCache, aParent)
		{
			// Registers with the drawing's Obj cache, but only when the drawing has one.
			Init();
		}

		private void Init()
		{
			if (DwgCache.Obj != null)
				DwgCache.Obj.a(this);
		}

		internal TEscherClientDataRecord(TEscherDwgGroupCache aDwgGroupCache, TEscherDwgCache aDwgCache,
			TEscherContainerRecord aParent) : base(new TEscherRecordHeader(0, (int) Msofbt.ClientData, 0), aDwgGroupCache, aDwgCache, aParent)
		{
			// A record built from scratch has a header with size 0 and no client data. It sets d
			// to 0 before registering.
			d = 0;
			Init();
		}

		internal override void Destroy()
		{
			base.Destroy();
			// The cache check comes after base.Destroy, so the record is taken out of the same Obj
			// cache that Init put it in.
			if (DwgCache.Obj != null)
				DwgCache.Obj.b(this);
		}

		protected override TEscherRecord DoCopyTo(
			TEscherDwgCache NewDwgCache,
			TEscherDwgGroupCache NewDwgGroupCache,
			int RowOfs,
			int ColOfs)
		{
			TEscherClientDataRecord R = (TEscherClientDataRecord)base.DoCopyTo(NewDwgCache, NewDwgGroupCache, RowOfs, ColOfs);
			// The copy registers itself just as a loaded record would. It then gets the result of
			// TBaseClientData.a applied to this record's client data, and AssignClientData can
			// raise the counter with it.
			R.Init();
			R.AssignClientData(TBaseClientData.a(ClientData));

			// When the copy stays in the same drawing, MaxObjId is passed by reference. ArrangeId
			// can then read and update the shared counter for the copied client data.
			if (NewDwgCache == DwgCache)
				R.ClientData.ArrangeId(ref DwgCache.MaxObjId);

			// Applies the row and column offsets to the copied client data after its id has been
			// handled.
			R.ArrangeCopy(RowOfs, ColOfs);
			return R;
		}

		internal override void SaveToStream(TOle2File DataStream, TBreakList BreakList)
		{
			base.SaveToStream(DataStream, BreakList);
			// The client data bytes come right after what the base call wrote. Their length is the
			// change in DataStream.e() across the write, and that length goes to the break list. A
			// record with no client data reports 0.
			int PosAfterHeader = (int)DataStream.e();
			if (ClientData != null) ClientData.SaveToStream(DataStream);
			BreakList.b((int)(DataStream.e() - PosAfterHeader));
		}

		internal override bool WaitingClientData(ref TClientType ClientType)
		{
			// The type is set even when the result is false. Callers should read ClientType only
			// when the method returns true.
			ClientType = TClientType.TMsObj;
			// True only once this record has finished loading and no client data has been assigned
			// yet.
			return Loaded() && ClientData == null;
		}

		internal override void SplitRecords(ref int NextPos, ref int RealSize, ref int NextDwg, TBreakList BreakList, int ContinueRecord,
			int ExtraDataLen)
		{
			base.SplitRecords(ref NextPos, ref RealSize, ref NextDwg, BreakList, ContinueRecord, ExtraDataLen);
			// The client data's TotalSize is added on top of the size the base call computed.
			if (ClientData != null) RealSize = RealSize + (int)ClientData.TotalSize();
			NextDwg = 236;
		}

		internal override void AssignClientData(TBaseClientData aClientData)
		{
			ClientData = aClientData;
			// Keeps MaxObjId at least as large as any assigned object id, which is the same value
			// ObjId returns. For example, a counter of 5 and data with id 8 leave the counter at
			// 8, while data with id 3 leaves it at 5.
			if (ClientData != null && ClientData.a() > DwgCache.MaxObjId) DwgCache.MaxObjId = ClientData.a();
		}

		internal void ArrangeCopy(int RowOfs, int ColOfs)
		{
			if (ClientData != null) ClientData.ArrangeCopyRange(RowOfs, ColOfs);
		}

		internal override void ArrangeInsertRange(TXlsCellRange CellRange, int aRowCount, int aColCount, TSheetInfo SheetInfo, bool Forced)
		{
			base.ArrangeInsertRange(CellRange, aRowCount, aColCount, SheetInfo, Forced);
			// The record's own data is adjusted first, then the client data gets the same range
			// and counts.
			if (ClientData != null) ClientData.ArrangeInsertRange(CellRange, aRowCount, aColCount, SheetInfo);
		}

		internal override bool HasExternRefs()
		{
			if (ClientData == null) return true;
			return ClientData.HasExternRefs();
		}

		internal int ObjId
		{
			get
			{
				// 0 means no client data is attached.
				return ClientData == null? 0 : ClientData.a();
			}
		}
	}

	/// <summary>
	/// Client data record whose client data is a TTXO. Value reads and writes that data.
	/// </summary>
	internal class TEscherClientTextBoxRecord: TEscherClientDataRecord
	{
		internal TEscherClientTextBoxRecord(TEscherRecordHeader aEscherHeader,
			TEscherDwgGroupCache aDwgGroupCache,
			TEscherDwgCache aDwgCache,
			TEscherContainerRecord aParent): base(aEscherHeader, aDwgGroupCache, aDwgCache, aParent)
		{}

		internal TEscherClientTextBoxRecord(TEscherDwgGroupCache aDwgGroupCache, TEscherDwgCache aDwgCache,
			TEscherContainerRecord aParent) : base(new TEscherRecordHeader(0, (int)Msofbt.ClientTextbox, 0), aDwgGroupCache, aDwgCache, aParent)
		{
			d = 0;
		}

		internal TRichString Value
		{
			get
			{
				// The client data must be a TTXO or the cast throws. When it is null, calling d()
				// on it throws a NullReferenceException.
				return ((TTXO) ClientData).d();
			}
			set
			{
				((TTXO) ClientData).a(value);
			}
		}

		internal override bool WaitingClientData(ref TClientType ClientType)
		{
			// The base result is kept, but the type is changed to TTXO so the caller supplies text
			// client data.
			bool R = base.WaitingClientData(ref ClientType);
			ClientType = TClientType.TTXO;
			return R;
		}
	}

	/// <summary>
	/// Eight-byte record header. Pre is an unsigned 16-bit value at bytes 0–1, Id is unsigned
	/// 16-bit at bytes 2–3, and Size is unsigned 32-bit at bytes 4–7. BitConverter uses the
	/// machine's byte order.
	/// </summary>
	internal class TEscherRecordHeader
	{
		private byte[] FData;
		/// <summary>
		/// All fields start at zero. The loader fills Data straight from the stream.
		/// </summary>
		internal TEscherRecordHeader()
		{
			FData = new byte[8];
		}

		internal TEscherRecordHeader(int aPre, int aId, long aSize)
		{
			FData = new byte[8];
			Pre = aPre;
			Id = aId;
			Size = aSize;
		}

		/// <summary>
		/// Returns the buffer itself, not a copy. Writing into it changes Pre, Id and Size.
		/// </summary>
		internal byte[] Data
		{
			get
			{
				return FData;
			}
		}

		internal int Pre
		{
			get
			{
				return (int) BitConverter.ToUInt16(FData, 0);
			}
			set
			{
				// Only the low 16 bits are kept. For example, 64 is stored as one byte pair, and a
				// value of 65536 would read back as 0.
				BitConverter.GetBytes((UInt16) value).CopyTo(FData, 0);
			}
		}

		internal int Id
		{
			get
			{
				return BitConverter.ToUInt16(FData, 2);
			}
			set
			{
				BitConverter.GetBytes((UInt16) value).CopyTo(FData, 2);
			}
		}

		internal long Size
		{
			get
			{
				return (long) BitConverter.ToUInt32(FData, 4);
			}
			set
			{
				// Only the low 32 bits are kept, so the getter always returns a value from 0 to
				// 4294967295.
				BitConverter.GetBytes((UInt32) value).CopyTo(FData, 4);
			}
		}

		internal int Length
		{
			get
			{
				// Always 8, since both constructors allocate 8 bytes.
				return FData.Length;
			}
		}
	}

	/// <summary>
	/// State that all records of one drawing share. Records register in the caches here when
	/// created or copied and unregister on Destroy, and MaxObjId counts object ids as client data
	/// is assigned.
	/// </summary>
	internal class TEscherDwgCache
	{
		internal bool Destroying;
		/// <summary>
		/// Only grows through AssignClientData, and can be updated through ArrangeId when a record
		/// is copied inside the same drawing.
		/// </summary>
		internal int MaxObjId;
		internal TEscherDgRecord Dg;
		internal TEscherSolverContainerRecord Solver;
		/// <summary>
		/// Set to the first group container created for this drawing, and cleared when that
		/// container is destroyed.
		/// </summary>
		internal TEscherSpgrContainerRecord Patriarch;
		internal TEscherAnchorCache AnchorList;
		internal TEscherShapeCache Shape;
		internal TEscherObjCache Obj;
		internal TEscherOPTCache Blip;
		internal TEscherDwgCache()
		{}

		internal TEscherDwgCache(int aMaxObjId,	
			TEscherDgRecord aDg,
			TEscherSolverContainerRecord aSolver,
			TEscherSpgrContainerRecord aPatriarch,
			TEscherAnchorCache aAnchorList,
			TEscherShapeCache aShape,
			TEscherObjCache aObj,
			TEscherOPTCache aBlip)
		{
			MaxObjId = aMaxObjId;
			Dg = aDg;
			Solver = aSolver;
			Patriarch = aPatriarch;
			AnchorList = aAnchorList;
			Shape = aShape;
			Obj = aObj;
			Blip = aBlip;
		}
	}

	/// <summary>
	/// References held by every record that was built with the same group cache. Load passes it
	/// unchanged to each new child.
	/// </summary>
	internal class TEscherDwgGroupCache
	{
		internal TEscherBStoreRecord BStore;
		internal TEscherDggRecord Dgg;

        public TEscherDwgGroupCache()
        {
        }
	}
	/// <summary>
	/// Record that holds an ordered list of child records. It builds the children from the stream
	/// and passes most operations to each of them in list order.
	/// </summary>
	internal class TEscherContainerRecord: TEscherRecord
	{
		internal TEscherRecordList FContainedRecords;

		internal TEscherContainerRecord(TEscherRecordHeader aEscherHeader,
			TEscherDwgGroupCache aDwgGroupCache,
			TEscherDwgCache aDwgCache,
			TEscherContainerRecord aParent): base(aEscherHeader, aDwgGroupCache, aDwgCache, aParent)
		{
			Init();
		}

		private void Init()
		{
			// Each container needs its own list. DoCopyTo calls this again so that a copy never
			// shares its list with the source.
			FContainedRecords = new TEscherRecordList();
		}

		internal override void Destroy()
		{
			base.Destroy();
			FContainedRecords.a();
		}

		protected override TEscherRecord DoCopyTo(
			TEscherDwgCache NewDwgCache,
			TEscherDwgGroupCache NewDwgGroupCache,
			int RowOfs,
			int ColOfs)
		{
			TEscherContainerRecord R = (TEscherContainerRecord)base.DoCopyTo(NewDwgCache, NewDwgGroupCache, RowOfs, ColOfs);
			R.Init();
			// The children are copied from the source's list into the copy's new list, using the
			// target caches and the row and column offsets.
			R.FContainedRecords.a(FContainedRecords, NewDwgCache, NewDwgGroupCache, RowOfs, ColOfs);
			return R;
		}

		internal TEscherRecordList ContainedRecords
		{
			get
			{
				return FContainedRecords;
			}
		}

		internal override void Load(ref TxBaseRecord aRecord, ref int aPos, bool HeaderImage)
		{
			long TotalRecSize = aRecord.TotalSizeNoHeaders();
			// A start position past the end of the record's data means the stream is damaged.
			if (aPos > TotalRecSize) XlsMessages.ThrowException(XlsErr.ErrExcelInvalid);

			TEscherRecordHeader EscherHeader = new TEscherRecordHeader();
			// Reads children until this container is loaded or aPos reaches the end of aRecord. If
			// a child is still unfinished when the bytes run out, the next call with the following
			// record resumes that child instead of reading a new header.
			while (!Loaded() && aPos < TotalRecSize)
			{
				// A new header is read only when there are no children yet or the last child is
				// complete. Otherwise the loop goes on loading the unfinished one.
				if (FContainedRecords.b() == 0 || LastRec.Loaded())
				{
					BitOps.a(ref aRecord, ref aPos, EscherHeader.Data);
					// The check on Pre decides whether the Id is matched against container types
					// or data types. An unknown Id falls back to a generic container or a generic
					// data record, so loading can continue.
					if (TEscherRecord.a(EscherHeader.Pre))
					{
						switch ((Msofbt)EscherHeader.Id)
						{
							case Msofbt.BstoreContainer:
								FContainedRecords.a(new TEscherBStoreRecord(EscherHeader, DwgGroupCache, DwgCache, this));
								break;
							case Msofbt.SpgrContainer:
								FContainedRecords.a(new TEscherSpgrContainerRecord(EscherHeader, DwgGroupCache, DwgCache, this));
								break;
							case Msofbt.SpContainer:
								FContainedRecords.a(new TEscherSpContainerRecord(EscherHeader, DwgGroupCache, DwgCache, this));
								break;
							case Msofbt.SolverContainer:
								FContainedRecords.a(new TEscherSolverContainerRecord(EscherHeader, DwgGroupCache, DwgCache, this));
								break;
							default:
								FContainedRecords.a(new TEscherContainerRecord(EscherHeader, DwgGroupCache, DwgCache, this));
								break;
						}
					}
					else
					{
						switch ((Msofbt)EscherHeader.Id)
						{
							case Msofbt.ClientData:
								FContainedRecords.a(new TEscherClientDataRecord(EscherHeader, DwgGroupCache, DwgCache, this));
								break;
							case Msofbt.ClientTextbox:
								FContainedRecords.a(new TEscherClientTextBoxRecord(EscherHeader, DwgGroupCache, DwgCache, this));
								break;
							case Msofbt.ClientAnchor:
								// HeaderImage decides which anchor subclass is made. Header and
								// footer images use a different anchor than images on the sheet.
								if (HeaderImage)
								{
									FContainedRecords.a(new TEscherHeaderAnchorRecord(EscherHeader, DwgGroupCache, DwgCache, this));
								}
								else
								{
									FContainedRecords.a(new TEscherImageAnchorRecord(EscherHeader, DwgGroupCache, DwgCache, this));
								}
								break;
							case Msofbt.ChildAnchor:
								FContainedRecords.a(new TEscherChildAnchorRecord(EscherHeader, DwgGroupCache, DwgCache, this));
								break;
							case Msofbt.BSE:
								FContainedRecords.a(new TEscherBSERecord(EscherHeader, DwgGroupCache, DwgCache, this));
								break;
							case Msofbt.Dg:
								FContainedRecords.a(new TEscherDgRecord(EscherHeader, DwgGroupCache, DwgCache, this));
								break;
							case Msofbt.Dgg:
								FContainedRecords.a(new TEscherDggRecord(EscherHeader, DwgGroupCache, DwgCache, this));
								break;
							case Msofbt.Sp:
								FContainedRecords.a(new TEscherSpRecord(EscherHeader, DwgGroupCache, DwgCache, this));
								break;
							case Msofbt.Spgr:
								FContainedRecords.a(new TEscherSpgrRecord(EscherHeader, DwgGroupCache, DwgCache, this));
								break;
							case Msofbt.OPT:
								FContainedRecords.a(new TEscherOPTRecord(EscherHeader, DwgGroupCache, DwgCache, this));
								break;
							case Msofbt.SplitMenuColors:
								FContainedRecords.a(new TEscherSplitMenuRecord(EscherHeader, DwgGroupCache, DwgCache, this));
								break;
							case Msofbt.ConnectorRule:
								FContainedRecords.a(new TEscherConnectorRuleRecord(EscherHeader, DwgGroupCache, DwgCache, this));
								break;
							case Msofbt.AlignRule:
								FContainedRecords.a(new TEscherAlignRuleRecord(EscherHeader, DwgGroupCache, DwgCache, this));
								break;
							case Msofbt.ArcRule:
								FContainedRecords.a(new TEscherArcRuleRecord(EscherHeader, DwgGroupCache, DwgCache, this));
								break;
							case Msofbt.CalloutRule:
								FContainedRecords.a(new TEscherCallOutRuleRecord(EscherHeader, DwgGroupCache, DwgCache, this));
								break;
							case Msofbt.Textbox:
							case Msofbt.Anchor:
							case Msofbt.ClientRule:
							case Msofbt.CLSID:
							// These ids and any unknown id are kept as raw data records, so their
							// bytes can still be written back.
							default:
								FContainedRecords.a(new TEscherDataRecord(EscherHeader, DwgGroupCache, DwgCache, this));
								break;
						}
					}
				}
				// A new child may be complete at once if its data fits in the bytes that are left.
				// Otherwise it resumes on later calls.
				LastRec.Load(ref aRecord, ref aPos, HeaderImage);
				if(LastRec.Loaded())
				{
					// A child's size is added to d, and AfterCreate runs, only once the child is
					// fully loaded. This way a child that spans several records is counted once.
					d += (int)LastRec.TotalSizeNoSplit(); 
					LastRec.AfterCreate();
				}
			}
		}
	
		internal override void SaveToStream(TOle2File DataStream, TBreakList BreakList)
		{
			base.SaveToStream(DataStream, BreakList);
			// The container header is written first, then each child in list order.
			FContainedRecords.a(DataStream, BreakList);
		}

		internal override Int64 TotalSizeNoSplit()
		{
			// The container's size is its own size plus its children's size, as the list reports
			// it.
			return base.TotalSizeNoSplit() + (Int64)FContainedRecords.d();
		}


		internal override bool WaitingClientData(ref TClientType ClientType)
		{
			// An empty container waits for nothing. Otherwise only the newest child is asked,
			// since client data follows the record that was loaded last.
			if (FContainedRecords.b() == 0) return false;
			return LastRec.WaitingClientData(ref ClientType);
		}

		internal override void AssignClientData(TBaseClientData aClientData)
		{
			// Throws through LastRec when the container has no children.
			LastRec.AssignClientData(aClientData);
		}
		
		internal override bool HasExternRefs()
		{
			// True as soon as any direct child reports external references. An empty container
			// reports false.
			for(int i = 0; i < FContainedRecords.b(); i++)
			{
				if (FContainedRecords.a(i).HasExternRefs()) return true;
			}

			return false;
		}
		
		internal TEscherRecord LastRec
		{
			get
			{
				// An empty list here means the record structure is broken, so the loader raises an
				// error instead of indexing -1.
				if(FContainedRecords.b() == 0) XlsMessages.ThrowException(XlsErr.ErrLoadingEscher);
				return FContainedRecords.a(FContainedRecords.b() - 1);
			}
		}

		internal override void SplitRecords(ref int NextPos, ref int RealSize, ref int NextDwg, TBreakList BreakList, int ContinueRecord,
			int ExtraDataLen)
		{
			// The container itself is handled first, then each child in order. All of them share
			// the NextPos, RealSize and NextDwg running values.
			base.SplitRecords(ref NextPos, ref RealSize, ref NextDwg, BreakList, ContinueRecord, ExtraDataLen);
			for(int i = 0; i < FContainedRecords.b(); i++)
			{
				FContainedRecords.a(i).SplitRecords(ref NextPos, ref RealSize, ref NextDwg, BreakList, ContinueRecord, ExtraDataLen);
			}
			
		}

		internal override void ArrangeInsertRange(TXlsCellRange CellRange, int aRowCount, int aColCount, TSheetInfo SheetInfo, bool Forced)
		{
			base.ArrangeInsertRange(CellRange, aRowCount, aColCount, SheetInfo, Forced);
			for (int i = 0; i < FContainedRecords.b(); i++)
			{
				FContainedRecords.a(i).ArrangeInsertRange(CellRange, aRowCount, aColCount, SheetInfo, Forced);
			}
		}

		internal override void ClearCopiedTo()
		{
			base.ClearCopiedTo();
			for (int i = 0; i < FContainedRecords.b(); i++)
			{
				FContainedRecords.a(i).ClearCopiedTo();
			}
		}
		
		internal override TEscherRecord FindRec(Type RecClass)
		{
			for (int i = 0; i < FContainedRecords.b(); i++)
			{
				// Searches only direct children and returns the first match. Subclasses of
				// RecClass match too. Returns null when no child matches.
				if(RecClass.IsInstanceOfType(FContainedRecords.a(i))) return FContainedRecords.a(i);
			}

			return null;
		}

		internal TEscherRecord GetByPath(string EscherPath)
		{
			return GetByPath(EscherPath, EscherPath);
		}

		private TEscherRecord GetByPath(string EscherPath, string MainPath)
		{
			// An empty or null path means this container itself, which ends the recursion.
			if (EscherPath == null || EscherPath.Length==0) return this;
			// A path is a list of child indexes separated by backslashes. For "0\\2", child 0 must
			// be a container, and its child 2 is returned. A segment that is not a number, such as
			// the empty one in "\\1", makes Convert.ToInt32 throw.
			int p = EscherPath.IndexOf("\\");
			string n = EscherPath;
			string m = null;
			if (p >= 0)
			{
				n = EscherPath.Substring(0, p);			
				m = EscherPath.Substring(p + 1);
			}
			int i = Convert.ToInt32(n, CultureInfo.InvariantCulture);
			if (i < 0 || i >= ContainedRecords.b())
			{
				// MainPath is the full original path, so the error shows what the caller asked for
				// rather than the remaining tail.
				XlsMessages.ThrowException(XlsErr.ErrIncorrectEscherPath, MainPath);
			}			
			
			// Every index on the path must point to a container, including the last one, since the
			// result is reached by recursing into it.
			TEscherContainerRecord sp_cont = ContainedRecords.a(i) as TEscherContainerRecord;
			if (sp_cont == null)
			{
				XlsMessages.ThrowException(XlsErr.ErrIncorrectEscherPath, MainPath);
			}
			return sp_cont.GetByPath(m, MainPath);
		}
	}

	/// <summary>
	/// Container for a single shape. Its children fill in SP, Opt, ClientAnchor and ChildAnchor.
	/// For example, anchor records set ClientAnchor on their parent when they are created and clear
	/// it on Destroy.
	/// </summary>
	internal class TEscherSpContainerRecord: TEscherContainerRecord
	{
		internal TEscherSpRecord SP;
		internal TEscherOPTRecord Opt;
		internal TEscherBaseClientAnchorRecord ClientAnchor;
		internal TEscherChildAnchorRecord ChildAnchor;

        internal TEscherSpContainerRecord(TEscherRecordHeader aEscherHeader,
			TEscherDwgGroupCache aDwgGroupCache,
			TEscherDwgCache aDwgCache,
			TEscherContainerRecord aParent): base(aEscherHeader, aDwgGroupCache, aDwgCache, aParent)
		{}

		internal int Row
		{
			get
			{
				// A shape without a client anchor reports row 0. Col below reports column 0 in the
				// same way.
				return ClientAnchor == null? 0 : ClientAnchor.Row1;
			}
		}

		internal int Col
		{
			get
			{
				return ClientAnchor == null? 0 : ClientAnchor.Col1;
			}
		}

		internal int OptId
		{
			get
			{
				// Uses the first OPT record among the direct children. A shape without one reports
				// 0.
				TEscherOPTRecord R = (TEscherOPTRecord) FindRec(typeof(TEscherOPTRecord));
				return R == null? 0 : R.aab;
			}
		}
	}

	/// <summary>
	/// Group container. The first one created for a drawing becomes that drawing's Patriarch.
	/// </summary>
	internal class TEscherSpgrContainerRecord: TEscherContainerRecord
	{
        internal TEscherSpgrContainerRecord(TEscherRecordHeader aEscherHeader,
            TEscherDwgGroupCache aDwgGroupCache,
            TEscherDwgCache aDwgCache,
            TEscherContainerRecord aParent) : base(aEscherHeader, aDwgGroupCache, aDwgCache, aParent)
        {
            Init();
        }

		private void Init()
		{
			// Later group containers, such as nested groups, leave the Patriarch that was set
			// first alone.
			if (DwgCache.Patriarch == null) DwgCache.Patriarch = this;
		}

		internal override void Destroy()
		{
			base.Destroy();
			// Clears the Patriarch only if it is this container, so destroying a nested group
			// keeps the top one.
			if (DwgCache.Patriarch == this) DwgCache.Patriarch = null;
		}

		protected override TEscherRecord DoCopyTo(
			TEscherDwgCache NewDwgCache,
			TEscherDwgGroupCache NewDwgGroupCache,
			int RowOfs,
			int ColOfs)
		{
			TEscherSpgrContainerRecord R = (TEscherSpgrContainerRecord)base.DoCopyTo(NewDwgCache, NewDwgGroupCache, RowOfs, ColOfs);
			// The copy claims the Patriarch slot in its new cache only when that slot is empty.
			R.Init();
			return R;
		}

	}

	internal class TEscherSplitMenuRecord: TEscherDataRecord
	{
		internal TEscherSplitMenuRecord(TEscherRecordHeader aEscherHeader,
			TEscherDwgGroupCache aDwgGroupCache,
			TEscherDwgCache aDwgCache,
			TEscherContainerRecord aParent): base(aEscherHeader, aDwgGroupCache, aDwgCache, aParent)	{}

		internal TEscherSplitMenuRecord(TEscherDwgGroupCache aDwgGroupCache, TEscherDwgCache aDwgCache,
			TEscherContainerRecord aParent) : base(new TEscherRecordHeader(64, (int)Msofbt.SplitMenuColors, 16), aDwgGroupCache, aDwgCache, aParent)
		{
			byte[] DataArray = { 13, 0, 0, 8, 12, 0, 0, 8, 23, 0, 0, 8, 247, 0, 0, 16 };
			Data = DataArray;
			d = yt;  
		}
	}

	internal class TEscherSpgrRecord: TEscherDataRecord
	{
		internal TEscherSpgrRecord(TEscherRecordHeader aEscherHeader,
			TEscherDwgGroupCache aDwgGroupCache,
			TEscherDwgCache aDwgCache,
			TEscherContainerRecord aParent): base(aEscherHeader, aDwgGroupCache, aDwgCache, aParent) {	}

		internal int[] Bounds
		{
			get
			{
				// Builds a new array on each get, so changing the result doesn't change the
				// record. The four values are read from bytes 0, 4, 8 and 12 of Data, so Data
				// needs at least 16 bytes.
				int[] R = new int[4];
				R[0] = (int) BitOps.b(Data, 0);
				R[1] = (int) BitOps.b(Data, 4);
				R[2] = (int) BitOps.b(Data, 8);
				R[3] = (int) BitOps.b(Data, 12);
				return R;
			}
		}
	}

	/// <summary>
	/// Base for client anchors. It registers with the drawing's anchor list and links itself to the
	/// shape container that holds it. The defaults here refuse copy and delete and report row and
	/// column 0.
	/// </summary>
	internal class TEscherBaseClientAnchorRecord: TEscherDataRecord
	{
		internal TEscherBaseClientAnchorRecord(TEscherRecordHeader aEscherHeader,
			TEscherDwgGroupCache aDwgGroupCache,
			TEscherDwgCache aDwgCache,
			TEscherContainerRecord aParent): base(aEscherHeader, aDwgGroupCache, aDwgCache, aParent)
		{
			Init();
		}

		protected void Init()
		{
			if (DwgCache.AnchorList != null) DwgCache.AnchorList.a(this);
			// The parent must be a TEscherSpContainerRecord, or this cast throws. Load creates
			// anchor records with the container that is being loaded as their parent.
			if (FParent != null) ((TEscherSpContainerRecord) FParent).ClientAnchor = this;
		}

		internal override void Destroy()
		{
			base.Destroy();
			if (DwgCache.AnchorList != null) DwgCache.AnchorList.b(this);
			// Unlinks from the parent shape container in the same way Init linked it.
			if (FParent != null) ((TEscherSpContainerRecord) FParent).ClientAnchor = null;
		}

		internal virtual bool AllowCopy(int FirstRow, int LastRow, int FirstCol, int LastCol)
		{
			// Subclasses override these checks. The base anchor is never copied or deleted with a
			// cell range.
			return false;
		}

		internal virtual bool AllowDelete(int FirstRow, int LastRow, int FirstCol, int LastCol)
		{
			return false;
		}

		/// <summary>
		/// The setters ignore the value, so writing Row1 or Col1 on a base anchor has no effect.
		/// </summary>
		internal virtual int Row1 {get {return 0;} set{} }
		internal virtual int Col1 {get {return 0;} set{} }
	}

	/// <summary>
	/// Anchor for a header or footer image. Its data is converted to and from
	/// THeaderOrFooterAnchor.
	/// </summary>
	internal class TEscherHeaderAnchorRecord: TEscherBaseClientAnchorRecord
	{
		internal TEscherHeaderAnchorRecord(TEscherRecordHeader aEscherHeader,
			TEscherDwgGroupCache aDwgGroupCache,
			TEscherDwgCache aDwgCache,
			TEscherContainerRecord aParent): base(aEscherHeader, aDwgGroupCache, aDwgCache, aParent)
		{}

		internal TEscherHeaderAnchorRecord(THeaderOrFooterAnchor aAnchor, TEscherRecordHeader aEscherHeader,
			TEscherDwgGroupCache aDwgGroupCache, TEscherDwgCache aDwgCache,
			TEscherContainerRecord aParent) : base(aEscherHeader, aDwgGroupCache, aDwgCache, aParent)
		{
			// Data comes from the anchor given to the constructor instead of being read from a
			// stream.
			Data = aAnchor.GetData();
			d = yt;
		}

		internal THeaderOrFooterAnchor GetAnchor()
		{
			// The two values at bytes 0 and 4 of Data become the anchor's two arguments, in that
			// order.
			return new THeaderOrFooterAnchor((int)BitOps.c(Data, 0), (int)BitOps.c(Data, 4));
		}

		protected override TEscherRecord DoCopyTo(
			TEscherDwgCache NewDwgCache,
			TEscherDwgGroupCache NewDwgGroupCache,
			int RowOfs,
			int ColOfs)
		{
			TEscherHeaderAnchorRecord R = (TEscherHeaderAnchorRecord)base.DoCopyTo(NewDwgCache, NewDwgGroupCache, RowOfs, ColOfs);
			// The copy registers with its anchor list and links to its parent. Its parent must be
			// a shape container, or the cast on the next line throws.
			R.Init();
			((TEscherSpContainerRecord)R.FParent).ClientAnchor = R;
			return R;
		}

		internal void SetAnchor(THeaderOrFooterAnchor Value)
		{
			// Replaces the whole data buffer with the new anchor's bytes.
			Data = Value.GetData();
		}
	}
}
