/*
 * Tests for the rights screen opened from the main menu item mnuPhanQuyen. Each test starts from a
 * reset database with one unit, four user groups with their per-function flags, and two active
 * staff in group G1. The tests then drive the account grid dgData, the rights grid dgQuyen and the
 * ctrlbtn button bar through the Ui helper. They check what the screen writes to
 * current.configquyen. Saved and Shown render rows in the same "cap1|menutitle|xem|thaydoi|stt"
 * form, so database rows and grid rows can be compared directly.
 */
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Janus.Windows.GridEX;
using OTH.XForms.HosPrinter;
using Xunit;

namespace HosPrinter.BangKe.Tests
{
    /// <summary>FrmPhanQuyen, opened from the main window's "Phân quyền" item: rights on the main window's menu items.</summary>
    public class RightsTests
    {
        const string Module = "HosPrinter.BangKe";
        static readonly string[] Items = { "Phiếu xuất bán lẻ", "Mở khóa chứng từ bán lẻ", "Bảng kê xuất bán lẻ", "Thống kê xuất khám bệnh" };
        static readonly string[] Groups = { "01.Xuất bán lẻ", "01.Xuất bán lẻ", "02.Báo cáo", "02.Báo cáo" };

        public RightsTests()
        {
            Db.Reset();
            Db.Exec("insert into current.dmdonvi (madv, tendv) values ('01','Khoa Dược')");
            // Only GA is an admin group. The rights rows below differ in spelling of the function
            // name and in the xem and nhap flags, so the listing test can tell which group members
            // the screen accepts.
            Db.Exec("insert into current.dmnhomnd (manhom, admin) values ('G1', false), ('GA', true), ('G2', false), ('G3', false)");
            Db.Exec("insert into current.psquyennhom (manhom, chucnang, xem, nhap) values ('G1','Printer',false,true), ('GA','PRINTER',true,true), ('G2','Pharmacy',true,false), ('G3','PRINTER',false,false)");
            Staff("an", "Nguyễn Văn", "An", "1", "G1");
            Staff("binh", "Trần Thị", "Bình", "1", "G1");
        }

        static void Staff(string taikhoan, string holot, string ten, string trangthai, string manhom)
        {
            // The account name is used both as manv and as taikhoan, and every staff member
            // belongs to unit 01.
            Db.Exec("insert into current.dmnhanvien (manv, holot, ten, taikhoan, madv, trangthai) values (@p0, @p1, @p2, @p0, '01', @p3)", taikhoan, holot, ten, trangthai);
            Db.Exec("insert into current.psndnhom (manhom, taikhoan) values (@p0, @p1)", manhom, taikhoan);
        }

        static void Right(string taikhoan, string khocp, string cap1, string menutitle, int xem, int thaydoi, int stt, string module = Module)
        {
            // khocp and module default to nothing but Module, so a test sets another store or
            // module explicitly when it needs a row the screen must leave alone.
            Db.Exec("insert into current.configquyen (taikhoan, khocp, module, cap1, menutitle, xem, thaydoi, stt) values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7)",
                taikhoan, khocp, module, cap1, menutitle, xem, thaydoi, stt);
        }

        /// <summary>The account's rights in store K01 as "cap1|menutitle|xem|thaydoi|stt", in stt order.</summary>
        static string[] Saved(string taikhoan) => Db.Table("select cap1 || '|' || menutitle || '|' || xem || '|' || thaydoi || '|' || stt from current.configquyen where taikhoan = @p0 and khocp = 'K01' and module = @p1 order by stt, cap1", taikhoan, Module)
            .Rows.Cast<DataRow>().Select(r => (string)r[0]).ToArray();

        /// <summary>
        /// The expected rights of an account with no ticks: one row per menu item, with its group
        /// and stt running from 1. For example, index 2 gives "02.Báo cáo|Bảng kê xuất bán
        /// lẻ|0|0|3".
        /// </summary>
        static string[] Blank() => Items.Select((t, i) => Groups[i] + "|" + t + "|0|0|" + (i + 1)).ToArray();

        /// <summary>
        /// The accounts are sorted, so assertions do not depend on the grid's row order.
        /// </summary>
        static string[] Accounts(GridEX g) => g.GetDataRows().Select(r => (string)r.Cells["taikhoan"].Value).OrderBy(t => t).ToArray();

        /// <summary>
        /// The boolean tick cells become 1 or 0, which makes the text match the integer xem and
        /// thaydoi columns that Saved reads.
        /// </summary>
        static string[] Shown(GridEX g) => g.GetDataRows().Select(r => r.Cells["cap1"].Value + "|" + r.Cells["menutitle"].Value + "|"
            + ((bool)r.Cells["xem"].Value ? 1 : 0) + "|" + ((bool)r.Cells["thaydoi"].Value ? 1 : 0) + "|" + r.Cells["stt"].Value).ToArray();

        static void Select(GridEX g, string taikhoan)
        {
            // FindIndex gives -1 when the account is not listed. Pump lets the screen's row-change
            // handlers load that account's rights before the test reads dgQuyen.
            g.Row = Array.FindIndex(g.GetDataRows(), r => (string)r.Cells["taikhoan"].Value == taikhoan);
            Ui.Pump();
        }

