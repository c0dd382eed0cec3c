using System; using System.IO; using System.Collections.Generic; using System.Text; using FlexCel.Core;

namespace FlexCel.Core
{
/// <summary>
/// A rich text string.
/// </summary>
public class TRichString : ICloneable, IConvertible
{
	/// <summary>
	/// Returns the value of the rich string.
	/// </summary>
	public string Value
	{
		get{return fValue;}
		set{fValue = value;}
	}

	private string fValue;
	/// <summary>
	/// Each run gives the start of a span and a FontIndex into fRTFFonts. Runs are kept in the
	/// order they were given.
	/// </summary>
	private TRTFRun[] fRTFRuns;

	private TFlxFont[] fRTFFonts;

	internal TRichString(string aValue, Byte[] aRTFRuns, IFlexCelFontList aFontList)
	{
		Value = aValue;
		// Bytes are decoded 4 per run. See TRTFRun.ToRTFRunArray.
		fRTFRuns = TRTFRun.ToRTFRunArray(aRTFRuns);
		LoadFonts(aFontList);
	}

	/// <summary>
	/// Defines a new empty rich string.
	/// </summary>
	public TRichString()
	{
		Value = string.Empty;
		fRTFRuns = new TRTFRun[0];
		fRTFFonts = new TFlxFont[0];
	}

	/// <summary>
	/// Creates a new rich text string.
	/// </summary>
	/// <param name="aValue">Value of the string.</param>
	public TRichString(string aValue)
	{
		Value = aValue;
		fRTFRuns = new TRTFRun[0];
		fRTFFonts = new TFlxFont[0];
	}

	/// <summary>
	/// Creates a new rich text string.
	/// </summary>
	/// <param name="aValue">Value of the string.</param>
	/// <param name="aRTFRuns">Font run.</param>
	/// <param name="aWorkbook">Workbook for getting the formats.</param>
	public TRichString(string aValue, TRTFRun[] aRTFRuns, ExcelFile aWorkbook)
	{
		Value = aValue;
		// The run array is copied, so changes to the caller's array do not reach this string.
		fRTFRuns = new TRTFRun[aRTFRuns.Length];
		Array.Copy(aRTFRuns, 0, fRTFRuns, 0, aRTFRuns.Length);
		LoadFonts(aWorkbook);
	}


	internal TRichString(string aValue, TRTFRun[] aRTFRuns, TFlxFont[] aFontList)
	{
		Value = aValue;
		fRTFRuns = new TRTFRun[aRTFRuns.Length];
		Array.Copy(aRTFRuns, 0, fRTFRuns, 0, aRTFRuns.Length);

		// Fonts are cloned one by one. Null slots stay null so FontIndex positions keep their
		// meaning.
		fRTFFonts = new TFlxFont[aFontList.Length];
		for (int i = 0; i < aFontList.Length; i++)
		{
			if (aFontList[i] != null) fRTFFonts[i] = (TFlxFont)aFontList[i].Clone();
		}
	}

