/*
 * Manages the menu permissions that staff accounts have for one store code and one application
 * module. The left grid lists the accounts from GetDsNV, and selecting one fills the right grid
 * with one row per menu entry and its xem and thaydoi flags. Those rows come from
 * current.configquyen, or from the MDI parent's explorer bar (Loai 0) or menu strips (any other
 * Loai) when nothing usable is stored. The Sua button unlocks the right grid and freezes the
 * account list. Luu then replaces the stored rows for that account, store and module with the
 * grid's rows, Bỏ qua reloads them from the database and Xóa deletes them. The four fields set in
 * the constructor scope every query.
 */
using ControlButton;
using Ctrl;
using Janus.Windows.Common;
using Janus.Windows.ExplorerBar;
using OTH;
using ClsPostgres = OTH.ClsPostgres;
using System;
using System.Data;
using System.Windows.Forms;
using OTH.ClsPostgres;
using OTH.Common;
using InheritableBoolean = Janus.Windows.GridEX.InheritableBoolean;

namespace HosPrinter.BangKe.Forms
{
    public partial class FrmPhanQuyen : Form
    {
        /// <summary>
        /// Passed to GetDsNV, where the value "13" switches the function filter to 'PHARMACY'.
        /// </summary>
        string strMadv = "";
        /// <summary>
        /// 0 builds the menu list from the explorer bar through GetMenuTitle; any other value uses
        /// the menu strips through GetMenuTitleNgang, and also keeps '01.Hệ thống' rows in Luu's
        /// delete.
        /// </summary>
        int Loai = 0;// 0: doc, 1: Ngang
        /// <summary>
        /// Used in GetDsNV's chucnang filter, upper-cased, whenever strMadv is not "13".
        /// </summary>
        string strChucNang = "";
        /// <summary>
        /// Every read, insert and delete on configquyen in this form filters or tags rows with this
        /// value as khocp.
        /// </summary>
        string strMaKhoCP = "";
        public FrmPhanQuyen(VisualStyle pStyle, string pMadv, string pMaKhoCP, int pLoai, string pChucNang)
        {
            InitializeComponent();
            CopyOnGrid.SetCopyOnGrid(this);
            // ColorSchemes[0] is the single scheme that InitializeComponent adds, so this must
            // come after that call.
            vsStyle.ColorSchemes[0].VisualStyle = pStyle;
            ctrlbtn.vsStyle.ColorSchemes[0].VisualStyle = pStyle;
            Loai = pLoai;
            strMadv = pMadv;
            strMaKhoCP = pMaKhoCP;
            strChucNang = pChucNang;
        }

        /// <summary>
        /// Returns distinct accounts with active status ('1') and a non-empty holot, leaving out
        /// the account 'admin' and any account whose group is marked admin. The account's group
        /// must hold at least one right on the chosen function. The ten column it returns is the
        /// one that txtFindTen filters on.
        /// </summary>
        DataTable GetDsNV(string pMadv)
        {
            string strSql = "";
            strSql = " select distinct b.taikhoan, c.manv, c.holot || ' ' || c.ten as hoten, c.ten," +
               "e.tendv " +
               "  from      current.psquyennhom a " +
               "  left join current.psndnhom    b on a.manhom   = b.manhom " +
               "  left join current.dmnhanvien  c on b.taikhoan = c.taikhoan " +
               "  left join current.dmnhomnd    d on b.manhom   = d.manhom " +
               "  left join current.dmdonvi     e on c.madv   = e.madv " +
               "  where coalesce(d.admin, false) = false " +
               "    and coalesce(c.trangthai,'0') = '1'" +
               "    and b.taikhoan != 'admin' and coalesce(c.holot,'') != ''" +
               "    and ( a.xem = true or a.nhap = true or a.xuat = true or a.xoa = true or a.chinh = true or a.admin = true ) ";

            // The chucnang filter depends on the pMadv argument, but the other branch reads the
            // strChucNang field and not a parameter.
            if(pMadv == "13")
            {
                strSql += "   and upper(chucnang) = 'PHARMACY' ";
            }
            else
            {
                strSql += "   and upper(chucnang) = " + strChucNang.ToUpper().toPgVAR() + " ";
            }

            strSql = strSql ?? "";
            return ClsPostgres.CmdPgSQL.GetDataTable(strSql);
        }

