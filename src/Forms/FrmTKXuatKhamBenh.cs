/*
 * Builds the outpatient dispensing statistics screen: the user picks a date range or the whole
 * accounting month, patient and prescription types, a department and optionally a staff member,
 * then loads one of three grids through TKXuatKhoAdapter. The Xem action (ButtonClick with btnXem)
 * reloads only the grid of the selected tab, and most filter controls call it again when they
 * change. Print copies the rows shown in the active grid into a new table, adds title and period
 * parameters, and opens a report form. The search boxes and warehouse pickers then narrow the
 * loaded grids locally through DataView row filters, without querying again. LoadFormFinish stays
 * false until Load has filled every list, so the handlers that check it do nothing during startup.
 */
using System;
using System.Data;
using System.Windows.Forms;
using HosPrinter.BangKe.CLSAdapter;
using HosPrinter.BangKe.Reports;
using OTH;
using ClsPostgres = OTH.ClsPostgres;
using OTH.Adapter;
using OTH.Adapter.Common;
using System.Linq;
using OTH.Entity;
using OTH.Adapter.HosPrinter;
using OTH.Common;
using OTH.XForms;
using OTH.Model;

namespace HosPrinter.BangKe.Forms
{
    public partial class FrmTKXuatKhamBenh : System.Windows.Forms.Form
    {
        #region ' Declaration '

        /// <summary>
        /// Bien trang thai su dung de kiem tra loi khi ket noi
        /// </summary>
        public const string ErrConnBreak = "The Connection is broken";
        /// <summary>
        /// CatchException looks for this text inside the exception string; the first branch that
        /// matches decides which message is shown.
        /// </summary>
        public const string MESS_DISCONNECT = "Kết nối đến Server đã bị đứt.\nVui lòng khởi động lại chương trình.";
        public const string MESS_OTHERS = "Lỗi khi cập nhật dữ liệu.";
        public const string MESS_DELETEREF = "";
        public const string MESS_ASKDELETE = "Anh (Chị) có chắc chắn xóa không?";
        public const string MESS_SoLuongXuat = "Số lượng xuất phải <= số lượng tồn.";
        public const string MESS_SelectData = "Lỗi khi chọn dữ liệu.";
        /// <summary>
        /// Shown when Xem is pressed with the start date after the end date while the whole-month
        /// box is unchecked.
        /// </summary>
        public const string MESS_CompareDate = "Từ ngày không thể lớn hơn đến ngày được.";
        public const string MESS_DelProDetail = "Anh (Chị) có chắc xóa hàng hóa khỏi phiếu?";
        public const string MESS_DataUpdate = "Dữ liệu đang cập nhật.\nBạn phải hoàn thành thao tác.";
        public const string MESS_SoLuongGreatZero = "Số lượng phải lớn hơn 0.";
        public const string MESS_XuLyError = "Lỗi khi xử lý dữ liệu.";
        public const string MESS_KetXuatBC = "Đang kết xuất ra báo cáo...";
        public const string MESS_KetXuatExcel = "Đang kết xuất ra Excel...";
        public const string MESS_DayNotInMonth = "Ngày không thuộc tháng kế toán hiện tại.";

        /// <summary>
        /// Created at the start of each print and closed once the report form is shown;
        /// ButtonClick's catch also closes it when a print fails.
        /// </summary>
        private Status.ClsStatus StatusWindow;

        private string strTenSoYTe = "";
        private string strTenBV = "";
        private string strThang = "";
        private string strNam = "";
        private string strMadvCP = "";
        private string strTendvCP = "";
        /// <summary>
        /// Taken from the constructor and kept; rdoNoiTru is disabled whatever its value.
        /// </summary>
        private int noitru = 0;
        /// <summary>
        /// Every database read for the grids and pick lists goes through this adapter, which is
        /// built once from the constructor's month, year, unit, warehouse, user and machine values.
        /// </summary>
        private HosPrinter.BangKe.CLSAdapter.TKXuatKhoAdapter objThongKe;
        /// <summary>
        /// Kept between prints; PrintTheoSP closes an open one and replaces it, because the report
        /// name is set at construction.
        /// </summary>
        private HosPrinter.BangKe.Reports.FrmPrintReport objFrmPrintSP;
        /// <summary>
        /// Same pattern as objFrmPrintSP, for the invoice tab, always built with the "bk.xkbhd"
        /// report.
        /// </summary>
        private HosPrinter.BangKe.Reports.FrmPrintReport objFrmPrintHD;
        private System.DateTime NgayLV;
        private System.Data.DataTable dtSP;
        private System.Data.DataTable dtSPCT;
        /// <summary>
        /// Set to true near the end of Load; the tab change, patient-type and warehouse pickers
        /// ignore their events until then.
        /// </summary>
        private bool LoadFormFinish = false;
        /// <summary>
        /// Holds the last warehouse-type list built by cboLoaiKho_CloseUp, for example "'A','B'";
        /// "''" or "" means no type is chosen, and cboKho_CloseUp reads it to combine both filters.
        /// </summary>
        string strLoaiKho = "";

        #endregion

        #region ' Ctor and Dtor '

        /// <summary>
        /// Stores the accounting period and header texts used later in report titles and date
        /// limits, then builds the adapter; InitializeComponent must run first because the later
        /// lines touch designer controls.
        /// </summary>
        public FrmTKXuatKhamBenh(Janus.Windows.Common.VisualStyleManager visualStyleManager, int pNoiTru, System.DateTime pNgayLV,
            string pThangKT, string pNamKT, string pTenSoYTe, string pTenBV, string pMadvCP, string pTendvCP, 
            string pMaKhoCPCha, string pMaKhoCP, string pUserName, string pTenMay)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Applies the shared visual style to the whole form and then turns on copying from the
            // grids.
            ClsCommon.visualStyle(this, visualStyleManager);

            Ctrl.CopyOnGrid.SetCopyOnGrid(this);
            noitru = pNoiTru;
            NgayLV = pNgayLV;
            strThang = pThangKT;
            strNam = pNamKT;
            strTenSoYTe = pTenSoYTe;
            strTenBV = pTenBV;
            strMadvCP = pMadvCP;
            strTendvCP = pTendvCP;
            objThongKe = new TKXuatKhoAdapter(pThangKT, pNamKT, pMadvCP, pMaKhoCPCha, pMaKhoCP, pUserName, pTenMay);

            // Replaces the caption set by the designer.
            this.Text = "Kê toa tổng hợp";
            rdoNoiTru.Enabled = false;
            // Attaches mnInan to the print button as its drop-down; that menu's only command is
            // handled in uiCommand_CommandClick, which prints the product report without grouping.
            ctrlbtn.btnInan.DropDownContextMenu = mnInan;

