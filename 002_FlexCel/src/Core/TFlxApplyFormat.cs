using System;

namespace FlexCel.Core
{
	/// <summary>
	/// This class indicates what parts of an <see cref='TFlxFormat'/> are going to be applied to cells in the <see cref='FlexCel.Core.ExcelFile.ApplyFormat'/> methods.
	/// </summary>
	/// <remarks>
	/// <para>When applying a format to cells, FlexCel will apply all the properties of the format to all the cells in the
	/// range sent to the method. But if you don't want to overwrite all the properties of a cell, you can use an <see cref='TFlxApplyFormat'/> to tell
	/// FlexCel what parts of the format you would like it to apply. Whatever is included in TFlxApplyFormat will be applied. All the rest will be ignored.</para>
	/// </remarks>
	/// <example><code>
	/// using System;
	/// using FlexCel.Core;
	/// using System.IO;
	///  
	///  
	/// public class UnitsDemo
	/// {
	/// 	static void Main(string[] args)
	/// 	{
	/// 		using (ExcelFile xls = new XlsFile(true))
	/// 		{
	/// 			TFlxApplyFormat af = new TFlxApplyFormat();
	/// 			
	/// 			TFlxFormat f1 = new TFlxFormat();
	/// 			f1.Borders.Left.Color = Color.Magenta;
	/// 			f1.HAlignment = THFlxAlignment.center;
	/// 			f1.VAlignment = TVFlxAlignment.center;
	/// 
	/// 			af.Borders.Left = true;
	/// 			xls.ApplyFormat(1,1, f1, af); 
	/// 	
	/// 			TFlxFormat f2 = new TFlxFormat();
	/// 			f2.HAlignment = THFlxAlignment.right;
	/// 			f2.VAlignment = TVFlxAlignment.bottom;
	/// 			
	/// 			TFlxApplyFormat af2 = new TFlxApplyFormat();
	/// 			af2.HAlignment = true;
	/// 			xls.ApplyFormat(1,1, f2, af2); 		
	/// 				 
	/// 			using (MemoryStream stream = new MemoryStream())
	/// 			{
	/// 				xls.Save(stream);
	/// 			}
	/// 		}
	/// 	}	
	/// }
	/// </code>
	/// <code>
	/// Imports System
	/// Imports FlexCel.Core
	/// Imports System.IO
	/// 
	/// Public Module modUncategorizedDemos
	/// 	Public Sub Main(byval args as string())
	/// 		using (Dim xls as ExcelFile = new XlsFile(True))
	/// 			Dim af As New TFlxApplyFormat
	/// 			
	/// 			Dim f1 As New TFlxFormat
	/// 			f1.Borders.Left.Color = Color.Magenta
	/// 			f1.HAlignment = THFlxAlignment.center
	/// 			f1.VAlignment = TVFlxAlignment.center
	/// 
	/// 			af.Borders.Left = True
	/// 			xls.ApplyFormat(1,1, f1, af) 
	/// 	
	/// 			Dim f2 As New TFlxFormat
	/// 			f2.HAlignment = THFlxAlignment.right
	/// 			f2.VAlignment = TVFlxAlignment.bottom
	/// 			
	/// 			Dim af2 As New TFlxApplyFormat
	/// 			af2.HAlignment = True
	/// 			xls.ApplyFormat(1,1, f2, af2)
	/// 			
	/// 			Using stream As New MemoryStream()
	/// 				xls.Save(stream)
	/// 			End Using
	/// 		End using
	/// 	End Sub
	/// End Module
	/// </code>
	/// </example>
	public class TFlxApplyFormat: ICloneable
	{
		#region Variables
		/// <summary>
		/// Each flag only selects whether the matching attribute of the new format is copied, so a
		/// fresh instance has every flag false and applies nothing.
		/// </summary>
		private TFlxApplyFont _font;
		private TFlxApplyBorders _borders;
		private bool _applyNumberFormat;
		private bool _applyHAlign;
		private bool _applyVAlign;
		private bool _applyLocked;
		private bool _applyHidden;
		private bool _applyParent;
		private bool _applyWrapText;
		private bool _applyShrinkToFit;
		private bool _applyRotation;
		private bool _applyIndent;

		/// <summary>
		/// <para>Indicates how to apply fill patterns to a cell.</para>
		/// </summary>
		public TFlxApplyFillPattern FillPattern;
		#endregion

		#region Constructor
		/// <summary>
		/// Creates a new TFlxApplyFormat
		/// </summary>
		public TFlxApplyFormat()
		{
			// Font, borders and fill pattern start as non-null sub-objects, so Apply and
			// SetAllMembers can call into them without null checks.
			_font = new TFlxApplyFont();
			_borders = new TFlxApplyBorders();
			FillPattern = new TFlxApplyFillPattern();
		}
		#endregion	

		#region Properties
		/// <summary>
		/// Indicates how fonts will be applied to cell formats.
		/// </summary>
		public TFlxApplyFont Font
		{
			get {return _font;}
		}

		/// <summary>
		/// Indicates how Borders will be applied to cell formats.
		/// </summary>
		public TFlxApplyBorders Borders
		{
			get {return _borders;}
		}


		/// <summary>
		/// Indicates if number format will be applied (default = false).
		/// </summary>
		public bool Format
		{
			get {return _applyNumberFormat;}
			set {_applyNumberFormat = value;}
		}

		/// <summary>
		/// Indicates if horizontal alignment will be applied (default = false).
		/// </summary>
		public bool HAlignment
		{
			get {return _applyHAlign;}
			set {_applyHAlign = value;}
		}

		/// <summary>
		/// Indicates if vertical alignment will be applied (default = false).
		/// </summary>
		public bool VAlignment
		{
			get {return _applyVAlign;}
			set {_applyVAlign = value;}
		}

