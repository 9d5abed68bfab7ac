using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;
using OTH.CtrlDev.ClsXtraRPT.Forms;

namespace OTH
{
    /// <summary>
    /// XtraReport print helper: collects a data table, parameters and designer fields, then prints
    /// a report on the printer chosen in XFrmPrintDia, remembering the choice per key and user.
    /// </summary>
    public class XtraRPT
    {
        private static XtraRPT xtra;
        private static string settingsFile;

        private DataTable dataSource;
        private readonly List<KeyValuePair<string, object>> parameters = new List<KeyValuePair<string, object>>();
        private readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        /// <summary>The shared instance.</summary>
        public static XtraRPT Xtra
        {
            get
            {
                if (xtra == null)
                    xtra = new XtraRPT();
                return xtra;
            }
        }

        /// <summary>
        /// File that remembers the chosen printers (lines "key TAB user TAB printer"); by default
        /// HosPrinter\printers.txt in the user's application data. Tests may set it.
        /// </summary>
        public static string SettingsFile
        {
            get
            {
                if (settingsFile == null)
                    settingsFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "HosPrinter", "printers.txt");
                return settingsFile;
            }
            set { settingsFile = value; }
        }

        /// <summary>Clears the data source, parameters and field list before a new report.</summary>
        public void SetNew()
        {
            dataSource = null;
            parameters.Clear();
            fields.Clear();
        }

        public void SetDataSource(DataTable data)
        {
            dataSource = data;
        }

        /// <summary>Sets a parameter; setting a name again overwrites its value.</summary>
        public void SetPara(string name, object value)
        {
            for (int i = 0; i < parameters.Count; i++)
            {
                if (parameters[i].Key == name)
                {
                    parameters[i] = new KeyValuePair<string, object>(name, value);
                    return;
                }
            }
            parameters.Add(new KeyValuePair<string, object>(name, value));
        }

        /// <summary>Starts a new list of the extra fields offered to the report designer.</summary>
        public void SetNewFieldList()
        {
            fields.Clear();
        }

        public void SetFieldList(string name, string caption)
        {
            fields.Add(new KeyValuePair<string, string>(name, caption));
        }

        /// <summary>
        /// Asks for the printer (the one remembered under printerKey and userName is preselected),
        /// remembers the choice and prints the report filled with the data and parameters.
        /// </summary>
        public void PrintDiaWithDefault(string printerKey, string title, string userName, string printerGroup, XtraReport report, object extra)
        {
            Print(printerKey, title, userName, report, null);
        }

        /// <summary>Prints a report named reportName (titled title), filled the same way.</summary>
        public void PrintPreview(string reportName, string title, string printerGroup, string userName, Form owner)
        {
            XtraReport report = new XtraReport();
            report.Name = reportName;
            report.DisplayName = title;
            Print(reportName, title, userName, report, owner);
        }

        private void Print(string key, string title, string userName, XtraReport report, IWin32Window owner)
        {
            string printer;
            using (XFrmPrintDia dialog = new XFrmPrintDia(title, ReadPrinter(key, userName)))
            {
                if (owner == null)
                    dialog.ShowDialog();
                else
                    dialog.ShowDialog(owner);
                if (!dialog.bDongY)
                    return;
                printer = dialog.sPrinter;
            }
            SavePrinter(key, userName, printer);
            if (string.IsNullOrEmpty(report.DisplayName))
                report.DisplayName = title;
            report.DataSource = dataSource;
            foreach (KeyValuePair<string, object> p in parameters)
            {
                Parameter parameter = report.Parameters[p.Key];
                if (parameter == null)
                {
                    parameter = new Parameter();
                    parameter.Name = p.Key;
                    report.Parameters.Add(parameter);
                }
                parameter.Value = p.Value;
            }
            report.Print(printer);
        }

        private static string ReadPrinter(string key, string userName)
        {
            if (!File.Exists(SettingsFile))
                return null;
            foreach (string line in File.ReadAllLines(SettingsFile, Encoding.UTF8))
            {
                string[] parts = line.Split('\t');
                if (parts.Length == 3 && parts[0] == key && parts[1] == (userName ?? ""))
                    return parts[2];
            }
            return null;
        }

        private static void SavePrinter(string key, string userName, string printer)
        {
            List<string> lines = new List<string>();
            if (File.Exists(SettingsFile))
            {
                foreach (string line in File.ReadAllLines(SettingsFile, Encoding.UTF8))
                {
                    string[] parts = line.Split('\t');
                    if (!(parts.Length == 3 && parts[0] == key && parts[1] == (userName ?? "")))
                        lines.Add(line);
                }
            }
            lines.Add(key + "\t" + (userName ?? "") + "\t" + printer);
            Directory.CreateDirectory(Path.GetDirectoryName(SettingsFile));
            File.WriteAllLines(SettingsFile, lines.ToArray(), new UTF8Encoding(false));
        }
    }
}
