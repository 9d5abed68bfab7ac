// Stand-in for the fees / e-invoice module (OTH.XForms.HosFees, another program that is not available):
// its switch is read from a settings row and its drugstore fees form is a plain window showing what it
// was given.
using System.Drawing;
using System.Windows.Forms;
using OTH.Common;
using OTH.Entity.Common;
using OTH.Model;

namespace OTH.XForms.HosFees
{
    public static class callForm
    {
        /// <summary>The window last opened by ShowFormVPNhaThuoc.</summary>
        public static Form LastShownForm { get; private set; }

        /// <summary>The hospital issues VNPT e-invoices: settings row "MabvIsUsedHddtVnpt" ("1"/"true").</summary>
        public static bool MabvIsUsedHddtVnpt
        {
            get { return HOSSytem.GetThamSo("MabvIsUsedHddtVnpt").toBool(); }
        }

        /// <summary>
        /// Opens the drugstore fees window for the invoice, customer and patient, as an MDI child of
        /// login.parentForm when that is an MDI container.
        /// </summary>
        public static void ShowFormVPNhaThuoc(ELogin login, string soHD, string maKH, string maBN)
        {
            Form form = new Form { Name = "FrmVPNhaThuoc", Text = "Viện phí nhà thuốc - " + soHD, Size = new Size(420, 220) };
            form.Controls.Add(new Label
            {
                Name = "lblThongTin",
                Dock = DockStyle.Fill,
                Text = "Số hóa đơn: " + soHD + "\nMã khách hàng: " + maKH + "\nMã bệnh nhân: " + maBN
                     + "\nTài khoản: " + (login == null ? "" : login.taikhoanlv)
            });
            if (login != null && login.parentForm != null && login.parentForm.IsMdiContainer)
                form.MdiParent = login.parentForm;
            LastShownForm = form;
            form.Show();
        }
    }
}
