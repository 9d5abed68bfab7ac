/*
 * Checks XKXuatBLAdapter against the test database through the same calls InvoiceDetailForm makes.
 * Each test seeds stock lots in pstonkho for store K01, calls Open to log in and build the
 * adapter, then uses Add, Sell or the adapter's update, delete and cancel calls. It then reads
 * back chungtu (invoice headers), pshdxn (invoice lines), tkdatatemp (lines of an invoice not yet
 * saved), nhatky and the lot balances. Detail tables start from the adapter's own detail query,
 * and Filter recomputes the form's extra columns after every change.
 */
using System;
using System.Data;
using System.Linq;
using HosPrinter.BangKe.Classes;
using OTH.Adapter.Common;
using OTH.Common;
using OTH.Entity.Common;
using OTH.Entity.HosPrinter;
using OTH.XForms.HosPrinter;
using Xunit;

namespace HosPrinter.BangKe.Tests
{
    /// <summary>
    /// The retail invoice adapter, created and called as InvoiceDetailForm does: the detail lines live in the
    /// table the form builds from the adapter's own detail query.
    /// </summary>
    public class RetailAdapterTests
    {
        static readonly DateTime Day = DateTime.Today;
        /// <summary>
        /// DayNo is the day in the numeric form the adapter's list and detail queries take.
        /// </summary>
        static readonly int DayNo = Day.toLibraryAppNgay2Number();
        /// <summary>
        /// Thang and Nam give the accounting month used for every lot, counter and invoice row
        /// these tests write.
        /// </summary>
        static readonly string Thang = Day.ToString("MM"), Nam = Day.ToString("yyyy");
        /// <summary>
        /// The adapter, mode and login fields are set only by Open, so Open must run before any
        /// adapter call.
        /// </summary>
        XKXuatBLAdapter adapter;
        V_QuanlyKhoTheoLoHangHoa mode;
        ELogin login;

        public RetailAdapterTests()
        {
            Db.Reset();
            // Store K01 has khocpc K00; the save test expects that value as the invoice's khochan.
            Db.Exec("insert into current.dmkhocp (khocp, diengiai, loai, khocpc, khoaduoc) values ('K01','Nhà thuốc',2,'K00',2)");
            Db.Exec("insert into current.dmthuoc (mahh, tenhh, dvt) values ('TH01','Paracetamol','viên'), ('TH02','Vitamin C','viên')");
        }

        /// <summary>The start's login, then the adapter as the form's constructor makes it.</summary>
        void Open()
        {
            Program.Login();
            // Program.Login fills callForm.login. Later assertions show it yields machine MAY01
            // and account admin.
            login = callForm.login;
            OptionPrinterRunMode options = callForm.PrinterRunAs == V_PrinterRunAs.Nhathuoc ? HisObj.OptionPrinter.Nhathuoc : HisObj.OptionPrinter.Khoaduoc;
            // mode is Co only when the chosen option set says Co; any other value becomes Khong.
            // The option set is Nhathuoc or Khoaduoc, depending on PrinterRunAs.
            mode = options.V_QuanlyKhoTheoLoHangHoa == V_QuanlyKhoTheoLoHangHoa.Co ? V_QuanlyKhoTheoLoHangHoa.Co : V_QuanlyKhoTheoLoHangHoa.Khong;
            // Calling Open again builds a fresh adapter, the same as the form loading again.
            adapter = new XKXuatBLAdapter(login.thangkt, login.namkt, login.madv, login.khocp, login.khochan, login.taikhoanlv, login.tenmay, 0, mode);
        }

        static void Lot(string mahh, string solo, string handung, decimal ton, string uutien = "0") =>
            Db.Exec("insert into current.pstonkho (thangkt, namkt, khocp, mahh, giavat, giaxuat, handung, solo, tondau, nhap, xuat, toncuoi, uutien) values (@p0,@p1,'K01',@p2,1000,1200,@p3,@p4,@p5,0,0,@p5,@p6)",
                Thang, Nam, mahh, handung, solo, ton, uutien);

