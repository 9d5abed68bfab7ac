/*
 * Exercises FrmPrintReport the way its callers drive it. Each test builds the form for a report
 * kind, fills its parameters and a data table, and then checks one of two things: the ReportClass
 * bound to the viewer, or the text files that TextPrinter writes into TextPrinter.Folder for each
 * printed copy. Printed reads those files back in file-name order. The constructor resets the
 * database and empties that folder so every test sees only its own output. All form work runs
 * inside Ui.Run.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using HosPrinter.BangKe.Reports;
using Printer;
using Xunit;

namespace HosPrinter.BangKe.Tests
{
    public class ReportTests
    {
        public ReportTests()
        {
            // Resets the database, then points TextPrinter at a fresh folder. Deleting the folder
            // recursively removes output from an earlier test, so Assert.Single and the count of 3
            // see only what this test printed.
            Db.Reset();
            TextPrinter.Folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "print-test", "reports");
            if (Directory.Exists(TextPrinter.Folder)) Directory.Delete(TextPrinter.Folder, true);
        }

        /// <summary>
        /// Two item rows with decimal quantity and amount columns. The amounts 5000 and 7500 add up
        /// to 12500, which the C21 test expects read out in words.
        /// </summary>
        static DataTable Rows()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("mahh"); dt.Columns.Add("tenhh"); dt.Columns.Add("soluong", typeof(decimal)); dt.Columns.Add("thanhtien", typeof(decimal));
            dt.Rows.Add("TH01", "Paracetamol", 5m, 5000m);
            dt.Rows.Add("TH02", "Amoxicillin", 3m, 7500m);
            return dt;
        }

        /// <summary>
        /// Returns an empty array when the folder is absent. The third test relies on file-name
        /// order matching print order: two receipt copies first, then the slip.
        /// </summary>
        static string[] Printed() => Directory.Exists(TextPrinter.Folder)
            ? Directory.GetFiles(TextPrinter.Folder).OrderBy(f => f).Select(File.ReadAllText).ToArray() : new string[0];

        /// <summary>
        /// Takes the viewer control named crvPrint and casts its ReportSource to ReportClass. The
        /// cast throws if the form bound something of another type.
        /// </summary>
        static ReportClass Shown(Form form) => (ReportClass)Ui.Find<global::ReportViewer.ReportViewer>(form, "crvPrint").CrystalReportViewer.ReportSource;

        /// <summary>
        /// Each row pairs a listing kind and a mabvbh setting with the report class the form must
        /// choose. The bk.xbl kinds switch to the So10 layouts under 93102; the bk.xkb kinds are
        /// listed only with 00000.
        /// </summary>
        [Theory]
        [InlineData("bk.xkbsp", "00000", "RptBangKeXKPSP")]
        [InlineData("bk.xkbsp_koGroupNhom", "00000", "RptBangKeXKPSP")]
        [InlineData("bk.xkbhd", "00000", "RptBKXuatKhamBenhHD")]
        [InlineData("bk.xblsp", "00000", "RptBKSPTheoBS")]
        [InlineData("bk.xblsp", "93102", "RptBKSPTheoBSSo10")]
        [InlineData("bk.xblhd", "00000", "RptBKHDXuatBL")]
        [InlineData("bk.xblhd", "93102", "RptBKHDXuatBLSo10")]
        public void ListingShowsItsRowsAndParameters(string kind, string mabvbh, string report)
        {
            Db.Setting("mabvbh", mabvbh);
            // The configbc captions are inserted with stt 2 before stt 1. The expected signature
            // line puts "Người lập" (stt 1) first, so the captions must be ordered by stt, not by
            // insertion. Only the bk.xkbsp kinds read these rows.
            Db.Exec("insert into current.configbc (mabc, macotbc, giatri, stt) values ('bkxuatkbsp','b','Kế toán',2), ('bkxuatkbsp','a','Người lập',1)");
            bool examination = kind.StartsWith("bk.xkb");
            Ui.Run(() =>
            {
                // As FrmTKXuatKhamBenh (bk.xkb*) and FrmBKXuatBLe (bk.xbl*) print their grids.
                FrmPrintReport form = new FrmPrintReport(kind, "Khoa Dược", "Sở Y tế X", "Bệnh viện Y");
                // Clearing ValuesParam first means the report gets only the values set below.
                form.ValuesParam.Clear();
                form.ValuesParam.Add("thoigianbaocao", "Tháng 03 năm 2024");
                form.ValuesParam.Add("ngaythang", "Ngày 05 tháng 03 năm 2024");
                if (kind == "bk.xkbhd") form.ValuesParam.Add("doituong", "ĐỐI TƯỢNG : BHYT");
                // Examination listings take their title from the caller. Retail listings pass
                // ngayin instead, and the form supplies the retail title itself, as asserted
                // further down.
                if (examination) form.ValuesParam.Add("tenbaocao", "BẢNG KÊ XUẤT KHÁM BỆNH");
                else form.ValuesParam.Add("ngayin", "05/03/2024. Kho CP : Kho lẻ");
                form.dtReport = Rows();
                form.Show();

                // Shown reads the report from the viewer, so it only works after Show has bound
                // it.
                ReportClass rpt = Shown(form);
                Assert.Equal(report, rpt.Name);
                Assert.Equal(2, rpt.DataSource.Rows.Count);
                Assert.Equal("Sở Y tế X", rpt.ParameterValue("soyte"));
                Assert.Equal("Bệnh viện Y", rpt.ParameterValue("tenbv"));
                Assert.Equal("ĐƠN VỊ : Khoa Dược", rpt.ParameterValue("donvi"));
                Assert.Equal("Tháng 03 năm 2024", rpt.ParameterValue("thoigianbaocao"));
                Assert.Equal("Ngày 05 tháng 03 năm 2024", rpt.ParameterValue("ngaythang"));
                Assert.Equal(examination ? "BẢNG KÊ XUẤT KHÁM BỆNH" : "BẢNG KÊ XUẤT BÁN LẺ", rpt.ParameterValue("tenbaocao"));
                // For examination listings the form fills ngayin on its own, so the test only
                // checks that it is not empty.
                if (examination) Assert.NotEqual("", rpt.ParameterValue("ngayin")?.ToString() ?? "");
                else Assert.Equal("05/03/2024. Kho CP : Kho lẻ", rpt.ParameterValue("ngayin"));
                if (kind == "bk.xkbhd") Assert.Equal("ĐỐI TƯỢNG : BHYT", rpt.ParameterValue("doituong"));
                if (kind.StartsWith("bk.xkbsp"))
                {
                    // chuky joins the two configbc captions with (500 - 16) / 2 + 1 = 243 spaces.
                    Assert.Equal("Người lập" + new string(' ', (500 - 16) / 2 + 1) + "Kế toán", rpt.ParameterValue("chuky"));
                    // The koGroupNhom variant suppresses the second group's header and footer; the
                    // plain bk.xkbsp variant leaves them shown.
                    Assert.Equal(kind == "bk.xkbsp_koGroupNhom", rpt.ReportDefinition.Sections["GroupHeaderSection2"].SectionFormat.EnableSuppress);
                    Assert.Equal(kind == "bk.xkbsp_koGroupNhom", rpt.ReportDefinition.Sections["GroupFooterSection2"].SectionFormat.EnableSuppress);
                }
            });
        }

        [Fact]
        public void C21SlipIsPrintedWithTheTotalInWordsAndTheFooterOfConfigbc()
        {
            // Footer captions for the xuatc21 slip, ordered by stt: "Người lập" then "Thủ kho".
            Db.Exec("insert into current.configbc (mabc, macotbc, giatri, stt) values ('xuatc21','a','Người lập',1), ('xuatc21','b','Thủ kho',2)");
            ReportClass fixedFooter = null;
            Ui.Run(() =>
            {
                // As InvoiceDetailForm.InBCChitietC21 prints it.
                FrmPrintReport form = new FrmPrintReport("03", "2024", "xkp", "", "", "Khoa Dược");
                // ShowPrintC21 binds the data and parameters to rptXuatKhoLe. Only the explicit
                // PrintToPrinter call below writes a file, so the second slip adds nothing and
                // Printed returns a single entry.
                form.ShowPrintC21("Sở Y tế X", "Bệnh viện Y", "xkp", "HD001", "(12 Lê Lợi)", "Viêm họng", "Kho lẻ", "Ngày 05 tháng 03 năm 2024", "Nguyễn Văn A", "Phiếu xuất C21", Rows());
                form.rptXuatKhoLe.PrintToPrinter(1, true, 0, 0);

                // A total past the int range is read out whole.
                DataTable large = Rows();
                // This row lifts the total to 5000 + 7500 + 2500000000 = 2500012500, which is
                // above int.MaxValue (2147483647). The words assertion shows that the whole value
                // is read out.
                large.Rows.Add("TH03", "Insulin", 1m, 2500000000m);
                // With no configbc rows, the second slip uses the form's own footer, which starts
                // with "Người lập" followed by "Người nhận".
                Db.Exec("delete from current.configbc");
                form = new FrmPrintReport("03", "2024", "xkp", "", "", "Khoa Dược");
                form.ShowPrintC21("Sở Y tế X", "Bệnh viện Y", "xkp", "HD002", "", "", "Kho lẻ", "", "", "Phiếu xuất C21", large);
                fixedFooter = form.rptXuatKhoLe;
            });

            string text = Assert.Single(Printed());
            Assert.Contains("Report: RptXuatKhoLe", text);
            Assert.Contains("  soyte: Sở Y tế X", text);
            Assert.Contains("  donvi: ĐƠN VỊ : Khoa Dược", text);
            Assert.Contains("  sophieu: Số Phiếu: HD001", text);
            Assert.Contains("  donvinhan: (12 Lê Lợi)", text);
            Assert.Contains("  tongtienchu: Mười hai nghìn năm trăm đồng", text);
            // tieudeduoi puts 150 spaces between the two captions. Removing \r lets the check hold
            // whichever line ending the file uses.
            Assert.Contains("  tieudeduoi: Người lập" + new string(' ', 150) + "Thủ kho\n", text.Replace("\r", ""));
            // The print time is the current moment, so it is matched by pattern instead of by
            // value.
            Assert.Matches(@"ngayin: Ngày giờ in: \d\d/\d\d/\d{4} .*\. Kho cấp phát: Kho lẻ", text);
            Assert.Contains("Rows: 2", text);
            Assert.Contains("  tenhh: Amoxicillin", text);
            // fixedFooter was captured inside Ui.Run so that the second slip's parameters can be
            // checked afterwards.
            Assert.StartsWith("Người lập                     Người nhận", (string)fixedFooter.ParameterValue("tieudeduoi"));
            Assert.Equal("Hai tỷ năm trăm triệu không trăm mười hai nghìn năm trăm đồng", fixedFooter.ParameterValue("tongtienchu"));
        }

        [Fact]
        public void InvoiceSlipsTakeTheCallersDataAndParametersAndPrint()
        {
            Ui.Run(() =>
            {
                // Receipt (sdmauphieuthu 0) as InvoiceDetailForm prints it, without showing the window.
                FrmPrintReport receipt = new FrmPrintReport("InToaLe2", "Khoa Dược", "Sở Y tế X", "Bệnh viện Y");
                // The receipt report object is filled directly, without showing the form.
                receipt.objRptPhieuThuNhaThuoc.SetDataSource(Rows());
                // Each string parameter gets its own name followed by "?", so the printed text
                // shows which parameter reached which field.
                foreach (string name in "SoYTe TenBV DonVi dienthoai title SoPhieu TongTienChu NgayThang HoTenBN ngayin Tuoi GioiTinh DiaChi BacSi ChanDoan SoCT makb mabn nguoimua nguoilap".Split(' '))
                    receipt.objRptPhieuThuNhaThuoc.SetParameterValue(name, name + "?");
                receipt.objRptPhieuThuNhaThuoc.SetParameterValue("TongTienSo", 12500);
                // Asks for two copies, collated, pages 1 to 3; the assertions below expect one
                // file per copy.
                receipt.objRptPhieuThuNhaThuoc.PrintToPrinter(2, true, 1, 3);
                receipt.objRptPhieuThuNhaThuoc.Close();
                receipt.objRptPhieuThuNhaThuoc.Dispose();

                // Form-7 slip as InvoiceDetailForm.InBCChitietC21 shows it; the user prints from the viewer.
                FrmPrintReport slip = new FrmPrintReport("03", "2024", "mauso7", "", "", "");
                DataTable narcotic = Rows();
                // Removing the second row leaves only TH01, which is checked below as "Rows: 1".
                narcotic.Rows.RemoveAt(1);
                slip.objRptXuatThuocNghienMau7.SetDataSource(narcotic);
                foreach (string name in "soyte tenbv donvi coso diachi tieudeduoi ngaythang ngayin".Split(' '))
                    slip.objRptXuatThuocNghienMau7.SetParameterValue(name, name + "?");
                slip.objRptXuatThuocNghienMau7.SetParameterValue("tenbaocao", "PHIẾU XUẤT KHO THUỐC GÂY NGHIỆN");
                slip.objRptXuatThuocNghienMau7.SetParameterValue("sophieu", "Số HĐ : HD001");
                slip.Text = "Phiếu xuất kho thuốc Nghiện";
                slip.Show();
                slip.strSoHD = "HD001";
                Assert.Same(slip.objRptXuatThuocNghienMau7, Shown(slip));
                // strSoHD is set after Show. Pressing btnIn then prints the report the viewer
                // shows, which becomes the third file.
                Ui.Find<Button>(slip, "btnIn").PerformClick();
            });

            string[] printed = Printed();
            // Two receipt copies followed by the form-7 slip, in file-name order.
            Assert.Equal(3, printed.Length);
            Assert.All(printed.Take(2), p =>
            {
                Assert.Contains("Report: RptBanLe", p);
                Assert.Contains("  TongTienSo: 12500", p);
                Assert.Contains("  nguoilap: nguoilap?", p);
                Assert.Contains("Rows: 2", p);
            });
            Assert.Contains("Report: RptXuatThuocNghienMau7", printed[2]);
            Assert.Contains("  tenbaocao: PHIẾU XUẤT KHO THUỐC GÂY NGHIỆN", printed[2]);
            Assert.Contains("  sophieu: Số HĐ : HD001", printed[2]);
            Assert.Contains("Rows: 1", printed[2]);
            Assert.Contains("  mahh: TH01", printed[2]);
        }
    }
}
