using System.Data;
using System.Windows.Forms;

namespace OTH.Forms.SelectItem
{
    /// <summary>
    /// Builds pick-list dialogs over the rows of a query.
    /// </summary>
    public static class ClsSelectItem
    {
        /// <summary>
        /// Creates, without showing it, a pick-list dialog over the rows of the query.
        /// </summary>
        public static XFrmSelectDataRow newFormSelect(string sql, string title, Form owner, string[] columnCaptions)
        {
            DataTable table = OTH.ClsPostgres.CmdPgSQL.GetDataTable(sql);
            XFrmSelectDataRow form = new XFrmSelectDataRow(table, title, columnCaptions);
            form.Owner = owner;
            return form;
        }

        /// <summary>
        /// Shows a pick-list dialog over the rows of the query and returns the chosen row, or
        /// null when cancelled.
        /// </summary>
        public static DataRow ShowDialog(string sql, string title, Form owner, string[] columnCaptions)
        {
            using (XFrmSelectDataRow form = newFormSelect(sql, title, owner, columnCaptions))
            {
                return form.ShowDialog(owner) == DialogResult.OK ? form.objSELECT : null;
            }
        }
    }
}