	/// <summary>
	/// Creates a new rich text string with the formatting of a part of another rich string.
	/// </summary>
	/// <param name="aValue">Value of the string.</param>
	/// <param name="aRichString">Rich string the formatting is taken from.</param>
	/// <param name="offset">Position in aRichString where aValue starts.</param>
	public TRichString(string aValue, TRichString aRichString, int offset)
	{
		Value = aValue;
		int runs = 0;

		// lastRun tracks the run in effect at offset: the latest run that starts at or before it.
		// FirstChar -1 means none found yet.
		TRTFRun lastRun; lastRun.FirstChar = -1; lastRun.FontIndex = -1;

		//count new runs
		foreach(TRTFRun r in aRichString.fRTFRuns)
		{
			// This counts the runs that start inside the new substring.
			if (r.FirstChar >= offset && 
				r.FirstChar < offset + aValue.Length)
				
				runs++;
			if (r.FirstChar <= offset && 
				r.FirstChar > lastRun.FirstChar)
				
				lastRun = r;
		}
		// Only a run starting strictly before offset adds a run at 0. One starting exactly at
		// offset was already counted above.
		if (lastRun.FirstChar  >= 0 && 
			lastRun.FirstChar < offset) runs++;

		this.fRTFRuns = new TRTFRun[runs];

		//copy runs
		int j = 0;
		if (lastRun.FirstChar  >= 0 && 
			lastRun.FirstChar < offset)
		{
			// The run carried over from before offset is moved to start at 0. For example, with
			// runs at 0 (font 1), 5 (font 2) and 10 (font 3), offset 7 and length 5, the result is
			// {0: font 2, 3: font 3}.
			fRTFRuns[j] = lastRun;
			fRTFRuns[j].FirstChar = 0;
			j++;
		}

		foreach(TRTFRun r in aRichString.fRTFRuns)
		{
			if (r.FirstChar >= offset && 
				r.FirstChar < offset + aValue.Length)
				
			{
				fRTFRuns[j] = r;
				// The run is moved from a position in the source string to a position in the new
				// string.
				fRTFRuns[j].FirstChar -=offset;
				j++;
			}
		}

		//copy fonts
		this.fRTFFonts = new TFlxFont[aRichString.fRTFFonts.Length];
		for (int i = 0; i < aRichString.fRTFFonts.Length; i++)
		{
			if (aRichString.fRTFFonts[i] != null) fRTFFonts[i] = (TFlxFont)aRichString.fRTFFonts[i].Clone();
		}

	}


	internal TRichString(string aValue, System.Collections.ArrayList RTFRuns, IFlexCelFontList aFontList)
	{
		Value = aValue;
		fRTFRuns = new TRTFRun[RTFRuns.Count];
		for (int i = 0; i < fRTFRuns.Length; i++)
		{
			fRTFRuns[i].FirstChar = ((TRTFRun)RTFRuns[i]).FirstChar;
			fRTFRuns[i].FontIndex = ((TRTFRun)RTFRuns[i]).FontIndex;
		}
		LoadFonts(aFontList);
	}

	private void LoadFonts(IFlexCelFontList aFontList)
	{
        int maxFont = 0;
		// The array is sized to the highest FontIndex + 1 so FontIndex can index it directly.
		// Unused slots stay null.
		for (int i = 0; i < this.RTFRunCount; i++) if (RTFRun(i).FontIndex > maxFont) maxFont = RTFRun(i).FontIndex;
        fRTFFonts = new TFlxFont[maxFont + 1];

		for (int i = 0; i < this.RTFRunCount; i++)
		{
			// Each font index is fetched and cloned once, however many runs use it.
			if (fRTFFonts[RTFRun(i).FontIndex] == null) fRTFFonts[RTFRun(i).FontIndex] = (TFlxFont)aFontList.GetFont(RTFRun(i).FontIndex).Clone();
		}
	}

	/// <summary>
	/// Returns the TRTFRun[index].
	/// </summary>
	/// <param name="index">Index of the run.</param>
	public TRTFRun RTFRun(int index)
	{
        return fRTFRuns[index];
	}

	/// <summary>
	/// Returns the number of runs of this rich string.
	/// </summary>
	public int RTFRunCount
	{
		get{return fRTFRuns.Length;}
	}

	/// <summary>
	/// Returns the font associated with one of the runs. This font will have the formatting of some portion of this string.
	/// </summary>
	/// <param name="i">Index of the font.</param>
	public TFlxFont GetFont(int i)
	{
		return fRTFFonts[i];
	}

	/// <summary>
	/// Returns the number of fonts used by this rich text string.
	/// </summary>
	public int MaxFontIndex
	{
		get{return fRTFFonts.Length;}
	}

	#region String Methods
	/// <summary>
	/// Returns the Value of the rich string
	/// </summary>
	public override string ToString()
	{
		if (this.Value == null) return string.Empty;
		return this.Value;
	}