        /// <summary>
        /// Reads one column of the lot with the given solo. Every test gives its lots distinct solo
        /// values, so a single row comes back. The column name is concatenated into the SQL, and
        /// callers pass only names written in the tests.
        /// </summary>
        static decimal Ton(string solo, string col = "toncuoi") =>
            (decimal)Db.Scalar("select " + col + " from current.pstonkho where solo = @p0", solo);

        /// <summary>
        /// sql holds the table and where clause; count(*) comes back as a long.
        /// </summary>
        static long Count(string sql, params object[] args) => (long)Db.Scalar("select count(*) from " + sql, args);

        /// <summary>txtSoHD_TextChanged and FilterChiTiet: the markup columns and the filter of removed lines.</summary>
        static DataTable Filter(DataTable dt)
        {
            // Dropping the columns first lets Filter run again on the same table, which happens
            // after every Add.
            foreach (string c in new[] { "thanhtientang", "ptbanle" })
                if (dt.Columns.Contains(c)) dt.Columns.Remove(c);
            // With a markup of 0, thanhtientang equals thanhtien, and ptbanle is the constant 0.
            dt.Columns.Add("thanhtientang", typeof(decimal), "[thanhtien]+([thanhtien]*0.01*0)");
            dt.Columns.Add("ptbanle", typeof(decimal), "0");
            // Lines with trangthai '2' are hidden, so DefaultView.ToTable returns only live lines.
            dt.DefaultView.RowFilter = " trangthai <> '2' ";
            return dt;
        }

        /// <summary>
        /// With an empty sohd, callers Clone the result to get an empty table with the detail
        /// columns.
        /// </summary>
        DataTable Lines(string sohd) => Filter(adapter.GetChungTuDetail(sohd, DayNo, false));

        /// <summary>btnLuuDetail in add mode (AddHangHoa).</summary>
        void Add(DataTable detail, string sohd, string mahh, double qty)
        {
            // "T" is the add-mode form status that the tkdatatemp rows record. The lots are passed
            // as a Copy of GetCacLoHangHoa's table.
            adapter.AddHangHoa(login.khocp, false, "T", Day, sohd, "", mahh, qty, adapter.GetCacLoHangHoa(mahh).Copy(), detail, mode, "");
            Filter(detail);
        }

        /// <summary>btnThem, one line, btnLuu: a saved invoice.</summary>
        string Sell(string mahh, double qty)
        {
            string stt = adapter.GenerateSoHD().toStringDef();
            // The invoice number is the machine name, ".", stt padded to five digits, "/", then MM
            // and yy: stt 1 on MAY01 gives MAY01.00001/MMyy.
            string sohd = login.tenmay + "." + stt.PadLeft(5, '0') + "/" + Thang + Nam.Substring(2, 2);
            DataTable detail = Lines("").Clone();
            Add(detail, sohd, mahh, qty);
            DataTable lines = detail.DefaultView.ToTable();
            // The header total is the sum of thanhtien over the live lines only.
            adapter.ExecuteInsert(stt, 0, "BS Lan", sohd, Day, Day, "BL" + sohd, "Sốt", "Nguyễn An", 1, 30, 1, new DateTime(Day.Year, 1, 1),
                "Q1", lines.Compute("sum(thanhtien)", ""), "01", 0, lines);
            return sohd;
        }

        [Fact]
        public void NewNumberCountsUpWithEachSaveOfThisMachine()
        {
            Lot("TH01", "L1", "12/26", 10);
            // The counter rows for MAY02 and for type xbb have stt 7 and 5, yet the first number
            // is 1. Only this machine's xbl counter is used.
            Db.Exec("insert into current.capsoct (thangkt, namkt, loaixn, tenmay, maloai, stt) values (@p0,@p1,'xbl','MAY02','9',7), (@p0,@p1,'xbb','MAY01','9',5)", Thang, Nam);
            Open();

            Assert.Equal(1, Convert.ToInt32(adapter.GenerateSoHD()));
            Sell("TH01", 1);
            Assert.Equal(2, Convert.ToInt32(adapter.GenerateSoHD()));
            Sell("TH01", 1);
            Assert.Equal(3, Convert.ToInt32(adapter.GenerateSoHD()));
            // After two saves, the MAY01 xbl counter stores 2, and both numbered invoices exist.
            Assert.Equal(1, Count("current.capsoct where tenmay = 'MAY01' and loaixn = 'xbl' and stt = 2"));
            Assert.Equal(2, Count("current.chungtu where sohd in (@p0, @p1)", "MAY01.00001/" + Thang + Nam.Substring(2), "MAY01.00002/" + Thang + Nam.Substring(2)));
        }

