/*
 * Turns a cell value and an Excel number format code into display text. FormatValue handles hidden
 * zeros and rich text, then ShowValue picks a format section from the value's type and sign.
 * ShowSectionValue walks that section, offering a shared position to PrintBracket, PrintChars,
 * PrintDate, PrintValue and PrintText; each one consumes what it recognizes and advances the
 * position. Date and number parts are rebuilt as .NET custom patterns and rendered with
 * DateTime.ToString or double.ToString. A color named in a leading bracket is reported back
 * through the ref Color parameter.
 */
using System;
using System.Globalization;
using System.Drawing;
using System.Text;
using FlexCel.XlsAdapter;

namespace FlexCel.Core
{
	/// <summary>
	/// Static Functions used to Format numbers according to Excel's rules.
	/// </summary>
	/// <seealso cref="TFlxFormat.Format">TFlxFormat.Format</seealso>
	public sealed class TFlxNumberFormat
	{
		private TFlxNumberFormat()
		{
		}

		/// <summary>
		/// Formats the given value with the given format.
		/// </summary>
		/// <param name="Value">Value to format</param>
		/// <param name="Format">Format code.</param>
		/// <param name="Workbook">The workbook that will be used to layout text. The result will be wordwrapped
		/// by formating informatation in Workbook. A null value means that the text will be formated as
		/// a single line.</param>
		/// <param name="aColor">An output variable that will be set to the color of the cell. 
		/// If the color would be Color.Empty, the color of aColor would remain unchanged.</param>
		/// <returns>A <see cref="TRichString"/> with the formated value.</returns>
		public static TRichString FormatValue(object Value, string Format, ref Color aColor, ExcelFile Workbook)
		{
			// Only a boxed double zero is hidden here: a boxed int 0 is not Equals to 0.0, so
			// integer zeros still go through formatting.
			if (Value != null && Value.Equals(0.0) && Workbook != null && Workbook.HideZeroValues) return new TRichString(string.Empty);
			TRichString trs = Value as TRichString;
			// Rich text is returned untouched, keeping its runs, unless the format contains '@'.
			if (trs != null && Format.IndexOf('@') < 0) return trs;

			bool hasTime = false;
			bool hasDate = false;
			string formatedString = ShowValue(Value, Format, ref aColor, ref hasDate, ref hasTime);
			if (Workbook == null) return new TRichString(formatedString);
			return new TRichString(formatedString, new TRTFRun[]{}, Workbook);
		}

		/// <summary>
		/// Distance from start to the next c. When there is none, IndexOf gives -1, so the result
		/// is -1 - start, which is always negative.
		/// </summary>
		private static int FindSection(string c, string formatCode, int start)
		{
			return formatCode.IndexOf(c, start) - start;
		}

		/// <summary>
		/// Each loop pass jumps past one more ';'. Once a ';' is missing, len goes negative and the
		/// remaining passes do nothing. unUsedFormatCode ends true only if every needed ';' was
		/// found; otherwise the first section is used. Example with "0;(0)": section 1 finds ';' at
		/// 1, so p=2 and the result is "(0)". Section 2 runs out of ';' and falls back to "0".
		/// </summary>
		private static string GetFormatSection(int section, string formatCode, ref bool unUsedFormatCode)
		{
			int p = 0;
			int len = 0;

			for (int i = 0; i < section; i++)
			{
				if (len >= 0)
				{
					len = FindSection(";", formatCode, p);
					p = p + len + 1;
				}
			}

			unUsedFormatCode = (len >= 0);

			if (!unUsedFormatCode)
				p = 0;
			// Appending ';' guarantees that the last section has an end marker.
			return formatCode.Substring(p, FindSection(";", formatCode + ";", p));
		}



		/// <summary>
		/// Compares a leading [Color] tag case-insensitively against eight names and sets Skip past
		/// the ']'. An unknown name leaves aColor unchanged and Skip at 0, so PrintBracket later
		/// skips that bracket instead.
		/// </summary>
		private static void NameColor(string s, ref Color aColor, ref int Skip)
		{
			Skip = 0;
			if (s.Length>0 && s[0] == '[' && s.IndexOf("]") > 0)
			{
				bool badColor = false;
				string sbracket = s.Substring(1, s.IndexOf("]") - 1);
				if (String.Compare(sbracket, "BLACK", true) == 0) aColor = Color.Black;
				else if (String.Compare(sbracket, "CYAN", true) == 0) aColor = Color.Aqua;
				else if (String.Compare(sbracket, "BLUE", true) == 0) aColor = Color.Blue;
				else if (String.Compare(sbracket, "GREEN", true) == 0) aColor = Color.Green;
				else if (String.Compare(sbracket, "MAGENTA", true) == 0) aColor = Color.Fuchsia;
				else if (String.Compare(sbracket, "RED", true) == 0) aColor = Color.Red;
				else if (String.Compare(sbracket, "WHITE", true) == 0) aColor = Color.White;
				else if (String.Compare(sbracket, "YELLOW", true) == 0) aColor = Color.Yellow;
				else
				{
					badColor = true;
				}
				if (!badColor)
				{
					Skip = s.IndexOf("]") + 1;
				}
			}
		}


