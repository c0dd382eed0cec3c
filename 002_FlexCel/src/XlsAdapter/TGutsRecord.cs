/*
 * Stores outline depth in an eight-byte record: words 4 and 6 hold the row and column level
 * counts, and words 0 and 2 hold a matching size that grows with each level.
 */
namespace FlexCel.XlsAdapter
{
	/// <summary>
	/// Summary description for TGutsRecord.	
	/// </summary>
	internal class TGutsRecord : TxBaseRecord
	{
		internal bool HasEmptyGutter;

		#region Initialization
		internal TGutsRecord(int aId, byte[] aData) : base(aId, aData)
		{
			HasEmptyGutter = false;
		}
		internal TGutsRecord(): this(0X80, new byte[]{0,0,0,0,0,0,0,0}){}
		#endregion

		#region Properties
		internal int RowLevel
		{
			get{return GetWord(4);}
			set
			{
				if (value <= 0)
				{
					SetWord(0, 0);
					SetWord(4, 0);
				}
				else if (value < 8)
				{
					// The stored level is one more than the value set. For example, value 2 stores
					// 3 at offset 4 and 17 + 3*12 = 53 at offset 0, so RowLevel then reads back 3.
					SetWord(0, 17 + (value + 1)*12);
					SetWord(4, value + 1);
				}
				else
				{
					// Values of 8 or more store level 8 and size 113, which is what value 7 also
					// produces.
					SetWord(0, 113);
					SetWord(4, 8);
				}
			}
		}

		internal int ColLevel
		{
			get{ return GetWord(6);}
			set
			{
				if (value <= 0)
				{
					SetWord(2, 0);
					SetWord(6, 0);
				}
				else if (value < 8)
				{
					SetWord(2, 17 + (value + 1)*12);
					SetWord(6, value + 1);
				}
				else
				{
					SetWord(2, 113);
					SetWord(6, 8);
				}
			}
		} 
		#endregion

	}
}
