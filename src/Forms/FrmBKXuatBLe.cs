/*
 * Builds and prints the retail-sale listing for one accounting month, in two views: per invoice
 * and per product. The constructor only stores the period, unit, working store and names;
 * FrmBKXuatBLe_Load then fills the pickers and sets LoadFormFinish, which gates the change
 * handlers that re-run the view action. Every filter change ends in ButtonClick's "btnXem" case,
 * which builds SQL through GetHDBanLe or GetSPBanLe for the selected tab only. The shared fields
 * strDsKhoCP and strTenKhoBaoCao carry the chosen store list and its display name into both the
 * queries and the printed report parameters.
 */
#region Using
using System;
using System.Data;
using System.Windows.Forms;
using OTH.Entity;
using OTH.ClsPostgres;
using OTH.Common;
using OTH.Model;
using OTH.Adapter.Common;
using Janus.Windows.GridEX;
using Janus.Windows.GridEX.EditControls;
using Janus.Windows.UI.Tab;
using Status;
using HosPrinter.BangKe.Reports;
#endregion

namespace HosPrinter.BangKe.Forms
{
    /// <summary>
    /// Lớp quản lý báo cáo bảng kê xuất bán lẻ
    /// </summary>
    public partial class FrmBKXuatBLe : Form
    {
        #region Khai báo biến

        /// <summary>
        /// Progress window, recreated on load and before each print and closed when the step ends
        /// or fails.
        /// </summary>
        ClsStatus StatusWindow;
        /// <summary>
        /// strMaKhoCP is the working store code passed in; it is used whenever no store list has
        /// been chosen.
        /// </summary>
        private string strMaKhoCP = "", strTenSoYTe = "", strTenBV = "";
        private string strThang = "", strNam = "";
        private string strMadvCP = "", strTendvCP = "";
        /// <summary>
        /// Selects which group of stores GetDsKhoCP lists: 0 gives khoaduoc 2, any other value
        /// gives khoaduoc 1.
        /// </summary>
        private int Loai = 0;
        /// <summary>
        /// Stays false until Load has finished, so handlers fired while Load sets values do not
        /// query early.
        /// </summary>
        private bool LoadFormFinish = false;
        /// <summary>
        /// Quoted, comma-separated store codes placed directly inside the SQL IN (...) clause, for
        /// example 'K1' or a list from FrmChonKhoBaoCao.
        /// </summary>
        private string strDsKhoCP = "";
        /// <summary>
        /// Store name printed after "Kho CP :" in the ngayin report parameter.
        /// </summary>
        private string strTenKhoBaoCao = "";
        /// <summary>
        /// Print windows are cached per tab and reused until disposed, so repeated prints refresh
        /// one window instead of opening new ones.
        /// </summary>
        FrmPrintReport objFrmPrintSP;
        FrmPrintReport objFrmPrintHD;
        #endregion

        #region Hàm dựng
        /// <summary>
        /// Working date; it seeds both date pickers and is the reset value when whole-month mode is
        /// turned off.
        /// </summary>
        DateTime NgayLV = DateTime.MinValue;

        /// <summary>
        /// Lớp quản lý báo cáo bảng kê xuất bán lẻ
        /// </summary>
        public FrmBKXuatBLe(Janus.Windows.Common.VisualStyleManager visualStyleManager,
                            int pLoai,
                            DateTime pNgayLV,
                            string pThangKT, string pNamKT,
                            string pMadvCP, string pTendvCP, string pMaKhoCP, string pTenSYT, string pTenBV)
        {
            // Must run first: the styling and grid-copy helpers below act on the controls it
            // creates.
            InitializeComponent();
            ClsCommon.visualStyle(this, visualStyleManager);
            Ctrl.CopyOnGrid.SetCopyOnGrid(this);
            // Only stores the arguments; no database work happens until the Load event.
            Loai = pLoai;
            NgayLV = pNgayLV;
            strThang = pThangKT;
            strNam = pNamKT;
            strTenSoYTe = pTenSYT;
            strTenBV = pTenBV;
            strMadvCP = pMadvCP;
            strTendvCP = pTendvCP;
            strMaKhoCP = pMaKhoCP;
        }
        #endregion

        #region Procedure

        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted SQL literal; null becomes an
        /// empty string. Example: a'b becomes a''b.
        /// </summary>
        private static string SqlText(string pValue)
        {
            return (pValue ?? "").Replace("'", "''");
        }

