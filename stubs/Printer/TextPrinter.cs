// Stand-in for the printer device (no real printer here): every print job becomes a new plain-text
// file in the print folder (appSettings "printfolder", default "print" beside the exe), holding the
// printer name, the report name, the parameter values and the rows.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Drawing.Printing;
using System.IO;
using System.Text;
using System.Threading;

namespace Printer
{
    public static class TextPrinter
    {
        /// <summary>The stand-in printer's name, listed among the installed printers.</summary>
        public const string StandInName = "HosPrinter Text Printer";

        private static string folder;
        private static int jobNumber;

        /// <summary>
        /// Folder the print jobs go to. Read from appSettings "printfolder" the first time
        /// (relative paths are taken from the exe's folder); tests may set it.
        /// </summary>
        public static string Folder
        {
            get
            {
                if (folder == null)
                {
                    string configured = ConfigurationManager.AppSettings["printfolder"];
                    if (string.IsNullOrEmpty(configured))
                        configured = "print";
                    folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, configured);
                }
                return folder;
            }
            set { folder = value; }
        }

        /// <summary>The installed printers followed by the stand-in printer.</summary>
        public static List<string> PrinterNames()
        {
            List<string> names = new List<string>();
            try
            {
                foreach (string name in PrinterSettings.InstalledPrinters)
                {
                    if (!names.Contains(name))
                        names.Add(name);
                }
            }
            catch (Exception)
            {
                // No print system on this machine: only the stand-in is offered.
            }
            if (!names.Contains(StandInName))
                names.Add(StandInName);
            return names;
        }

        /// <summary>
        /// Prints one copy: writes a new file and returns its path. parameters are written in the
        /// given order as "name: value", then every row of data as "column: value" lines.
        /// </summary>
        public static string Print(string printerName, string reportName, IEnumerable<KeyValuePair<string, object>> parameters, DataTable data)
        {
            StringBuilder text = new StringBuilder();
            text.AppendLine("Printer: " + (string.IsNullOrEmpty(printerName) ? StandInName : printerName));
            text.AppendLine("Report: " + reportName);
            text.AppendLine("Parameters:");
            if (parameters != null)
            {
                foreach (KeyValuePair<string, object> p in parameters)
                    text.AppendLine("  " + p.Key + ": " + FormatValue(p.Value));
            }
            int count = 0;
            StringBuilder rows = new StringBuilder();
            if (data != null)
            {
                foreach (DataRow row in data.Rows)
                {
                    if (row.RowState == DataRowState.Deleted)
                        continue;
                    count++;
                    rows.AppendLine("Row " + count + ":");
                    foreach (DataColumn column in data.Columns)
                        rows.AppendLine("  " + column.ColumnName + ": " + FormatValue(row[column]));
                }
            }
            text.AppendLine("Rows: " + count);
            text.Append(rows);

            Directory.CreateDirectory(Folder);
            string path;
            do
            {
                int n = Interlocked.Increment(ref jobNumber);
                path = Path.Combine(Folder, DateTime.Now.ToString("yyyyMMdd-HHmmss-fff") + "-" + n.ToString("D4") + ".txt");
            }
            while (File.Exists(path));
            File.WriteAllText(path, text.ToString(), new UTF8Encoding(false));
            return path;
        }

        private static string FormatValue(object value)
        {
            if (value == null || value == DBNull.Value)
                return "";
            return Convert.ToString(value).Replace("\r", "").Replace("\n", " / ");
        }
    }
}
