/*
 * Lets the user tick several warehouse rows of type 2 and hands the choice back through public
 * fields. Load fills the grid from the database and clears mokhoa. ctbClick handles both buttons
 * of the ctrl bar. It either closes at once, or, when at least one row is ticked, builds the
 * quoted code list and the joined names, sets mokhoa and closes. The caller should check mokhoa
 * before using strKhoBC and strTenKhoBC.
 */
using System;
using System.Data;
using System.Windows.Forms;
using OTH.ClsPostgres;

namespace HosPrinter.BangKe.Forms
{
    public class FrmChonKhoBaoCao : Form
    {
        private Panel panel1;
        private Janus.Windows.GridEX.GridEX dgKho;
        private ImageList imageList1;
        private Panel panel2;
        private ControlButton.ControlButton ctrl;
        /// <summary>
        /// True only after Đồng ý with at least one ticked row; Load resets it, so closing with
        /// Đóng leaves it false.
        /// </summary>
        public bool mokhoa = false;
        /// <summary>
        /// Codes as a quoted comma list, e.g. ticking K1 and K2 gives 'K1','K2'.
        /// </summary>
        public string strKhoBC = "";
        public string strTenKhoBC = "";
        private System.ComponentModel.IContainer components = null;

        public FrmChonKhoBaoCao(string pThangKT, string pNamKT)
        {
            InitializeComponent();
            Ctrl.CopyOnGrid.SetCopyOnGrid(this);

        }

        private DataTable GetDsKhoCP()
        {
            // The constant chon column makes every row start unticked.
            var strSql =
                " select khocp as kho,diengiai, false as chon from current.dmkhocp " +
                " where loai = 2 " +
                " order by khocp ";
            return CmdPgSQL.GetDataTable(strSql);
        }

        private void FrmChonKhoBaoCao_Load(object sender, EventArgs e)
        {
            dgKho.DataSource = GetDsKhoCP();
            // Pressing Esc acts as the Đóng button.
            CancelButton = ctrl.btnThoat;
            mokhoa = false;
        }

