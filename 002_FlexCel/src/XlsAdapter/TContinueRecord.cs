#if (MONOTOUCH)
using MonoTouch.Foundation;
#else
#endif

namespace FlexCel.XlsAdapter
{
    #region TContinueRecord

    /// <summary>
    /// Represents a CONTINUE record
    /// </summary>
    internal class TContinueRecord: TxBaseRecord
    {

        internal TContinueRecord(int aId, byte[] aData):
                base(aId, aData)
        {
        }
    }
    #endregion

    #region TxxIgnoreRecord

    internal class TxxIgnoreRecord: TxBaseRecord
    {
        internal TxxIgnoreRecord(int aId, byte[] aData):
                base(aId, aData)
        {
        }
    }

    #endregion
}
