using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace OTH.Common
{
    /// <summary>
    /// Message boxes whose text may hold bold markup (&lt;b&gt;…&lt;/b&gt; from ToHTMLBold); the markup is
    /// dropped for the plain MessageBox.
    /// </summary>
    public static class XMsgBox
    {
        public static void Warn(string message, IWin32Window owner)
        {
            MsgBoxAdv.Show(StripTags(message), "Cảnh báo", MessageBoxButtons.OK, MessageBoxIcon.Warning, owner);
        }

        public static void Error(string message, Exception ex, IWin32Window owner = null)
        {
            MsgBoxAdv.Show(MsgBoxAdv.WithException(StripTags(message), ex), "Lỗi",
                MessageBoxButtons.OK, MessageBoxIcon.Error, owner);
        }

        private static string StripTags(string message)
        {
            return message == null ? "" : Regex.Replace(message, "</?b>", "", RegexOptions.IgnoreCase);
        }
    }
}