        /// <summary>
        /// The protected On* handler is looked up by reflection, using the runtime type of the
        /// event args as its only parameter. This lets a test raise key and click events that have
        /// no public trigger.
        /// </summary>
        static void Raise(Control c, string method, EventArgs e) =>
            c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null).Invoke(c, new object[] { e });

        /// <summary>The user puts the focus on the cell and presses Space.</summary>
        static void Tick(GridEX g, int row, string key)
        {
            // The ticks are entered through the DataGridView inside the GridEX, so the screen's
            // own key handling decides whether Space changes the cell.
            DataGridView grid = g.Controls.OfType<DataGridView>().First();
            grid.CurrentCell = grid.Rows[row].Cells[key];
            Raise(grid, "OnKeyDown", new KeyEventArgs(Keys.Space));
        }

        /// <summary>
        /// ctrlbtn holds the btnSua, btnLuu, btnBoqua and btnXoa buttons that the tests press.
        /// </summary>
        static ControlButton.ControlButton Bar(Form f) => Ui.Find<ControlButton.ControlButton>(f, "ctrlbtn");

        [Fact]
        public void AccountsWithARightForTheFunctionAreListedAndFoundByName()
        {
            Staff("cuong", "Lê", "Cường", "0", "G1");
            Staff("dung", "Phạm", "Dũng", "1", "GA");
            Staff("admin", "Quản", "Trị", "1", "G1");
            Staff("em", "", "Em", "1", "G1");
            Staff("giang", "Võ", "Giang", "1", "G2");
            Staff("hoa", "Đỗ", "Hoa", "1", "G3");
            Staff("bao", "Hồ", "Bảo", "1", "G1");
            Ui.Run(() =>
            {
                Form f = Ui.OpenFromMenu("mnuPhanQuyen");
                GridEX data = Ui.Find<GridEX>(f, "dgData");
                // Of the nine G1, GA, G2 and G3 staff, only these three are listed. The inactive
                // account, the admin-group and "admin" accounts, the member with an empty holot,
                // and the members of G2 and G3 are all left out.
                Assert.Equal(new[] { "an", "bao", "binh" }, Accounts(data));

                Ui.Find<TextBox>(f, "txtFindTen").Text = "Bì";
                Ui.Pump();
                Assert.Equal(new[] { "binh" }, Accounts(data));
                // Filtering on part of the name also makes the single remaining row current.
                Assert.Equal("binh", data.GetValue("taikhoan"));

                Ui.Find<TextBox>(f, "txtFindTen").Text = "X";
                Ui.Pump();
                Assert.Empty(Accounts(data));
                // With no account left, the rights grid is unbound and editing is disabled.
                Assert.Null(Ui.Find<GridEX>(f, "dgQuyen").DataSource);
                Assert.False(Bar(f).btnSua.Enabled);

                // The login unit is set before the screen opens. Under unit 13, only the G2 member
                // is listed.
                f = Ui.OpenFromMenu("mnuPhanQuyen", () => callForm.login.madv = "13");
                Assert.Equal(new[] { "giang" }, Accounts(Ui.Find<GridEX>(f, "dgData")));
            });
            // Filtering to one account selected it, and selecting it saved four blank rows.
            Assert.Equal(Blank(), Saved("binh"));
        }

        [Fact]
        public void SelectingAnAccountListsTheMenuItemsWithItsSavedTicksAndSavesBlankRowsForTheMissingOnes()
        {
            Right("an", "K01", "01.Xuất bán lẻ", Items[0], 0, 0, 1);
            Right("an", "K01", "01.Xuất bán lẻ", Items[1], 1, 0, 2);
            Right("an", "K01", "02.Báo cáo", Items[2], 1, 1, 3);
            Right("an", "K02", "02.Báo cáo", Items[3], 1, 1, 4);
            // This row is in another module, so it must not count as one of binh's rights here.
            Right("binh", "K01", Groups[0], Items[0], 1, 1, 1, "Other");
            Ui.Run(() =>
            {
                Form f = Ui.OpenFromMenu("mnuPhanQuyen");
                GridEX data = Ui.Find<GridEX>(f, "dgData"), quyen = Ui.Find<GridEX>(f, "dgQuyen");
                Select(data, "binh");
                Assert.Equal(Blank(), Shown(quyen));
                Select(data, "an");
                // Items 1 and 2 show their saved ticks. Item 0 was saved unticked, and item 3
                // exists only in store K02, so both match the blank rows.
                Assert.Equal(new[] { Blank()[0], Groups[1] + "|" + Items[1] + "|1|0|2", Groups[2] + "|" + Items[2] + "|1|1|3", Blank()[3] }, Shown(quyen));
            });
            // binh's row of another module does not stand for this one.
            Assert.Equal(Blank(), Saved("binh"));
            // Selecting an account added the missing item 3 row in K01, giving three saved rows
            // plus one new blank row.
            Assert.Equal(4, Saved("an").Length);
            // The K02 row is neither changed nor duplicated.
            Assert.Equal(1L, Db.Scalar("select count(*) from current.configquyen where khocp = 'K02'"));
        }

