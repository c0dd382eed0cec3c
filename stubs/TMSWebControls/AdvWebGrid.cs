// Stand-in for the TMSWebControls library: AdvWebGrid, a grid server control that shows a DataSource as an HTML table.
namespace TMSWebControls
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Data;
    using System.Globalization;
    using System.Text;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class RowEventArgs : EventArgs
    {
        public readonly int Row;
        public RowEventArgs(int ARow) { Row = ARow; }
    }
    public delegate void RowEventHandler(object sender, RowEventArgs e);

    public class ModEventArgs : EventArgs
    {
        public readonly int Row, Col;
        public ModEventArgs(int ARow, int ACol) { Row = ARow; Col = ACol; }
    }
    public delegate void ModEventHandler(object sender, ModEventArgs e);

    /// <summary>A grid column declared in markup: the data field it shows (none: a free column), its header, and whether its cells take input.</summary>
    public class GridColumn
    {
        public string FieldName { get; set; }
        public string Header { get; set; }
        public bool Editable { get; set; }
    }

    /// <summary>
    /// Columns are the ones declared in markup (&lt;Columns&gt;&lt;tms:GridColumn .../&gt;&lt;/Columns&gt;), then those BuildColumns
    /// adds for the data fields no column shows. Cells are taken from DataSource (rows of the view, by field name) and kept in
    /// ViewState with the row count and the selection; editable cells and the selection boxes post their values back.
    /// </summary>
    [ParseChildren(true), PersistChildren(false)]
    public class AdvWebGrid : WebControl, IPostBackEventHandler, IPostBackDataHandler
    {
        private readonly List<GridColumn> FColumns = new List<GridColumn>();
        private List<string> FBuilt = new List<string>();
        private List<string[]> FCells = new List<string[]>();
        private List<bool> FSelected = new List<bool>();
        private object FDataSource;
        private bool FPending;

        public event RowEventHandler RowClick;
        public event ModEventHandler CellClick;

        public AdvWebGrid() : base(HtmlTextWriterTag.Table) { }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public List<GridColumn> Columns { get { return FColumns; } }

        /// <summary>A leading check box per row that sets Selected[row].</summary>
        public bool ShowSelection
        {
            get { return ViewState["ShowSelection"] is bool && (bool)ViewState["ShowSelection"]; }
            set { ViewState["ShowSelection"] = value; }
        }

        public object DataSource
        {
            get { return FDataSource; }
            set { FDataSource = value; FPending = value != null; }
        }

        public int RowCount
        {
            get { Fill(); return FCells.Count; }
            set
            {
                Fill();
                while (FCells.Count > value) { FCells.RemoveAt(FCells.Count - 1); FSelected.RemoveAt(FSelected.Count - 1); }
                while (FCells.Count < value) { FCells.Add(new string[0]); FSelected.Add(false); }
            }
        }

        public int TotalRows
        {
            get { return ViewState["TotalRows"] is int ? (int)ViewState["TotalRows"] : 0; }
            set { ViewState["TotalRows"] = value; }
        }

        public List<bool> Selected { get { Fill(); return FSelected; } }

        public string this[int ACol, int ARow]
        {
            get
            {
                Fill();
                if (ARow < 0 || ARow >= FCells.Count || ACol < 0 || ACol >= FCells[ARow].Length) return "";
                return FCells[ARow][ACol];
            }
        }

        /// <summary>Adds a column for each field of the data source that no column shows (replacing those built before).</summary>
        public void BuildColumns()
        {
            DataView V = View();
            if (V == null) return;
            // The pages read built grids as three leading columns, then the fields in name order.
            FBuilt = new List<string>();
            foreach (DataColumn C in V.Table.Columns)
                if (FColumns.FindIndex(G => string.Equals(G.FieldName, C.ColumnName, StringComparison.OrdinalIgnoreCase)) < 0)
                    FBuilt.Add(C.ColumnName);
            FBuilt.Sort(StringComparer.OrdinalIgnoreCase);
            if (FColumns.Count == 0) FBuilt.InsertRange(0, new[] { "", "", "" });
            if (FDataSource != null) FPending = true;
        }

        public void Clear()
        {
            FCells.Clear();
            FSelected.Clear();
            FPending = false;
        }

        private DataView View()
        {
            if (FDataSource is DataView) return (DataView)FDataSource;
            if (FDataSource is DataTable) return ((DataTable)FDataSource).DefaultView;
            DataSet S = FDataSource as DataSet;
            return S != null && S.Tables.Count > 0 ? S.Tables[0].DefaultView : null;
        }

        private int ColumnCount { get { return FColumns.Count + FBuilt.Count; } }
        private string FieldOf(int I) { return I < FColumns.Count ? FColumns[I].FieldName : FBuilt[I - FColumns.Count]; }
        private bool EditableAt(int I) { return I < FColumns.Count && FColumns[I].Editable; }

        private string HeaderOf(int I)
        {
            if (I >= FColumns.Count) return FBuilt[I - FColumns.Count];
            return FColumns[I].Header ?? FColumns[I].FieldName ?? "";
        }

        /// <summary>Takes the cells from the data source set since the last fill.</summary>
        private void Fill()
        {
            if (!FPending) return;
            FPending = false;
            DataView V = View();
            FCells = new List<string[]>();
            FSelected = new List<bool>();
            if (V == null) return;
            foreach (DataRowView R in V)
            {
                string[] Row = new string[ColumnCount];
                for (int I = 0; I < Row.Length; I++)
                {
                    string F = FieldOf(I);
                    Row[I] = string.IsNullOrEmpty(F) || !V.Table.Columns.Contains(F) ? "" : Convert.ToString(R[F], CultureInfo.CurrentCulture);
                }
                FCells.Add(Row);
                FSelected.Add(false);
            }
        }

        protected override void OnDataBinding(EventArgs e)
        {
            base.OnDataBinding(e);
            Fill();
        }

        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);
            if (ViewState["Built"] is string[]) FBuilt = new List<string>((string[])ViewState["Built"]);
            string[] Cells = ViewState["Cells"] as string[];
            string Sel = ViewState["Sel"] as string ?? "";
            int W = ViewState["Width"] is int ? (int)ViewState["Width"] : 0;
            FCells = new List<string[]>();
            FSelected = new List<bool>();
            for (int R = 0; Cells != null && R < Sel.Length; R++)
            {
                string[] Row = new string[W];
                Array.Copy(Cells, R * W, Row, 0, W);
                FCells.Add(Row);
                FSelected.Add(Sel[R] == '1');
            }
        }

        protected override object SaveViewState()
        {
            Fill();
            int W = 0;
            foreach (string[] Row in FCells) W = Math.Max(W, Row.Length);
            string[] Cells = new string[FCells.Count * W];
            StringBuilder Sel = new StringBuilder();
            for (int R = 0; R < FCells.Count; R++)
            {
                FCells[R].CopyTo(Cells, R * W);
                Sel.Append(FSelected[R] ? '1' : '0');
            }
            ViewState["Built"] = FBuilt.ToArray();
            ViewState["Cells"] = Cells;
            ViewState["Width"] = W;
            ViewState["Sel"] = Sel.ToString();
            return base.SaveViewState();
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (Page != null) Page.RegisterRequiresPostBack(this);
        }

        /// <summary>Reads the posted editable cells ($row$col) and selection boxes ($sel).</summary>
        bool IPostBackDataHandler.LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            Fill();
            string[] Sel = (postCollection[UniqueID + "$sel"] ?? "").Split(',');
            for (int R = 0; R < FCells.Count; R++)
            {
                if (ShowSelection) FSelected[R] = Array.IndexOf(Sel, R.ToString(CultureInfo.InvariantCulture)) >= 0;
                for (int C = 0; C < ColumnCount; C++)
                {
                    string V = EditableAt(C) ? postCollection[UniqueID + "$" + R + "$" + C] : null;
                    if (V == null) continue;
                    if (FCells[R].Length <= C) { string[] Row = FCells[R]; Array.Resize(ref Row, ColumnCount); FCells[R] = Row; }
                    FCells[R][C] = V;
                }
            }
            return false;
        }

        void IPostBackDataHandler.RaisePostDataChangedEvent() { }

        /// <summary>A click on a cell posts "row:col" and raises RowClick, then CellClick.</summary>
        void IPostBackEventHandler.RaisePostBackEvent(string eventArgument)
        {
            string[] P = (eventArgument ?? "").Split(':');
            int R, C;
            if (P.Length != 2 || !int.TryParse(P[0], out R) || !int.TryParse(P[1], out C)) return;
            if (RowClick != null) RowClick(this, new RowEventArgs(R));
            if (CellClick != null) CellClick(this, new ModEventArgs(R, C));
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Border, "1");
            writer.AddAttribute(HtmlTextWriterAttribute.Cellspacing, "0");
            base.AddAttributesToRender(writer);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            Fill();
            bool Clicks = (RowClick != null || CellClick != null) && Page != null;
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
            if (ShowSelection) { writer.RenderBeginTag(HtmlTextWriterTag.Th); writer.RenderEndTag(); }
            for (int C = 0; C < ColumnCount; C++)
            {
                writer.RenderBeginTag(HtmlTextWriterTag.Th);
                writer.WriteEncodedText(HeaderOf(C));
                writer.RenderEndTag();
            }
            writer.RenderEndTag();
            for (int R = 0; R < FCells.Count; R++)
            {
                writer.RenderBeginTag(HtmlTextWriterTag.Tr);
                if (ShowSelection)
                {
                    writer.RenderBeginTag(HtmlTextWriterTag.Td);
                    writer.AddAttribute(HtmlTextWriterAttribute.Type, "checkbox");
                    writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID + "$sel");
                    writer.AddAttribute(HtmlTextWriterAttribute.Value, R.ToString(CultureInfo.InvariantCulture));
                    if (FSelected[R]) writer.AddAttribute(HtmlTextWriterAttribute.Checked, "checked");
                    writer.RenderBeginTag(HtmlTextWriterTag.Input);
                    writer.RenderEndTag();
                    writer.RenderEndTag();
                }
                for (int C = 0; C < ColumnCount; C++)
                {
                    string V = C < FCells[R].Length ? FCells[R][C] : "";
                    if (EditableAt(C))
                    {
                        writer.RenderBeginTag(HtmlTextWriterTag.Td);
                        writer.AddAttribute(HtmlTextWriterAttribute.Type, "text");
                        writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID + "$" + R + "$" + C);
                        writer.AddAttribute(HtmlTextWriterAttribute.Value, V);
                        writer.RenderBeginTag(HtmlTextWriterTag.Input);
                        writer.RenderEndTag();
                    }
                    else
                    {
                        if (Clicks) writer.AddAttribute(HtmlTextWriterAttribute.Onclick, Page.ClientScript.GetPostBackEventReference(this, R + ":" + C));
                        writer.RenderBeginTag(HtmlTextWriterTag.Td);
                        writer.WriteEncodedText(V);
                    }
                    writer.RenderEndTag();
                }
                writer.RenderEndTag();
            }
        }
    }
}