	/// <summary>
	/// Returns a new TRichString from the specified index index to the end or a count.
	/// </summary>
	/// <param name="index">Index of the first char to copy.</param>
	/// <param name="count">Number of chars to copy.</param>
	public TRichString Substring(int index, int count)
	{
		return new TRichString(Value.Substring(index, count), this, index);
	}

	/// <summary>
	/// Returns a new TRichString from the specified index index to the end.
	/// </summary>
	/// <param name="index">Index of the first char to copy.</param>
	public TRichString Substring(int index)
	{
		return Substring(index, this.Length - index);
	}

    /// <summary>
    /// Returns the character at the given index.
    /// </summary>
    public char this[int index]
    {
        get
        {
           return Value[index];
        }
    }

	/// <summary>
	/// Returns the length of the string.
	/// </summary>
	public int Length
	{
		get
		{
			if (this.Value == null) return 0;
			return this.Value.Length;
		}
	}

	/// <summary>
	/// Creates a copy of the string removing all leading and trailing spaces.
	/// </summary>
	public TRichString Trim()
	{
		if (this.Value == null) return new TRichString();
		int start = 0;
		// Only the space character ' ' is trimmed. Tabs and other whitespace are kept.
		for (; start < Value.Length && Value[start] == ' '; start++)
		{}

		int end = Value.Length - 1;
		for (; end >= 0 && Value[end] == ' '; end--)
		{}

		// A string that is all spaces or empty gives an empty string with no runs.
		if (start <= end) return Substring(start, end - start + 1);

		return new TRichString();

	}

	/// <summary>
	/// Creates a copy of the string removing all trailing spaces.
	/// </summary>
	public TRichString RightTrim()
	{
		if (this.Value == null) return new TRichString();
		int start = 0;

		int end = Value.Length - 1;
		for (; end >= 0 && Value[end] == ' '; end--)
		{}

		if (start <= end) return Substring(start, end - start + 1);

		return new TRichString();

	}

	/// <summary>
	/// Returns a new TRichString in which all occurrences of a specified string in the current instance are replaced with another specified string. 
	/// </summary>
	/// <param name="oldValue">String to replace.</param>
	/// <param name="newValue">String to replace with.</param>
	public TRichString Replace(string oldValue, string newValue)
	{
		if (this.Value == null) return new TRichString();
		// An empty or null oldValue would match everywhere, so an unchanged copy is returned
		// instead.
		if (string.IsNullOrEmpty(oldValue)) return (TRichString)Clone();
        StringBuilder sb = new StringBuilder();
        TRTFRun[] runs = (TRTFRun[])fRTFRuns.Clone();
        int initIndex = 0;
		int newIndex = 0;
        // delta is how much each replacement changes the length. It is 0 when the lengths are
        // equal, and then the runs need no shifting.
        int delta = newValue.Length - oldValue.Length;
        int shift = 0;

        while ((newIndex = Value.IndexOf(oldValue, initIndex)) >= 0)
		{
			sb.Append(Value.Substring(initIndex, newIndex - initIndex));
			sb.Append(newValue);

            if (delta != 0)
            {
                // Runs already hold output positions after earlier replacements, so the match
                // position is shifted by the total change so far.
                int pos = newIndex + shift;
                for (int i = runs.Length - 1; i >= 0; i--)
                {
                    // A run after the replaced text shifts by delta. A run that starts inside the
                    // old text but past the new text's length is clamped to the end of the new
                    // text. For example, "abcdef" with "cd" replaced by "X": a run at 4 moves to
                    // 3, and a run at 3 stays at 3.
                    if (runs[i].FirstChar >= pos)
                    {
                        if (runs[i].FirstChar >= pos + oldValue.Length)
                        {
                            runs[i].FirstChar += delta;
                        }
                        else if (runs[i].FirstChar >= pos + newValue.Length)
                        {
                            runs[i].FirstChar = pos + newValue.Length;
                        }
                    }
                }
                shift += delta;
            }

            // The search resumes after the match, so text just inserted is never searched again.
            initIndex = newIndex + oldValue.Length;
		}

		if (this.Value.Length - initIndex > 0) sb.Append(Value.Substring(initIndex, Value.Length - initIndex));

		return new TRichString(sb.ToString(), runs, fRTFFonts);
	}
	#endregion

