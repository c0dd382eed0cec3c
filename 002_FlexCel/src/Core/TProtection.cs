using System.Security.Cryptography;
using FlexCel.XlsAdapter;

namespace FlexCel.Core
{
	/// <summary>
	/// Contains password protection for a spreadsheet.
	/// </summary>
	/// <remarks>
	/// <para>FlexCel can create and read three types of passwords:</para>
	///<list type="bullet"> 
	/// <item>Open Password. This password must be specified to open the file. This password can not be read by the component, since better encryption methods
	/// are needed to open the file (A wrong password will look as a wrong password value)</item>
	/// <item>Modify Password. This password can only read by FlexCel, but not have any ill effect. (There is no real version:
	/// Anyone can open the file without this password even if it is set, by doing FiLe:Save As... </item>
	/// <item>Sheet Read/Write passwords. These passwords protect the contents of the sheet (it protects it for read or write actions).
	/// The length of these passwords is limited to 15 characters.</item>
	/// </list>
	/// </remarks>
	public sealed class TProtection
	{
		#region Variables
		private TEncryptionType _encryption;
		private string _openPassword;
		private ExcelFile _workbook;
		private OnPasswordEventHandler _onPassword;
		#endregion

		#region Constructor
		internal TProtection(ExcelFile xls)
		{
			// Every new workbook protection starts with Standard encryption.
			EncryptionType = TEncryptionType.Standard;
			_workbook = xls;
		}
		#endregion

		#region Properties
		/// <summary>
		/// <para>Specifies the type of encryption algorithm used by the OpenPassword.</para>
		/// </summary>
		public TEncryptionType EncryptionType
		{
			get {return _encryption;}
			set {_encryption = value;}
		}

		/// <summary>
		/// Indicates the password to open the workbook. A null value or an empty string will mean there is no password to open the workbook.
		/// </summary>
		public string OpenPassword
		{
			// null is returned as an empty string, so callers only need to test for empty when
			// asking whether there is an open password.
			get {if (_openPassword == null) return string.Empty; return _openPassword;}
			set{_openPassword = value;}
		}

		/// <summary>
		/// Sets the password to modify the file. A null value or an empty string will remove modify protection.
		/// </summary>
		/// <remarks>See <see cref='ExcelFile.SetModifyPassword'/> for a full description.</remarks>
		public void SetModifyPassword(string modifyPassword, bool recommendReadOnly, string reservingUser)
		{
			// Every member except EncryptionType, OpenPassword and OnPassword forwards to the
			// owning workbook, so those settings live there and not in this object.
			_workbook.SetModifyPassword(modifyPassword, recommendReadOnly, reservingUser);
		}

		/// <summary>
		/// Indicates if there is modify protection.
		/// </summary>
		public bool HasModifyPassword
		{
			get {return _workbook.HasModifyPassword;}
		}

		/// <summary>
		/// Indicates if the workbook is recomended to open as read only if there is modify protection.
		/// </summary>
		public bool RecommendReadOnly
		{
			get{return _workbook.RecommendReadOnly;}
			set{_workbook.RecommendReadOnly = value;}
		}

		/// <summary>
		/// Sets the password to modify the workbook structure. A null value or an empty string will remove workbook protection.
		/// </summary>
		/// <remarks>See <see cref='ExcelFile.SetWorkbookProtection'/> for a full description.</remarks>
		public void SetWorkbookProtection(string workbookPassword, TWorkbookProtectionOptions workbookProtectionOptions)
		{
			_workbook.SetWorkbookProtection(workbookPassword, workbookProtectionOptions);
		}

		/// <summary>
		/// Indicates if there is a workbook password.
		/// </summary>
		public bool HasWorkbookPassword
		{
			get {return _workbook.HasWorkbookPassword;}
		}


		/// <summary>
		/// Gets the protection options for the workbook.
		/// </summary>
		/// <returns>Workbook protection options.</returns>
		public TWorkbookProtectionOptions GetWorkbookProtectionOptions()
		{
			return _workbook.WorkbookProtectionOptions;
		}

		/// <summary>
		///  Sets the protection options for the workbook.
		/// </summary>
		/// <param name="value">Protection options.</param>
		public void SetWorkbookProtectionOptions(TWorkbookProtectionOptions value)
		{
			_workbook.WorkbookProtectionOptions = value;
		}

		/// <summary>
		/// Sets the password to protect the sheet. A null value or an empty string will remove sheet protection.
		/// </summary>
		/// <remarks>See <see cref='ExcelFile.SetSheetProtection'/> for a full description.</remarks>
		public void SetSheetProtection(string sheetPassword, TSheetProtectionOptions sheetProtectionOptions)
		{
			_workbook.SetSheetProtection(sheetPassword, sheetProtectionOptions);
		}

		/// <summary>
		/// Indicates if there is a sheet password.
		/// </summary>
		public bool HasSheetPassword
		{
			get {return _workbook.HasSheetPassword;}
		}

		/// <summary>
		/// Gets the protection options for the sheet.
		/// </summary>
		/// <returns>Sheet protection options.</returns>
		public TSheetProtectionOptions GetSheetProtectionOptions()
		{
			return _workbook.SheetProtectionOptions;
		}

		/// <summary>
		///  Sets the protection options for the sheet.
		/// </summary>
		/// <param name="value">Protection options.</param>
		public void SetSheetProtectionOptions(TSheetProtectionOptions value)
		{
			_workbook.SheetProtectionOptions = value;
		}

		/// <summary>
		/// An event called when a new ExcelFile.Open method is called, and a password is needed to open the file.
		/// You must handle this event to open an encrypted file.
		/// </summary>
		public OnPasswordEventHandler OnPassword
		{
			get 
			{
				// Stored only here; the code that opens the file reads it when it needs a
				// password.
				return _onPassword;
			}
			set 
			{
				_onPassword = value;
			}
		}


		#endregion

		#region Internal Methods
		/// <summary>
		/// Returns the xls this belongs to.
		/// </summary>
		/// <returns></returns>
		internal ExcelFile Xls()
		{
			return _workbook;
		}
		#endregion
	}
}