        /// <summary>
        /// Called with !chkTatCa.Checked, so the pickers are usable only when a custom range, not
        /// the whole month, is wanted.
        /// </summary>
        private void SetStatusCalendar(bool pStatus)
        {
            ClsCommon.setAttrControl(this.cboTuNgay, pStatus);
            ClsCommon.setAttrControl(this.cboDenNgay, pStatus);
        }

        /// <summary>
        /// Lấy danh sách nhân viên
        /// </summary>
        private DataTable GetDsNhanVien()
        {
            // The first row, empty taikhoan shown as 'Tất cả', means "all users"; the queries skip
            // the userin filter when the chosen value is empty. Ordering by taikhoan puts the
            // empty key first.
            string sSQL = @"  select '' as taikhoan,'Tất cả' as hoten " +
                           " union " +
                           " select taikhoan,holot || ' ' || ten as hoten " +
                           " from current.dmnhanvien " +
                           " where madv = '" + SqlText(strMadvCP) + "' " +
                           "   or taikhoan = 'admin' " +
                           " order by taikhoan ";

            return CmdPgSQL.GetDataTable(sSQL);
        }
        /// <summary>
        /// Lấy danh sách loại kho
        /// </summary>
        public DataTable GetDsLoaiKhoql()
        {
            // Same pattern: an empty kho row means no product-store filter in
            // mcboLoaiKho_ValueChanged.
            string sSQL = " select '' as kho, 'Tất cả' as diengiai  " +
                          " union  " +
                          " select kho, diengiai  " +
                          " from  current.dmloaikhoql " +
                          " order by kho ";

            return CmdPgSQL.GetDataTable(sSQL);
        }
        /// <summary>
        /// Lấy danh sách kho CP
        /// </summary>
        public DataTable GetDsKhoCP()
        {
            // Maps Loai to the khoaduoc value: Loai 0 gives 2, anything else gives 1.
            int iKhoaduoc = 1;
            if (Loai == 0) iKhoaduoc = 2;
            else iKhoaduoc = 1;

            // Returns the stores as kho/diengiai, matching the ValueMember and DisplayMember set
            // on mcboKhoCP.
            string sSQL = " select khocp as kho, diengiai " +
                          " from  current.dmkhocp " +
                          " where khoaduoc = " + iKhoaduoc.ToString();

            return CmdPgSQL.GetDataTable(sSQL);
        }

