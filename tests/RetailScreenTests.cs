/*
 * Drives the retail dispensing screen as a user would. Each test seeds stock lots and saved
 * invoices, opens the screen from the menu inside Ui.Run, works its buttons, text boxes, grids and
 * pick lists, and then checks both the grids and the tables behind them. Key, Type, ClickRow and
 * Pick reach the handlers that a plain property set would skip: they raise protected OnKeyDown and
 * OnClick through reflection, move the focus, or answer the XFrmSelectDataRow pick list ahead of
 * time. Ton and Count read pstonkho, chungtu, pshdxn and tkdatatemp directly, so every stock
 * change from adding, editing, deleting or cancelling is checked through toncuoi and xuat, and
 * tkdatatemp must end empty.
 */
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using HosPrinter.BangKe.Forms;
using Janus.Windows.GridEX;
using Janus.Windows.CalendarCombo;
using Janus.Windows.GridEX.EditControls;
using Xunit;

namespace HosPrinter.BangKe.Tests
{
    /// <summary>The retail dispensing screen, opened from the main window's menu and driven through its controls.</summary>
    public class RetailScreenTests
    {
        static readonly DateTime Day = DateTime.Today;
        /// <summary>
        /// A different day in the current month: yesterday, or tomorrow when today is the 1st, so
        /// the month view lists it and the day view does not.
        /// </summary>
        static readonly DateTime OtherDay = Day.Day == 1 ? Day.AddDays(1) : Day.AddDays(-1);
        static readonly string Thang = Day.ToString("MM"), Nam = Day.ToString("yyyy");

        /// <summary>
        /// Every test starts from a reset database with one pharmacy store K01 and two items.
        /// </summary>
        public RetailScreenTests()
        {
            Db.Reset();
            Db.Exec("insert into current.dmkhocp (khocp, diengiai, loai, khocpc, khoaduoc) values ('K01','Nhà thuốc',2,'K00',2)");
            Db.Exec("insert into current.dmthuoc (mahh, tenhh, dvt, kho) values ('TH01','Paracetamol','viên','01'), ('TH02','Vitamin C','viên','01')");
        }

        /// <summary>A stock lot of store K01 this month: tondau in, xuat already issued.</summary>
        static void Lot(string mahh, string solo, decimal tondau, decimal xuat = 0) =>
            Db.Exec("insert into current.pstonkho (thangkt, namkt, khocp, mahh, giavat, giaxuat, handung, solo, tondau, nhap, xuat, toncuoi, uutien) values (@p0,@p1,'K01',@p2,1000,1200,'12/30',@p3,@p4,0,@p5,@p4-@p5,'0')",
                Thang, Nam, mahh, solo, tondau, xuat);

        /// <summary>A saved retail invoice of store K01 with one line per (mahh, solo, soluong).</summary>
        static void Invoice(string sohd, DateTime ngay, string ten, params object[] lines)
        {
            // Headers start unprinted (dain 0) and carry ngayuong 3.
            Db.Exec("insert into current.chungtu (thangkt, namkt, loaixn, sohd, ngayhd, khole, khochan, xoa, dain, tenkhbl, makh, gioitinhbl, tuoibl, dvttuoibl, kho, ngayuong) values (@p0,@p1,'xbl',@p2,@p3,'K01','K00',0,0,@p4,@p5,1,40,1,'01',3)",
                Thang, Nam, sohd, ngay, ten, "BL" + sohd);
            // The params are read as triples of mahh, solo and soluong, numbered stt 1, 2, …; for
            // example "TH01","L1",2,"TH02","L2",1 makes two lines. Each line sells at 1 200, so
            // thanhtien is soluong × 1 200, and a count that is not a multiple of three runs
            // lines[i + 2] out of range.
            for (int i = 0; i < lines.Length; i += 3)
                Db.Exec("insert into current.pshdxn (thangkt, namkt, loaixn, sohd, ngayhd, khole, khochan, stt, mahh, giavat, giaban, handung, solo, soluong, thanhtien, xoa, toatutruc) values (@p0,@p1,'xbl',@p2,@p3,'K01','K00',@p4,@p5,1000,1200,'12/30',@p6,@p7,@p7*1200,0,0)",
                    Thang, Nam, sohd, ngay, i / 3 + 1, lines[i], lines[i + 1], Convert.ToDecimal(lines[i + 2]));
        }

        /// <summary>
        /// Finds the lot by solo alone, so lot numbers are kept unique within each test; the cast
        /// fails if no lot matches.
        /// </summary>
        static decimal Ton(string solo, string col = "toncuoi") =>
            (decimal)Db.Scalar("select " + col + " from current.pstonkho where solo = @p0", solo);