            // Passes the second tab page by reference to a shared form routine from OTH.XForms.
            OTH.XForms.HosPrinter.callForm.showXK_KCB(ref page2);
            
        }

		#endregion

        #region ' Public Method '

        /// <summary>
        /// Returns a new table holding the grid's data in the order of its first sort key, for
        /// example key "tenhh" descending gives the view sort "tenhh desc ". The root table needs
        /// at least one sort key or indexing SortKeys[0] throws, and the source table keeps the new
        /// DefaultView.Sort afterward.
        /// </summary>
        public DataTable SortDataTable(Janus.Windows.GridEX.GridEX pGrid)
        {
            DataTable dt = (DataTable)pGrid.DataSource;
            if (pGrid.RootTable.SortKeys[0].Column.SortOrder == Janus.Windows.GridEX.SortOrder.Ascending)
            {
                dt.DefaultView.Sort = pGrid.RootTable.SortKeys[0].Column.Key + " asc ";
            }
            else
            {
                dt.DefaultView.Sort = pGrid.RootTable.SortKeys[0].Column.Key + " desc ";
            }
            // ToTable copies the rows in view order, so the caller gets a separate table and not
            // the grid's own.
            return dt.DefaultView.ToTable();
        }

        /// <summary>
        /// Method lay map thang ke toan
        /// </summary>
        public DateTime[] GetSandEofMonth(string dtime, string pNam, DateTime pNgayDangNhap)
        {
            // Reads the start and end dates of the accounting month from current.thangkt; each
            // single quote in the inputs is doubled, as SQL string literals need, and a null input
            // becomes an empty string.
            string strSql = "    select ngaybd,ngaykt    " +
                            "    from current.thangkt    " +
                            "    where thangkt = '" + (dtime ?? "").Replace("'", "''") + "'     " +
                            "     and namkt   = '" + (pNam ?? "").Replace("'", "''") + "'  ";
            DataTable dt = ClsPostgres.CmdPgSQL.GetDataTable(strSql);
            DateTime dtimStart, dtimEnd;
            // Several matching rows give the first one; no matching row makes both ends the login
            // date passed in.
            if (dt.Rows.Count > 0)
            {
                dtimStart = Convert.ToDateTime(dt.Rows[0]["ngaybd"]);
                // An empty ngaykt, including a database null, whose ToString is empty, means the
                // month is still open, so the login date serves as its end.
                if ((dt.Rows[0]["ngaykt"]?.ToString() ?? "") != "")
                {
                    dtimEnd = Convert.ToDateTime(dt.Rows[0]["ngaykt"]);
                }
                else
                {
                    dtimEnd = pNgayDangNhap;
                }

            }
            else
            {
                dtimStart = pNgayDangNhap;
                dtimEnd = pNgayDangNhap;
            }
            // Index 0 is the start and index 1 the end; Load uses both as calendar limits and
            // chkTatCa_CheckedChanged as the whole-month range.
            return new DateTime[] { dtimStart, dtimEnd };
        }

        /// <summary>
        /// Switches a single editor between editable and locked for the types listed; text, masked,
        /// calendar and numeric editors get ReadOnly plus a Window or Control back color, the
        /// others are only enabled or disabled, and any other type is left unchanged.
        /// </summary>
        public void setAttrControl(object sender, bool pStatus)
        {
            if ((sender is TextBox))
            {
                ((TextBox)sender).ReadOnly = !pStatus;
                if (pStatus)
                {
                    ((TextBox)sender).BackColor = System.Drawing.SystemColors.Window;
                }
                else
                {
                    ((TextBox)sender).BackColor = System.Drawing.SystemColors.Control;
                }
            }
            else if ((sender is MaskedTextBox))
            {
                ((MaskedTextBox)sender).ReadOnly = !pStatus;
                if (pStatus)
                {
                    ((MaskedTextBox)sender).BackColor = System.Drawing.SystemColors.Window;
                }
                else
                {
                    ((MaskedTextBox)sender).BackColor = System.Drawing.SystemColors.Control;
                }
            }
            else if ((sender is DateTimePicker))
            {
                ((DateTimePicker)sender).Enabled = pStatus;
                if (!pStatus)
                {
                    ((DateTimePicker)sender).BackColor = System.Drawing.SystemColors.Control;
                }
                else
                {
                    ((DateTimePicker)sender).BackColor = System.Drawing.SystemColors.Window;
                }
            }
            else if ((sender is Janus.Windows.CalendarCombo.CalendarCombo))
            {
                ((Janus.Windows.CalendarCombo.CalendarCombo)sender).ReadOnly = !pStatus;
                // The Janus calendar stays enabled but read-only, so its greyed look comes from
                // the back color set here.
                if (!pStatus)
                {
                    ((Janus.Windows.CalendarCombo.CalendarCombo)sender).BackColor = System.Drawing.SystemColors.Control;
                }
                else
                {
                    ((Janus.Windows.CalendarCombo.CalendarCombo)sender).BackColor = System.Drawing.SystemColors.Window;
                }
            }
            else if ((sender is Janus.Windows.GridEX.EditControls.NumericEdit))
            {
                ((Janus.Windows.GridEX.EditControls.NumericEdit)sender).ReadOnly = !pStatus;
                if (pStatus)
                {
                    ((Janus.Windows.GridEX.EditControls.NumericEdit)sender).BackColor = System.Drawing.SystemColors.Window;
                }
                else
                {
                    ((Janus.Windows.GridEX.EditControls.NumericEdit)sender).BackColor = System.Drawing.SystemColors.Control;
                }
            }
            else if ((sender is Janus.Windows.GridEX.EditControls.MultiColumnCombo))
            {
                ((Janus.Windows.GridEX.EditControls.MultiColumnCombo)sender).Enabled = pStatus;
            }
            else if ((sender is System.Windows.Forms.Button))
            {
                ((System.Windows.Forms.Button)sender).Enabled = pStatus;
            }
        }

        /// <summary>
        /// Locks or unlocks both date pickers together; callers pass the opposite of chkTatCa so
        /// the dates can't be edited while the whole month is chosen.
        /// </summary>
        private void SetStatusCalendar(bool pStatus)
        {
            setAttrControl(cboTuNgay, pStatus);
            setAttrControl(cboDenNgay, pStatus);
        }
        
        #endregion

        #region ' Event Process '

