/*
 * Builds a read-only grid in code over a DataView of the given table. Only the first
 * columnCaptions.Length columns are shown; the rest stay bound but hidden. Typing in txtTim
 * rebuilds view.RowFilter as an OR of LIKE tests over the shown columns. Up and Down in that box
 * move the current row through the form's BindingContext manager, and Enter or a double-click
 * copies the current row into objSELECT and sets DialogResult to OK. reBestFix may be called
 * before or after showing: it records columns, and sizing runs at once only when the handle
 * exists, otherwise from OnShown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace OTH.Forms
{
    /// <summary>
    /// Pick-list dialog over the rows of a table: the first columns are shown under the given
    /// captions, the box above filters the rows as typed, Enter or a double-click picks the
    /// current row and Escape cancels.
    /// </summary>
    public class XFrmSelectDataRow : Form
    {
        private readonly DataView view;
        private readonly DataGridView grid;
        private readonly TextBox txtTim;
        /// <summary>
        /// Names of the visible columns in table order. These are the only columns the filter
        /// searches.
        /// </summary>
        private readonly List<string> shownColumns = new List<string>();
        /// <summary>
        /// Columns taken out of Fill sizing by reBestFix. The Contains check there keeps each
        /// column in the list once.
        /// </summary>
        private readonly List<DataGridViewColumn> bestFitColumns = new List<DataGridViewColumn>();

        public XFrmSelectDataRow(DataTable table, string title, string[] columnCaptions)
        {
            Text = title;
            Size = new Size(760, 480);
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = false;

            // A null table becomes an empty one, so the loops and the filter still run. The grid
            // then has no columns, and Pick finds no row.
            view = new DataView(table ?? new DataTable());
            if (columnCaptions == null)
            {
                columnCaptions = new string[0];
            }

            grid = new DataGridView();
            grid.Name = "grid";
            grid.Dock = DockStyle.Fill;
            grid.ReadOnly = true;
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.MultiSelect = false;
            grid.RowHeadersVisible = false;
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            // Without this, binding would add its own columns next to the ones built below.
            grid.AutoGenerateColumns = false;
            for (int i = 0; i < view.Table.Columns.Count; i++)
            {
                DataColumn dc = view.Table.Columns[i];
                DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();
                col.Name = dc.ColumnName;
                col.DataPropertyName = dc.ColumnName;
                // Example: with five table columns and two captions, columns 0 and 1 are shown
                // under the captions. Columns 2 to 4 are hidden and headed with their column
                // names. Captions beyond the column count are ignored.
                col.Visible = i < columnCaptions.Length;
                col.HeaderText = col.Visible ? columnCaptions[i] : dc.ColumnName;
                col.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                grid.Columns.Add(col);
                if (col.Visible)
                {
                    shownColumns.Add(dc.ColumnName);
                }
            }
            // Set after the columns exist, so each binds through its DataPropertyName.
            grid.DataSource = view;
            grid.CellDoubleClick += Grid_CellDoubleClick;

            Label lblTim = new Label();
            lblTim.Text = "Tìm:";
            lblTim.AutoSize = true;
            lblTim.Location = new Point(6, 9);
            txtTim = new TextBox();
            txtTim.Name = "txtTim";
            txtTim.Location = new Point(45, 5);
            txtTim.Width = 300;
            txtTim.TextChanged += TxtTim_TextChanged;
            Panel top = new Panel();
            top.Dock = DockStyle.Top;
            top.Height = 32;
            top.Controls.Add(lblTim);
            top.Controls.Add(txtTim);

            // Docking lays out later-added controls first. The Top panel therefore takes its
            // strip, and the Fill grid gets the rest. Reversing the order would let the panel
            // cover the grid's top.
            Controls.Add(grid);
            Controls.Add(top);
            // The box gets focus so typing filters at once and Up/Down are caught by
            // ProcessCmdKey.
            ActiveControl = txtTim;
        }

        /// <summary>
        /// The row chosen by the user, or null when the dialog was cancelled.
        /// </summary>
        public DataRow objSELECT { get; private set; }

        /// <summary>
        /// Sizes the columns with the given captions to their content; the other shown columns
        /// share the remaining width.
        /// </summary>
        public void reBestFix(string[] columnCaptions)
        {
            // Nothing is changed, and columns recorded by earlier calls are kept.
            if (columnCaptions == null)
            {
                return;
            }
            foreach (DataGridViewColumn col in grid.Columns)
            {
                // Columns are matched on HeaderText, which is the caption, not on the column name.
                // Hidden columns are skipped even if a caption equals their name. Repeated calls
                // add nothing twice.
                if (col.Visible && Array.IndexOf(columnCaptions, col.HeaderText) >= 0 && !bestFitColumns.Contains(col))
                {
                    // Under Fill, the width set by AutoResizeColumn would be overridden on the
                    // next layout.
                    col.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                    bestFitColumns.Add(col);
                }
            }
            // Before the handle exists there are no displayed rows to measure, so sizing waits for
            // OnShown.
            if (IsHandleCreated)
            {
                ApplyBestFit();
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            ApplyBestFit();
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Enter:
                    // Works from any control. With no current row, Pick returns and the form stays
                    // open.
                    Pick();
                    return true;
                case Keys.Escape:
                    objSELECT = null;
                    // On a form shown with ShowDialog, setting DialogResult closes it.
                    DialogResult = DialogResult.Cancel;
                    return true;
                case Keys.Down:
                case Keys.Up:
                    // Only the search box redirects the arrows; inside the grid they keep their
                    // usual behaviour.
                    if (ActiveControl == txtTim)
                    {
                        MoveCurrentRow(keyData == Keys.Down ? 1 : -1);
                        return true;
                    }
                    break;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void ApplyBestFit()
        {
            foreach (DataGridViewColumn col in bestFitColumns)
            {
                // DisplayedCells measures only the rows on screen at this moment, so later
                // filtering does not resize these columns.
                grid.AutoResizeColumn(col.Index, DataGridViewAutoSizeColumnMode.DisplayedCells);
            }
            grid.PerformLayout();
        }

        private void Grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // RowIndex is -1 for the header row, so double-clicking a header does not pick.
            if (e.RowIndex >= 0)
            {
                Pick();
            }
        }

        private void Pick()
        {
            DataGridViewRow row = grid.CurrentRow;
            // CurrentRow is null when the filter leaves no rows.
            DataRowView item = row == null ? null : row.DataBoundItem as DataRowView;
            if (item == null)
            {
                return;
            }
            objSELECT = item.Row;
            DialogResult = DialogResult.OK;
        }

        private void MoveCurrentRow(int step)
        {
            // The grid has no BindingContext of its own and uses the form's. The same currency
            // manager drives it, so changing Position moves the grid's current row.
            BindingManagerBase manager = BindingContext[view];
            if (manager.Count > 0)
            {
                // The position is clamped to the rows. Example: with Count 10, Position 9 and step
                // +1, min(9, 10) keeps 9. With Position 0 and step -1, max(0, -1) keeps 0.
                manager.Position = Math.Max(0, Math.Min(manager.Count - 1, manager.Position + step));
            }
        }

        private void TxtTim_TextChanged(object sender, EventArgs e)
        {
            // Trimming makes a whitespace-only entry clear the filter.
            string value = EscapeLike(txtTim.Text.Trim());
            // With no shown columns there is nothing to search, so all rows stay visible.
            if (value.Length == 0 || shownColumns.Count == 0)
            {
                view.RowFilter = "";
                return;
            }
            StringBuilder filter = new StringBuilder();
            foreach (string name in shownColumns)
            {
                if (filter.Length > 0)
                {
                    filter.Append(" OR ");
                }
                // Convert lets numeric and date columns take LIKE. A ']' in a name is
                // backslash-escaped, as bracketed column names require. Example: "ab" over mahh
                // and tenhh gives Convert([mahh], 'System.String') LIKE '%ab%' OR Convert([tenhh],
                // 'System.String') LIKE '%ab%'. Case matching follows the table's CaseSensitive
                // setting.
                filter.Append("Convert([").Append(name.Replace("]", "\\]")).Append("], 'System.String') LIKE '%")
                      .Append(value).Append("%'");
            }
            view.RowFilter = filter.ToString();
        }

        // Escapes a text for use inside a quoted DataView LIKE pattern.
        private static string EscapeLike(string text)
        {
            // In DataView LIKE, * and % are wildcards and brackets quote one character. Wrapping
            // these four makes them literal, and doubling a quote keeps it inside the string
            // literal. Examples: "50%" becomes "50[%]", and "a'b" becomes "a''b".
            StringBuilder sb = new StringBuilder();
            foreach (char c in text)
            {
                if (c == '*' || c == '%' || c == '[' || c == ']')
                {
                    sb.Append('[').Append(c).Append(']');
                }
                else if (c == '\'')
                {
                    sb.Append("''");
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }
    }
}
