/*
 * Shows and edits retail issue documents for a stock unit: the upper grid lists documents and the
 * lower grid lists the lines of the selected one, with patient fields beside them. The constructor
 * stores the caller's context and reads the printer options to decide whether stock is tracked by
 * lot (`solo`). It then builds the `XKXuatBLAdapter` that the other methods use for data access.
 * The Load handler fills the combos and the document list and, unless opened for search, rolls
 * back a leftover temporary add. `controlStatus` switches the form between edit and view mode, and
 * the label-printing buttons work only in view mode.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using Janus.Windows.GridEX;
using Janus.Windows.GridEX.EditControls;
using Janus.Windows.EditControls;
using Janus.Windows.CalendarCombo;
using DevExpress.XtraEditors;
using OTH.Entity.current;
using OTH.Common;
using OTH.Adapter;
using OTH.ClsPostgres;
using OTH.SQLPg;
using OTH.Entity;
using OTH.Entity.HosPrinter;
using OTH.Model;
using OTH.XForms.HosPrinter;
using OTH.CtrlDev.ClsXtraRPT.Forms;
using HospitalToaThuoc.XtraReports;
using HosPrinter.BangKe.Classes;
using HosPrinter.BangKe.Reports;

namespace HosPrinter.BangKe.Forms
{
    public partial class InvoiceDetailForm : Form
    {
        /// <summary>
        /// Age-unit lookup built by `load_DVTuoi`, with id 1 = years ("Tuổi"), 2 = months ("Tháng")
        /// and 3 = days ("Ngày").
        /// </summary>
        private DataTable dtDVTuoi;
        /// <summary>
        /// Gender lookup built by `load_GioiTinh`: value 1 is "Nam" (male) and 0 is "Nữ" (female).
        /// </summary>
        private DataTable dtGioiTinh;
        /// <summary>
        /// Created once at the end of the constructor with the accounting month/year, unit codes
        /// and lot-tracking mode; `LoadData`, `CheckTemp` and `CancelAddNew` all go through it.
        /// </summary>
        private XKXuatBLAdapter objXKXuatBL;
        /// <summary>
        /// Opened at the start of the Load handler and closed both on success and in its catch
        /// block.
        /// </summary>
        private Status.ClsStatus StatusWindow;
        /// <summary>
        /// Working date from the caller; Load turns it into `NumberNgaylv`, and `controlNull` uses
        /// it as the default document date.
        /// </summary>
        private DateTime NgayLV;
        private string strMaKhoCPCha;
        private string strMaKhoCP;
        private string strTenKhoCP;
        private string strMadvCP;
        private FrmPrintReport objReport2;
        public int s_tuoi;
        public int s_dvttuoi;
        public DateTime s_ngaysinh;
        private FrmPrintReport fPrintC21;
        private FrmPrintReport fPrintMauSo7Nghien;
        private FrmPrintReport fPrintMauSo7HuongTT;
        private FrmPrintReport objReportPhieuThu;
        private Panel panel2;
        private GridEX dgDs;
        private Panel panel3;
        private UIGroupBox grpInf;
        private CalendarCombo cboNgay;
        private EditBox txtSoHD;
        private Label label4;
        private Label label3;
        private Label label1;
        private Panel panel4;
        private Panel panel1;
        private Panel panel5;
        private ControlButton.ControlButton ctrlbtn;
        private GridEX dgChiTiet;
        private Panel panel6;
        private NumericEdit txtSoLuong;
        private EditBox txtMaHang;
        private EditBox txtTenHang;
        private EditBox txtDVT;
        private Label label2;
        private EditBox txtHoTenBS;
        private IntegerUpDown numTuoi;
        private EditBox txtDiaChi;
        private Label label5;
        private Label label6;
        private Label label21;
        private CalendarCombo cboNgaySinh;
        private Label label41;
        private EditBox txtKQCDoan;
        private Label label14;
        private EditBox txtHoTenBN;
        private EditBox txtMaKH;
        private Panel panel7;
        private NumericEdit ingayhd;
        private UIGroupBox grpFind;
        private UIButton btnDelDetail;
        private UIButton btnUpdDetail;
        private UIButton btnAddDetail;
        private EditBox txtValue;
        private Button btnFindCancel;
        private MultiColumnCombo mcboFind;
        private Label label11;
        private Label label17;
        private EditBox txtTenLoaiToa;
        private EditBox txtLoaiToa;
        private Label label7;
        private NumericEditBox numSoNgayUong;
        private Label lblSoNgayUong;
        private UIGroupBox grpTatca;
        private RadioButton rdoCaThang;
        private RadioButton rdoTheoNgay;
        private UIGroupBox grpTonCuoi;
        private NumericEdit txtTonCuoi;
        private UIButton btnBoquaDetail;
        private UIButton btnLuuDetail;
        private MultiColumnCombo mcboGT;
        private MultiColumnCombo mcboDVTuoi;
        private UIButton btnInCustom;
        private NumericEditBox numPTBanLe;
        private Label label8;
        private EditBox cachuongEditBox;
        private PanelControl IntemToathuocPanelControl;
        private TableLayoutPanel tableLayoutPanel1;
        private DropDownButton inTemAllDropDownButton;
        private DropDownButton inTemSohdDropDownButton;
        private DropDownButton inTemSohdMahhDropDownButton;
        private ButtonEdit qrStatus;
        private OTH.XForms.UserControl.v1._1.TienIchHangHoa ckTienIchHangHoa;

        /// <summary>
        /// Works on a copy of the detail grid's table so the extra column never reaches the bound
        /// data; the grid's DataSource must be a `DataTable` for the cast and `Copy` to succeed.
        /// </summary>
        private DataTable GetDtThuocInTem()
        {
            DataTable dtInTem = ((DataTable)dgChiTiet.DataSource).Copy();
            if (dtInTem.IsRowCountGreater0())
            {
                // An existing `hotenbs` column is kept as it is; otherwise a computed column
                // repeats the doctor name on every row.
                if (!dtInTem.Columns.Contains("hotenbs"))
                {
                    // Single quotes are doubled so the name is a valid column-expression literal,
                    // e.g. O'Hara becomes 'O''Hara'.
                    string expression = "'" + txtHoTenBS.Text.Replace("'", "''") + "'";
                    dtInTem.Columns.Add("hotenbs", typeof(string), expression);
                }
            }
            return dtInTem;
        }

        /// <summary>
        /// Label printing is offered only when the configured code is found inside the
        /// pipe-delimited list; otherwise the panel stays hidden and no click handlers are
        /// attached.
        /// </summary>
        private void InitializeInTemChiDinhUong()
        {
            IntemToathuocPanelControl.Visible = false;
            if (CommonMethod.ContainsIgnoreCase("|96148|96152|96133|", OTH.Adapter.Common.HisSystemObj.mabvbh))
            {
                IntemToathuocPanelControl.Visible = true;
                inTemAllDropDownButton.Click += (sender, e) =>
                {
                    // Each handler returns at once unless the form is in view status, so labels
                    // can't be printed while a document is being edited.
                    if (fStatus != FormStatus.Xem) return;
                    DataTable dtInTem = GetDtThuocInTem();
                    if (dtInTem.IsRowCountGreater0())
                    {
                        InTemChiDinhUong(dtInTem, "", "");
                    }
                };
                // Prints only the lines that share the `sohd` of the selected detail row; with no
                // selected row `sohd` stays empty and nothing is printed.
                inTemSohdDropDownButton.Click += (sender, e) =>
                {
                    if (fStatus != FormStatus.Xem) return;
                    DataTable dtInTem = GetDtThuocInTem();
                    if (dtInTem.IsRowCountGreater0())
                    {
                        string sohd = "";
                        GridEXRow gridRow = dgChiTiet.GetRow();
                        if (gridRow.IsNotNull())
                        {
                            DataRow row = ((DataRowView)gridRow.DataRow).Row;
                            sohd = row["sohd"].toVString();
                        }
                        if (sohd != "") InTemChiDinhUong(dtInTem, sohd, "");
                    }
                };
                // Narrows further to one item: both `sohd` and `mahh` of the selected row must be
                // non-empty.
                inTemSohdMahhDropDownButton.Click += (sender, e) =>
                {
                    if (fStatus != FormStatus.Xem) return;
                    DataTable dtInTem = GetDtThuocInTem();
                    if (dtInTem.IsRowCountGreater0())
                    {
                        string sohd = "";
                        string mahh = "";
                        GridEXRow gridRow = dgChiTiet.GetRow();
                        if (gridRow.IsNotNull())
                        {
                            DataRow row = ((DataRowView)gridRow.DataRow).Row;
                            sohd = row["sohd"].toVString();
                            mahh = row["mahh"].toVString();
                        }
                        if (sohd != "" && mahh != "") InTemChiDinhUong(dtInTem, sohd, mahh);
                    }
                };
            }
        }

        /// <summary>
        /// Picks a printer, copies patient header fields into the static `ClsInToaThuoc` fields,
        /// then prints; if no printer is chosen, nothing is printed and the static fields are left
        /// unchanged.
        /// </summary>
        private void InTemChiDinhUong(DataTable dtInTem, string sohd = "", string mahh = "")
        {
            string printerName = "";
            // Only for code 96133 is the printer read from the system setting; for any other code,
            // or when that setting is empty, the dialog below is shown.
            if (OTH.Adapter.Common.HisSystemObj.mabvbh == "96133") printerName = OTH.Adapter.Common.HisSystemObj.FindGiaTriSYSSring("temchidinhuong.tenmayin");
            if (printerName.IsEmpty())
            {
                XFrmPrintDia printDialog = new XFrmPrintDia("Chọn máy In - In phiếu chỉ định uống [toa thuốc]");
                printDialog.ShowDialog(this);
                // Cancelling the dialog leaves `printerName` empty, which skips printing.
                if (printDialog.bDongY) printerName = printDialog.sPrinter;
            }
            if (printerName.IsNotEmpty())
            {
                ClsInToaThuoc.Mabn = txtMaKH.Text;
                // `Makb` is given the same value as `Mabn`.
                ClsInToaThuoc.Makb = ClsInToaThuoc.Mabn;
                ClsInToaThuoc.Hotenbn = txtHoTenBN.Text;
                ClsInToaThuoc.Tuoi = numTuoi.Text;
                ClsInToaThuoc.Dvttuoi = mcboDVTuoi.Text;
                ClsInToaThuoc.Gioitinh = mcboGT.Text;
                // `CopyToDataTable` throws when no row matches; the callers take `sohd`/`mahh`
                // from a row of the same table, so at least that row matches. With `sohd` empty,
                // the whole table is printed.
                if (sohd != "" && mahh == "") dtInTem = dtInTem.AsEnumerable().Where(r => r["sohd"].toVString() == sohd).CopyToDataTable();
                if (sohd != "" && mahh != "") dtInTem = dtInTem.AsEnumerable().Where(r => r["sohd"].toVString() == sohd && r["mahh"].toVString() == mahh).CopyToDataTable();
                ClsInToaThuoc.InTemChiDinhUong(dtInTem, strUserName, printerName);
            }
        }

        /// <summary>
        /// Lazily loads the first row whose `khocp` equals `strMaKhoCP` and caches it in
        /// `m_dmkhocp`; later reads reuse the cache and never query again.
        /// </summary>
        private dmkhocp dmkhocp
        {
            get
            {
                if (m_dmkhocp.IsNull())
                {
                    dmkhocp filter = new dmkhocp { khocp = strMaKhoCP };
                    m_dmkhocp = CmdPgSQL.getFirstRow(GenerateSelect.CreateSQLSelectAllFieldsByFields(filter, O2.OfParaName<dmkhocp>(filter, x => new { khocp = x.khocp }))).createEntityFromRow<dmkhocp>();
                }
                return m_dmkhocp;
            }
        }

        private int iRow = 0;
        public double stockOnHand = 0d;
        private string strSTT = "";
        private bool bSuaHang = false;
        private string strSoHD = "";
        private string strMaHang = "";
        private double vatPrice = 0d;
        private double sellPrice = 0d;
        private double dSoLuong = 0d;
        private string strHangDung = "";
        private string strMahhUpdate = "";
        private bool bClickGrid = false;
        private DataTable dtLoHH = new DataTable();
        private DataTable dtChiTiet = new DataTable();
        private DataTable dtDsChungTu = new DataTable();
        /// <summary>
        /// Starts as view status; `controlStatus(false)` resets it to view, and the label-print
        /// handlers check it.
        /// </summary>
        private FormStatus fStatus = FormStatus.Xem;
        private string strThang = "";
        private string strNam = "";
        private string strTenSoYTe = "";
        private string strTenBV = "";
        private string strTendvCP = "";
        private string strUserName = "";
        private string strTenMay = "";
        private string strDongvaTayDuoc = "";
        private string strTimkiemhh = "";
        private int intLoaiToa = 0;
        private int NumberNgaylv = 0;
        private string strFullName = "";
        public bool Search = false;
        private string strKhoaDuoc = "";
        /// <summary>
        /// Selects which option block (`Khoaduoc` or `Nhathuoc`) the constructor reads the
        /// lot-tracking setting from.
        /// </summary>
        private V_PrinterRunAs v_PrinterRunAs = V_PrinterRunAs.Khoaduoc;
        /// <summary>
        /// Stays `Khong` unless the selected option block says `Co`; it is passed to the adapter
        /// and to `CancelAddNew`.
        /// </summary>
        private V_QuanlyKhoTheoLoHangHoa v_QuanlyKhoTheoLoHangHoa = V_QuanlyKhoTheoLoHangHoa.Khong;
        private dmkhocp m_dmkhocp = null;
        private double editVatPrice = 0d;
        private double editSellPrice = 0d;
        private string HandungSua = "";
        private string VisaSua = "";
        private string SoloSua = "";
        private DataTable dtChinh = new DataTable();
        private DataTable dtSuaHangHetTon = new DataTable();
        /// <summary>
        /// Display texts for the two prescription kinds (Eastern and Western medicine).
        /// </summary>
        private string strToaDongY = "Toa Đông Y";
        private string strToaTayY = "Toa Tây Y";
        public string s_hoten = "";
        public int s_gioitinh_value = 0;
        public string s_gioitinh_diengiai = "";
        public string s_diachi = "";
        public string s_chuandoan = "";
        public string s_bschidinh = "";
        public int s_ngayuong = 1;
        public DataTable s_dtChiTiet = new DataTable();
        private double editQuantity = 0d;
        private FormStatus fDetail = FormStatus.XemCT;
        private double tonkhott = 0d;
        /// <summary>
        /// Read once from `CmdPgSQL.DATESYS` when the form is constructed, not each time it is
        /// used.
        /// </summary>
        private DateTime dNgayHeThong = CmdPgSQL.DATESYS;
        private int iTuoi = 0;
        private bool cboGTPress = false;
        private bool? _IsUseQRCode = null;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Control setup must come first because everything after it touches controls. Lot mode is
        /// decided before the adapter is built because the adapter receives it. `intLoaiToa` is
        /// still 0 when passed here.
        /// </summary>
        public InvoiceDetailForm(Janus.Windows.Common.VisualStyleManager visualStyleManager, string pKhoaDuoc, string pFullName, DateTime pNgayLV, string pThangKT, string pNamKT, string pTenSoYTe, string pTenBV, string pMadvCP, string pTendvCP, string pMaKhoCPCha, string pMaKhoCP, string pTenKhoCP, string pUserName, string pTenMay, V_PrinterRunAs v_PrinterRunAs = V_PrinterRunAs.Khoaduoc)
        {
            InitializeComponent();
            ClsCommon.visualStyle(this, visualStyleManager);
            Ctrl.CopyOnGrid.SetCopyOnGrid(this);
            strKhoaDuoc = pKhoaDuoc;
            strFullName = pFullName;
            NgayLV = pNgayLV;
            strTenSoYTe = pTenSoYTe;
            strThang = pThangKT;
            strNam = pNamKT;
            strTenBV = pTenBV;
            strMadvCP = pMadvCP;
            strTendvCP = pTendvCP;
            strMaKhoCPCha = pMaKhoCPCha;
            strMaKhoCP = pMaKhoCP;
            strTenKhoCP = pTenKhoCP;
            strUserName = pUserName;
            strTenMay = pTenMay;
            this.v_PrinterRunAs = v_PrinterRunAs;
            try
            {
                switch (this.v_PrinterRunAs)
                {
                    case V_PrinterRunAs.Khoaduoc:
                        if (OTH.Adapter.Common.HisObj.OptionPrinter.Khoaduoc.V_QuanlyKhoTheoLoHangHoa == V_QuanlyKhoTheoLoHangHoa.Co)
                        {
                            v_QuanlyKhoTheoLoHangHoa = V_QuanlyKhoTheoLoHangHoa.Co;
                        }
                        break;
                    case V_PrinterRunAs.Nhathuoc:
                        if (OTH.Adapter.Common.HisObj.OptionPrinter.Nhathuoc.V_QuanlyKhoTheoLoHangHoa == V_QuanlyKhoTheoLoHangHoa.Co)
                        {
                            v_QuanlyKhoTheoLoHangHoa = V_QuanlyKhoTheoLoHangHoa.Co;
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message);
                grpTonCuoi.Text = "Tồn cuối";
            }
            // The lot column is hidden by default and shown only under lot tracking, matching the
            // "[Có theo SỐ LÔ]" group title.
            dgChiTiet.RootTable.Columns["solo"].Visible = false;
            if (v_QuanlyKhoTheoLoHangHoa == V_QuanlyKhoTheoLoHangHoa.Co)
            {
                grpTonCuoi.Text = "Tồn cuối [Có theo SỐ LÔ]";
                dgChiTiet.RootTable.Columns["solo"].Visible = true;
            }
            objXKXuatBL = new XKXuatBLAdapter(pThangKT, pNamKT, pMadvCP, pMaKhoCP, pMaKhoCPCha, pUserName, pTenMay, intLoaiToa, v_QuanlyKhoTheoLoHangHoa);
            InitializeInTemChiDinhUong();
            InitializeQrCode();
        }

        /// <summary>
        /// Rows are accepted as they are added so the table holds no pending changes; the default
        /// selection is 1 (years).
        /// </summary>
        private void load_DVTuoi()
        {
            dtDVTuoi = new DataTable("dtDVTuoi");
            dtDVTuoi.Columns.Add(new DataColumn("id", typeof(int)));
            dtDVTuoi.Columns.Add(new DataColumn("dvtuoi", typeof(string)));
            DataRow yearRow = dtDVTuoi.NewRow();
            yearRow["id"] = 1;
            yearRow["dvtuoi"] = "Tuổi";
            dtDVTuoi.Rows.Add(yearRow);
            dtDVTuoi.AcceptChanges();
            DataRow monthRow = dtDVTuoi.NewRow();
            monthRow["id"] = 2;
            monthRow["dvtuoi"] = "Tháng";
            dtDVTuoi.Rows.Add(monthRow);
            dtDVTuoi.AcceptChanges();
            DataRow dayRow = dtDVTuoi.NewRow();
            dayRow["id"] = 3;
            dayRow["dvtuoi"] = "Ngày";
            dtDVTuoi.Rows.Add(dayRow);
            dtDVTuoi.AcceptChanges();
            mcboDVTuoi.DataSource = dtDVTuoi;
            mcboDVTuoi.ValueMember = "id";
            mcboDVTuoi.DisplayMember = "dvtuoi";
            mcboDVTuoi.Value = 1;
        }

        /// <summary>
        /// Unlike the age-unit combo, no default value is selected here.
        /// </summary>
        private void load_GioiTinh()
        {
            dtGioiTinh = new DataTable("dtGioiTinh");
            dtGioiTinh.Columns.Add(new DataColumn("gioitinh", typeof(int)));
            dtGioiTinh.Columns.Add(new DataColumn("tengioitinh", typeof(string)));
            DataRow maleRow = dtGioiTinh.NewRow();
            maleRow["gioitinh"] = 1;
            maleRow["tengioitinh"] = "Nam";
            dtGioiTinh.Rows.Add(maleRow);
            dtGioiTinh.AcceptChanges();
            DataRow femaleRow = dtGioiTinh.NewRow();
            femaleRow["gioitinh"] = 0;
            femaleRow["tengioitinh"] = "Nữ";
            dtGioiTinh.Rows.Add(femaleRow);
            dtGioiTinh.AcceptChanges();
            mcboGT.DataSource = dtGioiTinh;
            mcboGT.ValueMember = "gioitinh";
            mcboGT.DisplayMember = "tengioitinh";
        }

        /// <summary>
        /// Search choices for the find combo: `tenkhbl` is labelled patient name and `sohd` is
        /// labelled document number; Load preselects `tenkhbl`.
        /// </summary>
        private DataTable GetLoaiFind()
        {
            DataTable table = new DataTable();
            table.Columns.Add("IdFind");
            table.Columns.Add("Find");
            DataRow row = table.NewRow();
            row["IdFind"] = "tenkhbl";
            row["Find"] = "Họ tên bệnh nhân";
            table.Rows.Add(row);
            row = table.NewRow();
            row["IdFind"] = "sohd";
            row["Find"] = "Số HĐ";
            table.Rows.Add(row);
            table.AcceptChanges();
            return table;
        }

        /// <summary>
        /// The month radio button picks a whole-month list over a list for the working day;
        /// `NumberNgaylv` must already be set, which Load does first.
        /// </summary>
        private void LoadData()
        {
            dtDsChungTu = objXKXuatBL.GetDsChungTu(NumberNgaylv, rdoCaThang.Checked);
            dgDs.DataSource = dtDsChungTu;
        }

        private void FrmXKKhoLe_Load(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                StatusWindow = new Status.ClsStatus();
                strDongvaTayDuoc = HOSSytem.GetThamSo("DongvaTayDuoc");
                // Must precede `LoadData`, which passes this number to `GetDsChungTu`.
                NumberNgaylv = NgayLV.toLibraryAppNgay2Number();
                load_DVTuoi();
                load_GioiTinh();
                LoadData();
                mcboFind.DataSource = GetLoaiFind();
                mcboFind.Value = "tenkhbl";
                // Runs after `LoadData`, because leaving edit mode resumes binding on
                // `dgDs.DataSource`.
                controlStatus(false);
                binding();
                StatusWindow.Close();
                this.Cursor = Cursors.Default;
                // Only the first temp row is checked; when its `formstatus` is "T", the unfinished
                // add is cancelled using that row's own working date rather than `NgayLV`.
                if (!Search)
                {
                    DataTable dtTemp = objXKXuatBL.CheckTemp();
                    if (dtTemp != null && dtTemp.Rows.Count > 0)
                    {
                        string formStatus = dtTemp.Rows[0]["formstatus"]?.ToString() ?? "";
                        if (formStatus == "T")
                        {
                            DateTime ngaylv = Convert.ToDateTime(dtTemp.Rows[0]["ngaylv"]);
                            objXKXuatBL.CancelAddNew(ngaylv, dtTemp, v_QuanlyKhoTheoLoHangHoa);
                        }
                    }
                }
                ClsCommon.setAttrControl(txtMaKH, false);
                CancelButton = ctrlbtn.btnThoat;
                // With an empty list, the text-changed handler is called by hand, and the
                // row-count handler is always called once so dependent controls match the loaded
                // list.
                if (dgDs.RowCount == 0)
                {
                    txtSoHD_TextChanged(txtSoHD, e);
                }
                dgDs_RowCountChanged(dgDs, e);
                strTimkiemhh = HOSSytem.GetThamSo("timkiemhh");
                // Search mode goes straight into adding a new document, as if the Add button had
                // been clicked.
                if (Search)
                {
                    buttonclick(ctrlbtn.btnThem, e);
                }
                ButtonStatusDetail(FormStatus.XemForm);
                // The extra amount column and the retail percentage apply only when `mabvbh` is
                // 93102.
                dgChiTiet.RootTable.Columns["thanhtientang"].Visible = HOSSytem.GetThamSo("mabvbh") == "93102";
                if (HOSSytem.GetThamSo("mabvbh") == "93102")
                {
                    // Prefixing "0" makes an empty setting parse as 0, and "15" becomes "015",
                    // which is 15.
                    numPTBanLe.Value = Convert.ToDecimal("0" + HOSSytem.GetThamSo("ptbanle"));
                }
                else numPTBanLe.Value = 0;
                ckTienIchHangHoa.Visible = OTH.Adapter.Common.HisPrivateCode.MabvIsKhoTienIch;
            }
            catch (Exception ex)
            {
                StatusWindow.Close();
                this.Cursor = Cursors.Default;
                ClsCommon.CatchException(ex);
            }
        }

        /// <summary>
        /// Clears the header fields and unbinds the detail grid; the document date falls back to
        /// the working date.
        /// </summary>
        private void controlNull()
        {
            txtSoHD.Text = "";
            cboNgay.Value = NgayLV;
            txtMaKH.Text = "";
            txtHoTenBN.Text = "";
            txtKQCDoan.Text = "";
            txtHoTenBS.Text = "";
            numTuoi.Value = 0;
            numSoNgayUong.Value = 0;
            dgChiTiet.DataSource = null;
            cboNgay.Focus();
        }

        /// <summary>
        /// Update is enabled when there are lines; Delete is only ever disabled here and otherwise
        /// keeps the state `controlStatus` gave it.
        /// </summary>
        private void setStatusBtnDetail()
        {
            if (dgChiTiet.RowCount == 0)
            {
                btnUpdDetail.Enabled = false;
                btnDelDetail.Enabled = false;
            }
            else
            {
                btnUpdDetail.Enabled = true;
            }
        }

        /// <summary>
        /// `true` means edit mode: entry fields are unlocked while the document list, search box
        /// and day/month choice are locked, so the selected document can't change during an edit.
        /// `false` does the reverse.
        /// </summary>
        private void controlStatus(bool pStatus)
        {
            ClsCommon.setAttrControl(txtHoTenBN, pStatus);
            ClsCommon.setAttrControl(txtHoTenBS, pStatus);
            ClsCommon.setAttrControl(mcboGT, pStatus);
            ClsCommon.setAttrControl(mcboDVTuoi, pStatus);
            ClsCommon.setAttrControl(cboNgaySinh, pStatus);
            ClsCommon.setAttrControl(txtDiaChi, pStatus);
            ClsCommon.setAttrControl(txtKQCDoan, pStatus);
            ClsCommon.setAttrControl(txtMaHang, pStatus);
            ClsCommon.setAttrControl(cachuongEditBox, pStatus);
            ClsCommon.setAttrControl(txtSoLuong, pStatus);
            ClsCommon.setAttrControl(numSoNgayUong, pStatus);
            grpFind.Enabled = !pStatus;
            rdoTheoNgay.Enabled = !pStatus;
            rdoCaThang.Enabled = !pStatus;
            dgDs.Enabled = !pStatus;
            ClsCommon.setAttrControl(numTuoi, pStatus);
            txtMaHang.ReadOnly = !pStatus;
            cachuongEditBox.ReadOnly = !pStatus;
            txtSoLuong.ReadOnly = !pStatus;
            // The closing-stock box is cleared on every switch so a figure from the previous line
            // doesn't carry over.
            txtTonCuoi.Clear();
            btnAddDetail.Enabled = pStatus;
            btnUpdDetail.Enabled = pStatus;
            btnDelDetail.Enabled = pStatus;
            txtHoTenBN.ReadOnly = !pStatus;
            if (pStatus)
            {
                setStatusBtnDetail();
                ctrlbtn.ButtonState = ControlButton.CtrlBtnStateEnum.Edit;
                // Clearing `CancelButton` stops Esc from closing the form in the middle of an
                // edit; view mode gives Esc back to the Exit button.
                CancelButton = null;
            }
            else
            {
                // Binding on the document list is resumed when leaving edit mode; this needs a
                // DataSource on dgDs, which LoadData sets.
                this.BindingContext[dgDs.DataSource].ResumeBinding();
                fStatus = FormStatus.Xem;
                ctrlbtn.ButtonState = ControlButton.CtrlBtnStateEnum.View;
                controlEnableDisable();
                ctrlbtn.btnThem.Focus();
                CancelButton = ctrlbtn.btnThoat;
            }
            // The net effect is (previous state AND `MabvIsUsedHddtVnpt`) OR
            // `MabvUsePrinterCreateThuchi`; e.g. a disabled button with the second flag true ends
            // up enabled.
            ctrlbtn.btnWord.Enabled = ctrlbtn.btnWord.Enabled && OTH.XForms.HosFees.callForm.MabvIsUsedHddtVnpt;
            if (!ctrlbtn.btnWord.Enabled) ctrlbtn.btnWord.Enabled = OTH.Adapter.Common.HisPrivateCode.MabvUsePrinterCreateThuchi;
        }

        /// <summary>
        /// With no documents, delete, edit and print are disabled; this method never enables them.
        /// </summary>
        private void controlEnableDisable()
        {
            if (dgDs.RowCount == 0)
            {
                ctrlbtn.btnXoa.Enabled = false;
                ctrlbtn.btnSua.Enabled = false;
                ctrlbtn.btnInan.Enabled = false;
            }
        }
    }
}
