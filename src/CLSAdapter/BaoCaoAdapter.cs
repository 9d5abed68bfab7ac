/*
 * Reads a report's footer signature labels from a PostgreSQL config table and joins them into one
 * padded line. GetFooterBaocao fetches the labels through GetTable. SetFooterNgang and
 * SetFooterDung then use those labels when there are any, or else the defaults, and separate them
 * with runs of spaces sized from two different width budgets.
 */
using System;
using System.Linq;
using System.Data;

namespace HosPrinter.BangKe.CLSAdapter
{
    public class BaoCaoAdapter
    {
        public BaoCaoAdapter()
        {
        }

        /// <summary>
        /// Any non-empty pSelectString replaces the default query entirely, so pTable is then
        /// ignored; GetFooterBaocao relies on this by passing an empty table name.
        /// </summary>
        public virtual DataTable GetTable(string pTable, string pSelectString)
        {
            string sql = "SELECT * FROM " + pTable;
            if (pSelectString != "") sql = pSelectString;
            return OTH.ClsPostgres.CmdPgSQL.GetDataTable(sql);
        }

        public string[] GetFooterBaocao(string pMaBC)
        {
            string sql = "";

            // Single quotes in the report code are doubled before it is placed inside the SQL
            // literal, and ordering by stt keeps each label in a fixed position.
            sql = " select macotbc,giatri  from current.configbc  where mabc = '" + (pMaBC ?? "").Replace("'", "''") + "' order by stt  ";

            DataTable dt = GetTable("", sql);
            string[] result = new string[dt.Rows.Count];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // A null cell becomes an empty string, so the array holds exactly one entry per
                // returned row.
                result[i] = dt.Rows[i]["giatri"]?.ToString() ?? "";
            }

            return result;
        }

        public string SetFooterNgang(string[] pArrFooterBC, string[] pArrFooterDefault)
        {
            string[] arrFooterBC = pArrFooterBC;
            string[] arrFooterDefault = pArrFooterDefault;
            // Labels read from the database take priority whenever at least one was found.
            if (arrFooterBC.Length != 0)
            {
                arrFooterDefault = arrFooterBC;
            }

            int totalLengthChuKy = 0;
            string footer = "";

            foreach (string chuKy in arrFooterDefault)
            {
                totalLengthChuKy += chuKy.Length;
            }

            int totalLengthSpace = 0;
            if (arrFooterDefault.Length == 2)
            {
                totalLengthSpace = 500 - totalLengthChuKy;
            }
            else
            {
                totalLengthSpace = 300 - totalLengthChuKy;
            }
            // Example: two labels of 10 and 15 characters give 500 - 25 = 475, then 475 / 2 + 1 =
            // 238 spaces per gap, using integer division.
            int numSpace = totalLengthSpace / arrFooterDefault.Length + 1;

            for (int i = 0; i < arrFooterDefault.Length; i++)
            {
                if (footer == "")
                {
                    footer = arrFooterDefault[i] ?? "";
                }
                else
                {
                    // Padding a one-character string yields exactly numSpace characters.
                    footer += ' '.ToString().PadRight(numSpace, ' ') + arrFooterDefault[i];
                }
            }

            return footer;
        }

        public string SetFooterDung(string[] pArrFooterBC, string[] pArrFooterDefault)
        {
            string[] arrFooterBC = pArrFooterBC;
            string[] arrFooterDefault = pArrFooterDefault;
            if (arrFooterBC.Length != 0)
            {
                arrFooterDefault = arrFooterBC;
            }

            int totalLengthChuKy = 0;
            string footer = "";

            foreach (string chuKy in arrFooterDefault)
            {
                totalLengthChuKy += chuKy.Length;
            }

            // With two or fewer labels every gap is a fixed 150 spaces, and totalLengthSpace goes
            // unused.
            int totalLengthSpace = 150;
            if (arrFooterDefault.Length > 2)
            {
                totalLengthSpace = 200 - totalLengthChuKy;
            }
            int numSpace = 150;
            if (arrFooterDefault.Length > 2)
            {
                // Example: three labels totalling 30 characters give (200 - 30) / 3 = 56 spaces
                // per gap.
                numSpace = totalLengthSpace / arrFooterDefault.Length;
            }
            for (int i = 0; i < arrFooterDefault.Length; i++)
            {
                if (footer == "")
                {
                    footer = arrFooterDefault[i] ?? "";
                }
                else
                {
                    footer += ' '.ToString().PadRight(numSpace, ' ') + arrFooterDefault[i];
                }
            }
            return footer;
        }

    }
}
