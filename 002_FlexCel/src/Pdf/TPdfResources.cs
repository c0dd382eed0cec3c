/*
 * Collects the fonts, images, hatch patterns and transparency states that a page uses, and writes
 * a selection command each time one is requested. Add methods reuse an equal existing entry rather
 * than store a duplicate. SaveResources writes the dictionary entries that name each resource, and
 * SaveObjects writes the objects themselves. SaveResources must run first, because WriteFonts
 * fills SortedFonts and WritePatterns sets ColorSpaceNum, and SaveObjects reads both.
 */
using System;
using System.Collections;
using System.Drawing;
using FlexCel.Core;
using System.IO;
using System.Drawing.Drawing2D;

namespace FlexCel.Pdf
{
	internal class TPdfResources
	{
		private TPdfFontList Fonts;
		private ArrayList Images;
		private ArrayList Patterns;
		private ArrayList GStates;
		/// <summary>
		/// Object number returned by WriteColorSpace in WritePatterns and used again in
		/// SaveObjects.
		/// </summary>
		private int ColorSpaceNum;

		#region Constructor
		internal TPdfResources()
		{
			Fonts = new TPdfFontList();
			Images = new ArrayList();
			Patterns = new ArrayList();
			GStates = new ArrayList();
		}
		#endregion

		#region Methods
		#region Writing

		/// <summary>
		/// Each Write method returns without output when its list is empty, so a page without
		/// resources gets an empty dictionary.
		/// </summary>
		internal void SaveResources(TPdfStream stream, TXRefSection XRef)
		{
			TDictionaryRecord.BeginDictionary(stream);

			WriteFonts(stream, XRef);
			WriteImages(stream, XRef);
			WritePatterns(stream, XRef);
			WriteGStates(stream, XRef);
			
			TDictionaryRecord.EndDictionary(stream);
		}

		private void WriteFonts(TPdfStream stream, TXRefSection XRef)
		{
			int FontCount = Fonts.Count;
			if (FontCount <= 0) return;
			TBaseRecord.WriteLine(stream, TPdfTokens.GetString(TPdfToken.FontName));
			TDictionaryRecord.BeginDictionary(stream);
			
			Fonts.InitFontPass1();

			// Keys are sorted so fonts are written in key order; SaveObjects walks the same
			// SortedFonts list, so the font objects come in the same order as these entries.
			foreach (string key in Fonts.Keys)
			{
				Fonts.SortedFonts.Add(key);
			}
			Fonts.SortedFonts.Sort();
			foreach (string key in Fonts.SortedFonts)
			{
				((TPdfFont)Fonts[key]).WriteFont(stream, XRef);
			}
			TDictionaryRecord.EndDictionary(stream);

		}

		private void WriteImages(TPdfStream stream, TXRefSection XRef)
		{
			int Count = Images.Count;
			if (Count <= 0) return;

			TBaseRecord.WriteLine(stream, TPdfTokens.GetString(TPdfToken.XObjectName));
			TDictionaryRecord.BeginDictionary(stream);
			for (int n = 0; n < Count; n++)
			{
				((TPdfImage)Images[n]).WriteImage(stream, XRef);
			}
			TDictionaryRecord.EndDictionary(stream);
		}

		private void WritePatterns(TPdfStream stream, TXRefSection XRef)
		{
			int Count = Patterns.Count;
			if (Count <= 0) return;
			TBaseRecord.WriteLine(stream, TPdfTokens.GetString(TPdfToken.PatternName));
			TDictionaryRecord.BeginDictionary(stream);
			for (int n = 0; n < Count; n++)
			{
				((TPdfPattern)Patterns[n]).WritePattern(stream, XRef);
			}
			TDictionaryRecord.EndDictionary(stream);

			// Whenever any pattern exists, a color space entry with a single item is written as
			// well.
			TBaseRecord.WriteLine(stream, TPdfTokens.GetString(TPdfToken.ColorSpaceName));
			TDictionaryRecord.BeginDictionary(stream);
			ColorSpaceNum = TPdfPattern.WriteColorSpace(stream, XRef);
			TDictionaryRecord.EndDictionary(stream);
		}

		private void WriteGStates(TPdfStream stream, TXRefSection XRef)
		{
			int Count = GStates.Count;
			if (Count <= 0) return;
			TBaseRecord.WriteLine(stream, TPdfTokens.GetString(TPdfToken.ExtGStateName));
			TDictionaryRecord.BeginDictionary(stream);
			for (int n = 0; n < Count; n++)
			{
				((TPdfTransparency)GStates[n]).WriteGState(stream, XRef);
			}
			TDictionaryRecord.EndDictionary(stream);
		}


