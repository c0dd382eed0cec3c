/*
 * Hands out PDF object numbers, keeps each object's byte offset and writes the cross-reference
 * table. Number n maps to Positions[n-1]; the table starts with the free entry for object 0.
 */
using System.Collections;
using System.Globalization;

namespace FlexCel.Pdf
{
	internal class TXRefSection: TBaseSection
	{
		private ArrayList Positions;
		private long XRefStart;
		
		internal TXRefSection()
		{
			Positions = new ArrayList();
		}

		internal int GetNextObjNum(TPdfStream stream)
		{
			// Records the current position as the new object's offset: with three numbers already
			// taken, Add returns 3 and object 4 is issued.
			return Positions.Add(stream.Position) + 1;
		}

		internal void WriteToStream(int ObjNum, TPdfStream stream)
		{
			// Replaces a reserved object's offset with the current position, for objects written
			// after their number was taken.
			Positions[ObjNum - 1] = stream.Position;
		}

		public long StartPosition
		{
			get {return XRefStart;}
		}

		public int Count
		{
			get {return Positions.Count + 1;}
		}

		internal void SaveSection(TPdfStream XRef)
		{
			// StartPosition later reports this offset to the trailer's startxref line.
			XRefStart = XRef.Position;
			string PosEnd = " 00000 n ";
			TBaseRecord.WriteLine(XRef, TPdfTokens.GetString(TPdfToken.XRef));
			TBaseRecord.WriteLine(XRef, "0 " + (Positions.Count + 1).ToString(CultureInfo.InvariantCulture));
			
			int xc = Positions.Count;
			TBaseRecord.WriteLine(XRef, "0000000000 65535 f ");
			for (int j = 0; j < xc; j++)
			{
				// Each offset is padded to ten digits with generation 0, e.g. 1234 becomes
				// "0000001234 00000 n ".
				TBaseRecord.WriteLine(XRef, ((long)Positions[j]).ToString("0000000000", CultureInfo.InvariantCulture) + PosEnd);
			}
		}
	}
}
