/*
 * Handles every toolbar button of the retail sale invoice form through one click handler that
 * branches on the clicked control's Name. Add and Edit prepare the form and set fStatus. Add also
 * generates strSTT and the invoice number, and Edit snapshots the current detail lines into
 * dtChinh. Save reads fStatus to choose between the insert path and the update path, and the
 * update path compares the edited lines with dtChinh. Cancel rolls the form back to the invoice
 * that was selected. The print buttons fill one of several report layouts chosen by a system
 * parameter and then set the dain flag. Exceptions from any branch end in the catch at the bottom,
 * which closes the status window, resets the cursor and hands the exception to
 * ClsCommon.CatchException.
 */
using Janus.Windows.GridEX;
using OTH;
using ClsPostgres = OTH.ClsPostgres;
using OTH.Adapter.Common;
using OTH.Common;
using OTH.Entity.Common;
using OTH.Model;
using OTH.XForms;
using System;
using System.Data;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;
using Status;
using static OTH.ClsPostgres.CmdPgSQL;
using static OTH.Common.ClsExtensionMethods;
using OTH.XForms.HosPrinter;
using HosPrinter.BangKe.Reports;

namespace HosPrinter.BangKe.Forms
{
    public partial class InvoiceDetailForm : Form
    {
        /// <summary>
        /// One handler serves several buttons. The Name value read from the sender picks the case,
        /// so a button whose name matches no case does nothing. The handler keeps state in form
        /// fields between clicks: Add or Edit must run before Save or Cancel can find fStatus set
        /// to Them or Sua.
        /// </summary>
        private void buttonclick(object sender, EventArgs e)
        {
            try
            {
                // The property is read by reflection, so any control type with a public Name
                // property can be wired here. A sender without one makes GetProperty return null
                // and the chained call throws, which lands in the outer catch.
                switch (sender.GetType().GetProperty("Name").GetValue(sender, null).toStringDef())
                {
                    // Add case: it checks the lock and the working date, clears the inputs, builds
                    // a new invoice number and sets patient defaults. When the form was opened
                    // from a search, it also prefills detail lines from s_dtChiTiet.
                    case "btnThem":
                        // Any result other than "0" from the lock check for this month, year and
                        // working day ends Add before any control or table is touched.
                        if (ClsCommon.CheckLockMonthDay(strThang, strNam, NgayLV) != "0")
                        {
                            return;
                        }
                        {

                            // The system date is read once and reused for both comparisons with
                            // the working date NgayLV below.
                            DateTime Sys = ClsPostgres.CmdPgSQL.DATESYS;
                            // In the Nhathuoc run mode, the pharmacy option
                            // V_XuatBanLe_KhacNgayHeThong decides the outcome. DacBietCanhBao only
                            // warns and lets Add continue. Any other setting warns and stops Add.
                            // In every other run mode, a date mismatch only warns.
                            if (callForm.PrinterRunAs == V_PrinterRunAs.Nhathuoc)
                            {
                                // Both dates go through the same toStringVNDate formatting, and
                                // only their text is compared.
                                if (NgayLV.toStringVNDate() != Sys.toStringVNDate())
                                {
                                    if (OTH.Adapter.Common.HisObj.OptionPrinter.Nhathuoc.V_XuatBanLe_KhacNgayHeThong == OTH.Entity.HosPrinter.V_XuatBanLe_KhacNgayHeThong.DacBietCanhBao)
                                    {
                                        XMsgBox.Warn("Ngày làm việc không trùng với ngày hệ thống.", this);
                                    }
                                    else
                                    {
                                        XMsgBox.Warn("Quản trị hệ thống không cho phép xuất hàng hóa khi ngày làm việc khác ngày hệ thống.\nVui lòng kiểm tra lại.", this);
                                        return;
                                    }
                                }
                            }
                            else
                            {
                                // Day, month and year are compared one by one, so the time of day
                                // plays no part. A mismatch shows a warning, but Add still goes
                                // on.
                                if (!(Sys.Day == NgayLV.Day && Sys.Month == NgayLV.Month && Sys.Year == NgayLV.Year))
                                {
                                    MsgBoxAdv.Warning("Ngày làm việc không trùng với ngày hệ thống.\nAnh (Chị) kết thúc chương trình và mở lại.");
                                }
                            }
                        }
                        // The wait cursor stays on until the reset further down, after the
                        // optional prefill has run.
                        Cursor = Cursors.WaitCursor;
                        controlStatus(true);
                        // Binding to the master list is suspended, so the current invoice row
                        // stops feeding the input controls while they are cleared and refilled for
                        // the new invoice.
                        BindingContext[dgDs.DataSource].SuspendBinding();
                        controlNull();
                        // fStatus is read later by Save to pick the insert path and by Cancel to
                        // decide whether to run the stock refresh statement.
                        fStatus = FormStatus.Them;
                        // The shared detail table is emptied and rebound, so the new invoice
                        // starts with no lines. The same table object is reused, not replaced.
                        dtChiTiet.Clear();
                        dgChiTiet.DataSource = dtChiTiet;
                        // strSTT is kept in a field because Save passes it to ExecuteInsert
                        // together with the invoice number built from it.
                        strSTT = objXKXuatBL.GenerateSoHD().toStringDef();
                        // The invoice number is the machine name, a dot, the sequence left-padded
                        // with zeros to five digits, a slash, the month, and the last two digits
                        // of the year. For example, strTenMay "M1", sequence "27", month "03" and
                        // year "2024" give "M1.00027/0324". A sequence longer than five digits is
                        // not cut. Substring needs strNam to hold at least four characters.
                        txtSoHD.Text = strTenMay + "." + strSTT.PadLeft(5, '0') + "/" + strThang + strNam.Substring(2, 2);
                        iRow = BindingContext[dgDs.DataSource].Position;

                        // Default patient values are set here: age unit 1, gender 1, and a birth
                        // date of January 1 of the current year. That year comes from the local
                        // clock through DateTime.Today, not from the system date read above.
                        mcboDVTuoi.Value = 1;
                        mcboDVTuoi.Text = "Tuổi";
                        cboNgaySinh.Value = new DateTime(DateTime.Today.Year, 1, 1);
                        mcboGT.Value = 1;
                        mcboGT.Text = "Nam";

                        // The customer code is "BL" followed by the invoice number, so with the
                        // example above it becomes "BLM1.00027/0324". It has to be set after
                        // txtSoHD.
                        txtMaKH.Text = "BL" + txtSoHD.Text.Trim();
                        // The invoice date takes the working date, even when that date differs
                        // from the system date and Add was allowed to continue.
                        cboNgay.Value = NgayLV;
                        SetNullInput();
                        ButtonStatusDetail(FormStatus.ThemCT);
                        //Đông y và tây dược

                        strDongvaTayDuoc = HOSSytem.GetThamSo("DongvaTayDuoc");
                        // The "DongvaTayDuoc" parameter sets the default prescription type. "01"
                        // and "06" each set their own code and name, pass true to setAttrControl
                        // and reset the day count to 0. Any other value falls back to code "01"
                        // and passes false for txtLoaiToa only.
                        if (strDongvaTayDuoc == "01")
                        {
                            txtLoaiToa.Text = "01";
                            txtTenLoaiToa.Text = strToaTayY;
                            ClsCommon.setAttrControl(txtLoaiToa, true);
                            ClsCommon.setAttrControl(numSoNgayUong, true);
                            numSoNgayUong.Value = 0;
                        }
                        else if (strDongvaTayDuoc == "06")
                        {
                            txtLoaiToa.Text = "06";
                            txtTenLoaiToa.Text = strToaDongY;
                            ClsCommon.setAttrControl(txtLoaiToa, true);
                            ClsCommon.setAttrControl(numSoNgayUong, true);
                            numSoNgayUong.Value = 0;
                        }
                        else
                        {
                            txtLoaiToa.Text = "01";
                            txtTenLoaiToa.Text = strToaTayY;
                            ClsCommon.setAttrControl(txtLoaiToa, false);
                        }


                        // When the form was opened from a search, the patient fields are copied
                        // from the s_ fields and the requested items are turned into detail lines.
                        // Otherwise, focus simply moves to the patient name.
                        if (Search)
                        {
                            txtHoTenBN.Text = s_hoten;
                            mcboGT.Value = s_gioitinh_value;
                            numTuoi.Value = s_tuoi;
                            mcboDVTuoi.Value = s_dvttuoi;
                            cboNgaySinh.Value = s_ngaysinh;
                            txtDiaChi.Text = s_diachi;
                            txtKQCDoan.Text = s_chuandoan;
                            txtHoTenBS.Text = s_bschidinh;
                            numSoNgayUong.Value = s_ngayuong;

                            // Statements for all prefilled items collect in strSQL and run
                            // together after the loop.
                            string strSQL = "";
                            try
                            {
                                // Each requested item is handled on its own, and an item without
                                // enough stock is skipped without a message. The prefix "0" makes
                                // an empty or DBNull quantity read as 0, and "5" becomes "05",
                                // which reads as 5.
                                foreach (DataRow row in s_dtChiTiet.Rows)
                                {
                                    // A null item code becomes an empty string before the stock
                                    // lookups.
                                    string strMaHH = row["mahh"]?.toStringDef() ?? "";
                                    double soLuong = Convert.ToDouble("0" + row["soluong"]?.ToString());
                                    // The item is prefilled only when its total closing stock
                                    // covers the whole requested quantity. A partial quantity is
                                    // never prefilled.
                                    stockOnHand = objXKXuatBL.GetHangHoaTonCuoi(strMaHH);
                                    if (stockOnHand >= soLuong)
                                    {
                                        // The lot list for the item replaces dtLoHH with a copy,
                                        // and its order decides which lots are drawn first.
                                        dtLoHH.Clear();
                                        dtLoHH = objXKXuatBL.GetCacLoHangHoa(strMaHH).Copy();

                                        // One detail row is made per lot with stock above zero,
                                        // until the requested quantity is covered. Lots with zero
                                        // or negative closing stock are passed over.
                                        foreach (DataRow rowlohang in dtLoHH.Rows)
                                        {
                                            // The closing stock here is converted without the "0"
                                            // prefix used for the quantity, so a DBNull value in
                                            // toncuoi throws into the catch below. The soLuong > 0
                                            // test stops new lines once the request is covered.
                                            double toncuoi = Convert.ToDouble(rowlohang["toncuoi"]);
                                            if (toncuoi > 0 && soLuong > 0)
                                            {
                                                //Dòng
                                                DataRow newrow = dtChiTiet.NewRow();
                                                // Each new line copies the lot's fields. The sale
                                                // price giaban takes the lot's giaxuat, and both
                                                // trangthai and change are set to 1.
                                                newrow["mahh"] = rowlohang["mahh"];
                                                newrow["tenhh"] = rowlohang["tenhh"];
                                                newrow["dvt"] = rowlohang["dvt"];
                                                newrow["giavat"] = rowlohang["giavat"];
                                                newrow["giaban"] = rowlohang["giaxuat"];
                                                newrow["handung"] = rowlohang["handung"];
                                                newrow["visa"] = rowlohang["visa"];
                                                newrow["solo"] = rowlohang["solo"];
                                                newrow["trangthai"] = 1;
                                                newrow["change"] = 1;
                                                // A lot holding at least the quantity still wanted gets
                                                // all of it. A smaller lot gets only what it holds.
                                                if (toncuoi >= soLuong)
                                                {
                                                    newrow["soluong"] = soLuong;
                                                    // The line amount is the quantity times giaxuat,
                                                    // rounded to 0 decimals with the default
                                                    // midpoint-to-even rule. For example, 3 × 1.5 = 4.5
                                                    // gives 4. Spreading a request of 10 over a lot of 4
                                                    // at 2,500 and a lot of 20 gives a line of 4 worth
                                                    // 10,000, then a line of 6 worth 15,000.
                                                    newrow["thanhtien"] = Math.Round(soLuong * Convert.ToDouble("0" + rowlohang["giaxuat"]?.ToString()), 0);
                                                }
                                                else
                                                {
                                                    newrow["soluong"] = toncuoi;
                                                    // This branch covers a lot smaller than the quantity
                                                    // still wanted. The whole lot is used, and the rest
                                                    // is carried to the next lot.
                                                    newrow["thanhtien"] = Math.Round(toncuoi * Convert.ToDouble("0" + rowlohang["giaxuat"]?.ToString()), 0);
                                                }
                                                // AcceptChanges right after the add marks the new
                                                // row as unchanged, so later change tracking on
                                                // dtChiTiet does not count it as an added row.
                                                dtChiTiet.Rows.Add(newrow);
                                                dtChiTiet.AcceptChanges();
                                                // The taken quantity is read back from the new row,
                                                // so it follows whichever branch above set it.
                                                // Subtracting it leaves what the next lots still
                                                // have to supply.
                                                double soLuongLo = Convert.ToDouble(newrow["soluong"]);
                                                soLuong -= soLuongLo;

                                                //Lưu tạm
                                                strSQL += objXKXuatBL.CNTonKho(rowlohang["mahh"]?.ToString()??"", rowlohang["giavat"],
                                                    rowlohang["giaxuat"], rowlohang["handung"]?.ToString() ?? "", soLuongLo, strThang, strNam, strMaKhoCP
                                                    , rowlohang["solo"]?.ToString() ?? "", v_QuanlyKhoTheoLoHangHoa);
                                                // Two statements are appended for each lot: the
                                                // CNTonKho result for the lot's quantity under the
                                                // current stock mode, and the AddTemp result. The
                                                // AddTemp call is tied to this invoice number, its
                                                // date, the "xbl" type, the machine name and the
                                                // warehouse strMaKhoCP. Both use txtSoHD, so they
                                                // depend on the number built above.
                                                strSQL += objXKXuatBL.AddTemp("T", txtSoHD.Text.Trim(), cboNgay.Value
                                                    , rowlohang["mahh"]?.ToString() ?? "", rowlohang["giavat"], rowlohang["giaxuat"],
                                                    rowlohang["handung"]?.ToString() ?? "", rowlohang["visa"]?.ToString() ?? "", rowlohang["solo"]?.ToString() ?? ""
                                                    , soLuongLo, "1", "1", strMaKhoCP, "xbl"
                                                , strTenMay, "");

                                            }
                                        }
                                    }
                                }
                                // Executes every statement collected for all prefilled items in
                                // one call. When strSQL is still empty because no item had enough
                                // stock, an empty string is sent.
                                ClsPostgres.CmdPgSQL.ExecuteSQL(strSQL);
                            }
                            catch (Exception ex)
                            {
                                // The exception is rethrown to the outer catch at the end of the
                                // method, which resets the cursor and reports it. The rebind and
                                // focus steps below are then skipped.
                                throw ex;
                            }

                            // The grid is rebound to show the prefilled lines, and focus moves to
                            // Save so the prefilled invoice can be stored at once.
                            dgChiTiet.DataSource = dtChiTiet;
                            ctrlbtn.btnLuu.Select();
                        }
                        else
                        {
                            txtHoTenBN.Select();
                        }
                        // The cursor reset covers both the search path and the manual path.
                        Cursor = Cursors.Default;

                        // Only when the "mabvbh" parameter equals this one code is the retail
                        // percentage read from the "ptbanle" parameter. Through the "0" prefix, an
                        // empty value gives 0. Every other code gets 0.
                        if(HOSSytem.GetThamSo("mabvbh") == "93102")
                        {
                            numPTBanLe.Value = Convert.ToDecimal("0" + HOSSytem.GetThamSo("ptbanle"));
                        }
                        else numPTBanLe.Value = 0;

                        break;
                    // Edit case: it runs the lock, printed and paid checks, then keeps a snapshot
                    // of the current lines for Save to compare against.
                    case "btnSua":
                        // The same lock check as in Add. Any result other than "0" ends Edit with
                        // no message here.
                        if (ClsCommon.CheckLockMonthDay(strThang, strNam, NgayLV) != "0")
                        {
                            return;
                        }
                        // An invoice for which CheckDain returns true shows the locked message and
                        // cannot be edited.
                        if (ClsCommon.CheckDain(strThang, strNam, txtSoHD.Text.Trim(), "xbl"))
                        {
                            MsgBoxAdv.Warning(MsgBoxAdv.MESS_ChungTuLocked);
                            return;
                        }
                        // A true result from CheckDaThu for this invoice number and type blocks
                        // the edit.
                        if (ClsCommon.CheckDaThu(strThang, strNam, txtSoHD.Text.Trim(), "xbl"))
                        {
                            MsgBoxAdv.Warning("Không thể CHỈNH chứng từ đã thu tiền. Vui lòng kiểm tra lại.");
                            return;
                        }
                        // A second, line-level check: when the detail grid holds a DataTable with
                        // a soctvp column, any line with a non-empty soctvp blocks the edit.
                        // Tables without that column, or with no rows, pass.
                        if (dgChiTiet.DataSource.IsTypeOf2<DataTable>())
                        {
                            DataTable dt = dgChiTiet.DataSource.CastToModel<DataTable>();
                            if (dt.IsNotNull() && dt.IsRowCountGreater0())
                            {
                                if (dt.Columns.Contains("soctvp"))
                                {
                                    var table = from r in dt.AsEnumerable() where r["soctvp"].toVString().IsNotEmpty() select r;
                                    if (table.Any())
                                    {
                                        XMsgBox.Warn("Chứng từ đã thu tiền. Không thể chỉnh.", this);
                                        return;
                                    }
                                }
                            }
                        }

                        // The current list position is kept so later steps can return to it.
                        iRow = BindingContext[dgDs.DataSource].Position;
                        // dtChinh is a copy, so later edits to the grid's table leave it
                        // untouched. Save uses it as the before-state when working out per-line
                        // quantity differences and removed lines.
                        dtChinh = ((DataTable)dgChiTiet.DataSource).Copy();
                        // dtChiTiet points at the grid's own table, not a copy, so edits made
                        // through the grid change it directly.
                        dtChiTiet = (DataTable)dgChiTiet.DataSource;
                        dgChiTiet.DataSource = dtChiTiet;
                        controlStatus(true);
                        // Sua sends Save down the update path and makes Cancel run the stock
                        // refresh statement.
                        fStatus = FormStatus.Sua;
                        strSoHD = txtSoHD.Text.Trim();

                        // For the same hospital code as in Add, the percentage comes from the
                        // selected invoice's own ptbanle value rather than the system parameter.
                        // For every other code it is 0.
                        if (HOSSytem.GetThamSo("mabvbh") == "93102")
                        {
                            numPTBanLe.Value = Convert.ToDecimal("0" + dgDs.GetValue("ptbanle")?.ToString());
                        }
                        else
                        {
                            numPTBanLe.Value = 0;
                        }

                        // DefaultView.ToTable copies the lines as the grid's current view shows
                        // them, filter and sort included. That copy and the invoice date go to
                        // FillTempChinh.
                        DataTable dtDetailSua = ((DataTable)dgChiTiet.DataSource).DefaultView.ToTable();
                        objXKXuatBL.FillTempChinh(cboNgay.Value, dtDetailSua);
                        // The add-detail handler is called directly, so the detail entry controls
                        // open in add mode. Focus then moves to the item code.
                        btnAddDetail_Click(btnAddDetail, e);
                        txtMaHang.Focus();

                        break;
                    // Delete case. The checks run in order: lock, paid, printed, a master row
                    // value of -2, then a confirmation.
                    case "btnXoa":
                        if (ClsCommon.CheckLockMonthDay(strThang, strNam, NgayLV) != "0")
                        {
                            return;
                        }
                        if (ClsCommon.CheckDaThu(strThang, strNam, txtSoHD.Text.Trim(), "xbl"))
                        {
                            MsgBoxAdv.Warning("Không thể xóa chứng từ đã thu tiền. Vui lòng kiểm tra lại.");
                            return;
                        }
                        if (ClsCommon.CheckDain(strThang, strNam, txtSoHD.Text.Trim(), "xbl"))
                        {
                            MsgBoxAdv.Warning(MsgBoxAdv.MESS_ChungTuLocked);
                            return;
                        }
                        // A master grid Row value of -2 ends the delete with no message.
                        if (dgDs.Row == -2)
                        {
                            return;
                        }
                        if (MsgBoxAdv.Confirm("Anh (Chị) có chắc chắn xóa không?"))
                        {
                            // Payment is checked again after the confirmation dialog, so a payment
                            // that appears while the dialog is open still blocks the delete.
                            if (ClsCommon.CheckDaThu(strThang, strNam, txtSoHD.Text.Trim(), "xbl"))
                            {
                                MsgBoxAdv.Warning("Không thể xóa chứng từ đã thu tiền. Vui lòng kiểm tra lại.");
                                return;
                            }
                            // The position is kept before the reload. The delete gets the invoice
                            // number text untrimmed, the date, a view copy of the lines and the
                            // stock mode.
                            iRow = BindingContext[dgDs.DataSource].Position;
                            DataTable dtChiTietXoa = ((DataTable)dgChiTiet.DataSource).DefaultView.ToTable();
                            objXKXuatBL.Delete(txtSoHD.Text, cboNgay.Value, dtChiTietXoa, v_QuanlyKhoTheoLoHangHoa);
                            // After the reload, an empty list clears the inputs and passes false
                            // to setAttrControl for the item code and quantity fields.
                            LoadData();
                            if (dgDs.RowCount == 0)
                            {
                                controlNull();
                                SetNullInput();
                                ClsCommon.setAttrControl(txtMaHang, false);
                                ClsCommon.setAttrControl(txtSoLuong, false);

                            }
                            binding();
                            // When the deleted invoice was the last row, the position moves to the
                            // new last row. For example, deleting position 4 of 5 leaves 4 rows,
                            // so iRow 4 equals RowCount 4 and the position becomes 3.
                            if (iRow == dgDs.RowCount)
                            {
                                BindingContext[dgDs.DataSource].Position = dgDs.RowCount - 1;
                            }
                            controlEnableDisable();
                        }

                        break;
                    // Save case. The checks run in order before any write: non-empty number,
                    // unused number on add, not yet paid on edit, patient name, non-zero age, at
                    // least one line, and the address rule. Any failure shows a message and
                    // returns without saving.
                    case "btnLuu":
                        if (txtSoHD.Text.Trim() == "")
                        {
                            MsgBoxAdv.Warning("Số hóa đơn không thể rỗng.");
                            txtSoHD.Focus();
                            return;
                        }

                        if (fStatus == FormStatus.Them)
                        {
                            // When CheckSoHD returns true for the new number, the add is blocked
                            // and the number field is selected.
                            if (objXKXuatBL.CheckSoHD(txtSoHD.Text.Trim()))
                            {
                                MsgBoxAdv.Warning("Số hóa đơn đã tồn tại.");
                                txtSoHD.Select();
                                return;
                            }
                        }
                        //Chỉ được chỉnh chứng từ chưa thu.
                        if (fStatus == FormStatus.Sua)
                        {
                            // The query reads the dathu flag of the invoice with this number, not
                            // deleted, of type 'xbl' and for this customer code, limited to one
                            // row. A value of 1 blocks the save.
                            string sqlCheckThu = $@"SELECT dathu FROM current.chungtu WHERE sohd={txtSoHD.Text.Trim().toPgVAR()}
AND xoa=0 AND loaixn='xbl' AND makh={txtMaKH.Text.toPgVAR()} LIMIT 1;";
                            if (GetString(sqlCheckThu).toDecimal().Equals(1))
                            {
                                XMsgBox.Warn("Chứng từ đã thu. Không thể lưu.!", this);
                                return;
                            }
                        }

                        if (txtHoTenBN.Text.Trim() == "")
                        {
                            MsgBoxAdv.Warning("Họ tên bệnh nhân không thể rỗng.");
                            txtHoTenBN.Focus();
                            return;
                        }

                        // An age of exactly 0 blocks saving, whatever age unit is chosen.
                        if (numTuoi.Value == 0)
                        {
                            MsgBoxAdv.Warning("Tuổi bệnh nhân không thể bằng 0.");
                            numTuoi.Focus();
                            return;
                        }

                        if (dgChiTiet.RowCount == 0)
                        {
                            MsgBoxAdv.Warning("Chưa có dữ liệu trong chi tiết chứng từ.");
                            dgChiTiet.Select();
                            return;
                        }

                        // The address rule applies only in the Nhathuoc run mode, read here from
                        // v_PrinterRunAs. With BatBuoc an empty address blocks the save. With
                        // CanhBaoChapNhanLuu it only warns. Any other setting says nothing.
                        if (txtDiaChi.Text.IsEmpty() && v_PrinterRunAs == OTH.XForms.HosPrinter.V_PrinterRunAs.Nhathuoc)
                        {
                            if (OTH.Adapter.Common.HisObj.OptionPrinter.Nhathuoc.V_BanLe_Nhapdiachi == OTH.Entity.HosPrinter.V_BanLe_Nhapdiachi.BatBuoc)
                            {
                                XMsgBox.Warn("Địa chỉ KHÔNG THỂ rỗng. Vui lòng kiểm tra lại.", this);
                                txtDiaChi.Focus();
                                txtDiaChi.Select();
                                return;
                            }
                            else if (OTH.Adapter.Common.HisObj.OptionPrinter.Nhathuoc.V_BanLe_Nhapdiachi == OTH.Entity.HosPrinter.V_BanLe_Nhapdiachi.CanhBaoChapNhanLuu)
                            {
                                XMsgBox.Warn("Địa chỉ đang rỗng. Vui lòng kiểm tra lại.", this);
                            }
                        }

                        if (fStatus == FormStatus.Them)
                        {
                            // On add, a line whose sohd equals the invoice number text blocks
                            // saving. The comparison is exact and untrimmed.
                            DataTable dtCheckSoHD = (DataTable)dgChiTiet.DataSource;
                            foreach (DataRow row in dtCheckSoHD.Rows)
                            {
                                if ((row["sohd"]?.ToString() ?? "") == txtSoHD.Text)
                                {
                                    MsgBoxAdv.Warning("Số hóa đơn đã tồn tại");

                                    return;
                                }
                            }
                        }

                        #region  Lưu

                        // bDaLuu is set only after the insert or update call returns, and the
                        // refresh step after it depends on that flag.
                        bool bDaLuu = false;

                        // The invoice total is taken from the thanhtien cell of the grid's total
                        // row, not summed here.
                        object thanhTien = dgChiTiet.GetTotalRow().Cells["thanhtien"].Value;
                        object Sex = mcboGT.Value;
                        object Tuoi = numTuoi.Value;
                        object DonviTuoi = mcboDVTuoi.Value;
                        // A view copy of the lines is taken for the insert and update calls below.
                        // A DBNull day count in the next line is read as 0.
                        DataTable dtChiTietLocTrung = ((DataTable)dgChiTiet.DataSource).DefaultView.ToTable();
                        double songaysudung = Convert.ToDouble(numSoNgayUong.Value == DBNull.Value ? 0 : numSoNgayUong.Value);

                        if (fStatus.Equals(FormStatus.Them))
                        {
                            // On add, every line goes through CheckStock with its full quantity.
                            // The first line for which CheckStock returns true stops the save with
                            // a message naming the item code, and nothing is written.
                            foreach (DataRow row in dtChiTietLocTrung.Rows)
                            {
                                if (objXKXuatBL.CheckStock(row["mahh"]?.toStringDef() ?? ""
                                    , row["giavat"], row["giaban"], row["handung"]?.toStringDef() ?? ""
                                    , row["soluong"], row["solo"]?.toStringDef() ?? "", v_QuanlyKhoTheoLoHangHoa))
                                {
                                    MsgBoxAdv.Warning("Hàng hóa [" + row["mahh"] + "] không đủ xuất.\nVui lòng kiểm tra lại.");
                                    return;
                                }
                            }

                            // The insert receives the sequence strSTT from Add, the prescription
                            // type, patient and doctor fields, both dates, the total, the day
                            // count and the view copy of the lines.
                            objXKXuatBL.ExecuteInsert(strSTT, intLoaiToa, txtHoTenBS.Text
                                            , txtSoHD.Text, NgayLV, cboNgay.Value
                                            , txtMaKH.Text, txtKQCDoan.Text, txtHoTenBN.Text
                                            , Sex, Tuoi, DonviTuoi, cboNgaySinh.Value
                                            , txtDiaChi.Text, thanhTien, txtLoaiToa.Text.Trim(), songaysudung, dtChiTietLocTrung);
                            bDaLuu = true;
                        }

                        // Edit path. Pass one gives each current line a difference against the
                        // snapshot, pass two appends lines that were removed, and then stock is
                        // checked on those differences.
                        if (fStatus.Equals(FormStatus.Sua))
                        {
                            DataTable dtChiTietSua = ((DataTable)dgChiTiet.DataSource).DefaultView.ToTable();
                            foreach (DataRow row in dtChiTietSua.Rows)
                            {
                                // Lines with an empty item code are skipped. A DBNull code also
                                // gives "" through ToString.
                                if (row["mahh"]?.ToString() != "")
                                {
                                    bool flgCheck = false;

                                    foreach (DataRow rowChinh in dtChinh.Rows)
                                    {
                                        // In the TheoLoHangHoa mode, a line matches an original by
                                        // item code, VAT price, sale price and expiry date. In the
                                        // other mode the lot number must also match. These values
                                        // are compared as strings.
                                        if (v_QuanlyKhoTheoLoHangHoa == OTH.Entity.HosPrinter.V_QuanlyKhoTheoLoHangHoa.TheoLoHangHoa)
                                        {
                                            if (row["mahh"]?.ToString() == rowChinh["mahh"]?.ToString()
                                                && row["giavat"]?.ToString() == rowChinh["giavat"]?.ToString()
                                                && row["giaban"]?.ToString() == rowChinh["giaban"]?.ToString()
                                                && row["handung"]?.ToString() == rowChinh["handung"]?.ToString())
                                            {
                                                // For a matched line, chenhlech is the new quantity
                                                // minus the old one, soluongcu keeps the old
                                                // quantity, and mark is set to 0. For example, old 5
                                                // and new 8 give chenhlech 3. When several originals
                                                // match, the last one checked wins.
                                                row["chenhlech"] = Convert.ToDouble(row["soluong"] == DBNull.Value ? 0 : row["soluong"]) - Convert.ToDouble(rowChinh["soluong"] == DBNull.Value ? 0 : rowChinh["soluong"]);
                                                row["soluongcu"] = Convert.ToDouble(rowChinh["soluong"] == DBNull.Value ? 0 : rowChinh["soluong"]);
                                                row["mark"] = 0;
                                                flgCheck = true;
                                            }
                                        }
                                        else
                                        {
                                            if (row["mahh"]?.ToString() == rowChinh["mahh"]?.ToString()
                                                && row["giavat"]?.ToString() == rowChinh["giavat"]?.ToString()
                                                && row["giaban"]?.ToString() == rowChinh["giaban"]?.ToString()
                                                && row["handung"]?.ToString() == rowChinh["handung"]?.ToString()
                                                && row["solo"]?.ToString() == rowChinh["solo"]?.ToString())
                                            {
                                                row["chenhlech"] = Convert.ToDouble(row["soluong"] == DBNull.Value ? 0 : row["soluong"]) - Convert.ToDouble(rowChinh["soluong"] == DBNull.Value ? 0 : rowChinh["soluong"]);
                                                row["soluongcu"] = Convert.ToDouble(rowChinh["soluong"] == DBNull.Value ? 0 : rowChinh["soluong"]);
                                                row["mark"] = 0;
                                                flgCheck = true;
                                            }
                                        }
                                    }
                                    // A line with no match in the snapshot counts as new:
                                    // chenhlech is its whole quantity and mark is set to 2.
                                    if (!flgCheck)
                                    {
                                        row["chenhlech"] = Convert.ToDouble(row["soluong"] == DBNull.Value ? 0 : row["soluong"]);
                                        row["mark"] = 2;
                                    }
                                }
                            }

                            dtChiTietSua.AcceptChanges();

                            // Pass two runs the other way, over every original line. The prices
                            // here are compared as decimals, with DBNull read as 0, and the lot
                            // number is again added outside the TheoLoHangHoa mode.
                            foreach (DataRow rowChinh in dtChinh.Rows)
                            {
                                bool flgTon = false;

                                foreach (DataRow row in dtChiTietSua.Rows)
                                {

                                    if (v_QuanlyKhoTheoLoHangHoa == OTH.Entity.HosPrinter.V_QuanlyKhoTheoLoHangHoa.TheoLoHangHoa)
                                    {
                                        if (rowChinh["mahh"]?.ToString() == row["mahh"]?.ToString()
                                        && Convert.ToDecimal(rowChinh["giavat"] == DBNull.Value ? 0 : rowChinh["giavat"]) == Convert.ToDecimal(row["giavat"] == DBNull.Value ? 0 : row["giavat"])
                                        && Convert.ToDecimal(rowChinh["giaban"] == DBNull.Value ? 0 : rowChinh["giaban"]) == Convert.ToDecimal(row["giaban"] == DBNull.Value ? 0 : row["giaban"])
                                        && rowChinh["handung"]?.ToString() == row["handung"]?.ToString()
                                    )
                                        {
                                            flgTon = true;
                                        }
                                    }
                                    else
                                    {
                                        if (rowChinh["mahh"]?.ToString() == row["mahh"]?.ToString()
                                        && Convert.ToDecimal(rowChinh["giavat"] == DBNull.Value ? 0 : rowChinh["giavat"]) == Convert.ToDecimal(row["giavat"] == DBNull.Value ? 0 : row["giavat"])
                                        && Convert.ToDecimal(rowChinh["giaban"] == DBNull.Value ? 0 : rowChinh["giaban"]) == Convert.ToDecimal(row["giaban"] == DBNull.Value ? 0 : row["giaban"])
                                        && rowChinh["handung"]?.ToString() == row["handung"]?.ToString()
                                        && rowChinh["solo"]?.ToString() == row["solo"]?.ToString()
                                    )
                                        {
                                            flgTon = true;
                                        }
                                    }
                                }

                                // An original line with no current match gets mark 1 in dtChinh
                                // itself and is copied into dtChiTietSua through its ItemArray.
                                // That copy depends on both tables having the same columns in the
                                // same order, which holds because both come from the grid's table.
                                if (!flgTon)
                                {
                                    rowChinh["mark"] = 1;
                                    dtChiTietSua.Rows.Add(rowChinh.ItemArray);
                                }
                            }

                            // Removed lines get a negative difference equal to their old quantity,
                            // so removing a line of 4 gives chenhlech −4. The mark is read back as
                            // text, so only "1" matches.
                            foreach (DataRow row in dtChiTietSua.Rows)
                            {
                                if (row["mark"]?.ToString() == "1")
                                {
                                    row["chenhlech"] = -Convert.ToDouble(row["soluong"] == DBNull.Value ? 0 : row["soluong"]);
                                }
                            }
                            dtChiTietSua.AcceptChanges();

                            // Each line, removed ones included, is checked with CheckStock using
                            // its chenhlech instead of its full quantity. A true result stops the
                            // save with a message naming the item code.
                            foreach (DataRow row in dtChiTietSua.Rows)
                            {
                                if (objXKXuatBL.CheckStock(row["mahh"]?.ToString() ?? "", row["giavat"],
                                    row["giaban"], row["handung"]?.ToString() ?? "", row["chenhlech"], row["solo"]?.ToString() ?? "", v_QuanlyKhoTheoLoHangHoa))
                                {
                                    MsgBoxAdv.Warning("Hàng hóa [" + row["mahh"] + "] không đủ xuất.\nVui lòng kiểm tra lại.");
                                    return;
                                }
                            }
                            // When CheckHangHoaKhiSaveUpdate returns false, the save ends without
                            // a message in this handler.
                            if (!CheckHangHoaKhiSaveUpdate()) return;
                            // The update receives dtChinh, which now carries mark 1 on removed
                            // lines, and dtChiTietLocTrung, the view copy taken before the two
                            // passes, along with the stock mode.
                            objXKXuatBL.Update(intLoaiToa, txtHoTenBS.Text
                                            , txtSoHD.Text.Trim(), cboNgay.Value, txtMaKH.Text, txtKQCDoan.Text
                                            , txtHoTenBN.Text, Sex, Tuoi, DonviTuoi, cboNgaySinh.Value, txtDiaChi.Text
                                            , thanhTien, txtLoaiToa.Text.Trim(), songaysudung, dtChinh, dtChiTietLocTrung, v_QuanlyKhoTheoLoHangHoa);
                            bDaLuu = true;
                        }

                        if (bDaLuu)
                        {
                            // The number is captured before LoadData and binding rebind the form,
                            // which can change the text box.
                            string strSoHDLuu = txtSoHD.Text;
                            LoadData();
                            dtChiTiet.Clear();
                            binding();

                            controlStatus(false);
                            ButtonStatusDetail(FormStatus.XemForm);
                            DataTable listdg = (DataTable)dgDs.DataSource;
                            int i = 0;
                            // The saved invoice is found by number in the reloaded list. If it is
                            // not found, the position falls back to 0.
                            for (int t = 0; t < listdg.Rows.Count; t++)
                            {
                                if (strSoHDLuu == (listdg.Rows[t]["sohd"]?.ToString() ?? ""))
                                {
                                    i = t;
                                    break;
                                }
                            }
                            // After the position is set, the text-changed handler is called
                            // directly to load the lines of the selected invoice. The receipt is
                            // then shown on the second screen, and focus moves to Print.
                            BindingContext[dgDs.DataSource].Position = i;
                            ClsCommon.setAttrControl(txtLoaiToa, false);
                            txtSoHD_TextChanged(txtSoHD, e);
                            ShowOnSecondScreenByQRPay();
                            ctrlbtn.btnInan.Select();
                        }

                        #endregion
                        break;
                    // Cancel case: it drops the add or edit in progress and returns to the invoice
                    // that was selected before.
                    case "btnBoqua":
                        try
                        {
                            // The selected invoice number is read before the reload, so the same
                            // invoice can be found again afterwards.
                            string strSoHDRoot = dgDs.GetValue("sohd")?.ToString() ?? "";
                            // Only during an add or edit with at least one line, the statement
                            // from createSQLRefeshTonKho is built from the lines' item codes and
                            // run.
                            if (this.fStatus.Equals(FormStatus.Them) || this.fStatus.Equals(FormStatus.Sua))
                            {

                                DataTable dt = ((DataTable)dgChiTiet.DataSource).DefaultView.ToTable();
                                if (dt.IsNotNull() && dt.Rows.Count > 0)
                                {
                                    ClsPostgres.CmdPgSQL.ExecuteSQL(callForm.checkTonKho.createSQLRefeshTonKho(dt.toSQLJoin("mahh")));
                                }
                            }
                            // With an empty master list, the inputs are cleared before the reload.
                            if (dgDs.RowCount == 0)
                            {
                                controlNull();
                            }
                            controlStatus(false);
                            ClsCommon.setAttrControl(txtLoaiToa, false);
                            dtChiTiet.Clear();
                            LoadData();
                            binding();

                            DataTable listdg = (DataTable)dgDs.DataSource;
                            int i = 0;
                            for (int j = 0; j < listdg.Rows.Count; j++)
                            {
                                if (strSoHDRoot == (listdg.Rows[j]["sohd"]?.ToString() ?? ""))
                                {
                                    i = j;
                                    break;
                                }
                            }

                            // The position is set after the text-changed call and the button
                            // reset. If the old invoice is not found, it falls back to 0. A
                            // search-opened form closes on cancel.
                            txtSoHD_TextChanged(txtSoHD, e);
                            ButtonStatusDetail(FormStatus.XemForm);
                            BindingContext[dgDs.DataSource].Position = i;
                            if (this.Search)
                            {
                                Close();
                            }
                        }
                        catch (Exception ex)
                        {
                            // Errors in Cancel are reported here with their own message and do not
                            // reach the outer catch.
                            XMsgBox.Error("Lỗi thao tác bỏ qua bán lẻ", ex);
                        }
                        break;
                    // Print case. For four fixed hospital codes, printing goes to the custom print
                    // handler and the case ends there, skipping the dain update at its end.
                    case "btnInan":
                        if (HOSSytem.GetThamSo("mabvbh") == "92017" || HOSSytem.GetThamSo("mabvbh") == "60152" || HOSSytem.GetThamSo("mabvbh") == "92118"
                            || HOSSytem.GetThamSo("mabvbh") == "93102")
                        {
                            btnInCustom_Click(btnInCustom, e);
                            break;
                        }
                        Cursor = Cursors.WaitCursor;

                        // The "sdmauphieuthu" parameter picks the layout: "0", "1", "4", "3" or
                        // "2". Any other value prints nothing but still falls through to the dain
                        // update after the branches.
                        if (HOSSytem.GetThamSo("sdmauphieuthu") == "0")
                        {
                            int itong; string ngayThang; string tienBangChu;
                            string LibToaThuoc = "PHIẾU THU";
                            // Layout "0" binds the report to the unmerged view copy, inan. The
                            // merged table itable is built only to compute the total.
                            DataTable inan = ((DataTable)dgChiTiet.DataSource).DefaultView.ToTable();
                            DataTable itable = new DataTable();
                            itable.Columns.Add("mahh", Type.GetType("System.String"));
                            itable.Columns.Add("tenhh", Type.GetType("System.String"));
                            itable.Columns.Add("dvt", Type.GetType("System.String"));
                            itable.Columns.Add("giaban", Type.GetType("System.Decimal"));
                            itable.Columns.Add("soluong", Type.GetType("System.Decimal"));
                            itable.Columns.Add("thanhtien", Type.GetType("System.Decimal"));
                            itable.AcceptChanges();

                            // Lines merge when their item codes match after trimming and
                            // upper-casing, and their giaban values are equal by object Equals.
                            // Quantities and amounts are then summed. For example, two lots of one
                            // item at 2,500 with 4 and 6 become one line of 10.
                            foreach (DataRow row in inan.Rows)
                            {
                                int daGop = 0;
                                if (itable.Rows.Count == 0)
                                {
                                    itable.Rows.Add(row["mahh"], row["tenhh"], row["dvt"], row["giaban"], row["soluong"], row["thanhtien"]);
                                    itable.AcceptChanges();
                                }
                                else
                                {
                                    foreach (DataRow rowi in itable.Rows)
                                    {
                                        if (rowi["mahh"].ToString().ToUpper().Trim()
                                            == row["mahh"].ToString().ToUpper().Trim()
                                            && rowi["giaban"].Equals(row["giaban"]))
                                        {
                                            daGop = 1;
                                            rowi["soluong"] = Convert.ToDouble(rowi["soluong"])
                                                + Convert.ToDouble(row["soluong"]);
                                            rowi["thanhtien"] = Convert.ToDouble(rowi["thanhtien"])
                                                + Convert.ToDouble(row["thanhtien"]);
                                            itable.AcceptChanges();
                                        }
                                    }
                                    if (daGop == 0)
                                    {
                                        itable.Rows.Add(row["mahh"], row["tenhh"], row["dvt"], row["giaban"], row["soluong"], row["thanhtien"]);
                                        itable.AcceptChanges();
                                    }
                                }
                            }

                            // When there are no lines, the layout stops with a message and returns
                            // before any printing or dain update.
                            if (itable.Rows.Count == 0)
                            {
                                MsgBoxAdv.Information("Không có dữ liệu");
                                return;
                            }

                            // An earlier report form that has not been disposed is disposed before
                            // a new one is created.
                            if (objReport2 != null && !objReport2.IsDisposed)
                            {
                                objReport2.Dispose();
                            }
                            objReport2 = new FrmPrintReport("InToaLe2", strTendvCP, strTenSoYTe, strTenBV);

                            objReport2.objRptPhieuThuNhaThuoc.SetDataSource(inan);

                            // The merged amounts are summed and converted to a whole number with
                            // midpoint-to-even rounding, so 10,000.5 becomes 10,000. The amount in
                            // words is built from that same number.
                            itong = Convert.ToInt32(itable.Compute("sum(thanhtien)", "").toDecimal());
                            ngayThang = cboNgay.Value.toLibraryAppTextNgay();
                            tienBangChu = itong.toDecimal().ToStringNumberVN();

                            objReport2.objRptPhieuThuNhaThuoc.SetParameterValue("SoYTe", strTenSoYTe);
                            objReport2.objRptPhieuThuNhaThuoc.SetParameterValue("TenBV", strTenBV);
                            objReport2.objRptPhieuThuNhaThuoc.SetParameterValue("DonVi", strTendvCP);
                            objReport2.objRptPhieuThuNhaThuoc.SetParameterValue("dienthoai", "Điện thoại : " + HOSSytem.GetThamSo("dienthoai"));

                            objReport2.objRptPhieuThuNhaThuoc.SetParameterValue("title", LibToaThuoc);
                            objReport2.objRptPhieuThuNhaThuoc.SetParameterValue("SoPhieu", "MS: 17/D BV-01");
                            objReport2.objRptPhieuThuNhaThuoc.SetParameterValue("TongTienChu", tienBangChu);
                            objReport2.objRptPhieuThuNhaThuoc.SetParameterValue("TongTienSo", itong);
                            objReport2.objRptPhieuThuNhaThuoc.SetParameterValue("NgayThang", ngayThang);
                            objReport2.objRptPhieuThuNhaThuoc.SetParameterValue("HoTenBN", txtHoTenBN.Text.Trim().ToUpper());
                            objReport2.objRptPhieuThuNhaThuoc.SetParameterValue("ngayin", "Ngày giờ in : " + ClsCommon.TextNgayDMYHMS(ClsPostgres.CmdPgSQL.DATESYS));
                            string tuoi = "";
                            // The age unit text is added only when the unit value is not "1". Unit
                            // 1 prints just the number, such as "35".
                            if (mcboDVTuoi.Value.toStringDef() != "1")
                                tuoi = " " + mcboDVTuoi.Text;

                            objReport2.objRptPhieuThuNhaThuoc.SetParameterValue("Tuoi", numTuoi.Value.ToString() + tuoi);
                            objReport2.objRptPhieuThuNhaThuoc.SetParameterValue("GioiTinh", mcboGT.Text);
                            objReport2.objRptPhieuThuNhaThuoc.SetParameterValue("DiaChi", txtDiaChi.Text);
                            objReport2.objRptPhieuThuNhaThuoc.SetParameterValue("BacSi", txtHoTenBS.Text);
                            objReport2.objRptPhieuThuNhaThuoc.SetParameterValue("ChanDoan", txtKQCDoan.Text);
                            objReport2.objRptPhieuThuNhaThuoc.SetParameterValue("SoCT", txtSoHD.Text);
                            objReport2.objRptPhieuThuNhaThuoc.SetParameterValue("makb", txtMaKH.Text);
                            objReport2.objRptPhieuThuNhaThuoc.SetParameterValue("mabn", "");
                            objReport2.objRptPhieuThuNhaThuoc.SetParameterValue("nguoimua", "");
                            objReport2.objRptPhieuThuNhaThuoc.SetParameterValue("nguoilap", strFullName);

                            // With strKhoaDuoc "1", the copy count comes from the "kd.phieuthu"
                            // parameter. Otherwise it comes from "ntbanle.sobanin". An empty value
                            // means 0 copies, so nothing prints, and a non-numeric value throws
                            // into the outer catch.
                            object mprint = 0;
                            if (strKhoaDuoc == "1") { mprint = HOSSytem.GetThamSo("kd.phieuthu"); }
                            else { mprint = HOSSytem.GetThamSo("ntbanle.sobanin"); }
                            int soBanIn = Convert.ToInt32((mprint?.ToString() ?? "") == "" ? 0 : mprint);

                            if (soBanIn > 0)
                            {
                                // The printer receives the copy count, collated output and pages 1
                                // through 3 only.
                                objReport2.objRptPhieuThuNhaThuoc.PrintToPrinter(soBanIn, true, 1, 3);//$Số lần in
                            }
                            // A garbage collection is forced, and then the report document is
                            // closed and disposed.
                            System.GC.Collect();
                            objReport2.objRptPhieuThuNhaThuoc.Close();
                            objReport2.objRptPhieuThuNhaThuoc.Dispose();

                            // The stored dain flag is written only when the selected row does not
                            // already show 1. The grid cell is then set to 1 and committed either
                            // way.
                            if ((dgDs.GetValue("dain")?.ToString() ?? "") != "1")
                            {
                                UpdateDain(txtSoHD.Text, 1);
                            }

                            dgDs.GetRow().Cells["dain"].Value = 1;
                            dgDs.UpdateData();
                            ctrlbtn.btnThem.Select();
                        }
                        else if (HOSSytem.GetThamSo("sdmauphieuthu") == "1")
                        {

                            // Layout "1" binds the report to the merged table, so each item and
                            // price prints once. It prints one copy of pages 1 through 3 on the
                            // default paper size.
                            objReportPhieuThu = new FrmPrintReport("phieubanthuoc", strTendvCP, strTenSoYTe, strTenBV);
                            DataTable itable = new DataTable();
                            itable.Columns.Add("mahh", Type.GetType("System.String"));
                            itable.Columns.Add("tenhh", Type.GetType("System.String"));
                            itable.Columns.Add("dvt", Type.GetType("System.String"));
                            itable.Columns.Add("giaban", Type.GetType("System.Decimal"));
                            itable.Columns.Add("soluong", Type.GetType("System.Decimal"));
                            itable.Columns.Add("thanhtien", Type.GetType("System.Decimal"));
                            itable.AcceptChanges();

                            // daGop is reset for every source line. It records whether that line
                            // merged into an existing one.
                            int daGop = 0;

                            foreach (DataRow row in ((DataTable)dgChiTiet.DataSource).Rows)
                            {
                                daGop = 0;
                                if (itable.Rows.Count == 0)
                                {
                                    itable.Rows.Add(row["mahh"], row["tenhh"], row["dvt"], row["giaban"], row["soluong"], row["thanhtien"]);
                                    itable.AcceptChanges();
                                }
                                else
                                {
                                    foreach (DataRow dr in itable.Rows)
                                    {
                                        if (dr["mahh"].ToString().ToUpper().Trim() == row["mahh"].ToString().ToUpper().Trim()
                                            && dr["giaban"].Equals(row["giaban"]))
                                        {
                                            daGop = 1;
                                            dr["soluong"] = Convert.ToDouble(dr["soluong"])
                                                + Convert.ToDouble(row["soluong"]);
                                            dr["thanhtien"] = Convert.ToDouble(dr["thanhtien"])
                                                + Convert.ToDouble(row["thanhtien"]);
                                            itable.AcceptChanges();
                                        }
                                    }
                                    if (daGop == 0)
                                    {
                                        itable.Rows.Add(row["mahh"], row["tenhh"], row["dvt"], row["giaban"], row["soluong"], row["thanhtien"]);
                                        itable.AcceptChanges();
                                    }
                                }
                            }

                            objReportPhieuThu.objRptPhieuBanThuoc.SetDataSource(itable);

                            objReportPhieuThu.objRptPhieuBanThuoc.SetParameterValue("SoYTe", strTenSoYTe);
                            objReportPhieuThu.objRptPhieuBanThuoc.SetParameterValue("TenBV", strTenBV);
                            objReportPhieuThu.objRptPhieuBanThuoc.SetParameterValue("DonVi", strTendvCP);
                            objReportPhieuThu.objRptPhieuBanThuoc.SetParameterValue("title", "PHIẾU BÁN THUỐC");
                            objReportPhieuThu.objRptPhieuBanThuoc.SetParameterValue("nguoimua", "Người mua");
                            objReportPhieuThu.objRptPhieuBanThuoc.SetParameterValue("SoPhieu", "MS: 17/D BV-01");
                            // The total comes from the merged lines, rounded to a whole number.
                            // The Compute call returns DBNull when there are no lines, read as 0.
                            int itong = Convert.ToInt32(itable.Compute("sum(thanhtien)", "").toDecimal());
                            string ngayThang = cboNgay.Value.toLibraryAppTextNgay();
                            string tienBangChu = itong.toDecimal().ToStringNumberVN();
                            objReportPhieuThu.objRptPhieuBanThuoc.SetParameterValue("TongTienChu", tienBangChu);
                            objReportPhieuThu.objRptPhieuBanThuoc.SetParameterValue("TongTienSo", itong);
                            objReportPhieuThu.objRptPhieuBanThuoc.SetParameterValue("NgayThang", ngayThang);
                            objReportPhieuThu.objRptPhieuBanThuoc.SetParameterValue("HoTenBN", txtHoTenBN.Text.Trim());
                            objReportPhieuThu.objRptPhieuBanThuoc.SetParameterValue("Tuoi", numTuoi.Value.ToString() + " " + mcboDVTuoi.Text);
                            objReportPhieuThu.objRptPhieuBanThuoc.SetParameterValue("GioiTinh", mcboGT.Text);
                            objReportPhieuThu.objRptPhieuBanThuoc.SetParameterValue("DiaChi", txtDiaChi.Text);
                            objReportPhieuThu.objRptPhieuBanThuoc.SetParameterValue("BacSi", txtHoTenBS.Text);
                            objReportPhieuThu.objRptPhieuBanThuoc.SetParameterValue("ChanDoan", txtKQCDoan.Text.Trim());
                            objReportPhieuThu.objRptPhieuBanThuoc.SetParameterValue("SoCT", txtSoHD.Text);
                            objReportPhieuThu.objRptPhieuBanThuoc.SetParameterValue("makb", txtMaKH.Text);
                            // mabn and makb both receive the customer code.
                            objReportPhieuThu.objRptPhieuBanThuoc.SetParameterValue("mabn", txtMaKH.Text);
                            objReportPhieuThu.objRptPhieuBanThuoc.SetParameterValue("ngayin", "Ngày giờ in : " + ClsCommon.TextNgayDMYHMS(ClsPostgres.CmdPgSQL.DATESYS));
                            objReportPhieuThu.objRptPhieuBanThuoc.SetParameterValue("hotendn", strFullName);
                            objReportPhieuThu.objRptPhieuBanThuoc.PrintOptions.PaperSize = CrystalDecisions.Shared.PaperSize.DefaultPaperSize;
                            objReportPhieuThu.objRptPhieuBanThuoc.PrintToPrinter(1, true, 1, 3);//$Số lần in


                            System.GC.Collect();
                            objReportPhieuThu.objRptPhieuBanThuoc.Close();
                            objReportPhieuThu.objRptPhieuBanThuoc.Dispose();

                            if ((dgDs.GetValue("dain")?.ToString() ?? "") != "1")
                            {
                                UpdateDain(txtSoHD.Text, 1);
                            }

                            dgDs.GetRow().Cells["dain"].Value = 1;
                            dgDs.UpdateData();
                            ctrlbtn.btnThem.Select();

                        }
                        else if (HOSSytem.GetThamSo("sdmauphieuthu") == "4")
                        {

                            // Layout "4" matches layout "1" but fills objRptPhieuBanThuoc2. The
                            // age always carries its unit text.
                            objReportPhieuThu = new FrmPrintReport("phieubanthuoc", strTendvCP, strTenSoYTe, strTenBV);
                            DataTable itable = new DataTable();
                            itable.Columns.Add("mahh", Type.GetType("System.String"));
                            itable.Columns.Add("tenhh", Type.GetType("System.String"));
                            itable.Columns.Add("dvt", Type.GetType("System.String"));
                            itable.Columns.Add("giaban", Type.GetType("System.Decimal"));
                            itable.Columns.Add("soluong", Type.GetType("System.Decimal"));
                            itable.Columns.Add("thanhtien", Type.GetType("System.Decimal"));
                            itable.AcceptChanges();

                            int daGop = 0;

                            foreach (DataRow row in ((DataTable)dgChiTiet.DataSource).Rows)
                            {
                                daGop = 0;
                                if (itable.Rows.Count == 0)
                                {
                                    itable.Rows.Add(row["mahh"], row["tenhh"], row["dvt"], row["giaban"], row["soluong"], row["thanhtien"]);
                                    itable.AcceptChanges();
                                }
                                else
                                {
                                    foreach (DataRow dr in itable.Rows)
                                    {
                                        if (dr["mahh"].ToString().ToUpper().Trim() == row["mahh"].ToString().ToUpper().Trim()
                                            && dr["giaban"].Equals(row["giaban"]))
                                        {
                                            daGop = 1;
                                            dr["soluong"] = Convert.ToDouble(dr["soluong"])
                                                + Convert.ToDouble(row["soluong"]);
                                            dr["thanhtien"] = Convert.ToDouble(dr["thanhtien"])
                                                + Convert.ToDouble(row["thanhtien"]);
                                            itable.AcceptChanges();
                                        }
                                    }
                                    if (daGop == 0)
                                    {
                                        itable.Rows.Add(row["mahh"], row["tenhh"], row["dvt"], row["giaban"], row["soluong"], row["thanhtien"]);
                                        itable.AcceptChanges();
                                    }
                                }
                            }

                            objReportPhieuThu.objRptPhieuBanThuoc2.SetDataSource(itable);

                            objReportPhieuThu.objRptPhieuBanThuoc2.SetParameterValue("SoYTe", strTenSoYTe);
                            objReportPhieuThu.objRptPhieuBanThuoc2.SetParameterValue("TenBV", strTenBV);
                            objReportPhieuThu.objRptPhieuBanThuoc2.SetParameterValue("DonVi", strTendvCP);
                            objReportPhieuThu.objRptPhieuBanThuoc2.SetParameterValue("title", "PHIẾU BÁN THUỐC");
                            objReportPhieuThu.objRptPhieuBanThuoc2.SetParameterValue("nguoimua", "Người mua");
                            objReportPhieuThu.objRptPhieuBanThuoc2.SetParameterValue("SoPhieu", "MS: 17/D BV-01");
                            int itong = Convert.ToInt32(itable.Compute("sum(thanhtien)", "").toDecimal());
                            string ngayThang = cboNgay.Value.toLibraryAppTextNgay();
                            string tienBangChu = itong.toDecimal().ToStringNumberVN();
                            objReportPhieuThu.objRptPhieuBanThuoc2.SetParameterValue("TongTienChu", tienBangChu);
                            objReportPhieuThu.objRptPhieuBanThuoc2.SetParameterValue("TongTienSo", itong);
                            objReportPhieuThu.objRptPhieuBanThuoc2.SetParameterValue("NgayThang", ngayThang);
                            objReportPhieuThu.objRptPhieuBanThuoc2.SetParameterValue("HoTenBN", txtHoTenBN.Text.Trim());
                            objReportPhieuThu.objRptPhieuBanThuoc2.SetParameterValue("Tuoi", numTuoi.Value.ToString() + " " + mcboDVTuoi.Text);
                            objReportPhieuThu.objRptPhieuBanThuoc2.SetParameterValue("GioiTinh", mcboGT.Text);
                            objReportPhieuThu.objRptPhieuBanThuoc2.SetParameterValue("DiaChi", txtDiaChi.Text);
                            objReportPhieuThu.objRptPhieuBanThuoc2.SetParameterValue("BacSi", txtHoTenBS.Text);
                            objReportPhieuThu.objRptPhieuBanThuoc2.SetParameterValue("ChanDoan", txtKQCDoan.Text.Trim());
                            objReportPhieuThu.objRptPhieuBanThuoc2.SetParameterValue("SoCT", txtSoHD.Text);
                            objReportPhieuThu.objRptPhieuBanThuoc2.SetParameterValue("makb", txtMaKH.Text);
                            objReportPhieuThu.objRptPhieuBanThuoc2.SetParameterValue("mabn", txtMaKH.Text);
                            objReportPhieuThu.objRptPhieuBanThuoc2.SetParameterValue("ngayin", "Ngày giờ in : " + ClsCommon.TextNgayDMYHMS(ClsPostgres.CmdPgSQL.DATESYS));
                            objReportPhieuThu.objRptPhieuBanThuoc2.SetParameterValue("hotendn", strFullName);
                            objReportPhieuThu.objRptPhieuBanThuoc2.PrintOptions.PaperSize = CrystalDecisions.Shared.PaperSize.DefaultPaperSize;
                            objReportPhieuThu.objRptPhieuBanThuoc2.PrintToPrinter(1, true, 1, 3);//$Số lần in

                            System.GC.Collect();
                            objReportPhieuThu.objRptPhieuBanThuoc2.Close();
                            objReportPhieuThu.objRptPhieuBanThuoc2.Dispose();

                            if ((dgDs.GetValue("dain")?.ToString() ?? "") != "1")
                            {
                                UpdateDain(txtSoHD.Text, 1);
                            }

                            dgDs.GetRow().Cells["dain"].Value = 1;
                            dgDs.UpdateData();
                            ctrlbtn.btnThem.Select();

                        }
                        else if (HOSSytem.GetThamSo("sdmauphieuthu") == "3")
                        {
                            // Layout "3" resets the shared report holder with SetNew before
                            // setting data and parameters, so values from an earlier print do not
                            // carry over. Labels are added to the values, and the diagnosis is
                            // left blank.
                            XtraRPT.Xtra.SetNew();
                            DataTable itable = new DataTable();
                            itable.Columns.Add("mahh", Type.GetType("System.String"));
                            itable.Columns.Add("tenhh", Type.GetType("System.String"));
                            itable.Columns.Add("dvt", Type.GetType("System.String"));
                            itable.Columns.Add("giaban", Type.GetType("System.Decimal"));
                            itable.Columns.Add("soluong", Type.GetType("System.Decimal"));
                            itable.Columns.Add("thanhtien", Type.GetType("System.Decimal"));
                            itable.AcceptChanges();

                            int daGop = 0;

                            foreach (DataRow row in ((DataTable)dgChiTiet.DataSource).Rows)
                            {
                                daGop = 0;
                                if (itable.Rows.Count == 0)
                                {
                                    itable.Rows.Add(row["mahh"], row["tenhh"], row["dvt"], row["giaban"],
                                        row["soluong"], row["thanhtien"]);
                                    itable.AcceptChanges();
                                }
                                else
                                {
                                    foreach (DataRow dr in itable.Rows)
                                    {
                                        if (dr["mahh"].ToString().ToUpper().Trim() == row["mahh"].ToString().ToUpper().Trim()
                                            && dr["giaban"].Equals(row["giaban"]))
                                        {
                                            daGop = 1;
                                            dr["soluong"] = Convert.ToDouble(dr["soluong"])
                                                + Convert.ToDouble(row["soluong"]);
                                            dr["thanhtien"] = Convert.ToDouble(dr["thanhtien"])
                                                + Convert.ToDouble(row["thanhtien"]);
                                            itable.AcceptChanges();
                                        }
                                    }
                                    if (daGop == 0)
                                    {
                                        itable.Rows.Add(row["mahh"], row["tenhh"], row["dvt"], row["giaban"],
                                            row["soluong"], row["thanhtien"]);
                                        itable.AcceptChanges();
                                    }
                                }
                            }

                            XtraRPT.Xtra.SetDataSource(itable);

                            int itong = Convert.ToInt32(itable.Compute("sum(thanhtien)", "").toDecimal());
                            string ngayThang = cboNgay.Value.toLibraryAppTextNgay();
                            string tienBangChu = itong.toDecimal().ToStringNumberVN();

                            XtraRPT.Xtra.SetPara("soyte", strTenSoYTe.ToUpper());
                            XtraRPT.Xtra.SetPara("tenbv", strTenBV.ToUpper());
                            XtraRPT.Xtra.SetPara("donvi", strTendvCP);
                            XtraRPT.Xtra.SetPara("dienthoai", "Điện thoại: " + HOSSytem.GetThamSo("dienthoai"));

                            XtraRPT.Xtra.SetPara("title", "PHIẾU THU");
                            XtraRPT.Xtra.SetPara("makb", "Số ID: " + txtMaKH.Text);
                            XtraRPT.Xtra.SetPara("mabn", "Mã BN: " + txtMaKH.Text);
                            XtraRPT.Xtra.SetPara("soct", "Số HĐ: " + txtSoHD.Text);
                            XtraRPT.Xtra.SetPara("hotenbn", txtHoTenBN.Text.Trim() ?? "");
                            XtraRPT.Xtra.SetPara("tuoi", "Tuổi: " + numTuoi.Value.ToString() + " " + mcboDVTuoi.Text);
                            XtraRPT.Xtra.SetPara("gioitinh", "Giới tính: " + mcboGT.Text);
                            XtraRPT.Xtra.SetPara("diachi", txtDiaChi.Text ?? "");
                            XtraRPT.Xtra.SetPara("bacsi", "Bán theo toa bác sĩ: " + txtHoTenBS.Text);
                            XtraRPT.Xtra.SetPara("chandoan", "");
                            XtraRPT.Xtra.SetPara("tongtienchu", "Tiền ghi bằng chữ: " + tienBangChu);
                            XtraRPT.Xtra.SetPara("ngaythang", ngayThang);
                            XtraRPT.Xtra.SetPara("nguoilap", strFullName);
                            XtraRPT.Xtra.SetPara("nguoimua", "");
                            XtraRPT.Xtra.SetPara("ngayin", "Ngày giờ in : " + ClsCommon.TextNgayDMYHMS(ClsPostgres.CmdPgSQL.DATESYS));

                            // The printer is chosen through the "Printer_SuDungPhieuThu_TuIn"
                            // setting key with a fresh report instance.
                            XtraRPT.Xtra.PrintDiaWithDefault("Printer_SuDungPhieuThu_TuIn",
                                "Phiếu thu tự thiết kế",
                                "",
                                "Printer", new XtraReports.XtraPhieuThuNhaThuoc_TuIn(), null);

                        }
                        else if (HOSSytem.GetThamSo("sdmauphieuthu") == "2")
                        {
                            // Layout "2" follows layout "3" but adds labels to the patient name
                            // and address. It uses the "Printer_XuatBanLe_PhieuThu" key and passes
                            // the working account from the login.
                            XtraRPT.Xtra.SetNew();
                            DataTable itable = new DataTable();
                            itable.Columns.Add("mahh", Type.GetType("System.String"));
                            itable.Columns.Add("tenhh", Type.GetType("System.String"));
                            itable.Columns.Add("dvt", Type.GetType("System.String"));
                            itable.Columns.Add("giaban", Type.GetType("System.Decimal"));
                            itable.Columns.Add("soluong", Type.GetType("System.Decimal"));
                            itable.Columns.Add("thanhtien", Type.GetType("System.Decimal"));
                            itable.AcceptChanges();

                            int daGop = 0;

                            foreach (DataRow row in ((DataTable)dgChiTiet.DataSource).Rows)
                            {
                                daGop = 0;
                                if (itable.Rows.Count == 0)
                                {
                                    itable.Rows.Add(row["mahh"], row["tenhh"], row["dvt"], row["giaban"],
                                        row["soluong"], row["thanhtien"]);
                                    itable.AcceptChanges();
                                }
                                else
                                {
                                    foreach (DataRow dr in itable.Rows)
                                    {
                                        if (dr["mahh"].ToString().ToUpper().Trim() == row["mahh"].ToString().ToUpper().Trim()
                                            && dr["giaban"].Equals(row["giaban"]))
                                        {
                                            daGop = 1;
                                            dr["soluong"] = Convert.ToDouble(dr["soluong"])
                                                + Convert.ToDouble(row["soluong"]);
                                            dr["thanhtien"] = Convert.ToDouble(dr["thanhtien"])
                                                + Convert.ToDouble(row["thanhtien"]);
                                            itable.AcceptChanges();
                                        }
                                    }
                                    if (daGop == 0)
                                    {
                                        itable.Rows.Add(row["mahh"], row["tenhh"], row["dvt"], row["giaban"],
                                            row["soluong"], row["thanhtien"]);
                                        itable.AcceptChanges();
                                    }
                                }
                            }

                            int itong = Convert.ToInt32(itable.Compute("sum(thanhtien)", "").toDecimal());
                            string ngayThang = cboNgay.Value.toLibraryAppTextNgay();
                            string tienBangChu = itong.toDecimal().ToStringNumberVN();

                            XtraRPT.Xtra.SetDataSource(itable);

                            XtraRPT.Xtra.SetPara("soyte", strTenSoYTe.ToUpper());
                            XtraRPT.Xtra.SetPara("tenbv", strTenBV.ToUpper());
                            XtraRPT.Xtra.SetPara("donvi", strTendvCP);
                            XtraRPT.Xtra.SetPara("dienthoai", "Điện thoại: " + HOSSytem.GetThamSo("dienthoai"));

                            XtraRPT.Xtra.SetPara("title", "PHIẾU THU");
                            XtraRPT.Xtra.SetPara("makb", "Số ID: " + txtMaKH.Text);
                            XtraRPT.Xtra.SetPara("mabn", "Mã BN: " + txtMaKH.Text);
                            XtraRPT.Xtra.SetPara("soct", "Số HĐ: " + txtSoHD.Text);
                            XtraRPT.Xtra.SetPara("hotenbn", "Họ tên bệnh nhân: " + txtHoTenBN.Text.Trim());
                            XtraRPT.Xtra.SetPara("tuoi", "Tuổi: " + numTuoi.Value.ToString() + " " + mcboDVTuoi.Text);
                            XtraRPT.Xtra.SetPara("gioitinh", "Giới tính: " + mcboGT.Text);
                            XtraRPT.Xtra.SetPara("diachi", "Địa chỉ: " + txtDiaChi.Text);
                            XtraRPT.Xtra.SetPara("bacsi", "Bán theo toa bác sĩ: " + txtHoTenBS.Text);
                            XtraRPT.Xtra.SetPara("chandoan", "");
                            XtraRPT.Xtra.SetPara("tongtienchu", "Tiền ghi bằng chữ: " + tienBangChu);
                            XtraRPT.Xtra.SetPara("ngaythang", ngayThang);
                            XtraRPT.Xtra.SetPara("nguoilap", strFullName);
                            XtraRPT.Xtra.SetPara("nguoimua", "");
                            XtraRPT.Xtra.SetPara("ngayin", "Ngày giờ in : " + ClsCommon.TextNgayDMYHMS(ClsPostgres.CmdPgSQL.DATESYS));
                            XtraRPT.Xtra.PrintDiaWithDefault("Printer_XuatBanLe_PhieuThu",
                                "Phiếu in nhiệt",
                                callForm.login.taikhoanlv,
                                "Printer", new XtraReports.XtraBanLeInNhiet(), null);
                        }
                        // Every layout path that ends normally, including an unmatched parameter
                        // value, writes dain here without the earlier check. Layout "0" therefore
                        // writes it a second time.
                        UpdateDain(txtSoHD.Text, 1);
                        dgDs.SetValue("dain", 1);
                        Cursor = Cursors.Default;
                        // A form opened from a search closes after printing.
                        if (Search)
                        {
                            Close();
                        }
                        break;
                    // Detail print case: it prints the current lines as a stock issue slip and
                    // then sets dain.
                    case "btnInChiTiet":
                        Cursor = Cursors.WaitCursor;
                        StatusWindow = new ClsStatus(LoaiBaoCao.InVaCho);
                        // DefaultView returns the same view object both times, so dv and dv1 are
                        // one view. The tienich = 1 rows are copied into dt1 before the filter
                        // changes to tienich = 0. Rows whose tienich is neither value print in
                        // neither slip.
                        if (OTH.Adapter.Common.HisPrivateCode.MabvIsKhoTienIch)
                        {
                            DataTable dtbangke = ((DataTable)dgChiTiet.DataSource).Copy();
                            DataView dv = dtbangke.DefaultView;
                            DataView dv1 = dtbangke.DefaultView;
                            dv1.RowFilter = "tienich = 1";
                            DataTable dt1 = dv1.ToTable();
                            // The slip for tienich = 1 lines prints only when such lines exist.
                            // The tienich = 0 slip below always prints, even when it is empty.
                            if (dt1.Rows.Count > 0)
                                InBCChitietC21(dt1, "PHIẾU XUẤT KHO BÁN LẺ HÀNG TIỆN ÍCH");
                            dv.RowFilter = "tienich = 0";
                            DataTable dt = dv.ToTable();
                            InBCChitietC21(dt, "PHIẾU XUẤT KHO BÁN LẺ");
                        }
                        else
                        {
                            DataTable dt = ((DataTable)dgChiTiet.DataSource).Copy();
                            InBCChitietC21(dt, "PHIẾU XUẤT KHO BÁN LẺ");
                        }
                        Cursor = Cursors.Default;
                        StatusWindow.Close();

                        // dain is written and set in the grid after every detail print, without
                        // checking its current value.
                        UpdateDain(txtSoHD.Text, 1);
                        dgDs.SetValue("dain", 1);
                        ctrlbtn.btnThem.Select();
                        break;
                    case "btnThoat":
                        // Exit disposes the form right away, with no check for an unsaved add or
                        // edit.
                        Dispose();
                        break;
                    case "btnWord":
                        // The fee screen opens only when one of the two flags is true and khoaduoc
                        // equals 2. With a flag set but another khoaduoc value, a warning is
                        // shown. With neither flag set, nothing happens.
                        if (OTH.XForms.HosFees.callForm.MabvIsUsedHddtVnpt || OTH.Adapter.Common.HisPrivateCode.MabvUsePrinterCreateThuchi)
                        {
                            if (dmkhocp.khoaduoc.Equals(2))
                            {
                                // A clone of the login gets this form's parent, so changing
                                // parentForm leaves callForm.login's own value untouched.
                                ELogin login = callForm.login.CloneObject<ELogin>();
                                login.parentForm = this.ParentForm;
                                OTH.XForms.HosFees.callForm.ShowFormVPNhaThuoc(login, txtSoHD.Text, txtMaKH.Text, txtMaKH.Text);
                            }
                            else
                            {
                                XMsgBox.Warn("Chức năng này chỉ sử dụng cho nhà thuốc.", this);
                            }
                        }

                        break;
                }
            }
            catch (Exception ex)
            {
                // The shared catch closes the status window and resets the cursor before handing
                // the exception to ClsCommon.CatchException.
                StatusWindow.Close();
                Cursor = Cursors.Default;
                ClsCommon.CatchException(ex);
            }
        }
    }
}