        [Fact]
        public void AddingAnItemTakesFromItsLotsInOrderAndLowersTheirStock()
        {
            // Setting the Nhathuoc option to Co makes Open choose mode Co.
            Db.Setting("nhathuoc.V_QuanlyKhoTheoLoHangHoa", "Co");
            // L9 (uutien 1) and LX (uutien 2) stay whole, while the uutien 0 lots L1 and L2 cover
            // the 7.
            Lot("TH01", "L9", "12/26", 10, "1");
            Lot("TH01", "L1", "12/26", 4);
            Lot("TH01", "L2", "12/26", 10);
            Lot("TH01", "LX", "12/26", 50, "2");
            Open();
            DataTable detail = Lines("").Clone();

            Add(detail, "S1", "TH01", 7);

            DataTable lines = detail.DefaultView.ToTable();
            Assert.Equal(new[] { "L1", "L2" }, lines.AsEnumerable().Select(r => r["solo"]));
            // 7 is split as all 4 of L1 plus 3 of L2, which at price 1200 gives 4800 and 3600.
            Assert.Equal(new object[] { 4m, 3m }, lines.AsEnumerable().Select(r => r["soluong"]));
            Assert.Equal(new object[] { 4800m, 3600m }, lines.AsEnumerable().Select(r => r["thanhtien"]));
            // Stock is lowered as soon as the line is added, before any save: L1 goes 4 to 0 and
            // L2 goes 10 to 7.
            Assert.Equal(new[] { 0m, 7m, 10m, 50m }, new[] { "L1", "L2", "L9", "LX" }.Select(s => Ton(s)));
            // Each allotted lot gets its own temporary row, tagged with the invoice, add status
            // "T", trangthai '1' and the machine name.
            Assert.Equal(2, Count("current.tkdatatemp where sohd = 'S1' and formstatus = 'T' and trangthai = '1' and tenmay = 'MAY01'"));
            Assert.Equal(1, Count("current.tkdatatemp where solo = 'L2' and soluong = 3"));
        }

        [Fact]
        public void StockCheckRefusesMoreThanIsLeftCountingOnlyLiveSavedLines()
        {
            Lot("TH01", "L1", "12/26", 10);
            Open();
            Sell("TH01", 4);
            // Two lines that must not reduce what counts as sold: one deleted (xoa 1) and one in
            // store K02.
            Db.Exec("insert into current.pshdxn (thangkt, namkt, loaixn, sohd, khole, mahh, giavat, giaban, handung, soluong, xoa) values (@p0,@p1,'xbl','OLD','K01','TH01',1000,1200,'12/26',5,1), (@p0,@p1,'xbl','K2','K02','TH01',1000,1200,'12/26',5,0)", Thang, Nam);
            // 10 - 4 saved - 6 held leaves the lot at 0.
            Add(Lines("").Clone(), "S2", "TH01", 6);   // the unsaved invoice already holds the lot's last 6

            Assert.Equal(0m, Ton("L1"));
            // A false result means the quantity is allowed. The 6 already held by the open invoice
            // are accepted again, and asking for 7 is refused.
            Assert.False(adapter.CheckStock("TH01", 1000m, 1200m, "12/26", 6m, "L1", mode));
            Assert.True(adapter.CheckStock("TH01", 1000m, 1200m, "12/26", 7m, "L1", mode));

            // A lot whose temporary issues exceed its stock reads as short, not as an error.
            Db.Exec("update current.pstonkho set tamxuat = 2");
            // GetLo returns toncuoi minus tamxuat, here 0 - 2 = -2, without throwing.
            Assert.Equal(-2, adapter.GetLo(Thang, Nam, "TH01", 1000, 1200, "12/26", "K01"));
            Db.Exec("update current.pstonkho set toncuoi = -1");
            // A negative closing balance is returned as it is.
            Assert.Equal(-1, adapter.GetHangHoaTonCuoiTheoLo(Thang, Nam, "TH01", 1000, 1200, "12/26", "K01"));
        }

