/*
 * Finds a pattern in a string, where '?' is any single character, '*' any run of characters and
 * '~' escapes the next character. MatchesEscaped splits the pattern at the first '*'. It matches
 * the prefix with SubMatches and the suffix recursively, then keeps prefix/suffix pairs that do
 * not overlap. Matches and EqualMatches read the resulting inclusive start/end spans.
 */
using System;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using FlexCel.XlsAdapter;

namespace FlexCel.Core
{
	/// <summary>
	/// All routines to find indexOf strings with wildcards.
	/// </summary>
	internal sealed class TWildcardMatch
	{
		private TWildcardMatch() {}

		/// <summary>
		/// Lists every start from offset where toFind fits, as inclusive spans. An empty toFind
		/// yields (i, i-1) at each position, which lets '*' match nothing.
		/// </summary>
		private static TIndexPosList SubMatches(string toFind, string str, int offset, bool[] escape)
		{
			TIndexPosList result = new TIndexPosList();
			for (int i = offset; i < str.Length - toFind.Length + 1; i++)
			{
				bool match = true;
				for (int j = 0; j < toFind.Length; j++)
				{
					if (!escape[j] && toFind[j] == '?') continue;
					if (toFind[j] != str[i + j]) {match = false; break;}
				}
				if (match) result.Add(new TIndexPos(i, i + toFind.Length - 1));
			}
			return result;
		}

		private static TIndexPosList MatchesEscaped(string toFind, string str, int offset)
		{
			bool[] escape = new bool[toFind.Length];
			int i = 0;
			while (i < toFind.Length)
			{
				// The tilde is removed, and the character now at i is marked literal and skipped.
				if (toFind[i] == '~')
				{
					escape[i] = true;
					toFind = toFind.Remove(i, 1);
					i++;
					continue;
				}
				if (toFind[i] == '*')
				{
					TIndexPosList beginning = SubMatches(toFind.Substring(0, i), str, offset, escape);
					TIndexPosList end = MatchesEscaped(toFind.Substring(i + 1), str, offset);
					TIndexPosList result = new TIndexPosList();

					for (int ib = 0; ib < beginning.Count; ib++)
					{
						for (int ie = 0; ie < end.Count; ie++)
						{
							if (beginning[ib].I2 < end[ie].I1)
							{
								result.Add(new TIndexPos(beginning[ib].I1, end[ie].I2));
							}
						}	
					}
					return result;
				}
				i++;
			}
			return SubMatches(toFind, str, offset, escape);
		}

		internal static int Matches(string toFind, string str, int offset)
		{
			TIndexPosList indexes = MatchesEscaped(toFind, str, offset);
			if (indexes.Count <= 0) return -1;
			return indexes[0].I1;
		}

		internal static bool EqualMatches(string toFind, string str)
		{
			TIndexPosList indexes = MatchesEscaped(toFind, str, 0);
			for (int i = 0; i < indexes.Count; i++)
			{
				// Spans come sorted by start, so the first span starting after index 0 ends the
				// search.
				if (indexes[i].I1 > 0) return false;
				if (indexes[i].I2 == str.Length - 1) return true;
			}
			return false;
		}
	}
}