        /// <summary>
        /// Order matters: ranges before values so the pickers accept NgayLV, data sources before
        /// values, and LoadFormFinish only near the end.
        /// </summary>
        private void FrmBKXuatBLe_Load(object sender, System.EventArgs e)
        {
            try
            {
                // Starts in custom-range mode, so the pickers open on the working date, not the
                // whole month.
                chkTatCa.Checked = false;
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                this.StatusWindow = new ClsStatus();

                /// thời gian
                DateTime[] dtime = ClsCommon.GetSandEofMonth(strThang, strNam, this.NgayLV);
                // Element 0 and element 1 bound both pickers; the same pair is used as the
                // whole-month range in chkTatCa_CheckedChanged.
                this.cboTuNgay.MinDate = dtime[0];
                this.cboTuNgay.MaxDate = dtime[1];
                this.cboDenNgay.MinDate = dtime[0];
                this.cboDenNgay.MaxDate = dtime[1];
                /// gán giá trị ngày cũ và mới
                this.cboTuNgay.Value = this.NgayLV;
                this.cboDenNgay.Value = this.NgayLV;
                // Empty value selects the 'Tất cả' row, so no user filter applies at first.
                this.mcboTheoNV.DataSource = this.GetDsNhanVien();
                this.mcboTheoNV.Value = "";
                // Invoice tab is the starting view; the tab handler ignores this change because
                // LoadFormFinish is still false.
                this.tabThongKe.SelectedTab = tabTheoHD;
                this.SetStatusCalendar(!chkTatCa.Checked);

                this.mcboLoaiKho.DataSource = this.GetDsLoaiKhoql();
                this.mcboLoaiKho.Value = "";

                // With more than one store the user may pick one; with zero or one the combo is
                // disabled, strDsKhoCP stays empty and the working store code is used.
                DataTable dtCP = this.GetDsKhoCP();
                if (dtCP.Rows.Count > 1)
                {
                    this.mcboKhoCP.DataSource = this.GetDsKhoCP();
                    this.mcboKhoCP.Value = strMaKhoCP;
                }
                else
                {
                    this.mcboKhoCP.Enabled = false;
                }

                // Called directly to set the print button state from the still-empty invoice grid,
                // which disables it.
                this.dgHD_RowCountChanged(dgHD, e);

                /// set button 
                this.CancelButton = this.ctrlbtn.btnThoat;
                // Puts focus on the view button, so Enter runs the query.
                this.ctrlbtn.btnXem.Select();
                this.LoadFormFinish = true;
                this.StatusWindow.Close();
                this.Cursor = System.Windows.Forms.Cursors.Default;
                // Syncs the pickers' display format with the checkbox's starting state.
                chkTheoGio_CheckedChanged(chkTheoGio, e);
                // The ptbanle and thanhtientang columns are shown in both grids only when the
                // system parameter mabvbh equals this one code; otherwise they stay hidden.
                bool isHienPtBanLe = HOSSytem.GetThamSo("mabvbh") == "93102";
                dgHD.RootTable.Columns["ptbanle"].Visible = isHienPtBanLe;
                dgHD.RootTable.Columns["thanhtientang"].Visible = isHienPtBanLe;
                dgSP.RootTable.Columns["ptbanle"].Visible = isHienPtBanLe;
                dgSP.RootTable.Columns["thanhtientang"].Visible = isHienPtBanLe;
                // The utility-goods selector, whose choice feeds the product grid's row filter, is
                // shown only when this flag is set.
                cktienIchHangHoa.Visible = HisPrivateCode.MabvIsKhoTienIch;
            }
            catch (Exception exp)
            {
                // Closes the progress window so a failed load does not leave it open, then reports
                // the error.
                this.StatusWindow.Close();
                ClsCommon.CatchException(exp);
            }
        }
        /// <summary>
        /// Switches between whole month and the working date, then re-runs the view at once.
        /// </summary>
        private void chkTatCa_CheckedChanged(object sender, System.EventArgs e)
        {
            SetStatusCalendar(!chkTatCa.Checked);
            /// gán giá trị ngày cũ và mới
            if (chkTatCa.Checked)
            {
                // Whole month: fills the pickers with the period bounds for display; the queries
                // themselves ignore dates in this mode.
                DateTime[] dtime = ClsCommon.GetSandEofMonth(strThang, strNam, this.NgayLV);
                this.cboTuNgay.Value = dtime[0];
                this.cboDenNgay.Value = dtime[1];
            }
            else
            {
                // Back to custom range: both pickers return to the single working date.
                this.cboTuNgay.Value = this.NgayLV;
                this.cboDenNgay.Value = this.NgayLV;
            }

            this.ButtonClick(this.ctrlbtn.btnXem, e);
        }
        /// <summary>
        /// lấy hóa đơn có điều kiện
        /// </summary>
        /// <param name="pTatca">true: tất cả</param>
        /// <param name="pTaiKhoan">tai khoan</param>
        /// <returns></returns>
        private DataTable GetHDBanLe(bool pTatca, string pTaiKhoan, string pDsKhoCP)
        {
            // One row per invoice header: outpatient (noitru null or 0), type xbl, not deleted, in
            // the accounting month and year and in the listed stores. tuoibn joins age and unit:
            // tuoibl 3 with dvttuoibl 2 gives "3 Tháng", and dvttuoibl 1 adds no unit. A blank
            // doctor name shows as 'Bán lẻ'.
            string sSQL = " SELECT ps.sohd, to_char(ps.ngayhd, 'dd/MM/yyyy') as ngayhd, "
                  + "        case when ps.loaixn = 'xbl' "
                  + "        then 'Xuất bán lẻ' "
                  + "        end as loaixn, "
                  + "        ps.thanhtien, "
                  + "        CASE WHEN current.isnull(ps.noitru,0) = 0 THEN '' ELSE 'x' END as noitru , "
                  + "        ps.tuoibl,  "
                  + "        case when ps.dvttuoibl = 1 then '' "
                  + "             when ps.dvttuoibl = 2 then 'Tháng' "
                  + "             when ps.dvttuoibl = 3 then 'Ngày' "
                  + "        end as dvttuoibl, "
                  + "       ps.tuoibl || ' ' || "
                  + "        case when ps.dvttuoibl = 1 then '' "
                  + "             when ps.dvttuoibl = 2 then 'Tháng' "
                  + "             when ps.dvttuoibl = 3 then 'Ngày' "
                  + "        end as tuoibn, "
                  + "        makh,tenkhbl as noidung,diachibl as diachi, "
                  + "        case when coalesce(tenbsbl,'') = '' or trim(tenbsbl) = '' then 'Bán lẻ' "
                      + "             else tenbsbl end as  tenbsbl, ps.ptbanle "
                    + " FROM current.chungtu ps "
                    + " WHERE coalesce(ps.noitru,0)  = 0 "
                      + "   AND ps.loaixn  = 'xbl' "
                      + "   AND ps.xoa     = 0 "
                      + "   AND ps.thangkt = '" + SqlText(strThang) + "' "
                      + "   AND ps.namkt   = '" + SqlText(strNam) + "' "
                      + "   AND ps.khole   IN (" + pDsKhoCP + ")";
            // Whole-month mode adds no date condition, so the month and year conditions alone
            // bound the result.
            if (!pTatca)
            {
                // By time: compares the full giolap timestamp with the picker values, so rows with
                // no giolap drop out.
                if (chkTheoGio.Checked)
                {
                    sSQL += ClsExtensionMethods.toVFormat("   AND (ps.giolap:: timestamp) >= {0} ", new object[] { ClsExtensionMethods.toPgCompareTimeStamp(cboTuNgay.Value) });
                    sSQL += ClsExtensionMethods.toVFormat("   AND (ps.giolap:: timestamp) <= {0} ", new object[] { ClsExtensionMethods.toPgCompareTimeStamp(cboDenNgay.Value) });
                }
                else
                {
                    // By day: compares dates only, using ngayhd when giolap is null, so both end
                    // days are included.
                    sSQL += ClsExtensionMethods.toVFormat("   AND (CASE WHEN ps.giolap IS NULL THEN ps.ngayhd::date ELSE ps.giolap::date END) >= {0} ", new object[] { ClsExtensionMethods.toPgCompareDate(cboTuNgay.Value) });
                    sSQL += ClsExtensionMethods.toVFormat("   AND (CASE WHEN ps.giolap IS NULL THEN ps.ngayhd::date ELSE ps.giolap::date END) <= {0} ", new object[] { ClsExtensionMethods.toPgCompareDate(cboDenNgay.Value) });
                }
            }
            // Empty account means all users; otherwise only invoices created by that userin.
            if (pTaiKhoan != "")
            {
                sSQL += " AND ps.userin = '" + SqlText(pTaiKhoan) + "'";
            }
            sSQL += " order by ps.makh ";

            DataTable dt = CmdPgSQL.GetDataTable(sSQL);
            // Adds a computed column: thanhtien raised by ptbanle percent. Example: thanhtien
            // 200000 with ptbanle 5 gives 200000 + 200000*0.01*5 = 210000. Skipped when the query
            // returns no table or no columns.
            if (dt != null && dt.Columns.Count > 0) dt.Columns.Add("thanhtientang", typeof(decimal), "[thanhtien] + ([thanhtien]*0.01*[ptbanle])");
            return dt;
        }