        /// <summary>
        /// Toggling the whole-month box sets both dates either to the accounting month bounds or
        /// back to the working day, then reloads the current tab at once.
        /// </summary>
        private void chkTatCa_CheckedChanged(object sender, System.EventArgs e)
        {
            SetStatusCalendar(!chkTatCa.Checked);
            if (chkTatCa.Checked)
            {
                // With no row for the month, both values come back as NgayLV, so the range
                // collapses to one day.
                DateTime[] dtime = GetSandEofMonth(strThang, strNam, NgayLV);
                cboTuNgay.Value = dtime[0];
                cboDenNgay.Value = dtime[1];
            }
            else
            {
                cboTuNgay.Value = NgayLV;
                cboDenNgay.Value = NgayLV;
            }
            // Calls the Xem branch directly with the real button as sender, since ButtonClick
            // picks its case from the sender's Name property.
            ButtonClick(ctrlbtn.btnXem, e);
        }

        DataTable GetColumnSort()
        {
            DataTable dt = new DataTable();
            DataColumn colid = new DataColumn("id");
            DataColumn columnsort = new DataColumn("columnsort");
            dt.Columns.Add(colid);
            dt.Columns.Add(columnsort);

            DataRow dr = dt.NewRow();
            dr["id"] = "sohd";
            dr["columnsort"] = "Số HĐ";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["id"] = "makh";
            dr["columnsort"] = "Mã BA";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["id"] = "noidung";
            dr["columnsort"] = "Họ tên";
            dt.Rows.Add(dr);

            dt.AcceptChanges();
            return dt;
        }

        DataTable GetSortCondition()
        {
            DataTable dt = new DataTable();
            DataColumn colid = new DataColumn("id");
            DataColumn diengiai = new DataColumn("diengiai");
            dt.Columns.Add(colid);
            dt.Columns.Add(diengiai);

            DataRow dr = dt.NewRow();
            dr["id"] = "asc";
            dr["diengiai"] = "Tăng dần";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["id"] = "desc";
            dr["diengiai"] = "Giảm dần";
            dt.Rows.Add(dr);

            dt.AcceptChanges();
            return dt;
        }

        private void SetContextMenuForGrid(Janus.Windows.GridEX.GridEX pGrid)
        {
            ContextMenuStrip cbtn = new ContextMenuStrip();
            ToolStripMenuItem btn1 = new System.Windows.Forms.ToolStripMenuItem("Thu lại tất cả");
            ToolStripMenuItem btn2 = new ToolStripMenuItem("Mở ra tất cả");
            cbtn.Items.Add(btn1);
            cbtn.Items.Add(btn2);

            pGrid.ContextMenuStrip = cbtn;
        }

        /// <summary>
        /// Chooses a message by searching the full exception text for known fragments in a fixed
        /// order; a foreign-key error containing both "insert or update" and "update or delete"
        /// would get the insert message, since that check comes first.
        /// </summary>
        public void CatchException(Exception ex)
        {
            if (!(ex.ToString().IndexOf(ErrConnBreak) == (-1)))
            {
            }
            else if (!(ex.ToString().IndexOf("duplicate key violates unique constraint") == (-1)))
            {
                MsgBoxAdv.Error("Dữ liệu cập nhật đã bị trùng." + "\n" + "Vui lòng kiểm tra lại.");
            }
            else if ((!(ex.ToString().IndexOf("insert or update") == (-1)) && !(ex.ToString().IndexOf("violates foreign key constraint") == (-1))))
            {
                MsgBoxAdv.Error("Dữ liệu thêm vào hoặc chỉnh không đúng." + ex);
            }
            else if ((!(ex.ToString().IndexOf("update or delete") == (-1)) && !(ex.ToString().IndexOf("violates foreign key constraint") == (-1))))
            {
                MsgBoxAdv.Error("Dữ liệu này đã được sử dụng." + "\n" + "Anh (Chị) không thể xóa được.");
            }
            else if (!(ex.ToString().IndexOf("to cast COM object of type") == (-1)))
            {
                MsgBoxAdv.Error("Không thể xuất ra Microsoft Excel được." + "\n" + "Máy anh (chị) có thể chưa cài Excel hoặc phiên bản Excel không tương thích.");
            }
            else
            {
                MsgBoxAdv.Error("Lỗi khi lấy dữ liệu", ex);
            }
        }

        /// <summary>
        /// Shared by both product search boxes on the product tab; each one replaces the whole
        /// RowFilter of dgSP's table, so a code search and a name search never apply together, and
        /// a warehouse filter set earlier is replaced as well.
        /// </summary>
        private void TimKiem_TextChanged(object sender, System.EventArgs e)
        {
            try
            {
                DataTable dtview = (DataTable)dgSP.DataSource;
                if (sender == txtTimMshh)
                {
                    // Prefix match on the item code: typing "PA" gives " mahh like 'PA%'"; the box
                    // forces upper case, and quotes are doubled so the text stays inside the
                    // literal.
                    dtview.DefaultView.RowFilter = " mahh like '" + txtTimMshh.Text.Trim().Replace("'", "''") + "%'";
                }
                else if (sender == txtTimTenhang)
                {
                    dtview.DefaultView.RowFilter = " tenhh like '" + txtTimTenhang.Text.Trim().Replace("'", "''") + "%'";
                }
            }
            catch
            {
                // Any failure lands here with the same warning, including a grid that has no data
                // source yet, whose null table throws on DefaultView.
                MsgBoxAdv.Warning("Có ký tự đặc biệt trong chuỗi tìm kiếm.");
            }
        }