		/// <summary>
		/// Indicates if locked property will be applied (default = false).
		/// </summary>
		public bool Locked
		{
			get {return _applyLocked;}
			set {_applyLocked = value;}
		}

		/// <summary>
		/// Indicates if hidden property will be applied (default = false).
		/// </summary>
		public bool Hidden
		{
			get {return _applyHidden;}
			set {_applyHidden = value;}
		}

		/// <summary>
		/// Indicates if parent property will be applied (default = false).
		/// </summary>
		public bool Parent
		{
			get {return _applyParent;}
			set {_applyParent = value;}
		}

		/// <summary>
		/// Indicates if WrapText property will be applied (default = false).
		/// </summary>
		public bool WrapText
		{
			get {return _applyWrapText;}
			set {_applyWrapText = value;}
		}

		/// <summary>
		/// Indicates if ShrinkToFit property will be applied (default = false).
		/// </summary>
		public bool ShrinkToFit
		{
			get {return _applyShrinkToFit;}
			set {_applyShrinkToFit = value;}
		}

		/// <summary>
		/// Indicates if Rotation angle property will be applied (default = false).
		/// </summary>
		public bool Rotation
		{
			get {return _applyRotation;}
			set {_applyRotation = value;}
		}

		/// <summary>
		/// Indicates if Indent property will be applied (default = false).
		/// </summary>
		public bool Indent
		{
			get {return _applyIndent;}
			set {_applyIndent = value;}
		}
		#endregion
		
		#region Methods
		/// <summary>
		/// Set all the members of this class to the value indicated.
		/// </summary>
		/// <param name="Value">Value that will be set to all the members.</param>
		public void SetAllMembers(bool Value)
		{
			// Every flag, including the nested font, border and fill-pattern ones, must be set
			// here, otherwise a new member would be left out of "apply everything".
			_font.SetAllMembers(Value);
			_borders.SetAllMembers(Value);
			_applyNumberFormat = Value;
			FillPattern.SetAllMembers(Value);
			_applyHAlign = Value;
			_applyVAlign = Value;
			_applyLocked = Value;
			_applyHidden = Value;
			_applyParent = Value;
			_applyWrapText = Value;
			_applyShrinkToFit = Value;
			_applyRotation = Value;
			_applyIndent = Value;
		}

		#region Apply
		/// <summary>
		/// Applies an applyFormat into an existing format.
		/// </summary>
		/// <param name="newFormat">New format from which to apply attributes.</param>
		/// <param name="existingFormat">Format that will contain all the attributes indicate in apply format.
		/// Other attributes won't change.</param>
		/// <returns>True if format was changed.</returns>
		public bool Apply(TFlxFormat existingFormat, TFlxFormat newFormat)
		{
			// Attributes are copied one by one and only when their flag is set and the value
			// differs, so changed stays false when nothing really moves.
			bool changed = false;
			// The nested appliers change existingFormat in place and report back whether anything
			// changed.
			if (_font.Apply(existingFormat.Font, newFormat.Font)) changed = true;
			if (_borders.Apply(existingFormat.Borders, newFormat.Borders)) changed = true;
			if (_applyNumberFormat && existingFormat.Format != newFormat.Format) {changed = true; existingFormat.Format = newFormat.Format;}
			// FillPattern is passed by ref, so changes made by the fill applier go straight into
			// the field of existingFormat.
			if (FillPattern.Apply(ref existingFormat.FillPattern, ref newFormat.FillPattern)) changed = true;
			if (_applyHAlign && existingFormat.HAlignment != newFormat.HAlignment) {changed = true; existingFormat.HAlignment = newFormat.HAlignment;}
			if (_applyVAlign && existingFormat.VAlignment != newFormat.VAlignment) {changed = true; existingFormat.VAlignment = newFormat.VAlignment;}
			if (_applyLocked && existingFormat.Locked != newFormat.Locked)  {changed = true; existingFormat.Locked = newFormat.Locked;}
			if (_applyHidden && existingFormat.Hidden != newFormat.Hidden)  {changed = true; existingFormat.Hidden = newFormat.Hidden;}
			if (_applyParent && existingFormat.Parent != newFormat.Parent)  {changed = true; existingFormat.Parent = newFormat.Parent;}
			if (_applyWrapText && existingFormat.WrapText != newFormat.WrapText)  {changed = true; existingFormat.WrapText = newFormat.WrapText;}
			if (_applyShrinkToFit && existingFormat.ShrinkToFit != newFormat.ShrinkToFit)  {changed = true; existingFormat.ShrinkToFit = newFormat.ShrinkToFit;}
			if (_applyRotation && existingFormat.Rotation != newFormat.Rotation)  {changed = true; existingFormat.Rotation = newFormat.Rotation;}
			if (_applyIndent && existingFormat.Indent != newFormat.Indent)  {changed = true; existingFormat.Indent = newFormat.Indent;}

			// True means at least one attribute of existingFormat was overwritten.
			return changed;

		}
		#endregion

		#region ICloneable Members

		/// <summary>
		/// Creates a copy of this object.
		/// </summary>
		public object Clone()
		{
			// MemberwiseClone copies the bool flags, but the sub-objects must be cloned so the
			// copy does not share font and border flags with this instance.
			TFlxApplyFormat result = (TFlxApplyFormat)this.MemberwiseClone();
			result._font = (TFlxApplyFont)this.Font.Clone();
			result._borders = (TFlxApplyBorders)this.Borders.Clone();
			// FillPattern is not cloned here, so the copy keeps the same FillPattern value that
			// MemberwiseClone gave it.
			return result;
		}
		#endregion
		#endregion
	}
}
