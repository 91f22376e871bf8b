// Stand-in for the commercial grid control C1.Win.C1FlexGrid, which no package registry here
// serves: a small grid built on WinForms' DataGridView with only the members that the dialog uses.
// Grid row 0 shows as the column headings and grid column 0 as the row headings; both are fixed.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid {
    public enum AllowDraggingEnum { None }
    public enum AllowSortingEnum { None }
    public enum AllowResizingEnum { None }
    public enum TextAlignEnum { LeftCenter, CenterCenter }

    public delegate void RowColEventHandler(object sender, RowColEventArgs e);
    public delegate void KeyEditEventHandler(object sender, KeyEditEventArgs e);
    public delegate void KeyPressEditEventHandler(object sender, KeyPressEditEventArgs e);
    public delegate void ValidateEditEventHandler(object sender, ValidateEditEventArgs e);

    /// <summary>
    /// Event of a grid column
    /// </summary>
    public class RowColEventArgs : EventArgs {
        public RowColEventArgs(Int32 iCol) {
            Col = iCol;
        }

        public Int32 Col { get; private set; }
    }

    /// <summary>
    /// End of an edit; Cancel keeps the editor open
    /// </summary>
    public class ValidateEditEventArgs : RowColEventArgs {
        public ValidateEditEventArgs(Int32 iCol) : base(iCol) {
        }

        public bool Cancel { get; set; }
    }

    /// <summary>
    /// Key pressed down in the editor
    /// </summary>
    public class KeyEditEventArgs : KeyEventArgs {
        public KeyEditEventArgs(Keys keyData) : base(keyData) {
        }
    }

    /// <summary>
    /// Character typed in the editor
    /// </summary>
    public class KeyPressEditEventArgs : KeyPressEventArgs {
        public KeyPressEditEventArgs(Int32 iCol, char keyChar) : base(keyChar) {
            Col = iCol;
        }

        public Int32 Col { get; private set; }
    }

    /// <summary>
    /// Selected grid rows, r1 to r2
    /// </summary>
    public struct CellRange {
        public Int32 r1;
        public Int32 r2;
    }

    /// <summary>
    /// Named cell style
    /// </summary>
    public class CellStyle {
        internal readonly DataGridViewCellStyle m_Style = new DataGridViewCellStyle();

        public TextAlignEnum TextAlign {
            set {
                m_Style.Alignment = (TextAlignEnum.CenterCenter == value) ?
                    DataGridViewContentAlignment.MiddleCenter : DataGridViewContentAlignment.MiddleLeft;
            }
        }
    }

    /// <summary>
    /// Named cell styles
    /// </summary>
    public class CellStyleCollection {
        private readonly Dictionary<String, CellStyle> m_Styles = new Dictionary<String, CellStyle>();

        public CellStyle this[String szName] {
            get {
                return m_Styles[szName];
            }
        }

        public CellStyle Add(String szName) {
            m_Styles[szName] = new CellStyle();
            return m_Styles[szName];
        }
    }

    /// <summary>
    /// Grid column
    /// </summary>
    public class Column {
        private readonly C1FlexGrid m_Grid;
        private readonly Int32 m_iIndex;

        internal Column(C1FlexGrid grid, Int32 iIndex) {
            m_Grid = grid;
            m_iIndex = iIndex;
        }

        public Int32 Width {
            set {
                if (0 == m_iIndex) {
                    m_Grid.m_View.RowHeadersWidth = value;
                } else {
                    m_Grid.m_View.Columns[m_iIndex - 1].Width = value;
                }
            }
        }
    }

    /// <summary>
    /// Grid rows, the heading row included
    /// </summary>
    public class RowCollection {
        private readonly C1FlexGrid m_Grid;

        internal RowCollection(C1FlexGrid grid) {
            m_Grid = grid;
        }

        public Int32 Count {
            get {
                return m_Grid.m_iRowCount;
            }
            set {
                m_Grid.m_iRowCount = value;
                m_Grid.FitView();
            }
        }

        public Int32 DefaultSize {
            set {
                m_Grid.m_View.RowTemplate.Height = value;
            }
        }
    }

    /// <summary>
    /// Grid columns, the heading column included
    /// </summary>
    public class ColumnCollection {
        private readonly C1FlexGrid m_Grid;

        internal ColumnCollection(C1FlexGrid grid) {
            m_Grid = grid;
        }

        public Int32 Count {
            get {
                return m_Grid.m_iColCount;
            }
            set {
                m_Grid.m_iColCount = value;
                m_Grid.FitView();
            }
        }

        public Column this[Int32 iCol] {
            get {
                return new Column(m_Grid, iCol);
            }
        }
    }

    /// <summary>
    /// Grid of cells addressed [row, col]; row 0 and column 0 are the fixed headings
    /// </summary>
    public class C1FlexGrid : UserControl {
        /// <summary>
        /// The data cells; its headings hold grid row 0 and column 0
        /// </summary>
        internal readonly DataGridView m_View = new EditView();

        internal Int32 m_iRowCount;
        internal Int32 m_iColCount;
        private bool m_bExtendLastCol;

        /// <summary>
        /// Editor text to store once the edit has ended, null when none
        /// </summary>
        private String m_szEditText;

        public event RowColEventHandler SetupEditor;
        public event KeyPressEditEventHandler KeyPressEdit;
        public event KeyEditEventHandler KeyDownEdit;
        public event ValidateEditEventHandler ValidateEdit;

        public C1FlexGrid() {
            Rows = new RowCollection(this);
            Cols = new ColumnCollection(this);
            Styles = new CellStyleCollection();
            m_View.Dock = DockStyle.Fill;
            m_View.AllowUserToAddRows = false;
            m_View.AllowUserToDeleteRows = false;
            m_View.EditingControlShowing += View_EditingControlShowing;
            m_View.CellValidating += View_CellValidating;
            m_View.CellEndEdit += View_CellEndEdit;
            Controls.Add(m_View);
        }

        public RowCollection Rows { get; private set; }
        public ColumnCollection Cols { get; private set; }
        public CellStyleCollection Styles { get; private set; }
        public String ColumnInfo { get; set; }
        public AllowDraggingEnum AllowDragging { get; set; }
        public AllowSortingEnum AllowSorting { get; set; }

        public bool AutoGenerateColumns {
            get {
                return m_View.AutoGenerateColumns;
            }
            set {
                m_View.AutoGenerateColumns = value;
            }
        }

        public AllowResizingEnum AllowResizing {
            set {
                bool bAllow = AllowResizingEnum.None != value;
                m_View.AllowUserToResizeColumns = bAllow;
                m_View.AllowUserToResizeRows = bAllow;
                m_View.ColumnHeadersHeightSizeMode = bAllow ?
                    DataGridViewColumnHeadersHeightSizeMode.EnableResizing : DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
                m_View.RowHeadersWidthSizeMode = bAllow ?
                    DataGridViewRowHeadersWidthSizeMode.EnableResizing : DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            }
        }

        public bool AllowEditing {
            get {
                return false == m_View.ReadOnly;
            }
            set {
                m_View.ReadOnly = false == value;
            }
        }

        public bool ExtendLastCol {
            get {
                return m_bExtendLastCol;
            }
            set {
                m_bExtendLastCol = value;
                FitView();
            }
        }

        /// <summary>
        /// The open cell editor, null when none is open
        /// </summary>
        public Control Editor {
            get {
                return m_View.EditingControl;
            }
        }

        /// <summary>
        /// Grid row of the current cell, -1 when none
        /// </summary>
        public Int32 Row {
            get {
                Int32 iRow = m_View.CurrentCellAddress.Y;
                return (0 > iRow) ? -1 : iRow + 1;
            }
        }

        /// <summary>
        /// Grid row at the other end of the selection from Row
        /// </summary>
        public Int32 RowSel {
            get {
                CellRange range = Selection;
                return (Row == range.r1) ? range.r2 : range.r1;
            }
        }

        /// <summary>
        /// Grid rows that the selection spans, the current row included
        /// </summary>
        public CellRange Selection {
            get {
                CellRange range = new CellRange();
                range.r1 = Row;
                range.r2 = Row;
                foreach (DataGridViewCell cell in m_View.SelectedCells) {
                    range.r1 = Math.Min(range.r1, cell.RowIndex + 1);
                    range.r2 = Math.Max(range.r2, cell.RowIndex + 1);
                }
                return range;
            }
        }

        public object this[Int32 iRow, Int32 iCol] {
            get {
                return Cell(iRow, iCol).Value;
            }
            set {
                // Under Mono a heading holds text only.
                Cell(iRow, iCol).Value = (0 == iRow || 0 == iCol) ? Convert.ToString(value) : value;
            }
        }

        public object GetData(Int32 iRow, Int32 iCol) {
            return this[iRow, iCol];
        }

        public void SetCellStyle(Int32 iRow, Int32 iCol, String szStyle) {
            Cell(iRow, iCol).Style = Styles[szStyle].m_Style;
        }

        /// <summary>
        /// Cell or heading of a grid position
        /// </summary>
        private DataGridViewCell Cell(Int32 iRow, Int32 iCol) {
            if (0 == iRow) {
                return (0 == iCol) ? m_View.TopLeftHeaderCell : m_View.Columns[iCol - 1].HeaderCell;
            }
            if (0 == iCol) {
                return m_View.Rows[iRow - 1].HeaderCell;
            }
            return m_View[iCol - 1, iRow - 1];
        }

        /// <summary>
        /// Gives the view the grid's rows and columns less the fixed ones
        /// </summary>
        internal void FitView() {
            m_View.ColumnCount = Math.Max(0, m_iColCount - 1);
            if (0 < m_View.ColumnCount) {
                m_View.RowCount = Math.Max(0, m_iRowCount - 1);
            }
            foreach (DataGridViewColumn column in m_View.Columns) {
                // Sorting would move the rows away from their grid row numbers.
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
                column.AutoSizeMode = (m_bExtendLastCol && column.Index == m_View.ColumnCount - 1) ?
                    DataGridViewAutoSizeColumnMode.Fill : DataGridViewAutoSizeColumnMode.NotSet;
            }
        }

        private void View_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e) {
            // An edit narrows the selection to the cell being edited, so RowSel is its row.
            m_View.ClearSelection();
            m_View.CurrentCell.Selected = true;
            e.Control.KeyPress -= Editor_KeyPress;
            e.Control.KeyPress += Editor_KeyPress;
            if (null != SetupEditor) {
                SetupEditor(this, new RowColEventArgs(m_View.CurrentCellAddress.X + 1));
            }
        }

        private void Editor_KeyPress(object sender, KeyPressEventArgs e) {
            if (null != KeyPressEdit) {
                KeyPressEditEventArgs args = new KeyPressEditEventArgs(m_View.CurrentCellAddress.X + 1, e.KeyChar);
                KeyPressEdit(this, args);
                e.Handled = args.Handled;
            }
        }

        private void View_CellValidating(object sender, DataGridViewCellValidatingEventArgs e) {
            if (false == m_View.IsCurrentCellInEditMode) {
                return;
            }
            ValidateEditEventArgs args = new ValidateEditEventArgs(e.ColumnIndex + 1);
            if (null != ValidateEdit) {
                ValidateEdit(this, args);
            }
            e.Cancel = args.Cancel;
            if (false == args.Cancel) {
                // The view would store the text from before the handlers; it is stored at the end.
                m_szEditText = m_View.EditingControl.Text;
            }
        }

        private void View_CellEndEdit(object sender, DataGridViewCellEventArgs e) {
            if (null != m_szEditText) {
                m_View[e.ColumnIndex, e.RowIndex].Value = m_szEditText;
                m_szEditText = null;
            }
        }

        /// <summary>
        /// Key pressed down in the editor, raised before the view acts on it
        /// </summary>
        private bool OnKeyDownEdit(Keys keyData) {
            if (null == KeyDownEdit || false == m_View.IsCurrentCellInEditMode) {
                return false;
            }
            KeyEditEventArgs args = new KeyEditEventArgs(keyData);
            KeyDownEdit(this, args);
            return args.Handled;
        }

        /// <summary>
        /// View that hands the editor's keys to KeyDownEdit first
        /// </summary>
        private class EditView : DataGridView {
            protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
                return ((C1FlexGrid)Parent).OnKeyDownEdit(keyData) || base.ProcessCmdKey(ref msg, keyData);
            }
        }
    }
}
