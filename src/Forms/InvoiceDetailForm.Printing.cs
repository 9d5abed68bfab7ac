/*
 * Builds and prints the retail sales receipt and the dispensing forms for the invoice shown on
 * this form. The receipt button copies the detail grid's rows, splits them into utility-goods and
 * retail rows when the site flag asks for it, and sends each set through InPhieuThu. InPhieuThu
 * merges rows by item code and price, works out the totals and the amounts in words, fills the
 * shared XtraRPT.Xtra report's parameters and opens a print preview. After printing, the invoice
 * is marked as printed, both in storage and in the list grid. InBCChitietC21 sends the C21 sheet
 * to the printer and opens Mẫu 7 forms for narcotic (N) and psychotropic (HT) rows.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using CrystalDecisions.Shared;
using Janus.Windows.GridEX;
using Janus.Windows.GridEX.EditControls;
using OTH;
using OTH.Adapter.Common;
using OTH.Common;
using OTH.Entity.HosFees;
using OTH.Model;
using OTH.XForms;
using OTH.PAY.ViettinBank.QRCode;
using OTH.ClsPostgres;

namespace HosPrinter.BangKe.Forms
{
    public partial class InvoiceDetailForm : Form
    {
        /// <summary>
        /// Prints the receipt or receipts for the current invoice, then marks it as printed. The
        /// invoice is written to storage only when the list grid does not already show dain as "1".
        /// The grid cell is set to 1 in every case, so printing again skips the stored write.
        /// </summary>
        private void btnInCustom_Click(object sender, EventArgs e)
        {
            if (HisPrivateCode.MabvIsKhoTienIch)
            {
                // ToTable on the grid source's DefaultView copies only the rows that the view's
                // current filter and sort let through. Later filtering and the column that
                // InPhieuThu adds then change this copy and not the grid's table.
                DataTable dtTotal = ((DataTable)dgChiTiet.DataSource).DefaultView.ToTable();
                var dataView = dtTotal.DefaultView;
                // Utility-goods rows get their own receipt and report layout. That receipt is
                // printed only when at least one such row exists.
                dataView.RowFilter = "tienich = 1";

                DataTable dtTienich = dataView.ToTable();
                if (dtTienich.Rows.Count > 0)
                {
                    InPhieuThu(dtTienich, "Printer_XuatBanLe_PhieuThu_TienIch", "Xuất bán lẻ hàng tiện ích");
                }

                // The same DefaultView object is used again, and setting RowFilter replaces the
                // "tienich = 1" filter.
                dataView = dtTotal.DefaultView;
                dataView.RowFilter = "tienich = 0";

                DataTable dtBanLe = dataView.ToTable();
                // The retail receipt is always requested. If no rows match, InPhieuThu shows a "no
                // data" message and prints nothing.
                InPhieuThu(dtBanLe, "Printer_XuatBanLe_PhieuThu", "Xuất bán lẻ");

                if (dgDs.GetValue("dain")?.ToString() != "1")
                {
                    UpdateDain(txtSoHD.Text, 1);
                }
                dgDs.GetRow().Cells["dain"].Value = 1;
                dgDs.UpdateData();

                // Moves focus to the Add button so that the next invoice can be started.
                ctrlbtn.btnThem.Select();
            }
            else
            {
                // Without the site flag, all rows go onto one retail receipt.
                DataTable dtThuocTam = ((DataTable)dgChiTiet.DataSource).DefaultView.ToTable();

                InPhieuThu(dtThuocTam, "Printer_XuatBanLe_PhieuThu", "Xuất bán lẻ");

                if (dgDs.GetValue("dain")?.ToString() != "1")
                {
                    UpdateDain(txtSoHD.Text, 1);
                }

                dgDs.GetRow().Cells["dain"].Value = 1;
                dgDs.UpdateData();

                ctrlbtn.btnThem.Select();
            }
        }

        /// <summary>
        /// Prints one receipt from the rows in dtThuocTam through the named report. The merged copy
        /// built first is used only to test for no data and to total the amounts. The report itself
        /// is bound to dtThuocTam, which gains a tenhh_hamluong column when it lacks one.
        /// </summary>
        private void InPhieuThu(DataTable dtThuocTam, string xTraReportName, string xTraReportTitle)
        {
            #region gộp danh sách thuốc
            // Set to 1 when the current source row matched an existing merged row, and reset for
            // each source row.
            int blnMangCoThuoc;

            DataTable dtThuocTam0 = new DataTable();
            dtThuocTam0.Columns.Add("mahh", Type.GetType("System.String"));
            dtThuocTam0.Columns.Add("tenhh", Type.GetType("System.String"));
            dtThuocTam0.Columns.Add("dvt", Type.GetType("System.String"));
            dtThuocTam0.Columns.Add("giaban", Type.GetType("System.Decimal"));
            dtThuocTam0.Columns.Add("soluong", Type.GetType("System.Decimal"));
            dtThuocTam0.Columns.Add("thanhtien", Type.GetType("System.Decimal"));
            dtThuocTam0.Columns.Add("thanhtientang", Type.GetType("System.Decimal"));
            dtThuocTam0.Columns.Add("hamluong", Type.GetType("System.String"));
            dtThuocTam0.AcceptChanges();

            // Merges rows whose mahh is equal once trimmed and upper-cased and whose giaban is
            // equal, adding up quantity and both amounts. For example, two rows for " ab1 " and
            // "AB1" at price 10000 with quantities 2 and 3 become one row with quantity 5. The
            // same code at a different price stays as its own row.
            foreach (DataRow dr in dtThuocTam.Rows)
            {
                blnMangCoThuoc = 0;
                if (dtThuocTam0.Rows.Count == 0)
                {
                    dtThuocTam0.Rows.Add(new object[] {
                        dr["mahh"], dr["tenhh"],dr["dvt"],dr["giaban"],
                        dr["soluong"],dr["thanhtien"],dr["thanhtientang"],dr["hamluong"]
                    });
                    dtThuocTam0.AcceptChanges();
                }
                else
                {
                    // Checks every merged row. Because the keys are kept unique, at most one row
                    // matches.
                    foreach (DataRow newdr in dtThuocTam0.Rows)
                    {
                        if (newdr["mahh"].ToString().ToUpper().Trim() == dr["mahh"].ToString().ToUpper().Trim() &&
                            newdr["giaban"].Equals(dr["giaban"]))
                        {
                            blnMangCoThuoc = 1;
                            // Sums are taken as double and stored back into the decimal columns.
                            newdr["soluong"] = Convert.ToDouble(newdr["soluong"]) + Convert.ToDouble(dr["soluong"]);
                            newdr["thanhtien"] = Convert.ToDouble(newdr["thanhtien"]) + Convert.ToDouble(dr["thanhtien"]);
                            newdr["thanhtientang"] = Convert.ToDouble(newdr["thanhtientang"]) + Convert.ToDouble(dr["thanhtientang"]);
                            dtThuocTam0.AcceptChanges();
                        }
                    }

                    if (blnMangCoThuoc == 0)
                    {
                        dtThuocTam0.Rows.Add(new object[] {
                            dr["mahh"], dr["tenhh"],dr["dvt"],dr["giaban"],
                            dr["soluong"],dr["thanhtien"],dr["thanhtientang"],dr["hamluong"]
                        });
                        dtThuocTam0.AcceptChanges();
                    }
                }
            }
            #endregion

            // An empty input table, or one with no rows, ends here with a message and no preview.
            if (dtThuocTam0.Rows.Count == 0)
            {
                MsgBoxAdv.Information("Không có dữ liệu");
            }
            else
            {
                // Convert.ToInt32 rounds the decimal sum to the nearest whole number, with halves
                // going to the even value, so 1500.5 becomes 1500. This integer total is what the
                // amount in words spells out.
                int thanhtien1 = Convert.ToInt32(dtThuocTam0.Compute("sum(thanhtien)", ""));
                // Putting "0" in front lets a sum that comes back as DBNull, whose text is empty,
                // read as 0. For example, "0" plus "25000" is "025000", which parses to 25000.
                decimal thanhtiencpc = Convert.ToDecimal("0"+dtThuocTam0.Compute("sum(thanhtientang)", "")?.ToString());

                string strTuNgay = cboNgay.Value.toLibraryAppTextNgay();
                string tienchu = thanhtien1.toDecimal().ToStringNumberVN();
                string tienchubh = thanhtiencpc.ToStringNumberVN();
                // Resets the shared report object before the data source and parameters are set
                // for this print.
                XtraRPT.Xtra.SetNew();
                // Adds a computed column that joins the name and strength, such as "tenhh
                // (hamluong)", to the table that is printed.
                if (dtThuocTam.IsNotNull()
                    && dtThuocTam.Columns.Contains("tenhh_hamluong").IsFasle())
                    dtThuocTam.Columns.Add("tenhh_hamluong", typeof(string), "[tenhh]+' ('+[hamluong]+')'");

                XtraRPT.Xtra.SetDataSource(dtThuocTam);
                XtraRPT.Xtra.SetPara("soyte", strTenSoYTe.ToUpper());
                XtraRPT.Xtra.SetPara("tenbv", strTenBV.ToUpper());
                XtraRPT.Xtra.SetPara("donvi", strTendvCP);
                XtraRPT.Xtra.SetPara("dienthoai", "Điện thoại: " + HOSSytem.GetThamSo("dienthoai"));

                XtraRPT.Xtra.SetPara("title", "PHIẾU THU");
                // For one configured mabvbh value, the title is overwritten with the
                // retail-receipt title.
                if (HOSSytem.GetThamSo("mabvbh") == "92017")
                    XtraRPT.Xtra.SetPara("title", "PHIẾU THU BÁN LẺ");

                XtraRPT.Xtra.SetPara("makb", "Số ID: " + txtMaKH.Text);
                XtraRPT.Xtra.SetPara("mabn", "Mã BN: " + "");
                XtraRPT.Xtra.SetPara("soct", "Số HĐ: " + txtSoHD.Text);

                XtraRPT.Xtra.SetPara("hotenbn", "Họ tên bệnh nhân: " + txtHoTenBN.Text.Trim().ToUpper());
                // The age-unit text is added after the number unless the unit value is "1". For
                // example, age 6 with unit value "2" prints "Tuổi: 6" followed by that unit's
                // display text.
                XtraRPT.Xtra.SetPara("tuoi", "Tuổi: " + numTuoi.Value.ToString() + (mcboDVTuoi.Value?.ToString() != "1" ? mcboDVTuoi.Text : ""));
                XtraRPT.Xtra.SetPara("gioitinh", "Giới tính: " + mcboGT.Text);

                XtraRPT.Xtra.SetPara("diachi", "Địa chỉ: " + txtDiaChi.Text);
                XtraRPT.Xtra.SetPara("bacsi", "Bán theo toa bác sĩ: " + txtHoTenBS.Text);

                XtraRPT.Xtra.SetPara("chandoan", "Chẩn đoán: " + txtKQCDoan.Text);

                // tongtienchu gives the charged total (thanhtien, the amount of the receipt's QR
                // code); the total with the retail markup has its own parameter.
                XtraRPT.Xtra.SetPara("tongtienchu", "Tiền ghi bằng chữ: " + tienchu);
                XtraRPT.Xtra.SetPara("tongtienchubh", "Tiền ghi bằng chữ: " + tienchubh);

                XtraRPT.Xtra.SetPara("ngaythang", strTuNgay);
                XtraRPT.Xtra.SetPara("nguoilap", strFullName);
                XtraRPT.Xtra.SetPara("nguoimua", "");

                XtraRPT.Xtra.SetPara("ngayin", "Ngày giờ in : " + ClsCommon.TextNgayDMYHMS(CmdPgSQL.DATESYS));
                // All QR parameters are first set to empty, so the report has every parameter it
                // expects even when QR is off, when createQRPayInfo returns null, or when it
                // throws.
                XtraRPT.Xtra.SetPara("qrData", "");
                XtraRPT.Xtra.SetPara("qrDataVietQR", "");
                XtraRPT.Xtra.SetPara("qrUserFeeMomo", "");
                XtraRPT.Xtra.SetPara("qrDataMomo", "");
                XtraRPT.Xtra.SetPara("qrDataVietin", "");
                XtraRPT.Xtra.SetPara("txnId", "");
                XtraRPT.Xtra.SetPara("IdKhambenh", "");

                XtraRPT.Xtra.SetNewFieldList();
                XtraRPT.Xtra.SetFieldList("soyte", "Tên sở y tế");
                XtraRPT.Xtra.SetFieldList("tenbv", "Tên bệnh viện");
                XtraRPT.Xtra.SetFieldList("donvi", "Tên đơn vị");
                XtraRPT.Xtra.SetFieldList("datesys", "Ngày giờ hệ thống");

                try
                {
                    // Any error while building the QR data is only shown to the user. The preview
                    // below still opens, using the empty QR values.
                    if (IsUseQRCode)
                    {
                        QRPay qRPay = createQRPayInfo(true);
                        if (qRPay.IsNotNull())
                        {
                            XtraRPT.Xtra.SetPara("qrData", qRPay.qrData);
                            XtraRPT.Xtra.SetPara("qrDataVietQR", qRPay.qrDataVietQR);
                            XtraRPT.Xtra.SetPara("qrUserFeeMomo", qRPay.qrUserFeeMomo);
                            XtraRPT.Xtra.SetPara("qrDataMomo", qRPay.qrDataMomo);
                            XtraRPT.Xtra.SetPara("qrDataVietin", qRPay.qrDataVietin);
                            XtraRPT.Xtra.SetPara("txnId", qRPay.txnId);
                            XtraRPT.Xtra.SetPara("IdKhambenh", qRPay.IdKhambenh);
                        }
                    }
                }
                catch (Exception ex)
                {
                    XMsgBox.Error("Lỗi thao tác sinh QRCode phiếu thu", ex);
                }

                // Opens the preview with the chosen report name and title, passing this form as
                // the owner.
                XtraRPT.Xtra.PrintPreview(xTraReportName, xTraReportTitle, "Printer", strUserName, this);
            }
        }

        /// <summary>
        /// Prints the C21 dispensing sheet for every row straight to the printer. It then opens, as
        /// MDI child previews, a Mẫu 7 form for the rows with MALOAI 'N' and another for the rows
        /// with 'HT', each only when such rows exist.
        /// </summary>
        private void InBCChitietC21(DataTable dtDL, string reportTitle)
        {
            string tendiachi = "(" + txtDiaChi.Text.Trim() + ")";
            #region C21
            // Goes through DefaultView, so any RowFilter already set on dtDL by the caller limits
            // which rows are printed.
            if (dtDL.DefaultView.ToTable().Rows.Count > 0)
            {
                fPrintC21 = new Reports.FrmPrintReport(strThang, strNam, "xkp", "", "", strTendvCP);
                fPrintC21.ShowPrintC21(strTenSoYTe, strTenBV, "xkp", txtSoHD.Text, tendiachi, txtKQCDoan.Text.Trim(), strTenKhoCP, ClsCommon.TextNgay(cboNgay.Value), txtHoTenBN.Text, reportTitle, dtDL.DefaultView.ToTable());
                fPrintC21.MdiParent = MdiParent;
                fPrintC21.strSoHD = txtSoHD.Text;
                // One copy, collated, and page range 0 to 0, which Crystal Reports treats as all
                // pages. The form is disposed right after printing.
                fPrintC21.rptXuatKhoLe.PrintToPrinter(1, true, 0, 0);
                fPrintC21.Dispose();
            }
            #endregion

            #region Mau so 7
            // This filter and the later 'HT' filter are set on dtDL's own DefaultView. The
            // caller's table is still filtered to 'HT' when the method returns.
            dtDL.DefaultView.RowFilter = " MALOAI = 'N' ";
            DataTable dtNghien = dtDL.DefaultView.ToTable();

            //Mau 7 phieu thuoc nghien
            if (dtNghien.Rows.Count > 0)
            {
                // The form is kept in a field and shown without waiting, so the preview stays open
                // after this method returns.
                fPrintMauSo7Nghien = new Reports.FrmPrintReport(strThang, strNam, "mauso7", "", "", "");
                fPrintMauSo7Nghien.objRptXuatThuocNghienMau7.SetDataSource(dtNghien);
                fPrintMauSo7Nghien.objRptXuatThuocNghienMau7.SetParameterValue("tenbaocao", "PHIẾU XUẤT KHO THUỐC GÂY NGHIỆN");
                fPrintMauSo7Nghien.objRptXuatThuocNghienMau7.SetParameterValue("soyte", HOSSytem.GetThamSo("tensyt"));
                fPrintMauSo7Nghien.objRptXuatThuocNghienMau7.SetParameterValue("tenbv", HOSSytem.GetThamSo("tenbv"));
                fPrintMauSo7Nghien.objRptXuatThuocNghienMau7.SetParameterValue("donvi", "ĐƠN VỊ : " + strTendvCP);
                fPrintMauSo7Nghien.objRptXuatThuocNghienMau7.SetParameterValue("coso", txtHoTenBN.Text);
                fPrintMauSo7Nghien.objRptXuatThuocNghienMau7.SetParameterValue("diachi", txtDiaChi.Text);
                fPrintMauSo7Nghien.objRptXuatThuocNghienMau7.SetParameterValue("tieudeduoi", "");
                fPrintMauSo7Nghien.objRptXuatThuocNghienMau7.SetParameterValue("ngaythang", cboNgay.Value.toLibraryAppTextNgay());
                fPrintMauSo7Nghien.objRptXuatThuocNghienMau7.SetParameterValue("sophieu", "Số HĐ : " + txtSoHD.Text);
                fPrintMauSo7Nghien.objRptXuatThuocNghienMau7.SetParameterValue("ngayin", "Ngày giờ in : " + ClsCommon.TextNgayDMYHMS(CmdPgSQL.DATESYS) + ". Kho cấp phát : " + strTenKhoCP);
                fPrintMauSo7Nghien.Text = "Phiếu xuất kho thuốc Nghiện";
                fPrintMauSo7Nghien.MdiParent = MdiParent;
                fPrintMauSo7Nghien.Show();
                fPrintMauSo7Nghien.strSoHD = txtSoHD.Text;
                // The status window and the busy cursor are reset only when an N or HT form is
                // opened.
                StatusWindow.Close();
                Cursor = Cursors.Default;
            }
            //Mau 7 phieu thuoc HT
            dtDL.DefaultView.RowFilter = " MALOAI = 'HT' ";
            DataTable dtHuongTT = dtDL.DefaultView.ToTable();

            if (dtHuongTT.Rows.Count > 0)
            {
                // Uses the same Mẫu 7 report as the narcotic form, with a different title and the
                // HT rows.
                fPrintMauSo7HuongTT = new Reports.FrmPrintReport(strThang, strNam, "mauso7", "", "", "");
                fPrintMauSo7HuongTT.objRptXuatThuocNghienMau7.SetDataSource(dtHuongTT);
                fPrintMauSo7HuongTT.objRptXuatThuocNghienMau7.SetParameterValue("tenbaocao", "PHIẾU XUẤT KHO THUỐC HƯỚNG TÂM THẦN (TIỀN CHẤT)");
                fPrintMauSo7HuongTT.objRptXuatThuocNghienMau7.SetParameterValue("soyte", HOSSytem.GetThamSo("tensyt"));
                fPrintMauSo7HuongTT.objRptXuatThuocNghienMau7.SetParameterValue("tenbv", HOSSytem.GetThamSo("tenbv"));
                fPrintMauSo7HuongTT.objRptXuatThuocNghienMau7.SetParameterValue("donvi", "ĐƠN VỊ : " + strTendvCP);
                fPrintMauSo7HuongTT.objRptXuatThuocNghienMau7.SetParameterValue("coso", txtHoTenBN.Text);
                fPrintMauSo7HuongTT.objRptXuatThuocNghienMau7.SetParameterValue("diachi", txtDiaChi.Text);
                fPrintMauSo7HuongTT.objRptXuatThuocNghienMau7.SetParameterValue("tieudeduoi", "");
                fPrintMauSo7HuongTT.objRptXuatThuocNghienMau7.SetParameterValue("ngaythang", cboNgay.Value.toLibraryAppTextNgay());
                fPrintMauSo7HuongTT.objRptXuatThuocNghienMau7.SetParameterValue("sophieu", "Số HĐ : " + txtSoHD.Text);
                fPrintMauSo7HuongTT.objRptXuatThuocNghienMau7.SetParameterValue("ngayin", "Ngày giờ in : " + ClsCommon.TextNgayDMYHMS(CmdPgSQL.DATESYS) + ". Kho cấp phát : " + strTenKhoCP);
                fPrintMauSo7HuongTT.Text = "Phiếu xuất kho thuốc HT";
                fPrintMauSo7HuongTT.MdiParent = MdiParent;
                fPrintMauSo7HuongTT.strSoHD = txtSoHD.Text;
                fPrintMauSo7HuongTT.Show();

                StatusWindow.Close();
                Cursor = Cursors.Default;
            }
            #endregion
        }

        /// <summary>
        /// Disposes the components container, which holds the designer-created components, when
        /// called from Dispose rather than from the finalizer, then lets the base Form release its
        /// own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