        /// <summary>
        /// Startup order matters: pick lists and date limits are filled first, LoadFormFinish is
        /// set only after them, and the search groups stay disabled until Xem fills a grid.
        /// </summary>
        private void FrmTKXuatKhamBenh_Load(object sender, System.EventArgs e)
        {
            try
            {
                // The designer leaves the box unchecked, so this assignment changes nothing and
                // raises no CheckedChanged, and the first load doesn't run a query.
                chkTatCa.Checked = false;
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                mcboTheoNV.DataSource = objThongKe.GetDsNhanVien_Hau(strNam, strThang);

                DataTable dtKho = objThongKe.GetDsLoaiKhoql();
                cboLoaiKho.DropDownDataSource = dtKho;
                if (dtKho.Rows.Count > 0)
                {
                    // Shows the first warehouse type as text only; cboLoaiKho_CloseUp acts on the
                    // checked values, not on this text.
                    cboLoaiKho.Text = dtKho.Rows[0]["diengiai"]?.ToString() ?? "";
                }

                DateTime[] dtime = GetSandEofMonth(strThang, strNam, NgayLV);
                // The limits are set before the values, so both pickers are confined to the
                // accounting month before they receive the working day.
                cboTuNgay.MinDate = dtime[0];
                cboTuNgay.MaxDate = dtime[1];
                cboDenNgay.MinDate = dtime[0];
                cboDenNgay.MaxDate = dtime[1];
                cboTuNgay.Value = NgayLV;
                cboDenNgay.Value = NgayLV;

                mcboKhoa.DataSource = objThongKe.GetKhoaPhong();
                // An empty value means no department; ButtonClick and the print titles treat "" as
                // "all departments".
                mcboKhoa.Value = "";
                tabThongKe.SelectedTab = tabTheoHD;
                SetStatusCalendar(!chkTatCa.Checked);

                DataTable dtDT = objThongKe.GetDmDoiTuong();
                cboDsDoiTuong.DropDownDataSource = dtDT;
                if (dtDT.Rows.Count > 0)
                {
                    // As with the warehouse type, this sets only the displayed text; ButtonClick
                    // reads CheckedValues when it builds the patient-type list.
                    cboDsDoiTuong.Text = dtDT.Rows[0]["tendt"]?.ToString() ?? "";
                }

                // Called by hand because loading doesn't change the row count; with an empty
                // invoice grid it disables the print button.
                dgHD_RowCountChanged(dgHD, e);

                this.CancelButton = ctrlbtn.btnThoat;
                ctrlbtn.btnXem.Select();
                // Runs the staff-filter handler once so the staff combo starts disabled and
                // cleared to match the unchecked box.
                chkTheoNV_CheckedChanged(chkTheoNV, e);
                LoadFormFinish = true;
                // The BANT box can be used only when the system parameter "bangoaitru" equals "1".
                if (HOSSytem.GetThamSo("bangoaitru") == "1")
                {
                    rdoBANT.Enabled = true;
                }
                else
                {
                    rdoBANT.Enabled = false;
                }
                grpTimKiemHD.Enabled = false;
                grpTimKiemSP.Enabled = false;     
                
                cktienIchHangHoa.Visible = HisPrivateCode.MabvIsKhoTienIch; 
                
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
            catch (System.Exception ex)
            {
                CatchException(ex);
            }
        }

        /// <summary>
        /// Dispatches on the sender's Name value, so callers pass the ctrlbtn buttons themselves;
        /// names other than btnXem, btnInan and btnThoat do nothing.
        /// </summary>
        private void ButtonClick(object sender, EventArgs e)
        {
            try
            {
                switch (sender.GetType().GetProperty("Name").GetValue(sender, null)?.ToString() ?? "")
                {
                    case "btnXem":

                        this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                        // Clearing first means a failed query leaves these grids empty instead of
                        // showing rows from the previous filter. The product search group, which
                        // filters dgSP, is enabled again only when dgSP is filled.
                        dgHD.DataSource = null;
                        dgSP.DataSource = null;
                        grpTimKiemSP.Enabled = false;
                        // Base row filter for both product tabs: rows whose total quantity is zero
                        // are hidden unless "Ko lấy thuốc" is chosen.
                        string filter = " sltongcong > 0 ";
                        if (!chkTatCa.Checked)
                        {
                            // Only a custom range needs this check; in whole-month mode the dates
                            // come from the month table.
                            if (cboTuNgay.Value > cboDenNgay.Value)
                            {
                                this.Cursor = System.Windows.Forms.Cursors.Default;
                                MsgBoxAdv.Warning(MESS_CompareDate);
                                cboTuNgay.Focus();
                                return;
                            }
                        }
                        // The three patient-type flags are independent; checking both outpatient
                        // and BANT sends 1 for each.
                        int bNoiTru = 0;
                        int bNgoaiTru = 0;
                        int bBANT = 0;
                        if (rdoNgoaiTru.Checked)
                        {
                            bNgoaiTru = 1;
                        }
                        if (rdoNoiTru.Checked)
                        {
                            bNoiTru = 1;
                        }
                        if (rdoBANT.Checked)
                        {
                            bBANT = 1;
                        }
                        if (tabThongKe.SelectedTab == tabTheoSP)
                        {
                            // Maps the print-status radios to the codes the adapter expects: 1
                            // printed, 0 not printed, 2 no medicine taken, 9 all; 1 stays the
                            // default when none is checked.
                            int rdoDaInValue = 1;
                            if (rdoDaIn.Checked) rdoDaInValue = 1; // Da in
                            if (rdoChuaIn.Checked) rdoDaInValue = 0; // Chua in
                            if (rdoKhongIn.Checked) rdoDaInValue = 2; // khong in
                            if (rdoTatCa.Checked) rdoDaInValue = 9; // tat cả
                            // The last argument false asks for the summary query; the detail tab
                            // calls the same method with true.
                            dgSP.DataSource = objThongKe.SP_XuatKhamBenh(chkTatCa.Checked, cboTuNgay.Value, cboDenNgay.Value, bNoiTru,
                                 bNgoaiTru, bBANT, (mcboKhoa.Value?.ToString() ?? ""), rdoDaInValue, rdoToaKCB.Checked, rdoToaTinhPhi.Checked, rdoToaKoTinhPhi.Checked,
                                 mcboTheoNV.Value?.ToString() ?? "", chkTheoGio.Checked,false);
                            ((DataTable)dgSP.DataSource).DefaultView.RowFilter = ClsFilter.FilterTienich(cktienIchHangHoa.TienIchChon);
                            // Example: with "Đã in" and no utility chosen, the row filter ends as
                            // " sltongcong > 0 "; with code 2, the filter set by FilterTienich on
                            // the line above is kept and zero-total rows stay visible.
                            if (rdoDaInValue != 2) //Khong lay thuoc tra ve 0
                            {
                                if (cktienIchHangHoa.TienIchChon > 0)
                                {
                                    filter += " AND " + ClsFilter.FilterTienich(cktienIchHangHoa.TienIchChon);
                                }

                                ((DataTable)dgSP.DataSource).DefaultView.RowFilter = filter;
                            }
                            // Groups start collapsed after every reload; the context menu can open
                            // them again.
                            dgSP.CollapseGroups();
                            // The product search group is enabled only here, once dgSP has a table
                            // to filter.
                            grpTimKiemSP.Enabled = true;
                        }

                        // Same flow as the product tab but against dgSPChiTiet with the detail
                        // flag; the search group stays disabled because its handlers filter dgSP
                        // only.
                        if (tabThongKe.SelectedTab == this.tabTheoSPChiTiet)
                        {
                            int rdoDaInValue = 1;
                            if (rdoDaIn.Checked) rdoDaInValue = 1; // Da in
                            if (rdoChuaIn.Checked) rdoDaInValue = 0; // Chua in
                            if (rdoKhongIn.Checked) rdoDaInValue = 2; // khong in
                            if (rdoTatCa.Checked) rdoDaInValue = 9; // tat cả
                            dgSPChiTiet.DataSource = objThongKe.SP_XuatKhamBenh(chkTatCa.Checked, cboTuNgay.Value, cboDenNgay.Value, bNoiTru,
                                 bNgoaiTru, bBANT, (mcboKhoa.Value?.ToString() ?? ""), rdoDaInValue, rdoToaKCB.Checked, rdoToaTinhPhi.Checked, rdoToaKoTinhPhi.Checked,
                                 mcboTheoNV.Value?.ToString() ?? "", chkTheoGio.Checked, true);
                            ((DataTable)dgSPChiTiet.DataSource).DefaultView.RowFilter = ClsFilter.FilterTienich(cktienIchHangHoa.TienIchChon);
                            if (rdoDaInValue != 2) //Khong lay thuoc tra ve 0
                            {
                                if (cktienIchHangHoa.TienIchChon > 0)
                                {
                                    filter += " AND " + ClsFilter.FilterTienich(cktienIchHangHoa.TienIchChon);
                                }

                                ((DataTable)dgSPChiTiet.DataSource).DefaultView.RowFilter = filter;
                            }
                            dgSPChiTiet.CollapseGroups();
                            // Disabled again because dgSP was cleared above and isn't refilled on
                            // this tab.
                            grpTimKiemSP.Enabled = false;
                        }

                        if (tabThongKe.SelectedTab == this.tabTheoHD)
                        {
                            int rdoDaInValue = 1;
                            if (rdoDaIn.Checked) rdoDaInValue = 1; // Da in
                            if (rdoChuaIn.Checked) rdoDaInValue = 0; // Chua in
                            if (rdoKhongIn.Checked) rdoDaInValue = 2; // khong in
                            if (rdoTatCa.Checked) rdoDaInValue = 9; // tat cả
                            // Patient types are joined into a quoted list, for example "A" and "B"
                            // give "'A','B'"; the loop stops at the first empty value, and nothing
                            // checked gives "".
                            object[] dsDoiTuong = cboDsDoiTuong.CheckedValues;
                            string vDSDOITUONG = "";
                            if (dsDoiTuong != null)
                            {
                                foreach (object vDT in dsDoiTuong)
                                {
                                    if ((vDT?.ToString() ?? "") == "")
                                    {
                                        break;
                                    }
                                    else
                                    {
                                        if (vDSDOITUONG == "")
                                            vDSDOITUONG = "'" + vDT.ToString().Replace("'", "''") + "'";
                                        else
                                            vDSDOITUONG = vDSDOITUONG + ",'" + vDT.ToString().Replace("'", "''") + "'";
                                    }
                                }
                            }
                            // This query uses its own argument order, with the print code before
                            // the department, unlike SP_XuatKhamBenh.
                            dgHD.DataSource = objThongKe.HD_XuatKhamBenh(chkTatCa.Checked, vDSDOITUONG, cboTuNgay.Value, cboDenNgay.Value, bNoiTru,
                                bNgoaiTru, bBANT,rdoDaInValue, (mcboKhoa.Value?.ToString() ?? ""), rdoToaKCB.Checked, rdoToaTinhPhi.Checked, rdoToaKoTinhPhi.Checked,
                                mcboTheoNV.Value?.ToString() ?? "", chkTheoGio.Checked);

                            // The invoice search boxes filter dgHD directly, so they are enabled
                            // once it has data.
                            grpTimKiemHD.Enabled = true;
                            dgHD.CollapseGroups();
                        }
                        this.Cursor = System.Windows.Forms.Cursors.Default;
                        break;
                    // Reached through ButtonEvtPrint_click, whose button reports its Name as
                    // btnInan.
                    case "btnInan":
                        // Both product tabs print through the same method with grouping by product
                        // group; the non-grouped version comes only from the mnInan drop-down.
                        if (tabThongKe.SelectedTab == this.tabTheoSP)
                        {
                            PrintTheoSP(true);
                        }
                        if (tabThongKe.SelectedTab == this.tabTheoSPChiTiet)
                        {
                            PrintTheoSP(true);
                        }
                        else if (tabThongKe.SelectedTab == this.tabTheoHD)
                        {
                            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                            StatusWindow = new Status.ClsStatus(Status.LoaiBaoCao.tkxuat_hd);
                            // A print form still open is closed, so each print gets a new one with
                            // its own report.
                            objFrmPrintHD?.Close();
                            if (objFrmPrintHD == null || objFrmPrintHD.IsDisposed)
                            {
                                objFrmPrintHD = new FrmPrintReport("bk.xkbhd", strTendvCP, strTenSoYTe, strTenBV);
                            }
                            objFrmPrintHD.MdiParent = this.MdiParent;
                            string pThoiGian = "";
                            // The period text shows month and year in whole-month mode, otherwise
                            // the two dates as displayed, which include the time when chkTheoGio
                            // is checked.
                            if (chkTatCa.Checked)
                                pThoiGian = "Tháng " + strThang + " năm " + strNam;
                            else
                                pThoiGian = "Từ ngày " + cboTuNgay.Text + " đến ngày " + cboDenNgay.Text;
                            if ((mcboTheoNV.Value?.ToString() ?? "") != "")
                            {
                                pThoiGian = pThoiGian + ". Nhân viên: " + mcboTheoNV.Text;
                            }
                            objFrmPrintHD.ValuesParam.Clear();
                            objFrmPrintHD.ValuesParam.Add("thoigianbaocao", pThoiGian);
                            objFrmPrintHD.ValuesParam.Add("ngaythang",NgayLV.toLibraryAppTextNgay());
                            // The patient-type text is the combo's display text in upper case, so
                            // with several types checked all their names appear.
                            objFrmPrintHD.ValuesParam.Add("doituong", "ĐỐI TƯỢNG : " + cboDsDoiTuong.Text.ToUpper());
                            string pTenBaoCao = "";
                            // The title picks outpatient or inpatient only when exactly one of
                            // them is checked; both, neither, or BANT alone give the combined
                            // title.
                            if (rdoNgoaiTru.Checked && !rdoNoiTru.Checked)
                            {
                                pTenBaoCao = "BẢNG KÊ XUẤT KHÁM BỆNH NGOẠI TRÚ";
                            }
                            else if (!rdoNgoaiTru.Checked && rdoNoiTru.Checked)
                            {
                                pTenBaoCao = "BẢNG KÊ XUẤT KHÁM BỆNH NỘI TRÚ";
                            }
                            else
                            {
                                pTenBaoCao = "BẢNG KÊ XUẤT KHÁM BỆNH NGOẠI TRÚ - NỘI TRÚ";
                            }
                            if ((mcboKhoa.Value?.ToString() ?? "") != "")
                            {
                                // Takes the department name from txtTenKhoa, which
                                // mcboKhoa_ValueChanged keeps in step with the combo.
                                pTenBaoCao = pTenBaoCao + " - " + txtTenKhoa.Text.ToUpper();
                            }

                            objFrmPrintHD.ValuesParam.Add("tenbaocao", pTenBaoCao);

                            // Clone copies the columns only; the loop then adds the rows the grid
                            // returns, so the report follows the grid's current filters.
                            DataTable dts = ((DataTable)dgHD.DataSource).Clone();
                            foreach (Janus.Windows.GridEX.GridEXRow dgdr in dgHD.GetDataRows())
                            {
                                dts.Rows.Add(((DataRowView)dgdr.DataRow).Row.ItemArray);
                            }
                            objFrmPrintHD.dtReport = dts;
                            objFrmPrintHD.Show();
                            StatusWindow.Close();
                            this.Cursor = System.Windows.Forms.Cursors.Default;
                            objFrmPrintHD.Activate();
                        }

                        break;

                    case "btnThoat":
                        // Disposes the form instead of closing it, which also removes it from an
                        // MDI parent.
                        base.Dispose();
                        break;
                }
            }
            catch (System.Exception ex)
            {
                // On failure the status window is closed and the reference dropped.
                StatusWindow?.Close();
                StatusWindow = null;
                this.Cursor = System.Windows.Forms.Cursors.Default;
                CatchException(ex);
            }
        }

        /// <summary>
        /// Prints either product tab; bTheoNhomThuoc only chooses between the grouped report
        /// "bk.xkbsp" and "bk.xkbsp_koGroupNhom", and the data copied depends on the selected tab.
        /// </summary>
        private void PrintTheoSP(bool bTheoNhomThuoc)
        {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            StatusWindow = new Status.ClsStatus(Status.LoaiBaoCao.tkxuat_sp);
            // The report name is fixed when the print form is created, so a print form still open
            // is closed and each call gets a new one for its bTheoNhomThuoc.
            objFrmPrintSP?.Close();
            if (objFrmPrintSP == null || objFrmPrintSP.IsDisposed)
            {
                if (bTheoNhomThuoc)
                    objFrmPrintSP = new FrmPrintReport("bk.xkbsp", strTendvCP, strTenSoYTe, strTenBV);
                else
                    objFrmPrintSP = new FrmPrintReport("bk.xkbsp_koGroupNhom", strTendvCP, strTenSoYTe, strTenBV);
            }
            objFrmPrintSP.MdiParent = this.MdiParent;
            string pThoiGian = "";
            if (chkTatCa.Checked)
                pThoiGian = "Tháng " + strThang + " năm " + strNam;
            else
                pThoiGian = "Từ ngày " + cboTuNgay.Text + " đến ngày " + cboDenNgay.Text;
            if ((mcboTheoNV.Value?.ToString() ?? "") != "")
            {
                pThoiGian = pThoiGian + ". Nhân viên: " + mcboTheoNV.Text;
            }
            objFrmPrintSP.ValuesParam.Clear();
            objFrmPrintSP.ValuesParam.Add("thoigianbaocao", pThoiGian);
            objFrmPrintSP.ValuesParam.Add("ngaythang", NgayLV.toLibraryAppTextNgay());
            string pTenBaoCao = "";
            // Same title rule as the invoice print, with the medicine and supplies wording.
            if (rdoNgoaiTru.Checked && !rdoNoiTru.Checked)
            {
                pTenBaoCao = "BẢNG KÊ XUẤT THUỐC - VTYT KHÁM BỆNH NGOẠI TRÚ";
            }
            else if (!rdoNgoaiTru.Checked && rdoNoiTru.Checked)
            {
                pTenBaoCao = "BẢNG KÊ XUẤT THUỐC - VTYT KHÁM BỆNH NỘI TRÚ";
            }
            else
            {
                pTenBaoCao = "BẢNG KÊ XUẤT THUỐC - VTYT KHÁM BỆNH NGOẠI TRÚ - NỘI TRÚ";
            }
            if ((mcboKhoa.Value?.ToString() ?? "") != "")
            {
                pTenBaoCao = pTenBaoCao + " - " + txtTenKhoa.Text.ToUpper();
            }
            objFrmPrintSP.ValuesParam.Add("tenbaocao", pTenBaoCao);
            // Stays an empty table if neither product tab is selected, which can happen when the
            // menu command fires from the invoice tab.
            DataTable dts = new DataTable();
            if (tabThongKe.SelectedTab == this.tabTheoSP)
            {
                dts = ((DataTable)dgSP.DataSource).Clone();
                foreach (Janus.Windows.GridEX.GridEXRow dgdr in dgSP.GetDataRows())
                {
                    dts.Rows.Add(((DataRowView)dgdr.DataRow).Row.ItemArray);
                }
            }
            else if (tabThongKe.SelectedTab == this.tabTheoSPChiTiet)
            {
                dts = ((DataTable)dgSPChiTiet.DataSource).Clone();
                foreach (Janus.Windows.GridEX.GridEXRow dgdr in dgSPChiTiet.GetDataRows())
                {
                    dts.Rows.Add(((DataRowView)dgdr.DataRow).Row.ItemArray);
                }
                // The detail rows are rolled up to one row per item, warehouse, price and group;
                // rows that agree on all ten key columns are merged and the ten quantity and
                // amount columns are added. Example: two rows for the same item at the same price
                // with sltongcong 3 and 2 become one row with 5.
                var query = from row in dts.AsEnumerable()
                            group row by new { khoql = row.Field<string>("khoql"), tenkhoql = row.Field<string>("tenkhoql"), mahh = row.Field<string>("mahh"), tenhh = row.Field<string>("tenhh"), dvt = row.Field<string>("dvt"), kho = row.Field<string>("kho"), dongia = row.Field<decimal>("dongia"), tennhom = row.Field<string>("tennhom"), loaixn = row.Field<string>("loaixn"), diengiai = row.Field<string>("diengiai") } into groups
                            select new
                            {
                                khoql = groups.Key.khoql,
                                tenkhoql = groups.Key.tenkhoql,
                                mahh = groups.Key.mahh,
                                tenhh = groups.Key.tenhh,
                                dvt = groups.Key.dvt,
                                kho = groups.Key.kho,
                                dongia = groups.Key.dongia,
                                tennhom = groups.Key.tennhom,
                                loaixn = groups.Key.loaixn,
                                diengiai = groups.Key.diengiai,
                                slbhyt = groups.Sum(x => x.Field<decimal>("slbhyt")),
                                ttbhyt = groups.Sum(x => x.Field<decimal>("ttbhyt")),
                                sltreem = groups.Sum(x => x.Field<decimal>("sltreem")),
                                tttreem = groups.Sum(x => x.Field<decimal>("tttreem")),
                                slmienphi = groups.Sum(x => x.Field<decimal>("slmienphi")),
                                ttmienphi = groups.Sum(x => x.Field<decimal>("ttmienphi")),
                                slthuphi = groups.Sum(x => x.Field<decimal>("slthuphi")),
                                ttthuphi = groups.Sum(x => x.Field<decimal>("ttthuphi")),
                                sltongcong = groups.Sum(x => x.Field<decimal>("sltongcong")),
                                tttongcong = groups.Sum(x => x.Field<decimal>("tttongcong"))
                            };
                // The anonymous rows become a new table whose columns follow the properties above,
                // which the report reads by name.
                dts = query.LINQToDataTable();
            }
            objFrmPrintSP.dtReport = dts;
            objFrmPrintSP.Show();
            StatusWindow.Close();
            this.Cursor = System.Windows.Forms.Cursors.Default;
            objFrmPrintSP.Activate();

            // Collapses dgSP after every print, on either product tab.
            dgSP.CollapseRecords();

        }

        #endregion

        private void tabThongKe_SelectedTabChanged(object sender, Janus.Windows.UI.Tab.TabEventArgs e)
        {
            // Skipped during Load, where tabThongKe.SelectedTab is set before the combos are
            // filled.
            if (LoadFormFinish)
            {
                // Each handler acts only while its own tab is selected, so calling all three sets
                // the print button for the newly selected tab.
                dgHD_RowCountChanged(dgHD, e);
                dgSP_RowCountChanged(dgSP, e);
                dgSPChiTiet_RowCountChanged(dgSPChiTiet, e);
            }
        }

        private void cboTuNgay_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter moves through the date fields, then to the whole-month box, then to the Xem
            // button, so a user can reach Xem from the keyboard alone.
            if (e.KeyCode == Keys.Return) cboDenNgay.Select();
        }