		/// <summary>
		/// At a '[' the whole bracket is skipped. For a "[$text]" or "[$text-...]" tag, the text is
		/// first written out, cut at '-' or ']', whichever comes first. Example: "[$ab]" gives j=4
		/// and k=5 (the appended '-'). Substring(i+2, 2) then appends "ab", and i moves 5 places.
		/// </summary>
		private static void PrintBracket(object value, string sFormat, ref int i, StringBuilder res)
		{
			if (i >= sFormat.Length)
				return;

			if (sFormat[i] == '[')
			{
				int j = FindSection("]", sFormat, i);
				if (i < sFormat.Length - 1 && sFormat[i + 1] == '$')
				{
					int k = FindSection("-", sFormat + "-", i);
					res.Append(sFormat.Substring(i + 2, Math.Min(j, k) - 2));
				}
				i = i + (j + 1);
			}
		}

		/// <summary>
		/// Copies literal text. Listed punctuation is copied as is; '\' or '*' writes the following
		/// character once. '_' writes a space in place of the character after it, and a quoted
		/// string is copied without its quotes. Anything else leaves i unchanged so the next
		/// printer can try.
		/// </summary>
		private static void PrintChars(object value, string sFormat, ref int i, StringBuilder res)
		{
			if (i >= sFormat.Length)
				return;

			if (sFormat[i] < 255 && (sFormat[i] == ' ' || sFormat[i] == '$' ||
				sFormat[i] == '(' || sFormat[i] == ')' || sFormat[i] == '!' ||
				sFormat[i] == '^' || sFormat[i] == '&' || sFormat[i] == '\'' ||
				sFormat[i] == '´' || sFormat[i] == '~' || sFormat[i] == '{' ||
				sFormat[i] == '}' || sFormat[i] == '=' || sFormat[i] == '<' ||
				sFormat[i] == '>'))
			{
				res.Append(sFormat[i]);
				i = i + 1;
				return;
			}

			if (sFormat[i] == '\\' || sFormat[i] == '*')
			{
				if (i < sFormat.Length - 1) 
					res.Append(sFormat[i + 1]);
				i = i + 2;
				return;
			}

			if (sFormat[i] == '_')
			{
				if (i < sFormat.Length - 1)
					res.Append(' ');
				i = i + 2;
				return;
			}

			if (sFormat[i] == '"')
			{
				i = i + 1;
				while (i < sFormat.Length && sFormat[i] != '"') {res.Append(sFormat[i]);i = i + 1;}
				// An unterminated quote copies everything to the end of the section.
				if (i < sFormat.Length) i = i + 1;
			}

		}

		private static bool IsDateMaskY(char c)
		{
			return c == 'D' || c == 'Y';
		}

		private static bool IsTimeMaskS(char c)
		{
			return (c == 'H' || c == 'S');
		}

