/*
 * Wraps System.Convert for object values, returning an empty string instead of converting a null
 * value to text.
 */
using System; using System.IO; using System.Drawing; using FlexCel.Core;

namespace FlexCel.Core
{
///<exclude/>
sealed class FlxConvert
{
	private FlxConvert(){}

	public static string ToString(object v)
	{
		if (v == null) return string.Empty;
		return Convert.ToString(v);
	}

	public static double ToDouble(object v)
	{
		return Convert.ToDouble(v);
	}

}
}
