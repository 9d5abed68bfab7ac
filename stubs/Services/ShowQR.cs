// Stand-in for the VietinBank QR payment service (OTH.PAY.ViettinBank.QRCode, another program: the bank
// integration is not available): the QR data is built from the invoice number and amount, no bank is
// called, and the customer screen is a plain window.
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using OTH.Common;
using OTH.Entity.current;
using OTH.Entity.HosFees;

namespace OTH.PAY.ViettinBank.QRCode
{
    public static class ShowQR
    {
        /// <summary>The customer-screen window last shown (one window, reused).</summary>
        public static Form LastScreen { get; private set; }

        /// <summary>
        /// The payment lines: one pshdxn per detail row that has an item (rows marked removed,
        /// trangthai 2, are left out); null when there is no table.
        /// </summary>
        public static List<pshdxn> createPshdxnPay(DataTable detail)
        {
            if (detail == null)
                return null;
            List<pshdxn> lines = new List<pshdxn>();
            foreach (DataRow row in detail.Rows)
            {
                if (row.RowState == DataRowState.Deleted)
                    continue;
                if (detail.Columns.Contains("trangthai") && row["trangthai"].toVString() == "2")
                    continue;
                pshdxn line = row.createEntityFromRow<pshdxn>();
                if (line.mahh.IsNotEmpty())
                    lines.Add(line);
            }
            return lines;
        }

        /// <summary>
        /// Fills the QR payloads of qrPay from the invoice numbers and qrPay.settlementAmount:
        /// "&lt;scheme&gt;|&lt;invoice numbers&gt;|&lt;amount&gt;".
        /// </summary>
        public static void Map_qrData_to_QRPay(QRPay qrPay, object arg1, object arg2, List<chungtu> chungtus, List<pshdxn> pshdxns,
            string taiKhoan, decimal soLan, string diemThu, string arg8, bool arg9)
        {
            string soHD = InvoiceNumbers(chungtus, pshdxns);
            string amount = qrPay.settlementAmount.ToString("0", CultureInfo.InvariantCulture);
            qrPay.qrData = "VIETINBANK|" + soHD + "|" + amount;
            qrPay.qrDataVietQR = "VIETQR|" + soHD + "|" + amount;
            qrPay.qrDataVietin = "VIETIN|" + soHD + "|" + amount;
            qrPay.qrDataMomo = "MOMO|" + soHD + "|" + amount;
            qrPay.qrUserFeeMomo = "0";
            qrPay.txnId = soHD + "-" + soLan.ToString("0", CultureInfo.InvariantCulture);
            qrPay.IdKhambenh = qrPay.Makb;
        }

        /// <summary>Builds the QR of the payment and shows it (invoice, customer, amount, QR data) in the customer-screen window.</summary>
        public static void ShowOnSecondScreenByQRPay(QRPay qrPay, object arg1, object arg2, List<chungtu> chungtus, List<pshdxn> pshdxns,
            string taiKhoan, decimal soLan, string diemThu, string arg8, bool arg9)
        {
            Map_qrData_to_QRPay(qrPay, arg1, arg2, chungtus, pshdxns, taiKhoan, soLan, diemThu, arg8, arg9);
            if (LastScreen == null || LastScreen.IsDisposed)
            {
                LastScreen = new Form { Name = "FrmQRPay", Text = "Thanh toán QR", Size = new Size(420, 260), ShowInTaskbar = false };
                LastScreen.Controls.Add(new Label { Name = "lblQRPay", Dock = DockStyle.Fill, Font = new Font(FontFamily.GenericSansSerif, 11f) });
            }
            LastScreen.Controls["lblQRPay"].Text =
                "Số hóa đơn: " + InvoiceNumbers(chungtus, pshdxns) + "\n"
                + "Khách hàng: " + qrPay.Hoten + "\n"
                + "Số tiền: " + qrPay.settlementAmount.ToString("#,##0", CultureInfo.InvariantCulture) + "\n"
                + qrPay.settlementAmountBangChu + "\n"
                + "QR: " + qrPay.qrData;
            if (!LastScreen.Visible)
                LastScreen.Show();
        }

        private static string InvoiceNumbers(List<chungtu> chungtus, List<pshdxn> pshdxns)
        {
            IEnumerable<string> numbers = chungtus != null
                ? chungtus.Select(c => c.sohd)
                : (pshdxns ?? new List<pshdxn>()).Select(p => p.sohd);
            return string.Join(",", numbers.Where(n => n.IsNotEmpty()).Distinct());
        }
    }
}
