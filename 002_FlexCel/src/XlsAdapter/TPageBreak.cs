namespace FlexCel.XlsAdapter
{
	/// <summary>
	/// Base class for horizontal and vertical page breaks.
	/// </summary>
	internal abstract class TPageBreak
	{
		protected TPageBreak()
		{
		}

		internal abstract byte[] Data();
		/// <summary>
		/// The key the break lists sort and search by: the row for horizontal breaks, the column
		/// for vertical ones.
		/// </summary>
		protected abstract int GetSearchId();
		protected abstract void SetSearchId(int value);

		/// <summary>
		/// Size in bytes of a page break entry.
		/// </summary>
		internal static int Size
		{
			get
			{
				// Three 16-bit words per entry.
				return 6;
			}
		}

		internal int SearchId
		{
			get
			{
				return GetSearchId();
			}
			set
			{
				SetSearchId(value);
			}
		}
	}
}