        [Fact]
        public void SaveWritesTheInvoiceAndItsLinesAndClearsTheTemporaryRows()
        {
            // Selling 5 takes all 3 of L1 and then 2 of L2.
            Lot("TH01", "L1", "12/26", 3);
            Lot("TH01", "L2", "01/27", 10);
            Open();

            string sohd = Sell("TH01", 5);

            DataTable ct = Db.Table("select * from current.chungtu");
            Assert.Single(ct.Rows);
            DataRow h = ct.Rows[0];
            // khochan comes from the store's khocpc and taikhoan from the login. The total is 5 ×
            // 1200 = 6000, and dain and xoa start at 0.
            Assert.Equal(new object[] { sohd, "xbl", Day, "K01", "K00", "01", "admin", "Nguyễn An", "BL" + sohd, 6000m, 0m, 0 },
                new[] { "sohd", "loaixn", "ngayhd", "khole", "khochan", "madv", "taikhoan", "tenkhbl", "makh", "thanhtien", "dain", "xoa" }.Select(c => h[c]));
            DataTable ps = Db.Table("select stt, solo, soluong, thanhtien, tienvat from current.pshdxn where sohd = @p0 and loaixn = 'xbl' and xoa = 0 and khole = 'K01' order by stt", sohd);
            // thanhtien is quantity × price (3 × 1200, 2 × 1200) and tienvat is quantity × cost (3
            // × 1000, 2 × 1000). stt numbers the lines from 1.
            Assert.Equal(new object[] { 1m, "L1", 3m, 3600m, 3000m, 2m, "L2", 2m, 2400m, 2000m }, ps.AsEnumerable().SelectMany(r => r.ItemArray));
            // Saving removes every temporary row.
            Assert.Equal(0, Count("current.tkdatatemp"));
            Assert.Equal(new[] { 0m, 3m, 8m, 2m }, new[] { Ton("L1"), Ton("L1", "xuat"), Ton("L2"), Ton("L2", "xuat") });
        }

        [Fact]
        public void UpdateRechecksStockOnTheChangeAndRewritesTheInvoiceWithItsNewTotal()
        {
            Lot("TH01", "L1", "12/26", 10);
            Open();
            string sohd = Sell("TH01", 5);
            // btnSua: the lines as they were, copied into the temporary rows; then 3 more of the item.
            DataTable grid = Lines(sohd);
            // chinh keeps the lines as saved; Update takes it alongside the new lines.
            DataTable chinh = grid.Copy();
            // FillTempChinh copies the saved lines into the temporary rows before anything
            // changes.
            adapter.FillTempChinh(Day, grid.DefaultView.ToTable());
            adapter.AddHangHoaWhenUpdate(login.khocp, false, "S", Day, sohd, "", "TH01", "Paracetamol", "viên", 3, 0, 0, "", "", "",
                new DataTable(), adapter.GetCacLoHangHoa("TH01").Copy(), grid, "");
            DataTable lines = Filter(grid).DefaultView.ToTable();

            // The extra 3 merge into the existing line, which becomes 5 + 3 = 8.
            Assert.Equal(new object[] { 8m }, lines.AsEnumerable().Select(r => r["soluong"]));
            Assert.False(adapter.CheckStock("TH01", 1000m, 1200m, "12/26", 3m, "L1", mode));
            Assert.True(adapter.CheckStock("TH01", 1000m, 1200m, "12/26", 6m, "L1", mode));

            Assert.True(adapter.Update(0, "BS Lan", sohd, Day, "BL" + sohd, "Sốt", "Nguyễn An", 1, 30, 1, new DateTime(Day.Year, 1, 1),
                "Q1", lines.Compute("sum(thanhtien)", ""), "01", 0, chinh, lines, mode));

            // Update keeps the old header with xoa 1 and writes a new live one with 8 × 1200 =
            // 9600.
            Assert.Equal(9600m, Db.Scalar("select thanhtien from current.chungtu where sohd = @p0 and xoa = 0", sohd));
            Assert.Equal(1, Count("current.chungtu where sohd = @p0 and xoa = 1", sohd));
            Assert.Equal(9600m, Db.Scalar("select sum(thanhtien) from current.pshdxn where sohd = @p0 and xoa = 0", sohd));
            // 10 - 8 leaves 2 in L1, and xuat records 8.
            Assert.Equal(new[] { 2m, 8m }, new[] { Ton("L1"), Ton("L1", "xuat") });
            Assert.Equal(0, Count("current.tkdatatemp"));
            // Update writes one nhatky row with thaotac 'Chỉnh' for the invoice.
            Assert.Equal(1, Count("current.nhatky where thaotac = 'Chỉnh' and sohd = @p0", sohd));

            // The other form of the call (its callers' detail tables carry sltanggiam): the line changed to another item.
            Lot("TH02", "V1", "12/26", 10);
            DataTable again = Lines(sohd);
            // This overload's callers pass tables that have a sltanggiam column, so one is added
            // here.
            again.Columns.Add("sltanggiam", typeof(decimal));
            adapter.FillTempChinh(Day, again.DefaultView.ToTable());
            // The line changes from TH01 to TH02; the new item is drawn from TH02's lots.
            adapter.AddHangHoaWhenUpdate(true, "S", Day, sohd, "", "TH01", "TH02", "Vitamin C", "viên", 2, adapter.GetCacLoHangHoa("TH02").Copy(), again);
            Assert.Equal(new object[] { "TH02" }, Filter(again).DefaultView.ToTable().AsEnumerable().Select(r => r["mahh"]));
            // The replacement quantity of 2 is held in a temporary row on lot V1.
            Assert.Equal(1, Count("current.tkdatatemp where mahh = 'TH02' and solo = 'V1' and soluong = 2"));
        }