        private void ctbClick(object sender, EventArgs e)
        {
            // Reads the sender's Name by reflection; a null name becomes "" and matches no case.
            String sButtonName = sender.GetType().GetProperty("Name").GetValue(sender, null)?.ToString() ?? "";
            switch (sButtonName)
            {
                case "btnChon":
                    // Commits the grid's pending cell edit so a box ticked just before the click
                    // reaches the DataTable.
                    dgKho.UpdateData();
                    // Copies the rows in the view's current order and filter, so the output
                    // strings follow that order.
                    var dtData = ((DataTable)dgKho.DataSource).DefaultView.ToTable();
                    var coChon = false;
                    // Stops at the first ticked row; an empty table leaves coChon false.
                    foreach (DataRow dr in dtData.Rows)
                    {
                        coChon = Convert.ToBoolean(dr["chon"]);
                        if (coChon)
                        {
                            break;
                        }

                    }
                    if (!coChon)
                    {
                        MsgBoxAdv.Warning("Chưa chọn chứng từ để mở khóa.");
                    }
                    else
                    {
                        foreach (DataRow dr in dtData.Rows)
                        {
                            if (Convert.ToBoolean(dr["chon"]))
                            {
                                // The first ticked row starts both strings with no leading
                                // separator; later rows append, e.g. names A then B give "A, B".
                                if (strKhoBC == "")
                                {
                                    strKhoBC = "'" + dr["kho"] + "'";
                                    strTenKhoBC = dr["diengiai"]?.ToString() ?? "";
                                }
                                else
                                {
                                    strKhoBC += ",'" + dr["kho"] + "'";
                                    strTenKhoBC += ", " + dr["diengiai"];
                                }
                            }
                        }
                        mokhoa = true;
                        Close();
                    }
                    break;
                case "btnThoat":
                    Close();
                    break;

            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Janus.Windows.GridEX.GridEXLayout dgKho_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmChonKhoBaoCao));
            this.panel1 = new System.Windows.Forms.Panel();
            this.dgKho = new Janus.Windows.GridEX.GridEX();
            this.panel2 = new System.Windows.Forms.Panel();
            this.ctrl = new ControlButton.ControlButton();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgKho)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.dgKho);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(2);
            this.panel1.Size = new System.Drawing.Size(486, 336);
            this.panel1.TabIndex = 1;
            // 
            // dgKho
            // 
            this.dgKho.AcceptsEscape = false;
            this.dgKho.BuiltInTextsData = "<LocalizableData ID=\"LocalizableStrings\" Collection=\"true\"><RecordNavigator>Dòng:" +
    "|/</RecordNavigator></LocalizableData>";
            this.dgKho.ColumnAutoResize = true;
            dgKho_DesignTimeLayout.LayoutString = resources.GetString("dgKho_DesignTimeLayout.LayoutString");
            this.dgKho.DesignTimeLayout = dgKho_DesignTimeLayout;
            this.dgKho.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgKho.EditorsControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.Regular;
            this.dgKho.EnterKeyBehavior = Janus.Windows.GridEX.EnterKeyBehavior.TabToNextBand;
            this.dgKho.Font = new System.Drawing.Font("Tahoma", 8F);
            this.dgKho.FrozenColumns = 4;
            this.dgKho.GroupByBoxVisible = false;
            this.dgKho.HeaderFormatStyle.BackColor = System.Drawing.Color.White;
            this.dgKho.HeaderFormatStyle.BackColorAlphaMode = Janus.Windows.GridEX.AlphaMode.Default;
            this.dgKho.HeaderFormatStyle.BackColorGradient = System.Drawing.SystemColors.ActiveBorder;
            this.dgKho.HeaderFormatStyle.BackgroundGradientMode = Janus.Windows.GridEX.BackgroundGradientMode.ForwardDiagonal;
            this.dgKho.Location = new System.Drawing.Point(2, 2);
            this.dgKho.Name = "dgKho";
            this.dgKho.RecordNavigator = true;
            this.dgKho.RepeatHeaders = Janus.Windows.GridEX.InheritableBoolean.False;
            this.dgKho.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.dgKho.Size = new System.Drawing.Size(482, 277);
            this.dgKho.TabIndex = 33;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.ctrl);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(2, 279);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(482, 55);
            this.panel2.TabIndex = 35;
            // 
            // ctrl
            // 
            this.ctrl.BtnChonState = true;
            this.ctrl.BtnExcelState = false;
            this.ctrl.BtnInBTCState = false;
            this.ctrl.BtnInChiTietState = false;
            this.ctrl.BtnLapState = false;
            this.ctrl.BtnPrintState = false;
            this.ctrl.BtnSuaState = false;
            this.ctrl.BtnThemState = false;
            this.ctrl.BtnThoatState = true;
            this.ctrl.BtnWordState = false;
            this.ctrl.BtnXemState = false;
            this.ctrl.BtnXoaState = false;
            this.ctrl.ButtonSize = new System.Drawing.Size(136, 30);
            this.ctrl.ButtonSpace = 0;
            this.ctrl.CtrlBtnBackColor = System.Drawing.SystemColors.Control;
            this.ctrl.CtrlBtnBackgroundImage = null;
            this.ctrl.CtrlBtnFlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ctrl.CtrlBtnForeColor = System.Drawing.SystemColors.ControlText;
            this.ctrl.CtrlBtnGroupBoxVisible = true;
            this.ctrl.CtrlBtnStyle = ControlButton.CtrlBtnStyleEnum.Icon;
            this.ctrl.CtrlBtnStyleGroup = ControlButton.CtrlBtnStyleGroupEnum.Style2003;
            this.ctrl.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctrl.ImgChinh = ((System.Drawing.Image)(resources.GetObject("ctrl.ImgChinh")));
            this.ctrl.ImgChon = ((System.Drawing.Image)(resources.GetObject("ctrl.ImgChon")));
            this.ctrl.ImgExcel = ((System.Drawing.Image)(resources.GetObject("ctrl.ImgExcel")));
            this.ctrl.ImgIn = ((System.Drawing.Image)(resources.GetObject("ctrl.ImgIn")));
            this.ctrl.ImgInBTC = ((System.Drawing.Image)(resources.GetObject("ctrl.ImgInBTC")));
            this.ctrl.ImgInChiTiet = ((System.Drawing.Image)(resources.GetObject("ctrl.ImgInChiTiet")));
            this.ctrl.ImgLap = ((System.Drawing.Image)(resources.GetObject("ctrl.ImgLap")));
            this.ctrl.ImgThem = ((System.Drawing.Image)(resources.GetObject("ctrl.ImgThem")));
            this.ctrl.ImgThoat = ((System.Drawing.Image)(resources.GetObject("ctrl.ImgThoat")));
            this.ctrl.ImgWord = ((System.Drawing.Image)(resources.GetObject("ctrl.ImgWord")));
            this.ctrl.ImgXem = ((System.Drawing.Image)(resources.GetObject("ctrl.ImgXem")));
            this.ctrl.ImgXoa = ((System.Drawing.Image)(resources.GetObject("ctrl.ImgXoa")));
            this.ctrl.Location = new System.Drawing.Point(97, 2);
            this.ctrl.Margin = new System.Windows.Forms.Padding(0);
            this.ctrl.Name = "ctrl";
            this.ctrl.Size = new System.Drawing.Size(297, 54);
            this.ctrl.TabIndex = 25;
            this.ctrl.TextBoqua = "  &Bỏ qua";
            this.ctrl.TextChon = "Đồng ý";
            this.ctrl.TextExcel = "&Excel";
            this.ctrl.TextIn = "&In";
            this.ctrl.TextInBTC = "     In &BTC";
            this.ctrl.TextInChiTiet = "     In &chi tiết";
            this.ctrl.TextLap = "Lậ&p";
            this.ctrl.TextLuu = "&Lưu";
            this.ctrl.TextSua = "C&hỉnh";
            this.ctrl.TextThem = "&Thêm";
            this.ctrl.TextThoat = "Đó&ng";
            this.ctrl.TextWord = "&Word";
            this.ctrl.TextXem = "X&em";
            this.ctrl.TextXoa = "&Xóa";
            this.ctrl.ButtonEvtThoat_click += new System.EventHandler(this.ctbClick);
            this.ctrl.ButtonEvtChon_click += new System.EventHandler(this.ctbClick);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "LockCT.ico");
            this.imageList1.Images.SetKeyName(1, "UnLockCT.ico");
            // 
            // FrmChonKhoBaoCao
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(486, 336);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(163)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmChonKhoBaoCao";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Chọn nhiều kho để báo cáo";
            this.Load += new System.EventHandler(this.FrmChonKhoBaoCao_Load);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgKho)).EndInit();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
