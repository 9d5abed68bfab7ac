/*
 * A Crystal Reports viewer with a small toolbar above it: In prints the report being shown, and
 * Thoát closes the form that hosts the control. ReportSource passes straight through to the inner
 * viewer. FileName, MainReport, ParameterFieldInfo and every Visible* flag except VisiblePrint are
 * only stored.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Windows.Forms;

namespace ReportViewer
{
    /// <summary>
    /// Report viewer: a toolbar (print, exit) above the Crystal Reports viewer. The Visible*
    /// properties show or hide toolbar items; only the print item exists here.
    /// </summary>
    public class ReportViewer : UserControl
    {
        private readonly Panel pnlToolbar;
        private readonly Button btnIn;
        private bool visiblePrint = true;
        /// <summary>
        /// Public, so the hosting form can reach the exit button directly.
        /// </summary>
        public Button btnThoat;

        public ReportViewer()
        {
            CrystalReportViewer = new CrystalReportViewer();
            CrystalReportViewer.Name = "crystalReportViewer";
            CrystalReportViewer.Dock = DockStyle.Fill;

            btnIn = new Button();
            btnIn.Name = "btnIn";
            btnIn.Text = "In";
            btnIn.Size = new Size(75, 25);
            // The buttons are placed by hand: btnIn at x 3, and btnThoat at 81, which is 3 + 75 +
            // a 3-pixel gap.
            btnIn.Location = new Point(3, 3);
            btnIn.Click += btnIn_Click;

            btnThoat = new Button();
            btnThoat.Name = "btnThoat";
            btnThoat.Text = "Thoát";
            btnThoat.Size = new Size(75, 25);
            btnThoat.Location = new Point(81, 3);
            btnThoat.Click += btnThoat_Click;

            pnlToolbar = new Panel();
            pnlToolbar.Name = "pnlToolbar";
            pnlToolbar.Dock = DockStyle.Top;
            // A height of 31 fits the 25-pixel buttons at y 3, with 3 pixels below them.
            pnlToolbar.Height = 31;
            pnlToolbar.Controls.Add(btnIn);
            pnlToolbar.Controls.Add(btnThoat);

            // The Fill viewer is added before the Top panel. WinForms docks the later-added panel
            // first, so the viewer fills only the space below the toolbar.
            Controls.Add(CrystalReportViewer);
            Controls.Add(pnlToolbar);
            // Both start as empty strings rather than null.
            FileName = "";
            MainReport = "";
        }

        /// <summary>The inner viewer; its ReportSource is the report shown.</summary>
        public CrystalReportViewer CrystalReportViewer { get; private set; }

        public string FileName { get; set; }

        public string MainReport { get; set; }

        public object ParameterFieldInfo { get; set; }

        public object ReportSource
        {
            get { return CrystalReportViewer.ReportSource; }
            set { CrystalReportViewer.ReportSource = value; }
        }

        public bool VisibleButtonGroupTree { get; set; }
        public bool VisibleButtonNavigative { get; set; }
        public bool VisibleComboZoom { get; set; }
        public bool VisibleExcel { get; set; }
        public bool VisibleExcelData { get; set; }
        public bool VisibleGoPage { get; set; }
        public bool VisibleGroupTreeReport { get; set; }
        public bool VisiblePageCurrent { get; set; }
        public bool VisiblePDF { get; set; }
        public bool VisiblePrintChoose { get; set; }
        public bool VisiblePrintCurrentPage { get; set; }
        public bool VisibleSearch { get; set; }
        public bool VisibleSeparator { get; set; }
        public bool VisibleSeparator1 { get; set; }
        public bool VisibleSeparator2 { get; set; }
        public bool VisibleSeparator3 { get; set; }
        public bool VisibleSeparator4 { get; set; }
        public bool VisibleTextZoom { get; set; }
        public bool VisibleToolstripMenu { get; set; }
        public bool VisibleWord { get; set; }

        public bool VisiblePrint
        {
            get { return visiblePrint; }
            set
            {
                visiblePrint = value;
                // Only the print button reacts to a flag; visiblePrint starts true to match the
                // button's default visibility.
                btnIn.Visible = value;
            }
        }

        private void btnIn_Click(object sender, EventArgs e)
        {
            // Only a ReportClass source can be printed; any other kind of source makes the click
            // do nothing.
            ReportClass report = CrystalReportViewer.ReportSource as ReportClass;
            if (report != null)
                report.PrintToPrinter(1, true, 0, 0);
        }

        private void btnThoat_Click(object sender, EventArgs e)
        {
            // FindForm is null when the control is not on a form, and the click then does nothing.
            Form parent = FindForm();
            if (parent != null)
                parent.Close();
        }
    }
}