		/// <summary>
		/// Translates the rest of the section into a .NET DateTime pattern in d and renders the
		/// value with it. sFormat is the upper-cased copy, used for tests; sValue keeps the
		/// original text. It either consumes everything to the section end or, when no date/time
		/// token was seen or .NET rejects the pattern, restores i for the numeric and text
		/// printers.
		/// </summary>
		private static void PrintDate(object value, string sValue, string sFormat, ref int i, StringBuilder res, ref bool hasDates, ref bool hasTimes)
		{
			bool isTime = false;
			StringBuilder d = new StringBuilder("");

			bool Printed = false;

			int initialPos = i;
			int j;//new position

			while (i < sFormat.Length)
			{
				// An M run counts as minutes when an H came before it or seconds follow it. isTime
				// is cleared after each minutes run, so a later M reads as a month. hasDates and
				// hasTimes follow this classification.
				if (sFormat[i] == 'M' && IsMinutesBeforeSeconds(sFormat, i)) isTime = true;
				if (IsDateMaskY(sFormat[i]) || (!isTime && sFormat[i] == 'M')) hasDates = true;
				if (IsTimeMaskS(sFormat[i]) || (isTime && sFormat[i] == 'M')) hasTimes = true;

				if (sFormat[i] == 'H') 
					isTime = true;

				if (isTime && sFormat[i] == 'M')
				{
					// Example: "HH:MM" becomes "HH:mm", since .NET uses lowercase m for minutes
					// and M for months.
					while (i<sFormat.Length && sFormat[i]=='M') {d.Append('m');i = i+1;}//minutes are m in DateFormats
					Printed = true;
					isTime = false;
				}
				else if (sFormat.Length >= i + 5 && sFormat.Substring(i,5)=="AM/PM")
				{
					// A 12-hour marker turns the last hour letter, and the one before it, into
					// lowercase h. For example, "HH:MM AM/PM" becomes "hh:mm tt".
					j = d.ToString().LastIndexOfAny(PrintDateHhChars);
					if (j>=0) 
					{
						d[j] = 'h';
						if (j-1>=0 && d[j - 1] == 'H') 
							d[j - 1] = 'h';
					}
					d.Append("tt");
					i = i + 5;
					Printed = true;
				}
				else if (sFormat.Length >= i + 3 && sFormat.Substring(i,3)=="A/P")
				{
					j = d.ToString().LastIndexOfAny(PrintDateHhChars);
					if (j>=0) 
					{
						d[j] = 'h';
						if (j-1>=0 && d[j - 1] == 'H') 
							d[j - 1] = 'h';
					}
					d.Append("t");
					i = i + 3;
					Printed = true;
				}
				else if (sFormat[i] == 'H' || sFormat[i] == 'M')
				{
					// Uppercase H and M pass through unchanged: in .NET patterns H is the 24-hour
					// hour and M is the month.
					d.Append(sFormat[i]);
					i = i + 1;
					Printed = true;
				}
				else if (sFormat[i] == 'F' || sFormat[i] == 'Z' || sFormat[i] == 'T' || sFormat[i] == 'G')
				{
					// F, Z, T and G are pattern letters in .NET (fraction, offset, AM/PM, era), so
					// they are escaped to stay plain text.
					d.Append("\\" + sValue[i]);
					i = i + 1;
				}
				else if (sFormat[i] == '\\')
				{
					d.Append("\\" + sValue[i + 1]);
					i = i + 2;
				}
				else if (sFormat[i] == 'D' || sFormat[i] == 'Y' || sFormat[i] == 'S')
				{
					// Excel accepts D, Y and S in any case, while .NET needs lowercase d, y and s.
					d.Append(Char.ToLower(sValue[i], CultureInfo.CurrentCulture));
					i = i + 1;
					Printed = true;
				}
				else if (sFormat[i] == '"')
				{
					// Copies a quoted literal including both quotes, which .NET also treats as
					// literal text. j is its length, or the rest of the section when the quote is
					// never closed.
					j = -1;
					if (i < sFormat.Length - 1)
						j = sFormat.IndexOf('"', i + 1);
					if (j < 0) 
						j = sFormat.Length - i;
					else
						j = j - (i - 1);
					d.Append(sValue.Substring(i, j));
					i = i + j;
				}
				else
				{
					d.Append(sValue[i]);
					i = i + 1;
				}

			}

			// With no date or time part, i is rewound so the other printers handle this position.
			if (!Printed)
			{
				i = initialPos;
				return;
			}

			DateTime DateNumber = DateTime.MinValue;
			try
			{
				// ShowValue passes dates as serial numbers, so they go through FromOADate here. If
				// that conversion throws a FlexCelException, a row of hashes is shown instead.
				if (value is DateTime) DateNumber = (DateTime)value;
				else DateNumber = FlxDateTime.FromOADate(Convert.ToDouble(value));
			}
			catch (FlexCelException)
			{
				res.Append("###################");
				return;
			}
			string tmp = "";
			if (d.Length > 1)
			{
				try
				{
					// A trailing space is added and then cut off, so .NET never reads the pattern
					// as a one-letter standard format specifier. On a FormatException, i is
					// rewound and nothing is written.
					tmp = DateNumber.ToString(d.ToString() + " ");
				}
				catch (FormatException)
				{
					i = initialPos;
					return;
				}
				res.Append(tmp.Substring(0, tmp.Length - 1));
				// i already sits at the section end, so adding 1 ends the caller's loop.
				i = i + 1;
			}
		}