        /// <summary>
        /// Binding a new table also drops any name filter, because the new table's DefaultView
        /// starts with no RowFilter.
        /// </summary>
        void LoadData()
        {
            dgData.DataSource = GetDsNV(strMadv);
        }

        private void FrmPhanQuyen_Load(object sender, EventArgs e)
        {
            LoadData();
            // The rights grid stays read-only until Sua is pressed. With AutoCheck off, clicking
            // chkALL does not change its state, so its handler does not run.
            dgQuyen.RootTable.AllowEdit = InheritableBoolean.False;
            chkALL.AutoCheck = false;
        }

        /// <summary>
        /// The first query supplies the result's column layout: cap1, cap2, menutitle, xem,
        /// thaydoi, loc and stt. Rows built from the explorer bar are appended to it as the default
        /// list. The account's stored rows are returned instead when there are between 1 and 21 of
        /// them. This needs MdiParent to be set, since its controls are walked.
        /// </summary>
        DataTable GetMenuTitle(string pTaiKhoan)
        {
            string strSql = " select cap1, cap2, menutitle, case when xem = 1 then true else false end xem, " +
                "        case when thaydoi = 1 then true else false end thaydoi, " +
                "        0 as loc, stt " +
                "  from current.configquyen " +
                "  where taikhoan = ''";
            DataTable dt = ClsPostgres.CmdPgSQL.GetDataTable(strSql);
            Form frm = this.MdiParent;
            foreach (Control ctrl in frm.Controls)
            {
                if (ctrl.Name == "expMain")
                {
                    int dem = 1;
                    int demgroup = 1;
                    ExplorerBar expMain = (ExplorerBar)ctrl;
                    // Only groups 1 and 2 are read. demgroup still rises for a group with no
                    // visible items, so numbering follows the group's position.
                    for (int j = 1; j < 3; j++)
                    {
                        for (int i = 0; i < expMain.Groups[j].Items.Count; i++)
                        {
                            if (expMain.Groups[j].Items[i].Visible == true)
                            {
                                DataRow dr = dt.NewRow();
                                // If group 1 shows three items and group 2 shows two, the rows get
                                // cap1 "01.<group 1 text>" with stt 1–3 and "02.<group 2 text>"
                                // with stt 4–5. cap2 repeats cap1.
                                dr["cap1"] = demgroup.ToString().PadLeft(2, '0') + "." + expMain.Groups[j].Text;
                                dr["cap2"] = demgroup.ToString().PadLeft(2, '0') + "." + expMain.Groups[j].Text;
                                dr["menutitle"] = expMain.Groups[j].Items[i].Text;
                                dr["xem"] = false;
                                dr["thaydoi"] = 0;
                                dr["stt"] = dem;
                                dt.Rows.Add(dr);
                                dem++;
                            }
                        }
                        demgroup++;
                    }
                }
            }
            strSql = " select cap1, cap2, menutitle, case when xem = 1 then true else false end xem, " +
                "        case when thaydoi = 1 then true else false end thaydoi, " +
                "        xem + thaydoi as loc, stt " +
                "  from current.configquyen " +
                "  where taikhoan = " + pTaiKhoan.toPgVAR() + " " +
                "   and khocp    = " + strMaKhoCP.toPgVAR() + " " +
                "   and module   = " + Application.ProductName.toPgVAR() + " ";
            DataTable dtTam = ClsPostgres.CmdPgSQL.GetDataTable(strSql);
            // If nothing is stored, or more than 21 rows are, the built default is returned in
            // place of the stored rows.
            if (dtTam.Rows.Count == 0 || dtTam.Rows.Count > 21)
                return dt;
            return dtTam;
        }

