/*
 * Starts the WinForms app. Login fills an ELogin from the config settings and from names looked up
 * in the database, and sets callForm.PrinterRunAs, before FrmMain is created, so the main form can
 * rely on both. FirstRow runs one query with a single parameter @v on the shared CmdPgSQL.conn and
 * returns the first row or null.
 */
using System;
using System.Configuration;
using System.Data;
using System.Windows.Forms;
using Npgsql;
using OTH.ClsPostgres;
using OTH.Entity.Common;
using OTH.XForms.HosPrinter;

namespace HosPrinter.BangKe
{
    public static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // An exception from Login, such as a failing query or an unknown runas value, leaves
            // Main before FrmMain is shown.
            Login();
            Application.Run(new FrmMain());
        }

        /// <summary>
        /// Sets callForm.login and PrinterRunAs: account, machine, unit, store and run mode from the config
        /// file, their names from the database; the working date is today.
        /// </summary>
        public static void Login()
        {
            var cfg = ConfigurationManager.AppSettings;
            DateTime today = DateTime.Today;
            ELogin login = new ELogin
            {
                taikhoanlv = cfg["taikhoan"],
                tenmay = cfg["tenmay"],
                madv = cfg["madv"],
                khocp = cfg["khocp"],
                ngaylv = today,
                thangkt = today.ToString("MM"),
                namkt = today.ToString("yyyy")
            };
            // No row, or a DBNull hoten, becomes null through ?. and "as string", so the name
            // falls back to the account. The same pattern gives "" for tendv, tenkho and khochan.
            login.hoten = FirstRow("select holot || ' ' || ten as hoten from current.dmnhanvien where taikhoan = @v", login.taikhoanlv)?["hoten"] as string ?? login.taikhoanlv;
            login.tendv = FirstRow("select tendv from current.dmdonvi where madv = @v", login.madv)?["tendv"] as string ?? "";
            DataRow kho = FirstRow("select diengiai, khocpc, khoaduoc from current.dmkhocp where khocp = @v", login.khocp);
            login.tenkho = kho?["diengiai"] as string ?? "";
            login.khochan = kho?["khocpc"] as string ?? "";
            // khoaduoc uses ToString instead, so a non-string column still yields text. DBNull
            // gives "" here as well.
            login.khoaduoc = kho == null ? "" : kho["khoaduoc"].ToString();
            callForm.login = login;
            // A missing runas setting defaults to "Nhathuoc". Case is ignored, and a name that is
            // not a V_PrinterRunAs member throws.
            callForm.PrinterRunAs = (V_PrinterRunAs)Enum.Parse(typeof(V_PrinterRunAs), cfg["runas"] ?? "Nhathuoc", true);
        }

        static DataRow FirstRow(string sql, string value)
        {
            // using disposes only the command. The shared connection is neither opened nor closed
            // in this method.
            using (NpgsqlCommand cmd = new NpgsqlCommand(sql, CmdPgSQL.conn))
            {
                // A missing setting is sent as "", so the lookup compares with the empty string.
                cmd.Parameters.AddWithValue("v", value ?? "");
                DataTable dt = new DataTable();
                new NpgsqlDataAdapter(cmd).Fill(dt);
                return dt.Rows.Count > 0 ? dt.Rows[0] : null;
            }
        }
    }
}
