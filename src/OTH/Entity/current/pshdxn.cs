/*
 * Plain row shape with no logic. Every column is nullable. It shares sohd, loaixn, mabn, makh,
 * namkt, thangkt and tenmay with chungtu, but nothing in this class links a line to its header.
 */
using System;

namespace OTH.Entity.current
{
    /// <summary>Row of current.pshdxn (document line).</summary>
    public class pshdxn
    {
        public string cachuong { get; set; }
        public decimal? dain { get; set; }
        public decimal? giaban { get; set; }
        public decimal? giavat { get; set; }
        public DateTime? giolap { get; set; }
        public string handung { get; set; }
        public string khochan { get; set; }
        public string khole { get; set; }
        public string lieu_dung { get; set; }
        public decimal? loaitoa { get; set; }
        public string loaixn { get; set; }
        public string mabn { get; set; }
        public string madv { get; set; }
        public string mahh { get; set; }
        public string makh { get; set; }
        public string namkt { get; set; }
        public DateTime? ngayhd { get; set; }
        public long? oid { get; set; }
        public decimal? ptbanle { get; set; }
        public string sohd { get; set; }
        public string solo { get; set; }
        public decimal? soluong { get; set; }
        public decimal? stt { get; set; }
        public string taikhoan { get; set; }
        public string tenmay { get; set; }
        public string thangkt { get; set; }
        /// <summary>
        /// thanhtien is stored as given. This class never derives it from soluong and giaban, nor
        /// tienvat from giavat.
        /// </summary>
        public decimal? thanhtien { get; set; }
        public decimal? tienvat { get; set; }
        public string userin { get; set; }
        public string visa { get; set; }
        public decimal? xoa { get; set; }
    }
}