		static readonly char[] PrintDateHhChars = new char[]{'H','h'};

		/// <summary>
		/// True when the M run at i is followed, after any ':' or spaces, by an S. Example: at
		/// position 0, "MM:SS" gives true and "MM/DD" gives false.
		/// </summary>
		private static bool IsMinutesBeforeSeconds(string sFormat, int i)
		{
			int k = i;
			while (k < sFormat.Length && sFormat[k] == 'M') k++;
			while (k < sFormat.Length && (sFormat[k] == ':' || sFormat[k] == ' ')) k++;
			return k < sFormat.Length && sFormat[k] == 'S';
		}


		/// <summary>
		/// Applies only if the rest of the section holds a digit placeholder (0, # or ?) outside
		/// escapes and quotes. In that case it rebuilds the text as a .NET custom numeric pattern
		/// and formats the value with it; success consumes the whole section.
		/// </summary>
		private static void PrintValue(object value, string sValue, string sFormat, ref int i, StringBuilder res)
		{
			if (i >= sValue.Length)
				return;

			double DblNumber = Convert.ToDouble(value);

			bool Formulas = false;
			int j = i;
			while (i < sFormat.Length)
			{
				if (sFormat[i] == '\\') 
				{
					i = i + 2; 
					continue;
				}
				
				if (sFormat[i] == '0' || sFormat[i] == '#' || sFormat[i] == '?') 
				{
					Formulas = true; 
					break;
				}

				if (sFormat[i] == '"')
				{
					int k = -1;
					if (i < sFormat.Length - 1) 
						k = sFormat.IndexOf('"', i + 1);
					if (k < 0)
						k = sFormat.Length - i;
					else
						k = k - (i - 1);
					i = i + k;
					continue;
				}
				i = i + 1;
			}
			// The scan above only looked for a placeholder; building the pattern restarts at the
			// original position.
			i = j;

			if (!Formulas)
				return;
		
			try
			{

				StringBuilder str = new StringBuilder();
				
				int pos = i;

				while (pos < sValue.Length)
				{
					int oldPos = pos;
					// PrintChars copies literal pieces into the pattern. Characters it does not
					// take pass through, with '?' mapped to '#'.
					PrintChars(DblNumber, sValue, ref pos, str);
					if (oldPos==pos)
					{
						if (sValue[pos]=='?') 
							str.Append('#');
						else
							str.Append(sValue[pos]);
						pos++;
					}
				}
				// Uses the same trailing-space step as PrintDate. Example: section "0.00" applied
				// to 3.14159 gives "3.14" in a culture that uses '.' as the decimal point.
				string tmp = DblNumber.ToString(str + " ");
				if (tmp.Length>0) 
					res.Append(tmp.Substring(0, tmp.Length - 1));
			}
			catch(FormatException)
			{
				return;
			}
			// Moving past the end stops ShowSectionValue's loop.
			i = sValue.Length+1;
			return;
		}

		/// <summary>
		/// Replaces '@' with the value's text; any other character is left for the other printers.
		/// </summary>
		private static void PrintText(object v, string sValue, ref int i, StringBuilder res)
		{
			if (i >= sValue.Length)
				return;

			if (sValue[i] == '@')
			{
				res.Append(v.ToString());
				i = i + 1;
			}

		}


		/// <summary>
		/// Each loop pass offers the current position to every printer in turn, and each one
		/// advances i over what it consumes. If a whole pass advances nothing, the character is
		/// unsupported, and the raw value text is returned instead of a partial result.
		/// </summary>
		private static string ShowSectionValue(object Value, string sValue, ref Color aColor, ref bool hasDates, ref bool hasTimes)
		{
			int i = 0;
			// The upper-cased copy lets the date and number scanners test tokens in any case,
			// while the original keeps literal text as written.
			string sUpper = sValue.ToUpper(CultureInfo.CurrentCulture);
			NameColor(sValue, ref aColor, ref i);
			StringBuilder result = new StringBuilder("");
			while (i < sValue.Length)
			{
				int oldPos = i;
				PrintBracket(Value, sValue, ref i, result);
				PrintChars(Value, sValue, ref i, result);
				PrintDate(Value, sValue, sUpper, ref i, result, ref hasDates, ref hasTimes);
				PrintValue(Value, sValue, sUpper, ref i, result);
				PrintText(Value, sValue, ref i, result);

				if (oldPos == i) //Unknown Char. just return the current value.
				{
					return Value.ToString();
				}
			}
			return result.ToString();
		}
	

