using System;

namespace OTH.Entity.HosPrinter.Reports
{
    /// <summary>
    /// One row of the outpatient product summary (kê toa tổng hợp); the property names are
    /// the column aliases of TKXuatKhoAdapter.SP_XuatKhamBenh.
    /// </summary>
    public class ketoatonghop
    {
        public string diengiai { get; set; }
        public decimal? dongia { get; set; }
        public string dvt { get; set; }
        public string kho { get; set; }
        public string khoql { get; set; }
        public string loaixn { get; set; }
        public string mabn { get; set; }
        public string mahh { get; set; }
        public string makh { get; set; }
        public DateTime? ngayhd { get; set; }
        public decimal? slbhyt { get; set; }
        public decimal? slmienphi { get; set; }
        public decimal? slthuphi { get; set; }
        public decimal? sltongcong { get; set; }
        public decimal? sltreem { get; set; }
        public string sohd { get; set; }
        public string tenhh { get; set; }
        public string tenkhoql { get; set; }
        public string tennhom { get; set; }
        /// <summary>
        /// thanhtienhd is a separate column and is not computed here from the tt* values.
        /// </summary>
        public decimal? thanhtienhd { get; set; }
        public int? tienich { get; set; }
        public decimal? ttbhyt { get; set; }
        public decimal? ttmienphi { get; set; }
        public decimal? ttthuphi { get; set; }
        public decimal? tttongcong { get; set; }
        public decimal? tttreem { get; set; }
    }
}
