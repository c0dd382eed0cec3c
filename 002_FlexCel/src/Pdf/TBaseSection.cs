/*
 * Empty base class from which the header, body, cross-reference and trailer sections derive.
 */
using FlexCel.Core;

namespace FlexCel.Pdf
{
	internal class TBaseSection
	{
		public TBaseSection()
		{
		}
	}
}
