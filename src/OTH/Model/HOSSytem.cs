using System;
using Npgsql;
using OTH.ClsPostgres;

namespace OTH.Model
{
    /// <summary>System parameters: table current.system (tents = key, giatri = value).</summary>
    public static class HOSSytem
    {
        /// <summary>Value of the parameter (key compared case-insensitively), "" when missing or NULL.</summary>
        public static string GetThamSo(string tenThamSo)
        {
            using (NpgsqlCommand cmd = new NpgsqlCommand("SELECT giatri FROM current.system WHERE upper(tents) = upper(@tents) LIMIT 1", CmdPgSQL.conn))
            {
                cmd.Parameters.AddWithValue("tents", NpgsqlTypes.NpgsqlDbType.Text, (object)tenThamSo ?? DBNull.Value);
                object value = cmd.ExecuteScalar();
                return value == null || value == DBNull.Value ? "" : value.ToString();
            }
        }
    }
}
