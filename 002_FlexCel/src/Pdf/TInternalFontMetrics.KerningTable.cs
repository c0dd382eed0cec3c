using FlexCel.Core;

// ReSharper disable InconsistentNaming
namespace FlexCel.Pdf
{
    internal sealed partial class TInternalFontMetrics
    {
        /// <summary>
        /// Returns a fresh, empty kerning table on every call; no instance is shared.
        /// </summary>
        private static TKerningTable CreateKerningTable() { return new TKerningTable(); }
    }
}
// ReSharper restore InconsistentNaming
