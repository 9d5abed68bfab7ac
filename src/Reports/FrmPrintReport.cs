/*
 * A Windows Forms window that hosts a report viewer and fills one of several Crystal Reports
 * documents, chosen by a type key, from a DataTable and a set of named parameters. A constructor
 * stores the header texts and calls initReportsThongKeXuatKho, which creates the report object for
 * the key and sets the window title. The caller then fills the public dtReport, and may add
 * entries to ValuesParam, before the form is shown. On Load, showReportsThongKeXuatKho binds
 * dtReport, writes the parameters listed in NameParam and hands the report to the viewer.
 * ShowPrintC21 is a separate path that builds and shows the C21 issue slip straight from its own
 * arguments, and Dispose releases every report document the form created.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using CrystalDecisions.Windows.Forms;
using HosPrinter.BangKe.CLSAdapter;
using ClsExtensionMethods = OTH.Common.ClsExtensionMethods;
using CmdPgSQL = OTH.ClsPostgres.CmdPgSQL;
using HOSSytem = OTH.Model.HOSSytem;

namespace HosPrinter.BangKe.Reports
{
    public class FrmPrintReport : Form
    {
        /// <summary>
        /// Each report field is created only for the type key that needs it, so most stay null for
        /// a given form. Dispose allows for that.
        /// </summary>
        private RptBangKeXKPSP rptBangKeXKPSP;
        private RptBKXuatKhamBenhHD objRptBKXuatKhamBenhHD;
        public RptBanLe objRptPhieuThuNhaThuoc;
        private ReportClass objRptBKSPXuatBL;
        private ReportClass objRptBKXuatBanLe;
        private BaoCaoAdapter objBaoCao;

        public RptXuatKhoLe rptXuatKhoLe;

        public RptXuatThuocNghienMau7 objRptXuatThuocNghienMau7;
        private string strTenSoYTe = "";
        private string strTenBV = "";
        private string strTendvCP = "";
        private string strLoai = "";
        /// <summary>
        /// Parameter names that showReportsThongKeXuatKho sends to the report, in order. Each name
        /// is looked up in ValuesParam.
        /// </summary>
        public string[] NameParam = null;
        /// <summary>
        /// Maps report parameter names to values. The show method reads it by name, so a caller can
        /// add entries after construction.
        /// </summary>
        public Hashtable ValuesParam = new Hashtable();
        /// <summary>
        /// dtReport is bound as the data source on Load, so it must hold its rows before the form
        /// is shown.
        /// </summary>
        public DataSet ds = new DataSet();
        public DataTable dtReport = new DataTable();
        /// <summary>
        /// These two receipt documents are created with every form and released in Dispose with the
        /// others.
        /// </summary>
        public RptPhieuBanThuocNgang objRptPhieuBanThuoc = new RptPhieuBanThuocNgang();
        public RptPhieuBanThuocNgang2 objRptPhieuBanThuoc2 = new RptPhieuBanThuocNgang2();
        private string[] arrDefault = null;
        private string[] arrConfgbc = null;
        private string strChuKy = "";
        private string strThang = "";
        private string strNam = "";
        public string strSoHD = "";
        private Panel panel1;
        private ToolTip toolTip1;
        private ReportViewer.ReportViewer crvPrint;
        private IContainer components = null;

        #region Always Method

        /// <summary>
        /// Stores the month, year and header texts and prepares the report for pLoai. Unlike the
        /// other constructor, it does not seed ValuesParam with the hospital name or unit.
        /// </summary>
        public FrmPrintReport(string pThang, string pNam, string pLoai, string pTenSoYTe, string pTenBV, string pTendvCP)
        {
            this.InitializeComponent();
            this.strThang = pThang;
            this.strNam = pNam;
            this.strLoai = pLoai;
            this.strTenSoYTe = pTenSoYTe;
            this.strTenBV = pTenBV;
            this.strTendvCP = pTendvCP;
            this.ValuesParam = new Hashtable();
            this.objBaoCao = new BaoCaoAdapter();
            this.initReportsThongKeXuatKho(pLoai);
        }

        /// <summary>
        /// Note the argument order: unit name comes second, before health-department and hospital
        /// names, unlike the other constructor. The seeded tenbv, donvi and mauso entries are
        /// discarded when initReportsThongKeXuatKho resets ValuesParam for any "bk." key.
        /// </summary>
        public FrmPrintReport(string pLoai, string pTendvCP, string pTenSoYTe, string pTenBV)
        {
            this.InitializeComponent();
            this.strLoai = pLoai;
            this.strTenSoYTe = pTenSoYTe;
            this.strTenBV = pTenBV;
            this.strTendvCP = pTendvCP;
            this.objBaoCao = new BaoCaoAdapter();
            this.ValuesParam = new Hashtable();
            this.ValuesParam.Add("tenbv", this.strTenBV);
            this.ValuesParam.Add("donvi", "ĐƠN VỊ : " + this.strTendvCP);
            this.ValuesParam.Add("mauso", "Mẫu số : C21 - HD \n(Ban hành theo QĐ số: 19/2006/QĐ-BTC\n ngày 30/03/2006 của Bộ Tài Chính BTC)");
            this.initReportsThongKeXuatKho(pLoai);
        }

        /// <summary>
        /// Runs once when the form first shows. The report must therefore be chosen and dtReport
        /// filled before Show is called.
        /// </summary>
        private void FrmPrintReport_Load(object sender, EventArgs e)
        {
            this.showReportsThongKeXuatKho(this.strLoai);
            // Pressing Esc triggers the viewer's exit button.
            this.CancelButton = this.crvPrint.btnThoat;
        }
        /// <summary>
        /// Fills and shows the C21 issue slip without using dtReport or the type key. It relies on
        /// objBaoCao and strTendvCP from a constructor. If the form was built with a key
        /// showReportsThongKeXuatKho does not handle, Load leaves this report in the viewer. With a
        /// handled key, Load replaces it.
        /// </summary>
        public void ShowPrintC21(string pTenSoYTe, string pTenBV, string pLoaixn, string pSoPhieu, string pDonViNhan, string pLydo, string pXuatTaiKho,
            string pNgayThang, string pNguoiNhanHang, string CaptionForm, DataTable pData)
        {
            this.rptXuatKhoLe = new RptXuatKhoLe();
            this.rptXuatKhoLe.SetDataSource(pData);
            this.rptXuatKhoLe.SetParameterValue("soyte", pTenSoYTe);
            this.rptXuatKhoLe.SetParameterValue("TenBV", pTenBV);
            this.rptXuatKhoLe.SetParameterValue("donvi", "ĐƠN VỊ : " + this.strTendvCP);
            this.rptXuatKhoLe.SetParameterValue("MauSo", "Mẫu số : C21 - HD \n(Ban hành theo QĐ số: 19/2006/QĐ-BTC\n ngày 30/03/2006 của Bộ Tài Chính BTC)");
            this.rptXuatKhoLe.SetParameterValue("sophieu", "Số Phiếu: " + pSoPhieu);
            this.rptXuatKhoLe.SetParameterValue("donvinhan", pDonViNhan);
            this.rptXuatKhoLe.SetParameterValue("lydo", pLydo);
            this.rptXuatKhoLe.SetParameterValue("xuattaikho", pXuatTaiKho);
            object objtongtien = pData.Compute("SUM(thanhtien)", "");
            // Compute returns DBNull when there are no rows, which becomes 0. The total stays an
            // exact decimal, so the words follow the real total at any size.
            string strTongTien = Convert.ToDecimal(objtongtien == DBNull.Value ? 0 : objtongtien).ToString(System.Globalization.CultureInfo.InvariantCulture);
            // The total is formatted with the invariant culture so the decimal point survives the
            // text round trip into the Vietnamese words conversion.
            this.rptXuatKhoLe.SetParameterValue("tongtienchu", ClsExtensionMethods.ToStringNumberVN(ClsExtensionMethods.toDecimal(strTongTien)));
            this.rptXuatKhoLe.SetParameterValue("ngaythang", pNgayThang);
            this.rptXuatKhoLe.SetParameterValue("nguoinhanhang", pNguoiNhanHang);

            #region Chữ ký cuối báo cáo
            string strtenmauso = "Mẫu số : C21 - HD \n(Ban hành theo QĐ số: 19/2006/QĐ-BTC\n ngày 30/03/2006 của Bộ Tài Chính BTC)";
            string strChuKyMacDinh = "Người lập                     Người nhận                  Thủ kho                  Kế toán trưởng (Phụ trách BP)                      Trưởng đơn vị";
            this.rptXuatKhoLe.SetParameterValue("mauso", strtenmauso);
            // Fallback signature titles passed with the configured footer for the xuatc21 report.
            this.arrDefault = new string[] { "Trưởng khoa dược", "Người nhận", "Thủ kho", "Người lập" };
            this.arrConfgbc = this.objBaoCao.GetFooterBaocao(ClsCommon.ReportsConfig.xuatc21.ToString());
            // With no footer configured, a fixed line of five signature titles is used. Otherwise
            // SetFooterDung merges the configuration with arrDefault.
            if (this.arrConfgbc.Length == 0)
            {
                this.strChuKy = strChuKyMacDinh;
            }
            else
            {
                this.strChuKy = this.objBaoCao.SetFooterDung(this.arrConfgbc, this.arrDefault);
            }
            #endregion
            this.rptXuatKhoLe.SetParameterValue("tieudeduoi", this.strChuKy);
            DateTime date = CmdPgSQL.DATESYS;
            // The print timestamp and the issuing store are joined into one footer line.
            string ngayin = "Ngày giờ in: " + ClsCommon.TextNgayDMYHMS(date) + ". Kho cấp phát: " + pXuatTaiKho;
            this.rptXuatKhoLe.SetParameterValue("ngayin", ngayin);
            this.crvPrint.CrystalReportViewer.ReportSource = this.rptXuatKhoLe;
            this.Text = CaptionForm;
        }


        #endregion

        #region Method 
        /// <summary>
        /// Creates the report document for the type key and sets the window title. An unknown key
        /// creates nothing, and Load then shows an empty viewer. For every "bk." key, ValuesParam
        /// is replaced with an empty table. That is why the Hashtable.Add calls in
        /// showReportsThongKeXuatKho do not hit keys the second constructor already added.
        /// </summary>
        private void initReportsThongKeXuatKho(string pLoai)
        {
            switch (pLoai)
            {
                case "bk.xkbsp":
                    #region Phần Bảng kê xuất khám bệnh và thu hồi nợ của sản phẩm
                    this.rptBangKeXKPSP = new RptBangKeXKPSP();
                    this.Text = "Báo cáo xuất khám bệnh SP";
                    // Both product-listing keys use the same report class. This one keeps the
                    // second group level visible.
                    this.rptBangKeXKPSP.ReportDefinition.Sections["GroupHeaderSection2"].SectionFormat.EnableSuppress = false;
                    this.rptBangKeXKPSP.ReportDefinition.Sections["GroupFooterSection2"].SectionFormat.EnableSuppress = false;
                    this.ValuesParam = new Hashtable();
                    break;
                    #endregion
                case "bk.xkbsp_koGroupNhom":
                    #region Phần Bảng kê xuất khám bệnh và thu hồi nợ của sản phẩm
                    this.rptBangKeXKPSP = new RptBangKeXKPSP();
                    this.Text = "Báo cáo xuất khám bệnh SP";
                    // Suppressing the second group header and footer prints the list without that
                    // grouping level, the only difference from "bk.xkbsp".
                    this.rptBangKeXKPSP.ReportDefinition.Sections["GroupHeaderSection2"].SectionFormat.EnableSuppress = true;
                    this.rptBangKeXKPSP.ReportDefinition.Sections["GroupFooterSection2"].SectionFormat.EnableSuppress = true;
                    this.ValuesParam = new Hashtable();
                    break;
                    #endregion
                case "bk.xkbhd":
                    #region Phần Bảng kê xuất khám bệnh và thu hồi nợ của hóa đơn
                    this.objRptBKXuatKhamBenhHD = new RptBKXuatKhamBenhHD();
                    this.Text = "Báo cáo xuất khám bệnh HĐ";
                    this.ValuesParam = new Hashtable();
                    break;
                    #endregion
                case "bk.xblsp":
                    #region Phần Bảng kê xuất bán lẻ của sản phẩm
                    // One specific value of the mabvbh system parameter selects the "So10" layout.
                    // Any other value gives the standard one. The same test is used for the
                    // invoice listing below.
                    if (OTH.Model.HOSSytem.GetThamSo("mabvbh") == "93102")
                        this.objRptBKSPXuatBL = new RptBKSPTheoBSSo10();
                    else
                        this.objRptBKSPXuatBL = new RptBKSPTheoBS();
                    this.Text = "Báo cáo xuất bán lẻ SP";
                    this.ValuesParam = new Hashtable();
                    break;
                    #endregion
                case "bk.xblhd":
                    #region Phần Bảng kê xuất bán lẻ của hóa đơn
                    if (OTH.Model.HOSSytem.GetThamSo("mabvbh") == "93102")
                        this.objRptBKXuatBanLe = new RptBKHDXuatBLSo10();
                    else
                        this.objRptBKXuatBanLe = new RptBKHDXuatBL();
                    this.Text = "Báo cáo xuất bán lẻ HĐ";
                    this.ValuesParam = new Hashtable();
                    break;
                    #endregion
                case "InToaLe2":
                    #region Phiếu thu bán lẻ
                    // Both branches leave a RptBanLe in the field.
                    this.objRptPhieuThuNhaThuoc = new RptBanLe();
                    if (OTH.Model.HOSSytem.GetThamSo("sdmauphieuthu") == "0")
                    {
                        this.objRptPhieuThuNhaThuoc = new RptBanLe();
                    }
                    break;
                    #endregion
                case "mauso7":
                    #region Phiếu xuất thuốc nghiện mẫu số 7
                    // Only created here. Its data and parameters are not set in this form, so the
                    // caller fills the public field before the form shows.
                    this.objRptXuatThuocNghienMau7 = new RptXuatThuocNghienMau7();
                    break;
                    #endregion
                default:
                    break;
            }
        }

        /// <summary>
        /// Binds dtReport and pushes parameters for the report made by initReportsThongKeXuatKho
        /// with the same key. It must run after that method, since it assumes the matching field is
        /// not null.
        /// </summary>
        private void showReportsThongKeXuatKho(string pLoai)
        {
            switch (pLoai)
            {
                case "bk.xkbsp":
                    #region Phần Bảng kê xuất khám bệnh và thu hồi nợ của sản phẩm
                    this.rptBangKeXKPSP.SetDataSource(this.dtReport);
                    // thoigianbaocao, ngaythang and tenbaocao are read but not added here. They
                    // come from entries a caller put into ValuesParam after construction, or else
                    // they become empty text.
                    this.NameParam = new[] { "ngayin", "soyte", "tenbv", "donvi", "bgd", "khoaduoc", "khoakham", "nguoigiao", "thoigianbaocao", "ngaythang", "tenbaocao", "chuky" };
                    // Stored as a DateTime. The loop turns it into text with ToString, so its
                    // format follows the current culture.
                    this.ValuesParam.Add("ngayin", CmdPgSQL.DATESYS);
                    this.ValuesParam.Add("soyte", this.strTenSoYTe);
                    this.ValuesParam.Add("tenbv", this.strTenBV);
                    this.ValuesParam.Add("donvi", "ĐƠN VỊ : " + this.strTendvCP);
                    this.ValuesParam.Add("bgd", "");
                    this.ValuesParam.Add("khoaduoc", "");
                    this.ValuesParam.Add("khoakham", "");
                    this.ValuesParam.Add("nguoigiao", "");
                    this.arrDefault = new string[] { "Trưởng khoa", "Kế toán", "Thủ kho", "Người lập bảng" };
                    this.arrConfgbc = this.objBaoCao.GetFooterBaocao("bkxuatkbsp");
                    // The signature line is built from the bkxuatkbsp footer configuration, with
                    // arrDefault as the fallback titles, laid out horizontally.
                    this.strChuKy = this.objBaoCao.SetFooterNgang(this.arrConfgbc, this.arrDefault);
                    this.ValuesParam.Add("chuky", this.strChuKy);
                    // Each value goes through the data definition as one discrete value. A name
                    // missing from ValuesParam, or a null value, is sent as an empty string rather
                    // than null.
                    for (int i = 0; i < this.NameParam.Length; i++)
                    {
                        ParameterDiscreteValue discrete = new ParameterDiscreteValue();
                        ParameterValues values = new ParameterValues();
                        discrete.Value = this.ValuesParam[this.NameParam[i]]?.ToString() ?? "";
                        values.Clear();
                        values.Add(discrete);
                        this.rptBangKeXKPSP.DataDefinition.ParameterFields[this.NameParam[i]].ApplyCurrentValues(values);
                    }
                    this.crvPrint.CrystalReportViewer.ReportSource = this.rptBangKeXKPSP;
                    break;
                #endregion
                case "bk.xkbsp_koGroupNhom":
                    #region Phần Bảng kê xuất khám bệnh và thu hồi nợ của sản phẩm
                    this.rptBangKeXKPSP.SetDataSource(this.dtReport);
                    // Same parameter set and signature source as "bk.xkbsp". Only the suppressed
                    // sections set in initReportsThongKeXuatKho differ.
                    this.NameParam = new[] { "ngayin", "soyte", "tenbv", "donvi", "bgd", "khoaduoc", "khoakham", "nguoigiao", "thoigianbaocao", "ngaythang", "tenbaocao", "chuky" };
                    this.ValuesParam.Add("ngayin", CmdPgSQL.DATESYS);
                    this.ValuesParam.Add("soyte", this.strTenSoYTe);
                    this.ValuesParam.Add("tenbv", this.strTenBV);
                    this.ValuesParam.Add("donvi", "ĐƠN VỊ : " + this.strTendvCP);
                    this.ValuesParam.Add("bgd", "");
                    this.ValuesParam.Add("khoaduoc", "");
                    this.ValuesParam.Add("khoakham", "");
                    this.ValuesParam.Add("nguoigiao", "");
                    this.arrDefault = new string[] { "Trưởng khoa", "Kế toán", "Thủ kho", "Người lập bảng" };
                    this.arrConfgbc = this.objBaoCao.GetFooterBaocao("bkxuatkbsp");
                    this.strChuKy = this.objBaoCao.SetFooterNgang(this.arrConfgbc, this.arrDefault);
                    this.ValuesParam.Add("chuky", this.strChuKy);
                    for (int i = 0; i < this.NameParam.Length; i++)
                    {
                        ParameterDiscreteValue discrete = new ParameterDiscreteValue();
                        ParameterValues values = new ParameterValues();
                        discrete.Value = this.ValuesParam[this.NameParam[i]]?.ToString() ?? "";
                        values.Clear();
                        values.Add(discrete);
                        this.rptBangKeXKPSP.DataDefinition.ParameterFields[this.NameParam[i]].ApplyCurrentValues(values);
                    }
                    this.crvPrint.CrystalReportViewer.ReportSource = this.rptBangKeXKPSP;
                    break;
                #endregion
                case "bk.xkbhd":
                    #region Phần Bảng kê xuất khám bệnh và thu hồi nợ của hóa đơn
                    this.objRptBKXuatKhamBenhHD.SetDataSource(this.dtReport);
                    // Adds doituong and drops chuky compared with the product listing. doituong,
                    // thoigianbaocao, ngaythang and tenbaocao must come from the caller's
                    // ValuesParam entries.
                    this.NameParam = new[] { "ngayin", "soyte", "tenbv", "donvi", "bgd", "khoaduoc", "khoakham", "nguoigiao", "thoigianbaocao", "ngaythang", "doituong", "tenbaocao" };
                    this.ValuesParam.Add("ngayin", CmdPgSQL.DATESYS);
                    this.ValuesParam.Add("soyte", this.strTenSoYTe);
                    this.ValuesParam.Add("tenbv", this.strTenBV);
                    this.ValuesParam.Add("donvi", "ĐƠN VỊ : " + this.strTendvCP);
                    this.ValuesParam.Add("bgd", "");
                    this.ValuesParam.Add("khoaduoc", "");
                    this.ValuesParam.Add("khoakham", "");
                    this.ValuesParam.Add("nguoigiao", "Người lập bảng");
                    // Unlike the loop above, values go in as stored: ngayin stays a DateTime, and
                    // a missing key yields null from the Hashtable indexer.
                    foreach (string mname in this.NameParam)
                    {
                        this.objRptBKXuatKhamBenhHD.SetParameterValue(mname, this.ValuesParam[mname]);
                    }
                    this.crvPrint.CrystalReportViewer.ReportSource = this.objRptBKXuatKhamBenhHD;
                    break;
                #endregion
                case "InToaLe2":
                    #region Phần phiếu thu bán lẻ
                    // The retail receipt takes only the data table. No parameters are set.
                    objRptPhieuThuNhaThuoc.SetDataSource(dtReport);
                    crvPrint.CrystalReportViewer.ReportSource = this.objRptPhieuThuNhaThuoc;
                    break;
                #endregion
                case "bk.xblsp":
                    #region Phần Bảng kê xuất bán lẻ của sản phẩm
                    this.objRptBKSPXuatBL.SetDataSource(this.dtReport);
                    // Here tenbaocao is fixed by this method. Only thoigianbaocao and ngaythang
                    // are left to the caller.
                    this.NameParam = new[] { "soyte", "tenbv", "donvi", "tenbaocao", "bgd", "khoaduoc", "khoakham", "nguoigiao", "thoigianbaocao", "ngaythang", "ngayin" };
                    this.ValuesParam.Add("soyte", this.strTenSoYTe);
                    this.ValuesParam.Add("tenbv", this.strTenBV);
                    this.ValuesParam.Add("donvi", "ĐƠN VỊ : " + this.strTendvCP);
                    this.ValuesParam.Add("tenbaocao", "BẢNG KÊ XUẤT BÁN LẺ");
                    this.ValuesParam.Add("bgd", "");
                    this.ValuesParam.Add("khoaduoc", "");
                    this.ValuesParam.Add("khoakham", "");
                    this.ValuesParam.Add("nguoigiao", "Người lập bảng");
                    foreach (string mname in this.NameParam)
                    {
                        this.objRptBKSPXuatBL.SetParameterValue(mname, this.ValuesParam[mname]);
                    }
                    this.crvPrint.CrystalReportViewer.ReportSource = this.objRptBKSPXuatBL;
                    break;
                #endregion
                case "bk.xblhd":
                    #region Phần Bảng kê xuất bán lẻ của hóa đơn
                    this.objRptBKXuatBanLe.SetDataSource(this.dtReport);
                    // Same parameters and values as the product retail listing, sent to the
                    // invoice-level report.
                    this.NameParam = new[] { "soyte", "tenbv", "donvi", "tenbaocao", "bgd", "khoaduoc", "khoakham", "nguoigiao", "thoigianbaocao", "ngaythang", "ngayin" };
                    this.ValuesParam.Add("soyte", this.strTenSoYTe);
                    this.ValuesParam.Add("tenbv", this.strTenBV);
                    this.ValuesParam.Add("donvi", "ĐƠN VỊ : " + this.strTendvCP);
                    this.ValuesParam.Add("tenbaocao", "BẢNG KÊ XUẤT BÁN LẺ");
                    this.ValuesParam.Add("bgd", "");
                    this.ValuesParam.Add("khoaduoc", "");
                    this.ValuesParam.Add("khoakham", "");
                    this.ValuesParam.Add("nguoigiao", "Người lập bảng");
                    foreach (string mname in this.NameParam)
                    {
                        this.objRptBKXuatBanLe.SetParameterValue(mname, this.ValuesParam[mname]);
                    }
                    this.crvPrint.CrystalReportViewer.ReportSource = this.objRptBKXuatBanLe;
                    break;
                #endregion
                case "mauso7":
                #region
                    // Shows the controlled-drug form as the caller prepared it.
                    this.crvPrint.CrystalReportViewer.ReportSource = this.objRptXuatThuocNghienMau7;
                    break;
                #endregion
                default: break;
            }
        }

        #endregion

        /// <summary>
        /// Closes the window. CancelButton in Load points Esc at the viewer's own exit button, not
        /// at this handler.
        /// </summary>
        private void btnThoat_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Releases the designer components and then each report document. The null-conditional
        /// call skips reports never created for the chosen key.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            // The report documents made by the field initialisers and initReportsThongKeXuatKho,
            // or by ShowPrintC21, go with the form.
            if (disposing)
            {
                foreach (ReportClass report in new ReportClass[] { this.rptBangKeXKPSP, this.objRptBKXuatKhamBenhHD, this.objRptPhieuThuNhaThuoc, this.objRptBKSPXuatBL,
                    this.objRptBKXuatBanLe, this.rptXuatKhoLe, this.objRptXuatThuocNghienMau7, this.objRptPhieuBanThuoc, this.objRptPhieuBanThuoc2 })
                {
                    report?.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out one padded panel filling the window with the viewer docked inside it. The
        /// method also wires the Load handler, which is what triggers showReportsThongKeXuatKho on
        /// first show.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.panel1 = new Panel();
            this.crvPrint = new ReportViewer.ReportViewer();
            this.toolTip1 = new ToolTip(this.components);
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.crvPrint);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(2, 2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(898, 568);
            this.panel1.TabIndex = 0;
            // 
            // crvPrint
            // 
            this.crvPrint.Dock = DockStyle.Fill;
            this.crvPrint.FileName = "";
            this.crvPrint.Location = new Point(0, 0);
            this.crvPrint.MainReport = "Báo cáo chính";
            this.crvPrint.Name = "crvPrint";
            this.crvPrint.ParameterFieldInfo = null;
            this.crvPrint.ReportSource = null;
            this.crvPrint.Size = new Size(898, 568);
            this.crvPrint.TabIndex = 3;
            this.crvPrint.VisibleButtonGroupTree = true;
            this.crvPrint.VisibleButtonNavigative = true;
            this.crvPrint.VisibleComboZoom = true;
            this.crvPrint.VisibleExcel = true;
            this.crvPrint.VisibleExcelData = true;
            this.crvPrint.VisibleGoPage = true;
            this.crvPrint.VisibleGroupTreeReport = false;
            this.crvPrint.VisiblePageCurrent = true;
            this.crvPrint.VisiblePDF = true;
            this.crvPrint.VisiblePrint = true;
            this.crvPrint.VisiblePrintChoose = true;
            this.crvPrint.VisiblePrintCurrentPage = true;
            this.crvPrint.VisibleSearch = true;
            this.crvPrint.VisibleSeparator = true;
            this.crvPrint.VisibleSeparator1 = true;
            this.crvPrint.VisibleSeparator2 = true;
            this.crvPrint.VisibleSeparator3 = true;
            this.crvPrint.VisibleSeparator4 = true;
            this.crvPrint.VisibleTextZoom = true;
            this.crvPrint.VisibleToolstripMenu = true;
            this.crvPrint.VisibleWord = true;
            // 
            // FrmPrintReport
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(902, 572);
            this.Controls.Add(this.panel1);
            this.KeyPreview = true;
            this.Name = "FrmPrintReport";
            this.Padding = new Padding(2);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Báo cáo";
            this.Load += new EventHandler(this.FrmPrintReport_Load);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
