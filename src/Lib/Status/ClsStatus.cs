/*
 * Shows a borderless, topmost "please wait" window while long work runs on the UI thread. The
 * window appears and is painted inside the constructor, because the caller blocks right
 * afterwards. The caller must call Close when the work ends. LoaiBaoCao selects the message text.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Status
{
    /// <summary>
    /// Kind of work the wait window announces.
    /// </summary>
    public enum LoaiBaoCao
    {
        BaoCao,
        tkxuat_hd,
        tkxuat_sp,
        InVaCho
    }

    /// <summary>
    /// A small modeless "please wait" window: shown when constructed, closed by Close().
    /// </summary>
    public class ClsStatus
    {
        private Form window;

        public ClsStatus()
            : this("Đang xử lý, vui lòng chờ...")
        {
        }

        /// <summary>
        /// The text comes from GetText; a value it does not list gets the generic message.
        /// </summary>
        public ClsStatus(LoaiBaoCao loai)
            : this(GetText(loai))
        {
        }

        private ClsStatus(string text)
        {
            window = new WaitForm(text);
            // Shown modeless, so the constructor returns and the caller goes on with its work
            // while the window stays up.
            window.Show();
            window.Refresh();
            // Under Mono the window is mapped and painted only when messages are processed.
            Application.DoEvents();
        }

        /// <summary>
        /// Closes the window; safe to call more than once.
        /// </summary>
        public void Close()
        {
            if (window != null)
            {
                window.Close();
                window.Dispose();
                window = null;
            }
        }

        private static string GetText(LoaiBaoCao loai)
        {
            switch (loai)
            {
                case LoaiBaoCao.BaoCao:
                    return "Đang lập báo cáo, vui lòng chờ...";
                case LoaiBaoCao.tkxuat_hd:
                    return "Đang lập thống kê xuất theo hóa đơn, vui lòng chờ...";
                case LoaiBaoCao.tkxuat_sp:
                    return "Đang lập thống kê xuất theo sản phẩm, vui lòng chờ...";
                case LoaiBaoCao.InVaCho:
                    return "Đang in, vui lòng chờ...";
                default:
                    return "Đang xử lý, vui lòng chờ...";
            }
        }

        private class WaitForm : Form
        {
            public WaitForm(string text)
            {
                FormBorderStyle = FormBorderStyle.None;
                ShowInTaskbar = false;
                // TopMost keeps the window above the form that is doing the work.
                TopMost = true;
                StartPosition = FormStartPosition.CenterScreen;
                Size = new Size(460, 70);
                BackColor = SystemColors.Info;
                // The wait cursor applies only while the pointer is over this window.
                Cursor = Cursors.WaitCursor;
                Label label = new Label();
                label.Dock = DockStyle.Fill;
                label.BorderStyle = BorderStyle.FixedSingle;
                label.TextAlign = ContentAlignment.MiddleCenter;
                // Uses the form's font family at 10 points, bold.
                label.Font = new Font(Font.FontFamily, 10f, FontStyle.Bold);
                label.Text = text;
                Controls.Add(label);
            }

            protected override bool ShowWithoutActivation
            {
                // The window opens without taking activation, so the form that is working keeps
                // focus.
                get { return true; }
            }
        }
    }
}
