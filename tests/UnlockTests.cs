/*
 * Tests for the unlock screen opened from mnuMoKhoaBanLe, and its effect on the retail screen.
 * Each test starts from a reset database with one store K01 and three printed retail documents.
 * Each document is a chungtu header plus one pshdxn line, both with dain = 1. Unlocking a document
 * is done by picking its row and pressing btnSua. That action clears dain in both tables and
 * writes one nhatky row, subject to a confirmation and to the V_AllowMoKhoaCTDathu setting.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Janus.Windows.GridEX;
using Janus.Windows.GridEX.EditControls;
using Xunit;

namespace HosPrinter.BangKe.Tests
{
    /// <summary>
    /// The unlock screen (FrmMoKhoCTXuatBL, menu item mnuMoKhoaBanLe) on printed retail documents: two of the
    /// working day (HD2 paid), one of another day of the month.
    /// </summary>
    public class UnlockTests
    {
        static readonly DateTime Day = DateTime.Today;
        /// <summary>
        /// OtherDay always stays in the current month. It is yesterday, or tomorrow when today is
        /// the 1st, so it shows up only in the whole-month listing.
        /// </summary>
        static readonly DateTime OtherDay = Day.Day > 1 ? Day.AddDays(-1) : Day.AddDays(1);

        public UnlockTests()
        {
            Db.Reset();
            Db.Exec("insert into current.dmkhocp (khocp, diengiai, loai, khocpc, khoaduoc) values ('K01','Nhà thuốc',2,'K00',2)");
            Db.Exec("insert into current.dmthuoc (mahh, tenhh, dvt) values ('TH01','Paracetamol','viên')");
            Doc("HD1", Day, "KH001", "Nguyễn Văn An", null);
            // Only HD2 carries a soctvp on its line, which makes it the paid document.
            Doc("HD2", Day, "KH002", "Trần Thị Bình", "VP01");
            Doc("HD3", OtherDay, "KH003", "Lê Văn Cường", null);
        }

        /// <summary>A printed retail document of store K01 with one line, as the retail screen writes it (mabn = makh).</summary>
        static void Doc(string sohd, DateTime day, string makh, string ten, string soctvp)
        {
            // @p0 and @p1 are the two-digit month and four-digit year. @p4 fills both makh and
            // mabn. @p6 is used only by the line insert.
            object[] v = { day.ToString("MM"), day.ToString("yyyy"), sohd, day, makh, ten, soctvp };
            Db.Exec("insert into current.chungtu (thangkt, namkt, loaixn, sohd, ngayhd, madv, khole, makh, mabn, tenkhbl, thanhtien, taikhoan, dain) values (@p0,@p1,'xbl',@p2,@p3,'01','K01',@p4,@p4,@p5,24000,'admin',1)", v);
            // The line total of 20 × 1200 = 24000 matches the header's thanhtien.
            Db.Exec("insert into current.pshdxn (stt, thangkt, namkt, loaixn, sohd, ngayhd, madv, khole, makh, mabn, mahh, giavat, giaban, soluong, thanhtien, dain, soctvp) values (1,@p0,@p1,'xbl',@p2,@p3,'01','K01',@p4,@p4,'TH01',1000,1200,20,24000,1,@p6)", v);
        }

        /// <summary>
        /// dain is read back as a decimal, so assertions compare it with 0m and 1m.
        /// </summary>
        static decimal Dain(string table, string sohd) => (decimal)Db.Scalar("select dain from current." + table + " where sohd = @p0", sohd);

        static string[] Shown(GridEX g) => g.GetDataRows().Select(r => (string)r.Cells["sohd"].Value).OrderBy(s => s).ToArray();

        /// <summary>Makes the row of the document current, as a click on it does.</summary>
        static void Pick(GridEX g, string sohd)
        {
            g.Row = Array.FindIndex(g.GetDataRows(), r => (string)r.Cells["sohd"].Value == sohd);
            Ui.Pump();
        }

        static void Unlock(Form f, string sohd)
        {
            Pick(Ui.Find<GridEX>(f, "dgXuat"), sohd);
            Ui.Find<ControlButton.ControlButton>(f, "ctrlbtn").btnSua.PerformClick();
            // Pump lets the unlock, including its confirmation through Ui.Reply, finish before the
            // test checks anything.
            Ui.Pump();
        }

        [Fact]
        public void ListsTheWorkingDayOrTheWholeMonthAndFindsByTheChosenColumn()
        {
            Ui.Run(() =>
            {
                Form f = Ui.OpenFromMenu("mnuMoKhoaBanLe");
                GridEX g = Ui.Find<GridEX>(f, "dgXuat");
                TextBox value = Ui.Find<TextBox>(f, "txtValue");
                Assert.Equal(new[] { "HD1", "HD2" }, Shown(g));
                // The default listing covers the working day, and every row shows the printed flag
                // ticked.
                Assert.True(g.GetDataRows().All(r => (bool)r.Cells["dain"].Value));

                Ui.Find<RadioButton>(f, "rdoCaThang").PerformClick();
                Assert.Equal(new[] { "HD1", "HD2", "HD3" }, Shown(g));

                value.Text = "Bình";
                // With the first search column, the text is matched against the customer name.
                Assert.Equal(new[] { "HD2" }, Shown(g));
                // Search column 1 matches the document number instead.
                Ui.Find<MultiColumnCombo>(f, "mcboFind").SelectedIndex = 1;
                value.Text = "HD3";
                Assert.Equal(new[] { "HD3" }, Shown(g));
                Ui.Find<Button>(f, "btnFindCancel").PerformClick();
                // Cancelling the search restores all three rows of the month.
                Assert.Equal(3, g.RowCount);

                Ui.Find<RadioButton>(f, "rdoTheoNgay").PerformClick();
                Assert.Equal(new[] { "HD1", "HD2" }, Shown(g));
            });
        }

        [Fact]
        public void UnlockClearsThePrintedFlagOfTheDocumentAndItsLinesAndWritesTheLog()
        {
            Ui.Run(() =>
            {
                Form f = Ui.OpenFromMenu("mnuMoKhoaBanLe");
                Unlock(f, "HD1");
                Assert.Equal(new[] { "Anh (Chị) có chắc muốn mở khóa chứng từ không?" }, Ui.Messages);
                GridEX g = Ui.Find<GridEX>(f, "dgXuat");
                Assert.Equal("HD1", g.GetRow().Cells["sohd"].Value);
                // The unlocked document stays current, and its grid row shows the flag cleared
                // without a reload.
                Assert.False((bool)g.GetRow().Cells["dain"].Value);
            });
            Assert.Equal(0m, Dain("chungtu", "HD1"));
            Assert.Equal(0m, Dain("pshdxn", "HD1"));
            Assert.Equal(1m, Dain("chungtu", "HD2"));
            Assert.Equal(1m, Dain("pshdxn", "HD2"));
            var log = Db.Table("select taikhoan, tenmay, thaotac, sohd, noidung, khocp from current.nhatky").Rows.Cast<System.Data.DataRow>()
                .Select(r => string.Join("|", r.ItemArray)).ToArray();
            // The log holds the account, the machine, the action, the document, a text with the
            // customer code and name, and the store.
            Assert.Equal(new[] { "admin|MAY01|Mở khóa bán lẻ|HD1|Mở khóa bán lẻ : Bệnh nhân KH001 - Nguyễn Văn An|K01" }, log);
        }

        [Fact]
        public void PaidDocumentIsRefusedUnderTheRunModesOptionAndNoKeepsTheLock()
        {
            // The store's nhathuoc-prefixed setting is the one that refuses unlocking a paid
            // document.
            Db.Setting("nhathuoc.V_AllowMoKhoaCTDathu", "BinhNhan_ChungTu_CaiDat");
            Ui.Run(() =>
            {
                Form f = Ui.OpenFromMenu("mnuMoKhoaBanLe");
                Unlock(f, "HD2");
                // The paid document is refused with a message and without a confirmation, and its
                // lock stays.
                Assert.Equal(new[] { "Bệnh nhân đã có chứng từ [HD2] đã thu tiền. Vui lòng liên hệ quản trị hệ thống." }, Ui.Messages);
                Assert.Equal(1m, Dain("chungtu", "HD2"));

                Ui.Reply = DialogResult.No;
                Unlock(f, "HD1");
                // The refusal plus this confirmation make two messages. Answering No leaves both
                // the table and the grid row locked.
                Assert.Equal(2, Ui.Messages.Count);
                Assert.Equal(1m, Dain("chungtu", "HD1"));
                Assert.True((bool)Ui.Find<GridEX>(f, "dgXuat").GetRow().Cells["dain"].Value);

                // The option of the other run mode does not apply.
                Db.Setting("nhathuoc.V_AllowMoKhoaCTDathu", "Default");
                Db.Setting("khoaduoc.V_AllowMoKhoaCTDathu", "BinhNhan_ChungTu_CaiDat");
                Ui.Reply = DialogResult.Yes;
                Unlock(f, "HD2");
                // Once only the khoaduoc-prefixed setting refuses, the paid document unlocks.
                Assert.Equal(0m, Dain("pshdxn", "HD2"));
            });
            // Only the final unlock is logged, not the refusal or the declined unlock.
            Assert.Equal(1L, Db.Scalar("select count(*) from current.nhatky"));
        }

        [Fact]
        public void UnlockedInvoiceCanBeEditedInTheRetailScreen()
        {
            Ui.Run(() =>
            {
                Form retail = Ui.OpenFromMenu("mnuXuatBanLe");
                Pick(Ui.Find<GridEX>(retail, "dgDs"), "HD1");
                ControlButton.ControlButton bar = Ui.Find<ControlButton.ControlButton>(retail, "ctrlbtn");
                bar.btnSua.PerformClick();
                Ui.Pump();
                // A locked document cannot be edited. The screen shows the locked message and the
                // bar stays in View state.
                Assert.Equal(new[] { MsgBoxAdv.MESS_ChungTuLocked }, Ui.Messages);
                Assert.Equal(ControlButton.CtrlBtnStateEnum.View, bar.ButtonState);

                Unlock(Ui.OpenFromMenu("mnuMoKhoaBanLe"), "HD1");

                retail = Ui.OpenFromMenu("mnuXuatBanLe");
                Pick(Ui.Find<GridEX>(retail, "dgDs"), "HD1");
                bar = Ui.Find<ControlButton.ControlButton>(retail, "ctrlbtn");
                bar.btnSua.PerformClick();
                Ui.Pump();
                // The second message is the unlock confirmation. Editing after the unlock adds no
                // message.
                Assert.Equal(2, Ui.Messages.Count);
                Assert.Equal("HD1", Ui.Find<Control>(retail, "txtSoHD").Text);
                Assert.Equal(ControlButton.CtrlBtnStateEnum.Edit, bar.ButtonState);
                // In Edit state the document is loaded and its patient name box is editable.
                Assert.False(Ui.Find<EditBox>(retail, "txtHoTenBN").ReadOnly);
            });
        }
    }
}
