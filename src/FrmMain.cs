/*
 * Builds the main window in code: an MDI container with a status line of login details and a menu
 * strip whose items each open a screen as a maximized MDI child. The login and hospital parameters
 * are read once into fields and passed to every child constructor. Menu items get fixed Name
 * values, because the rights screen reads them from mnuMedicine. Each click calls its factory
 * again, so repeated clicks open another instance of the screen.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using OTH.Entity.Common;
using OTH.Model;
using OTH.XForms.HosPrinter;
using HosPrinter.BangKe.Forms;

namespace HosPrinter.BangKe
{
    /// <summary>
    /// Main window: an MDI container whose menu strip mnuMedicine opens each screen as an MDI child.
    /// FrmPhanQuyen reads the rights list from this menu strip by its name.
    /// </summary>
    public class FrmMain : Form
    {
        /// <summary>
        /// One style manager is shared by every child form, so all screens use the same color
        /// scheme.
        /// </summary>
        readonly Janus.Windows.Common.VisualStyleManager vsManager = new Janus.Windows.Common.VisualStyleManager();
        readonly MenuStrip mnuMedicine = new MenuStrip { Name = "mnuMedicine" };
        /// <summary>
        /// Field initializers run before the constructor body, so the title, the status line and
        /// the child factories can all read these values.
        /// </summary>
        readonly ELogin login = callForm.login;
        readonly string tenSoYTe = HOSSytem.GetThamSo("tensyt");
        readonly string tenBV = HOSSytem.GetThamSo("tenbv");

        public FrmMain()
        {
            Text = "Bán lẻ - Bảng kê - " + tenBV;
            IsMdiContainer = true;
            WindowState = FormWindowState.Maximized;
            // This size applies only when the window is restored from maximized.
            Size = new Size(1280, 860);
            vsManager.ColorSchemes.Add(new Janus.Windows.Common.JanusColorScheme());
            // MainMenuStrip is left unset: Mono puts a maximized child's system menu (Restore, Move, ...) into the
            // main menu strip as a top item with a drop-down, and FrmPhanQuyen would list those items as rights.
            Controls.Add(new StatusStrip
            {
                Items = { new ToolStripStatusLabel(login.hoten + " | " + login.tendv + " | " + login.tenkho + " | " + login.ngaylv.ToString("dd/MM/yyyy")) }
            });
            Controls.Add(mnuMedicine);

            // Decides the first argument of the sales list report: 0 when running as Nhathuoc, 1
            // otherwise.
            bool nhaThuoc = callForm.PrinterRunAs == V_PrinterRunAs.Nhathuoc;
            ToolStripMenuItem banLe = AddMenu("mnuBanLe", "Xuất bán lẻ");
            AddItem(banLe, "mnuXuatBanLe", "Phiếu xuất bán lẻ", () => new InvoiceDetailForm(vsManager, login.khoaduoc, login.hoten, login.ngaylv,
                login.thangkt, login.namkt, tenSoYTe, tenBV, login.madv, login.tendv, login.khochan, login.khocp, login.tenkho,
                login.taikhoanlv, login.tenmay, callForm.PrinterRunAs));
            AddItem(banLe, "mnuMoKhoaBanLe", "Mở khóa chứng từ bán lẻ", () => new FrmMoKhoCTXuatBL(vsManager, login.thangkt, login.namkt,
                login.ngaylv, login.taikhoanlv, login.tenmay, login.khocp));
            ToolStripMenuItem baoCao = AddMenu("mnuBaoCao", "Báo cáo");
            AddItem(baoCao, "mnuBKXuatBanLe", "Bảng kê xuất bán lẻ", () => new FrmBKXuatBLe(vsManager, nhaThuoc ? 0 : 1, login.ngaylv,
                login.thangkt, login.namkt, login.madv, login.tendv, login.khocp, tenSoYTe, tenBV));
            AddItem(baoCao, "mnuTKXuatKhamBenh", "Thống kê xuất khám bệnh", () => new FrmTKXuatKhamBenh(vsManager, 0, login.ngaylv,
                login.thangkt, login.namkt, tenSoYTe, tenBV, login.madv, login.tendv, login.khochan, login.khocp,
                login.taikhoanlv, login.tenmay));
            ToolStripMenuItem heThong = AddMenu("mnuHeThong", "Hệ thống");
            AddItem(heThong, "mnuPhanQuyen", "Phân quyền", () => new FrmPhanQuyen(Janus.Windows.Common.VisualStyle.Office2010, login.madv,
                login.khocp, 1, "PRINTER"));
        }

        ToolStripMenuItem AddMenu(string name, string text)
        {
            // The Name, not the caption, is the key the rights screen uses for this menu.
            ToolStripMenuItem top = new ToolStripMenuItem(text) { Name = name };
            mnuMedicine.Items.Add(top);
            return top;
        }

        static void AddItem(ToolStripMenuItem top, string name, string text, Func<Form> create)
        {
            // The click looks up the hosting form through the menu strip that owns the top item,
            // which is FrmMain. It then calls create() again, so every click builds a new child.
            top.DropDownItems.Add(new ToolStripMenuItem(text, null, (s, e) => Open(top.Owner.FindForm(), create())) { Name = name });
        }

        static void Open(Form parent, Form child)
        {
            // MdiParent is set before Show, so the child opens inside the main window rather than
            // as a separate window.
            child.MdiParent = parent;
            child.WindowState = FormWindowState.Maximized;
            child.Show();
        }
    }
}
