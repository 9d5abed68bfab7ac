/*
 * An XtraReport with only its Name and DisplayName set; no bands or controls are defined in this
 * code.
 */
using DevExpress.XtraReports.UI;

namespace HosPrinter.BangKe.XtraReports
{
    /// <summary>User-designable drugstore receipt (template sdmauphieuthu=3).</summary>
    public class XtraPhieuThuNhaThuoc_TuIn : XtraReport
    {
        public XtraPhieuThuNhaThuoc_TuIn()
        {
            Name = "XtraPhieuThuNhaThuoc_TuIn";
            DisplayName = "Phiếu thu tự thiết kế";
        }
    }
}