        /// <summary>
        /// lấy sản phẩm bán lẻ có điều kiện
        /// </summary>
        /// <param name="pTatca">true: tất cả</param>
        /// <param name="pTaiKhoan">tai khoan</param>
        /// <returns></returns>
        private DataTable GetSPBanLe(bool pTatca, string pTaiKhoan, string pDsKhoCP)
        {
            // Sums line items from pshdxn per product, store, sale price, doctor, ptbanle and
            // tienich, so one product sold at two prices gives two rows. gianhap is the sale price
            // under another name; tenloaikho reads like "[K1] store description"; tienich is 0
            // when missing, which the utility filter relies on.
            string sSQL = " SELECT b.kho,ps.mahh,b.tenhh,b.dvt, "
                   + "        case when ps.loaixn = 'xbl' "
                   + "        then 'Xuất bán lẻ' "
                   + "        end as loaixn, "
                   + "       ps.giaban as gianhap, ps.giaban, '['||b.kho||'] '|| c.diengiai as tenloaikho, "
                   + "        case when coalesce(tenbsbl,'') = '' or trim(tenbsbl) = '' then 'BS.Bán lẻ' "
                        + "             else tenbsbl end as  hoten, "
                   + "        sum(ps.soluong) as soluong, sum(ps.thanhtien) as thanhtien, ps.ptbanle, "
                   + "        COALESCE(b.tienich,0) as tienich"
               + " FROM "
               + "     current.pshdxn      ps "
               + " LEFT JOIN current.chungtu     ct on ps.sohd = ct.sohd and ct.xoa  = 0 "
                    + "            and ct.loaixn = 'xbl' AND ct.thangkt = '" + SqlText(strThang) + "' AND ct.namkt   = '" + SqlText(strNam) + "' "
               + " LEFT JOIN current.dmthuoc     b  on ps.mahh = b.mahh "
               + " LEFT JOIN current.dmloaikhoql c  on b.kho   = c.kho "
               + " WHERE coalesce(ps.noitru,0)  = 0"
                      + " AND ps.loaixn  = 'xbl' "
                      + " AND ps.xoa     = 0 "
                      + " AND ps.thangkt = '" + SqlText(strThang) + "' "
                      + " AND ps.namkt   = '" + SqlText(strNam) + "' "
                      + "   AND ps.khole   IN (" + pDsKhoCP + ") ";

            // Same date rules as GetHDBanLe, applied to the line items' own giolap and ngayhd.
            if (!pTatca)
            {
                if (chkTheoGio.Checked)
                {
                    sSQL += ClsExtensionMethods.toVFormat("   AND (ps.giolap:: timestamp) >= {0}", new object[] { ClsExtensionMethods.toPgCompareTimeStamp(cboTuNgay.Value) });
                    sSQL += ClsExtensionMethods.toVFormat("   AND (ps.giolap:: timestamp) <= {0}", new object[] { ClsExtensionMethods.toPgCompareTimeStamp(cboDenNgay.Value) });
                }
                else
                {
                    sSQL += ClsExtensionMethods.toVFormat("   AND (CASE WHEN ps.giolap IS NULL THEN ps.ngayhd::date ELSE ps.giolap:: date END) >= {0}", new object[] { ClsExtensionMethods.toPgCompareDate(cboTuNgay.Value) });
                    sSQL += ClsExtensionMethods.toVFormat("   AND (CASE WHEN ps.giolap IS NULL THEN ps.ngayhd::date ELSE ps.giolap:: date END) <= {0}", new object[] { ClsExtensionMethods.toPgCompareDate(cboDenNgay.Value) });
                }
            }
            if (pTaiKhoan != "")
            {
                sSQL += " AND ps.userin = '" + SqlText(pTaiKhoan) + "'";
            }
            // Every non-aggregated output column must appear here, or PostgreSQL rejects the
            // query.
            sSQL += " group by b.kho,ps.mahh,b.tenhh,b.dvt,ps.loaixn,ps.giaban,b.kho,c.diengiai,tenbsbl, ps.ptbanle,b.tienich ";
            sSQL += " order by b.tenhh ";

            DataTable dt = CmdPgSQL.GetDataTable(sSQL);
            // Same computed raised amount as the invoice view, now over the summed thanhtien of
            // each group.
            if (dt != null && dt.Columns.Count > 0) dt.Columns.Add("thanhtientang", typeof(decimal), "[thanhtien] + ([thanhtien]*0.01*[ptbanle])");
            return dt;
        }
        #endregion

