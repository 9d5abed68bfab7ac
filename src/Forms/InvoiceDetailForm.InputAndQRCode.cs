/*
 * Supplies the input-side event handlers and the QR payment display for InvoiceDetailForm. Enter,
 * Up and Left keys pass focus along a fixed chain of patient, age, address, diagnosis, doctor,
 * prescription-type, days and item boxes, while Enter/Leave handlers switch each box's highlight
 * on and off through ClsCommon.setBackControl. Age and birth date are kept in step both ways:
 * tinhTuoi derives the age number and unit from the date, and tinhNgaySinh derives the date from
 * the age number and unit. The QR part runs only when IsUseQRCode is true; it builds a QRPay from
 * the form's fields and the dgChiTiet lines, shows it on a second screen when the list selection
 * changes, and reports payment status on request.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using OTH.Common;
using OTH.Entity;
using OTH.Entity.current;
using OTH.Entity.HosFees;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace HosPrinter.BangKe.Forms
{
    public partial class InvoiceDetailForm : Form
    {
        #region Input handling
        /// <summary>
        /// Refuses to close while fStatus is Them or Sua, warning the user and cancelling the close
        /// so unsaved edits stay on screen.
        /// </summary>
        private void FrmXKKhoLe_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.fStatus.Equals(FormStatus.Them) || this.fStatus.Equals(FormStatus.Sua))
            {
                MsgBoxAdv.Warning("Dữ liệu đang hiệu chỉnh.");
                e.Cancel = true;
            }
            return;
        }

        private void tinhTuoi_Leave(object sender, EventArgs e)
        {
            // When the status text starts with "Xem", nothing is rewritten, so leaving a box never
            // changes the date or age.
            if (fStatus.toVString().StartsWith("Xem"))
                return;
            // One handler serves several controls, so the sender's Name picks the direction: the
            // age boxes rewrite the birth date, and the date box recomputes the age.
            var nameControl = OTH.Common.O.GetValueProperty(sender, "Name").toVString();

            if (nameControl == "mcboDVTuoi" || nameControl == "numTuoi")
            {
                if (this.mcboDVTuoi.Text == "Ngày")
                {
                    // Day ages count back from today. Month and year ages keep the day, and year
                    // ages keep the month, of the date already in the box; a day past the end of
                    // the month found becomes its last day.
                    this.cboNgaySinh.Value = DateTime.Today.AddDays(this.numTuoi.Value * -1);
                }
                else if (this.mcboDVTuoi.Text == "Tháng")
                {
                    // Example: today 2024-03-31, box day 31, age 1 month gives 2024-02-29 from
                    // AddMonths, and Min(31, 29) keeps day 29.
                    DateTime dateTime = DateTime.Today.AddMonths(this.numTuoi.Value * -1);
                    this.cboNgaySinh.Value = new DateTime(dateTime.Year, dateTime.Month, Math.Min(this.cboNgaySinh.Value.Day, DateTime.DaysInMonth(dateTime.Year, dateTime.Month)));
                }
                else
                {
                    DateTime dateTime = DateTime.Today.AddYears(this.numTuoi.Value * -1);
                    // Example: today 2024, box date 2000-02-29, age 3 years gives year 2021;
                    // February 2021 has 28 days, so the new date is 2021-02-28.
                    this.cboNgaySinh.Value = new DateTime(dateTime.Year, this.cboNgaySinh.Value.Month, Math.Min(this.cboNgaySinh.Value.Day, DateTime.DaysInMonth(dateTime.Year, this.cboNgaySinh.Value.Month)));
                }
            }

            if (nameControl == "cboNgaySinh")
            {
                tinhTuoi();
            }
        }
        /// <summary>
        /// Rewrites numTuoi and mcboDVTuoi from the birth date, choosing the unit from the dtDVTuoi
        /// rows: row 2 for days within the current month, row 1 for under 72 calendar months, and
        /// row 0 otherwise.
        /// </summary>
        private void tinhTuoi()
        {
            if (cboNgaySinh.IsNullDate)
                return;
            // A future birth date is pulled back to today and the box is refocused, so the age is
            // only computed on the next pass.
            if (this.cboNgaySinh.Value > DateTime.Today)
            {
                this.cboNgaySinh.Value = DateTime.Today;
                this.cboNgaySinh.Focus();
            }
            else
            {
                // Counts calendar months only, ignoring days. Example: today 2024-05-10, birth
                // 2023-11-20 gives 5 - 11 + 12 = 6 months.
                int months = DateTime.Today.Month - this.cboNgaySinh.Value.Month + (DateTime.Today.Year - this.cboNgaySinh.Value.Year) * 12;
                if (months == 0)
                    months = 1;
                if (months < 72)
                {
                    if (this.cboNgaySinh.Value.Year == DateTime.Today.Year && this.cboNgaySinh.Value.Month == DateTime.Today.Month)
                    {
                        // Same month and year: the age is the day difference, with the same day
                        // counted as 1. Example: born on the 3rd, today the 10th, gives 7.
                        this.numTuoi.Value = DateTime.Today.Day - this.cboNgaySinh.Value.Day == 0 ? 1 : DateTime.Today.Day - this.cboNgaySinh.Value.Day;
                        this.mcboDVTuoi.Value = dtDVTuoi.Rows[2]["id"];
                    }
                    else
                    {
                        this.numTuoi.Value = months;
                        this.mcboDVTuoi.Value = dtDVTuoi.Rows[1]["id"];
                    }
                }
                else
                {
                    // At 72 months or more the age is the calendar-year difference. Example: born
                    // 2015, today 2024, gives 9, whether or not the birthday has passed.
                    this.numTuoi.Value = DateTime.Today.Year - cboNgaySinh.Value.Year == 0 ? 1 : DateTime.Today.Year - cboNgaySinh.Value.Year;
                    this.mcboDVTuoi.Value = dtDVTuoi.Rows[0]["id"];
                }
            }
        }
        private void cboNgaySinh_Leave(object sender, EventArgs e)
        {
            tinhTuoi();
        }
        private void txtValue_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Filters the list grid by the column chosen in mcboFind. Single quotes are
                // doubled so the text stays inside the RowFilter literal. Example: "O'Hara"
                // becomes "<column> like '%O''Hara%'".
                DataTable dtDs = (DataTable)this.dgDs.DataSource;
                string vBientimkiem = this.txtValue.Text.Trim().Replace("'", "''");
                dtDs.DefaultView.RowFilter = this.mcboFind.Value?.ToString() + " like '%" + vBientimkiem + "%'";
                this.dgDs.DataSource = dtDs;
                // After filtering, the first remaining row is selected. Any exception, such as a
                // DataSource that is not a DataTable or an invalid column, is swallowed.
                if (this.dgDs.RowCount > 0)
                    this.dgDs.Row = 0;
            }
            catch { }
        }

        private void txtHoTenBN_Leave(object sender, EventArgs e)
        {
            // Leaving a name or address box rewrites its text through objXKXuatBL.ToProper and
            // clears the highlight set by the matching Enter handler.
            txtHoTenBN.Text = objXKXuatBL.ToProper(txtHoTenBN.Text);
            ClsCommon.setBackControl(txtHoTenBN, false);
        }
        private void txtDiaChi_Leave(object sender, EventArgs e)
        {
            txtDiaChi.Text = objXKXuatBL.ToProper(txtDiaChi.Text);
            ClsCommon.setBackControl(txtDiaChi, false);
        }
        private void txtHoTenBS_Leave(object sender, EventArgs e)
        {
            txtHoTenBS.Text = objXKXuatBL.ToProper(txtHoTenBS.Text);
            ClsCommon.setBackControl(txtHoTenBS, false);
        }
        /// <summary>
        /// Opens a picker that lists a fixed 'BLE' row first, then staff whose duockham flag is
        /// '1', leaving out 'TD', ordered by manv.
        /// </summary>
        private void DisplayBacSi()
        {
            string sql = "" +
                        "  select 'BLE' as manv,'Bán lẻ' as hoten " +
                        "  union all " +
                        "  select manv,holot || ' ' || ten as hoten " +
                        "  from  current.dmnhanvien  where current.isnull(duockham,'0') = '1'" +
                        "    and manv != 'TD'" +
                        "  order by manv " +
                        "";
            DataRow dr = OTH.Forms.SelectItem.ClsSelectItem.ShowDialog(sql, "Danh sách bác sĩ", this, new string[] { "Mã BS", "Họ tên" });
            // A null row means the picker was cancelled and the box keeps its text. Only the name,
            // not manv, is copied into txtHoTenBS.
            if (dr != null)
            {
                txtHoTenBS.Text = dr["hoten"].toVString();
                numSoNgayUong.Select();
            }
        }
        /// <summary>
        /// F2 opens the doctor picker. Enter moves to the first of txtLoaiToa, numSoNgayUong and
        /// txtMaHang that is not read-only, so locked boxes are skipped. Up goes back to
        /// txtKQCDoan.
        /// </summary>
        private void txtHoTenBS_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F2)
            {
                DisplayBacSi();
            }
            if (e.KeyCode == Keys.Return)
            {
                if (!txtLoaiToa.ReadOnly)
                {
                    this.txtLoaiToa.Focus();
                    return;
                }
                if (!this.numSoNgayUong.ReadOnly)
                {
                    this.numSoNgayUong.Focus();
                    return;
                }
                if (!this.txtMaHang.ReadOnly)
                {
                    this.txtMaHang.Focus();
                    return;
                }
            }
            if (e.KeyCode == Keys.Up)
            {
                this.txtKQCDoan.Focus();
            }
        }
        private void txtHoTenBN_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // An empty or all-space patient name keeps focus on the name box; otherwise Enter
                // moves on to the gender box.
                if (this.txtHoTenBN.Text.Trim() == "")
                {
                    MsgBoxAdv.Warning("Họ tên bệnh nhân không thể rỗng.");
                    txtHoTenBN.Focus();
                }
                else
                    this.mcboGT.Focus();
            }
        }

        private void btnFindCancel_Click(object sender, EventArgs e)
        {
            this.txtValue.Clear();
        }
        /// <summary>
        /// Clearing the item code also clears the item name and unit, so they never describe a code
        /// that is no longer there.
        /// </summary>
        private void txtMaHang_TextChanged(object sender, EventArgs e)
        {
            if (this.txtMaHang.Text.Trim() == "")
            {
                this.txtTenHang.Clear();
                this.txtDVT.Clear();
            }
        }
        private void mcboGioiTinh_KeyDown(object sender, KeyEventArgs e)
        {
            // Space opens the gender list and Enter moves to the age number.
            if (e.KeyCode == Keys.Space)
            {
                mcboGT.DroppedDown = true;
            }
            if (e.KeyCode == Keys.Return)
            {
                numTuoi.Focus();
            }
        }
        private void mcboDVTuoi_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space)
            {
                mcboDVTuoi.DroppedDown = true;
            }
            if (e.KeyCode == Keys.Return)
            {
                // The Return event is passed to numTuoi_KeyDown, so the birth date is recalculated
                // with the unit just chosen. Focus then moves on to cboNgaySinh.
                this.numTuoi_KeyDown(this.mcboDVTuoi, e);
                cboNgaySinh.Focus();
            }
        }
        /// <summary>
        /// Rewrites cboNgaySinh from numTuoi, reading unit value 1 as years, 2 as months and
        /// anything else as days. Out-of-range input shows a message, resets the number and
        /// refocuses numTuoi.
        /// </summary>
        private void tinhNgaySinh()
        {
            // The "0" prefix lets a null unit convert to 0 and fall to the day branch. Example:
            // "1" becomes "01", which converts to 1.
            if (Convert.ToInt32("0" + this.mcboDVTuoi.Value?.ToString()) == 1)
            {
                if (this.numTuoi.Value < 0)
                {
                    MsgBoxAdv.Information("Tuổi không hợp lệ.");
                    this.numTuoi.Value = 1;
                    this.numTuoi.Focus();
                }
                else
                if (this.numTuoi.Value > this.dNgayHeThong.Year)
                {
                    MsgBoxAdv.Information("Năm sinh không hợp lệ.");
                    this.numTuoi.Value = 0;
                    this.numTuoi.Focus();
                }
                else
                if (numTuoi.Value > 1000)
                {
                    // The number is used as the birth year, keeping the box's month and day, and
                    // tinhTuoi then turns that date back into an age and unit.
                    this.cboNgaySinh.Value = new DateTime(this.numTuoi.Value, this.cboNgaySinh.Value.Month != 1 ? this.cboNgaySinh.Value.Month : 1, this.cboNgaySinh.Value.Day != 1 ? this.cboNgaySinh.Value.Day : 1);
                    tinhTuoi();
                }
                else
                if (numTuoi.Value < 150)
                {
                    // Ages under 6 years are re-expressed in months, with the unit set to 2.
                    // Example: 3 becomes 36.
                    if (numTuoi.Value < 6)
                    {
                        int ageMonths = numTuoi.Value * 12;
                        cboNgaySinh.Value.AddMonths(-ageMonths);
                        numTuoi.Value = ageMonths;
                        this.mcboDVTuoi.Value = 2;
                    }
                    else
                    {
                        // IsNullDate is turned off again before the new date is written, so the
                        // box holds a real date. The same pair is used in the month and day
                        // branches.
                        cboNgaySinh.IsNullDate = true;
                        cboNgaySinh.IsNullDate = false;
                        // Example: system year 2024 and age 40 give year 1984, keeping the box's
                        // month and day.
                        cboNgaySinh.Value = new DateTime(dNgayHeThong.Year - this.numTuoi.Value, this.cboNgaySinh.Value.Month != 1 ? this.cboNgaySinh.Value.Month : 1, this.cboNgaySinh.Value.Day != 1 ? this.cboNgaySinh.Value.Day : 1);
                    }
                }
                else
                {
                    MsgBoxAdv.Information("Tuổi không hợp lệ.");
                    this.numTuoi.Value = 0;
                    this.numTuoi.Focus();
                }
            }
            else if (Convert.ToInt32(mcboDVTuoi.Value) == 2)
            {
                if (this.numTuoi.Value < 0)
                {
                    MsgBoxAdv.Information("Tuổi không hợp lệ.");
                    this.numTuoi.Value = 1;
                    this.numTuoi.Focus();
                }
                else
                if (this.numTuoi.Value > 72 || this.numTuoi.Value == 72)
                {
                    MsgBoxAdv.Information("Tháng tuổi không hợp lệ.");
                    this.mcboDVTuoi.Value = 1;
                    this.numTuoi.Value = 1;
                    this.numTuoi.Focus();
                }
                else
                {
                    this.cboNgaySinh.IsNullDate = true;
                    this.cboNgaySinh.IsNullDate = false;
                    // The age in months is split into whole years and leftover months and counted
                    // back from the system date dNgayHeThong.
                    int years = this.numTuoi.Value / 12;
                    int months = this.numTuoi.Value % 12;
                    if (months != 0)
                    {
                        // If the leftover months reach back past January, the month wraps and one
                        // more year is taken. Example: system month 3 and 16 months give 1 year
                        // and 4 months; 4 is not below 3, so month 3 - 4 + 12 = 11 and 2 years
                        // back.
                        if (months < this.dNgayHeThong.Month)
                            months = this.dNgayHeThong.Month - months;
                        else
                        {
                            months = this.dNgayHeThong.Month - months + 12;
                            ++years;
                        }
                        // The box's day is kept unless it is 1 or at least the length of the
                        // target month, in which case day 1 is used.
                        this.cboNgaySinh.Value = new DateTime(this.dNgayHeThong.Year - years, months, !(this.cboNgaySinh.Value.Day == 1 || this.cboNgaySinh.Value.Day >= DateTime.DaysInMonth(this.dNgayHeThong.Year - years, months)) ? this.cboNgaySinh.Value.Day : 1);
                    }
                    else
                        this.cboNgaySinh.Value = new DateTime(this.dNgayHeThong.Year - years, this.dNgayHeThong.Month, !(this.cboNgaySinh.Value.Day == 1 || this.cboNgaySinh.Value.Day >= DateTime.DaysInMonth(this.dNgayHeThong.Year - years, this.dNgayHeThong.Month)) ? this.cboNgaySinh.Value.Day : 1);
                }
            }
            else
            {
                if (this.numTuoi.Value < 0)
                {
                    MsgBoxAdv.Information("Tuổi không hợp lệ.");
                    this.numTuoi.Value = 1;
                    this.numTuoi.Focus();
                }
                else
                if (this.numTuoi.Value > 30)
                {
                    MsgBoxAdv.Information("Ngày tuổi không hợp lệ.");
                    this.mcboDVTuoi.Value = 3;
                    this.numTuoi.Value = 1;
                    this.numTuoi.Focus();
                }
                else
                {
                    this.cboNgaySinh.IsNullDate = true;
                    this.cboNgaySinh.IsNullDate = false;
                    this.cboNgaySinh.Value = this.dNgayHeThong.AddDays(-this.numTuoi.Value);
                }
            }
            // iTuoi takes whatever numTuoi holds at the end, including a value just reset after a
            // rejection.
            this.iTuoi = this.numTuoi.Value;
        }
        /// <summary>
        /// Left goes back to gender and the key is marked handled. Enter focuses the unit box and
        /// then recalculates the birth date.
        /// </summary>
        private void numTuoi_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Left)
            {
                this.mcboGT.Focus();
                e.Handled = true;
            }
            else
            {
                if (e.KeyCode != Keys.Return)
                    return;
                this.mcboDVTuoi.Focus();
                this.tinhNgaySinh();
            }
        }

        private void cboNgaySinh_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                this.txtDiaChi.Focus();
        }
        private void txtDiaChi_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.txtKQCDoan.Focus();
            }
            if (e.KeyCode == Keys.Up)
            {
                this.cboNgaySinh.Focus();
            }
        }
        private void txtKQCDoan_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.txtHoTenBS.Focus();
            }
            if (e.KeyCode == Keys.Up)
            {
                this.txtDiaChi.Focus();
            }
        }

        private void cboNgaySinh_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Left)
            {
                mcboDVTuoi.Focus();
            }
        }
        private void mcboDVTuoi_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Left)
            {
                numTuoi.Focus();
            }
        }
        /// <summary>
        /// Left returns to the name box only while cboGTPress is set, and the flag is cleared so it
        /// acts once.
        /// </summary>
        private void mcboGioiTinh_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Left)
            {
                if (cboGTPress == true)
                {
                    txtHoTenBN.Focus();
                    cboGTPress = false;
                    e.Handled = true;
                }
            }
        }
        /// <summary>
        /// A typed '%' character sends focus back to the patient name and is not entered into the
        /// gender box.
        /// </summary>
        private void mcboGioiTinh_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '%')
            {
                this.txtHoTenBN.Focus();
                e.Handled = true;
            }
        }
        private void txtSoLuong_KeyPress(object sender, KeyPressEventArgs e)
        {
            // The minus key is swallowed, so a negative sign cannot be typed into the quantity.
            if (e.KeyChar == '-')
                e.Handled = true;
        }

        private void txtLoaiToa_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                txtHoTenBS.Focus();
            }
            else
            {
                // On a writable box, codes "01" and "06" fill the type name from strToaTayY or
                // strToaDongY; any other code opens the picker. This path does not update
                // strDongvaTayDuoc; only the picker sets it.
                if (e.KeyCode == Keys.Return)
                {
                    if (!this.txtLoaiToa.ReadOnly)
                    {
                        if (txtLoaiToa.Text.Trim() == "01")
                        {
                            this.txtTenLoaiToa.Text = strToaTayY;
                            this.numSoNgayUong.Select();
                        }
                        else if (txtLoaiToa.Text.Trim() == "06")
                        {
                            this.txtTenLoaiToa.Text = strToaDongY;
                            this.numSoNgayUong.Select();
                        }
                        else
                        {
                            DisplayLoaiKho();
                        }
                    }
                    else
                    { this.numSoNgayUong.Select(); }
                }
                // F2 opens the prescription-type picker only when the box is writable.
                if (e.KeyCode == Keys.F2 && !this.txtLoaiToa.ReadOnly)
                {
                    DisplayLoaiKho();
                }
            }
        }
        /// <summary>
        /// Offers the two fixed types "01" and "06". A pick also sets strDongvaTayDuoc, which
        /// numSoNgayUong_KeyDown checks, and moves focus to the item code.
        /// </summary>
        private void DisplayLoaiKho()
        {
            string sql = "" +
                        "  select '01' as kho, 'Toa Tây Y' as tenkho " +
                        "  union " +
                        "  select '06' as kho, 'Toa Đông Y' as tenkho " +
                        "";
            DataRow dr = OTH.Forms.SelectItem.ClsSelectItem.ShowDialog(sql, "Danh sách loại kho", this, new string[] { "Loại kho", "Tên loại kho" });
            if (dr != null)
            {
                txtLoaiToa.Text = dr["kho"].toVString();
                txtTenLoaiToa.Text = dr["tenkho"].toVString();
                strDongvaTayDuoc = this.txtLoaiToa.Text;
                txtMaHang.Focus();
            }
        }

        private void txtHoTenBN_Enter(object sender, EventArgs e)
        {
            ClsCommon.setBackControl(txtHoTenBN, true);
        }
        private void txtDiaChi_Enter(object sender, EventArgs e)
        {
            ClsCommon.setBackControl(txtDiaChi, true);
        }
        private void txtKQCDoan_Enter(object sender, EventArgs e)
        {
            ClsCommon.setBackControl(txtKQCDoan, true);
        }
        private void txtKQCDoan_Leave(object sender, EventArgs e)
        {
            ClsCommon.setBackControl(txtKQCDoan, false);
        }
        private void txtHoTenBS_Enter(object sender, EventArgs e)
        {
            ClsCommon.setBackControl(txtHoTenBS, true);
        }
        private void txtLoaiToa_Enter(object sender, EventArgs e)
        {
            ClsCommon.setBackControl(txtLoaiToa, true);
        }
        private void txtLoaiToa_Leave(object sender, EventArgs e)
        {
            ClsCommon.setBackControl(txtLoaiToa, false);
        }
        private void txtMaHang_Enter(object sender, EventArgs e)
        {
            ClsCommon.setBackControl(txtMaHang, true);
        }
        private void txtMaHang_Leave(object sender, EventArgs e)
        {
            ClsCommon.setBackControl(txtMaHang, false);
        }
        private void txtSoLuong_Enter(object sender, EventArgs e)
        {
            ClsCommon.setBackControl(txtSoLuong, true);
        }
        private void txtSoLuong_Leave(object sender, EventArgs e)
        {
            ClsCommon.setBackControl(txtSoLuong, false);
        }

        private void txtLoaiToa_TextChanged(object sender, EventArgs e)
        {
            if (this.txtLoaiToa.Text.Trim() == "")
                txtTenLoaiToa.Clear();
        }
        private void numSoNgayUong_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // The day-count checks apply only when strDongvaTayDuoc is "01" or "06"; otherwise
                // Enter goes straight to the item code.
                if (strDongvaTayDuoc == "01" || strDongvaTayDuoc == "06")
                {
                    // Zero is caught by comparing the value's text with "0"; a null value gives ""
                    // and passes this check.
                    if ((numSoNgayUong.Value?.ToString() ?? "") == "0")
                    {
                        MsgBoxAdv.Warning("Số ngày uống phải lớn hơn 0.");
                        this.numSoNgayUong.Select();
                        return;
                    }
                    else if (Convert.ToInt32(numSoNgayUong.Value) > 30)
                    {
                        if (!MsgBoxAdv.Confirm("Số ngày uống quá lớn, anh (chị) có chắc tiếp tục không?"))
                        {
                            this.numSoNgayUong.Select();
                            return;
                        }
                    }
                }
                this.txtMaHang.Focus();
            }
            if (e.KeyCode == Keys.Left)
            {
                txtLoaiToa.Select();
            }
        }
        private void numSoNgayUong_Enter(object sender, EventArgs e)
        {
            ClsCommon.setBackControl(numSoNgayUong, true);
        }
        private void numSoNgayUong_Leave(object sender, EventArgs e)
        {
            ClsCommon.setBackControl(numSoNgayUong, false);
        }
        private void rdoTheoNgay_CheckedChanged(object sender, EventArgs e)
        {
            // Switching between per-day and whole-month modes reloads the list first and then
            // rebinds the controls.
            LoadData();
            binding();
        }

        private void rdoCaThang_CheckedChanged(object sender, EventArgs e)
        {
            LoadData();
            binding();
        }
        private void dgDs_RowCountChanged(object sender, EventArgs e)
        {
            // Edit, delete and both print buttons are enabled only while the list has rows.
            if (dgDs.RowCount > 0)
            {
                ctrlbtn.btnSua.Enabled = ctrlbtn.btnXoa.Enabled = ctrlbtn.btnInan.Enabled = ctrlbtn.btnInChiTiet.Enabled = true;
            }
            else
            {
                ctrlbtn.btnSua.Enabled = ctrlbtn.btnXoa.Enabled = ctrlbtn.btnInan.Enabled = ctrlbtn.btnInChiTiet.Enabled = false;
            }
        }
        #endregion
        #region QRCode View
        /// <summary>
        /// Adds the QR handlers only when QR is in use. Each call adds them again, so the status
        /// button and the list selection would then fire twice.
        /// </summary>
        private void InitializeQrCode()
        {
            if (!IsUseQRCode)
                return;
            qrStatus.Properties.ButtonClick += (sender, e) => { this.checkQRStatus(); };
            dgDs.SelectionChanged += (sender, e) => this.ShowOnSecondScreenByQRPay();
        }
        /// <summary>
        /// Read once and then cached in _IsUseQRCode. The hospital-level flag comes first; if it is
        /// true and the printer runs as Khoaduoc or Nhathuoc, that mode's retail QR option replaces
        /// it. Other run modes keep the hospital flag.
        /// </summary>
        private bool IsUseQRCode
        {
            get
            {
                if (!_IsUseQRCode.HasValue)
                {
                    _IsUseQRCode = OTH.Adapter.Common.HisPrivateCode.MabvIsUseQRCode;
                    if (_IsUseQRCode == true)
                    {
                        if (OTH.XForms.HosPrinter.callForm.PrinterRunAs == OTH.XForms.HosPrinter.V_PrinterRunAs.Khoaduoc)
                            _IsUseQRCode = OTH.Adapter.Common.HisObj.OptionPrinter.Khoaduoc.IsUseQRCodeBanLe;
                        if (OTH.XForms.HosPrinter.callForm.PrinterRunAs == OTH.XForms.HosPrinter.V_PrinterRunAs.Nhathuoc)
                            _IsUseQRCode = OTH.Adapter.Common.HisObj.OptionPrinter.Nhathuoc.IsUseQRCodeBanLe;
                    }
                }
                return _IsUseQRCode.toBool();
            }
        }
        private void checkQRStatus()
        {
            if (!IsUseQRCode)
                return;
            // Only the detail rows visible under the current view filter are checked. An empty
            // table reports unpaid without calling the server.
            var dt = ((DataTable)dgChiTiet.DataSource).DefaultView.ToTable();
            bool isPaySuccess = false;
            if (dt.IsRowCountGreater0())
            {
                // Any row with a non-empty pay_type counts as paid; only otherwise is
                // objXKXuatBL.CheckQRStatus asked, using the invoice number, NumberNgaylv and the
                // whole-month flag.
                isPaySuccess = dt.AsEnumerable().Where(r => r["pay_type"].toVString().IsNotEmpty()).Any();
                if (!isPaySuccess)
                {
                    isPaySuccess = objXKXuatBL.CheckQRStatus(txtSoHD.Text, NumberNgaylv, rdoCaThang.Checked);
                }
            }
            qrStatus.EditValue = isPaySuccess ? "Đã thanh toán thành công" : "Chưa thanh toán";
        }
        private OTH.Entity.HosFees.QRPay createQRPayInfo(bool isHaveQRData = false)
        {
            // Maba, Mabn and Makb all take the customer code from txtMaKH. Phone, category and
            // unit stay empty.
            QRPay objHosQRPay = new QRPay
            {
                Diachi = this.txtDiaChi.Text,
                Dienthoai = "",
                Doituong = "",
                Donvi = "",
                Gioitinh = this.mcboGT.Text,
                Hoten = this.txtHoTenBN.Text,
                Maba = this.txtMaKH.Text,
                Mabn = this.txtMaKH.Text,
                Makb = this.txtMaKH.Text,
                Ngaysinh = cboNgaySinh.Value.toStringChuan(),
                qrData = "",
                settlementAmount = 0,
                settlementAmountBangChu = "",
                Tuoi = this.numTuoi.Value.ToString() + " " + this.mcboDVTuoi.Text,
                txnId = "",
            };
            // The amount is the Sum of the ThanhTien column over the detail grid, treated as 0 if
            // missing, and is also written out in words.
            objHosQRPay.settlementAmount = this.dgChiTiet.GetTotal(this.dgChiTiet.RootTable.Columns["ThanhTien"], Janus.Windows.GridEX.AggregateFunction.Sum).toDecimalForce0();
            objHosQRPay.settlementAmountBangChu = objHosQRPay.settlementAmount.ToStringNumberVN();
            // Only with isHaveQRData are the detail lines turned into pshdxn and chungtu lists and
            // mapped into the QR data with a factor of decimal.One.
            if (isHaveQRData)
            {
                var listPshdxns = this.createPshdxnPay();
                var listChungtus = this.createChungtuPay(listPshdxns);
                OTH.PAY.ViettinBank.QRCode.ShowQR.Map_qrData_to_QRPay(objHosQRPay, null, null, listChungtus, listPshdxns, OTH.XForms.HosPrinter.callForm.login.taikhoanlv, decimal.One, "DIEM THU VIEN PHI", "", false);
            }

            return objHosQRPay;
        }
        /// <summary>
        /// Builds the pshdxn lines from the whole detail DataTable, not just its filtered view.
        /// </summary>
        private List<pshdxn> createPshdxnPay()
        {
            return OTH.PAY.ViettinBank.QRCode.ShowQR.createPshdxnPay(((DataTable)dgChiTiet.DataSource));
        }
        private List<chungtu> createChungtuPay(List<pshdxn> pshdxns)
        {
            // Projects each line onto its document keys. Distinct depends on chungtu's own
            // equality, and an empty or null input gives null.
            if (pshdxns.IsNotNullAndAny())
            {
                return pshdxns.Select(x => new chungtu()
                {
                    sohd = x.sohd,
                    khochan = x.khochan,
                    khole = x.khole,
                    mabn = x.mabn,
                    oid = x.oid,
                    makh = x.makh
                }).Distinct().ToList();
            }
            else
                return null;
        }
        /// <summary>
        /// Runs on every list selection change and sends the current patient and amount to the
        /// second screen without QR data. With no detail lines the amount is forced to 0.
        /// </summary>
        private void ShowOnSecondScreenByQRPay()
        {
            try
            {
                if (!IsUseQRCode)
                    return;
                var listPshdxns = this.createPshdxnPay();
                var listChungtus = this.createChungtuPay(listPshdxns);
                QRPay objHosQRPay = this.createQRPayInfo();
                if (listPshdxns.IsNullOrNotAny())
                    objHosQRPay.settlementAmount = 0;
                if (objHosQRPay.IsNotNull())
                    OTH.PAY.ViettinBank.QRCode.ShowQR.ShowOnSecondScreenByQRPay(objHosQRPay, null, null, listChungtus, listPshdxns, OTH.XForms.HosPrinter.callForm.login.taikhoanlv, decimal.One, "DIEM THU VIEN PHI", "", false);
            }
            catch (Exception ex)
            {
                // Errors are shown in a message box and not passed on, so a display failure does
                // not break list navigation.
                XMsgBox.Error("Lỗi thao tác thể hiện QRCode ra màn hình", ex);
                return;
            }
        }
        #endregion
    }
}
