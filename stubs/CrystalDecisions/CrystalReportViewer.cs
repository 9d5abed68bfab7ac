// Stand-in for the SAP Crystal Reports WinForms viewer, CrystalDecisions.Windows.Forms (vendor assembly
// not available): shows the report's name and parameter values above a grid of its data rows.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;

namespace CrystalDecisions.Windows.Forms
{
    public class CrystalReportViewer : Control
    {
        private readonly TextBox txtParameters;
        private readonly DataGridView gridRows;
        private object reportSource;

        public CrystalReportViewer()
        {
            gridRows = new DataGridView();
            gridRows.Name = "gridRows";
            gridRows.Dock = DockStyle.Fill;
            gridRows.ReadOnly = true;
            gridRows.AllowUserToAddRows = false;
            gridRows.AllowUserToDeleteRows = false;

            txtParameters = new TextBox();
            txtParameters.Name = "txtParameters";
            txtParameters.Dock = DockStyle.Top;
            txtParameters.Multiline = true;
            txtParameters.ReadOnly = true;
            txtParameters.ScrollBars = ScrollBars.Vertical;
            txtParameters.Height = 150;

            Controls.Add(gridRows);
            Controls.Add(txtParameters);
        }

        /// <summary>The report shown; setting it shows its parameters and rows.</summary>
        public object ReportSource
        {
            get { return reportSource; }
            set
            {
                reportSource = value;
                ShowReport();
            }
        }

        private void ShowReport()
        {
            // Only a ReportClass source is shown, and any other object clears the view. The
            // Crystal Reports viewer also accepts a report file path string here.
            ReportClass report = reportSource as ReportClass;
            if (report == null)
            {
                txtParameters.Text = "";
                gridRows.DataSource = null;
                return;
            }
            List<string> lines = new List<string>();
            lines.Add(report.Name);
            foreach (string name in report.ParameterNames)
            {
                object value = report.ParameterValue(name);
                lines.Add(name + ": " + (value == null || value == DBNull.Value ? "" : Convert.ToString(value).Replace("\r", "").Replace("\n", " / ")));
            }
            txtParameters.Lines = lines.ToArray();
            gridRows.DataSource = report.DataSource;
        }
    }
}