        #region Action

        /// <summary>
        /// Shared handler for the view, print and close buttons; other handlers call it with
        /// ctrlbtn.btnXem to force a refresh.
        /// </summary>
        private void ButtonClick(object sender, EventArgs e)
        {
            try
            {
                // Dispatches on the sender's Name, read by reflection, so the button names must
                // stay btnXem, btnInan and btnThoat.
                switch (sender.GetType().GetProperty("Name").GetValue(sender, null)?.ToString() ?? "")
                {
                    case "btnXem":
                        this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                        // Both grids are cleared, but only the selected tab is reloaded; the other
                        // stays empty until its tab is chosen.
                        this.dgHD.DataSource = null;
                        this.dgSP.DataSource = null;
                        if (!this.chkTatCa.Checked)
                        {
                            // Rejects a reversed range after the grids were cleared, so the user
                            // sees empty grids and the warning.
                            if (this.cboTuNgay.Value > this.cboDenNgay.Value)
                            {
                                this.Cursor = System.Windows.Forms.Cursors.Default;
                                MsgBoxAdv.Warning("Từ ngày không thể lớn hơn đến ngày được.");
                                this.cboTuNgay.Focus();
                                this.Cursor = System.Windows.Forms.Cursors.Default;
                                return;
                            }
                        }

                        // With no store chosen, the working store code alone is used; once set,
                        // strDsKhoCP keeps its value across refreshes.
                        if (strDsKhoCP == "") strDsKhoCP = @"'" + strMaKhoCP + "'";

                        if (this.tabThongKe.SelectedTab == this.tabTheoSP)
                        {
                            // Loads the product view, then filters its DefaultView by the selected
                            // utility choice and collapses the groups.
                            dgSP.DataSource = GetSPBanLe(chkTatCa.Checked, this.mcboTheoNV.Value?.ToString() ?? "", strDsKhoCP);
                            ((DataTable)dgSP.DataSource).DefaultView.RowFilter = OTH.Adapter.HosPrinter.ClsFilter.FilterTienich(cktienIchHangHoa.TienIchChon);
                            this.dgSP.CollapseGroups();
                        }
                        if (this.tabThongKe.SelectedTab == this.tabTheoHD)
                        {
                            // Invoice view gets no utility filter; only the product grid has a
                            // tienich column.
                            dgHD.DataSource = GetHDBanLe(chkTatCa.Checked, this.mcboTheoNV.Value?.ToString() ?? "", strDsKhoCP);
                            this.dgHD.CollapseGroups();
                        }
                        this.Cursor = System.Windows.Forms.Cursors.Default;
                        break;
                    // Prints the selected tab's grid into a report window; the print button is
                    // enabled only while a grid has rows.
                    case "btnInan":
                        if (this.tabThongKe.SelectedTab == this.tabTheoSP)
                        {
                            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                            this.StatusWindow = new ClsStatus(LoaiBaoCao.BaoCao);
                            // Creates the product report window only if none exists or the last
                            // one was closed.
                            if (objFrmPrintSP == null || objFrmPrintSP.IsDisposed)
                            {
                                objFrmPrintSP = new FrmPrintReport("bk.xblsp", strTendvCP, strTenSoYTe, strTenBV);
                            }
                            objFrmPrintSP.MdiParent = this.MdiParent;
                            string sKy = "";
                            // Period caption: the month and year in whole-month mode, otherwise
                            // the picker texts, whose format follows chkTheoGio.
                            if (this.chkTatCa.Checked)
                                sKy = "Tháng " + strThang + " năm " + strNam;
                            else
                                sKy = "Từ ngày " + cboTuNgay.Text + " đến ngày " + cboDenNgay.Text;

                            // When one user is selected, the caption is wrapped and followed by
                            // that user's full name from txtHoten.
                            if ((this.mcboTheoNV.Value?.ToString() ?? "") != "")
                            {
                                //NVien tạo HĐ: userin
                                sKy = "(" + sKy + "). Nhân viên : " + this.txtHoten.Text;
                            }
                            // Cleared first, since the cached window keeps the parameters from its
                            // last print.
                            objFrmPrintSP.ValuesParam.Clear();
                            objFrmPrintSP.ValuesParam.Add("thoigianbaocao", sKy);
                            objFrmPrintSP.ValuesParam.Add("ngaythang", NgayLV.toLibraryAppTextNgay());
                            objFrmPrintSP.ValuesParam.Add("ngayin", CmdPgSQL.DATESYS.ToString() + ". Kho CP : " + strTenKhoBaoCao);

                            // ToTable on the DefaultView prints only the rows that pass the
                            // current row filter, in view order.
                            objFrmPrintSP.dtReport = ((DataTable)dgSP.DataSource).DefaultView.ToTable();
                            objFrmPrintSP.Show();
                            this.StatusWindow.Close();

                            this.Cursor = System.Windows.Forms.Cursors.Default;
                            objFrmPrintSP.Activate();
                        }
                        if (this.tabThongKe.SelectedTab == this.tabTheoHD)
                        {
                            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                            this.StatusWindow = new ClsStatus(LoaiBaoCao.BaoCao);
                            // Same flow as the product branch, with the invoice report key and the
                            // invoice grid.
                            if (objFrmPrintHD == null || objFrmPrintHD.IsDisposed)
                            {
                                objFrmPrintHD = new FrmPrintReport("bk.xblhd", strTendvCP, strTenSoYTe, strTenBV);
                            }
                            objFrmPrintHD.MdiParent = this.MdiParent;
                            string sKy = "";
                            if (this.chkTatCa.Checked)
                                sKy = "Tháng " + strThang + " năm " + strNam;
                            else
                                sKy = "Từ ngày " + cboTuNgay.Text + " đến ngày " + cboDenNgay.Text;

                            if ((this.mcboTheoNV.Value?.ToString() ?? "") != "")
                            {
                                //NVien tạo HĐ: userin
                                sKy = "(" + sKy + "). Nhân viên : " + this.txtHoten.Text;
                            }
                            objFrmPrintHD.ValuesParam.Clear();
                            objFrmPrintHD.ValuesParam.Add("thoigianbaocao", sKy);
                            objFrmPrintHD.ValuesParam.Add("ngaythang", NgayLV.toLibraryAppTextNgay());
                            objFrmPrintHD.ValuesParam.Add("ngayin", CmdPgSQL.DATESYS.ToString() + ". Kho CP : " + strTenKhoBaoCao);

                            objFrmPrintHD.dtReport = ((DataTable)dgHD.DataSource).DefaultView.ToTable();
                            objFrmPrintHD.Show();
                            this.StatusWindow.Close();

                            this.Cursor = System.Windows.Forms.Cursors.Default;
                            objFrmPrintHD.Activate();
                        }
                        break;
                    case "btnThoat":
                        // Disposes the form, closing it.
                        this.Dispose();
                        break;
                }
            }
            catch (Exception ex)
            {
                // Resets the progress window and cursor before showing the error, so a failed
                // query or print leaves the form usable.
                this.StatusWindow.Close();
                this.Cursor = System.Windows.Forms.Cursors.Default;
                ClsCommon.CatchException(ex);
            }
        }
        #endregion

