using System;
using System.Runtime.Serialization;

namespace FlexCel.Core
{
		
	/// <summary>
	/// This is the base class for all exceptions thrown by FlexCel.
	/// </summary>
	/// <remarks>
	/// FlexCel may raise other exceptions that are not derived from FlexCelException, as ArgumentException.
	/// </remarks>
	[Serializable]
	public class FlexCelException : ApplicationException 
	{
		/// <summary>
		/// See <see cref='ApplicationException'/>
		/// </summary>
		public FlexCelException()
		{
		}

		/// <summary>
		/// See <see cref='ApplicationException'/>
		/// </summary>
		public FlexCelException(string message) : base(message)
		{
		}

		/// <summary>
		/// See <see cref='ApplicationException'/>
		/// </summary>
		public FlexCelException(string message, Exception inner) : base(message, inner)
		{
		}


		#region Serialization
		/// <summary>
		/// See <see cref='ApplicationException'/>
		/// </summary>
		protected FlexCelException(SerializationInfo info, StreamingContext context) : base(info,context) {}
		#endregion
	}
	


	/// <summary>
	/// This exception is thrown at runtime for exceptions handled by the FlexCelCore.
	/// </summary>
	/// <remarks>
	/// <para>FlexCel may throw this exception when an action in the spreadsheet can not be executed.</para>
	/// 
	/// <para>This exception includes a message explaining the problem, and an enumerated with the error
	/// code. Error messages are loaded from the flxmsg.resx file. If you need to localize them to your
	/// language, you can create a new file with the desired localization, and pass it at startup time in 
	/// the FlxConvert.OverrideCulture method.</para>
	/// </remarks>
	/// <example>
	/// <code>
	/// using System;
	/// using FlexCel.Core;
	/// using System.IO;
	/// 
	/// public class ExceptionDemo
	/// {
	/// 	public static void Main(string[] args)
	/// 	{
	///			XlsFile Xls = new XlsFile(true);
	///			
	///			// This would throw an exception of code ErrInvalidFontIndex because index 4
	///			// does not exists in the workbook.
	///			Xls.SetCellFont(1, 1, 4);
	/// 	}
	/// }
	/// </code>
	/// <code>
	/// Imports System
	/// Imports FlexCel.Core
	/// Imports System.IO
	/// 
	/// Module ExceptionDemo 
	/// 
	/// 	Public Sub Main(ByVal args() As String)
	///			
	///			Dim Xls As New XlsFile(True)
	///			
	///			' This would throw an exception of code ErrInvalidFontIndex because index 4
	///			' does not exists in the workbook.
	///			Xls.SetCellFont(1, 1, 4)
	/// 	End Sub
	/// End Module
	/// </code>
	/// </example>
	[Serializable]
	public class FlexCelCoreException: FlexCelException 
	{
		#region Variables
		/// <summary>
		/// ErrInternal is the default whenever a constructor is given no explicit code.
		/// </summary>
		private FlxErr _errorCode;
		#endregion

		#region Constructors
		/// <summary>
		/// Creates a new FlexCelCoreException and sets the error code to Err_Internal.
		/// </summary>
		public FlexCelCoreException() {_errorCode = FlxErr.ErrInternal;}

		/// <summary>
		/// Creates a new FlexCelCoreException and sets the error code to Err_Internal.
		/// </summary>
		/// <param name="message">Message describing the error</param>
		public FlexCelCoreException(string message) : base(message) {_errorCode = FlxErr.ErrInternal;}

		/// <summary>
		/// Creates a new FlexCelCoreException.
		/// </summary>
		/// <param name="message">Message describing the error</param>
		/// <param name="aErrorCode">A code describing the error</param>
		public FlexCelCoreException(string message, FlxErr aErrorCode) : base(message) {_errorCode = aErrorCode;}

		/// <summary>
		/// Creates a new FlexCelCoreException and sets the error code to Err_Internal.
		/// </summary>
		/// <param name="message">Message describing the error</param>
		/// <param name="inner">Inner exception</param>
		public FlexCelCoreException(string message, Exception inner) : base(message, inner) {_errorCode = FlxErr.ErrInternal;}

		/// <summary>
		/// Creates a new FlexCelCoreException.
		/// </summary>
		/// <param name="message">Message describing the error</param>
		/// <param name="aErrorCode">A code describing the error</param>
		/// <param name="inner">Inner exception</param>
		public FlexCelCoreException(string message, FlxErr aErrorCode, Exception inner) : base(message, inner) {_errorCode = aErrorCode;}
		#endregion
		
		#region Serialization
		/// <summary>
		/// See <see cref='Exception'/>
		/// </summary>
		protected FlexCelCoreException(SerializationInfo info, StreamingContext context) : base(info,context) 
		{
			if (info != null) 
			{
				// The key must match the one written in GetObjectData, otherwise the error code is
				// lost after deserialization.
				_errorCode = (FlxErr)info.GetInt32("FErrorCode");
			}
		}

		/// <summary>
		/// See <see cref='Exception'/>
		/// </summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context) 
		{
			if (info != null) 
			{
				// The enum is stored as an int, and the deserialization constructor casts it back.
				info.AddValue("FErrorCode", (int)_errorCode);
			}
			// The base class adds the message and inner exception after the error code is written.
			base.GetObjectData(info, context);
		}		
		#endregion

		#region Properties
		/// <summary>
		/// Returns the error code for this exception.
		/// </summary>
		public FlxErr ErrorCode
		{
			get {return _errorCode;}
		}
		#endregion


	}


}