        /// <summary>
        /// Walks the menu tree depth first. Only leaf items whose Name equals sItemName get Enabled
        /// set; an item that has a submenu is searched but never changed itself. Any exception is
        /// shown in a message box rather than thrown.
        /// </summary>
        void SetToolStripItems(ToolStripItemCollection dropDownItems, string sItemName, bool bEnable)
        {
            try
            {
                foreach (var item in dropDownItems)
                {
                    // This is an exact type match, so separators and any type derived from
                    // ToolStripMenuItem are skipped.
                    if (item.GetType().Equals(typeof(ToolStripMenuItem)))
                    {
                        ToolStripMenuItem ctm = (ToolStripMenuItem)item;

                        if (ctm.HasDropDownItems)
                        {
                            SetToolStripItems(ctm.DropDownItems, sItemName, bEnable);
                        }
                        else
                        {
                            if (ctm.Name == sItemName) ctm.Enabled = bEnable;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "SetToolStripItems", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Works like GetMenuTitle, but reads the menu strips named mnuMedicine and mnuSecondStore.
        /// Top items without sub-items are skipped, as are mnuTroGiup and mnuHeThong. Each sub-item
        /// that is available and has text becomes a row and is also stored for the account through
        /// addQuyen. Stored rows are then read without the '01.Hệ thống' group and ordered by stt.
        /// The built table is returned only when that read finds none.
        /// </summary>
        DataTable GetMenuTitleNgang(string pTaiKhoan)
        {
            string strSql = " select cap1, cap2, menutitle, case when xem = 1 then true else false end xem, " +
                "        case when thaydoi = 1 then true else false end thaydoi, " +
                "        0 as loc, stt " +
                "  from current.configquyen " +
                "  where taikhoan = '' order by stt ";
            DataTable dt = ClsPostgres.CmdPgSQL.GetDataTable(strSql);
            Form frm = this.MdiParent;
            // Both counters run across both strips, so numbering continues from mnuMedicine into
            // mnuSecondStore in the parent's control order.
            int dem = 1; int demgroup = 1;
            foreach (Control ctrl in frm.Controls)
            {
                if (ctrl.Name == "mnuMedicine" || ctrl.Name == "mnuSecondStore")
                {
                    MenuStrip mnu = (MenuStrip)ctrl;
                    for (int j = 0; j < mnu.Items.Count; j++)
                    {
                        ToolStripMenuItem tmnu1 = (ToolStripMenuItem)mnu.Items[j];
                        if (tmnu1.HasDropDownItems && tmnu1.Name != "mnuTroGiup" && tmnu1.HasDropDownItems && tmnu1.Name != "mnuHeThong")
                        {
                            for (int i = 0; i < tmnu1.DropDownItems.Count; i++)
                            {
                                string strText = tmnu1.DropDownItems[i].Text;
                                // Available reflects the item's own setting even while its menu is
                                // closed, whereas Visible would report false for items in a hidden
                                // dropdown.
                                if (strText != "" && tmnu1.DropDownItems[i].Available)
                                {
                                    DataRow dr = dt.NewRow();
                                    // The third top item that is included gets the prefix "03.",
                                    // whatever its index in the strip.
                                    string cap1 = demgroup.ToString().PadLeft(2, '0') + "." + mnu.Items[j].Text;
                                    dr["cap1"] = cap1;
                                    dr["cap2"] = demgroup.ToString().PadLeft(2, '0') + "." + mnu.Items[j].Text;
                                    string menutitle = tmnu1.DropDownItems[i].Text;
                                    dr["menutitle"] = menutitle;
                                    dr["xem"] = false;
                                    dr["thaydoi"] = 0;
                                    dr["stt"] = dem;
                                    dt.Rows.Add(dr);
                                    // Because missing items have just been inserted with zero
                                    // rights, the stored read below usually returns rows. New menu
                                    // entries therefore show up for existing accounts.
                                    addQuyen(cap1, menutitle, dem, pTaiKhoan);
                                    dem++;
                                }
                            }
                            demgroup++;
                        }
                    }
                }
            }
            strSql = " select cap1, cap2, menutitle, case when xem = 1 then true else false end xem, " +
                "        case when thaydoi = 1 then true else false end thaydoi, " +
                "        xem + thaydoi as loc, stt " +
                "  from current.configquyen " +
                "  where taikhoan = " + pTaiKhoan.toPgVAR() + " " +
                "   and khocp    = " + strMaKhoCP.toPgVAR() + " " +
                "   and cap1    != '01.Hệ thống' " +
                "   and module   = " + Application.ProductName.toPgVAR() + " ORDER BY stt ";
            DataTable dtTam = ClsPostgres.CmdPgSQL.GetDataTable(strSql);
            if (dtTam.Rows.Count == 0)
                return dt;
            return dtTam;
        }

        /// <summary>
        /// Existence is checked on taikhoan, cap1, menutitle, khocp and module. New rows start with
        /// xem and thaydoi at 0. A database error is shown rather than rethrown, so the caller's
        /// loop goes on.
        /// </summary>
        void addQuyen(string cap1, string menutitle, int stt, string taikhoan)
        {
            string strSql = " SELECT EXISTS ";
                strSql += "   ( ";
                strSql +=     "       SELECT * ";
                strSql +=     "       FROM current.configquyen " ;
                strSql +=$"       WHERE \ttaikhoan = {taikhoan.toPgVAR()} AND ";
                strSql +=$"                 cap1 = {cap1.toPgVAR()} AND ";
                strSql +=$"                 menutitle = {menutitle.toPgVAR()} AND ";
                strSql +=$"                 khocp = {strMaKhoCP.toPgVAR()} AND ";
                strSql +=$"                 module = {Application.ProductName.toPgVAR()} ";
                strSql += "   ) ";
            try
            {  
                if (!CmdPgSQL.GetString(strSql).toBool())
                {
                    strSql = " insert into current.configquyen";
                    strSql += "(taikhoan, menutitle, xem, thaydoi, khocp, module, cap1, stt) ";
                    strSql += " values ";
                    strSql += $"({taikhoan.toPgVAR()}, {menutitle.toPgVAR()}, 0, 0, {strMaKhoCP.toPgVAR()}, {Application.ProductName.toPgVAR()}, {cap1.toPgVAR()}, {stt}) ";
                    CmdPgSQL.ExecuteSQL(strSql, null);
                }
            }
            catch (Exception ex)
            {
                XMsgBox.Error("Lỗi thao tác dữ liệu", ex, this);
            }
        }

        private void dgData_SelectionChanged(object sender, EventArgs e)
        {
            // With no row selected, the account becomes "", and the menu list is still built for
            // it.
            if (Loai == 0)
                dgQuyen.DataSource = GetMenuTitle((dgData.GetValue("taikhoan"))?.ToString() ?? "");
            else
                dgQuyen.DataSource = GetMenuTitleNgang((dgData.GetValue("taikhoan"))?.ToString() ?? "");
        }

        private void ctrlbtn_ButtonEvtSua_click(object sender, EventArgs e)
        {
            // Edit mode locks the account grid and the search box. The taikhoan that Luu reads
            // from dgData then stays the account whose rights are being edited.
            ctrlbtn.ButtonState = CtrlBtnStateEnum.Edit;
            dgData.Enabled = false;
            pnlTimKiem.Enabled = false;
            chkALL.AutoCheck = true;
            dgQuyen.RootTable.AllowEdit = InheritableBoolean.True;
        }

        private void ctrlbtn_ButtonEvtLuu_click(object sender, EventArgs e)
        {
            // This commits the cell being edited into the bound DataTable before its rows are
            // read.
            dgQuyen.UpdateData();
            try
            {
                string strSql = "";
                // The whole set for this account, store and module is replaced. The delete comes
                // first, then one insert per grid row, all sent in one call. The menu strips' list
                // leaves out the '01.Hệ thống' rows, so those are kept.
                strSql += " DELETE FROM current.configquyen ";
                strSql += $" WHERE taikhoan = {dgData.GetValue("taikhoan").toPgVAR()} ";
                strSql += $"     AND khocp = {strMaKhoCP.toPgVAR()} ";
                strSql += $"     AND module = {Application.ProductName.toPgVAR()} ";
                // For Loai 0 every stored row of the account is deleted; only the menu-strip mode
                // keeps '01.Hệ thống'.
                if (Loai != 0) strSql += "     AND cap1 != '01.Hệ thống' ";
                strSql += ";";

                DataTable dtQuyen = (DataTable)dgQuyen.DataSource;
                foreach (DataRow dr in dtQuyen.Rows)
                {
                    int xem = 0;
                    // Boolean grid values are stored as 1 or 0 in xem and thaydoi.
                    if (Convert.ToBoolean(dr["xem"])) xem = 1;

                    int thaydoi = 0;
                    if (Convert.ToBoolean(dr["thaydoi"])) thaydoi = 1;

                    strSql = strSql ?? "";
                    strSql += " insert into current.configquyen(taikhoan, menutitle, xem, thaydoi, khocp, module, cap1, stt) ";
                    strSql += $" values ({dgData.GetValue("taikhoan").toPgVAR()}, {dr["menutitle"].toPgVAR()}, {xem}, {thaydoi}, " +
                        $"{strMaKhoCP.toPgVAR()}, {Application.ProductName.toPgVAR()}, {dr["cap1"].toPgVAR()}, {dr["stt"].toDecimal()}); ";
                }
                // The delete and all inserts go in one call. If it throws, the error is shown, and
                // the form below still leaves edit mode.
                CmdPgSQL.ExecuteSQL(strSql, null);
            }
            catch (Exception exp)
            {
                XMsgBox.Error("Lỗi thao tác dữ liệu.", exp, this);
            }

            ctrlbtn.ButtonState = CtrlBtnStateEnum.None;
            dgData.Enabled = true;
            pnlTimKiem.Enabled = true;
            chkALL.AutoCheck = true;
            dgQuyen.RootTable.AllowEdit = InheritableBoolean.False;
        }

        private void ctrlbtn_ButtonEvtBoqua_click(object sender, EventArgs e)
        {
            // Edits are discarded by rebuilding the grid from the database for the still-selected
            // account.
            ctrlbtn.ButtonState = CtrlBtnStateEnum.Normal;
            dgData.Enabled = true;
            pnlTimKiem.Enabled = true;
            if (Loai == 0)
                dgQuyen.DataSource = GetMenuTitle((dgData.GetValue("taikhoan"))?.ToString() ?? "");
            else
                dgQuyen.DataSource = GetMenuTitleNgang((dgData.GetValue("taikhoan"))?.ToString() ?? "");
            dgQuyen.RootTable.AllowEdit = InheritableBoolean.False;
        }

        private void ctrlbtn_ButtonEvtThoat_click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void txtFindTen_TextChanged(object sender, EventArgs e)
        {
            DataTable dtNhanVien = (DataTable)dgData.DataSource;
            // Prefix match on ten. Typing "Lan" gives " ten like 'Lan%'". Quotes are stripped and
            // the pattern characters * % [ ] bracketed so the filter expression stays valid.
            dtNhanVien.DefaultView.RowFilter = " ten like '"
                                        + System.Text.RegularExpressions.Regex.Replace(txtFindTen.Text.Trim().Replace("'", ""), @"[\*%\[\]]", "[$0]")
                                        + "%'";
        }

        private void txtFindTaiKhoan_TextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// When the list is empty, for example because the name filter matches nothing, the rights
        /// grid is cleared and Sua is disabled.
        /// </summary>
        private void dgData_RowCountChanged(object sender, EventArgs e)
        {
            if (dgData.RowCount == 0)
            {
                dgQuyen.DataSource = null;
                ctrlbtn.btnSua.Enabled = false;
            }
            else
            {
                ctrlbtn.btnSua.Enabled = true;
            }
        }

        /// <summary>
        /// LoadData reads only the fields set in the constructor, so the list does not depend on
        /// which option is checked.
        /// </summary>
        private void rdoTheoKhoa_CheckedChanged(object sender, EventArgs e)
        {
            LoadData();
        }

        private void rdoALL_CheckedChanged(object sender, EventArgs e)
        {
            LoadData();
        }

        /// <summary>
        /// Only xem is set, to the box's new state, on every row; thaydoi is left as it was. The
        /// values go straight into the bound table and reach the database only through Luu.
        /// </summary>
        private void chkALL_CheckedChanged(object sender, EventArgs e)
        {
            DataTable dtQuyen = (DataTable)dgQuyen.DataSource;
            foreach (DataRow dr in dtQuyen.Rows)
            {
                dr["xem"] = chkALL.Checked;
            }
        }

        private void ctrlbtn_ButtonEvtXoa_click(object sender, EventArgs e)
        {
            // After confirmation, every stored row for the selected account, store and module is
            // deleted except the '01.Hệ thống' group. The grid is not reloaded here, so it shows
            // the old rights until the selection changes.
            if (!MsgBoxAdv.Confirm("Anh (Chị) có chắc chắn muốn xóa phân quyền?"))
                return;

            string taiKhoan = (dgData.GetValue("taikhoan"))?.ToString() ?? "";
            string strSql = " delete from current.configquyen " +
                "  where taikhoan = " + taiKhoan.toPgVAR() + " " +
                "   and khocp    = " + strMaKhoCP.toPgVAR() + " " +
                "   and cap1    != '01.Hệ thống' " +
                "   and module   = " + Application.ProductName.toPgVAR() + " ";
            ClsPostgres.CmdPgSQL.ExecuteSQL(strSql, null);
        }
    }
}
