/*
 * Shows retail-issue vouchers for one accounting month, year and warehouse, and lets the user
 * reset their dain flag to 0. The constructor fixes the context fields, and every query reads
 * them. Load and the two radio buttons fill the grid through GetChungTuXuatBL. The search text box
 * filters the bound table in memory. The Sua button goes through buttonclick: it may first check
 * current.pshdxn for a collected voucher, then asks for confirmation, calls Update to clear dain
 * in current.chungtu and current.pshdxn and log the action, and finally sets the grid cell to 0 so
 * the row changes without a reload.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Janus.Windows.GridEX;
using Janus.Windows.Common;
using System.Data.OleDb;
using OTH;
using OTH.ClsPostgres;
using OTH.Entity.HosPrinter;
using OTH.Common;
using OTH.XForms.HosPrinter;
using OTH.Adapter.Common;
using Status;
using ControlButton;
namespace HosPrinter.BangKe.Forms
{
    public class FrmMoKhoCTXuatBL : Form
    {
        /// <summary>
        /// Created at the start of Load and closed in its finally block, so it closes even when the
        /// query throws.
        /// </summary>
        ClsStatus StatusWindow;
        DateTime NgayLV;
        string strThangKT = "";
        string strNamKT = "";
        string strTaiKhoan = "";
        string strMaKhoCP = "";
        string strTenMay = "";
        /// <summary>
        /// Compared in SQL with ngayhd formatted as yyyyMMdd digits, so the day filter only matches
        /// when toLibraryAppNgay2Number yields that same eight-digit form.
        /// </summary>
        int NumberNgaylv = 0;

        private System.Windows.Forms.Panel pnlFind;
        private System.Windows.Forms.Panel panel5;
        private ControlButton.ControlButton ctrlbtn;
        private Janus.Windows.GridEX.GridEX dgXuat;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnFindCancel;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtValue;
        private Janus.Windows.GridEX.EditControls.MultiColumnCombo mcboFind;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RadioButton rdoCaThang;
        private System.Windows.Forms.RadioButton rdoTheoNgay;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Stores the caller's month, year, working day, account, machine name and warehouse code.
        /// They are not changed later, so every query and log entry on this form uses them.
        /// </summary>
        public FrmMoKhoCTXuatBL(Janus.Windows.Common.VisualStyleManager visualStyleManager, string pThangkt, string pNamkt, DateTime pNgayLV, string pTaiKhoan, string pTenMay, string pMaKhoCP)
        {
            InitializeComponent();
            ClsCommon.visualStyle(this, visualStyleManager);
            Ctrl.CopyOnGrid.SetCopyOnGrid(this);
            strThangKT = pThangkt;
            strNamKT = pNamkt;
            NgayLV = pNgayLV;
            strTaiKhoan = pTaiKhoan;
            strTenMay = pTenMay;
            strMaKhoCP = pMaKhoCP;
            NumberNgaylv = NgayLV.toLibraryAppNgay2Number();
        }
        /// <summary>
        /// Doubles each single quote so a value can sit inside a quoted SQL literal, and turns null
        /// into an empty string; for example O'Ha becomes O''Ha.
        /// </summary>
        private static string SqlText(string value)
        {
            return (value ?? "").Replace("'", "''");
        }
        /// <summary>
        /// Both branches select the same columns with the same filter on month, year, warehouse and
        /// voucher type. When pTatca is false, a lower and upper bound on ngayhd are added, both
        /// equal to NumberNgaylv, so only that single day is returned.
        /// </summary>
        public DataTable GetChungTuXuatBL(bool pTatca)
        {
            string strSql = "";
            if (pTatca)
            {
                strSql = @"
                select a.madv,a.makh,a.mabn,a.tenkhbl,a.diachibl,a.sohd,a.ngayhd,
                        a.thanhtien,a.taikhoan,a.loaixn,a.madv, 
                        case when current.isnull(dain,0) = 1 then true else false end as dain 
                  from current.chungtu a
                 where a.xoa     = 0
                   and a.thangkt = '" + SqlText(strThangKT) + @"'
                   and a.namkt   = '" + SqlText(strNamKT) + @"'
                   and (a.loaixn  = 'xbl' or (a.loaixn = 'nkt' and coalesce(mabn,'') = '' and coalesce(makh,'') = ''))
                   and a.khole   = '" + SqlText(strMaKhoCP) + @"'";
            }
            else
            {
                strSql = @"
                select a.madv,a.makh,a.mabn,a.tenkhbl,a.diachibl,a.sohd,a.ngayhd,
                        a.thanhtien,a.taikhoan,a.loaixn,a.madv, 
                        case when current.isnull(dain,0) = 1 then true else false end as dain 
                  from current.chungtu a
                 where a.xoa     = 0
                   and a.thangkt = '" + SqlText(strThangKT) + @"'
                   and a.namkt   = '" + SqlText(strNamKT) + @"'
                   and (a.loaixn  = 'xbl' or (a.loaixn = 'nkt' and coalesce(mabn,'') = '' and coalesce(makh,'') = ''))
                   and a.khole   = '" + SqlText(strMaKhoCP) + @"'
                   and cast(to_char(ngayhd,'yyyyMMdd') as numeric) >= " + NumberNgaylv + @"
                   and cast(to_char(ngayhd,'yyyyMMdd') as numeric) <= " + NumberNgaylv + @"";
            }
            
            return CmdPgSQL.GetDataTable(strSql);
        }
        /// <summary>
        /// Sends both updates as one SQL string with identical filters, so chungtu and pshdxn rows
        /// for the same sohd and madv are cleared together. It then writes a log entry.
        /// </summary>
        public void Update(string pSoHD, string pMadv)
        {
            try
            {
                string sSql = " ";
                sSql += " update current.chungtu ";
                sSql += "     set dain  = 0 ";
                sSql += " where sohd    = '" + SqlText(pSoHD) + "'";
                sSql += "   and (loaixn  = 'xbl' or (loaixn = 'nkt' and coalesce(mabn,'') = '' and coalesce(makh,'') = ''))";
                sSql += "   and xoa     = 0 ";
                sSql += "   and thangkt = '" + SqlText(strThangKT) + "'";
                sSql += "   and namkt   = '" + SqlText(strNamKT) + "'";
                sSql += "   and khole   = '" + SqlText(strMaKhoCP) + "'";
                sSql += "   and madv    = '" + SqlText(pMadv) + "'";
                sSql += "; ";

                sSql += " update current.pshdxn ";
                sSql += "     set dain  = 0 ";
                sSql += " where sohd    = '" + SqlText(pSoHD) + "'";
                sSql += "   and (loaixn  = 'xbl' or (loaixn = 'nkt' and coalesce(mabn,'') = '' and coalesce(makh,'') = ''))";
                sSql += "   and xoa     = 0 ";
                sSql += "   and thangkt = '" + SqlText(strThangKT) + "'";
                sSql += "   and namkt   = '" + SqlText(strNamKT) + "'";
                sSql += "   and khole   = '" + SqlText(strMaKhoCP) + "'";
                sSql += "   and madv    = '" + SqlText(pMadv) + "'";
                sSql += ";";

                CmdPgSQL.ExecuteSQL(sSql, null);
                // The customer code and name in the log text come from the grid's current row, not
                // from the parameters. Call this only while the matching row is current; a missing
                // value becomes an empty piece through the null-conditional operator.
                CmdPgSQL.GhiNhatKy(strTaiKhoan, strTenMay, "Mở khóa bán lẻ", pSoHD, System.Windows.Forms.Application.ProductName, "Mở khóa bán lẻ : Bệnh nhân " + dgXuat.GetValue("makh")?.ToString() + " - " + dgXuat.GetValue("tenkhbl")?.ToString(), strMaKhoCP);

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Each item's field value is the column name that txtValue_TextChanged puts into the row
        /// filter, so it must match a column in the grid's table.
        /// </summary>
        private void FillCombo()
        {
            DataTable dtbl = new DataTable();
            dtbl.Columns.Add(new DataColumn("field"));
            dtbl.Columns.Add(new DataColumn("display"));

            DataRow row = dtbl.NewRow();

            //add item
            row = dtbl.NewRow();
            row["field"] = "makh";
            row["display"] = "Mã kh";
            dtbl.Rows.Add(row);

            row = dtbl.NewRow();
            row["field"] = "sohd";
            row["display"] = "Số HĐ";
            dtbl.Rows.Add(row);

            row = dtbl.NewRow();
            row["field"] = "tenkhbl";
            row["display"] = "Họ tên";
            dtbl.Rows.Add(row);

            row = dtbl.NewRow();
            row["field"] = "taikhoan";
            row["display"] = "Người lập";
            dtbl.Rows.Add(row);

            mcboFind.DataSource = dtbl;
            // Because ValueMember is field, this preselects the name column as the default search
            // field.
            mcboFind.Value = "tenkhbl";
        }
        /// <summary>
        /// rdoTheoNgay is checked in the designer, so rdoCaThang.Checked is false here and the
        /// first load shows only the working day.
        /// </summary>
        private void FrmMoKhoCTXuatBL_Load(object sender, EventArgs e)
        {
            StatusWindow = new ClsStatus();
            try
            {
                dgXuat.DataSource = GetChungTuXuatBL(rdoCaThang.Checked);
                FillCombo();
                this.CancelButton = this.ctrlbtn.btnThoat;
                // Called by hand because binding may not raise RowCountChanged. This sets the Sua
                // button's state for the first data.
                dgXuat_RowCountChanged(dgXuat, e);
            }
            finally
            {
                StatusWindow.Close();
            }

        }
        /// <summary>
        /// With true, it disables the search panel, allows grid editing with only dain selectable,
        /// and switches the buttons to the Sua state. With false, it restores selection on all
        /// listed columns, turns off editing and returns to the Find state.
        /// </summary>
        private void controlStatus(bool pStatus)
        {
            pnlFind.Enabled = !pStatus;
            if (pStatus)
            {
                dgXuat.RootTable.AllowEdit = InheritableBoolean.True;
                dgXuat.RootTable.Columns["makh"].Selectable = false;
                dgXuat.RootTable.Columns["tenkhbl"].Selectable = false;
                dgXuat.RootTable.Columns["diachibl"].Selectable = false;
                dgXuat.RootTable.Columns["sohd"].Selectable = false;
                dgXuat.RootTable.Columns["ngayhd"].Selectable = false;
                dgXuat.RootTable.Columns["thanhtien"].Selectable = false;
                dgXuat.RootTable.Columns["taikhoan"].Selectable = false;
                dgXuat.RootTable.Columns["dain"].Selectable = true;
                dgXuat.RootTable.Columns["loaixn"].Selectable = false;
                ctrlbtn.ButtonState = CtrlBtnStateEnum.Sua;

            }
            else
            {
                dgXuat.RootTable.AllowEdit = InheritableBoolean.False;
                dgXuat.RootTable.Columns["makh"].Selectable = true;
                dgXuat.RootTable.Columns["tenkhbl"].Selectable = true;
                dgXuat.RootTable.Columns["diachibl"].Selectable = true;
                dgXuat.RootTable.Columns["sohd"].Selectable = true;
                dgXuat.RootTable.Columns["ngayhd"].Selectable = true;
                dgXuat.RootTable.Columns["thanhtien"].Selectable = true;
                dgXuat.RootTable.Columns["taikhoan"].Selectable = true;
                dgXuat.RootTable.Columns["dain"].Selectable = true;
                dgXuat.RootTable.Columns["loaixn"].Selectable = true;
                ctrlbtn.ButtonState = CtrlBtnStateEnum.Find;
            }


        }
        /// <summary>
        /// Returns null when the grid is empty or the current grid row is not a data record.
        /// Otherwise it unwraps the bound DataRowView to its DataRow.
        /// </summary>
        public DataRow GetCurrentRow()
        {
            if (dgXuat.RecordCount > 0)
            {
                Janus.Windows.GridEX.GridEXRow _row = dgXuat.GetRow();
                if (_row.IsNotNull() && _row.RowType == RowType.Record)
                {
                    return ((DataRowView)_row.DataRow).Row;
                }
            }
            return null;
        }
        private void buttonclick(object sender, EventArgs e)
        {
            // Reads the sender's Name through reflection. A sender without a Name value yields an
            // empty string, which falls to the default case.
            string strButtonName = sender.GetType().GetProperty("Name").GetValue(sender, null)?.ToString() ?? "";

            switch (strButtonName)
            {
                case "btnSua":
                    {
                        DataRow dataRow = GetCurrentRow();
                        if (dataRow.IsNotNull())
                        {
                            // Starts at NoChecked, which the switch below does not handle, so no
                            // paid check runs unless the run mode selects an option value.
                            V_AllowMoKhoaCTDathu v_AllowMoKhoaCTDathu = V_AllowMoKhoaCTDathu.NoChecked;

                            if (callForm.PrinterRunAs == V_PrinterRunAs.Khoaduoc)
                            {
                                v_AllowMoKhoaCTDathu = HisObj.OptionPrinter.Khoaduoc.V_AllowMoKhoaCTDathu;
                            }
                            else if (callForm.PrinterRunAs == V_PrinterRunAs.Nhathuoc)
                            {
                                v_AllowMoKhoaCTDathu = HisObj.OptionPrinter.Nhathuoc.V_AllowMoKhoaCTDathu;
                            }

                            switch (v_AllowMoKhoaCTDathu)
                            {
                                case V_AllowMoKhoaCTDathu.Default:
                                    {
                                        break;
                                    }
                                // Looks for a non-deleted pshdxn row with the same mabn, makh,
                                // sohd and loaixn that has a non-empty soctvp. If one exists, it
                                // warns and returns before the confirmation, so nothing is
                                // updated.
                                case V_AllowMoKhoaCTDathu.BinhNhan_ChungTu_CaiDat:
                                    {
                                        string sSql = "";
                                        sSql += " SELECT sohd ";
                                        sSql += " FROM current.pshdxn AS hd ";
                                        sSql += " WHERE COALESCE(hd.xoa,0) = 0 AND COALESCE(hd.soctvp,'')<> '' ";
                                        sSql += "    AND hd.mabn='" + SqlText(dataRow["mabn"].toVString()) + "' ";
                                        sSql += "    AND hd.makh='" + SqlText(dataRow["makh"].toVString()) + "' ";
                                        sSql += "    AND hd.sohd='" + SqlText(dataRow["sohd"].toVString()) + "' ";
                                        sSql += "    AND hd.loaixn='" + SqlText(dataRow["loaixn"].toVString()) + "' ";
                                        sSql += " LIMIT 1 ";

                                        string soctvp = CmdPgSQL.GetString(sSql).toVString();
                                        if (soctvp.IsNotEmpty())
                                        {
                                            XMsgBox.Warn($"Bệnh nhân đã có chứng từ [{soctvp.ToHTMLBold()}] đã thu tiền. Vui lòng liên hệ quản trị hệ thống.", this);
                                            return;
                                        }

                                        break;
                                    }
                            }

                            // Update takes sohd and madv from the grid's current row. Setting the
                            // cell afterwards shows the cleared flag without running the query
                            // again.
                            if (MsgBoxAdv.Confirm("Anh (Chị) có chắc muốn mở khóa chứng từ không?"))
                            {
                                Update(dgXuat.GetValue("sohd")?.ToString() ?? "", dgXuat.GetValue("madv")?.ToString() ?? "");
                                dgXuat.SetValue("dain", 0);
                            }
                        }
                        break;
                    }
                // Dispose closes the form. The Boqua and Luu events are also wired to this
                // handler, but their names reach the default case.
                case "btnThoat":
                    {
                        this.Dispose();
                        break;
                    }
                default: return;
            }
        }

        /// <summary>
        /// Runs only when a search field is chosen. Apostrophes are removed, so with field sohd,
        /// typing A*B produces the filter sohd like '%A[*]B%'.
        /// </summary>
        private void txtValue_TextChanged(object sender, EventArgs e)
        {
            if (mcboFind.Text != "" && dgXuat.DataSource != null)
            {
                // The pattern characters * % [ ] are bracketed so the filter expression stays valid.
                ((DataTable)dgXuat.DataSource).DefaultView.RowFilter = " " + (mcboFind.Value)?.ToString() + " like '%" + System.Text.RegularExpressions.Regex.Replace(txtValue.Text.Replace("'", ""), @"[\*%\[\]]", "[$0]") + "%'";
            }
        }

        /// <summary>
        /// Sua is enabled only while the grid shows at least one row, so buttonclick normally finds
        /// a current row.
        /// </summary>
        private void dgXuat_RowCountChanged(object sender, EventArgs e)
        {
            if (dgXuat.RowCount == 0)
            {
                
                ctrlbtn.btnSua.Enabled = false;
            }
            else
            {
                ctrlbtn.btnSua.Enabled = true;
            }
        }
        /// <summary>
        /// Clearing the text raises TextChanged, which sets the filter to like '%%' on the chosen
        /// column.
        /// </summary>
        private void btnFindCancel_Click(object sender, EventArgs e)
        {
            txtValue.Clear();
        }

        /// <summary>
        /// Switching radio buttons raises both this handler and rdoCaThang_CheckedChanged. Each
        /// rebinds a fresh table whose view has no row filter, so any search text stops applying
        /// until it is edited again.
        /// </summary>
        private void rdoTheoNgay_CheckedChanged(object sender, EventArgs e)
        {
            dgXuat.DataSource = GetChungTuXuatBL(rdoCaThang.Checked);
        }

        private void rdoCaThang_CheckedChanged(object sender, EventArgs e)
        {
            dgXuat.DataSource = GetChungTuXuatBL(rdoCaThang.Checked);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: rdoTheoNgay starts checked, the four ctrlbtn click events all go to
        /// buttonclick, and both grid layouts load from the form's resources.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMoKhoCTXuatBL));
            Janus.Windows.GridEX.GridEXLayout mcboFind_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            Janus.Windows.GridEX.GridEXLayout dgXuat_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            this.pnlFind = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rdoCaThang = new System.Windows.Forms.RadioButton();
            this.rdoTheoNgay = new System.Windows.Forms.RadioButton();
            this.btnFindCancel = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.txtValue = new System.Windows.Forms.TextBox();
            this.mcboFind = new Janus.Windows.GridEX.EditControls.MultiColumnCombo();
            this.label2 = new System.Windows.Forms.Label();
            this.panel5 = new System.Windows.Forms.Panel();
            this.ctrlbtn = new ControlButton.ControlButton();
            this.dgXuat = new Janus.Windows.GridEX.GridEX();
            this.pnlFind.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mcboFind)).BeginInit();
            this.panel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgXuat)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlFind
            // 
            this.pnlFind.BackColor = System.Drawing.SystemColors.Control;
            this.pnlFind.Controls.Add(this.groupBox1);
            this.pnlFind.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlFind.Location = new System.Drawing.Point(2, 498);
            this.pnlFind.Name = "pnlFind";
            this.pnlFind.Size = new System.Drawing.Size(788, 65);
            this.pnlFind.TabIndex = 12;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rdoCaThang);
            this.groupBox1.Controls.Add(this.rdoTheoNgay);
            this.groupBox1.Controls.Add(this.btnFindCancel);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.txtValue);
            this.groupBox1.Controls.Add(this.mcboFind);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(788, 65);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Tìm kiếm";
            // 
            // rdoCaThang
            // 
            this.rdoCaThang.AutoSize = true;
            this.rdoCaThang.Location = new System.Drawing.Point(78, 42);
            this.rdoCaThang.Name = "rdoCaThang";
            this.rdoCaThang.Size = new System.Drawing.Size(68, 17);
            this.rdoCaThang.TabIndex = 190;
            this.rdoCaThang.Text = "Cả tháng";
            this.rdoCaThang.UseVisualStyleBackColor = true;
            this.rdoCaThang.CheckedChanged += new System.EventHandler(this.rdoCaThang_CheckedChanged);
            // 
            // rdoTheoNgay
            // 
            this.rdoTheoNgay.AutoSize = true;
            this.rdoTheoNgay.Checked = true;
            this.rdoTheoNgay.Location = new System.Drawing.Point(78, 16);
            this.rdoTheoNgay.Name = "rdoTheoNgay";
            this.rdoTheoNgay.Size = new System.Drawing.Size(92, 17);
            this.rdoTheoNgay.TabIndex = 189;
            this.rdoTheoNgay.TabStop = true;
            this.rdoTheoNgay.Text = "Ngày làm việc";
            this.rdoTheoNgay.UseVisualStyleBackColor = true;
            this.rdoTheoNgay.CheckedChanged += new System.EventHandler(this.rdoTheoNgay_CheckedChanged);
            // 
            // btnFindCancel
            // 
            this.btnFindCancel.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnFindCancel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnFindCancel.ForeColor = System.Drawing.Color.Blue;
            this.btnFindCancel.Image = ((System.Drawing.Image)(resources.GetObject("btnFindCancel.Image")));
            this.btnFindCancel.Location = new System.Drawing.Point(733, 23);
            this.btnFindCancel.Name = "btnFindCancel";
            this.btnFindCancel.Size = new System.Drawing.Size(23, 23);
            this.btnFindCancel.TabIndex = 188;
            this.btnFindCancel.UseVisualStyleBackColor = true;
            this.btnFindCancel.Click += new System.EventHandler(this.btnFindCancel_Click);
            // 
            // label4
            // 
            this.label4.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label4.Location = new System.Drawing.Point(407, 29);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(69, 13);
            this.label4.TabIndex = 187;
            this.label4.Text = "Giá trị tìm :";
            // 
            // txtValue
            // 
            this.txtValue.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.txtValue.ForeColor = System.Drawing.Color.Blue;
            this.txtValue.Location = new System.Drawing.Point(481, 25);
            this.txtValue.Name = "txtValue";
            this.txtValue.Size = new System.Drawing.Size(249, 20);
            this.txtValue.TabIndex = 186;
            this.txtValue.TextChanged += new System.EventHandler(this.txtValue_TextChanged);
            // 
            // mcboFind
            // 
            this.mcboFind.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.mcboFind.ComboStyle = Janus.Windows.GridEX.ComboStyle.DropDownList;
            mcboFind_DesignTimeLayout.LayoutString = resources.GetString("mcboFind_DesignTimeLayout.LayoutString");
            this.mcboFind.DesignTimeLayout = mcboFind_DesignTimeLayout;
            this.mcboFind.DisplayMember = "display";
            this.mcboFind.Location = new System.Drawing.Point(271, 25);
            this.mcboFind.Name = "mcboFind";
            this.mcboFind.SelectedIndex = -1;
            this.mcboFind.SelectedItem = null;
            this.mcboFind.Size = new System.Drawing.Size(132, 20);
            this.mcboFind.TabIndex = 185;
            this.mcboFind.ValueMember = "field";
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label2.Location = new System.Drawing.Point(205, 28);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(64, 13);
            this.label2.TabIndex = 184;
            this.label2.Text = "Tìm theo :";
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.ctrlbtn);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel5.Location = new System.Drawing.Point(2, 563);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(788, 58);
            this.panel5.TabIndex = 11;
            // 
            // ctrlbtn
            // 
            this.ctrlbtn.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.ctrlbtn.BtnChonState = false;
            this.ctrlbtn.BtnExcelState = false;
            this.ctrlbtn.BtnInBTCState = false;
            this.ctrlbtn.BtnInChiTietState = false;
            this.ctrlbtn.BtnLapState = false;
            this.ctrlbtn.BtnPrintState = false;
            this.ctrlbtn.BtnSuaState = true;
            this.ctrlbtn.BtnThemState = false;
            this.ctrlbtn.BtnThoatState = true;
            this.ctrlbtn.BtnWordState = false;
            this.ctrlbtn.BtnXemState = false;
            this.ctrlbtn.BtnXoaState = false;
            this.ctrlbtn.ButtonSize = new System.Drawing.Size(141, 31);
            this.ctrlbtn.ButtonSpace = 0;
            this.ctrlbtn.CtrlBtnBackColor = System.Drawing.SystemColors.Control;
            this.ctrlbtn.CtrlBtnBackgroundImage = null;
            this.ctrlbtn.CtrlBtnFlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ctrlbtn.CtrlBtnForeColor = System.Drawing.SystemColors.ControlText;
            this.ctrlbtn.CtrlBtnGroupBoxVisible = true;
            this.ctrlbtn.CtrlBtnStyle = CtrlBtnStyleEnum.Normal;
            this.ctrlbtn.CtrlBtnStyleGroup = CtrlBtnStyleGroupEnum.SuaThoat;
            this.ctrlbtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctrlbtn.ImgChinh = ((System.Drawing.Image)(resources.GetObject("ctrlbtn.ImgChinh")));
            this.ctrlbtn.ImgChon = ((System.Drawing.Image)(resources.GetObject("ctrlbtn.ImgChon")));
            this.ctrlbtn.ImgExcel = ((System.Drawing.Image)(resources.GetObject("ctrlbtn.ImgExcel")));
            this.ctrlbtn.ImgIn = ((System.Drawing.Image)(resources.GetObject("ctrlbtn.ImgIn")));
            this.ctrlbtn.ImgInBTC = ((System.Drawing.Image)(resources.GetObject("ctrlbtn.ImgInBTC")));
            this.ctrlbtn.ImgInChiTiet = ((System.Drawing.Image)(resources.GetObject("ctrlbtn.ImgInChiTiet")));
            this.ctrlbtn.ImgLap = ((System.Drawing.Image)(resources.GetObject("ctrlbtn.ImgLap")));
            this.ctrlbtn.ImgThem = ((System.Drawing.Image)(resources.GetObject("ctrlbtn.ImgThem")));
            this.ctrlbtn.ImgThoat = ((System.Drawing.Image)(resources.GetObject("ctrlbtn.ImgThoat")));
            this.ctrlbtn.ImgWord = ((System.Drawing.Image)(resources.GetObject("ctrlbtn.ImgWord")));
            this.ctrlbtn.ImgXem = ((System.Drawing.Image)(resources.GetObject("ctrlbtn.ImgXem")));
            this.ctrlbtn.ImgXoa = ((System.Drawing.Image)(resources.GetObject("ctrlbtn.ImgXoa")));
            this.ctrlbtn.Location = new System.Drawing.Point(241, 3);
            this.ctrlbtn.Margin = new System.Windows.Forms.Padding(0);
            this.ctrlbtn.Name = "ctrlbtn";
            this.ctrlbtn.Size = new System.Drawing.Size(306, 55);
            this.ctrlbtn.TabIndex = 5;
            this.ctrlbtn.TextBoqua = "  &Bỏ qua";
            this.ctrlbtn.TextChon = "&Chọn";
            this.ctrlbtn.TextExcel = "&Excel";
            this.ctrlbtn.TextIn = "&In";
            this.ctrlbtn.TextInBTC = "     In &BTC";
            this.ctrlbtn.TextInChiTiet = "In &chi tiết";
            this.ctrlbtn.TextLap = "Lậ&p";
            this.ctrlbtn.TextLuu = "&Lưu";
            this.ctrlbtn.TextSua = "&Mở khóa";
            this.ctrlbtn.TextThem = "&Thêm";
            this.ctrlbtn.TextThoat = "Đó&ng";
            this.ctrlbtn.TextWord = "&Word";
            this.ctrlbtn.TextXem = "X&em";
            this.ctrlbtn.TextXoa = "&Xóa";
            this.ctrlbtn.ButtonEvtThoat_click += new System.EventHandler(this.buttonclick);
            this.ctrlbtn.ButtonEvtBoqua_click += new System.EventHandler(this.buttonclick);
            this.ctrlbtn.ButtonEvtLuu_click += new System.EventHandler(this.buttonclick);
            this.ctrlbtn.ButtonEvtSua_click += new System.EventHandler(this.buttonclick);
            // 
            // dgXuat
            // 
            this.dgXuat.AcceptsEscape = false;
            this.dgXuat.BuiltInTextsData = "<LocalizableData ID=\"LocalizableStrings\" Collection=\"true\"><RecordNavigator>Dòng:|/</RecordNavigator></LocalizableData>";
            this.dgXuat.ColumnAutoResize = true;
            dgXuat_DesignTimeLayout.LayoutString = resources.GetString("dgXuat_DesignTimeLayout.LayoutString");
            this.dgXuat.DesignTimeLayout = dgXuat_DesignTimeLayout;
            this.dgXuat.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgXuat.EditorsControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.Regular;
            this.dgXuat.EnterKeyBehavior = Janus.Windows.GridEX.EnterKeyBehavior.NextCell;
            this.dgXuat.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.dgXuat.GroupByBoxVisible = false;
            this.dgXuat.HeaderFormatStyle.BackColorAlphaMode = Janus.Windows.GridEX.AlphaMode.UseAlpha;
            this.dgXuat.HeaderFormatStyle.BackColorGradient = System.Drawing.SystemColors.InactiveBorder;
            this.dgXuat.HeaderFormatStyle.BackgroundGradientMode = Janus.Windows.GridEX.BackgroundGradientMode.Vertical;
            this.dgXuat.Location = new System.Drawing.Point(2, 2);
            this.dgXuat.Name = "dgXuat";
            this.dgXuat.RecordNavigator = true;
            this.dgXuat.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.dgXuat.Size = new System.Drawing.Size(788, 496);
            this.dgXuat.TabIndex = 13;
            this.dgXuat.UpdateMode = Janus.Windows.GridEX.UpdateMode.CellUpdate;
            this.dgXuat.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2010;
            this.dgXuat.RowCountChanged += new System.EventHandler(this.dgXuat_RowCountChanged);
            // 
            // FrmMoKhoCTXuatBL
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(792, 623);
            this.Controls.Add(this.dgXuat);
            this.Controls.Add(this.pnlFind);
            this.Controls.Add(this.panel5);
            this.Name = "FrmMoKhoCTXuatBL";
            this.Padding = new System.Windows.Forms.Padding(2);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Mở khóa chứng từ xuất bán lẻ";
            this.Load += new System.EventHandler(this.FrmMoKhoCTXuatBL_Load);
            this.pnlFind.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mcboFind)).EndInit();
            this.panel5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgXuat)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