        [Fact]
        public void EditTicksAndSaveReplacesTheAccountsRightsAndCancelReloadsThem()
        {
            // This row is not among the listed items. It uses stt 9, so it sorts after them in
            // Saved.
            Right("an", "K01", "01.Hệ thống", "Phân quyền", 1, 1, 9);
            Right("an", "K02", "02.Báo cáo", Items[3], 1, 1, 4);
            Right("binh", "K01", "02.Báo cáo", Items[3], 1, 1, 4);
            Ui.Run(() =>
            {
                Form f = Ui.OpenFromMenu("mnuPhanQuyen");
                GridEX data = Ui.Find<GridEX>(f, "dgData"), quyen = Ui.Find<GridEX>(f, "dgQuyen");
                CheckBox all = Ui.Find<CheckBox>(f, "chkALL");
                Select(data, "an");
                // The grid is still in view mode here, so neither the Space tick nor the check-all
                // click changes anything.
                Tick(quyen, 0, "xem");
                Raise(all, "OnClick", EventArgs.Empty);
                Assert.Equal(Blank(), Shown(quyen));

                // Editing locks the account grid, so the selection cannot change while ticks are
                // unsaved.
                Bar(f).btnSua.PerformClick();
                Assert.False(data.Enabled);
                Tick(quyen, 1, "thaydoi");
                Tick(quyen, 3, "thaydoi");
                // Check-all ticks xem on every row. After saving, rows 1 and 3 also have thaydoi.
                Raise(all, "OnClick", EventArgs.Empty);
                Bar(f).btnLuu.PerformClick();
                Assert.True(data.Enabled);

                Bar(f).btnSua.PerformClick();
                Tick(quyen, 3, "thaydoi");
                Raise(all, "OnClick", EventArgs.Empty);
                // A second check-all click clears xem on all four rows.
                Assert.Equal(new[] { 0, 0, 0, 0 }, quyen.GetDataRows().Select(r => (bool)r.Cells["xem"].Value ? 1 : 0));
                // Cancelling re-enables the account grid and reloads the saved ticks, throwing
                // away the row 3 change and the cleared xem.
                Bar(f).btnBoqua.PerformClick();
                Assert.True(data.Enabled);
                Assert.Equal(Saved("an").Take(4), Shown(quyen));
            });
            // The '01.Hệ thống' row, not listed on the screen, is kept.
            Assert.Equal(new[] { Groups[0] + "|" + Items[0] + "|1|0|1", Groups[1] + "|" + Items[1] + "|1|1|2",
                Groups[2] + "|" + Items[2] + "|1|0|3", Groups[3] + "|" + Items[3] + "|1|1|4", "01.Hệ thống|Phân quyền|1|1|9" }, Saved("an"));
            // binh's row and an's K02 row keep their xem, because saving touched only an's rows in
            // K01.
            Assert.Equal(2L, Db.Scalar("select count(*) from current.configquyen where xem = 1 and (taikhoan = 'binh' or khocp = 'K02')"));
        }

        [Fact]
        public void DeleteAfterConfirmationRemovesTheAccountsRightsExceptThoseUnderHeThong()
        {
            // No row the screen writes carries "01.Hệ thống" (the main window's "Hệ thống" menu is skipped and
            // "Xuất bán lẻ" is group 01), so the kept row is one written otherwise.
            Right("an", "K01", "01.Hệ thống", "Phân quyền", 1, 1, 9);
            Right("an", "K01", "01.Xuất bán lẻ", Items[0], 1, 1, 1);
            Right("an", "K02", "01.Xuất bán lẻ", Items[0], 1, 1, 1);
            Right("an", "K01", "01.Xuất bán lẻ", Items[0], 1, 1, 1, "Other");
            Ui.Run(() =>
            {
                Form f = Ui.OpenFromMenu("mnuPhanQuyen");
                Select(Ui.Find<GridEX>(f, "dgData"), "an");
                Ui.Reply = DialogResult.No;
                // Answering No keeps all five K01 rows: the Hệ thống row, the item 0 row and the
                // three blank rows saved on selection.
                Bar(f).btnXoa.PerformClick();
                Assert.Equal(5, Saved("an").Length);
                Ui.Reply = DialogResult.Yes;
                Bar(f).btnXoa.PerformClick();
                // Both presses ask the same question, and only the second one deletes.
                Assert.Equal(new[] { "Anh (Chị) có chắc chắn muốn xóa phân quyền?", "Anh (Chị) có chắc chắn muốn xóa phân quyền?" }, Ui.Messages);
            });
            Assert.Equal(new[] { "01.Hệ thống|Phân quyền|1|1|9" }, Saved("an"));
            // The K02 row and the row of the other module survive the delete.
            Assert.Equal(2L, Db.Scalar("select count(*) from current.configquyen where khocp = 'K02' or module = 'Other'"));
        }
    }
}
