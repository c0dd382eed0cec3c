using System;

namespace FlexCel.Core
{
	/// <summary>
	/// Arguments passed when a password is needed to open a file.
	/// </summary>
	public class OnPasswordEventArgs: EventArgs
	{
		#region Variables
		/// <summary>
		/// Stays null until an event handler sets a password.
		/// </summary>
		private string _password;
		private ExcelFile _xls;
		#endregion

		#region Constructor
		/// <summary>
		/// Creates a new OnPasswordEventArgs.
		/// </summary>
		/// <param name="aXls">The file that is being opened.</param>
		public OnPasswordEventArgs(ExcelFile aXls)
		{
			_xls = aXls;
		}
		#endregion

		#region Properties
		/// <summary>
		/// Password used to open the file.
		/// </summary>
		public string Password
		{
			get {return _password;}
			set {_password = value;}
		}

		/// <summary>
		/// The file that is being opened.
		/// </summary>
		public ExcelFile Xls
		{
			get {return _xls;}
		}
		#endregion
	}
}
