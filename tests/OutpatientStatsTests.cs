/*
 * Drives the outpatient dispensing statistics screen the way a user does, starting from its menu
 * item. It checks the screen's grids, totals and printed reports against rows seeded for the
 * current month. Each test runs inside Ui.Run, sets dates and filters on named controls, presses
 * the view button and reads the grid's data rows and total row. Several filters are shown to
 * refresh the grid without another view press. Printed reports are found by their print window's
 * caption and read through the Crystal report source; most tests end by asserting that no message
 * was shown.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using HosPrinter.BangKe.Reports;
using Janus.Windows.GridEX;
using Janus.Windows.GridEX.EditControls;
using Xunit;

namespace HosPrinter.BangKe.Tests
{
    /// <summary>FrmTKXuatKhamBenh (menu mnuTKXuatKhamBenh): outpatient dispensing by invoice and by product.</summary>
    public class OutpatientStatsTests
    {
        /// <summary>
        /// D1 and D2 are the first and last day of the current month; all invoices are dated inside
        /// it and one thangkt row covers it.
        /// </summary>
        static readonly DateTime D1 = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
        static readonly DateTime D2 = D1.AddMonths(1).AddDays(-1);

        public OutpatientStatsTests()
        {
            // xUnit makes a new instance per test, so the seed runs on a reset database every
            // time.
            Db.Reset();
            string thang = D1.ToString("MM"), nam = D1.ToString("yyyy");
            Db.Exec("insert into current.thangkt (thangkt, namkt, ngaybd, ngaykt) values (@p0, @p1, @p2, @p3)", thang, nam, D1, D2);
            Db.Exec("insert into current.dmkhocp (khocp, diengiai) values ('K01', 'Kho lẻ')");
            Db.Exec("insert into current.dmdonvi (madv, tendv, loaidv, dieutri, khoaduoc) values ('01', 'Khoa Dược', 0, '0', 1), ('KH1', 'Khoa Nội', 1, '1', 3), ('KH2', 'Khoa Nhi', 1, '1', 4)");
            Db.Exec("insert into current.dmnhanvien (manv, holot, ten, taikhoan) values ('NV1', 'Nguyễn', 'Lan', 'admin'), ('NV2', 'Phạm', 'Thu', 'nv2')");
            Db.Exec("insert into current.dmdoituong (madt, tendt, bhyt) values ('BH', 'BHYT', 1), ('TP', 'Thu phí', 0)");
            Db.Exec("insert into current.dmloaikhoql (kho, diengiai) values ('01', 'Thuốc'), ('02', 'Vật tư')");
            // Stores KQ1 and KQ3 belong to store type 01 and KQ2 to type 02, which the store
            // filters rely on.
            Db.Exec("insert into current.dmkhoql (khoql, diengiai, kho) values ('KQ1', 'Kho thuốc viên', '01'), ('KQ3', 'Kho thuốc nước', '01'), ('KQ2', 'Kho vật tư', '02')");
            Db.Exec("insert into current.dmnhomsp (manhom, tennhom) values ('N1', 'Thuốc'), ('N2', 'Vật tư y tế')");
            // TH02 is the only item with tienich 1 and the only one under store type 02.
            Db.Exec("insert into current.dmthuoc (mahh, tenhh, dvt, kho, khoql, manhom, tienich) values "
                + "('TH01', 'Paracetamol', 'Viên', '01', 'KQ1', 'N1', 0), ('TH02', 'Bông gòn', 'Gói', '02', 'KQ2', 'N2', 1), ('TH03', 'Siro ho', 'Chai', '01', 'KQ3', 'N1', 0)");
            Db.Exec("insert into current.dmbenhnhan (mabn, holot, ten) values ('BN1', 'Nguyễn Văn', 'An'), ('BN2', 'Trần Thị', 'Bình'), ('BN3', 'Lê Văn', 'Cường')");
            // Lines: item, quantity, price, insurance flag of the line (0 = paid by the patient).
            Invoice("HD1", "BN1", "KB001", "BH", "KH1", 1, D1.AddHours(8), "admin", ("TH01", 10, 1000, 1), ("TH02", 5, 5000, 0));
            // HD2 is printed, for a paying patient in KH2 at 15:00: 20 000 + 45 000 = 65 000.
            Invoice("HD2", "BN2", "KB002", "TP", "KH2", 1, D1.AddHours(15), "nv2", ("TH01", 20, 1000, 0), ("TH03", 3, 15000, 0));
            // HD3 is not printed (dain 0); HD4 is printed but dated on the last day.
            Invoice("HD3", "BN3", "KB003", "BH", "KH1", 0, D1.AddHours(16), "admin", ("TH01", 5, 1000, 1));
            Invoice("HD4", "BN1", "KB004", "BH", "KH1", 1, D2.AddHours(9), "admin", ("TH01", 7, 1000, 1));
        }

        /// <summary>
        /// Writes one chungtu header whose thanhtien is the sum of quantity times price. It then
        /// writes one pshdxn row per line that repeats the header values with the line's own
        /// amount. Every invoice is loaixn xbb in store K01, in the accounting month of D1.
        /// </summary>
        static void Invoice(string sohd, string mabn, string makh, string madt, string madv, int dain, DateTime giolap, string userin,
            params (string mahh, int soluong, int giaban, int bhyt)[] lines)
        {
            const string cols = "thangkt, namkt, loaixn, sohd, ngayhd, giolap, madv, khole, makh, mabn, madt, dain, userin, thanhtien";
            // Thirteen header values fill @p0 to @p12; @p13 is the appended amount, and lines add
            // @p14 to @p17.
            object[] head = { D1.ToString("MM"), D1.ToString("yyyy"), "xbb", sohd, giolap.Date, giolap, madv, "K01", makh, mabn, madt, dain, userin };
            Db.Exec("insert into current.chungtu (" + cols + ") values (@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12,@p13)",
                head.Concat(new object[] { (decimal)lines.Sum(l => l.soluong * l.giaban) }).ToArray());
            foreach (var l in lines)
            {
                Db.Exec("insert into current.pshdxn (" + cols + ", mahh, soluong, giaban, bhyt) values (@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12,@p13,@p14,@p15,@p16,@p17)",
                    head.Concat(new object[] { (decimal)(l.soluong * l.giaban), l.mahh, (decimal)l.soluong, (decimal)l.giaban, l.bhyt }).ToArray());
            }
        }

        // ----- driving the screen -----

        static T C<T>(Form f, string name) where T : Control => Ui.Find<T>(f, name);
        /// <summary>
        /// The button bar holds the view and print buttons the tests press.
        /// </summary>
        static ControlButton.ControlButton Bar(Form f) => C<ControlButton.ControlButton>(f, "ctrlbtn");
        static void Xem(Form f) => Bar(f).btnXem.PerformClick();

        /// <summary>
        /// Opens the screen through its menu item and sets the date range without loading anything.
        /// </summary>
        static Form Open(DateTime from, DateTime to)
        {
            Form f = Ui.OpenFromMenu("mnuTKXuatKhamBenh");
            C<Janus.Windows.CalendarCombo.CalendarCombo>(f, "cboTuNgay").Value = from;
            C<Janus.Windows.CalendarCombo.CalendarCombo>(f, "cboDenNgay").Value = to;
            return f;
        }

        static void Tab(Form f, string page)
        {
            Janus.Windows.UI.Tab.UITab tab = C<Janus.Windows.UI.Tab.UITab>(f, "tabThongKe");
            tab.SelectedTab = tab.TabPages.Cast<Janus.Windows.UI.Tab.UITabPage>().First(p => p.Name == page);
            // Pumps messages so the screen handles the tab change before the test goes on.
            Ui.Pump();
        }

        /// <summary>Opens the check list of the combo, ticks the rows with these texts (only them) and closes it as the user does.</summary>
        static void Tick(CheckedComboBox combo, params string[] texts)
        {
            // The combo's first button opens the check list in a separate popup form.
            combo.Controls.OfType<Button>().First().PerformClick();
            // The popup is the last visible open form that holds a CheckedListBox.
            Form popup = Application.OpenForms.Cast<Form>().Last(p => p.Visible && p.Controls.OfType<CheckedListBox>().Any());
            CheckedListBox list = popup.Controls.OfType<CheckedListBox>().First();
            // Every row is set, so any row not named is unchecked.
            for (int i = 0; i < list.Items.Count; i++) list.SetItemChecked(i, texts.Contains(list.Items[i].ToString()));
            Button ok = popup.Controls.OfType<Panel>().SelectMany(p => p.Controls.OfType<Button>()).First(b => b.Text == combo.ButtonOKText);
            // When the combo shows its own buttons, OK confirms the choice; otherwise hiding the
            // popup closes it.
            if (combo.DropDownButtonsVisible) ok.PerformClick();
            else popup.Hide();
            Ui.Pump();
        }

        static string[] Column(GridEX grid, string key) => grid.GetDataRows().Select(r => Convert.ToString(r.Cells[key].Value)).ToArray();
        static decimal Total(GridEX grid, string key) => Convert.ToDecimal(grid.GetTotalRow().Cells[key].Value);
        /// <summary>
        /// Reads the DataRow behind a grid row; Single makes the lookup fail if the key is missing
        /// or repeated.
        /// </summary>
        static DataRow Row(GridEX grid, string key, string value) => grid.GetDataRows().Select(r => ((DataRowView)r.DataRow).Row).Single(r => r[key].ToString() == value);

        /// <summary>
        /// Takes the last open print window with that caption and casts its viewer's report source
        /// to ReportClass.
        /// </summary>
        static ReportClass Report(string caption) => Application.OpenForms.OfType<FrmPrintReport>().Where(p => p.Text == caption)
            .Select(p => (ReportClass)Ui.Find<global::ReportViewer.ReportViewer>(p, "crvPrint").CrystalReportViewer.ReportSource).Last();

        // ----- jobs -----

        [Fact]
        public void InvoicesOfTheChosenDaysCategoriesDepartmentStaffAndPrintStateAreListedAndFound()
        {
            // A surgical prescription (kyhieu TMO) of day 1: not an examination one, so never listed here.
            Invoice("HD5", "BN2", "KB005", "TP", "KH2", 1, D1.AddHours(10), "nv2", ("TH01", 1, 1000, 0));
            Db.Exec("update current.chungtu set kyhieu = 'TMO' where sohd = 'HD5'");
            Ui.Run(() =>
            {
                Form f = Open(D1, D1);
                GridEX grid = C<GridEX>(f, "dgHD");
                Xem(f);
                // Printed examination invoices of day 1 (HD3 is not printed, HD4 is of the last day).
                Assert.Equal(new[] { "HD1", "HD2" }, Column(grid, "sohd").OrderBy(s => s));
                // 35 000 from HD1 and 65 000 from HD2.
                Assert.Equal(100000m, Total(grid, "thanhtien"));
                // noidung holds the patient's holot and ten joined.
                Assert.Equal("Trần Thị Bình", Row(grid, "sohd", "HD2")["noidung"]);

                C<MultiColumnCombo>(f, "mcboKhoa").Value = "KH2";
                // Choosing a department fills its name box at once.
                Assert.Equal("Khoa Nhi", C<TextBox>(f, "txtTenKhoa").Text);
                Xem(f);
                Assert.Equal(new[] { "HD2" }, Column(grid, "sohd"));
                C<MultiColumnCombo>(f, "mcboKhoa").Value = "";
                C<CheckBox>(f, "chkTheoNV").Checked = true;
                // The staff filter works by account: admin's HD3 is not printed and HD4 falls
                // outside the day, which leaves HD1.
                C<MultiColumnCombo>(f, "mcboTheoNV").Value = "admin";
                Xem(f);
                Assert.Equal(new[] { "HD1" }, Column(grid, "sohd"));
                C<CheckBox>(f, "chkTheoNV").Checked = false;

                // The print-state buttons refresh the grid without another view press.
                C<RadioButton>(f, "rdoChuaIn").Checked = true;
                Assert.Equal(new[] { "HD3" }, Column(grid, "sohd"));
                C<RadioButton>(f, "rdoTatCa").Checked = true;
                // All day-1 invoices: 35 000 + 65 000 + 5 000.
                Assert.Equal(105000m, Total(grid, "thanhtien"));

                // Find as typed: record number by its start, name anywhere.
                C<TextBox>(f, "txtTimMaBA").Text = "kb002";
                // Lower-case kb002 still finds KB002.
                Assert.Equal(new[] { "HD2" }, Column(grid, "sohd"));
                C<TextBox>(f, "txtTimMaBA").Text = "";
                C<TextBox>(f, "txtTimHoTen").Text = "Cường";
                Assert.Equal(new[] { "HD3" }, Column(grid, "sohd"));
                C<TextBox>(f, "txtTimHoTen").Text = "";

                // Ticking BHYT keeps the insured HD1 and HD3, since every print state is still
                // chosen: 35 000 + 5 000 = 40 000.
                Tick(C<CheckedComboBox>(f, "cboDsDoiTuong"), "BHYT");
                Assert.Equal(new[] { "HD1", "HD3" }, Column(grid, "sohd").OrderBy(s => s));
                Assert.Equal(40000m, Total(grid, "thanhtien"));

                // rdoToaKCB is a check box here; when it is unchecked, no invoice is listed.
                C<CheckBox>(f, "rdoToaKCB").Checked = false;
                Assert.Equal(0, grid.RecordCount);
                C<CheckBox>(f, "rdoToaKCB").Checked = true;

                // chkTatCa drops the date range and brings in last-day HD4, while HD2 stays out
                // under the BHYT tick.
                C<CheckBox>(f, "chkTatCa").Checked = true;
                Assert.Equal(new[] { "HD1", "HD3", "HD4" }, Column(grid, "sohd").OrderBy(s => s));
                C<CheckBox>(f, "chkTatCa").Checked = false;

                // With chkTheoGio the range keeps its hours, so 07:00 to 12:00 of day 1 keeps HD1
                // at 08:00 and drops HD3 at 16:00.
                C<CheckBox>(f, "chkTheoGio").Checked = true;
                C<Janus.Windows.CalendarCombo.CalendarCombo>(f, "cboTuNgay").Value = D1.AddHours(7);
                C<Janus.Windows.CalendarCombo.CalendarCombo>(f, "cboDenNgay").Value = D1.AddHours(12);
                Xem(f);
                Assert.Equal(new[] { "HD1" }, Column(grid, "sohd"));
                Assert.Empty(Ui.Messages);
            });
        }

        [Fact]
        public void ProductsAreSplitByCategoryWithTotalsFilteredByStoreTypeStoreAndGoodsAndSorted()
        {
            // This setting is on in the product tests, where the goods chooser is asserted
            // visible.
            Db.Setting("MabvIsKhoTienIch", "1");
            Ui.Run(() =>
            {
                Form f = Open(D1, D1);
                Tab(f, "tabTheoSP");
                GridEX grid = C<GridEX>(f, "dgSP");
                Xem(f);
                Assert.Equal(new[] { "TH02", "TH01", "TH03" }, Column(grid, "mahh"));
                DataRow para = Row(grid, "mahh", "TH01");
                // TH01 has 10 insured from HD1 and 20 paid from HD2; HD3's 5 are left out because
                // HD3 is not printed.
                Assert.Equal(new object[] { 10m, 10000m, 0m, 0m, 0m, 0m, 20m, 20000m, 30m, 30000m },
                    "slbhyt ttbhyt sltreem tttreem slmienphi ttmienphi slthuphi ttthuphi sltongcong tttongcong".Split(' ').Select(k => para[k]));
                // The insured patient's line that is not covered goes to the paid columns.
                Assert.Equal(25000m, Row(grid, "mahh", "TH02")["ttthuphi"]);
                Assert.Equal("Kho thuốc nước", Row(grid, "mahh", "TH03")["tenkhoql"]);
                // Only HD1's TH01 line is covered: 10 × 1 000.
                Assert.Equal(10000m, Total(grid, "ttbhyt"));
                // 25 000 + 20 000 + 45 000 paid.
                Assert.Equal(90000m, Total(grid, "ttthuphi"));
                // 10 + 5 + 20 + 3 units.
                Assert.Equal(38m, Total(grid, "sltongcong"));
                Assert.Equal(100000m, Total(grid, "tttongcong"));

                // Ticking store type 01 ticks both of its stores in the store box.
                Tick(C<CheckedComboBox>(f, "cboLoaiKho"), "Thuốc");
                Assert.Equal("Kho thuốc viên, Kho thuốc nước".Split(',').Select(s => s.Trim()).OrderBy(s => s), C<CheckedComboBox>(f, "cboKho").Text.Split(',').Select(s => s.Trim()).OrderBy(s => s));
                Assert.Equal(new[] { "TH01", "TH03" }, Column(grid, "mahh"));
                Tick(C<CheckedComboBox>(f, "cboKho"), "Kho thuốc nước");
                Assert.Equal(new[] { "TH03" }, Column(grid, "mahh"));
                // TH03 is 3 × 15 000.
                Assert.Equal(45000m, Total(grid, "tttongcong"));
                // No store type ticked: every store is offered and the ticked one alone filters.
                Tick(C<CheckedComboBox>(f, "cboLoaiKho"));
                Tick(C<CheckedComboBox>(f, "cboKho"), "Kho vật tư");
                Assert.Equal(new[] { "TH02" }, Column(grid, "mahh"));

                OTH.XForms.UserControl.v1._1.TienIchHangHoa goods = C<OTH.XForms.UserControl.v1._1.TienIchHangHoa>(f, "cktienIchHangHoa");
                Assert.True(goods.Visible);
                // TienIchChon 2 keeps TH02, the only item with tienich 1.
                goods.TienIchChon = 2;
                Xem(f);
                Assert.Equal(new[] { "TH02" }, Column(grid, "mahh"));
                goods.TienIchChon = 0;
                Xem(f);

                // Sort by the column header the user clicks, descending.
                DataGridView view = grid.Controls.OfType<DataGridView>().First();
                // Descending by tttongcong: 45 000, 30 000, 25 000.
                view.Sort(view.Columns["tttongcong"], ListSortDirection.Descending);
                Assert.Equal(new[] { "TH03", "TH01", "TH02" }, Column(grid, "mahh"));
                // The grid's own sort key follows the inner view's sort.
                Assert.Equal(Janus.Windows.GridEX.SortOrder.Descending, grid.RootTable.SortKeys[0].Column.SortOrder);
                ((ToolStripMenuItem)grid.ContextMenuStrip.Items["mnuCollapse2"]).PerformClick();
                ((ToolStripMenuItem)grid.ContextMenuStrip.Items["mnuExpand2"]).PerformClick();
                // Collapsing and expanding the groups keeps all three rows.
                Assert.Equal(3, grid.RecordCount);
                Assert.Empty(Ui.Messages);
            });
        }

        [Fact]
        public void ProductsWithInvoiceDetailCarryTheInvoiceTotalAndPrintMergedPerProduct()
        {
            Db.Setting("MabvIsKhoTienIch", "1");
            Ui.Run(() =>
            {
                Form f = Open(D1, D1);
                Tab(f, "tabTheoSPChiTiet");
                GridEX grid = C<GridEX>(f, "dgSPChiTiet");
                Xem(f);
                // The product tab's search and store boxes stay locked while its grid is empty.
                Assert.False(C<Control>(f, "grpTimKiemSP").Enabled);
                // One row per invoice line; ordering by invoice number alone keeps the grid's own
                // order within an invoice, which puts TH02 before TH01 on HD1.
                Assert.Equal(new[] { "HD1 TH02", "HD1 TH01", "HD2 TH01", "HD2 TH03" },
                    grid.GetDataRows().Select(r => r.Cells["sohd"].Value + " " + r.Cells["mahh"].Value).OrderBy(s => s.Substring(0, 3)));
                // Each line carries its invoice's total: 35 000 on both HD1 lines and 65 000 on
                // both HD2 lines.
                Assert.Equal(new[] { 35000m, 35000m, 65000m, 65000m }, grid.GetDataRows().Select(r => Convert.ToDecimal(r.Cells["thanhtienhd"].Value)).OrderBy(v => v));
                Assert.Equal(100000m, Total(grid, "tttongcong"));
                Assert.Equal(10000m, Total(grid, "ttbhyt"));
                Assert.Equal("Kho thuốc nước", Row(grid, "mahh", "TH03")["tenkhoql"]);

                Bar(f).btnInan.PerformClick();
                ReportClass rpt = Report("Báo cáo xuất khám bệnh SP");
                Assert.Equal("RptBangKeXKPSP", rpt.Name);
                // Printing merges the four lines into one row per product, so TH01's two lines
                // become one.
                Assert.Equal(3, rpt.DataSource.Rows.Count);
                DataRow para = rpt.DataSource.Rows.Cast<DataRow>().Single(r => (string)r["mahh"] == "TH01");
                // TH01 merged: 10 insured and 20 paid, 30 units worth 30 000.
                Assert.Equal(new object[] { 10m, 20m, 30m, 30000m, "Kho thuốc viên" }, "slbhyt slthuphi sltongcong tttongcong tenkhoql".Split(' ').Select(k => para[k]));
                // The product-group header shows by default.
                Assert.False(rpt.ReportDefinition.Sections["GroupHeaderSection2"].SectionFormat.EnableSuppress);

                C<OTH.XForms.UserControl.v1._1.TienIchHangHoa>(f, "cktienIchHangHoa").TienIchChon = 2;
                Xem(f);
                // The goods choice also narrows the detail rows to HD1's TH02.
                Assert.Equal(new[] { "HD1 TH02" }, grid.GetDataRows().Select(r => r.Cells["sohd"].Value + " " + r.Cells["mahh"].Value));
                Assert.Empty(Ui.Messages);
            });
        }

        [Fact]
        public void PrintingGivesTheReportOfTheTabWithTheShownRowsTheTitleAndTheFooter()
        {
            // Footer names for key bkxuatkbsp, which the product report reads into its chuky
            // parameter.
            Db.Exec("insert into current.configbc (mabc, macotbc, giatri, stt) values ('bkxuatkbsp','a','Người lập',1), ('bkxuatkbsp','b','Kế toán',2)");
            Ui.Run(() =>
            {
                Form f = Open(D1, D1);
                string period = "Từ ngày " + D1.ToString("dd/MM/yyyy") + " đến ngày " + D1.ToString("dd/MM/yyyy");
                Xem(f);
                Tick(C<CheckedComboBox>(f, "cboDsDoiTuong"), "BHYT", "Thu phí");
                // With both categories ticked, the name filter alone leaves HD2, and printing
                // takes only the shown row.
                C<TextBox>(f, "txtTimHoTen").Text = "Bình";
                Bar(f).btnInan.PerformClick();
                ReportClass hd = Report("Báo cáo xuất khám bệnh HĐ");
                Assert.Equal("RptBKXuatKhamBenhHD", hd.Name);
                Assert.Equal("HD2", Assert.Single(hd.DataSource.Rows.Cast<DataRow>())["sohd"]);
                Assert.Equal(period, hd.ParameterValue("thoigianbaocao"));
                // The ticked category names come back upper-cased and joined with commas.
                Assert.Equal("ĐỐI TƯỢNG : BHYT, THU PHÍ", hd.ParameterValue("doituong"));
                Assert.Equal("BẢNG KÊ XUẤT KHÁM BỆNH NGOẠI TRÚ", hd.ParameterValue("tenbaocao"));
                // ngaythang is today's date, not the chosen period.
                Assert.Equal("Ngày " + DateTime.Today.ToString("dd") + " tháng " + DateTime.Today.ToString("MM") + " năm " + DateTime.Today.ToString("yyyy"), hd.ParameterValue("ngaythang"));

                // Product tab, printed for one staff member, without product groups from the print button's drop-down.
                Tab(f, "tabTheoSP");
                C<CheckBox>(f, "chkTheoNV").Checked = true;
                C<MultiColumnCombo>(f, "mcboTheoNV").Value = "nv2";
                Xem(f);
                Janus.Windows.EditControls.UIButton print = Bar(f).btnInan;
                // A left press three pixels inside the right edge comes before the click. The menu
                // read next belongs to the button's drop-down, and a later click without this
                // press prints the grouped report instead.
                typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(print, new object[] { new MouseEventArgs(MouseButtons.Left, 1, print.Width - 3, 5, 0) });
                print.PerformClick();
                // The menu's ContextMenuStrip sits in UIContextMenu's private field strip, which
                // is read by reflection.
                ContextMenuStrip menu = (ContextMenuStrip)typeof(Janus.Windows.UI.CommandBars.UIContextMenu)
                    .GetField("strip", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(print.DropDownContextMenu);
                Assert.Equal("In ấn không theo nhóm sản phẩm", menu.Items[0].Text);
                menu.Items[0].PerformClick();
                ReportClass sp = Report("Báo cáo xuất khám bệnh SP");
                // Without product groups the group header is suppressed.
                Assert.True(sp.ReportDefinition.Sections["GroupHeaderSection2"].SectionFormat.EnableSuppress);
                // nv2 made only HD2: TH01 and TH03, 20 000 + 45 000 = 65 000.
                Assert.Equal(new[] { "TH01", "TH03" }, sp.DataSource.Rows.Cast<DataRow>().Select(r => (string)r["mahh"]).OrderBy(s => s));
                Assert.Equal(65000m, sp.DataSource.Rows.Cast<DataRow>().Sum(r => (decimal)r["tttongcong"]));
                // Printing for one staff member appends that person's holot and ten to the period.
                Assert.Equal(period + ". Nhân viên: Phạm Thu", sp.ParameterValue("thoigianbaocao"));
                Assert.Equal("BẢNG KÊ XUẤT THUỐC - VTYT KHÁM BỆNH NGOẠI TRÚ", sp.ParameterValue("tenbaocao"));
                // chuky starts and ends with the configured names, with spacing between them.
                Assert.StartsWith("Người lập ", (string)sp.ParameterValue("chuky"));
                Assert.EndsWith(" Kế toán", (string)sp.ParameterValue("chuky"));

                // With that window closed, the print button gives the report by product group.
                Application.OpenForms.OfType<FrmPrintReport>().Single(p => p.Text == "Báo cáo xuất khám bệnh SP").Close();
                print.PerformClick();
                ReportClass grouped = Report("Báo cáo xuất khám bệnh SP");
                Assert.False(grouped.ReportDefinition.Sections["GroupHeaderSection2"].SectionFormat.EnableSuppress);
                // Still only nv2's two products.
                Assert.Equal(2, grouped.DataSource.Rows.Count);
                Assert.Empty(Ui.Messages);
            });
        }

        [Fact]
        public void FromDateAfterToDateIsRefused()
        {
            Ui.Run(() =>
            {
                // The range runs from the last day to the first.
                Form f = Open(D2, D1);
                Xem(f);
                Assert.Equal(new[] { "Từ ngày không thể lớn hơn đến ngày được." }, Ui.Messages);
                // The refused view leaves the invoice grid unbound.
                Assert.Null(C<GridEX>(f, "dgHD").DataSource);
            });
        }
    }
}