		/// <summary>
		/// Formats a string value. A fourth format section is used if present; otherwise the whole
		/// code is used only if it contains '@', and if neither holds the string is returned as is.
		/// Only brackets, literals and '@' are understood here. Example: the format "Id "@ applied
		/// to abc yields Id abc.
		/// </summary>
		private static string ShowBasicValue(object Value, string sValue, ref Color aColor)
		{
			bool UnUsedSection = false;
			// UnUsedSection comes back true only when the code has at least three ';', that is, a
			// fourth section.
			string textSection = GetFormatSection(3, sValue, ref UnUsedSection);
			if (!UnUsedSection && sValue.IndexOf('@') < 0) return Convert.ToString(Value);
			if (UnUsedSection) sValue = textSection;

			int i = 0;
			NameColor(sValue, ref aColor, ref i);
			StringBuilder result = new StringBuilder("");
			while (i < sValue.Length)
			{
				int oldPos = i;
				PrintBracket(Value, sValue, ref i, result);
				PrintChars(Value, sValue, ref i, result);
				PrintText(Value, sValue, ref i, result);

				if (oldPos == i) //Unknown Char. just return the current value.
				{
					return Value.ToString();
				}
			}
			return result.ToString();
		}

		private static string ShowValue(object Value, string formatCode, ref Color aColor, ref bool hasDate, ref bool hasTime)
		{
			hasDate = false;
			hasTime = false;
			bool UnUsedSection = false;
			// With a null or empty format, errors get their error text and everything else gets
			// its default string.
			if (formatCode == null || formatCode.Length == 0) 
			{
				if (Value is TFlxFormulaErrorValue)
				{
					return TFormulaMessages.ErrString((TFlxFormulaErrorValue)Value);
				}
				return Convert.ToString(Value);
			}
			
			// semiColon1 is the index of the first ';'. semiColon2 is the distance from just after
			// it to the second ';'. Each is negative when that ';' is missing, so they tell
			// whether two and three sections exist.
			int semiColon1 = FindSection(";", formatCode, 0);
			int semiColon2 = -1;
			if (semiColon1 >= 0) semiColon2 = FindSection(";", formatCode, semiColon1 + 1);
			if (Value is char[]) Value = new string((char[])Value);

			switch (TExcelTypes.ObjectToCellType(Value))
			{
				case TCellType.Empty:
					return string.Empty;
				case TCellType.Number:
					double DblNumber = Convert.ToDouble(Value);
					// Section 0 serves positives, negatives when there is only one section, and
					// zero when there are fewer than three sections. Negatives with two or more
					// sections use section 1 with the sign removed, so the section's own text
					// marks them. Zero with three or more sections uses section 2. Example:
					// 0;(0);"z" shows -5 as (5) and 0 as z.
					if (DblNumber > 0 || (DblNumber < 0 && semiColon1 < 0) || (DblNumber == 0 && semiColon2 < 0))
						return ShowSectionValue(DblNumber, GetFormatSection(0, formatCode, ref UnUsedSection), ref aColor, ref hasDate, ref hasTime);
					if (DblNumber < 0)
						return ShowSectionValue(-DblNumber, GetFormatSection(1, formatCode, ref UnUsedSection), ref aColor, ref hasDate, ref hasTime);
					return ShowSectionValue(DblNumber, GetFormatSection(2, formatCode, ref UnUsedSection), ref aColor, ref hasDate, ref hasTime);

				case TCellType.DateTime:
					DblNumber = FlxDateTime.ToOADate((DateTime)Value);
					if (DblNumber > 0 || (DblNumber < 0 && semiColon1 < 0) || (DblNumber == 0 && semiColon2 < 0))
						return ShowSectionValue(DblNumber, GetFormatSection(0, formatCode, ref UnUsedSection), ref aColor, ref hasDate, ref hasTime);
					// With two or more sections, a negative date serial gives a row of hashes
					// instead of using section 1.
					if (DblNumber < 0)
						return "###################";
					return ShowSectionValue(DblNumber, GetFormatSection(2, formatCode, ref UnUsedSection), ref aColor, ref hasDate, ref hasTime);
				
				case TCellType.String:
					return ShowBasicValue(Value, formatCode, ref aColor);
				case TCellType.Bool:
					return Value.ToString();
				case TCellType.Error:
					if (Value is TFlxFormulaErrorValue)
					{
						return TFormulaMessages.ErrString((TFlxFormulaErrorValue)Value);
					}
					return Value.ToString();
				default:
					return Value.ToString();
			}
		}




	}
}
