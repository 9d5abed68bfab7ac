/*
 * Makes Ctrl+C on any DataGridView in a form copy the current cell's displayed text. SetCopyOnGrid
 * walks the control tree once. It attaches a KeyDown handler to each grid and a ControlAdded
 * handler to every other control, so grids added later are hooked as well.
 */
using System.Windows.Forms;

namespace Ctrl
{
    /// <summary>
    /// Ctrl+C on a grid of the form copies the text of the current cell to the clipboard.
    /// </summary>
    public static class CopyOnGrid
    {
        public static void SetCopyOnGrid(Form form)
        {
            if (form != null)
            {
                Hook(form);
            }
        }

        // Hooks every DataGridView under the control, now and when added later.
        private static void Hook(Control control)
        {
            DataGridView grid = control as DataGridView;
            if (grid != null)
            {
                // Removing before adding keeps each handler attached once, even if SetCopyOnGrid
                // runs twice or a control is added again.
                grid.KeyDown -= Grid_KeyDown;
                grid.KeyDown += Grid_KeyDown;
                // A grid's own child controls are not walked.
                return;
            }
            control.ControlAdded -= Control_ControlAdded;
            control.ControlAdded += Control_ControlAdded;
            foreach (Control child in control.Controls)
            {
                Hook(child);
            }
        }

        private static void Control_ControlAdded(object sender, ControlEventArgs e)
        {
            Hook(e.Control);
        }

        private static void Grid_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.C || e.Modifiers != Keys.Control)
            {
                return;
            }
            DataGridViewCell cell = ((DataGridView)sender).CurrentCell;
            if (cell == null)
            {
                return;
            }
            // FormattedValue is used so the copy matches what the cell displays, not its raw
            // value.
            string text = cell.FormattedValue == null ? "" : cell.FormattedValue.ToString();
            if (text.Length > 0)
            {
                Clipboard.SetText(text);
            }
            else
            {
                // An empty cell clears the clipboard instead of leaving earlier text there.
                Clipboard.Clear();
            }
            // Marking the key handled and suppressed keeps the grid's own Ctrl+C copy from running
            // as well.
            e.Handled = true;
            e.SuppressKeyPress = true;
        }
    }
}
