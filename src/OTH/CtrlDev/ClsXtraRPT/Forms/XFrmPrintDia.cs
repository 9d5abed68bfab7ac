/*
 * Builds a fixed-size modal printer picker entirely in code. The constructor fills a
 * drop-down-only combo from Printer.TextPrinter.PrinterNames(), preselects defaultPrinter or else
 * the TextPrinter.StandInName entry, and wires the two buttons. The caller shows the dialog and
 * then reads bDongY and sPrinter. Đồng ý copies the combo text and closes with OK, Hủy closes with
 * Cancel, and Enter and Escape reach the same handlers through AcceptButton and CancelButton.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace OTH.CtrlDev.ClsXtraRPT.Forms
{
    /// <summary>
    /// Printer-choice dialog: the installed printers (and the text printer) in a combo. Đồng ý sets
    /// bDongY and sPrinter; Hủy leaves bDongY false.
    /// </summary>
    public class XFrmPrintDia : Form
    {
        private readonly ComboBox cboPrinter;
        private readonly Button btnDongY;
        private readonly Button btnHuy;

        /// <summary>
        /// Passing a null default skips the lookup in the other constructor, so the
        /// TextPrinter.StandInName entry is preselected.
        /// </summary>
        public XFrmPrintDia(string title)
            : this(title, null)
        {
        }

        /// <summary>A dialog with defaultPrinter selected when it is offered, else the text printer.</summary>
        public XFrmPrintDia(string title, string defaultPrinter)
        {
            Label lblPrinter = new Label();
            lblPrinter.Text = "Máy in:";
            lblPrinter.Location = new Point(12, 18);
            lblPrinter.AutoSize = true;

            cboPrinter = new ComboBox();
            cboPrinter.Name = "cboPrinter";
            // DropDownList keeps the text to one of the listed names, or empty when nothing is
            // selected.
            cboPrinter.DropDownStyle = ComboBoxStyle.DropDownList;
            cboPrinter.Location = new Point(70, 14);
            cboPrinter.Size = new Size(300, 21);
            foreach (string name in global::Printer.TextPrinter.PrinterNames())
                cboPrinter.Items.Add(name);
            // A null or empty default skips the search. A name that is not listed gives -1, for
            // example "X" when no printer "X" exists, and that falls through to the
            // TextPrinter.StandInName entry.
            int index = string.IsNullOrEmpty(defaultPrinter) ? -1 : cboPrinter.Items.IndexOf(defaultPrinter);
            if (index < 0)
                index = cboPrinter.Items.IndexOf(global::Printer.TextPrinter.StandInName);
            // If TextPrinter.StandInName is not listed either, the index stays -1 and nothing is
            // selected. Confirming then stores "".
            cboPrinter.SelectedIndex = index;

            btnDongY = new Button();
            btnDongY.Name = "btnDongY";
            btnDongY.Text = "Đồng ý";
            btnDongY.Location = new Point(214, 50);
            btnDongY.Size = new Size(75, 25);
            btnDongY.Click += btnDongY_Click;

            btnHuy = new Button();
            btnHuy.Name = "btnHuy";
            btnHuy.Text = "Hủy";
            btnHuy.Location = new Point(295, 50);
            btnHuy.Size = new Size(75, 25);
            btnHuy.Click += btnHuy_Click;

            Text = title;
            ClientSize = new Size(384, 88);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            AcceptButton = btnDongY;
            CancelButton = btnHuy;
            Controls.Add(lblPrinter);
            Controls.Add(cboPrinter);
            Controls.Add(btnDongY);
            Controls.Add(btnHuy);
        }

        /// <summary>True when the user confirmed with Đồng ý.</summary>
        public bool bDongY { get; private set; }

        /// <summary>The chosen printer's name ("" until confirmed).</summary>
        public string sPrinter { get; private set; } = "";

        private void btnDongY_Click(object sender, EventArgs e)
        {
            bDongY = true;
            // Text of a DropDownList combo is the selected item's name.
            sPrinter = cboPrinter.Text;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnHuy_Click(object sender, EventArgs e)
        {
            // sPrinter is left as it was.
            bDongY = false;
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
