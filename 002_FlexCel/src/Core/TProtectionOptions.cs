namespace FlexCel.Core
{
	/// <summary>
	/// Options used to sets workbook protection..
	/// </summary>
	public sealed class TWorkbookProtectionOptions
	{
		/// <summary>
		/// The parameterless constructor leaves both flags false, which means no protection.
		/// </summary>
		private bool _windows;
		private bool _structure;

		/// <summary>
		/// Creates a new WorkbookProtectionOptions.
		/// </summary>
		public TWorkbookProtectionOptions()
		{
		}
		/// <summary>
		/// Creates a new TWorkbookProtectionOptions.
		/// </summary>
		/// <param name="aWindow">Indicates if the workbook windows can be moved, hiden, minimized, etc.</param>
		/// <param name="aStructure">Indicates if the structure of the workbook can be changed. When
		/// structure is protected, columns can't be added or removed, names are hiden, etc.</param>
		public TWorkbookProtectionOptions(bool aWindow, bool aStructure)
		{
			Window = aWindow;
			Structure = aStructure;
		}

		/// <summary>
		/// If true, the workbook windows can't be moved, hiden, minimized, etc.
		/// </summary>
		public bool Window
		{
			get{return _windows;}
			set{_windows = value;}
		}

		/// <summary>
		/// If true, the structure of the workbook can't be changed.
		/// </summary>
		public bool Structure
		{
			get{return _structure;}
			set{_structure = value;}
		}		
	}
	/// <summary>
	/// Options used to sets protection for a spreadsheet.
	/// </summary>
	public sealed class TSheetProtectionOptions
	{
		/// <summary>
		/// The default constructor leaves every flag false. Callers that need full protection use
		/// the protectAll constructor, which sets all sixteen flags to the same value.
		/// </summary>
		private bool _contents;
		private bool _objects;
		private bool _scenarios;
		private bool _cellFormatting;
		private bool _columnFormatting;
		private bool _rowFormatting;
		private bool _insertColumns;
		private bool _insertRows;
		private bool _insertHyperlinks;
		private bool _deleteColumns;
		private bool _deleteRows;
		private bool _selectLockedCells;
		private bool _sortCellRange; 
		private bool _editAutoFilters;
		private bool _editPivotTables;
		private bool _selectUnlockedCells;

		/// <summary>
		/// Creates a new TProtectionOptions.
		/// </summary>
		public TSheetProtectionOptions()
		{
		}

		/// <summary>
		/// Creates a new TProtectionOptions.
		/// </summary>
		/// <param name="protectAll">If true, all the properties of the TProtectionOptions are set to true.</param>
		public TSheetProtectionOptions(bool protectAll)
		{
			// Any flag added to this class must also be set here, or protectAll will not cover it.
			_contents = protectAll;
			_objects = protectAll;
			_scenarios = protectAll;
			_cellFormatting = protectAll;
			_columnFormatting = protectAll;
			_rowFormatting = protectAll;
			_insertColumns = protectAll;
			_insertRows = protectAll;
			_insertHyperlinks = protectAll;
			_deleteColumns = protectAll;
			_deleteRows = protectAll;
			_selectLockedCells = protectAll;
			_sortCellRange = protectAll;
			_editAutoFilters = protectAll;
			_editPivotTables = protectAll;
			_selectUnlockedCells = protectAll;
		}

		/// <summary>
		/// Indicates if the sheet contents are protected.
		/// </summary>
		public bool Contents
		{
			get {return _contents;}
			set {_contents = value;}
		}

		/// <summary>
		/// Indicates if objects and charts contained in the sheet are protected.
		/// </summary>
		public bool Objects
		{
			get {return _objects;}
			set {_objects = value;}
		}


		/// <summary>
		/// Indicates if scenarios in the sheet are protected.
		/// </summary>
		public bool Scenarios
		{
			get {return _scenarios;}
			set {_scenarios = value;}
		}

		/// <summary>
		/// Indicates if cell formats can be changed.
		/// </summary>
		public bool CellFormatting
		{
			get {return _cellFormatting;}
			set {_cellFormatting = value;}
		}

		/// <summary>
		/// Indicates if columns can be formated.
		/// </summary>
		public bool ColumnFormatting
		{
			get {return _columnFormatting;}
			set {_columnFormatting = value;}
		}

		/// <summary>
		/// Indicates if rows can be formated.
		/// </summary>
		public bool RowFormatting
		{
			get {return _rowFormatting;}
			set {_rowFormatting = value;}
		}

		/// <summary>
		/// Indicates if columns can be inserted.
		/// </summary>
		public bool InsertColumns
		{
			get {return _insertColumns;}
			set {_insertColumns = value;}
		}

		/// <summary>
		/// Indicates if rows can be inserted.
		/// </summary>
		public bool InsertRows
		{
			get {return _insertRows;}
			set {_insertRows = value;}
		}

		/// <summary>
		/// Indicates if hyperlinks can be added or deleted.
		/// </summary>
		public bool InsertHyperlinks
		{
			get {return _insertHyperlinks;}
			set {_insertHyperlinks = value;}
		}

		/// <summary>
		/// Indicates if columns can be deleted.
		/// </summary>
		public bool DeleteColumns
		{
			get {return _deleteColumns;}
			set {_deleteColumns = value;}
		}

		/// <summary>
		/// Indicates if rows can be deleted.
		/// </summary>
		public bool DeleteRows
		{
			get {return _deleteRows;}
			set {_deleteRows = value;}
		}

		/// <summary>
		/// Indicates if locked cells can be selected.
		/// </summary>
		public bool SelectLockedCells
		{
			get {return _selectLockedCells;}
			set {_selectLockedCells = value;}
		}
		/// <summary>
		/// Indicates if a cell range can be sorted.
		/// </summary>
		public bool SortCellRange
		{
			get {return _sortCellRange;}
			set {_sortCellRange = value;}
		}

		/// <summary>
		/// Indicates if auto fitlers can be edited.
		/// </summary>
		public bool EditAutoFilters
		{
			get {return _editAutoFilters;}
			set {_editAutoFilters = value;}
		}

		/// <summary>
		/// Indicates if pivot tables can be edited.
		/// </summary>
		public bool EditPivotTables
		{
			get {return _editPivotTables;}
			set {_editPivotTables = value;}
		}

		/// <summary>
		/// Indicates if unlocked cells can be selected.
		/// </summary>
		public bool SelectUnlockedCells
		{
			get {return _selectUnlockedCells;}
			set {_selectUnlockedCells = value;}
		}
	}
}
