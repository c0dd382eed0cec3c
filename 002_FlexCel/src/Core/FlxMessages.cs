using System;
using System.Resources;
using System.Reflection;

namespace FlexCel.Core
{
	/// <summary>
	/// Contains a method to get localized strings for the given culture.
	/// </summary>
	public sealed class FlxMessages
	{
		#region Foo
		/// <summary>
		/// Private constructor, because only the static members are used.
		/// </summary>
		private FlxMessages()
		{
		}
		
		/// <summary>
		/// Messages are looked up by the name of the enum value in the "FlexCel.Core.flxmsg"
		/// resources of this assembly.
		/// </summary>
		internal static readonly ResourceManager rm = new ResourceManager("FlexCel.Core.flxmsg",Assembly.GetExecutingAssembly());
		#endregion
		
		#region Public Methods
		/// <summary>
		/// Returns a err description for errors in the FlexCelCalc.
		/// </summary>
		/// <param name="ResName">Id for string to return</param>
		/// <param name="args">Set of arguments used ot create a formated string.</param>
		/// <returns>The localized string, or null if no localization is found.</returns>
		public static string GetString(FlxErr ResName, params object[] args)
		{
			// With no arguments the resource text is returned as it is, so braces in it are not
			// read as format items.
			if (args.Length == 0) return  rm.GetString(ResName.ToString());
			// If the resource is missing, string.Format gets a null format and throws
			// ArgumentNullException.
			return string.Format(rm.GetString(ResName.ToString()), args);
		}

		/// <summary>
		/// Returns a message description for FlexCelCalc.
		/// </summary>
		/// <param name="ResName">Id for string to return</param>
		/// <returns>The localized string, or null if no localization is found.</returns>
		public static string GetString(FlxMessage ResName)
		{
			return  rm.GetString(ResName.ToString());
		}

		/// <summary>
		/// Throws a FlexCelCoreException with a message formated with GetString(ResName, args)
		/// </summary>
		/// <param name="ResName">Id for string to return</param>
		/// <param name="args">Set of arguments used ot create a formated string.</param>
		/// <exception ref="FlexCelCoreException">A FlexCelCore exception with the message indicated, and a code set to ResNam.</exception>
		public static void ThrowException(FlxErr ResName, params object[] args)
		{
			// The error code is kept on the exception, so callers can test ErrorCode instead of
			// the localized message.
			throw new FlexCelCoreException(GetString(ResName, args), ResName);
		}
		/// <summary>
		/// Throws a FlexCelCoreException with a message formated with GetString(ResName, args)
		/// </summary>
		/// <param name="e">InnerException</param>
		/// <param name="ResName">Id for string to return</param>
		/// <param name="args">Set of arguments used ot create a formated string.</param>
		/// <exception ref="FlexCelCoreException">A FlexCelCore exception with the message indicated, and a code set to ResNam.</exception>
		public static void ThrowException(Exception e, FlxErr ResName, params object[] args)
		{
			// e becomes the InnerException, so the first failure is kept along with the localized
			// message.
			throw new FlexCelCoreException(GetString(ResName, args), ResName, e);
		}
		#endregion
		
	}
}