        #region Event
        /// <summary>
        /// Re-queries for the newly shown tab, because a refresh fills only the selected tab's
        /// grid.
        /// </summary>
        private void tabThongKe_SelectedTabChanged(object sender, TabEventArgs e)
        {
            if (this.LoadFormFinish)
            {
                this.ButtonClick(ctrlbtn.btnXem, e);
            }
        }
        /// <summary>
        /// The two row-count handlers set the same print button, so the grid whose row count
        /// changed last decides it.
        /// </summary>
        private void dgHD_RowCountChanged(object sender, System.EventArgs e)
        {
            if (this.dgHD.RecordCount > 0)
            {
                this.ctrlbtn.btnInan.Enabled = true;
            }
            else
            {
                this.ctrlbtn.btnInan.Enabled = false;
            }
        }

        private void dgSP_RowCountChanged(object sender, System.EventArgs e)
        {
            if (this.dgSP.RecordCount > 0)
            {
                this.ctrlbtn.btnInan.Enabled = true;
            }
            else
            {
                this.ctrlbtn.btnInan.Enabled = false;
            }
        }

        /// <summary>
        /// These four menu items collapse or expand all grouped rows in one grid.
        /// </summary>
        private void mnuCollapseHD_Click(object sender, EventArgs e)
        {
            this.dgHD.CollapseRecords();
        }

