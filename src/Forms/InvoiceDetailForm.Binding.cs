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
        /// Bindingding du lieu
        /// </summary>
        private void binding()
        {
            this.BindingContext[detailGrid.DataSource].Position = iRow;
            this.txtSoHD.DataBindings.Clear();
            this.cboNgay.DataBindings.Clear();
            this.txtMaKH.DataBindings.Clear();
            this.txtHoTenBN.DataBindings.Clear();
            this.txtHoTenBS.DataBindings.Clear();
            this.diagnosisResultBox.DataBindings.Clear();
            this.genderCombo.DataBindings.Clear();
            this.ageBox.DataBindings.Clear();
            this.ageUnitCombo.DataBindings.Clear();
            this.cboNgaySinh.DataBindings.Clear();
            this.txtDiaChi.DataBindings.Clear();
            this.ingayhd.DataBindings.Clear();
            this.txtLoaiToa.DataBindings.Clear();
            this.txtTenLoaiToa.DataBindings.Clear();
            this.numSoNgayUong.DataBindings.Clear();
            this.txtSoHD.DataBindings.Add("Text", detailGrid.DataSource, "sohd");
            this.cboNgay.DataBindings.Add("Value", detailGrid.DataSource, "ngayhd");
            this.txtMaKH.DataBindings.Add("Text", detailGrid.DataSource, "makh");
            this.txtHoTenBN.DataBindings.Add("Text", detailGrid.DataSource, "tenkhbl");
            this.txtHoTenBS.DataBindings.Add("Text", detailGrid.DataSource, "tenbsbl");
            this.diagnosisResultBox.DataBindings.Add("Text", detailGrid.DataSource, "kqcdoan");
            this.genderCombo.DataBindings.Add("value", detailGrid.DataSource, "gioitinh");
            this.genderCombo.DataBindings.Add("Text", detailGrid.DataSource, "tengioitinh");
            this.ageBox.DataBindings.Add("value", detailGrid.DataSource, "tuoibl", true);
            this.cboNgaySinh.DataBindings.Add("value", detailGrid.DataSource, "ngaysinhbl", true);
            this.txtDiaChi.DataBindings.Add("Text", detailGrid.DataSource, "diachibl");
            this.ingayhd.DataBindings.Add("value", detailGrid.DataSource, "ingayhd", true);
            this.txtLoaiToa.DataBindings.Add("Text", detailGrid.DataSource, "kho");
            this.txtTenLoaiToa.DataBindings.Add("Text", detailGrid.DataSource, "tenkho");
            this.numSoNgayUong.DataBindings.Add("Value", detailGrid.DataSource, "ngayuong", true);

        }


        /// <summary>
        /// Xu ly tu dong nhay den control tiep theo
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void controlKeypress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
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
