/*
 * Tests the print actions of the retail invoice screen against one saved invoice that the
 * constructor builds. Each test sets configuration through Db.Setting, opens the screen from the
 * menu inside Ui.Run, clicks a print, label, QR or billing control, and then checks what came out.
 * Printouts are text files in TextPrinter.Folder; Printed reads them back in file-name order, and
 * Field pulls single "name: value" lines out of each one. Dain reads the printed flags and the
 * print counter straight from the tables, so each test checks both the output and what printing
 * recorded. Printer dialogs are answered by ChoosePrinter, which is set up before the click that
 * opens them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using DevExpress.XtraEditors;
using HosPrinter.BangKe.Reports;
using Janus.Windows.GridEX;
using OTH;
using OTH.CtrlDev.ClsXtraRPT.Forms;
using OTH.PAY.ViettinBank.QRCode;
using Printer;
using Xunit;
using FeesForm = OTH.XForms.HosFees.callForm;

namespace HosPrinter.BangKe.Tests
{
    /// <summary>The print side of the retail screen (InvoiceDetailForm), opened from the main window, on a saved invoice.</summary>
    public class RetailPrintTests
    {
        static readonly DateTime Day = DateTime.Today;
        static readonly string Thang = Day.ToString("MM"), Nam = Day.ToString("yyyy");
        /// <summary>
        /// The number ends with today's two-digit month and the last two digits of the year, the
        /// same form the retail screen gives a new invoice, so the seeded invoice falls in the
        /// current working month.
        /// </summary>
        static readonly string SoHD = "MAY01.00001/" + Thang + Nam.Substring(2);

        /// <summary>
        /// Runs before every test: the database is reset, the print folder is emptied and a new
        /// GUID-named printer settings file is used, so no printout or saved printer choice carries
        /// over between tests.
        /// </summary>
        public RetailPrintTests()
        {
            Db.Reset();
            TextPrinter.Folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "print-test", "retail");
            if (Directory.Exists(TextPrinter.Folder)) Directory.Delete(TextPrinter.Folder, true);
            XtraRPT.SettingsFile = Path.Combine(Path.GetTempPath(), "hosprinter-printers-" + Guid.NewGuid() + ".txt");
            // The store starts with khoaduoc 2; the receipt and billing tests change it to 1 to
            // reach their other branch.
            Db.Exec("insert into current.dmkhocp (khocp, diengiai, loai, khocpc, khoaduoc) values ('K01','Nhà thuốc',2,'K00',2)");
            // maloai N and HT mark the items the form 7 test expects on the narcotic and
            // psychotropic slips, and tienich 1 marks the convenience item that the split receipts
            // print apart.
            Db.Exec("insert into current.dmthuoc (mahh, tenhh, dvt, hamluong, maloai, tienich) values " +
                "('TH01','Paracetamol','viên','500mg','',0), ('TH02','Morphin','ống','10mg','N',0), ('TH03','Diazepam','viên','5mg','HT',0), ('TI01','Khẩu trang','cái','','',1)");
            Db.Exec("insert into current.dmdonvi (madv, tendv) values ('01','Khoa Dược')");
            Db.Exec("insert into current.dmnhanvien (manv, holot, ten, taikhoan) values ('NV1','Trần Thị','Hoa','admin')");
            // Two lots of one item at one price, a narcotic, a psychotropic and a convenience item: 22 000.
            Invoice(SoHD, "Nguyễn An", ("TH01", "L1", 3, 1200), ("TH01", "L2", 2, 1200), ("TH02", "M1", 1, 5000), ("TH03", "D1", 2, 1500), ("TI01", "K1", 1, 8000));
        }

        /// <summary>A saved invoice: its chungtu and pshdxn rows as XKXuatBLAdapter.ExecuteInsert writes them.</summary>
        static void Invoice(string sohd, string name, params (string mahh, string solo, decimal qty, decimal price)[] lines)
        {
            // The header total is the sum of qty × price over the lines, so for the constructor's
            // invoice 3×1200 + 2×1200 + 5000 + 2×1500 + 8000 = 22 000. makh and mabn are both "BL"
            // plus the number, and the birth date is 1 January thirty years back to match the age
            // of 30.
            Db.Exec("insert into current.chungtu (thangkt, namkt, loaixn, sohd, ngayhd, madv, khochan, khole, makh, mabn, tenkhbl, tenbsbl, kqcdoan, " +
                "gioitinhbl, tuoibl, dvttuoibl, ngaysinhbl, diachibl, kho, ngayuong, thanhtien, ptbanle, dain, tenmay, taikhoan, xoa) values " +
                "(@p0,@p1,'xbl',@p2,@p3,'01','K00','K01',@p4,@p4,@p5,'BS Lan','Sốt',1,30,1,@p6,'Q1','01',0,@p7,0,0,'MAY01','admin',0)",
                Thang, Nam, sohd, Day, "BL" + sohd, name, new DateTime(Day.Year - 30, 1, 1), lines.Sum(l => l.qty * l.price));
            // stt numbers the lines from 1 in argument order; the QR test relies on stt 2 being
            // the second lot of TH01.
            int stt = 1;
            // Every line gets giavat 1000, tienvat qty × 1000 and its own thanhtien of qty ×
            // price, and starts with dain 0.
            foreach (var l in lines)
                Db.Exec("insert into current.pshdxn (stt, thangkt, namkt, loaixn, sohd, ngayhd, madv, khochan, khole, makh, mabn, mahh, giavat, giaban, handung, solo, " +
                    "soluong, thanhtien, tienvat, ptbanle, dain, cachuong, tenmay, taikhoan, xoa) values " +
                    "(@p0,@p1,@p2,'xbl',@p3,@p4,'01','K00','K01',@p5,@p5,@p6,1000,@p7,'12/26',@p8,@p9,@p10,@p9*1000,0,0,'Uống sau ăn','MAY01','admin',0)",
                    stt++, Thang, Nam, sohd, Day, "BL" + sohd, l.mahh, l.price, l.solo, l.qty, l.qty * l.price);
        }

        /// <summary>
        /// Files are sorted by full path, so the texts come back in file-name order; with no
        /// folder, nothing was printed and an empty array is returned.
        /// </summary>
        static string[] Printed() => Directory.Exists(TextPrinter.Folder)
            ? Directory.GetFiles(TextPrinter.Folder).OrderBy(f => f).Select(File.ReadAllText).ToArray() : new string[0];

        /// <summary>
        /// Three values read after printing: the header's dain, its solanin counter, and how many
        /// of the invoice's lines have dain = 1. The receipt tests expect 1, then 1 or 2, then all
        /// 5 lines.
        /// </summary>
        static object[] Dain(string sohd) => new[]
        {
            Db.Scalar("select dain from current.chungtu where sohd = @p0", sohd),
            Db.Scalar("select solanin from current.chungtu where sohd = @p0", sohd),
            Db.Scalar("select count(*) from current.pshdxn where sohd = @p0 and dain = 1", sohd),
        };

        /// <summary>Answers the next printer dialog with Đồng ý (or Hủy).</summary>
        static void ChoosePrinter(bool ok = true) => Ui.OnDialog(f =>
        {
            // Only the print dialog gets a click, on the OK button or, with ok false, on the
            // cancel button; any other form gets false and is not touched.
            if (!(f is XFrmPrintDia)) return false;
            Ui.Find<Button>(f, ok ? "btnDongY" : "btnHuy").PerformClick();
            return true;
        });

        static ControlButton.ControlButton Bar(Form f) => Ui.Find<ControlButton.ControlButton>(f, "ctrlbtn");

        /// <summary>
        /// Template 0 prints the five raw lines, and the other templates print four because the two
        /// lots of TH01 at one price merge. The expected copies match ntbanle.sobanin (2) when
        /// khoaduoc is 2 and kd.phieuthu (3) when it is 1; the other templates print once.
        /// </summary>
        [Theory]
        [InlineData("0", 2, "RptBanLe", 2, 5)]
        [InlineData("0", 1, "RptBanLe", 3, 5)]
        [InlineData("1", 2, "RptPhieuBanThuocNgang", 1, 4)]
        [InlineData("4", 2, "RptPhieuBanThuocNgang2", 1, 4)]
        [InlineData("2", 2, "XtraBanLeInNhiet - Phiếu in nhiệt", 1, 4)]
        [InlineData("3", 2, "XtraPhieuThuNhaThuoc_TuIn - Phiếu thu tự thiết kế", 1, 4)]
        public void ReceiptPrintsTheTemplateOfTheSettingAndMarksTheInvoicePrinted(string template, int khoaduoc, string report, int copies, int rows)
        {
            Db.Setting("sdmauphieuthu", template);
            Db.Setting("ntbanle.sobanin", "2");
            Db.Setting("kd.phieuthu", "3");
            Db.Exec("update current.dmkhocp set khoaduoc = @p0", khoaduoc);
            object gridDain = null;
            Ui.Run(() =>
            {
                Form f = Ui.OpenFromMenu("mnuXuatBanLe");
                // The answer is queued before the click that opens the dialog.
                ChoosePrinter();
                Bar(f).btnInan.PerformClick();
                // The list row is read while the form is still open, to check that the grid shows
                // the invoice as printed without reopening.
                gridDain = Ui.Find<GridEX>(f, "dgDs").GetValue("dain");
                Assert.Empty(Ui.Messages);
            });

            // Carriage returns are dropped so that the multi-line Contains check below can use
            // plain \n.
            string[] printed = Printed().Select(p => p.Replace("\r", "")).ToArray();
            Assert.Equal(copies, printed.Length);
            string text = printed[0];
            Assert.Equal(report, Field(text, "Report"));
            Assert.Equal(rows.ToString(), Field(text, "Rows"));
            Assert.Equal("Khoa Dược", Field(text, "donvi"));
            // EndsWith lets the printout put a caption before the 22 000 in words.
            Assert.EndsWith("Hai mươi hai nghìn đồng", Field(text, "tongtienchu"));
            Assert.EndsWith(SoHD, Field(text, "soct"));
            Assert.EndsWith("NGUYỄN AN", Field(text, "hotenbn").ToUpper());
            // The receipts made from merged lines show one line per item and price.
            if (rows == 4) Assert.Contains("  mahh: TH01\n  tenhh: Paracetamol\n  dvt: viên\n  giaban: 1200\n  soluong: 5\n  thanhtien: 6000\n", text);
            // Convert.ToInt32 accepts whatever numeric type the grid cell holds.
            Assert.Equal(1, Convert.ToInt32(gridDain));
            // Templates 0, 1 and 4 mark the invoice in their own branch and again after it.
            Assert.Equal(new object[] { 1m, template == "2" || template == "3" ? 1 : 2, 5L }, Dain(SoHD));
        }

        /// <summary>
        /// Two values of mabvbh select the hospital's own receipt and its title. With
        /// MabvIsKhoTienIch 1, convenience item TI01 goes on a receipt of its own (8 000) and the
        /// other four lines on a second one (22 000 − 8 000 = 14 000); otherwise all five print on
        /// one receipt.
        /// </summary>
        [Theory]
        [InlineData("92017", "0", "PHIẾU THU BÁN LẺ")]
        [InlineData("93102", "1", "PHIẾU THU")]
        public void HospitalsWithTheirOwnReceiptGetItSplitIntoConvenienceGoodsAndTheRestWhereTheStoreSeparatesThem(string mabvbh, string khoTienIch, string title)
        {
            Db.Setting("mabvbh", mabvbh);
            Db.Setting("MabvIsKhoTienIch", khoTienIch);
            Db.Setting("sdmauphieuthu", "1");   // not used by these hospitals
            Db.Exec("update current.chungtu set ptbanle = 10");   // the markup column; the words stay on the charged total
            object gridDain = null;
            Ui.Run(() =>
            {
                Form f = Ui.OpenFromMenu("mnuXuatBanLe");
                // Two dialog answers are queued, one for each receipt of the split case.
                ChoosePrinter();
                ChoosePrinter();
                Bar(f).btnInan.PerformClick();
                gridDain = Ui.Find<GridEX>(f, "dgDs").GetValue("dain");
                Assert.Empty(Ui.Messages);
            });

            string[] printed = Printed().Select(p => p.Replace("\r", "")).ToArray();
            bool split = khoTienIch == "1";
            // The convenience receipt always comes first in file order when the store is split.
            Assert.Equal(split ? new[] { "Printer_XuatBanLe_PhieuThu_TienIch - Xuất bán lẻ hàng tiện ích", "Printer_XuatBanLe_PhieuThu - Xuất bán lẻ" }
                : new[] { "Printer_XuatBanLe_PhieuThu - Xuất bán lẻ" }, printed.Select(p => Field(p, "Report")));
            Assert.Equal(split ? new[] { "1", "4" } : new[] { "5" }, printed.Select(p => Field(p, "Rows")));
            Assert.Equal(split ? new[] { "Tiền ghi bằng chữ: Tám nghìn đồng", "Tiền ghi bằng chữ: Mười bốn nghìn đồng" }
                : new[] { "Tiền ghi bằng chữ: Hai mươi hai nghìn đồng" }, printed.Select(p => Field(p, "tongtienchu")));
            Assert.All(printed, p =>
            {
                Assert.Equal(title, Field(p, "title"));
                Assert.Equal("Số HĐ: " + SoHD, Field(p, "soct"));
                Assert.Equal("Họ tên bệnh nhân: NGUYỄN AN", Field(p, "hotenbn"));
            });
            // The last receipt holds the drug lines, where each name is followed by its strength
            // in brackets.
            Assert.Contains("  tenhh_hamluong: Paracetamol (500mg)\n", printed.Last());
            Assert.Equal(1, Convert.ToInt32(gridDain));
            // Unlike templates 0, 1 and 4 in the previous test, this path adds one to solanin only
            // once.
            Assert.Equal(new object[] { 1m, 1, 5L }, Dain(SoHD));
        }

        /// <summary>
        /// btnInChiTiet prints the C21 slip and opens the form 7 narcotic and psychotropic slips as
        /// MDI children instead of printing them. With the store split, a one-row printout comes
        /// before the slip, which then holds only the four non-convenience lines.
        /// </summary>
        [Theory]
        [InlineData("0", new[] { "5" })]
        [InlineData("1", new[] { "1", "4" })]
        public void C21SlipPrintsTheLinesAndFormSevenSlipsShowTheNarcoticAndPsychotropicOnes(string khoTienIch, string[] rows)
        {
            Db.Setting("MabvIsKhoTienIch", khoTienIch);
            // The two xuatc21 captions are expected in tieudeduoi in stt order, joined by 150
            // spaces.
            Db.Exec("insert into current.configbc (mabc, macotbc, giatri, stt) values ('xuatc21','a','Người lập',1), ('xuatc21','b','Thủ kho',2)");
            ReportClass narcotic = null, psychotropic = null;
            object gridDain = null;
            Ui.Run(() =>
            {
                Form f = Ui.OpenFromMenu("mnuXuatBanLe");
                Bar(f).btnInChiTiet.PerformClick();
                // The slips are found by window caption; Single fails if either one is missing or
                // shown twice.
                FrmPrintReport[] shown = f.MdiParent.MdiChildren.OfType<FrmPrintReport>().ToArray();
                narcotic = shown.Single(r => r.Text == "Phiếu xuất kho thuốc Nghiện").objRptXuatThuocNghienMau7;
                psychotropic = shown.Single(r => r.Text == "Phiếu xuất kho thuốc HT").objRptXuatThuocNghienMau7;
                gridDain = Ui.Find<GridEX>(f, "dgDs").GetValue("dain");
                Assert.Empty(Ui.Messages);
            });

            string[] printed = Printed().Select(p => p.Replace("\r", "")).ToArray();
            Assert.Equal(rows, printed.Select(p => Field(p, "Rows")));
            string c21 = printed.Last();
            Assert.Equal("RptXuatKhoLe", Field(c21, "Report"));
            Assert.Equal("Số Phiếu: " + SoHD, Field(c21, "sophieu"));
            Assert.Equal("(Q1)", Field(c21, "donvinhan"));
            Assert.Equal("Sốt", Field(c21, "lydo"));
            Assert.Equal("Nhà thuốc", Field(c21, "xuattaikho"));
            // The words follow the lines on the slip: 14 000 once TI01's 8 000 is left out, 22 000
            // otherwise.
            Assert.Equal(khoTienIch == "1" ? "Mười bốn nghìn đồng" : "Hai mươi hai nghìn đồng", Field(c21, "tongtienchu"));
            Assert.Equal("Người lập" + new string(' ', 150) + "Thủ kho", Field(c21, "tieudeduoi"));
            // Only TH02 (maloai N) reaches the narcotic slip and only TH03 (maloai HT) the
            // psychotropic one.
            Assert.Equal(new object[] { "TH02" }, narcotic.DataSource.AsEnumerable().Select(r => r["mahh"]));
            Assert.Equal("PHIẾU XUẤT KHO THUỐC GÂY NGHIỆN", narcotic.ParameterValue("tenbaocao"));
            Assert.Equal(new object[] { "TH03" }, psychotropic.DataSource.AsEnumerable().Select(r => r["mahh"]));
            Assert.Equal("PHIẾU XUẤT KHO THUỐC HƯỚNG TÂM THẦN (TIỀN CHẤT)", psychotropic.ParameterValue("tenbaocao"));
            Assert.All(new[] { narcotic, psychotropic }, r =>
            {
                Assert.Equal("Số HĐ : " + SoHD, r.ParameterValue("sophieu"));
                Assert.Equal("Nguyễn An", r.ParameterValue("coso"));
                Assert.Equal("ĐƠN VỊ : Khoa Dược", r.ParameterValue("donvi"));
            });
            Assert.Equal(1, Convert.ToInt32(gridDain));
            Assert.Equal(new object[] { 1m, 1, 5L }, Dain(SoHD));
        }

        /// <summary>
        /// Prints the five lines' labels on the printer chosen in the dialog, nothing when the
        /// dialog is cancelled, and, once mabvbh is 96133, the labels of one item on the printer
        /// from temchidinhuong.tenmayin without a dialog.
        /// </summary>
        [Fact]
        public void DosageLabelsPrintOneLabelPerLineOnTheChosenPrinterOrTheOneSetFor96133()
        {
            bool shownElsewhere = true;
            // The panel's visibility is read in a run of its own before any hospital code is set.
            Ui.Run(() => shownElsewhere = Ui.Find<Control>(Ui.OpenFromMenu("mnuXuatBanLe"), "IntemToathuocPanelControl").Visible);
            Db.Setting("mabvbh", "96148");
            Db.Setting("temchidinhuong.tenmayin", "TEM-01");
            Ui.Run(() =>
            {
                Form f = Ui.OpenFromMenu("mnuXuatBanLe");
                ChoosePrinter();
                // All five lines of the invoice are labelled, each on the dialog's printer.
                Ui.Find<Button>(f, "inTemAllDropDownButton").PerformClick();
                // Cancelling this dialog must print no label, which the count of seven below
                // confirms.
                ChoosePrinter(false);
                Ui.Find<Button>(f, "inTemSohdDropDownButton").PerformClick();
                // The setting is changed while the form is open; row 1 is the second lot of TH01,
                // and both TH01 lines get a label.
                Db.Setting("mabvbh", "96133");
                Ui.Find<GridEX>(f, "dgChiTiet").Row = 1;
                Ui.Find<Button>(f, "inTemSohdMahhDropDownButton").PerformClick();
                Assert.Empty(Ui.Messages);
            });

            Assert.False(shownElsewhere);
            string[] printed = Printed().Select(p => p.Replace("\r", "")).ToArray();
            Assert.Equal(new[] { "TH01", "TH01", "TH02", "TH03", "TI01", "TH01", "TH01" }, printed.Select(p => Field(p, "mahh")));
            // The first five labels carry the name the dialog reported as TextPrinter.StandInName;
            // the last two carry the configured TEM-01.
            Assert.Equal(Enumerable.Repeat(TextPrinter.StandInName, 5).Concat(new[] { "TEM-01", "TEM-01" }), printed.Select(p => Field(p, "Printer")));
            Assert.All(printed, p =>
            {
                Assert.Equal("TemChiDinhUong - Tem chỉ định uống", Field(p, "Report"));
                Assert.Equal("Nguyễn An", Field(p, "hotenbn"));
                Assert.Equal("BS Lan", Field(p, "hotenbs"));
                Assert.Equal("Uống sau ăn", Field(p, "cachuong"));
            });
        }

        [Fact]
        public void QrStatusShowsWhetherTheInvoiceIsPaidAndTheCustomerScreenFollowsTheSelectedInvoice()
        {
            Db.Setting("MabvIsUseQRCode", "1");
            Db.Setting("nhathuoc.IsUseQRCodeBanLe", "1");
            // A second invoice of one line at 1 200, so the customer screen amount can be told
            // apart from the 22 000 one.
            string soHD2 = "MAY01.00002/" + Thang + Nam.Substring(2);
            Invoice(soHD2, "Lê Bình", ("TH01", "L3", 1, 1200));
            List<string> status = new List<string>();
            string screen = null;
            Ui.Run(() =>
            {
                Form f = Ui.OpenFromMenu("mnuXuatBanLe");
                GridEX list = Ui.Find<GridEX>(f, "dgDs");
                ButtonEdit box = Ui.Find<ButtonEdit>(f, "qrStatus");
                // The check button is the only button in the pnlButtons panel inside the status
                // box.
                Button check = box.Controls.Find("pnlButtons", false)[0].Controls.OfType<Button>().Single();
                // Invoices of one day come in no set order.
                int second = list.GetDataRows().Select(r => r.Cells["sohd"].Value).ToList().IndexOf(soHD2);
                // Setting the other row first makes the next assignment a real change, so the
                // customer screen is redrawn for the second invoice even if it was already
                // current; 1 − second is the other of the two rows.
                list.Row = 1 - second;
                list.Row = second;
                screen = ShowQR.LastScreen.Controls["lblQRPay"].Text;
                // Back to the constructor's invoice; the three checks that follow all concern it.
                list.Row = 1 - second;
                check.PerformClick();
                status.Add((string)box.EditValue);
                // Paid by QR after the lines were loaded: the database says so.
                Db.Exec("update current.pshdxn set pay_type = 'QR' where sohd = @p0 and stt = 2", SoHD);
                check.PerformClick();
                status.Add((string)box.EditValue);
                // Lines loaded with their payment type count as paid without asking the database.
                list.Row = second;
                list.Row = 1 - second;
                // With every pay type cleared in the database, the status still reads paid, which
                // shows that the check used the reloaded lines.
                Db.Exec("update current.pshdxn set pay_type = null");
                check.PerformClick();
                status.Add((string)box.EditValue);
                Assert.Empty(Ui.Messages);
            });

            // The amount shows a thousands separator, and the QR text carries the number and the
            // plain amount.
            Assert.Contains("Số hóa đơn: " + soHD2 + "\nKhách hàng: Lê Bình\nSố tiền: 1,200\n", screen);
            Assert.Contains("QR: VIETINBANK|" + soHD2 + "|1200", screen);
            Assert.Equal(new[] { "Chưa thanh toán", "Đã thanh toán thành công", "Đã thanh toán thành công" }, status);
        }

        /// <summary>
        /// The fees form opens only when the store's khoaduoc is 2; with 1, the click shows one
        /// message and opens no new form.
        /// </summary>
        [Fact]
        public void BillingOpensTheFeesFormOfTheInvoiceForADrugstoreAndOnlyWarnsForOtherStores()
        {
            // MabvUsePrinterCreateThuchi is set to 1 before the form opens.
            Db.Setting("MabvUsePrinterCreateThuchi", "1");
            Ui.Run(() =>
            {
                Form f = Ui.OpenFromMenu("mnuXuatBanLe");
                Bar(f).btnWord.PerformClick();
                Form fees = FeesForm.LastShownForm;
                // The fees form is opened in the same main window as the retail screen.
                Assert.Same(f.MdiParent, fees.MdiParent);
                Assert.StartsWith("Số hóa đơn: " + SoHD + "\nMã khách hàng: BL" + SoHD + "\n", fees.Controls["lblThongTin"].Text);
                Assert.Empty(Ui.Messages);

                // A new retail screen is opened after the change, so it reads khoaduoc 1.
                Db.Exec("update current.dmkhocp set khoaduoc = 1");
                f = Ui.OpenFromMenu("mnuXuatBanLe");
                Bar(f).btnWord.PerformClick();
                // LastShownForm still being the first fees form shows that no second one was
                // opened.
                Assert.Same(fees, FeesForm.LastShownForm);
                Assert.Equal(new[] { "Chức năng này chỉ sử dụng cho nhà thuốc." }, Ui.Messages);
            });
        }

        /// <summary>The value of a "name: value" line of a printout.</summary>
        static string Field(string printout, string name) =>
            Regex.Match(printout, "^ *" + name + ": (.*)$", RegexOptions.Multiline | RegexOptions.IgnoreCase).Groups[1].Value;
    }
}
