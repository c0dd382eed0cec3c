using FlexCel.Core;

// ReSharper disable InconsistentNaming
namespace FlexCel.Pdf
{
    internal sealed partial class TInternalFontMetrics
    {
        /// <summary>
        /// Returns a fresh, empty kerning table on every call; no instance is shared.
        /// </summary>
        private static TKerningTable CreateKerningTable() { TKerningTable kerningTable = new TKerningTable(); return kerningTable; }
    }
}
// ReSharper restore InconsistentNaming
