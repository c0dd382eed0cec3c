/*
 * Picks the glyph width array and kerning table for a font type and style by mapping both to one
 * slot of a 16-entry lookup.
 */
using System.Drawing;


namespace FlexCel.Pdf 
{
	/// <summary>
	/// Contains width metrics for Arial and Times font.
	/// </summary>
	internal sealed partial class TInternalFontMetrics
	{
		private TInternalFontMetrics(){}

		#region Public
		/// <summary>
		/// Slots run as four font types per style row: regular, bold, italic, then bold italic. The
		/// third column repeats one entry, so font type 2 ignores style.
		/// </summary>
		internal static int[] GetFontMetrics(TFontType fontType, FontStyle fontStyle)
		{
			int[][] af_Func=new int[16][]{mx, mn, mp, me,
										  mr, mg, mp, ly,  
										  mv, mk, mp, mc,
										  mt, mi, mp, ma};

			return af_Func[GetIndex(fontType, fontStyle)];
		}

		internal static TKerningTable GetKerningTable(TFontType fontType, FontStyle fontStyle)
		{
			TKerningTable[] af_Func=new TKerningTable[16]{my, mo, mq, mf,
														  ms, mh, mq, lz,  
														  mw, ml, mq, md,
														  mu, mj, mq, mb};
			
			return af_Func[GetIndex(fontType, fontStyle)];
		}

		/// <summary>
		/// Italic adds 8 and Bold adds 4, and the Underline and Strikeout bits are ignored. For
		/// example, font type 1 with Bold|Italic gives 1+8+4=13.
		/// </summary>
		private static int GetIndex(TFontType fontType, FontStyle fontStyle)
		{
			return (int) fontType + ((((int) fontStyle) & 2) != 0? 8 : 0) + ((((int) fontStyle) & 1) != 0? 4 : 0);
		}

		#endregion

		#region AFM file generation
		private static TKerningTable TnrResources()
		{
			TKerningTable Result=new TKerningTable();
			return Result;	
		}

		private static TKerningTable TnrBoldResources()
		{
			TKerningTable Result=new TKerningTable();
			return Result;

		}

		private static TKerningTable TnrBoldItalicResources()
		{
			TKerningTable Result=new TKerningTable();
			return Result;

		}

		private static TKerningTable TnrItalicResources()
		{
			TKerningTable Result=new TKerningTable();
			return Result;		
		}


	
		#endregion
	}

}
