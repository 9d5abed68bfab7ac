/*
 * Manages the detail lines of an invoice form: picking an item by code or from a stock list,
 * entering a quantity, checking it against available stock, then adding, editing or deleting lines
 * in the in-memory table dtChiTiet that backs the dgChiTiet grid. Deleting a line here sets
 * trangthai to 2 rather than removing the row, and FilterChiTiet hides such rows and rebuilds the
 * computed markup columns before rebinding the grid. Selecting a grid row copies its values into
 * the input boxes, and btnUpdDetail snapshots them into edit fields. The save button then runs
 * AddHangHoa in Them mode or AddHangHoaWhenUpdate in Sua mode, and both hand dtLoHH and dtChiTiet
 * to objXKXuatBL. Lot data in dtLoHH and stockOnHand must be reloaded for the current mahh before
 * each check, because CheckHangHoa adds quantities into dtLoHH in place.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using OTH;
using ClsPostgres = OTH.ClsPostgres;
using OTH.Common;
using OTH.Entity.HosPrinter;
using OTH.Forms.SelectItem;
using System.Collections.Generic;
using OTH.Forms;

namespace HosPrinter.BangKe.Forms
{
    public partial class InvoiceDetailForm : Form
    {
        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted SQL literal; for example
        /// a'b becomes a''b, and null becomes an empty string.
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            return (value ?? "").Replace("'", "''");
        }

        /// <summary>
        /// Clears the item inputs and resets the per-line edit state, so the next save is treated
        /// as a new line rather than an edit of the previous one.
        /// </summary>
        private void SetNullInput()
        {
            // Uses the same true flag that btnDelDetail passes for txtLoaiToa once the grid is
            // empty, and the opposite of the false that the XemCT state applies to these three
            // boxes.
            ClsCommon.setAttrControl(txtMaHang,      true);
            ClsCommon.setAttrControl(cachuongEditBox,true);
            ClsCommon.setAttrControl(txtSoLuong,     true);

            txtMaHang.Text  = "";
            cachuongEditBox.Text = "";
            txtTenHang.Text = "";
            txtDVT.Text     = "";
            txtSoLuong.Value= 0;

            // Clearing bSuaHang, editQuantity and bClickGrid together matters: bSuaHang is passed
            // to the business layer on save, editQuantity is CheckHangHoa's fallback stock, and
            // bClickGrid decides whether AddHangHoaWhenUpdate runs its total-quantity check.
            bSuaHang    = false;
            editQuantity = 0;
            bClickGrid  = false;
        }

        private void txtSoLuong_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the quantity box saves the line directly, the same as clicking
            // btnLuuDetail.
            if (e.KeyCode == Keys.Return)
            {
                btnLuuDetail_Click(btnLuuDetail, e);
            }
            else if (e.KeyCode == Keys.Left)
            {
                // Left only leaves the box when the caret is already at the start, so arrowing
                // within the number still works.
                if (txtSoLuong.SelectionStart == 0)
                {
                    txtMaHang.Focus();
                }
            }
        }

        /// <summary>
        /// Starts entry of a new line: inputs are cleared, fDetail becomes ThemCT, and the Save and
        /// Cancel buttons replace Add and Update.
        /// </summary>
        private void btnAddDetail_Click(object sender, EventArgs e)
        {
            SetNullInput();

            fDetail = FormStatus.ThemCT;
            ButtonStatusDetail(fDetail);
            txtMaHang.Focus();
        }

        /// <summary>
        /// Puts the selected line into edit mode by copying its values into fields that
        /// AddHangHoaWhenUpdate later sends to the business layer. The check on txtTenHang relies
        /// on dataGridChange having filled the boxes from a selected row.
        /// </summary>
        private void btnUpdDetail_Click(object sender, EventArgs e)
        {
            if (txtTenHang.Text.Trim() == "")
            {
                MsgBoxAdv.Warning("Anh (Chị) chưa chọn hàng hóa để chỉnh.");
            }
            else
            {
                bSuaHang = true;

                ClsCommon.setAttrControl(txtMaHang,      true);
                ClsCommon.setAttrControl(cachuongEditBox,true);
                ClsCommon.setAttrControl(txtSoLuong,     true);

                // strMahhUpdate keeps the code being edited, because txtMaHang stays editable and
                // the user may change it before saving.
                strMahhUpdate = txtMaHang.Text.Trim();
                // txtSoLuong holds the total over every visible row with this mahh, as summed in
                // dataGridChange, so editQuantity is that total; CheckHangHoa uses it as the stock
                // figure when no lots are found.
                editQuantity  = Convert.ToDouble(txtSoLuong.Value == DBNull.Value ? 0 : txtSoLuong.Value);
                editVatPrice  = Convert.ToDouble(dgChiTiet.GetValue("giavat") == DBNull.Value ? 0 : dgChiTiet.GetValue("giavat"));
                editSellPrice = Convert.ToDouble(dgChiTiet.GetValue("giaban") == DBNull.Value ? 0 : dgChiTiet.GetValue("giaban"));
                HandungSua    = dgChiTiet.GetValue("handung")?.ToString() ?? "";
                VisaSua       = dgChiTiet.GetValue("visa")?.ToString() ?? "";
                SoloSua       = dgChiTiet.GetValue("solo")?.ToString() ?? "";

                // LẤY TẤT CẢ CÁC DÒNG CÓ MÃ HÀNG MUỐN SỬA
                DataTable dt  = ((DataTable)dgChiTiet.DataSource).DefaultView.ToTable();

                // Clone copies only the columns; the loop below then fills the copy with every
                // visible row of the same mahh, which can be several rows that differ in lot or
                // price.
                dtSuaHangHetTon = dt.Clone();

                foreach (DataRow r in dt.Rows)
                {
                    if ((r["mahh"]?.ToString() ?? "") == txtMaHang.Text.Trim())
                    {
                        dtSuaHangHetTon.Rows.Add(r.ItemArray);
                    }
                }

                // Switches the buttons to ThemCT without changing fDetail, so Save and Cancel
                // appear while bSuaHang marks the save as an edit.
                ButtonStatusDetail(FormStatus.ThemCT);
                txtMaHang.Focus();
            }
        }

        /// <summary>
        /// Removes the selected mahh from the invoice after confirmation. In Them mode the business
        /// layer is told first through DeleteDetail; in both modes every visible row with that mahh
        /// gets trangthai 2, which FilterChiTiet then hides.
        /// </summary>
        private void btnDelDetail_Click(object sender, EventArgs e)
        {
            if (txtTenHang.Text.Trim() == "")
            {
                MsgBoxAdv.Warning("Anh (Chị) chưa chọn hàng hóa để xóa.");
            }
            else if (MsgBoxAdv.Confirm("Anh (Chị) có chắc xóa hàng hóa khỏi phiếu?"))
            {
                string mahh      = txtMaHang.Text.Trim();
                double giavat    = Convert.ToDouble("0" + dgChiTiet.GetValue("giavat")?.ToString());
                double giaban     = Convert.ToDouble("0" + dgChiTiet.GetValue("giaban")?.ToString());
                string handung   = dgChiTiet.GetValue("handung")?.ToString() ?? "";
                string visa      = dgChiTiet.GetValue("visa")?.ToString() ?? "";
                string solo      = dgChiTiet.GetValue("solo")?.ToString() ?? "";
                // The "0" prefix turns a null or empty value into 0 before conversion; for example
                // "5" becomes "05", which is 5.
                double dSoLuong  = Convert.ToDouble("0" + txtSoLuong.Value?.ToString()) * -1;

                if (fStatus == FormStatus.Them)
                {
                    // This filter narrows the default view to the live rows of this mahh so that
                    // ToTable below passes only those rows to DeleteDetail; FilterChiTiet later
                    // replaces it with the plain trangthai filter.
                    dtChiTiet.DefaultView.RowFilter = " mahh = '" + txtMaHang.Text.Trim().Replace("'", "''") + "' and trangthai <> '2' ";

                    objXKXuatBL.DeleteDetail(
                        strMaKhoCP,
                        NgayLV,
                        txtSoHD.Text.Trim(),
                        txtMaHang.Text.Trim(),
                        dtChiTiet.DefaultView.ToTable(),
                        v_QuanlyKhoTheoLoHangHoa
                    );

                    // SET TRẠNG THÁI TRÊN GRID
                    foreach (DataRow r in dtChiTiet.Rows)
                    {
                        string mahh_   = r["mahh"]?.ToString() ?? "";
                        string trangthai = r["trangthai"]?.ToString() ?? "";

                        // Rows already marked 2 are skipped, so deleting twice does not touch them
                        // again; the mark is applied to all lots of the same mahh, not just the
                        // selected row.
                        if (trangthai != "2")
                        {
                            if (mahh == mahh_)
                            {
                                r["trangthai"] = 2;
                                dtChiTiet.AcceptChanges();
                            }
                        }
                    }
                }
                else if (fStatus == FormStatus.Sua)
                {
                    // SET TRẠNG THÁI TRÊN GRID
                    foreach (DataRow r in dtChiTiet.Rows)
                    {
                        string trangthai = r["trangthai"]?.ToString() ?? "";
                        string mahh_     = r["mahh"]?.ToString() ?? "";

                        double giavat_   = Convert.ToDouble("0" + r["giavat"]?.ToString());
                        double giaban_    = Convert.ToDouble("0" + r["giaban"]?.ToString());
                        string handung_  = r["handung"]?.ToString() ?? "";
                        string visa_     = r["visa"]?.ToString() ?? "";
                        string solo_     = r["solo"]?.ToString() ?? "";

                        if (trangthai != "2")
                        {
                            if (mahh == mahh_)
                            {
                                r["trangthai"] = 2;
                                dtChiTiet.AcceptChanges();
                            }
                        }
                    }
                }

                // Rebinds the grid so the marked rows disappear, then clears the inputs.
                FilterChiTiet();
                SetNullInput();

                // With no lines left, txtLoaiToa gets the true flag again, so the user can change
                // it before adding the first new line.
                if (dgChiTiet.RowCount == 0)
                {
                    ClsCommon.setAttrControl(txtLoaiToa, true);
                }
            }
        }

        /// <summary>
        /// Saves the current input line through the path matching fStatus; in any other status
        /// nothing is saved. A successful save reopens a blank line for the next item, and any
        /// exception is passed to ClsCommon.CatchException instead of escaping the handler.
        /// </summary>
        private void btnLuuDetail_Click(object sender, EventArgs e)
        {
            try
            {
                bool bDaLuu = false;

                if (fStatus == FormStatus.Them)
                {
                    if (AddHangHoa()) bDaLuu = true;
                }
                else if (fStatus == FormStatus.Sua)
                {
                    if (AddHangHoaWhenUpdate()) bDaLuu = true;
                }

                if (bDaLuu)
                {
                    btnAddDetail_Click(btnAddDetail, e);

                    // After the first saved line txtLoaiToa is passed false if it is not ReadOnly;
                    // the delete path passes true again only when the grid becomes empty.
                    if (!txtLoaiToa.ReadOnly)
                    {
                        ClsCommon.setAttrControl(txtLoaiToa, false);
                    }
                    txtTonCuoi.Clear();
                }
            }
            catch (Exception ex)
            {
                ClsCommon.CatchException(ex);
            }
        }

        /// <summary>
        /// Cancels entry or editing and returns the buttons to the XemCT state, which also applies
        /// false to the item inputs.
        /// </summary>
        private void btnBoquaDetail_Click(object sender, EventArgs e)
        {
            SetNullInput();
            ButtonStatusDetail(FormStatus.XemCT);
        }

        /// <summary>
        /// Sets button visibility for three states; any other status leaves the buttons as they
        /// are. XemForm does not set Enabled on Add or Update, so those keep whatever an earlier
        /// state left.
        /// </summary>
        private void ButtonStatusDetail(FormStatus pStatus)
        {
            if (pStatus == FormStatus.XemForm)
            {
                btnLuuDetail.Visible    = false;
                btnAddDetail.Visible    = true;
                btnBoquaDetail.Visible  = false;
                btnUpdDetail.Visible    = true;
                btnDelDetail.Enabled    = false;
            }
            else if (pStatus == FormStatus.XemCT)
            {
                btnLuuDetail.Visible    = false;
                btnAddDetail.Visible    = true;
                btnAddDetail.Enabled    = true;
                btnBoquaDetail.Visible  = false;
                btnUpdDetail.Visible    = true;
                btnUpdDetail.Enabled    = true;
                btnDelDetail.Enabled    = true;

                ClsCommon.setAttrControl(txtMaHang,       false);
                ClsCommon.setAttrControl(cachuongEditBox, false);
                ClsCommon.setAttrControl(txtSoLuong, false);
            }
            else if (pStatus == FormStatus.ThemCT)
            {
                btnLuuDetail.Visible    = true;
                btnAddDetail.Visible    = false;
                btnBoquaDetail.Visible  = true;
                btnBoquaDetail.Enabled  = true;
                btnUpdDetail.Visible    = false;
                btnDelDetail.Enabled    = false;
            }
        }
        /// <summary>
        /// Reads dain for one invoice, matched on sohd, current warehouse, month and year, loaixn
        /// xbl and xoa 0; the value comes back as a string from CmdPgSQL.GetString.
        /// </summary>
        private string GetDain(string pSoHD)
        {
            string strSQL = "";
            strSQL  = " select dain from current.chungtu "
                    + "   where sohd    = " + pSoHD.toPgVAR()
                    + "   and khole   = '" + EscapeSqlText(strMaKhoCP) + "'"
                    + "   and thangkt = '" + EscapeSqlText(strThang) + "'"
                    + "   and namkt   = '" + EscapeSqlText(strNam) + "'"
                    + "   and loaixn  = 'xbl' "
                    + "   and xoa     = 0 ";
            return ClsPostgres.CmdPgSQL.GetString(strSQL);
        }

        /// <summary>
        /// Checks every visible grid line against the lots in stock. For each line it reloads that
        /// item's lots, adds back quantities of matching rows in dtChinh, and sums toncuoi. It
        /// returns false at the first line whose own soluong exceeds that sum, after showing an
        /// error.
        /// </summary>
        private bool CheckHangHoaKhiSaveUpdate()
        {
            DataTable dt = ((DataTable)dgChiTiet.DataSource).DefaultView.ToTable();
            bool bDuTon = true;
            foreach (DataRow r in dt.Rows)
            {
                double slxuat = Convert.ToDouble(ClsCommon.CheckNullObject(r["soluong"]));

                // dtLoHH is replaced for each grid row, so the adding-back below always starts
                // from freshly loaded toncuoi values.
                dtLoHH.Clear();
                dtLoHH = objXKXuatBL.GetCacLoHangHoa( // KIỂM TRA THEO KHO CHẴN LẺ
                    strThang,
                    strNam,
                    r["mahh"]?.ToString() ?? "",
                    strMaKhoCP.ToUpper()
                ).Copy();

                // Example: lots with toncuoi 3 and 5 and one matching dtChinh row of 2 on the
                // first lot give 5 + 5 = 10; a line with soluong 12 then fails the check.
                double sltt = 0;
                foreach (DataRow r1 in dtLoHH.Rows)
                {
                    foreach (DataRow r2 in dtChinh.Rows)
                    {
                        bool bcheck = true;
                        // With lot tracking the lot number must match too. Otherwise a lot
                        // matches on item, VAT price, sale price and expiry.
                        if (v_QuanlyKhoTheoLoHangHoa == V_QuanlyKhoTheoLoHangHoa.Co)
                            bcheck = r1["solo"].ToString() == r2["solo"].ToString();

                        if (r1["mahh"].ToString() == r2["mahh"].ToString()
                        && r1["giavat"].ToString() == r2["giavat"].ToString()
                        && r1["giaxuat"].ToString() == r2["giaban"].ToString()
                        && r1["handung"].ToString() == r2["handung"].ToString()
                        && bcheck)
                        {
                            // Adds the dtChinh quantity into the lot's toncuoi in place, so the
                            // sum below includes the quantity already held by that matching row.
                            r1["toncuoi"] = Convert.ToDouble(r1["toncuoi"]) + Convert.ToDouble(r2["soluong"]);
                        }
                    }

                    // Every lot is summed after its adding-back, matched or not.
                    sltt = sltt + Convert.ToDouble(r1["toncuoi"]);
                }

                if (sltt < slxuat)
                {
                    MsgBoxAdv.Error("Số lượng hàng [" + r["mahh"]?.ToString() + "] tồn kho < số lượng xuất.");
                    bDuTon = false;
                    break;
                }
            }

            return bDuTon;
        }

        /// <summary>
        /// Marks an invoice as printed by updating both current.chungtu and current.pshdxn in one
        /// batch separated by a semicolon. Only chungtu gets solanin incremented; both tables
        /// receive dain, userin and the local timestamp. Errors go back to the caller.
        /// </summary>
        public void UpdateDain(string pSoHD, int pDaIn)
        {
            try
            {
                string strSql   = "";
                strSql  += " update current.chungtu set solanin = solanin + 1, ngayin = LOCALTIMESTAMP, ";
                strSql  += "   dain = " + pDaIn + ", userin = '" + EscapeSqlText(strUserName) + "'";
                strSql  += "   where sohd    = " + pSoHD.toPgVAR();
                strSql  += "   and khole   = '" + EscapeSqlText(strMaKhoCP) + "'";
                strSql  += "   and thangkt = '" + EscapeSqlText(strThang) + "'";
                strSql  += "   and namkt   = '" + EscapeSqlText(strNam) + "'";
                strSql  += "   and loaixn  = 'xbl' ";
                strSql  += "   and xoa     = 0 ";
                strSql  += ";";
                strSql  += " update current.pshdxn set ";
                strSql  += "   dain = " + pDaIn + ", userin = '" + EscapeSqlText(strUserName) + "', ngayin = LOCALTIMESTAMP ";
                strSql  += "   where sohd    = " + pSoHD.toPgVAR();
                strSql  += "   and khole   = '" + EscapeSqlText(strMaKhoCP) + "'";
                strSql  += "   and thangkt = '" + EscapeSqlText(strThang) + "'";
                strSql  += "   and namkt   = '" + EscapeSqlText(strNam) + "'";
                strSql  += "   and loaixn  = 'xbl' ";
                strSql  += "   and xoa     = 0 ";

                ClsPostgres.CmdPgSQL.ExecuteSQL(strSql, null);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// In Xem status, a change of invoice number reloads its detail lines into the grid and
        /// adds the markup columns from the selected dgDs row.
        /// </summary>
        private void txtSoHD_TextChanged(object sender, EventArgs e)
        {
            if (fStatus.Equals(FormStatus.Xem))
            {
                if (dgDs.RootTable != null)
                {
                    load_DVTuoi();
                    // load_DVTuoi is called before setting mcboDVTuoi.Value, so the combo has its
                    // list when the id from dgDs is applied.
                    mcboDVTuoi.Value = Convert.ToInt32((dgDs.GetValue("id")).toDecimal());
                }

                dgChiTiet.DataSource = objXKXuatBL.GetChungTuDetail(txtSoHD.Text, NumberNgaylv, rdoCaThang.Checked);
                DataTable dt         = (DataTable)dgChiTiet.DataSource;
                if (dt != null && dt.Columns.Count > 0)
                {
                    // The ptbanle column takes a constant expression, so every row shows the same
                    // percentage taken from dgDs.
                    dt.Columns.Add("ptbanle", typeof(decimal), Convert.ToDecimal("0" + dgDs.GetValue("ptbanle")?.ToString()).ToString());
                    // Example: with ptbanle 10 and thanhtien 200, thanhtientang is 200 + 200 *
                    // 0.01 * 10 = 220.
                    dt.Columns.Add("thanhtientang", typeof(decimal), "[thanhtien] + ([thanhtien] * 0.01 * " + Convert.ToDecimal("0" + dgDs.GetValue("ptbanle")?.ToString()).ToString() + ")");
                }
                // Clone copies the columns of the loaded table, including both expression columns,
                // but no rows, so dtChiTiet starts empty with the grid's layout.
                dtChiTiet = ((DataTable)dgChiTiet.DataSource).Clone();
            }
        }

        private void cboNgay_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                txtHoTenBS.Focus();
            }
        }

        /// <summary>
        /// Reloads the lot rows and the stock total for one mahh into dtLoHH and stockOnHand. The
        /// copy is the table CheckHangHoa later changes in place.
        /// </summary>
        private void GetCacLoHangHoa(string pMahh)
        {
            dtLoHH.Clear();
            dtLoHH          = objXKXuatBL.GetCacLoHangHoa(pMahh).Copy();
            stockOnHand     = objXKXuatBL.GetHangHoaTonCuoi(pMahh);
        }

        /// <summary>
        /// Opens a list of items with stock above zero in the current warehouse, month and year,
        /// lets the user pick one, and fills the item inputs from it. strKho narrows the list to
        /// kho 06, to anything but 06, or to no kho filter.
        /// </summary>
        private void DisplayDanhMuc()
        {
            string strKho = "";

            if (fStatus == FormStatus.Them)
            {
                // Only when strDongvaTayDuoc is 01 or 06 does txtLoaiToa pick the narrowed list;
                // any other txtLoaiToa value leaves strKho empty and the full list is used.
                if (strDongvaTayDuoc == "01" || strDongvaTayDuoc == "06")
                {
                    if (txtLoaiToa.Text.Trim() == "06")
                    {
                        strKho = txtLoaiToa.Text.Trim();
                    }
                    else if (txtLoaiToa.Text.Trim() == "01")
                    {
                        strKho = txtLoaiToa.Text.Trim();
                    }
                }
                else
                {
                    strKho = "";
                }
            }
            if (fStatus == FormStatus.Sua)
            {
                if (strDongvaTayDuoc == "01" || strDongvaTayDuoc == "06")
                {
                    if (txtLoaiToa.Text.Trim() == "06")
                    {
                        strKho = "06";
                    }
                    else if (txtLoaiToa.Text.Trim() == "01")
                    {
                        strKho = "01";
                    }
                }
                else
                {
                    strKho = "";
                }
            }

            // TIỆN ÍCH CHỌN HÀNG HÓA
            string TienIch = "";
            // TienIchChon 2 keeps items with tienich 1, 1 keeps items with tienich 0 or null, and
            // any other value adds no filter.
            if (ckTienIchHangHoa.TienIchChon == 2)
            {
                TienIch = " AND COALESCE(b.tienich,0) = 1";
            }
            if (ckTienIchHangHoa.TienIchChon == 1)
            {
                TienIch = " AND COALESCE(b.tienich,0) = 0";
            }

            string strSQL   = "";
            if (strKho == "06")
            {
                // Row-level stock must be positive to be listed, and the shown toncuoi is summed
                // toncuoi minus summed tamxuat, with NULLIF turning an exact zero into null; for
                // example toncuoi 10 and tamxuat 4 show 6. Rows with uutien 2 are left out.
                strSQL  = "  select k.mahh,b.tenhh,b.tenhc,b.dvt,b.kho,b.manhom, "
                        + "         NULLIF(coalesce(sum(k.toncuoi),0) - coalesce(sum(k.tamxuat),0) ,0) as toncuoi "
                        + "  from current.pstonkho k "
                        + "  left join current.dmthuoc b on k.mahh = b.mahh "
                        + "  where k.khocp   = '" + EscapeSqlText(strMaKhoCP) + "'"
                        + "   and k.thangkt = '" + EscapeSqlText(strThang) + "'"
                        + "   and k.namkt   = '" + EscapeSqlText(strNam) + "'"
                        + "   and k.uutien != '2' "
                        + "   and b.kho     = '06' "
                        + "   and coalesce(k.toncuoi,0) - coalesce(k.tamxuat,0) > 0 " + TienIch
                        + " group by k.mahh,b.tenhh,b.tenhc,b.dvt,b.kho,b.manhom "
                        + " order by k.mahh ";
            }
            else if (strKho == "01")
            {
                strSQL  = "  select k.mahh,b.tenhh,b.tenhc,b.dvt,b.kho,b.manhom, "
                        + "         NULLIF(coalesce(sum(k.toncuoi),0) - coalesce(sum(k.tamxuat),0) ,0) as toncuoi "
                        + "  from current.pstonkho k "
                        + "  left join current.dmthuoc b on k.mahh = b.mahh "
                        + "  where k.khocp   = '" + EscapeSqlText(strMaKhoCP) + "'"
                        + "   and k.thangkt = '" + EscapeSqlText(strThang) + "'"
                        + "   and k.namkt   = '" + EscapeSqlText(strNam) + "'"
                        + "   and k.uutien != '2' "
                        + "   and b.kho    != '06' "
                        + "   and coalesce(k.toncuoi,0) - coalesce(k.tamxuat,0) > 0 " + TienIch
                        + " group by k.mahh,b.tenhh,b.tenhc,b.dvt,b.kho,b.manhom "
                        + " order by k.mahh ";
            }
            else
            {
                strSQL  = "  select k.mahh,b.tenhh,b.tenhc,b.dvt,b.kho,b.manhom, "
                        + "         NULLIF(coalesce(sum(k.toncuoi),0) - coalesce(sum(k.tamxuat),0) ,0) as toncuoi "
                        + "  from current.pstonkho k "
                        + "  left join current.dmthuoc b on k.mahh = b.mahh "
                        + "  where k.khocp   = '" + EscapeSqlText(strMaKhoCP) + "'"
                        + "   and k.thangkt = '" + EscapeSqlText(strThang) + "'"
                        + "   and k.namkt   = '" + EscapeSqlText(strNam) + "'"
                        + "   and k.uutien != '2' "
                        + "   and coalesce(k.toncuoi,0) - coalesce(k.tamxuat,0) > 0 " + TienIch
                        + " group by k.mahh,b.tenhh,b.tenhc,b.dvt,b.kho,b.manhom "
                        + " order by k.mahh ";
            }

            XFrmSelectDataRow dsf   = ClsSelectItem.newFormSelect(strSQL,
                "Danh sách sản phẩm", this,
                new string[] { "Mshh", "Tên thuốc", "Hoạt chất", "Đvt", "Kho", "Mã nhóm", "Tồn kho" });
            dsf.reBestFix(new string[] { "Mshh", "Đvt", "Kho", "Mã nhóm", "Tồn kho" });
            dsf.ShowDialog();
            // The selected row is read before Dispose; when no row is returned, the inputs stay
            // unchanged.
            DataRow r               = dsf.objSELECT;
            dsf.Dispose();

            if (r != null)
            {
                string mahh         = r["mahh"].toVString();

                txtMaHang.Text      = mahh;
                txtTenHang.Text     = r["tenhh"].toVString();
                txtDVT.Text         = r["dvt"].toVString();

                // Loads lots and stockOnHand for the chosen item, then shows that stock and moves
                // to the quantity box.
                GetCacLoHangHoa(mahh);

                txtTonCuoi.Value = stockOnHand;
                txtSoLuong.Select();
            }
        }
        /// <summary>
        /// Keys in the item code box: Up goes back to numSoNgayUong if it is shown, otherwise to
        /// txtHoTenBS; Escape goes to the main Save button when it is visible; F2 opens the item
        /// list; Enter looks up the typed code.
        /// </summary>
        private void txtMaHang_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Up:
                    if (numSoNgayUong.Visible)
                    {
                        numSoNgayUong.Select();
                    }
                    else
                    {
                        txtHoTenBS.Select();
                    }
                    break;
                case Keys.Escape:
                    if (ctrlbtn.btnLuu.Visible)
                    {
                        ctrlbtn.btnLuu.Focus();
                    }
                    break;
                case Keys.F2:
                    DisplayDanhMuc();
                    break;
                case Keys.Return:
                    if (txtMaHang.Text.Trim() != "")
                    {
                        // A code that returns no item, and an empty box, both fall back to the
                        // item list, so Enter always ends with either a known item or the dialog.
                        Hashtable hs = objXKXuatBL.GetHangHoa(txtMaHang.Text.Trim());
                        if (hs != null && hs.Count > 0)
                        {
                            txtTenHang.Text = hs["tenhh"]?.ToString() ?? "";
                            txtDVT.Text     = hs["dvt"]?.ToString() ?? "";

                            stockOnHand     = objXKXuatBL.GetHangHoaTonCuoi(txtMaHang.Text.Trim());
                            txtTonCuoi.Value= stockOnHand;

                            // The lot rows are reloaded here as in GetCacLoHangHoa, so a later
                            // CheckHangHoa works on the item now in the box.
                            dtLoHH.Clear();
                            dtLoHH = objXKXuatBL.GetCacLoHangHoa(txtMaHang.Text.Trim()).Copy();

                            txtSoLuong.Select();
                        }
                        else
                        {
                            DisplayDanhMuc();
                        }
                    }
                    else
                    {
                        DisplayDanhMuc();
                    }
                    break;
            }
        }

        /// <summary>
        /// Rebuilds the two markup columns from the current numPTBanLe value, hides rows with
        /// trangthai 2, and rebinds the grid. The columns must be removed first because the
        /// percentage is written into the expression text and Add would fail on an existing name.
        /// </summary>
        private void FilterChiTiet()
        {
            if (dtChiTiet.Columns.Contains("thanhtientang"))
            {
                dtChiTiet.Columns.Remove("thanhtientang");
            }
            if (dtChiTiet.Columns.Contains("ptbanle"))
            {
                dtChiTiet.Columns.Remove("ptbanle");
            }
            // Example: numPTBanLe 5 and thanhtien 1000 give thanhtientang 1000 + 1000 * 0.01 * 5 =
            // 1050.
            dtChiTiet.Columns.Add("thanhtientang", typeof(decimal), "[thanhtien]+([thanhtien]*0.01*" + numPTBanLe.Value?.ToString() + ")");
            dtChiTiet.Columns.Add("ptbanle", typeof(decimal), numPTBanLe.Value?.ToString() ?? "");
            dtChiTiet.DefaultView.RowFilter = " trangthai <> '2' ";
            dgChiTiet.DataSource = dtChiTiet;
            dgChiTiet.Refetch();
        }
        /// <summary>
        /// Validates and adds a line in Them mode. Checks run in order: an item must be chosen, the
        /// quantity must be above zero, and stockOnHand must cover it; on success the business
        /// layer updates dtChiTiet and the grid is refreshed.
        /// </summary>
        private bool AddHangHoa()
        {
            double slxuat   = 0;
            double songayuong = 0;
            if (numSoNgayUong.Visible)
            {
                songayuong  = Convert.ToDouble(numSoNgayUong.Value == DBNull.Value ? 0 : numSoNgayUong.Value);
            }
            // For strDongvaTayDuoc 06 the quantity is multiplied by numSoNgayUong; for example 3
            // and 5 give slxuat 15. If numSoNgayUong is hidden, songayuong stays 0, slxuat is 0,
            // and the check below rejects the line.
            if (strDongvaTayDuoc != "06")
            {
                slxuat = Convert.ToDouble(txtSoLuong.Value);
            }
            else
            {
                slxuat = songayuong * Convert.ToDouble(txtSoLuong.Value);
            }

            // Lots and stockOnHand are reloaded just before the checks, so the comparison uses
            // current stock for the code now in the box.
            GetCacLoHangHoa(txtMaHang.Text.Trim());

            if (txtTenHang.Text == "")
            {
                MsgBoxAdv.Warning("Phải nhập thông tin thuốc - VTTH.");
                txtMaHang.Select();
                return false;
            }
            else if (slxuat <= 0)
            {
                MsgBoxAdv.Warning("Số lượng phải lớn hơn 0.");
                txtSoLuong.Select();
                return false;
            }
            else if (stockOnHand < slxuat)
            {
                MsgBoxAdv.Warning("Số lượng xuất phải <= số lượng tồn.");
                txtSoLuong.Select();
                return false;
            }
            else
            {
                string action   = "";

                if (fStatus == FormStatus.Them) action = "T";
                if (fStatus == FormStatus.Sua) action = "S";

                // bSuaHang and strMahhUpdate tell the business layer whether this save replaces an
                // existing mahh, as set by btnUpdDetail.
                objXKXuatBL.AddHangHoa(
                    strMaKhoCP,
                    bSuaHang,
                    action,
                    NgayLV,
                    txtSoHD.Text,
                    strMahhUpdate,
                    txtMaHang.Text.Trim(),
                    slxuat,
                    dtLoHH,
                    dtChiTiet,
                    v_QuanlyKhoTheoLoHangHoa,
                    cachuongEditBox.Text
                );

                FilterChiTiet();
                txtMaHang.Select();

                return true;
            }
        }

        /// <summary>
        /// Returns true when stock is not enough, which is the reverse of
        /// CheckHangHoaKhiSaveUpdate. It sums toncuoi over dtLoHH after adding back matching
        /// dtChinh quantities, stores the total in tonkhott for AddHangHoaWhenUpdate, and compares
        /// it with the raw txtSoLuong value.
        /// </summary>
        private bool CheckHangHoa()
        {
            double slxuat = Convert.ToDouble(txtSoLuong.Value);
            // tonkhott is a field, so the value computed here is also what AddHangHoaWhenUpdate
            // compares against in its total check.
            tonkhott = 0;
            if (dtLoHH.Rows.Count > 0)
            {
                foreach (DataRow r1 in dtLoHH.Rows)
                {
                    foreach (DataRow r2 in dtChinh.Rows)
                    {
                        // Without lot tracking lots match without comparing the lot number. With
                        // lot tracking the solo must be the same too.
                        if (v_QuanlyKhoTheoLoHangHoa == V_QuanlyKhoTheoLoHangHoa.Khong)
                        {
                            if ((r1["mahh"]?.ToString() ?? "") == (r2["mahh"]?.ToString() ?? "")
                                && r1["giavat"].ToString() == r2["giavat"].ToString()
                                && r1["giaxuat"].ToString() == r2["giaban"].ToString()
                                && r1["handung"].ToString() == r2["handung"].ToString()
                            )
                            {
                                // This changes dtLoHH in place; the same table, with these added
                                // quantities, is then passed to AddHangHoaWhenUpdate.
                                r1["toncuoi"] = Convert.ToDouble(r1["toncuoi"]) + Convert.ToDouble(r2["soluong"]);
                            }
                        }
                        else
                        {
                            if ((r1["mahh"]?.ToString() ?? "") == (r2["mahh"]?.ToString() ?? "")
                                && r1["giavat"].ToString() == r2["giavat"].ToString()
                                && r1["giaxuat"].ToString() == r2["giaban"].ToString()
                                && r1["handung"].ToString() == r2["handung"].ToString()
                                && r1["solo"].ToString() == r2["solo"].ToString()
                            )
                            {
                                r1["toncuoi"] = Convert.ToDouble(r1["toncuoi"]) + Convert.ToDouble(r2["soluong"]);
                            }
                        }
                    }

                    tonkhott = tonkhott + Convert.ToDouble(r1["toncuoi"]);
                }
            }
            else
            {
                // With no lot rows the stock falls back to editQuantity, the quantity captured
                // when editing began, or 0 after SetNullInput.
                tonkhott = editQuantity;
            }

            if (tonkhott < slxuat)
            {
                MsgBoxAdv.Error("Số lượng tồn kho < số lượng xuất.");
                txtSoLuong.Select();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Validates and saves a line in Sua mode. After the name and quantity checks, CheckHangHoa
        /// computes tonkhott from refreshed lots, and unless the line came from a grid click, all
        /// live lines of the same mahh plus the new quantity must fit in that stock.
        /// </summary>
        private bool AddHangHoaWhenUpdate()
        {
            double slxuat = 0;
            double songayuong = 0;
            if (numSoNgayUong.Visible)
            {
                songayuong = Convert.ToDouble(numSoNgayUong.Value == DBNull.Value ? 0 : numSoNgayUong.Value);
            }

            // The quantity rule matches AddHangHoa: for strDongvaTayDuoc 06, slxuat is
            // numSoNgayUong times the entered quantity.
            if (strDongvaTayDuoc != "06")
            {
                slxuat = Convert.ToDouble(txtSoLuong.Value);
            }
            else
            {
                slxuat = songayuong * Convert.ToDouble(txtSoLuong.Value);
            }

            // Reloading the lots here must come before CheckHangHoa, which adds dtChinh quantities
            // into them and would double count on a table that was already adjusted.
            GetCacLoHangHoa(txtMaHang.Text.Trim());

            if (txtTenHang.Text == "")
            {
                MsgBoxAdv.Warning("Phải nhập thông tin hàng hóa.");
                txtMaHang.Select();
                return false;
            }
            else if (slxuat <= 0)
            {
                MsgBoxAdv.Warning("Số lượng phải lớn hơn 0.");
                txtSoLuong.Select();
                return false;
            }
            else if (CheckHangHoa()) return false;
            else
            {
                // KIỂM TRA SỐ LƯỢNG TỒN KHO PHẢI LỚN HƠN TỔNG SỐ LƯỢNG XUẤT TRÊN BẢNG TẠM
                if (!bClickGrid)
                {
                    // Example: tonkhott 10, live rows of this mahh summing 6, and a new quantity
                    // of 5 give 11, which is more than 10, so the save is refused.
                    double sltt = 0;
                    foreach (DataRow r2 in dtChiTiet.Rows)
                    {
                        if ((r2["trangthai"]?.ToString() ?? "") != "2")
                        {
                            if ((r2["mahh"]?.ToString() ?? "") == txtMaHang.Text.Trim())
                            {
                                sltt = sltt + Convert.ToDouble("0" + r2["soluong"]?.ToString());
                            }
                        }
                    }
                    if (tonkhott < sltt + Convert.ToDouble(txtSoLuong.Value))
                    {
                        MsgBoxAdv.Warning("Số lượng xuất phải <= số lượng tồn.");
                        txtSoLuong.Select();
                        return false;
                    }
                }

                string action   = "";
                if (fStatus == FormStatus.Them) action = "T";
                if (fStatus == FormStatus.Sua) action = "S";

                // visa and solo are read from the current grid row here, but the call below passes
                // VisaSua and SoloSua captured in btnUpdDetail.
                string visa     = dgChiTiet.GetValue("visa")?.ToString() ?? "";
                string solo     = dgChiTiet.GetValue("solo")?.ToString() ?? "";

                // Besides the new line, this sends the values captured at edit start and
                // dtSuaHangHetTon, the rows that held the edited mahh, so the business layer can
                // replace them in dtChiTiet.
                objXKXuatBL.AddHangHoaWhenUpdate(
                    strMaKhoCP,
                    bSuaHang,
                    action,
                    NgayLV,
                    txtSoHD.Text,
                    strMahhUpdate,
                    txtMaHang.Text.Trim(),
                    txtTenHang.Text,
                    txtDVT.Text,
                    slxuat,
                    editVatPrice,
                    editSellPrice,
                    HandungSua,
                    VisaSua,
                    SoloSua,
                    dtSuaHangHetTon,
                    dtLoHH,
                    dtChiTiet,
                    cachuongEditBox.Text
                );

                FilterChiTiet();
                SetNullInput();
                txtMaHang.Select();

                return true;
            }
        }

        private void txtLyDo_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                txtMaHang.Select();
            }
        }

        /// <summary>
        /// Selection changes refresh the input boxes without setting bClickGrid, so only a real
        /// click switches the buttons to XemCT.
        /// </summary>
        private void dgChiTiet_SelectionChanged(object sender, EventArgs e)
        {
            dataGridChange();
        }

        private void dgChiTiet_Click(object sender, EventArgs e)
        {
            bClickGrid = true;
            dataGridChange();
        }

        /// <summary>
        /// Copies the current grid row into the input boxes and the selection fields. The quantity
        /// shown is the total over all visible rows with the same mahh, not just the current row;
        /// for example rows of 4 and 6 show 10. Any exception while reading clears the inputs
        /// instead.
        /// </summary>
        private void dataGridChange()
        {
            try
            {
                string mahh = dgChiTiet.GetValue("mahh")?.ToString() ?? "";
                DataTable dt = null;

                if (dgChiTiet.DataSource != null)
                {
                    dt = ((DataTable)dgChiTiet.DataSource).DefaultView.ToTable();
                }

                double songuyen = 0;
                // CỘNG TẤT CẢ CÁC DÒNG CÓ MÃ HÀNG
                if (dt != null)
                {
                    foreach (DataRow r in dt.Rows)
                    {
                        if ((r["mahh"]?.ToString() ?? "") == mahh)
                        {
                            songuyen += Convert.ToDouble(ClsCommon.CheckNullObject(r["soluong"]));
                        }
                    }
                }
                txtMaHang.Text  = mahh;
                cachuongEditBox.Text = dgChiTiet.GetValue("cachuong").toVString();
                txtTenHang.Text = dgChiTiet.GetValue("tenhh")?.ToString() ?? "";
                txtDVT.Text     = dgChiTiet.GetValue("dvt")?.ToString() ?? "";
                txtSoLuong.Value= songuyen;

                strMaHang       = dgChiTiet.GetValue("mahh")?.ToString() ?? "";
                vatPrice        = Convert.ToDouble(dgChiTiet.GetValue("giavat"));
                sellPrice       = Convert.ToDouble(dgChiTiet.GetValue("giaban"));
                strHangDung     = dgChiTiet.GetValue("handung")?.ToString() ?? "";
                dSoLuong        = songuyen;

                // In Xem status a click only fills the boxes; in other statuses it also switches
                // to XemCT and applies false to the item inputs.
                if (bClickGrid && fStatus != FormStatus.Xem)
                {
                    ButtonStatusDetail(FormStatus.XemCT);

                    ClsCommon.setAttrControl(txtMaHang,       false);
                    ClsCommon.setAttrControl(cachuongEditBox, false);
                    ClsCommon.setAttrControl(txtSoLuong, false);

                    // If the grid has no rows the boxes are cleared and focus returns to the item
                    // code.
                    if (dgChiTiet.RowCount == 0)
                    {
                        SetNullInput();
                        txtMaHang.Select();
                    }
                }
            }
            catch
            {
                SetNullInput();
            }
        }

    }
}
