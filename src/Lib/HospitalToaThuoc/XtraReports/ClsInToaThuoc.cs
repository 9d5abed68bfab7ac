/*
 * Prints one prescription label per table row, building each DevExpress XtraReport in code and
 * passing its values as named parameters. The patient fields are static and shared by every
 * caller, so they must be set before InTemChiDinhUong and keep their values until changed. Each
 * label receives the patient fields, the row's known columns and the printing user, and is sent
 * straight to the printer.
 */
using System.Data;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;

namespace HospitalToaThuoc.XtraReports
{
    /// <summary>
    /// Prescription labels. The patient header fields are set by the caller right before each
    /// print and appear on every label.
    /// </summary>
    public static class ClsInToaThuoc
    {
        public static string Mabn;
        public static string Makb;
        public static string Hotenbn;
        public static string Tuoi;
        public static string Dvttuoi;
        public static string Gioitinh;

        /// <summary>
        /// Only these row columns become parameters, and only those the table actually has; missing
        /// columns are skipped rather than raising an error.
        /// </summary>
        private static readonly string[] RowColumns = { "sohd", "mahh", "tenhh", "cachuong", "hotenbs" };

        /// <summary>Prints one "how to take" label per row of data on the named printer.</summary>
        public static void InTemChiDinhUong(DataTable data, string userName, string printerName)
        {
            foreach (DataRow row in data.Rows)
            {
                // Deleted rows are skipped, because reading their values throws
                // DeletedRowInaccessibleException.
                if (row.RowState == DataRowState.Deleted)
                    continue;
                // A new report is built for every row, so an empty table prints nothing.
                XtraReport label = new XtraReport();
                label.Name = "TemChiDinhUong";
                label.DisplayName = "Tem chỉ định uống";
                AddParameter(label, "mabn", Mabn);
                AddParameter(label, "makb", Makb);
                AddParameter(label, "hotenbn", Hotenbn);
                AddParameter(label, "tuoi", Tuoi);
                AddParameter(label, "dvttuoi", Dvttuoi);
                AddParameter(label, "gioitinh", Gioitinh);
                foreach (string column in RowColumns)
                {
                    if (data.Columns.Contains(column))
                        AddParameter(label, column, row[column]);
                }
                AddParameter(label, "nguoiin", userName);
                // Prints at once to the named printer without a preview; there is one print job
                // per row.
                label.Print(printerName);
            }
        }

        private static void AddParameter(XtraReport report, string name, object value)
        {
            Parameter parameter = new Parameter();
            parameter.Name = name;
            parameter.Value = value;
            report.Parameters.Add(parameter);
        }
    }
}
