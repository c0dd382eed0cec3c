/*
 * Holds the look of a cell (font, borders, fill, alignment, protection flags) in plain mutable
 * classes and structs. The TFlxApply* types choose which of those members a new value may
 * overwrite. Each Apply copies into the existing object, in place, only the selected members that
 * differ from the new value, and returns true if it changed any, so a caller can tell whether the
 * target was modified. Clone on these types is MemberwiseClone, a shallow copy.
 */
using System;

namespace FlexCel.Core
{
	[Flags]
	public enum TFlxFontStyles { None = 0, Bold = 1, Italic = 2, StrikeOut = 4 }
	public enum TFlxUnderline { None, Single, Double }
	public enum TFlxBorderStyle { None, Thin, Medium, Dashed, Dotted, Thick, Double, Hair }
	public enum THFlxAlignment { general, left, center, right, fill, justify, center_across_selection }
	public enum TVFlxAlignment { top, center, bottom, justify, distributed }

	/// <summary>A font. Size20 is the height in twentieths of a point; Color is a palette index.</summary>
	public class TFlxFont : ICloneable
	{
		public string Name = "Arial";
		/// <summary>
		/// 200 twentieths of a point is a 10 pt font.
		/// </summary>
		public int Size20 = 200;
		public int Color;
		public TFlxFontStyles Style;
		public TFlxUnderline Underline;

		/// <summary>
		/// Every field is a value type or an immutable string, so the shallow copy shares nothing
		/// that can change.
		/// </summary>
		public object Clone()
		{
			return MemberwiseClone();
		}
	}

	/// <summary>One side of a cell's border.</summary>
	public struct TFlxOneBorder
	{
		public TFlxBorderStyle Style;
		public int Color;
	}

	public class TFlxBorders
	{
		public TFlxOneBorder Left;
		public TFlxOneBorder Right;
		public TFlxOneBorder Top;
		public TFlxOneBorder Bottom;
	}

	/// <summary>Fill of a cell: the pattern (0 = none, 1 = solid, ...) and its colors as palette indexes.</summary>
	public struct TFlxFillPattern
	{
		public int Pattern;
		public int FgColor;
		public int BgColor;
	}

	/// <summary>The format of a cell.</summary>
	public class TFlxFormat
	{
		/// <summary>
		/// Each format gets its own font and borders objects; VAlignment bottom and Locked true are
		/// the defaults, and the zeroed FillPattern means no pattern.
		/// </summary>
		public TFlxFont Font = new TFlxFont();
		public TFlxBorders Borders = new TFlxBorders();
		public string Format = string.Empty;
		public TFlxFillPattern FillPattern;
		public THFlxAlignment HAlignment;
		public TVFlxAlignment VAlignment = TVFlxAlignment.bottom;
		public bool Locked = true;
		public bool Hidden;
		public int Parent;
		public bool WrapText;
		public bool ShrinkToFit;
		public int Rotation;
		public int Indent;
	}

	/// <summary>Which parts of a font are applied by <see cref="TFlxApplyFormat"/>.</summary>
	public class TFlxApplyFont : ICloneable
	{
		public bool Name;
		public bool Size;
		public bool Color;
		public bool Style;
		public bool Underline;

		public void SetAllMembers(bool Value)
		{
			Name = Value; Size = Value; Color = Value; Style = Value; Underline = Value;
		}

		public bool Apply(TFlxFont existingFont, TFlxFont newFont)
		{
			bool changed = false;
			// With every flag false, the font is left alone and false is returned. Example: with
			// only Size set, existing 200 and new 240, the existing font becomes 240 and true is
			// returned, while name, color, style and underline are untouched.
			if (Name && existingFont.Name != newFont.Name) {changed = true; existingFont.Name = newFont.Name;}
			if (Size && existingFont.Size20 != newFont.Size20) {changed = true; existingFont.Size20 = newFont.Size20;}
			if (Color && existingFont.Color != newFont.Color) {changed = true; existingFont.Color = newFont.Color;}
			if (Style && existingFont.Style != newFont.Style) {changed = true; existingFont.Style = newFont.Style;}
			if (Underline && existingFont.Underline != newFont.Underline) {changed = true; existingFont.Underline = newFont.Underline;}
			return changed;
		}

		public object Clone()
		{
			return MemberwiseClone();
		}
	}

	/// <summary>Which borders are applied by <see cref="TFlxApplyFormat"/>.</summary>
	public class TFlxApplyBorders : ICloneable
	{
		public bool Left;
		public bool Right;
		public bool Top;
		public bool Bottom;

		public void SetAllMembers(bool Value)
		{
			Left = Value; Right = Value; Top = Value; Bottom = Value;
		}

		public bool Apply(TFlxBorders existingBorders, TFlxBorders newBorders)
		{
			bool changed = false;
			// Each side compares as a struct, by Style and Color, and is copied whole when it
			// differs.
			if (Left && !existingBorders.Left.Equals(newBorders.Left)) {changed = true; existingBorders.Left = newBorders.Left;}
			if (Right && !existingBorders.Right.Equals(newBorders.Right)) {changed = true; existingBorders.Right = newBorders.Right;}
			if (Top && !existingBorders.Top.Equals(newBorders.Top)) {changed = true; existingBorders.Top = newBorders.Top;}
			if (Bottom && !existingBorders.Bottom.Equals(newBorders.Bottom)) {changed = true; existingBorders.Bottom = newBorders.Bottom;}
			return changed;
		}

		public object Clone()
		{
			return MemberwiseClone();
		}
	}

	/// <summary>Which parts of a fill are applied by <see cref="TFlxApplyFormat"/>.</summary>
	public struct TFlxApplyFillPattern
	{
		public bool Pattern;
		public bool FgColor;
		public bool BgColor;

		/// <summary>
		/// TFlxApplyFillPattern is a struct, so calling this on a copy, such as a value read
		/// through a property, leaves the original unchanged.
		/// </summary>
		public void SetAllMembers(bool Value)
		{
			Pattern = Value; FgColor = Value; BgColor = Value;
		}

		/// <summary>
		/// Only existingPattern is written through its ref; newPattern is only read.
		/// </summary>
		public bool Apply(ref TFlxFillPattern existingPattern, ref TFlxFillPattern newPattern)
		{
			bool changed = false;
			if (Pattern && existingPattern.Pattern != newPattern.Pattern) {changed = true; existingPattern.Pattern = newPattern.Pattern;}
			if (FgColor && existingPattern.FgColor != newPattern.FgColor) {changed = true; existingPattern.FgColor = newPattern.FgColor;}
			if (BgColor && existingPattern.BgColor != newPattern.BgColor) {changed = true; existingPattern.BgColor = newPattern.BgColor;}
			return changed;
		}
	}
}