	#region Clonable memebers
	/// <summary>
	/// Creates a copy of this object.
	/// </summary>
	public object Clone()
	{
		// Runs and fonts are copied through the internal constructor, so the clone shares neither
		// array.
		return new TRichString(Value, fRTFRuns, fRTFFonts);
	}
	#endregion

	#region IConvertible Members
	#region IConvertible Members

	/// <exclude/>
	[System.CLSCompliant(false)]
	public ulong ToUInt64(System.IFormatProvider provider)
	{
		return Convert.ToUInt64(Value, provider);
	}

	/// <exclude/>
	[System.CLSCompliant(false)]
	public sbyte ToSByte(System.IFormatProvider provider)
	{
		return Convert.ToSByte(Value, provider);
	}

	/// <exclude/>
	public double ToDouble(System.IFormatProvider provider)
	{
		return Convert.ToDouble(Value, provider);
	}

	/// <exclude/>
	public DateTime ToDateTime(System.IFormatProvider provider)
	{
		return Convert.ToDateTime(Value, provider);
	}

	/// <exclude/>
	public float ToSingle(System.IFormatProvider provider)
	{
		return Convert.ToSingle(Value, provider);
	}

	/// <exclude/>
	public bool ToBoolean(System.IFormatProvider provider)
	{
		return Convert.ToBoolean(Value, provider);
	}

	/// <exclude/>
	public int ToInt32(System.IFormatProvider provider)
	{
		return Convert.ToInt32(Value, provider);
	}

	/// <exclude/>
	[System.CLSCompliant(false)]
	public ushort ToUInt16(System.IFormatProvider provider)
	{
		return Convert.ToUInt16(Value, provider);
	}

	/// <exclude/>
	public short ToInt16(System.IFormatProvider provider)
	{
		return Convert.ToInt16(Value, provider);
	}

	/// <exclude/>
	public string ToString(System.IFormatProvider provider)
	{
		return ToString();
	}

	/// <exclude/>
	public byte ToByte(System.IFormatProvider provider)
	{
		return Convert.ToByte(Value, provider);
	}

	/// <exclude/>
	public char ToChar(System.IFormatProvider provider)
	{
		return Convert.ToChar(Value, provider);
	}

	/// <exclude/>
	public long ToInt64(System.IFormatProvider provider)
	{
		return Convert.ToInt64(Value, provider);
	}

	/// <exclude/>
	public decimal ToDecimal(System.IFormatProvider provider)
	{
		return Convert.ToDecimal(Value, provider);
	}

	/// <exclude/>
	public TypeCode GetTypeCode()
	{
		return TypeCode.Object;
	}

	/// <exclude/>
	public object ToType(System.Type conversionType, System.IFormatProvider provider)
	{
		return ((IConvertible)Value).ToType(conversionType, provider);
	}

	/// <exclude/>
	[System.CLSCompliant(false)]
	public uint ToUInt32(System.IFormatProvider provider)
	{
		return Convert.ToUInt32(Value, provider);
	}
	#endregion
	#endregion

	#region Object members
	/// <exclude/>
	public override bool Equals(object obj)
	{
		TRichString s = obj as TRichString;
		if (s == null) return false;
		// String == compares by value. Fonts are not part of equality, only the text and the runs.
		if (fValue != s.fValue) return false;

		if (this.RTFRunCount != s.RTFRunCount) return false;
		TRTFRun[] r = s.fRTFRuns;

		for (int i = this.RTFRunCount - 1; i >= 0 ; i--)
		{
			// Runs are compared by position and font index, in order.
			if (fRTFRuns[i] != r[i]) return false;
		}

		return true;
	}

	/// <exclude/>
	public override int GetHashCode()
	{
		return fValue == null ? 0 : fValue.GetHashCode();
	}


	#endregion
}
}