		#region Objects
		internal void SaveObjects(TPdfStream stream, TXRefSection XRef)
		{
			if (Fonts.Count > 0)
			foreach(string key in Fonts.SortedFonts)
			{
				((TPdfFont)Fonts[key]).WriteFontObject(stream, XRef);
			}

			int Count = Images.Count;
			for (int n = 0; n < Count; n++)
			{
				((TPdfImage)Images[n]).WriteImageObject(stream, XRef);
			}

			Count = Patterns.Count;
			for (int n = 0; n < Count; n++)
			{
				((TPdfPattern)Patterns[n]).WritePatternObject(stream, XRef);
			}
			// Count still holds the pattern count here, so the color space object is written only
			// when WritePatterns wrote its entry.
			if (Count > 0)
				TPdfPattern.WriteColorSpaceObject(stream, XRef, ColorSpaceNum);

			Count = GStates.Count;
			for (int n = 0; n < Count; n++)
			{
				((TPdfTransparency)GStates[n]).WriteGStateObject(stream, XRef);
			}
		}

		#endregion
		#endregion
		#region Getting new resources
		/// <summary>
		/// Like AddEmptyFont, but it also records the characters of s in the font and writes the
		/// command that selects it at the font's size in points.
		/// </summary>
		internal TPdfFont AddFont(TPdfStream stream, TFontMapping mapping, System.Drawing.Font Font, string s, TFontEmbed Embed, bool Compress, bool HideWysiwyg, TFontEvents FontEvents)
		{
			TPdfFont f = AddEmptyFont(stream, mapping, Font, s, Embed, Compress, HideWysiwyg, FontEvents);
			f.AddString(s);

			f.Select(stream, Font.SizeInPoints);
			return f;

		}

		internal TPdfFont AddEmptyFont(TPdfStream stream, TFontMapping mapping, System.Drawing.Font Font, string s, TFontEmbed Embed, bool Compress, bool HideWysiwyg, TFontEvents FontEvents)
		{
			byte[] Bytes = TBaseRecord.Coder.GetBytes(s);
			// Text counts as Unicode when encoding and then decoding it with TBaseRecord.Coder
			// does not return the same string, meaning some character cannot be represented.
			bool IsUnicode = TBaseRecord.Coder.GetString(Bytes, 0, Bytes.Length) != s;
			// Key is three flags (Unicode, italic, bold) followed by the name: bold, non-italic
			// Arial with plain text gives "001Arial", so plain and Unicode text use separate fonts
			// of the same face.
			string Key = (IsUnicode ? "1" : "0") + (Font.Italic ? "1" : "0") + (Font.Bold ? "1" : "0") + Font.Name;

			TPdfFont f;
			if (Fonts.ContainsKey(Key))
			{
				f = (TPdfFont)Fonts[Key];
			}
			else
			{
				// A new font takes the current count as its index, so indexes follow the order of
				// first use.
				f = TPdfFont.CreatePdfFont(mapping, Font, IsUnicode, Fonts.Count, Embed, Compress, HideWysiwyg, FontEvents);
				Fonts.Add(Key, f);
			}
			
			return f;
		}

		internal void AddImage(TPdfStream stream, System.Drawing.Image Image, System.IO.Stream ImageStream, long ImageOffset, bool IsBmp)
		{
			TPdfImage p = new TPdfImage(Image, Images.Count, ImageStream, ImageOffset, IsBmp);

			// The list is kept sorted by the items' default comparison, so items must implement
			// IComparable. A match reuses the stored image and drops the new one, whose index was
			// the count at creation. A miss inserts at the bitwise complement of the result.
			int index = Images.BinarySearch(0, Images.Count, p, null);
			if (index < 0)
				Images.Insert(~index, p);
			else
				p = (TPdfImage)Images[index];

			p.Select(stream);
		}

		internal void AddPattern(TPdfStream stream, HatchStyle Style, Color c)
		{
			TPdfPattern p = new TPdfPattern(Patterns.Count, Style);

			// Same sorted, deduplicating lookup as AddImage; the pattern found or added is then
			// selected with color c.
			int index = Patterns.BinarySearch(0, Patterns.Count, p, null);
			if (index < 0)
				Patterns.Insert(~index, p);
			else
				p = (TPdfPattern)Patterns[index];

			p.Select(stream, c);

		}

		internal void AddGState(TPdfStream stream, int Value, TPdfToken Mode)
		{
			TPdfTransparency p = new TPdfTransparency(GStates.Count, Value, Mode);

			// Same sorted, deduplicating lookup as AddImage, for transparency states keyed by
			// value and mode.
			int index = GStates.BinarySearch(0, GStates.Count, p, null);
			if (index < 0)
				GStates.Insert(~index, p);
			else
				p = (TPdfTransparency)GStates[index];

			p.Select(stream);

		}
		#endregion
		#endregion
	}
}
