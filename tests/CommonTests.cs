/*
 * Checks ClsCommon's shared helpers and XKXuatBLAdapter.CheckStock against a database rebuilt for
 * each test. Rows go in through Db.Exec, and the asserted totals, codes and flags show which rows
 * the calls count. Each seeded row differs from a counted one in a single column. Messages the
 * calls show are caught through Ui.Run and Ui.Messages.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using HosPrinter.BangKe.Classes;
using Npgsql;
using OTH.ClsPostgres;
using OTH.Entity.HosPrinter;
using Xunit;

namespace HosPrinter.BangKe.Tests
{
    public class CommonTests
    {
        /// <summary>
        /// xUnit builds a new instance per test, so every test starts from a reset database.
        /// </summary>
        public CommonTests() => Db.Reset();

        static void Issued(string loaixn, string solo, decimal soluong, string extraCol = null, int extraVal = 0, string khole = "K01")
        {
            Db.Exec("insert into current.pshdxn (thangkt, namkt, khole, loaixn, mahh, giavat, giaban, handung, solo, soluong"
                + (extraCol == null ? "" : ", " + extraCol) + ") values ('03','2024',@p0,@p1,'TH01',1000,1200,'12/26',@p2,@p3"
                + (extraCol == null ? "" : ", @p4") + ")", khole, loaixn, solo, soluong, extraVal);
        }

        [Fact]
        public void StockCheckCountsTheIssuedLinesOfTheLotOnlyWhenLotsAreTracked()
        {
            Db.Exec("insert into current.pstonkho (thangkt, namkt, khocp, mahh, giavat, giaxuat, handung, solo, tondau, nhap) values ('03','2024','K01','TH01',1000,1200,'12/26','L1',6,4)");
            // By the total of 7 asserted below, the counted lines are xbl, xql with tamin 0 and
            // xbb with dain 1; lines with tamin 1, dain 0, xoa 1, toatutruc 1 or store K02 are
            // left out.
            Issued("xbl", "L1", 4);
            Issued("xql", "L1", 2, "tamin", 0);
            Issued("xql", "L1", 50, "tamin", 1);
            Issued("xbb", "L1", 1, "dain", 1);
            Issued("xbb", "L1", 50, "dain", 0);
            Issued("xbl", "L1", 50, "xoa", 1);
            Issued("xbl", "L1", 50, "toatutruc", 1);
            Issued("xbl", "L1", 50, khole: "K02");
            Issued("xbl", "L2", 3);
            XKXuatBLAdapter co = new XKXuatBLAdapter("03", "2024", "01", "K01", "", "admin", "MAY01", 0, V_QuanlyKhoTheoLoHangHoa.Co);
            XKXuatBLAdapter khong = new XKXuatBLAdapter("03", "2024", "01", "K01", "", "admin", "MAY01", 0, V_QuanlyKhoTheoLoHangHoa.Khong);

            // Lot L1: 10 in, 7 out (xbl 4, xql 2, xbb 1); without lots L2's 3 also count: 0 left.
            Assert.False(co.CheckStock("TH01", 1000m, 1200m, "12/26", 3m, "L1", V_QuanlyKhoTheoLoHangHoa.Co));
            // With 3 left, asking for 3 gives false and asking for 4 gives true, so true means the
            // request exceeds what remains.
            Assert.True(co.CheckStock("TH01", 1000m, 1200m, "12/26", 4m, "L1", V_QuanlyKhoTheoLoHangHoa.Co));
            // Without lots nothing remains, so even 1 is too many while 0 is not.
            Assert.True(khong.CheckStock("TH01", 1000m, 1200m, "12/26", 1m, "L1", V_QuanlyKhoTheoLoHangHoa.Khong));
            Assert.False(khong.CheckStock("TH01", 1000m, 1200m, "12/26", 0m, "L1", V_QuanlyKhoTheoLoHangHoa.Khong));

            // Runs the kind-1 SQL directly with named parameters; it yields the issued quantity
            // alone.
            Func<V_QuanlyKhoTheoLoHangHoa, object> issued = mode =>
            {
                using (NpgsqlCommand cmd = new NpgsqlCommand(ClsCommon.GetSQLTonKho(1, "03", "2024", "K01", "12/26", "L1", mode), CmdPgSQL.conn))
                {
                    cmd.Parameters.AddWithValue(":mahh", "TH01");
                    cmd.Parameters.AddWithValue(":giavat", 1000m);
                    cmd.Parameters.AddWithValue(":giaban", 1200m);
                    return cmd.ExecuteScalar();
                }
            };
            // Issued quantity only, without the 10 received: 4 + 2 + 1 with lots, plus L2's 3
            // without.
            Assert.Equal(7m, issued(V_QuanlyKhoTheoLoHangHoa.Co));
            Assert.Equal(10m, issued(V_QuanlyKhoTheoLoHangHoa.Khong));
            Assert.Equal("", ClsCommon.GetSQLTonKho(2, "03", "2024", "K01", "12/26", "L1", V_QuanlyKhoTheoLoHangHoa.Co));
        }

        /// <summary>
        /// Copies Ui.Messages right after the run so each check sees the messages of that one call.
        /// </summary>
        static string Shown(Func<string> call, out List<string> messages)
        {
            string result = null;
            Ui.Run(() => result = call());
            messages = Ui.Messages.ToList();
            return result;
        }

        [Fact]
        public void LockCheckStopsOnALockedMonthOrDayAndPassesAnOpenDay()
        {
            // The results below treat dakhoa null on 03/2024 as open.
            Db.Exec("insert into current.thangkt (thangkt, namkt, ngaybd, dakhoa) values ('02','2024','2024-02-01',true), ('03','2024','2024-03-01',null)");
            Db.Exec("insert into current.ngaylv (ngay, thang, dakhoa) values ('2024-02-10','02/2024',false), ('2024-03-05','03/2024',true), ('2024-03-06','03/2024',false), ('2024-03-07','04/2024',true)");
            List<string> shown;

            // "1" comes back for a locked month even though its day 2024-02-10 is open.
            Assert.Equal("1", Shown(() => ClsCommon.CheckLockMonthDay("02", "2024", new DateTime(2024, 2, 10)), out shown));
            Assert.Equal(new[] { "Tháng làm việc này đã bị khóa." }, shown);
            Assert.Equal("2", Shown(() => ClsCommon.CheckLockMonthDay("03", "2024", new DateTime(2024, 3, 5)), out shown));
            Assert.Equal(new[] { "Ngày làm việc này đã bị khóa." }, shown);
            Assert.Equal("0", Shown(() => ClsCommon.CheckLockMonthDay("03", "2024", new DateTime(2024, 3, 6)), out shown));
            Assert.Empty(shown);
            // This locked day is filed under 04/2024, so no lock is found when checking month 03.
            Assert.Equal("0", Shown(() => ClsCommon.CheckLockMonthDay("03", "2024", new DateTime(2024, 3, 7)), out shown));
            // A month and a day with no rows at all also give "0".
            Assert.Equal("0", Shown(() => ClsCommon.CheckLockMonthDay("05", "2024", new DateTime(2024, 5, 7)), out shown));
            Assert.Empty(shown);
        }

        [Fact]
        public void OnlyALivePrintedOutpatientDocumentIsPrintedAndOnlyOneWithAReceiptIsPaid()
        {
            // Each document differs from the printed, live outpatient xbl document HD1 in one
            // respect: dain 0, xoa 1, noitru 1, loaixn xbb or month 02.
            Db.Exec("insert into current.chungtu (thangkt, namkt, loaixn, sohd, dain, xoa, noitru) values "
                + "('03','2024','xbl','HD1',1,0,null), ('03','2024','xbl','HD2',0,0,0), ('03','2024','xbl','HD3',1,1,0), "
                + "('03','2024','xbl','HD4',1,0,1), ('03','2024','xbb','HD5',1,0,0), ('02','2024','xbl','HD6',1,0,0)");
            Db.Exec("insert into current.pshdxn (thangkt, namkt, loaixn, sohd, soctvp, xoa, noitru) values "
                + "('03','2024','xbl','HD1',null,0,0), ('03','2024','xbl','HD1','VP9',0,null), ('03','2024','xbl','HD2','',0,0), "
                + "('03','2024','xbl','HD3','VP1',1,0), ('03','2024','xbl','HD4','VP2',0,1), ('03','2024','xbb','HD5','VP3',0,0)");

            Assert.True(ClsCommon.CheckDain("03", "2024", "HD1", "xbl"));
            // HD'9 matches nothing, and its quote must give false rather than a failed query.
            foreach (string sohd in new[] { "HD2", "HD3", "HD4", "HD5", "HD6", "HD'9" })
                Assert.False(ClsCommon.CheckDain("03", "2024", sohd, "xbl"), sohd);

            // HD1 passes through its VP9 line even though that line's noitru is null; HD2's empty
            // soctvp is not a receipt.
            Assert.True(ClsCommon.CheckDaThu("03", "2024", "HD1", "xbl"));
            foreach (string sohd in new[] { "HD2", "HD3", "HD4", "HD5", "HD'9" })
                Assert.False(ClsCommon.CheckDaThu("03", "2024", sohd, "xbl"), sohd);
        }

        [Fact]
        public void StockListKeepsTraditionalOrWesternOrAllItemsOfTheStoreAndMonth()
        {
            Db.Exec("insert into current.dmthuoc (mahh, tenhh, kho) values ('DY01','Cam thảo','06'), ('TH01','Para','01'), ('TH02','Vit C','01'), ('TH04','Amox','01')");
            // Besides the month 03 rows in K01 there is one K02 row and one month 02 row, and both
            // must stay out of the sums.
            Db.Exec("insert into current.pstonkho (thangkt, namkt, khocp, mahh, solo, toncuoi, uutien) values "
                + "('03','2024','K01','TH01','L1',5,'1'), ('03','2024','K01','TH01','L2',3,'0'), ('03','2024','K01','DY01','',4,'1'), "
                + "('03','2024','K01','TH02','',9,'2'), ('03','2024','K01','TH03','',7,'1'), ('03','2024','K01','TH04','',0,'1'), "
                + "('03','2024','K02','TH01','',6,'1'), ('02','2024','K01','TH01','',8,'1')");
            // Lists rows as mahh=toncuoi in query order, so the expected strings pin both the
            // items and their order.
            Func<string, string> list = kho => string.Join(" ", Db.Table(ClsCommon.TonKhoSQLDongvaTanDuoc("03", "2024", "current.dmkho", kho,
                "current.pstonkho", "01", "K01")).Rows.Cast<DataRow>().Select(r => r["mahh"] + "=" + r["toncuoi"]));

            Assert.Equal("DY01=4", list("06"));
            // 8 is TH01's lots L1 and L2 added together. TH02, whose only distinct column is
            // uutien '2', is dropped, and TH04's zero comes back empty yet the item stays listed.
            Assert.Equal("TH01=8 TH04=", list("01"));
            // An empty kho takes every item, even TH03, which has stock but no dmthuoc row.
            Assert.Equal("DY01=4 TH01=8 TH03=7 TH04=", list(""));
        }

        [Fact]
        public void ErrorMessageNamesTheDuplicateFieldOrFallsBackToTheServerError()
        {
            Db.Exec("insert into current.dmthuoc (mahh) values ('TH01')");
            // The repeated mahh makes the server raise a duplicate-key PostgresException.
            Exception duplicate = Record.Exception(() => Db.Exec("insert into current.dmthuoc (mahh) values (@p0)", "TH01"));
            Assert.IsType<PostgresException>(duplicate);

            Ui.Run(() => ClsCommon.CatchException(duplicate, "Mã thuốc"));
            Assert.Equal(new[] { "Mã thuốc đã bị trùng.\nVui lòng kiểm tra lại." }, Ui.Messages);

            // The one-argument form (the one the screens call) knows the server's wording too.
            Ui.Run(() => ClsCommon.CatchException(duplicate));
            Assert.Equal(new[] { "Dữ liệu cập nhật đã bị trùng.\nVui lòng kiểm tra lại." }, Ui.Messages);

            // Any other exception gives MESS_OTHERS, a line break and then the exception's own
            // message.
            Ui.Run(() => ClsCommon.CatchException(new InvalidOperationException("kaputt"), "Mã thuốc"));
            Assert.StartsWith(ClsCommon.MESS_OTHERS + Environment.NewLine, Ui.Messages.Single());
            Assert.Contains("kaputt", Ui.Messages.Single());
        }
    }
}
