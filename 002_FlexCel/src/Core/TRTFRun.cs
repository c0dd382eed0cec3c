using System; using System.IO; using System.Drawing; using FlexCel.Core;

namespace FlexCel.Core
{
/// <summary>
/// Describes a formated segment within a rich string that can contain text with different formats.
/// </summary>
public struct TRTFRun
{
	/// <summary>
	/// The first char in the string to be formated.
	/// </summary>
	public int FirstChar;

	/// <summary>
	/// The index of an internal array where the corresponding format is stored.
	/// </summary>
	public int FontIndex;

    #region Conversions
    /// <summary>
    /// Converts an array of TRTFRun to a byte array.
    /// </summary>
    /// <param name="runs">Array of TRTFRuns to convert.</param>
    public static byte[] ToByteArray(TRTFRun[] runs)
    {
        // Each run takes 4 bytes: FirstChar and FontIndex as little-endian 16-bit values. Values
        // above 65535 lose their high bits. For example, FirstChar 300 and FontIndex 2 give 2C 01
        // 02 00.
        byte[] ret = new Byte[runs.Length * 4];
        for (int i = 0; i < runs.Length; i++)
        {
            ret[i << 2] = (byte)(runs[i].FirstChar);
            ret[(i << 2) + 1] = (byte)(runs[i].FirstChar >> 8);
            
            ret[(i << 2) + 2] = (byte)(runs[i].FontIndex);
            ret[(i << 2) + 3] = (byte)(runs[i].FontIndex >> 8);
        }
        return ret;
    }
    
    /// <summary>
    /// Converts a byte arraay to an array of TRTFRun.
    /// </summary>
    /// <param name="runs">Array of TRTFRuns</param>
    public static TRTFRun[] ToRTFRunArray(byte[] runs)
    {
        // Trailing bytes beyond a multiple of 4 are ignored.
        TRTFRun[] Result = new TRTFRun[runs.Length / 4];
        for (int i = 0; i < Result.Length; i++)
        {
            Result[i].FirstChar = (runs[i << 2] + ((int)runs[(i << 2) + 1] << 8));
            Result[i].FontIndex = (runs[(i << 2) + 2]+ ((int)runs[(i << 2) + 3] << 8));
        }
        return Result;
    }
    #endregion

    #region Object members
    /// <exclude/>
    public override bool Equals(object obj)
    {
		if (obj == null || GetType() != obj.GetType()) return false;
		
        TRTFRun b =(TRTFRun) obj;
        return (FirstChar == b.FirstChar && FontIndex == b.FontIndex);
    }
    
    /// <exclude/>
    public static bool operator == (TRTFRun b1, TRTFRun b2)
    {
        // Equal when both fields match, the same test as Equals.
        return b1.FirstChar == b2.FirstChar && b1.FontIndex == b2.FontIndex;
    }
    
    /// <exclude/>
    public static bool operator !=(TRTFRun b1, TRTFRun b2)
    {
        return !(b1 == b2);
    }

    /// <exclude/>
    public override int GetHashCode()
    {
		// This XOR agrees with Equals, because equal runs give equal hashes.
		return FirstChar ^ FontIndex;
    }
    #endregion
}
}
