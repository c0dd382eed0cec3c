/*
 * Constant-alpha graphics states. WriteGState reserves an object number and lists the state as /GS
 * plus its Id, WriteGStateObject then writes that object, and Select applies it in page content
 * with gs.
 */
using System;

namespace FlexCel.Pdf
{
	/// <summary>
	/// A graphics state with a constant alpha (Value 0..255) for strokes (Mode StrokeAlphaName) or fills (FillAlphaName).
	/// </summary>
	internal class TPdfTransparency: IComparable
	{
		private int Id;
		private int ObjNum;
		private int Value;
		private TPdfToken Mode;

		internal TPdfTransparency(int aId, int aValue, TPdfToken aMode)
		{
			Id = aId;
			Value = aValue;
			Mode = aMode;
		}

		public int CompareTo(object obj)
		{
			TPdfTransparency o = (TPdfTransparency)obj;
			// Mode first, then Value, so states with equal mode and alpha compare as 0 whatever
			// their Id.
			int Result = Mode.CompareTo(o.Mode);
			return Result != 0 ? Result : Value.CompareTo(o.Value);
		}

		internal void Select(TPdfStream stream)
		{
			TBaseRecord.WriteLine(stream, "/GS" + Id + " gs");
		}

		internal void WriteGState(TPdfStream stream, TXRefSection XRef)
		{
			ObjNum = XRef.GetNextObjNum(stream);
			TBaseRecord.WriteLine(stream, "/GS" + Id + " " + TIndirectRecord.GetCallObj(ObjNum));
		}

		internal void WriteGStateObject(TPdfStream stream, TXRefSection XRef)
		{
			XRef.WriteToStream(ObjNum, stream);
			TIndirectRecord.SaveHeader(stream, ObjNum);
			TDictionaryRecord.BeginDictionary(stream);
			TDictionaryRecord.SaveKey(stream, TPdfToken.TypeName, TPdfToken.ExtGStateName);
			// Mode is the key, giving /CA or /ca. Value is scaled to 0..1, so 128 becomes 128/255,
			// about 0.502.
			TDictionaryRecord.SaveKey(stream, Mode, TBaseRecord.FloatToString(Value / 255f));
			TDictionaryRecord.EndDictionary(stream);
			TIndirectRecord.SaveTrailer(stream);
		}
	}
}
