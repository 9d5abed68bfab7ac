/*
 * Plain row shape with no logic. Every column can be null: strings, or decimal?, DateTime? and
 * long?. Columns such as xoa, dain and loaitoa are decimal? rather than bool, so code that tests
 * them must handle null. namkt and thangkt are strings, as are the ELogin fields of the same
 * names, which Program fills as "yyyy" and "MM".
 */
using System;

namespace OTH.Entity.current
{
    /// <summary>Row of current.chungtu (document header).</summary>
    public class chungtu
    {
        public decimal? dain { get; set; }
        public string diachibl { get; set; }
        public decimal? dvttuoibl { get; set; }
        public decimal? gioitinhbl { get; set; }
        public DateTime? giolap { get; set; }
        public string kho { get; set; }
        public string khochan { get; set; }
        public string khole { get; set; }
        public string kqcdoan { get; set; }
        public decimal? loaitoa { get; set; }
        public string loaixn { get; set; }
        public string mabn { get; set; }
        public string madv { get; set; }
        public string makh { get; set; }
        public string namkt { get; set; }
        public DateTime? ngayhd { get; set; }
        public DateTime? ngaysinhbl { get; set; }
        public decimal? ngayuong { get; set; }
        /// <summary>
        /// oid is the only long column; nothing here assigns it.
        /// </summary>
        public long? oid { get; set; }
        public decimal? ptbanle { get; set; }
        public string sohd { get; set; }
        public string taikhoan { get; set; }
        public string tenbsbl { get; set; }
        public string tenkhbl { get; set; }
        public string tenmay { get; set; }
        public string thangkt { get; set; }
        public decimal? thanhtien { get; set; }
        public decimal? tuoibl { get; set; }
        public string userin { get; set; }
        public decimal? xoa { get; set; }
    }
}
