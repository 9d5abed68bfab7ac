using System;
using System.Windows.Forms;

namespace OTH.Entity.Common
{
    /// <summary>
    /// The current login: account, machine, unit, store (and its parent store), their names,
    /// working date and accounting month; parentForm owns the windows opened with it.
    /// </summary>
    public class ELogin
    {
        public string taikhoanlv { get; set; }
        public Form parentForm { get; set; }
        public string tenmay { get; set; }
        public string madv { get; set; }
        public string khocp { get; set; }
        public string khochan { get; set; }
        public string khoaduoc { get; set; }
        public string hoten { get; set; }
        public string tendv { get; set; }
        public string tenkho { get; set; }
        public DateTime ngaylv { get; set; }
        public string thangkt { get; set; }
        public string namkt { get; set; }
    }
}
