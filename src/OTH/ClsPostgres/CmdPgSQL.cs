using System;
using System.Configuration;
using System.Data;
using System.Globalization;
using Npgsql;

namespace OTH.ClsPostgres
{
    /// <summary>
    /// The PostgreSQL gateway: one shared connection, opened on first use, on which every command
    /// runs (callers also run their own commands and transactions on <see cref="conn"/>).
    /// </summary>
    public static class CmdPgSQL
    {
        private static NpgsqlConnection connection;

        /// <summary>Connection string of the shared connection: the "HosPrinter" entry of the config file.</summary>
        public static string ConnectionString
        {
            get { return ConfigurationManager.ConnectionStrings["HosPrinter"]?.ConnectionString; }
        }

        /// <summary>The shared connection, open whenever it is read.</summary>
        public static NpgsqlConnection conn
        {
            get
            {
                if (connection == null)
                    connection = new NpgsqlConnection(ConnectionString);
                if (connection.State == ConnectionState.Broken)
                    connection.Close();
                if (connection.State == ConnectionState.Closed)
                    connection.Open();
                return connection;
            }
        }

        /// <summary>Current date and time of the server (LOCALTIMESTAMP).</summary>
        public static DateTime DATESYS
        {
            get
            {
                using (NpgsqlCommand cmd = new NpgsqlCommand("SELECT LOCALTIMESTAMP", conn))
                {
                    return Convert.ToDateTime(cmd.ExecuteScalar());
                }
            }
        }

        /// <summary>Runs a query and returns its (first) result set.</summary>
        public static DataTable GetDataTable(string sql)
        {
            DataTable table = new DataTable();
            using (NpgsqlCommand cmd = new NpgsqlCommand(sql, conn))
            using (NpgsqlDataAdapter adapter = new NpgsqlDataAdapter(cmd))
            {
                adapter.Fill(table);
            }
            return table;
        }

        /// <summary>
        /// First column of the first row as text: null when there is no row or the value is NULL,
        /// booleans as "True"/"False", numbers in the invariant culture.
        /// </summary>
        public static string GetString(string sql)
        {
            object value;
            using (NpgsqlCommand cmd = new NpgsqlCommand(sql, conn))
            {
                value = cmd.ExecuteScalar();
            }
            if (value == null || value == DBNull.Value)
                return null;
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>First row of the query, or null when it returns none.</summary>
        public static DataRow getFirstRow(string sql)
        {
            DataTable table = GetDataTable(sql);
            return table.Rows.Count > 0 ? table.Rows[0] : null;
        }

        /// <summary>
        /// Runs a script of one or more ';'-separated statements, in the given transaction if any.
        /// An empty script does nothing.
        /// </summary>
        public static void ExecuteSQL(string sql, NpgsqlTransaction trans = null)
        {
            if (sql == null || sql.Replace(";", "").Trim().Length == 0)
                return;
            using (NpgsqlCommand cmd = new NpgsqlCommand(sql, conn, trans))
            {
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>Writes one row of the audit log (current.nhatky).</summary>
        public static void GhiNhatKy(string taiKhoan, string tenMay, string thaoTac, string soHD, string module, string noiDung, string khoCP)
        {
            string sql = "INSERT INTO current.nhatky (taikhoan, tenmay, thaotac, sohd, module, noidung, khocp) "
                       + "VALUES (@taikhoan, @tenmay, @thaotac, @sohd, @module, @noidung, @khocp)";
            using (NpgsqlCommand cmd = new NpgsqlCommand(sql, conn))
            {
                cmd.Parameters.AddWithValue("taikhoan", NpgsqlTypes.NpgsqlDbType.Text, (object)taiKhoan ?? DBNull.Value);
                cmd.Parameters.AddWithValue("tenmay", NpgsqlTypes.NpgsqlDbType.Text, (object)tenMay ?? DBNull.Value);
                cmd.Parameters.AddWithValue("thaotac", NpgsqlTypes.NpgsqlDbType.Text, (object)thaoTac ?? DBNull.Value);
                cmd.Parameters.AddWithValue("sohd", NpgsqlTypes.NpgsqlDbType.Text, (object)soHD ?? DBNull.Value);
                cmd.Parameters.AddWithValue("module", NpgsqlTypes.NpgsqlDbType.Text, (object)module ?? DBNull.Value);
                cmd.Parameters.AddWithValue("noidung", NpgsqlTypes.NpgsqlDbType.Text, (object)noiDung ?? DBNull.Value);
                cmd.Parameters.AddWithValue("khocp", NpgsqlTypes.NpgsqlDbType.Text, (object)khoCP ?? DBNull.Value);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The INSERT of one audit-log row as text (values as escaped literals), to be appended to a
        /// script.
        /// </summary>
        public static string GetSQLGhiNhatKy(string taiKhoan, string tenMay, string thaoTac, string soHD, string module, string noiDung, string khoCP)
        {
            return "INSERT INTO current.nhatky (taikhoan, tenmay, thaotac, sohd, module, noidung, khocp) VALUES ("
                 + CmdSQL.Literal(taiKhoan) + ", " + CmdSQL.Literal(tenMay) + ", " + CmdSQL.Literal(thaoTac) + ", "
                 + CmdSQL.Literal(soHD) + ", " + CmdSQL.Literal(module) + ", " + CmdSQL.Literal(noiDung) + ", "
                 + CmdSQL.Literal(khoCP) + ");";
        }
    }
}
