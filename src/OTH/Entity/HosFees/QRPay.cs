/*
 * Plain property bag with no logic. Every member is an auto-property, and all are strings, null
 * until set, except settlementAmount, a decimal that starts at 0.
 */
namespace OTH.Entity.HosFees
{
    /// <summary>Data of a QR bank payment of a retail invoice: customer, amount, QR payloads.</summary>
    public class QRPay
    {
        public string Diachi { get; set; }
        public string Dienthoai { get; set; }
        public string Doituong { get; set; }
        public string Donvi { get; set; }
        public string Gioitinh { get; set; }
        public string Hoten { get; set; }
        public string IdKhambenh { get; set; }
        public string Maba { get; set; }
        public string Mabn { get; set; }
        public string Makb { get; set; }
        public string Ngaysinh { get; set; }
        /// <summary>
        /// The qrData strings are independent of one another and of settlementAmount; nothing here
        /// keeps them consistent.
        /// </summary>
        public string qrData { get; set; }
        public string qrDataMomo { get; set; }
        public string qrDataVietin { get; set; }
        public string qrDataVietQR { get; set; }
        public string qrUserFeeMomo { get; set; }
        public decimal settlementAmount { get; set; }
        public string settlementAmountBangChu { get; set; }
        public string Tuoi { get; set; }
        public string txnId { get; set; }
    }
}