        [Fact]
        public void DeleteMarksTheInvoiceDeletedAndGivesItsStockBack()
        {
            Lot("TH01", "L1", "12/26", 10);
            Open();
            string kept = Sell("TH01", 2);
            string sohd = Sell("TH01", 4);

            // Deleting the 4 gives them back: 10 - 2 - 4 + 4 = 8 left, and xuat keeps only the
            // kept sale's 2.
            adapter.Delete(sohd, Day, Lines(sohd).DefaultView.ToTable(), mode);

            // The header stays but is marked xoa 1 with a deletion time; its lines lose their live
            // rows.
            Assert.Equal(1, Count("current.chungtu where sohd = @p0 and xoa = 1 and ngayxoa is not null", sohd));
            Assert.Equal(0, Count("current.pshdxn where sohd = @p0 and xoa = 0", sohd));
            // The month list shows only the kept invoice.
            Assert.Equal(new[] { kept }, adapter.GetDsChungTu(DayNo, true).AsEnumerable().Select(r => r["sohd"]));
            Assert.Equal(new[] { 8m, 2m }, new[] { Ton("L1"), Ton("L1", "xuat") });
            Assert.Equal(1, Count("current.nhatky where thaotac = 'Xóa' and sohd = @p0", sohd));
        }

        [Fact]
        public void CancelAddNewRollsBackTheTemporaryRowsAndStockOfAnUnfinishedInvoice()
        {
            Lot("TH01", "L1", "12/26", 10);
            Lot("TH02", "L2", "12/26", 10);
            Open();
            DataTable detail = Lines("").Clone();
            Add(detail, "S1", "TH01", 4);
            Add(detail, "S1", "TH02", 3);
            // btnDelDetail: the TH02 line goes, its stock comes back at once.
            detail.DefaultView.RowFilter = " mahh = 'TH02' and trangthai <> '2' ";
            adapter.DeleteDetail(login.khocp, Day, "S1", "TH02", detail.DefaultView.ToTable(), mode);
            // TH02's 3 come back to L2 at once, while L1 still lacks 4.
            Assert.Equal(new[] { 6m, 10m }, new[] { Ton("L1"), Ton("L2") });

            // The form opens again (Load): a leftover add is rolled back.
            Open();
            DataTable temp = adapter.CheckTemp();
            // Status "T" marks the leftover rows as an add, which CancelAddNew undoes.
            Assert.Equal("T", temp.Rows[0]["formstatus"]);
            // CancelAddNew is given the day stored in the leftover rows' ngaylv.
            adapter.CancelAddNew(Convert.ToDateTime(temp.Rows[0]["ngaylv"]), temp, mode);

            // Both lots are back to their opening 10 with nothing issued, and the temporary rows
            // are gone.
            Assert.Equal(new[] { 10m, 0m, 10m, 0m }, new[] { Ton("L1"), Ton("L1", "xuat"), Ton("L2"), Ton("L2", "xuat") });
            Assert.Equal(0, Count("current.tkdatatemp"));
        }

