/*
 * Binds the invoice detail controls to the grid's data source at row iRow, and moves focus from
 * the invoice number box to the date box when Enter is pressed. binding() first points the data
 * source's currency manager at iRow. It then clears every control's bindings and adds them again.
 * Because of this, calling it more than once never stacks bindings.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using Janus.Windows.Common;
using Janus.Windows.EditControls;
using Janus.Windows.GridEX;
using Janus.Windows.UI.CommandBars;
using UICommand = Janus.Windows.UI.CommandBars.UICommand;
using UICommandEventArgs = Janus.Windows.UI.CommandBars.UICommandEventArgs;
using System.Data.OleDb;

namespace HosPrinter.BangKe.Forms
{
    public partial class InvoiceDetailForm : Form
    {
        /// <summary>
        /// Binding du lieu
        /// </summary>
        private void binding()
        {
            // The position is set on the same currency manager the new bindings will use, so every
            // control shows row iRow as soon as it is bound.
            this.BindingContext[dgDs.DataSource].Position = iRow;
            // Clearing first is required: WinForms throws if a second binding is added to a
            // property that is already bound, so a repeated call to binding() would fail without
            // these lines.
            this.txtSoHD.DataBindings.Clear();
            this.cboNgay.DataBindings.Clear();
            this.txtMaKH.DataBindings.Clear();
            this.txtHoTenBN.DataBindings.Clear();
            this.txtHoTenBS.DataBindings.Clear();
            this.txtKQCDoan.DataBindings.Clear();
            this.mcboGT.DataBindings.Clear();
            this.numTuoi.DataBindings.Clear();
            this.mcboDVTuoi.DataBindings.Clear();
            this.cboNgaySinh.DataBindings.Clear();
            this.txtDiaChi.DataBindings.Clear();
            this.ingayhd.DataBindings.Clear();
            this.txtLoaiToa.DataBindings.Clear();
            this.txtTenLoaiToa.DataBindings.Clear();
            this.numSoNgayUong.DataBindings.Clear();
            this.txtSoHD.DataBindings.Add("Text", dgDs.DataSource, "sohd");
            this.cboNgay.DataBindings.Add("Value", dgDs.DataSource, "ngayhd");
            this.txtMaKH.DataBindings.Add("Text", dgDs.DataSource, "makh");
            this.txtHoTenBN.DataBindings.Add("Text", dgDs.DataSource, "tenkhbl");
            this.txtHoTenBS.DataBindings.Add("Text", dgDs.DataSource, "tenbsbl");
            this.txtKQCDoan.DataBindings.Add("Text", dgDs.DataSource, "kqcdoan");
            // mcboGT takes two bindings: its value follows the gender code and its Text follows
            // the gender name.
            this.mcboGT.DataBindings.Add("value", dgDs.DataSource, "gioitinh");
            this.mcboGT.DataBindings.Add("Text", dgDs.DataSource, "tengioitinh");
            // The true argument turns formatting on, so the column value is converted to the
            // control's value type when shown and parsed back when written.
            this.numTuoi.DataBindings.Add("value", dgDs.DataSource, "tuoibl", true);
            this.cboNgaySinh.DataBindings.Add("value", dgDs.DataSource, "ngaysinhbl", true);
            this.txtDiaChi.DataBindings.Add("Text", dgDs.DataSource, "diachibl");
            this.ingayhd.DataBindings.Add("value", dgDs.DataSource, "ingayhd", true);
            this.txtLoaiToa.DataBindings.Add("Text", dgDs.DataSource, "kho");
            this.txtTenLoaiToa.DataBindings.Add("Text", dgDs.DataSource, "tenkho");
            this.numSoNgayUong.DataBindings.Add("Value", dgDs.DataSource, "ngayuong", true);

        }


        /// <summary>
        /// Xu ly tu dong nhay den control tiep theo
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void controlKeypress(object sender, KeyPressEventArgs e)
        {
            // Only Enter is handled, and only from txtSoHD; Enter in any other control falls
            // through with no effect.
            if (e.KeyChar == (char)Keys.Enter)
            {
                if (sender.Equals(txtSoHD))
                {
                    cboNgay.Focus();
                    return;
                }

            }
        }

      
    }
}