        private void cboDenNgay_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return) chkTatCa.Focus();
        }

        private void chkTatCa_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return) ctrlbtn.btnXem.Select();
        }


        private void mcboDoiTuong_ValueChanged(object sender, EventArgs e)
        {
            if (LoadFormFinish)
            {
                ButtonClick(ctrlbtn.btnXem, e);
            }
        }

        /// <summary>
        /// Each outpatient, inpatient and BANT box reloads the current tab; these handlers don't
        /// check LoadFormFinish, so a change made while the form loads also runs a query.
        /// </summary>
        private void rdo_CheckedChanged(object sender, EventArgs e)
        {
            ButtonClick(ctrlbtn.btnXem, e);
            // On a primary screen wider than 1024 pixels the product grid fits its columns to its
            // width.
            if (Screen.PrimaryScreen.Bounds.Width > 1024)
            {
                dgSP.ColumnAutoResize = true;
            }
        }

        /// <summary>
        /// Shared by the four print-status radios; selecting one clears another, so one click
        /// raises two events and runs two reloads.
        /// </summary>
        private void rdoDaIn_CheckedChanged(object sender, EventArgs e)
        {
            ButtonClick(ctrlbtn.btnXem, e);
        }

        private void SortData()
        {
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        private void mcboColumnSort_ValueChanged(object sender, EventArgs e)
        {
            SortData();
        }

        private void mcboSortCondition_ValueChanged(object sender, EventArgs e)
        {
            SortData();
        }

        private void mnuCollapse_Click(object sender, EventArgs e)
        {
            dgHD.CollapseRecords();
        }

        private void mnuExpand_Click(object sender, EventArgs e)
        {
            dgHD.ExpandRecords();
        }

        private void mnuExpand2_Click(object sender, EventArgs e)
        {
            dgSP.ExpandRecords();
        }

        private void mnuCollapse2_Click(object sender, EventArgs e)
        {
            dgSP.CollapseRecords();
        }

        /// <summary>
        /// Each row-count handler sets the print button only while its own tab is selected, so a
        /// grid that changes in the background leaves the button alone.
        /// </summary>
        private void dgHD_RowCountChanged(object sender, EventArgs e)
        {
            if (tabThongKe.SelectedTab == tabTheoHD)
            {
                if (dgHD.RecordCount > 0)
                {
                    ctrlbtn.btnInan.Enabled = true;
                }
                else
                {
                    ctrlbtn.btnInan.Enabled = false;
                }
            }
        }

        private void dgSP_RowCountChanged(object sender, EventArgs e)
        {
            if (tabThongKe.SelectedTab == tabTheoSP)
            {
                if (dgSP.RecordCount > 0)
                {
                    ctrlbtn.btnInan.Enabled = true;
                }
                else
                {
                    ctrlbtn.btnInan.Enabled = false;
                }
            }
        }

        /// <summary>
        /// The read-only text box sits on the same spot as the combo and holds the department name
        /// used in the report titles.
        /// </summary>
        private void mcboKhoa_ValueChanged(object sender, EventArgs e)
        {
            txtTenKhoa.Text = mcboKhoa.Text;
        }

        private void rdoSPDaIn_CheckedChanged(object sender, EventArgs e)
        {
            ButtonClick(ctrlbtn.btnXem, e);
        }

        private void mcboLoaiKho_ValueChanged(object sender, EventArgs e)
        {
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            if (chkTheoNV.Checked)
            {
                mcboTheoNV.Enabled = true;
                mcboTheoNV.Value = "";
            }
            else
            {
                mcboTheoNV.Enabled = false;
                mcboTheoNV.Value = "";
            }
        }

        /// <summary>
        /// Checking the box enables the staff combo; in both states the value is cleared, so the
        /// staff filter starts empty after every toggle.
        /// </summary>
        private void chkTheoNV_CheckedChanged(object sender, EventArgs e)
        {
            if (chkTheoNV.Checked)
            {
                ClsCommon.setAttrControl(mcboTheoNV, true);
                mcboTheoNV.Value = "";
            }
            else
            {
                ClsCommon.setAttrControl(mcboTheoNV, false);
                mcboTheoNV.Value = "";
            }
        }

        private void mcboTheoNV_ValueChanged(object sender, EventArgs e)
        {
        }

        private void mcboTheoNV222_ValueChanged(object sender, EventArgs e)
        {
            ButtonClick(ctrlbtn.btnXem, e);
        }

        /// <summary>
        /// Prefix match on the record code, upper case like the item code search, and it replaces
        /// any row filter on dgHD.
        /// </summary>
        private void txtTimMaBA_TextChanged(object sender, EventArgs e)
        {
            try
            {
                DataTable dtview = (DataTable)dgHD.DataSource;
                dtview.DefaultView.RowFilter = " makh like '" + txtTimMaBA.Text.Trim().Replace("'", "''") + "%'";
            }
            catch
            {
                MsgBoxAdv.Warning("Có ký tự đặc biệt trong chuỗi tìm kiếm.");
            }
        }

        private void txtTimHoTen_TextChanged(object sender, EventArgs e)
        {
            try
            {
                DataTable dtview = (DataTable)dgHD.DataSource;
                // Unlike the code search, the name search matches anywhere in the name: "AN" gives
                // " noidung like '%AN%'".
                dtview.DefaultView.RowFilter = " noidung like '%" + txtTimHoTen.Text.Trim().Replace("'", "''") + "%'";
            }
            catch
            {
                MsgBoxAdv.Warning("Có ký tự đặc biệt trong chuỗi tìm kiếm.");
            }
        }

        private void chkSPToaKB_CheckedChanged(object sender, EventArgs e)
        {
            ButtonClick(ctrlbtn.btnXem, e);
        }

        private void chkSPToaMo_CheckedChanged(object sender, EventArgs e)
        {
            ButtonClick(ctrlbtn.btnXem, e);
        }

        /// <summary>
        /// The three prescription boxes can be combined; each change reloads the current tab with
        /// all three flags.
        /// </summary>
        private void rdoToaKCB_CheckedChanged(object sender, EventArgs e)
        {
            ButtonClick(ctrlbtn.btnXem, e);
        }

        private void rdoToaTinhPhi_CheckedChanged(object sender, EventArgs e)
        {
            ButtonClick(ctrlbtn.btnXem, e);
        }

        private void rdoToaKoTinhPhi_CheckedChanged(object sender, EventArgs e)
        {
            ButtonClick(ctrlbtn.btnXem, e);
        }

        private void cboLoaiKho_ButtonClick(object sender, EventArgs e)
        {
            MsgBoxAdv.Warning((sender.GetType().GetProperty("Name").GetValue(sender, null)?.ToString() ?? ""));
        }

        /// <summary>
        /// Reloads once the patient-type list is closed, and only after load has finished.
        /// </summary>
        private void cboDsDoiTuong_CloseUp(object sender, EventArgs e)
        {
            if (LoadFormFinish)
            {
                ButtonClick(ctrlbtn.btnXem, e);
            }
        }

        private void dgSPChiTiet_RowCountChanged(object sender, EventArgs e)
        {
            if (tabThongKe.SelectedTab == tabTheoSPChiTiet)
            {
                if (dgSPChiTiet.RecordCount > 0)
                {
                    ctrlbtn.btnInan.Enabled = true;
                }
                else
                {
                    ctrlbtn.btnInan.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Closing the warehouse-type picker refreshes the warehouse list for the checked types,
        /// checks every warehouse in it, and filters dgSP by type alone; warehouse choices made
        /// earlier are dropped.
        /// </summary>
        private void cboLoaiKho_CloseUp(object sender, EventArgs e)
        {
            if (LoadFormFinish)
            {
                object[] dsLoaiKho = cboLoaiKho.CheckedValues;
                string vLOAIKHO = "";
                if (dsLoaiKho != null)
                {
                    foreach (object vCV in dsLoaiKho)
                    {
                        if ((vCV?.ToString() ?? "") == "")
                        {
                            break;
                        }
                        else
                        {
                            if (vLOAIKHO == "")
                                vLOAIKHO = "'" + vCV.ToString().Replace("'", "''") + "'";
                            else
                                vLOAIKHO = vLOAIKHO + ",'" + vCV.ToString().Replace("'", "''") + "'";
                        }
                    }
                }

                // Cleared before the new source is set so checks from the previous type list don't
                // carry over.
                cboKho.Clear();
                cboKho.DropDownDataSource = objThongKe.GetDsKhoql(vLOAIKHO);
                cboKho.CheckAll();

                // An empty list is stored as "''" so cboKho_CloseUp can tell no type apart from a
                // chosen type list.
                if (vLOAIKHO == "")
                    vLOAIKHO = "''";
                strLoaiKho = vLOAIKHO;
                DataTable dtview = (DataTable)dgSP.DataSource;
                if (vLOAIKHO != "''")
                {
                    // Example: types A and B give " kho IN ('A','B')".
                    dtview.DefaultView.RowFilter
                        = " kho IN (" + vLOAIKHO + ")";
                }
                else
                {
                    dtview.DefaultView.RowFilter
                        = "";
                }
            }

        }

        /// <summary>
        /// Rebuilds the dgSP filter from the checked warehouses combined with the type list saved
        /// by cboLoaiKho_CloseUp.
        /// </summary>
        private void cboKho_CloseUp(object sender, EventArgs e)
        {
            if (LoadFormFinish)
            {
                object[] dsKho = cboKho.CheckedValues;
                string vKHOQL = "";
                if (dsKho != null)
                {
                    foreach (object vK in dsKho)
                    {
                        if ((vK?.ToString() ?? "") == "")
                        {
                            break;
                        }
                        else
                        {
                            // Builds the same kind of quoted list as the type picker: warehouses X
                            // and Y give "'X','Y'".
                            if (vKHOQL == "")
                                vKHOQL = "'" + vK + "'";
                            else
                                vKHOQL = vKHOQL + ",'" + vK + "'";
                        }
                    }
                }

                DataTable dtview = (DataTable)dgSP.DataSource;
                // Warehouse and type conditions are combined, the type only when one is chosen.
                // With no warehouse checked, the filter falls back to the type filter alone, or to
                // none.
                if (vKHOQL != "")
                {
                    // Example: warehouses X, Y and types A give " khoql IN ('X','Y') AND kho IN
                    // ('A')".
                    dtview.DefaultView.RowFilter
                        = " khoql IN (" + vKHOQL + ")" + (strLoaiKho == "''" || strLoaiKho == "" ? "" : " AND kho IN (" + strLoaiKho + ")");
                }
                else
                {
                    if (strLoaiKho == "''" || strLoaiKho == "")
                    {
                        dtview.DefaultView.RowFilter = "";
                    }
                    else
                    {
                        dtview.DefaultView.RowFilter
                            = " kho IN (" + strLoaiKho + ")";
                    }
                }
            }

        }

        /// <summary>
        /// Only the display format changes here; ButtonClick passes chkTheoGio to the adapter
        /// separately.
        /// </summary>
        private void chkTheoGio_Click(object sender, EventArgs e)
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

        /// <summary>
        /// The drop-down command on the print button matches by key and prints the selected product
        /// tab without grouping by product group.
        /// </summary>
        private void uiCommand_CommandClick(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            if (e.Command.Key == cmd_Print_TheoSP_KoGroupNhom.Key)
                PrintTheoSP(false);
        }
    }
}