        [Fact]
        public void InvoiceListShowsTheLiveRetailInvoicesOfTheStoreForOneDayOrTheWholeMonth()
        {
            DateTime d1 = new DateTime(Day.Year, Day.Month, 1), d2 = d1.AddDays(1);
            // Only HD1 and HD2 qualify: live xbl invoices of K01 in the current month. HD3 is
            // deleted, HD4 belongs to K02, HD5 is xbb and HD6 is from another year.
            Db.Exec("insert into current.chungtu (thangkt, namkt, loaixn, sohd, ngayhd, khole, xoa, gioitinhbl, dvttuoibl, kho) values " +
                "(@p0,@p1,'xbl','HD2',@p3,'K01',0,0,2,'06'), (@p0,@p1,'xbl','HD1',@p2,'K01',0,1,1,'01'), (@p0,@p1,'xbl','HD3',@p2,'K01',1,1,1,'01'), " +
                "(@p0,@p1,'xbl','HD4',@p2,'K02',0,1,1,'01'), (@p0,@p1,'xbb','HD5',@p2,'K01',0,1,1,'01'), (@p0,'1999','xbl','HD6',@p2,'K01',0,1,1,'01')",
                Thang, Nam, d1, d2);
            Open();

            // With the day flag false, only invoices dated d1 are listed; with true, the whole
            // month is.
            Assert.Equal(new[] { "HD1" }, adapter.GetDsChungTu(d1.toLibraryAppNgay2Number(), false).AsEnumerable().Select(r => r["sohd"]));
            DataTable month = adapter.GetDsChungTu(d1.toLibraryAppNgay2Number(), true);
            Assert.Equal(new[] { "HD1", "HD2" }, month.AsEnumerable().Select(r => r["sohd"]));
            // HD2's codes (gioitinhbl 0, dvttuoibl 2, kho '06') come back as their captions.
            Assert.Equal(new[] { "Nữ", "Tháng", "Toa Đông Y" }, new[] { "tengioitinh", "dvttuoibl", "tenkho" }.Select(c => month.Rows[1][c]));
        }

        [Fact]
        public void QrStatusIsSetWhenALiveLineOfTheInvoiceHasAPaymentType()
        {
            DateTime d1 = new DateTime(Day.Year, Day.Month, 1);
            // HD1's only line has an empty pay_type and HD3's line is deleted. HD2 has a null line
            // and a 'QR' line.
            Db.Exec("insert into current.pshdxn (thangkt, namkt, loaixn, sohd, ngayhd, khole, xoa, pay_type) values " +
                "(@p0,@p1,'xbl','HD1',@p2,'K01',0,''), (@p0,@p1,'xbl','HD2',@p2,'K01',0,null), (@p0,@p1,'xbl','HD2',@p2,'K01',0,'QR'), (@p0,@p1,'xbl','HD3',@p2,'K01',1,'QR')",
                Thang, Nam, d1);
            Open();
            int day = d1.toLibraryAppNgay2Number();

            // A single live line with a payment type is enough; an empty string counts as none.
            Assert.Equal(new[] { false, true, false }, new[] { "HD1", "HD2", "HD3" }.Select(s => adapter.CheckQRStatus(s, day, false)));
            // One day later, HD2 is found only when the month flag is true.
            Assert.False(adapter.CheckQRStatus("HD2", day + 1, false));
            Assert.True(adapter.CheckQRStatus("HD2", day + 1, true));
        }
    }
}