        /// <summary>
        /// The argument is a table name with an optional where clause, placed straight after
        /// "from".
        /// </summary>
        static long Count(string sql, params object[] args) => (long)Db.Scalar("select count(*) from " + sql, args);

        /// <summary>
        /// Searches all nested controls and takes the first of the type; First throws if none is
        /// found.
        /// </summary>
        static T C<T>(Form f, string name) where T : Control => f.Controls.Find(name, true).OfType<T>().First();

        static ControlButton.ControlButton Bar(Form f) => C<ControlButton.ControlButton>(f, "ctrlbtn");

        /// <summary>The values of one column in the rows a grid shows.</summary>
        static object[] Column(Form f, string grid, string key) =>
            C<GridEX>(f, grid).GetDataRows().Select(r => r.Cells[key].Value).ToArray();

        /// <summary>
        /// The protected handlers are fetched once, so that KeyDown and Click handlers run just as
        /// they would for a real key press or click.
        /// </summary>
        static readonly MethodInfo OnKeyDown = typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance);
        static readonly MethodInfo OnClick = typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance);

        /// <summary>Puts the focus on the control and presses the key there.</summary>
        static void Key(Control c, Keys key)
        {
            c.Focus();
            // Pump(1) lets anything the handler posted run before the test goes on.
            OnKeyDown.Invoke(c, new object[] { new KeyEventArgs(key) });
            Ui.Pump(1);
        }

        /// <summary>Types the text into the control (the focus goes there, so the one before is left).</summary>
        static void Type(Control c, string text)
        {
            // Focusing first makes the previously focused control lose the focus, so its
            // leave-time handling runs before the text changes.
            c.Focus();
            c.Text = text;
        }

        /// <summary>Clicks the row of a grid.</summary>
        static void ClickRow(GridEX grid, int row)
        {
            grid.Row = row;
            // Setting Row alone does not raise Click, and the grid's row handling also runs on
            // Click.
            OnClick.Invoke(grid, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// Answers the next pick list: chooses the row whose column holds the value, as Enter does, and hands
        /// the listed values of that column to seen.
        /// </summary>
        static void Pick(string column, object value, Action<object[]> seen = null)
        {
            Ui.OnDialog(d =>
            {
                // Other forms are left alone; only the pick list is answered.
                if (!(d is OTH.Forms.XFrmSelectDataRow)) return false;
                DataGridView grid = Ui.Find<DataGridView>(d, "grid");
                DataGridViewRow[] rows = grid.Rows.Cast<DataGridViewRow>().ToArray();
                seen?.Invoke(rows.Select(r => ((DataRowView)r.DataBoundItem)[column]).ToArray());
                // Equals compares boxed values, so the value must have the column's type (a string
                // for a code); First throws if no row matches.
                DataGridViewRow row = rows.First(r => Equals(((DataRowView)r.DataBoundItem)[column], value));
                grid.CurrentCell = row.Cells.Cast<DataGridViewCell>().First(c => c.Visible);
                // Enter is sent through ProcessCmdKey, the same way as the key itself, so the
                // choice is taken as a real selection.
                d.GetType().GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(d, new object[] { new Message(), Keys.Enter });
                return true;
            });
        }

        /// <summary>Makes the invoice with this number the current row of the list.</summary>
        static void Select(Form f, string sohd)
        {
            // IndexOf gives −1 if the number is not listed.
            C<GridEX>(f, "dgDs").Row = Array.IndexOf(Column(f, "dgDs", "sohd"), sohd);
            Ui.Pump(1);
        }

        [Fact]
        public void OpenListsTheDaysInvoicesOrTheMonthsWithTheSelectedLinesAndRollsBackAnUnfinishedAdd()
        {
            // Lot L1 has 10 − 3 = 7 left; lot L2 has 10 − 4 = 6 left.
            Lot("TH01", "L1", 10, 3);
            Lot("TH02", "L2", 10, 4);
            Invoice("HD1", Day, "Nguyễn An", "TH01", "L1", 2, "TH02", "L2", 1);
            Invoice("HD2", OtherDay, "Trần Bình", "TH01", "L1", 1);
            // An add left unfinished: 3 of lot L2 held by a temporary row of this machine.
            Db.Exec("insert into current.tkdatatemp (khocp, formstatus, mahh, giavat, giaxuat, handung, solo, soluong, sohd, ngaylv, loaixn, trangthai, change, tenmay) values ('K01','T','TH02',1000,1200,'12/30','L2',3,'MAY01.00009',@p0,'xbl','1','1','MAY01')", Day);

            Ui.Run(() =>
            {
                Form f = Ui.OpenFromMenu("mnuXuatBanLe");

                // Only today's invoice is listed at first, and its lines and patient are loaded.
                Assert.Equal(new object[] { "HD1" }, Column(f, "dgDs", "sohd"));
                Assert.Equal(new object[] { "TH01", "TH02" }, Column(f, "dgChiTiet", "mahh"));
                Assert.Equal("Nguyễn An", C<TextBox>(f, "txtHoTenBN").Text);
                Assert.Equal(0, Count("current.tkdatatemp"));
                // Opening the screen rolls back the unfinished add: L2 gets its 3 back (6 + 3 = 9
                // in stock, 4 − 3 = 1 issued), L1 is untouched, and the temporary row is removed.
                Assert.Equal(new[] { 7m, 3m, 9m, 1m }, new[] { Ton("L1"), Ton("L1", "xuat"), Ton("L2"), Ton("L2", "xuat") });

                // The month option lists both invoices, including the one of OtherDay.
                C<RadioButton>(f, "rdoCaThang").Checked = true;
                Ui.Pump();
                Assert.Equal(2, C<GridEX>(f, "dgDs").RowCount);
                Select(f, "HD2");
                Assert.Equal("Trần Bình", C<TextBox>(f, "txtHoTenBN").Text);
                Assert.Equal(new object[] { 1m }, Column(f, "dgChiTiet", "soluong"));
                Assert.Empty(Ui.Messages);
            });
        }

        [Fact]
        public void FindFiltersTheListByPatientNameOrNumberAndShowsTheFoundInvoice()
        {
            Lot("TH01", "L1", 10, 3);
            Invoice("MAY01.00001", Day, "Nguyễn An", "TH01", "L1", 1);
            Invoice("MAY01.00002", Day, "Trần Bình", "TH01", "L1", 2);
            Invoice("MAY01.00003", Day, "Lê An Khang", "TH01", "L1", 3);

            Ui.Run(() =>
            {
                Form f = Ui.OpenFromMenu("mnuXuatBanLe");
                EditBox value = C<EditBox>(f, "txtValue");

                // "an" matches the two names containing it in any letter case; the third name does
                // not contain it.
                value.Text = "an";
                // Invoices of one day come in no set order.
                Assert.Equal(new object[] { "Lê An Khang", "Nguyễn An" }, Column(f, "dgDs", "tenkhbl").OrderBy(n => n));
                // The header shows the invoice that is current in the filtered list.
                Assert.Equal(C<GridEX>(f, "dgDs").GetValue("sohd"), C<TextBox>(f, "txtSoHD").Text);

                // Switching the search column to sohd matches numbers containing "0002".
                C<MultiColumnCombo>(f, "mcboFind").Value = "sohd";
                value.Text = "0002";
                Assert.Equal(new object[] { "MAY01.00002" }, Column(f, "dgDs", "sohd"));
                Assert.Equal("Trần Bình", C<TextBox>(f, "txtHoTenBN").Text);
                Assert.Equal(new object[] { 2m }, Column(f, "dgChiTiet", "soluong"));

                // Cancelling the search brings back all three invoices.
                C<Button>(f, "btnFindCancel").PerformClick();
                Assert.Equal(3, C<GridEX>(f, "dgDs").RowCount);
                Assert.Empty(Ui.Messages);
            });
        }

        [Fact]
        public void AddTakesThePatientDataWithTheDoctorAndTypePickersRefusesAnEmptyNameOrNoLinesAndSaves()
        {
            // DongvaTayDuoc is set to 01 before the form opens.
            Db.Setting("DongvaTayDuoc", "01");
            // Only BS01 has duockham 1; the doctor pick list is expected to leave BS02 out.
            Db.Exec("insert into current.dmnhanvien (manv, holot, ten, duockham) values ('BS01','Nguyễn','Lan','1'), ('BS02','Trần','Hà','0')");
            Lot("TH01", "L1", 20);
            string sohd = "MAY01.00001/" + Thang + Nam.Substring(2);
            object[] doctors = null;

            Ui.Run(() =>
            {
                Form f = Ui.OpenFromMenu("mnuXuatBanLe");
                ControlButton.ControlButton bar = Bar(f);
                // Adding proposes the next number and a customer code of "BL" plus that number.
                bar.btnThem.PerformClick();
                Assert.Equal(sohd, C<TextBox>(f, "txtSoHD").Text);
                Assert.Equal("BL" + sohd, C<TextBox>(f, "txtMaKH").Text);

                // Saving before any data gives the first message, for the empty name.
                bar.btnLuu.PerformClick();
                // The name is typed in lower case and is saved with each word capitalised.
                Type(C<TextBox>(f, "txtHoTenBN"), "nguyễn văn an");
                C<MultiColumnCombo>(f, "mcboGT").Value = 0;
                IntegerUpDown age = C<IntegerUpDown>(f, "numTuoi");
                CalendarCombo birth = C<CalendarCombo>(f, "cboNgaySinh");
                // Age 30 with Enter gives 1 January, thirty years back.
                Type(age, "30");
                Key(age, Keys.Return);
                Assert.Equal(new DateTime(Day.Year - 30, 1, 1), birth.Value.Date);
                // An age in months whose month lacks the box's day 31 gives that month's last day.
                int months = Enumerable.Range(1, 12).First(m => DateTime.DaysInMonth(Day.AddMonths(-m).Year, Day.AddMonths(-m).Month) < 31);
                Type(age, months.ToString());
                // The box is first set to a 31st; the unit is then set to months, and leaving into
                // the address box recomputes the date.
                birth.Value = new DateTime(2020, 1, 31);
                C<MultiColumnCombo>(f, "mcboDVTuoi").Value = 2;
                Type(C<TextBox>(f, "txtDiaChi"), "");
                DateTime month = Day.AddMonths(-months);
                Assert.Equal(new DateTime(month.Year, month.Month, DateTime.DaysInMonth(month.Year, month.Month)), birth.Value.Date);
                // A birth date 14 months back is entered with the focus on the box; leaving it
                // sets the age to 14 and the unit to 2.
                birth.Focus();
                birth.Value = Day.AddMonths(-14);
                Type(C<TextBox>(f, "txtDiaChi"), "q1");
                Assert.Equal(new object[] { 14, 2 }, new[] { age.Value, C<MultiColumnCombo>(f, "mcboDVTuoi").Value });
                Type(C<TextBox>(f, "txtKQCDoan"), "Sốt");
                // The doctor picker is opened with F2 and answered with BS01; the listed codes are
                // kept for the check after the run.
                Pick("manv", "BS01", rows => doctors = rows);
                Key(C<TextBox>(f, "txtHoTenBS"), Keys.F2);
                // The type picker is opened with F2 and answered with "06", which is saved in kho.
                Pick("kho", "06");
                Key(C<TextBox>(f, "txtLoaiToa"), Keys.F2);
                NumericEditBox days = C<NumericEditBox>(f, "numSoNgayUong");
                // 0 days is refused with a message, 45 days asks for confirmation and is refused
                // by the No reply, and 5 days is accepted.
                days.Value = 0;
                Key(days, Keys.Return);
                days.Value = 45;
                Ui.Reply = DialogResult.No;
                Key(days, Keys.Return);
                days.Value = 5;
                Key(days, Keys.Return);
                // Saving with the header filled but no lines gives the last message.
                bar.btnLuu.PerformClick();

                Type(C<TextBox>(f, "txtMaHang"), "TH01");
                Key(C<TextBox>(f, "txtMaHang"), Keys.Return);
                // An entered quantity of 2 with 5 days ends as a line of 10, i.e. 2 × 5, so the
                // total is 10 × 1 200 = 12 000.
                C<NumericEdit>(f, "txtSoLuong").Value = 2;
                Key(C<NumericEdit>(f, "txtSoLuong"), Keys.Return);
                bar.btnLuu.PerformClick();

                Assert.Equal(new[] { "Họ tên bệnh nhân không thể rỗng.", "Số ngày uống phải lớn hơn 0.",
                    "Số ngày uống quá lớn, anh (chị) có chắc tiếp tục không?", "Chưa có dữ liệu trong chi tiết chứng từ." }, Ui.Messages);
                Assert.Equal(new object[] { sohd }, Column(f, "dgDs", "sohd"));
                Assert.Equal(new object[] { 10m }, Column(f, "dgChiTiet", "soluong"));
            });

            // The pick list showed BLE and BS01, in that order, and not BS02.
            Assert.Equal(new object[] { "BLE", "BS01" }, doctors);
            DataTable ct = Db.Table("select * from current.chungtu");
            Assert.Single(ct.Rows);
            DataRow h = ct.Rows[0];
            Assert.Equal(new object[] { sohd, "Nguyễn Văn An", 0m, 14m, 2m, Day.AddMonths(-14), "Q1", "Sốt", "Nguyễn Lan", "06", 5m, 12000m },
                new[] { "sohd", "tenkhbl", "gioitinhbl", "tuoibl", "dvttuoibl", "ngaysinhbl", "diachibl", "kqcdoan", "tenbsbl", "kho", "ngayuong", "thanhtien" }.Select(c => h[c]));
            Assert.Equal(10m, Db.Scalar("select soluong from current.pshdxn where sohd = @p0 and xoa = 0", sohd));
            // Lot L1 falls from 20 to 10 by the saved quantity.
            Assert.Equal(10m, Ton("L1"));
            Assert.Equal(0, Count("current.tkdatatemp"));
        }

        [Fact]
        public void AddLinesSplitOverTheLotsInStockAndChangeOrRemoveWithTheStockFollowingAndCancelGivesItBack()
        {
            // Lot tracking is switched on, so a quantity is split over the lots in stock.
            Db.Setting("nhathuoc.V_QuanlyKhoTheoLoHangHoa", "Co");
            Db.Exec("insert into current.dmthuoc (mahh, tenhh, dvt) values ('TH03','Amoxicillin','viên')");
            Lot("TH01", "L1", 4);
            Lot("TH01", "L2", 20);
            Lot("TH02", "L3", 10);
            // Lot L4 is fully issued, so TH03 is expected to be left out of the item pick list.
            Lot("TH03", "L4", 5, 5);
            object[] items = null;

            Ui.Run(() =>
            {
                Form f = Ui.OpenFromMenu("mnuXuatBanLe");
                Bar(f).btnThem.PerformClick();
                TextBox code = C<TextBox>(f, "txtMaHang");
                NumericEdit qty = C<NumericEdit>(f, "txtSoLuong");
                GridEX lines = C<GridEX>(f, "dgChiTiet");
                Type(code, "para");
                Pick("mahh", "TH01", rows => items = rows);
                Key(code, Keys.Return);
                // Stock shown is the sum over the item's lots: 4 + 20 = 24.
                Assert.Equal(new object[] { "Paracetamol", 24d }, new[] { C<TextBox>(f, "txtTenHang").Text, C<NumericEdit>(f, "txtTonCuoi").Value });
                // 30 is more than the 24 in stock and is refused; 7 is then taken as 4 from L1 and
                // 3 from L2.
                qty.Value = 30;
                Key(qty, Keys.Return);
                qty.Value = 7;
                Key(qty, Keys.Return);
                Type(code, "TH02");
                Key(code, Keys.Return);
                qty.Value = 5;
                Key(qty, Keys.Return);
                // More of an item already on the invoice joins its line.
                Type(code, "TH02");
                Key(code, Keys.Return);
                // 5 + 3 joins into one TH02 line of 8, leaving L3 with 2.
                qty.Value = 3;
                Key(qty, Keys.Return);

                Assert.Equal(new object[] { "L1", "L2", "L3" }, Column(f, "dgChiTiet", "solo"));
                Assert.Equal(new object[] { 4m, 3m, 8m }, Column(f, "dgChiTiet", "soluong"));
                Assert.Equal(new[] { 0m, 17m, 2m }, new[] { Ton("L1"), Ton("L2"), Ton("L3") });

                ClickRow(lines, 1);
                // Clicking a line shows the item's total over its lots (4 + 3 = 7), not just that
                // lot's quantity.
                Assert.Equal(new object[] { "TH01", 7d }, new[] { code.Text, qty.Value });
                C<Button>(f, "btnUpdDetail").PerformClick();
                qty.Value = 2;
                C<Button>(f, "btnLuuDetail").PerformClick();
                // The item's lines are given back and it is taken again from its lots in order.
                Assert.Equal(new object[] { "L3", "L1" }, Column(f, "dgChiTiet", "solo"));
                Assert.Equal(new object[] { 8m, 2m }, Column(f, "dgChiTiet", "soluong"));
                // After the change to 2, L1 holds 4 − 2 = 2 and L2 has all 20 back.
                Assert.Equal(new[] { 2m, 20m }, new[] { Ton("L1"), Ton("L2") });

                ClickRow(lines, 0);
                // Deleting asks for confirmation first, then gives L3 its 8 back (2 + 8 = 10).
                C<Button>(f, "btnDelDetail").PerformClick();
                Assert.Equal(new object[] { "L1" }, Column(f, "dgChiTiet", "solo"));
                Assert.Equal(10m, Ton("L3"));

                // Cancelling the add ends it and gives back the remaining 2 of L1.
                Bar(f).btnBoqua.PerformClick();
                Assert.True(Bar(f).btnThem.Visible);
                Assert.Equal(new[] { "Số lượng xuất phải <= số lượng tồn.", "Anh (Chị) có chắc xóa hàng hóa khỏi phiếu?" }, Ui.Messages);
            });

            Assert.Equal(new object[] { "TH01", "TH02" }, items);
            // Every lot is at its starting stock, with nothing issued from L1 and no header saved.
            Assert.Equal(new[] { 4m, 0m, 20m, 10m }, new[] { Ton("L1"), Ton("L1", "xuat"), Ton("L2"), Ton("L3") });
            Assert.Equal(0, Count("current.chungtu"));
            // Opening the screen again finds nothing left to roll back, so no stock comes back twice.
            Ui.Run(() => Ui.OpenFromMenu("mnuXuatBanLe"));
            Assert.Equal(new[] { 4m, 20m, 10m }, new[] { Ton("L1"), Ton("L2"), Ton("L3") });
            Assert.Equal(0, Count("current.tkdatatemp"));
        }

        [Fact]
        public void EditChangesTheLinesAndPatientOfAnUnprintedUnpaidInvoiceAndRefusesAPrintedOrPaidOne()
        {
            // L1 has 3 in stock after 7 issued; HD1 holds 5 of the 7.
            Lot("TH01", "L1", 10, 7);
            Lot("TH02", "L2", 10);
            Invoice("HD1", Day, "Nguyễn An", "TH01", "L1", 5);
            Invoice("HD2", Day, "Trần Bình", "TH01", "L1", 1);
            Invoice("HD3", Day, "Lê Chi", "TH01", "L1", 1);
            // HD2 is marked printed and HD3 has a soctvp; both are expected to be refused for
            // editing.
            Db.Exec("update current.chungtu set dain = 1 where sohd = 'HD2'");
            Db.Exec("update current.pshdxn set soctvp = 'VP1' where sohd = 'HD3'");

            Ui.Run(() =>
            {
                Form f = Ui.OpenFromMenu("mnuXuatBanLe");
                ControlButton.ControlButton bar = Bar(f);
                foreach (string refused in new[] { "HD2", "HD3" })
                {
                    Select(f, refused);
                    bar.btnSua.PerformClick();
                    Assert.True(bar.btnThem.Visible);
                }
                Select(f, "HD1");
                bar.btnSua.PerformClick();
                TextBox code = C<TextBox>(f, "txtMaHang");
                NumericEdit qty = C<NumericEdit>(f, "txtSoLuong");
                // The patient name is changed, TH02 3 is added and TH01 is cut from 5 to 2 before
                // saving.
                Type(C<TextBox>(f, "txtHoTenBN"), "nguyễn an bình");
                Type(code, "TH02");
                Key(code, Keys.Return);
                qty.Value = 3;
                Key(qty, Keys.Return);
                ClickRow(C<GridEX>(f, "dgChiTiet"), Array.IndexOf(Column(f, "dgChiTiet", "mahh"), "TH01"));
                C<Button>(f, "btnUpdDetail").PerformClick();
                qty.Value = 2;
                C<Button>(f, "btnLuuDetail").PerformClick();
                bar.btnLuu.PerformClick();

                Assert.Equal(new[] { MsgBoxAdv.MESS_ChungTuLocked, "Không thể CHỈNH chứng từ đã thu tiền. Vui lòng kiểm tra lại." }, Ui.Messages);
                Assert.True(bar.btnThem.Visible);
                Assert.Equal("HD1", C<TextBox>(f, "txtSoHD").Text);
                Assert.Equal("Nguyễn An Bình", C<TextBox>(f, "txtHoTenBN").Text);
                Assert.Equal(new object[] { "TH02", "TH01" }, Column(f, "dgChiTiet", "mahh"));
                Assert.Equal(new object[] { 3m, 2m }, Column(f, "dgChiTiet", "soluong"));
            });

            // The new header total is (3 + 2) × 1 200 = 6 000, and the old header is kept with xoa
            // = 1.
            Assert.Equal(new object[] { "Nguyễn An Bình", 6000m }, Db.Table("select tenkhbl, thanhtien from current.chungtu where sohd = 'HD1' and xoa = 0").Rows.Cast<DataRow>().Single().ItemArray);
            Assert.Equal(1, Count("current.chungtu where sohd = 'HD1' and xoa = 1"));
            Assert.Equal(new object[] { "TH02", 3m, "TH01", 2m }, Db.Table("select mahh, soluong from current.pshdxn where sohd = 'HD1' and xoa = 0 order by stt").Rows.Cast<DataRow>().SelectMany(r => r.ItemArray));
            // L1 gets 5 − 2 back (3 + 3 = 6), and L2 gives 3 (10 − 3 = 7).
            Assert.Equal(new[] { 6m, 7m }, new[] { Ton("L1"), Ton("L2") });
            Assert.Equal(0, Count("current.tkdatatemp"));
        }

        [Fact]
        public void DeleteAfterConfirmationGivesTheStockBackAndIsRefusedForAPrintedInvoice()
        {
            // L1 has 10 − 5 = 5 in stock; HD1 holds 3 of the 5 issued and HD2 2.
            Lot("TH01", "L1", 10, 5);
            Invoice("HD1", Day, "Nguyễn An", "TH01", "L1", 3);
            Invoice("HD2", Day, "Trần Bình", "TH01", "L1", 2);
            Db.Exec("update current.chungtu set dain = 1 where sohd = 'HD2'");

            Ui.Run(() =>
            {
                Form f = Ui.OpenFromMenu("mnuXuatBanLe");
                Select(f, "HD2");
                // HD2 is printed, so deleting it shows the locked message and no question.
                Bar(f).btnXoa.PerformClick();
                Select(f, "HD1");
                // Answering No to the question leaves both invoices listed.
                Ui.Reply = DialogResult.No;
                Bar(f).btnXoa.PerformClick();
                Assert.Equal(new object[] { "HD1", "HD2" }, Column(f, "dgDs", "sohd").OrderBy(n => n));
                Ui.Reply = DialogResult.Yes;
                Bar(f).btnXoa.PerformClick();

                Assert.Equal(new[] { MsgBoxAdv.MESS_ChungTuLocked, "Anh (Chị) có chắc chắn xóa không?", "Anh (Chị) có chắc chắn xóa không?" }, Ui.Messages);
                Assert.Equal(new object[] { "HD2" }, Column(f, "dgDs", "sohd"));
                Assert.Equal(new object[] { 2m }, Column(f, "dgChiTiet", "soluong"));
            });

            Assert.Equal(1, Count("current.chungtu where sohd = 'HD1' and xoa = 1"));
            Assert.Equal(0, Count("current.pshdxn where sohd = 'HD1' and xoa = 0"));
            // Deleting HD1 gives its 3 back: 5 + 3 = 8 in stock and 5 − 3 = 2 issued.
            Assert.Equal(new[] { 8m, 2m }, new[] { Ton("L1"), Ton("L1", "xuat") });
        }

        [Fact]
        public void PrefilledAddFromAnotherScreenBringsThePrescriptionsLinesFromLotsWithStockAndSaves()
        {
            // Lot tracking is on, so the prescription is filled from the lots that have stock.
            Db.Setting("nhathuoc.V_QuanlyKhoTheoLoHangHoa", "Co");
            Lot("TH01", "L0", 0);
            Lot("TH01", "L1", 3);
            Lot("TH01", "L3", 10);
            // TH02 asks for 5 against 3 in stock; no TH02 line is expected and L2 keeps its 3.
            Lot("TH02", "L2", 3);
            DataTable prescription = new DataTable();
            prescription.Columns.Add("mahh");
            prescription.Columns.Add("soluong", typeof(decimal));
            prescription.Rows.Add("TH01", 4m);
            prescription.Rows.Add("TH02", 5m);
            string sohd = "MAY01.00001/" + Thang + Nam.Substring(2);

            Ui.Run(() =>
            {
                // Another screen makes the form as the main window does and fills its s_* fields before showing it.
                Program.Login();
                FrmMain main = new FrmMain();
                main.Show();
                OTH.Entity.Common.ELogin login = OTH.XForms.HosPrinter.callForm.login;
                // The s_* values and Search are set in the initializer, before Show, so the form
                // finds them when it loads.
                InvoiceDetailForm f = new InvoiceDetailForm(new Janus.Windows.Common.VisualStyleManager(), login.khoaduoc, login.hoten, login.ngaylv,
                    login.thangkt, login.namkt, "", "", login.madv, login.tendv, login.khochan, login.khocp, login.tenkho,
                    login.taikhoanlv, login.tenmay, OTH.XForms.HosPrinter.callForm.PrinterRunAs)
                {
                    Search = true, s_hoten = "Phạm Dũng", s_gioitinh_value = 0, s_tuoi = 7, s_dvttuoi = 2, s_ngaysinh = Day.AddMonths(-7),
                    s_diachi = "Q3", s_chuandoan = "Ho", s_bschidinh = "BS Lan", s_ngayuong = 4, s_dtChiTiet = prescription, MdiParent = main
                };
                f.Show();
                Ui.Pump();

                Assert.Equal(sohd, C<TextBox>(f, "txtSoHD").Text);
                Assert.Equal(new object[] { "TH01", "TH01" }, Column(f, "dgChiTiet", "mahh"));
                Assert.Equal(new object[] { "L1", "L3" }, Column(f, "dgChiTiet", "solo"));
                // TH01's 4 comes from L1 (3) and then L3 (1); the empty lot L0 is skipped.
                Assert.Equal(new object[] { 3m, 1m }, Column(f, "dgChiTiet", "soluong"));
                Assert.Equal(new[] { 0m, 9m, 3m }, new[] { Ton("L1"), Ton("L3"), Ton("L2") });
                Bar(f).btnLuu.PerformClick();
                Assert.Empty(Ui.Messages);
            });

            DataRow h = Db.Table("select * from current.chungtu").Rows.Cast<DataRow>().Single();
            // The saved total is 4 × 1 200 = 4 800.
            Assert.Equal(new object[] { sohd, "Phạm Dũng", 0m, 7m, 2m, Day.AddMonths(-7), "Q3", "Ho", "BS Lan", 4m, 4800m },
                new[] { "sohd", "tenkhbl", "gioitinhbl", "tuoibl", "dvttuoibl", "ngaysinhbl", "diachibl", "kqcdoan", "tenbsbl", "ngayuong", "thanhtien" }.Select(c => h[c]));
            Assert.Equal(new[] { "TH01 L1 3", "TH01 L3 1" }, Db.Table("select mahh || ' ' || solo || ' ' || soluong from current.pshdxn where xoa = 0 order by stt").Rows.Cast<DataRow>().Select(r => (string)r[0]));
            Assert.Equal(new[] { 0m, 0m, 9m, 3m }, new[] { Ton("L0"), Ton("L1"), Ton("L3"), Ton("L2") });
            Assert.Equal(0, Count("current.tkdatatemp"));
        }

        [Fact]
        public void ALockedMonthOrDayStopsAddEditAndDelete()
        {
            Lot("TH01", "L1", 10, 2);
            Invoice("HD1", Day, "Nguyễn An", "TH01", "L1", 2);
            // The current month is entered as locked, starting on its first day (Day.AddDays(1 −
            // Day.Day)).
            Db.Exec("insert into current.thangkt (thangkt, namkt, ngaybd, dakhoa) values (@p0,@p1,@p2,true)", Thang, Nam, Day.AddDays(1 - Day.Day));

            Ui.Run(() =>
            {
                Form f = Ui.OpenFromMenu("mnuXuatBanLe");
                ControlButton.ControlButton bar = Bar(f);
                // Each button is clicked and must leave the screen in browse mode.
                Action tryAll = () =>
                {
                    foreach (Button b in new[] { bar.btnThem, bar.btnSua, bar.btnXoa })
                    {
                        b.PerformClick();
                        Assert.True(bar.btnThem.Visible);
                    }
                };
                tryAll();
                // With the month unlocked, a locked working day must stop the same three actions.
                Db.Exec("update current.thangkt set dakhoa = false");
                Db.Exec("insert into current.ngaylv (ngay, thang, dakhoa) values (@p0,@p1,true)", Day, Thang + "/" + Nam);
                tryAll();

                Assert.Equal(Enumerable.Repeat("Tháng làm việc này đã bị khóa.", 3).Concat(Enumerable.Repeat("Ngày làm việc này đã bị khóa.", 3)), Ui.Messages);
                Assert.Equal(new object[] { "HD1" }, Column(f, "dgDs", "sohd"));
            });

            Assert.Equal(1, Count("current.chungtu where xoa = 0"));
            // Nothing was saved or held, so HD1 is the only header left and no temporary row
            // remains.
            Assert.Equal(0, Count("current.tkdatatemp"));
        }

        [Fact]
        public void ClosingWhileAnInvoiceIsAddedOrEditedIsRefused()
        {
            Lot("TH01", "L1", 10, 2);
            Invoice("HD1", Day, "Nguyễn An", "TH01", "L1", 2);

            Ui.Run(() =>
            {
                Form f = Ui.OpenFromMenu("mnuXuatBanLe");
                ControlButton.ControlButton bar = Bar(f);
                // Starting an add or an edit, then closing, must leave the form open; cancelling
                // ends the edit before the next round.
                foreach (Button start in new[] { bar.btnThem, bar.btnSua })
                {
                    start.PerformClick();
                    f.Close();
                    Assert.False(f.IsDisposed);
                    bar.btnBoqua.PerformClick();
                }
                Assert.Equal(new[] { "Dữ liệu đang hiệu chỉnh.", "Dữ liệu đang hiệu chỉnh." }, Ui.Messages);
                // With no add or edit in progress, the close is allowed.
                f.Close();
                Assert.True(f.IsDisposed);
            });
        }
    }
}