        private void mnuExpandHD_Click(object sender, EventArgs e)
        {
            this.dgHD.ExpandRecords();
        }

        private void mnuCollapseSP_Click(object sender, EventArgs e)
        {
            this.dgSP.CollapseRecords();
        }

        private void mnuExpandSP_Click(object sender, EventArgs e)
        {
            this.dgSP.ExpandRecords();
        }

        /// <summary>
        /// tìm kiếm mshh
        /// </summary>
        private void txtTimMshh_TextChanged(object sender, EventArgs e)
        {
            // Replaces the whole RowFilter with a prefix match on mahh, removing any utility or
            // store filter; errors, such as no data loaded yet, are ignored.
            try
            {
                DataTable dt = (DataTable)dgSP.DataSource;
                dt.DefaultView.RowFilter = " mahh like '" + txtTimMshh.Text.Trim().Replace("'", "''") + "%'";
            }
            catch
            {
            }
        }
        /// <summary>
        /// tìm kiếm tenhh
        /// </summary>
        private void txtTimTenhang_TextChanged(object sender, EventArgs e)
        {
            // Prefix match on tenhh; like the code search, it replaces any earlier filter rather
            // than adding to it.
            try
            {
                DataTable dt = (DataTable)dgSP.DataSource;
                dt.DefaultView.RowFilter = " tenhh like '" + txtTimTenhang.Text.Trim().Replace("'", "''") + "%'";
            }
            catch
            {
            }

        }

