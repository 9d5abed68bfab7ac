using DevExpress.XtraReports.UI;

namespace HosPrinter.BangKe.XtraReports
{
    /// <summary>Retail receipt for the thermal printer (template sdmauphieuthu=2).</summary>
    public class XtraBanLeInNhiet : XtraReport
    {
        public XtraBanLeInNhiet()
        {
            Name = "XtraBanLeInNhiet";
            DisplayName = "Phiếu in nhiệt";
        }
    }
}
