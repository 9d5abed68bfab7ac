/*
 * Opens FrmBKXuatBLe from the main menu and drives its controls the way a user would. The tests
 * check the by-invoice grid dgHD, the by-product grid dgSP, the messages shown and the reports it
 * opens. The constructor seeds an accounting month around today, pharmacy stores K01 to K03, a
 * multi-store entry KHAC, a store K09 of another loai, two staff members, three items and five
 * invoices. Each helper changes one control and then pumps messages, so the form's handlers finish
 * before the next assertion runs.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using HosPrinter.BangKe.Forms;
using HosPrinter.BangKe.Reports;
using Janus.Windows.CalendarCombo;
using Janus.Windows.GridEX;
using Janus.Windows.GridEX.EditControls;
using Janus.Windows.UI.Tab;
using OTH.Common;
using Xunit;

namespace HosPrinter.BangKe.Tests
{
    /// <summary>
    /// The retail sales listing (FrmBKXuatBLe, opened from the main window's menu) and its store picker
    /// FrmChonKhoBaoCao: two drugstores, two days, two staff members, items of two store types.
    /// </summary>
    public class RetailListingTests
    {
        /// <summary>
        /// Day2 is today and Day1 is yesterday; they give the two sale days.
        /// </summary>
        static readonly DateTime Day2 = DateTime.Today, Day1 = Day2.AddDays(-1);

        public RetailListingTests()
        {
            Db.Reset();
            // The month row is keyed to Day2's month and spans ten days either side, so it covers
            // Day1 as well.
            Db.Exec("insert into current.thangkt (thangkt, namkt, ngaybd, ngaykt) values (@p0, @p1, @p2, @p3)",
                Day2.ToString("MM"), Day2.ToString("yyyy"), Day2.AddDays(-10), Day2.AddDays(10));
            Db.Exec("insert into current.dmdonvi (madv, tendv) values ('01', 'Khoa Dược')");
            Db.Exec("insert into current.dmkhocp (khocp, diengiai, loai, khoaduoc) values ('K01','Nhà thuốc 1',2,2), ('K02','Nhà thuốc 2',2,2), ('K03','Nhà thuốc 3',2,2), ('KHAC','Nhiều kho',0,2), ('K09','Kho chẵn',1,1)");
            Db.Exec("insert into current.dmnhanvien (manv, holot, ten, taikhoan, madv) values ('NV1','Nguyễn Văn','An','nv1','01'), ('NV2','Trần Thị','Bình','nv2','01')");
            Db.Exec("insert into current.dmloaikhoql (kho, diengiai) values ('01','Tân dược'), ('06','Đông y')");
            Db.Exec("insert into current.dmthuoc (mahh, tenhh, dvt, kho, tienich) values ('TH01','Paracetamol','viên','01',0), ('TH02','Cao ích mẫu','chai','06',0), ('TI01','Khẩu trang','cái','01',1)");
            // HD01: K01 day 1 by nv1; HD02: K01 day 2 by nv2; HD03: K02 and HD04: K03 day 2; HD09: K01 day 2, deleted.
            Invoice("HD01", "K01", Day1.AddHours(9), "nv1", "KH01", 5, ("TH01", 2, 5000), ("TH02", 1, 20000));
            Invoice("HD02", "K01", Day2.AddHours(10), "nv2", "KH02", 5, ("TH01", 3, 5000), ("TI01", 2, 3000));
            Invoice("HD03", "K02", Day2.AddHours(11), "nv1", "KH03", 5, ("TH02", 1, 20000));
            Invoice("HD04", "K03", Day2.AddHours(11), "nv2", "KH04", 5, ("TH02", 2, 20000));
            Invoice("HD09", "K01", Day2.AddHours(12), "nv1", "KH09", 5, ("TH01", 9, 5000));
            Db.Exec("update current.chungtu set xoa = 1 where sohd = 'HD09'; update current.pshdxn set xoa = 1 where sohd = 'HD09'");
        }

        static void Invoice(string sohd, string kho, DateTime gio, string user, string makh, decimal pt, params (string mahh, decimal sl, decimal gia)[] lines)
        {
            // Every invoice gets Day2's accounting month, even when gio falls on Day1; the date
            // and time come from gio.
            object[] head = { Day2.ToString("MM"), Day2.ToString("yyyy"), sohd, gio.Date, gio, kho, user };
            Db.Exec("insert into current.chungtu (thangkt, namkt, loaixn, sohd, ngayhd, giolap, khole, userin, makh, tenkhbl, diachibl, tenbsbl, tuoibl, dvttuoibl, thanhtien, ptbanle) " +
                "values (@p0, @p1, 'xbl', @p2, @p3, @p4, @p5, @p6, @p7, 'Khách ' || @p7, 'Hà Nội', 'BS Hoa', 30, 1, @p8, @p9)",
                head.Concat(new object[] { makh, lines.Sum(l => l.sl * l.gia), pt }).ToArray());
            // Each line repeats the header fields, so the line rows can be filtered by day, store
            // and user on their own.
            foreach (var l in lines)
                Db.Exec("insert into current.pshdxn (thangkt, namkt, loaixn, sohd, ngayhd, giolap, khole, userin, mahh, soluong, giaban, thanhtien, ptbanle) " +
                    "values (@p0, @p1, 'xbl', @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11)",
                    head.Concat(new object[] { l.mahh, l.sl, l.gia, l.sl * l.gia, pt }).ToArray());
        }

        /// <summary>
        /// Reads one cell of each data row in the grid's display order.
        /// </summary>
        static string[] Rows(Form f, string grid, string key) =>
            Ui.Find<GridEX>(f, grid).GetDataRows().Select(r => Convert.ToString(r.Cells[key].Value)).ToArray();

        static decimal[] Numbers(Form f, string grid, string key) =>
            Ui.Find<GridEX>(f, grid).GetDataRows().Select(r => Convert.ToDecimal(r.Cells[key].Value)).ToArray();

        /// <summary>
        /// Presses a button on the form's ctrlbtn bar, then pumps so the click handler completes.
        /// </summary>
        static void Click(Form f, Func<ControlButton.ControlButton, Button> button)
        {
            button(Ui.Find<ControlButton.ControlButton>(f, "ctrlbtn")).PerformClick();
            Ui.Pump();
        }

        static void Pick(Form f, string combo, object value)
        {
            Ui.Find<MultiColumnCombo>(f, combo).Value = value;
            Ui.Pump();
        }

        static void Check(Form f, string box, bool on)
        {
            Ui.Find<CheckBox>(f, box).Checked = on;
            Ui.Pump();
        }

        [Fact]
        public void ByInvoiceListsTheStoresInvoicesOfTheDaysMonthHoursAndStaffMember()
        {
            Ui.Run(() =>
            {
                Form f = Ui.OpenFromMenu("mnuBKXuatBanLe");
                // By default the form lists K01's live invoices for today: HD02 but not the
                // deleted HD09.
                Assert.Equal(new[] { "HD02" }, Rows(f, "dgHD", "sohd"));
                // ptbanle stays hidden without the mabvbh setting that the print test uses.
                Assert.False(Ui.Find<GridEX>(f, "dgHD").RootTable.Columns["ptbanle"].Visible);
                // The store combo offers K01 to K03 and KHAC, but never K09.
                Assert.Equal(new[] { "K01", "K02", "K03", "KHAC" }, ((DataTable)Ui.Find<MultiColumnCombo>(f, "mcboKhoCP").DataSource).Rows.Cast<DataRow>().Select(r => (string)r["kho"]).OrderBy(k => k));

                CalendarCombo from = Ui.Find<CalendarCombo>(f, "cboTuNgay"), to = Ui.Find<CalendarCombo>(f, "cboDenNgay");
                from.Value = Day1;
                Click(f, b => b.btnXem);
                Assert.Equal(new[] { "HD01", "HD02" }, Rows(f, "dgHD", "sohd"));
                // The totals match the sums worked out in the constructor.
                Assert.Equal(new[] { 30000m, 21000m }, Numbers(f, "dgHD", "thanhtien"));
                Assert.Equal("Khách KH01", Rows(f, "dgHD", "noidung")[0]);

                // Choosing staff member nv1 shows that person's full name and limits the list to
                // that account's HD01.
                Pick(f, "mcboTheoNV", "nv1");
                Assert.Equal("Nguyễn Văn An", Ui.Find<TextBox>(f, "txtHoten").Text);
                Assert.Equal(new[] { "HD01" }, Rows(f, "dgHD", "sohd"));
                Pick(f, "mcboTheoNV", "");

                // With chkTatCa ticked both invoices are listed; unticking brings the list back to
                // HD02 alone, although the from date was Day1.
                Check(f, "chkTatCa", true);
                Assert.Equal(new[] { "HD01", "HD02" }, Rows(f, "dgHD", "sohd"));
                Check(f, "chkTatCa", false);
                Assert.Equal(new[] { "HD02" }, Rows(f, "dgHD", "sohd"));

                // With chkTheoGio on, times count. The range 08:00 on Day1 to 10:30 on Day2 takes
                // HD01 at 09:00 and HD02 at 10:00.
                Check(f, "chkTheoGio", true);
                from.Value = Day1.AddHours(8);
                to.Value = Day2.AddHours(10).AddMinutes(30);
                Click(f, b => b.btnXem);
                Assert.Equal(new[] { "HD01", "HD02" }, Rows(f, "dgHD", "sohd"));
                // Starting at 09:01 drops HD01, which was sold at 09:00.
                from.Value = Day1.AddHours(9).AddMinutes(1);
                Click(f, b => b.btnXem);
                Assert.Equal(new[] { "HD02" }, Rows(f, "dgHD", "sohd"));

                // A start at 11:00, past the 10:30 end, shows the message and empties the grid.
                from.Value = Day2.AddHours(11);
                Click(f, b => b.btnXem);
                Assert.Equal(new[] { "Từ ngày không thể lớn hơn đến ngày được." }, Ui.Messages);
                Assert.Empty(Rows(f, "dgHD", "sohd"));
            });
        }

        [Fact]
        public void ByProductListsTheItemsSoldFilteredByStoreTypeConvenienceGoodsAndTypedCodeOrName()
        {
            // This setting shows the convenience-goods choice that is checked below.
            Db.Setting("MabvIsKhoTienIch", "1");
            Ui.Run(() =>
            {
                Form f = Ui.OpenFromMenu("mnuBKXuatBanLe");
                Ui.Find<UITab>(f, "tabThongKe").SelectedTab = Ui.Find<UITabPage>(f, "tabTheoSP");
                Ui.Pump();
                // Only today's K01 sales are listed: HD02's TI01 ×2 and TH01 ×3.
                Assert.Equal(new[] { "TI01", "TH01" }, Rows(f, "dgSP", "mahh"));
                Assert.Equal(new[] { 2m, 3m }, Numbers(f, "dgSP", "soluong"));
                Check(f, "chkTatCa", true);
                // With chkTatCa, HD01 is added: TH01 becomes 2 + 3 = 5 (25000), and TH02 ×1
                // appears (20000). Stores K02 and K03 stay out.
                Assert.Equal(new[] { "TH02", "TI01", "TH01" }, Rows(f, "dgSP", "mahh"));
                Assert.Equal(new[] { 1m, 2m, 5m }, Numbers(f, "dgSP", "soluong"));
                Assert.Equal(new[] { 20000m, 6000m, 25000m }, Numbers(f, "dgSP", "thanhtien"));
                // The store-type caption takes the form "[kho] diengiai".
                Assert.Equal("[06] Đông y", Rows(f, "dgSP", "tenloaikho")[0]);

                // Store type 06 keeps only TH02 and shows the type's name.
                Pick(f, "mcboLoaiKho", "06");
                Assert.Equal("Đông y", Ui.Find<TextBox>(f, "txtTenKho").Text);
                Assert.Equal(new[] { "TH02" }, Rows(f, "dgSP", "mahh"));
                Pick(f, "mcboLoaiKho", "");
                Assert.Equal(3, Rows(f, "dgSP", "mahh").Length);

                Assert.True(Ui.Find<Control>(f, "cktienIchHangHoa").Visible);
                // rdTienIch keeps TI01, which has tienich 1; rdHangThuong keeps the other items.
                Ui.Find<RadioButton>(f, "rdTienIch").Checked = true;
                Click(f, b => b.btnXem);
                Assert.Equal(new[] { "TI01" }, Rows(f, "dgSP", "mahh"));
                Ui.Find<RadioButton>(f, "rdHangThuong").Checked = true;
                Click(f, b => b.btnXem);
                Assert.Equal(new[] { "TH02", "TH01" }, Rows(f, "dgSP", "mahh"));
                Ui.Find<RadioButton>(f, "rdTatCa").Checked = true;
                Click(f, b => b.btnXem);

                // Typing filters at once, without Xem. "th" matches the TH codes regardless of
                // case.
                Ui.Find<TextBox>(f, "txtTimMshh").Text = "th";
                Assert.Equal(new[] { "TH02", "TH01" }, Rows(f, "dgSP", "mahh"));
                // TI01 is shown while the code box still holds "th", so the name box's filter
                // replaces the code filter.
                Ui.Find<TextBox>(f, "txtTimTenhang").Text = "Khẩu";
                Assert.Equal(new[] { "TI01" }, Rows(f, "dgSP", "mahh"));
                Assert.Empty(Ui.Messages);
            });
        }

        [Fact]
        public void OtherStoresEntryListsTheInvoicesOfTheStoresTickedInThePicker()
        {
            string[] offered = null;
            Ui.Run(() =>
            {
                Form f = Ui.OpenFromMenu("mnuBKXuatBanLe");
                // Choosing KHAC opens FrmChonKhoBaoCao modally. The handler therefore queues its
                // clicks with BeginInvoke so they run once the dialog is up.
                Ui.OnDialog(d =>
                {
                    if (!(d is FrmChonKhoBaoCao)) return false;
                    d.BeginInvoke((Action)(() =>
                    {
                        ControlButton.ControlButton bar = Ui.Find<ControlButton.ControlButton>(d, "ctrl");
                        // Pressing btnChon with nothing ticked shows the message asserted below.
                        bar.btnChon.PerformClick();
                        GridEX stores = Ui.Find<GridEX>(d, "dgKho");
                        offered = stores.GetDataRows().Select(r => (string)r.Cells["kho"].Value).ToArray();
                        // Ticking the first two offered stores, K01 and K02, then pressing btnChon
                        // again confirms the choice.
                        foreach (GridEXRow r in stores.GetDataRows().Take(2)) r.Cells["chon"].Value = true;
                        bar.btnChon.PerformClick();
                    }));
                    return true;
                });
                Pick(f, "mcboKhoCP", "KHAC");
                Assert.Equal(new[] { "Chưa chọn chứng từ để mở khóa." }, Ui.Messages);
                // The picker offers only the loai 2 stores, not KHAC or K09.
                Assert.Equal(new[] { "K01", "K02", "K03" }, offered);
                // Only the ticked stores' invoices for today appear: HD02 from K01 and HD03 from
                // K02, without K03's HD04.
                Assert.Equal(new[] { "HD02", "HD03" }, Rows(f, "dgHD", "sohd"));
            });
        }

        static ReportClass Report(Form f, string title)
        {
            // Printing opens the report as another child window of the main window, found by its
            // title.
            Form window = f.MdiParent.MdiChildren.Single(c => c is FrmPrintReport && c.Text == title);
            return (ReportClass)Ui.Find<global::ReportViewer.ReportViewer>(window, "crvPrint").CrystalReportViewer.ReportSource;
        }

        [Fact]
        public void PrintSendsTheOpenTabsListingWithPeriodStaffMemberAndStoreToTheSo10Layouts()
        {
            // Under mabvbh 93102 the markup columns show and printing uses the So10 layouts.
            Db.Setting("mabvbh", "93102");
            Ui.Run(() =>
            {
                Form f = Ui.OpenFromMenu("mnuBKXuatBanLe");
                GridEX byInvoice = Ui.Find<GridEX>(f, "dgHD");
                Assert.True(byInvoice.RootTable.Columns["ptbanle"].Visible && byInvoice.RootTable.Columns["thanhtientang"].Visible);
                Ui.Find<CalendarCombo>(f, "cboTuNgay").Value = Day1;
                Pick(f, "mcboTheoNV", "nv1");
                Assert.Equal(new[] { "HD01" }, Rows(f, "dgHD", "sohd"));
                // HD01's ptbanle of 5 raises 30000 to 30000 × 1.05 = 31500.
                Assert.Equal(new[] { 31500m }, Numbers(f, "dgHD", "thanhtientang"));
                Click(f, b => b.btnInan);

                ReportClass rpt = Report(f, "Báo cáo xuất bán lẻ HĐ");
                Assert.Equal("RptBKHDXuatBLSo10", rpt.Name);
                Assert.Equal("HD01", Assert.Single(rpt.DataSource.Rows.Cast<DataRow>())["sohd"]);
                Assert.Equal(31500m, rpt.DataSource.Rows[0]["thanhtientang"]);
                // The period text gives the date range and the chosen staff member's full name.
                Assert.Equal("(Từ ngày " + Day1.ToString("dd/MM/yyyy") + " đến ngày " + Day2.ToString("dd/MM/yyyy") + "). Nhân viên : Nguyễn Văn An", rpt.ParameterValue("thoigianbaocao"));
                Assert.Equal(Day2.toLibraryAppTextNgay(), rpt.ParameterValue("ngaythang"));
                // ngayin ends with the selected store's name.
                Assert.EndsWith(". Kho CP : Nhà thuốc 1", (string)rpt.ParameterValue("ngayin"));
                Assert.Equal("ĐƠN VỊ : Khoa Dược", rpt.ParameterValue("donvi"));

                Pick(f, "mcboTheoNV", "");
                Check(f, "chkTatCa", true);
                Ui.Find<UITab>(f, "tabThongKe").SelectedTab = Ui.Find<UITabPage>(f, "tabTheoSP");
                Ui.Pump();
                GridEX byProduct = Ui.Find<GridEX>(f, "dgSP");
                Assert.True(byProduct.RootTable.Columns["ptbanle"].Visible && byProduct.RootTable.Columns["thanhtientang"].Visible);
                // Store type 01 keeps TI01 and TH01 and drops TH02.
                Pick(f, "mcboLoaiKho", "01");
                Click(f, b => b.btnInan);

                rpt = Report(f, "Báo cáo xuất bán lẻ SP");
                Assert.Equal("RptBKSPTheoBSSo10", rpt.Name);
                Assert.Equal(new[] { "TI01", "TH01" }, rpt.DataSource.Rows.Cast<DataRow>().Select(r => (string)r["mahh"]));
                // Each amount is raised by 5%: 6000 × 1.05 = 6300 and 25000 × 1.05 = 26250.
                Assert.Equal(new[] { 6300m, 26250m }, rpt.DataSource.Rows.Cast<DataRow>().Select(r => (decimal)r["thanhtientang"]));
                // With chkTatCa ticked, the period is given as the month instead of a date range.
                Assert.Equal("Tháng " + Day2.ToString("MM") + " năm " + Day2.ToString("yyyy"), rpt.ParameterValue("thoigianbaocao"));
                Assert.EndsWith(". Kho CP : Nhà thuốc 1", (string)rpt.ParameterValue("ngayin"));
                Assert.Empty(Ui.Messages);
            });
        }
    }
}
