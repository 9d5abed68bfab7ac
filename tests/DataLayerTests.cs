/*
 * Runs BaoCaoAdapter's footer builders and the SQL text PgFunctionsBangKe returns for stock and
 * temporary records, each against a reset database. The SQL strings are executed with
 * CmdPgSQL.ExecuteSQL and their effect is read back with Db.Scalar.
 */
using System;
using HosPrinter.BangKe.CLSAdapter;
using OTH.ClsPostgres;
using OTH.Entity.HosPrinter;
using Xunit;

namespace HosPrinter.BangKe.Tests
{
    public class DataLayerTests
    {
        public DataLayerTests() => Db.Reset();

        [Fact]
        public void ReportFooterComesFromConfigbcInOrderOrFromTheDefaults()
        {
            Db.Exec("insert into current.configbc (mabc, macotbc, giatri, stt) values ('xuatc21','b','Kế toán',2), ('xuatc21','a','Người lập',1), ('khac','c','Giám đốc',1)");
            BaoCaoAdapter adapter = new BaoCaoAdapter();

            string[] footer = adapter.GetFooterBaocao("xuatc21");

            // Only xuatc21 rows come back, ordered by stt rather than by insertion.
            Assert.Equal(new[] { "Người lập", "Kế toán" }, footer);
            // The two names total 16 characters, so the gap is (500 - 16) / 2 + 1 = 243 spaces.
            Assert.Equal("Người lập" + new string(' ', (500 - 16) / 2 + 1) + "Kế toán", adapter.SetFooterNgang(footer, new[] { "X" }));
            // The upright form puts a fixed 150 spaces between the same two names.
            Assert.Equal("Người lập" + new string(' ', 150) + "Kế toán", adapter.SetFooterDung(footer, new[] { "X" }));
            // A key containing a quote has no rows and returns no names, without failing.
            Assert.Empty(adapter.GetFooterBaocao("o'ther"));
            // "none" yields A, B and C; with three one-letter names the gap is (300 - 3) / 3 + 1 =
            // 100 spaces each.
            Assert.Equal("A" + new string(' ', (300 - 3) / 3 + 1) + "B" + new string(' ', (300 - 3) / 3 + 1) + "C",
                adapter.SetFooterNgang(adapter.GetFooterBaocao("none"), new[] { "A", "B", "C" }));
        }

        static void Lot(string khocp, string solo, decimal toncuoi)
        {
            // One TH01 lot row with xuat null, so the first update must cope with a null issued
            // total.
            Db.Exec("insert into current.pstonkho (thangkt, namkt, khocp, mahh, giavat, giaxuat, handung, solo, toncuoi, xuat, xoa) values ('03','2024',@p0,'TH01',1000,1200,'12/26',@p1,@p2,null,0)", khocp, solo, toncuoi);
        }

        static decimal Stock(string khocp, string solo) =>
            (decimal)Db.Scalar("select toncuoi from current.pstonkho where khocp = @p0 and solo = @p1", khocp, solo);

        [Fact]
        public void StockUpdateTakesFromTheLotOnlyWhenLotsAreTracked()
        {
            Lot("K01", "L1", 10); Lot("K01", "L2", 10); Lot("K02", "L1", 10);
            PgFunctionsBangKe pg = new PgFunctionsBangKe();

            // Issuing 3 with lots tracked touches only K01's L1: 10 becomes 7 and xuat goes from
            // null to 3.
            CmdPgSQL.ExecuteSQL(pg.CNTonKho("TH01", 1000m, 1200m, "12/26", 3, "03", "2024", "K01", "L1", V_QuanlyKhoTheoLoHangHoa.Co));

            Assert.Equal(7, Stock("K01", "L1"));
            Assert.Equal(10, Stock("K01", "L2"));
            Assert.Equal(3m, Db.Scalar("select xuat from current.pstonkho where khocp = 'K01' and solo = 'L1'"));

            // A quantity of -2 without lots adds 2 back to every lot of the item in K01, while K02
            // stays at 10.
            CmdPgSQL.ExecuteSQL(pg.CNTonKho("TH01", 1000m, 1200m, "12/26", -2, "03", "2024", "K01", "L1", V_QuanlyKhoTheoLoHangHoa.Khong));

            Assert.Equal(9, Stock("K01", "L1"));
            Assert.Equal(12, Stock("K01", "L2"));
            Assert.Equal(10, Stock("K02", "L1"));
        }

        static long Temp(string where) => (long)Db.Scalar("select count(*) from current.tkdatatemp where " + where);

        [Fact]
        public void TemporaryRecordsAreAddedMarkedAndDeletedForTheirMachineOnly()
        {
            PgFunctionsBangKe pg = new PgFunctionsBangKe();
            DateTime day = new DateTime(2024, 3, 5);
            CmdPgSQL.ExecuteSQL(pg.AddTemp("T", "HD1", day, "TH01", 1000m, 1200m, "", "VN-1", "L1", 2m, "0", "0", "K01", "xbl", "MAY01", "WIN"));
            CmdPgSQL.ExecuteSQL(pg.AddTemp("T", "HD2", day, "TH01", 1000m, 1200m, "", "VN-1", "L1", 4m, "0", "0", "K01", "xbl", "MAY01", "WIN"));
            // Two records for MAY01 and one for MAY02, all on the same day.
            CmdPgSQL.ExecuteSQL(pg.AddTemp("T", "HD3", day, "TH01", 1000m, 1200m, "", "VN-1", "L1", 1m, "0", "0", "K01", "xbl", "MAY02", "WIN"));

            Assert.Equal(1, Temp("sohd = 'HD2' and soluong = 4 and ngaylv = '2024-03-05' and module <> '' and tenmaywin = 'WIN'"));

            // Lower-case hd1 and may01 still match HD1 on MAY01, and only that record's status
            // changes.
            CmdPgSQL.ExecuteSQL(pg.UpdStatusTemp("TH01", "hd1", day, "1", "0", "xbl", "K01", "may01"));
            Assert.Equal(1, Temp("trangthai = '1'"));
            Assert.Equal(1, Temp("trangthai = '1' and sohd = 'HD1'"));

            CmdPgSQL.ExecuteSQL(pg.DeleteTemp("HD1", "K01", "xbl", "MAY01"));
            Assert.Equal(0, Temp("sohd = 'HD1'"));
            Assert.Equal(2, Temp("true"));

            // An empty sohd deletes every record of the machine, again matched regardless of case,
            // leaving only MAY02's.
            CmdPgSQL.ExecuteSQL(pg.DeleteTemp("", "K01", "xbl", "may01"));
            Assert.Equal(1, Temp("true"));
            Assert.Equal(1, Temp("tenmay = 'MAY02'"));
        }
    }
}
