using Janus.Windows.GridEX;

namespace HosPrinter.BangKe.Forms
{
    partial class FrmPhanQuyen
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Janus.Windows.GridEX.GridEXLayout dgData_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            Janus.Windows.GridEX.GridEXLayout dgQuyen_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmPhanQuyen));
            Janus.Windows.Common.JanusColorScheme janusColorScheme1 = new Janus.Windows.Common.JanusColorScheme();
            this.panel1 = new System.Windows.Forms.Panel();
            this.dgData = new Janus.Windows.GridEX.GridEX();
            this.vsStyle = new Janus.Windows.Common.VisualStyleManager(this.components);
            this.pnlTimKiem = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.txtFindTen = new System.Windows.Forms.TextBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.chkALL = new System.Windows.Forms.CheckBox();
            this.ctrlbtn = new ControlButton.ControlButton();
            this.panel3 = new System.Windows.Forms.Panel();
            this.dgQuyen = new Janus.Windows.GridEX.GridEX();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgData)).BeginInit();
            this.pnlTimKiem.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgQuyen)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.dgData);
            this.panel1.Controls.Add(this.pnlTimKiem);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(2, 2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(282, 565);
            this.panel1.TabIndex = 0;
            // 
            // dgData
            // 
            this.dgData.AcceptsEscape = false;
            this.dgData.BuiltInTextsData = "<LocalizableData ID=\"LocalizableStrings\" Collection=\"true\"><RecordNavigator>Dòng" +
    ":|/</RecordNavigator></LocalizableData>";
            dgData_DesignTimeLayout.LayoutString = resources.GetString("dgData_DesignTimeLayout.LayoutString");
            this.dgData.DesignTimeLayout = dgData_DesignTimeLayout;
            this.dgData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgData.EditorsControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.Regular;
            this.dgData.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.dgData.GroupByBoxVisible = false;
            this.dgData.HeaderFormatStyle.BackColor = System.Drawing.SystemColors.Window;
            this.dgData.HeaderFormatStyle.BackColorAlphaMode = Janus.Windows.GridEX.AlphaMode.UseAlpha;
            this.dgData.HeaderFormatStyle.BackColorGradient = System.Drawing.SystemColors.InactiveBorder;
            this.dgData.HeaderFormatStyle.BackgroundGradientMode = Janus.Windows.GridEX.BackgroundGradientMode.ForwardDiagonal;
            this.dgData.Hierarchical = true;
            this.dgData.Location = new System.Drawing.Point(0, 0);
            this.dgData.Name = "dgData";
            this.dgData.RecordNavigator = true;
            this.dgData.Size = new System.Drawing.Size(282, 510);
            this.dgData.TabIndex = 59;
            this.dgData.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2010;
            this.dgData.VisualStyleManager = this.vsStyle;
            this.dgData.RowCountChanged += new System.EventHandler(this.dgData_RowCountChanged);
            this.dgData.SelectionChanged += new System.EventHandler(this.dgData_SelectionChanged);
            // 
            // vsStyle
            // 
            janusColorScheme1.HighlightTextColor = System.Drawing.SystemColors.HighlightText;
            janusColorScheme1.Name = "Scheme0";
            janusColorScheme1.Office2007CustomColor = System.Drawing.Color.Empty;
            janusColorScheme1.VisualStyle = Janus.Windows.Common.VisualStyle.Office2007;
            this.vsStyle.ColorSchemes.Add(janusColorScheme1);
            // 
            // pnlTimKiem
            // 
            this.pnlTimKiem.Controls.Add(this.label1);
            this.pnlTimKiem.Controls.Add(this.txtFindTen);
            this.pnlTimKiem.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlTimKiem.Location = new System.Drawing.Point(0, 510);
            this.pnlTimKiem.Name = "pnlTimKiem";
            this.pnlTimKiem.Size = new System.Drawing.Size(282, 55);
            this.pnlTimKiem.TabIndex = 60;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(5, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(73, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Tìm kiếm tên :";
            // 
            // txtFindTen
            // 
            this.txtFindTen.Location = new System.Drawing.Point(82, 17);
            this.txtFindTen.Name = "txtFindTen";
            this.txtFindTen.Size = new System.Drawing.Size(192, 20);
            this.txtFindTen.TabIndex = 0;
            this.txtFindTen.TextChanged += new System.EventHandler(this.txtFindTen_TextChanged);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.chkALL);
            this.panel2.Controls.Add(this.ctrlbtn);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(284, 512);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(698, 55);
            this.panel2.TabIndex = 1;
            // 
            // chkALL
            // 
            this.chkALL.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chkALL.AutoSize = true;
            this.chkALL.Location = new System.Drawing.Point(604, 17);
            this.chkALL.Name = "chkALL";
            this.chkALL.Size = new System.Drawing.Size(81, 17);
            this.chkALL.TabIndex = 2;
            this.chkALL.Text = "Chọn tất cả";
            this.chkALL.UseVisualStyleBackColor = true;
            this.chkALL.CheckedChanged += new System.EventHandler(this.chkALL_CheckedChanged);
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
            this.ctrlbtn.BtnXoaState = true;
            this.ctrlbtn.ButtonSize = new System.Drawing.Size(134, 30);
            this.ctrlbtn.ButtonSpace = 0;
            this.ctrlbtn.CtrlBtnBackColor = System.Drawing.SystemColors.Control;
            this.ctrlbtn.CtrlBtnBackgroundImage = null;
            this.ctrlbtn.CtrlBtnFlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ctrlbtn.CtrlBtnForeColor = System.Drawing.SystemColors.ControlText;
            this.ctrlbtn.CtrlBtnGroupBoxVisible = true;
            this.ctrlbtn.CtrlBtnStyle = ControlButton.CtrlBtnStyleEnum.Image;
            this.ctrlbtn.CtrlBtnStyleGroup = ControlButton.CtrlBtnStyleGroupEnum.Right;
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
            this.ctrlbtn.Location = new System.Drawing.Point(136, 0);
            this.ctrlbtn.Margin = new System.Windows.Forms.Padding(0);
            this.ctrlbtn.Name = "ctrlbtn";
            this.ctrlbtn.Size = new System.Drawing.Size(426, 54);
            this.ctrlbtn.TabIndex = 1;
            this.ctrlbtn.TextBoqua = "  &Bỏ qua";
            this.ctrlbtn.TextChon = "&Chọn";
            this.ctrlbtn.TextExcel = "&Excel";
            this.ctrlbtn.TextIn = "&In";
            this.ctrlbtn.TextInBTC = "     In &BTC";
            this.ctrlbtn.TextInChiTiet = "In &chi tiết";
            this.ctrlbtn.TextLap = "Lậ&p";
            this.ctrlbtn.TextLuu = "&Lưu";
            this.ctrlbtn.TextSua = "Phân quyền";
            this.ctrlbtn.TextThem = "&Thêm";
            this.ctrlbtn.TextThoat = "Đó&ng";
            this.ctrlbtn.TextWord = "&Word";
            this.ctrlbtn.TextXem = "X&em";
            this.ctrlbtn.TextXoa = "&Xóa phân quyền";
            this.ctrlbtn.ButtonEvtThoat_click += new System.EventHandler(this.ctrlbtn_ButtonEvtThoat_click);
            this.ctrlbtn.ButtonEvtXoa_click += new System.EventHandler(this.ctrlbtn_ButtonEvtXoa_click);
            this.ctrlbtn.ButtonEvtBoqua_click += new System.EventHandler(this.ctrlbtn_ButtonEvtBoqua_click);
            this.ctrlbtn.ButtonEvtLuu_click += new System.EventHandler(this.ctrlbtn_ButtonEvtLuu_click);
            this.ctrlbtn.ButtonEvtSua_click += new System.EventHandler(this.ctrlbtn_ButtonEvtSua_click);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.dgQuyen);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(284, 2);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(698, 510);
            this.panel3.TabIndex = 2;
            // 
            // dgQuyen
            // 
            this.dgQuyen.AcceptsEscape = false;
            this.dgQuyen.BuiltInTextsData = "<LocalizableData ID=\"LocalizableStrings\" Collection=\"true\"><RecordNavigator>Dòng" +
    ":|/</RecordNavigator></LocalizableData>";
            this.dgQuyen.ColumnAutoResize = true;
            dgQuyen_DesignTimeLayout.LayoutString = resources.GetString("dgQuyen_DesignTimeLayout.LayoutString");
            this.dgQuyen.DesignTimeLayout = dgQuyen_DesignTimeLayout;
            this.dgQuyen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgQuyen.EditorsControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.Regular;
            this.dgQuyen.EnterKeyBehavior = Janus.Windows.GridEX.EnterKeyBehavior.NextCell;
            this.dgQuyen.FocusCellFormatStyle.BackColor = System.Drawing.SystemColors.Highlight;
            this.dgQuyen.FocusCellFormatStyle.ForeColor = System.Drawing.Color.White;
            this.dgQuyen.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.dgQuyen.GroupByBoxVisible = false;
            this.dgQuyen.HeaderFormatStyle.BackColorAlphaMode = Janus.Windows.GridEX.AlphaMode.NoAlpha;
            this.dgQuyen.HeaderFormatStyle.BackColorGradient = System.Drawing.Color.Gainsboro;
            this.dgQuyen.HeaderFormatStyle.BackgroundGradientMode = Janus.Windows.GridEX.BackgroundGradientMode.ForwardDiagonal;
            this.dgQuyen.Location = new System.Drawing.Point(0, 0);
            this.dgQuyen.Name = "dgQuyen";
            this.dgQuyen.RecordNavigator = true;
            this.dgQuyen.SelectedFormatStyle.BackColor = System.Drawing.Color.AliceBlue;
            this.dgQuyen.SelectedFormatStyle.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dgQuyen.Size = new System.Drawing.Size(698, 510);
            this.dgQuyen.TabIndex = 168;
            this.dgQuyen.UpdateMode = Janus.Windows.GridEX.UpdateMode.CellUpdate;
            this.dgQuyen.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2010;
            this.dgQuyen.VisualStyleManager = this.vsStyle;
            // 
            // FrmPhanQuyen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(984, 569);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "FrmPhanQuyen";
            this.Padding = new System.Windows.Forms.Padding(2);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Phân quyền";
            this.Load += new System.EventHandler(this.FrmPhanQuyen_Load);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgData)).EndInit();
            this.pnlTimKiem.ResumeLayout(false);
            this.pnlTimKiem.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgQuyen)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private GridEX dgData;
        private ControlButton.ControlButton ctrlbtn;
        private GridEX dgQuyen;
        private System.Windows.Forms.Panel pnlTimKiem;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtFindTen;
        private System.Windows.Forms.CheckBox chkALL;
        private Janus.Windows.Common.VisualStyleManager vsStyle;
    }
}