        /// <summary>
        /// tìm kiếm mshh
        /// </summary>
        private void txtTimMshh_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter moves from the code box to the name box.
            if (e.KeyCode == Keys.Return)
            {
                this.txtTimTenhang.Focus();
            }
        }

        /// <summary>
        /// Copies the chosen user's full name for the print caption, then refreshes; skipped during
        /// Load.
        /// </summary>
        private void mcboTheoNV_ValueChanged(object sender, EventArgs e)
        {
            if (this.LoadFormFinish)
            {
                this.txtHoten.Text = ((GridEX)this.mcboTheoNV.DropDownList).GetValue("hoten")?.ToString() ?? "";
                this.ButtonClick(ctrlbtn.btnXem, e);
            }
        }

        private void mcboLoaiKho_ValueChanged(object sender, EventArgs e)
        {
            // Shows the chosen group's description, taken from the dropdown's current row, even
            // during Load.
            this.txtTenKho.Text = ((GridEX)this.mcboLoaiKho.DropDownList).GetValue("diengiai")?.ToString() ?? "";

            if (this.LoadFormFinish)
            {
                // Filters the loaded product rows by store group without re-querying; the empty
                // 'Tất cả' value clears the filter, including any utility filter.
                DataTable dt = (DataTable)dgSP.DataSource;
                if (dt != null)
                {
                    if ((this.mcboLoaiKho.Value?.ToString() ?? "") != "")
                    {
                        dt.DefaultView.RowFilter = " kho = '" + this.mcboLoaiKho.Value?.ToString() + "'";
                    }
                    else
                    {
                        dt.DefaultView.RowFilter = "";
                    }
                }
            }
            // Collapses the product grid after each store-group change, even when no filter was
            // applied.
            this.dgSP.CollapseRecords();
        }
        private void mcboKhoCP_ValueChanged(object sender, EventArgs e)
        {
            // The combo text becomes the store name printed on reports.
            strTenKhoBaoCao = this.mcboKhoCP.Text;
            // Wraps the single chosen code in quotes, making a one-element list for the IN clause.
            // No code leaves the list empty, so the query falls back to the working store.
            strDsKhoCP = (this.mcboKhoCP.Value?.ToString() ?? "") != "" ? @"'" + this.mcboKhoCP.Value?.ToString() + "'" : "";
            if ((this.mcboKhoCP.Value?.ToString() ?? "") != "" && this.mcboKhoCP.Value?.ToString() != "KHAC")
            {

            }
            else if (this.mcboKhoCP.Value?.ToString() == "KHAC")
            {
                // The value KHAC opens a dialog for choosing stores; a non-empty result replaces
                // both the code list and the printed name, and an empty one leaves strDsKhoCP
                // empty.
                FrmChonKhoBaoCao frm = new FrmChonKhoBaoCao(strThang, strNam);
                frm.ShowDialog(this);
                if (frm.strKhoBC != "")
                {
                    strDsKhoCP = frm.strKhoBC;
                    strTenKhoBaoCao = frm.strTenKhoBC;
                }
            }
            // Refreshes the current tab with the new store list.
            ButtonClick(ctrlbtn.btnXem, e);
        }

        /// <summary>
        /// Only changes how dates are shown; the queries read chkTheoGio themselves, and this
        /// handler does not refresh the data.
        /// </summary>
        private void chkTheoGio_CheckedChanged(object sender, EventArgs e)
        {
            if (chkTheoGio.Checked)
            {
                cboTuNgay.CustomFormat = "dd/MM/yyyy HH:mm:ss";
                cboDenNgay.CustomFormat = "dd/MM/yyyy HH:mm:ss";
            }
            else
            {
                cboTuNgay.CustomFormat = "dd/MM/yyyy";
                cboDenNgay.CustomFormat = "dd/MM/yyyy";
            }
        }
        #endregion
    }
}
