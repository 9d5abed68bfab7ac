namespace HosPrinter.BangKe.Forms
{
    partial class FrmBKXuatBLe
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Janus.Windows.GridEX.GridEXLayout mcboKhoCP_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmBKXuatBLe));
            Janus.Windows.GridEX.GridEXLayout mcboTheoNV_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            Janus.Windows.GridEX.GridEXLayout dgSP_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            Janus.Windows.GridEX.GridEXLayout mcboLoaiKho_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            Janus.Windows.GridEX.GridEXLayout dgHD_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            this.grpPnl = new Janus.Windows.EditControls.UIGroupBox();
            this.grpNhanvienIn = new Janus.Windows.EditControls.UIGroupBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.mcboKhoCP = new Janus.Windows.GridEX.EditControls.MultiColumnCombo();
            this.txtHoten = new System.Windows.Forms.TextBox();
            this.mcboTheoNV = new Janus.Windows.GridEX.EditControls.MultiColumnCombo();
            this.grpThoigian = new Janus.Windows.EditControls.UIGroupBox();
            this.chkTheoGio = new System.Windows.Forms.CheckBox();
            this.chkTatCa = new System.Windows.Forms.CheckBox();
            this.cboDenNgay = new Janus.Windows.CalendarCombo.CalendarCombo();
            this.label1 = new System.Windows.Forms.Label();
            this.cboTuNgay = new Janus.Windows.CalendarCombo.CalendarCombo();
            this.label2 = new System.Windows.Forms.Label();
            this.grpButton = new Janus.Windows.EditControls.UIGroupBox();
            this.ctrlbtn = new ControlButton.ControlButton();
            this.tabThongKe = new Janus.Windows.UI.Tab.UITab();
            this.iml = new System.Windows.Forms.ImageList(this.components);
            this.tabTheoSP = new Janus.Windows.UI.Tab.UITabPage();
            this.dgSP = new Janus.Windows.GridEX.GridEX();
            this.mnuconSP = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuCollapseSP = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuExpandSP = new System.Windows.Forms.ToolStripMenuItem();
            this.grpTimKiem = new Janus.Windows.EditControls.UIGroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtTimMshh = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.txtTimTenhang = new System.Windows.Forms.TextBox();
            this.txtTenKho = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.mcboLoaiKho = new Janus.Windows.GridEX.EditControls.MultiColumnCombo();
            this.tabTheoHD = new Janus.Windows.UI.Tab.UITabPage();
            this.dgHD = new Janus.Windows.GridEX.GridEX();
            this.mnuconHD = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuCollapseHD = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuExpandHD = new System.Windows.Forms.ToolStripMenuItem();
            this.cktienIchHangHoa = new OTH.XForms.UserControl.v1._1.TienIchHangHoa();
            ((System.ComponentModel.ISupportInitialize)(this.grpPnl)).BeginInit();
            this.grpPnl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpNhanvienIn)).BeginInit();
            this.grpNhanvienIn.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mcboKhoCP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mcboTheoNV)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpThoigian)).BeginInit();
            this.grpThoigian.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpButton)).BeginInit();
            this.grpButton.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabThongKe)).BeginInit();
            this.tabThongKe.SuspendLayout();
            this.tabTheoSP.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgSP)).BeginInit();
            this.mnuconSP.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpTimKiem)).BeginInit();
            this.grpTimKiem.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mcboLoaiKho)).BeginInit();
            this.tabTheoHD.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgHD)).BeginInit();
            this.mnuconHD.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpPnl
            // 
            this.grpPnl.Controls.Add(this.grpNhanvienIn);
            this.grpPnl.Controls.Add(this.grpThoigian);
            this.grpPnl.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpPnl.Location = new System.Drawing.Point(2, 0);
            this.grpPnl.Name = "grpPnl";
            this.grpPnl.Size = new System.Drawing.Size(833, 137);
            this.grpPnl.TabIndex = 11;
            // 
            // grpNhanvienIn
            // 
            this.grpNhanvienIn.Controls.Add(this.cktienIchHangHoa);
            this.grpNhanvienIn.Controls.Add(this.label6);
            this.grpNhanvienIn.Controls.Add(this.label5);
            this.grpNhanvienIn.Controls.Add(this.mcboKhoCP);
            this.grpNhanvienIn.Controls.Add(this.txtHoten);
            this.grpNhanvienIn.Controls.Add(this.mcboTheoNV);
            this.grpNhanvienIn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpNhanvienIn.Location = new System.Drawing.Point(3, 61);
            this.grpNhanvienIn.Name = "grpNhanvienIn";
            this.grpNhanvienIn.Size = new System.Drawing.Size(827, 73);
            this.grpNhanvienIn.TabIndex = 24;
            this.grpNhanvienIn.Text = "Tùy chọn";
            // 
            // label6
            // 
            this.label6.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label6.AutoSize = true;
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.Location = new System.Drawing.Point(186, 16);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(73, 13);
            this.label6.TabIndex = 59;
            this.label6.Text = "Nhân viên in :";
            // 
            // label5
            // 
            this.label5.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Location = new System.Drawing.Point(494, 16);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(32, 13);
            this.label5.TabIndex = 19;
            this.label5.Text = "Kho :";
            // 
            // mcboKhoCP
            // 
            this.mcboKhoCP.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.mcboKhoCP.ComboStyle = Janus.Windows.GridEX.ComboStyle.DropDownList;
            mcboKhoCP_DesignTimeLayout.LayoutString = resources.GetString("mcboKhoCP_DesignTimeLayout.LayoutString");
            this.mcboKhoCP.DesignTimeLayout = mcboKhoCP_DesignTimeLayout;
            this.mcboKhoCP.DisplayMember = "diengiai";
            this.mcboKhoCP.Location = new System.Drawing.Point(532, 13);
            this.mcboKhoCP.Name = "mcboKhoCP";
            this.mcboKhoCP.SelectedIndex = -1;
            this.mcboKhoCP.SelectedItem = null;
            this.mcboKhoCP.Size = new System.Drawing.Size(109, 20);
            this.mcboKhoCP.TabIndex = 58;
            this.mcboKhoCP.ValueMember = "kho";
            this.mcboKhoCP.ValueChanged += new System.EventHandler(this.mcboKhoCP_ValueChanged);
            // 
            // txtHoten
            // 
            this.txtHoten.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.txtHoten.Location = new System.Drawing.Point(328, 13);
            this.txtHoten.Name = "txtHoten";
            this.txtHoten.ReadOnly = true;
            this.txtHoten.Size = new System.Drawing.Size(160, 20);
            this.txtHoten.TabIndex = 1;
            this.txtHoten.TabStop = false;
            // 
            // mcboTheoNV
            // 
            this.mcboTheoNV.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.mcboTheoNV.ComboStyle = Janus.Windows.GridEX.ComboStyle.DropDownList;
            mcboTheoNV_DesignTimeLayout.LayoutString = resources.GetString("mcboTheoNV_DesignTimeLayout.LayoutString");
            this.mcboTheoNV.DesignTimeLayout = mcboTheoNV_DesignTimeLayout;
            this.mcboTheoNV.DisplayMember = "taikhoan";
            this.mcboTheoNV.Location = new System.Drawing.Point(265, 13);
            this.mcboTheoNV.Name = "mcboTheoNV";
            this.mcboTheoNV.SelectedIndex = -1;
            this.mcboTheoNV.SelectedItem = null;
            this.mcboTheoNV.Size = new System.Drawing.Size(61, 20);
            this.mcboTheoNV.TabIndex = 0;
            this.mcboTheoNV.UseCompatibleTextRendering = false;
            this.mcboTheoNV.ValueMember = "taikhoan";
            this.mcboTheoNV.ValueChanged += new System.EventHandler(this.mcboTheoNV_ValueChanged);
            // 
            // grpThoigian
            // 
            this.grpThoigian.Controls.Add(this.chkTheoGio);
            this.grpThoigian.Controls.Add(this.chkTatCa);
            this.grpThoigian.Controls.Add(this.cboDenNgay);
            this.grpThoigian.Controls.Add(this.label1);
            this.grpThoigian.Controls.Add(this.cboTuNgay);
            this.grpThoigian.Controls.Add(this.label2);
            this.grpThoigian.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpThoigian.Location = new System.Drawing.Point(3, 8);
            this.grpThoigian.Name = "grpThoigian";
            this.grpThoigian.Size = new System.Drawing.Size(827, 53);
            this.grpThoigian.TabIndex = 23;
            this.grpThoigian.Text = "Thời gian";
            // 
            // chkTheoGio
            // 
            this.chkTheoGio.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.chkTheoGio.AutoSize = true;
            this.chkTheoGio.Location = new System.Drawing.Point(63, 21);
            this.chkTheoGio.Name = "chkTheoGio";
            this.chkTheoGio.Size = new System.Drawing.Size(68, 17);
            this.chkTheoGio.TabIndex = 30;
            this.chkTheoGio.Text = "Theo giờ";
            this.chkTheoGio.UseVisualStyleBackColor = true;
            this.chkTheoGio.CheckedChanged += new System.EventHandler(this.chkTheoGio_CheckedChanged);
            // 
            // chkTatCa
            // 
            this.chkTatCa.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.chkTatCa.AutoSize = true;
            this.chkTatCa.Location = new System.Drawing.Point(620, 21);
            this.chkTatCa.Name = "chkTatCa";
            this.chkTatCa.Size = new System.Drawing.Size(69, 17);
            this.chkTatCa.TabIndex = 18;
            this.chkTatCa.Text = "Cả tháng";
            this.chkTatCa.UseVisualStyleBackColor = true;
            this.chkTatCa.CheckedChanged += new System.EventHandler(this.chkTatCa_CheckedChanged);
            // 
            // cboDenNgay
            // 
            this.cboDenNgay.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.cboDenNgay.CustomFormat = "dd/MM/yyyy HH:mm:ss";
            this.cboDenNgay.DateFormat = Janus.Windows.CalendarCombo.DateFormat.Custom;
            this.cboDenNgay.DropDownCalendar.Name = "";
            this.cboDenNgay.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2010;
            this.cboDenNgay.Location = new System.Drawing.Point(436, 19);
            this.cboDenNgay.Name = "cboDenNgay";
            this.cboDenNgay.Size = new System.Drawing.Size(178, 20);
            this.cboDenNgay.TabIndex = 17;
            this.cboDenNgay.TodayButtonText = "Hôm nay";
            this.cboDenNgay.UseCompatibleTextRendering = true;
            this.cboDenNgay.Value = new System.DateTime(2008, 4, 23, 0, 0, 0, 0);
            this.cboDenNgay.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2010;
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(137, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(52, 13);
            this.label1.TabIndex = 14;
            this.label1.Text = "Từ ngày :";
            // 
            // cboTuNgay
            // 
            this.cboTuNgay.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.cboTuNgay.CustomFormat = "dd/MM/yyyy HH:mm:ss";
            this.cboTuNgay.DateFormat = Janus.Windows.CalendarCombo.DateFormat.Custom;
            this.cboTuNgay.DropDownCalendar.Name = "";
            this.cboTuNgay.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2010;
            this.cboTuNgay.Location = new System.Drawing.Point(193, 19);
            this.cboTuNgay.Name = "cboTuNgay";
            this.cboTuNgay.Size = new System.Drawing.Size(178, 20);
            this.cboTuNgay.TabIndex = 15;
            this.cboTuNgay.TodayButtonText = "Hôm nay";
            this.cboTuNgay.UseCompatibleTextRendering = true;
            this.cboTuNgay.Value = new System.DateTime(2008, 4, 23, 0, 0, 0, 0);
            this.cboTuNgay.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2010;
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(373, 22);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(59, 13);
            this.label2.TabIndex = 16;
            this.label2.Text = "Đến ngày :";
            // 
            // grpButton
            // 
            this.grpButton.Controls.Add(this.ctrlbtn);
            this.grpButton.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.grpButton.Location = new System.Drawing.Point(2, 496);
            this.grpButton.Name = "grpButton";
            this.grpButton.Size = new System.Drawing.Size(833, 55);
            this.grpButton.TabIndex = 12;
            // 
            // ctrlbtn
            // 
            this.ctrlbtn.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.ctrlbtn.BackColor = System.Drawing.Color.Transparent;
            this.ctrlbtn.BtnChonState = false;
            this.ctrlbtn.BtnExcelState = false;
            this.ctrlbtn.BtnInBTCState = false;
            this.ctrlbtn.BtnInChiTietState = false;
            this.ctrlbtn.BtnLapState = false;
            this.ctrlbtn.BtnPrintState = true;
            this.ctrlbtn.BtnSuaState = false;
            this.ctrlbtn.BtnThemState = false;
            this.ctrlbtn.BtnThoatState = true;
            this.ctrlbtn.BtnWordState = false;
            this.ctrlbtn.BtnXemState = true;
            this.ctrlbtn.BtnXoaState = false;
            this.ctrlbtn.ButtonSize = new System.Drawing.Size(104, 30);
            this.ctrlbtn.ButtonSpace = 0;
            this.ctrlbtn.CtrlBtnBackColor = System.Drawing.SystemColors.Control;
            this.ctrlbtn.CtrlBtnBackgroundImage = null;
            this.ctrlbtn.CtrlBtnFlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ctrlbtn.CtrlBtnForeColor = System.Drawing.SystemColors.ControlText;
            this.ctrlbtn.CtrlBtnGroupBoxVisible = false;
            this.ctrlbtn.CtrlBtnStyle = ControlButton.CtrlBtnStyleEnum.Normal;
            this.ctrlbtn.CtrlBtnStyleGroup = ControlButton.CtrlBtnStyleGroupEnum.XemInThoat;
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
            this.ctrlbtn.Location = new System.Drawing.Point(282, 5);
            this.ctrlbtn.Margin = new System.Windows.Forms.Padding(0);
            this.ctrlbtn.Name = "ctrlbtn";
            this.ctrlbtn.Size = new System.Drawing.Size(337, 54);
            this.ctrlbtn.TabIndex = 0;
            this.ctrlbtn.TextBoqua = "  &Bỏ qua";
            this.ctrlbtn.TextChon = "&Chọn";
            this.ctrlbtn.TextExcel = "&Excel";
            this.ctrlbtn.TextIn = "&In";
            this.ctrlbtn.TextInBTC = "     In &BTC";
            this.ctrlbtn.TextInChiTiet = "In &chi tiết";
            this.ctrlbtn.TextLap = "Lậ&p";
            this.ctrlbtn.TextLuu = "&Lưu";
            this.ctrlbtn.TextSua = "C&hỉnh";
            this.ctrlbtn.TextThem = "&Thêm";
            this.ctrlbtn.TextThoat = "Đó&ng";
            this.ctrlbtn.TextWord = "&Word";
            this.ctrlbtn.TextXem = "X&em";
            this.ctrlbtn.TextXoa = "&Xóa";
            this.ctrlbtn.ButtonEvtThoat_click += new System.EventHandler(this.ButtonClick);
            this.ctrlbtn.ButtonEvtPrint_click += new System.EventHandler(this.ButtonClick);
            this.ctrlbtn.ButtonEvtXem_click += new System.EventHandler(this.ButtonClick);
            // 
            // tabThongKe
            // 
            this.tabThongKe.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabThongKe.ImageList = this.iml;
            this.tabThongKe.InputFocusTab = this.tabTheoHD;
            this.tabThongKe.Location = new System.Drawing.Point(2, 137);
            this.tabThongKe.Name = "tabThongKe";
            this.tabThongKe.Size = new System.Drawing.Size(833, 359);
            this.tabThongKe.TabIndex = 13;
            this.tabThongKe.TabPages.AddRange(new Janus.Windows.UI.Tab.UITabPage[] {
            this.tabTheoHD,
            this.tabTheoSP});
            this.tabThongKe.SelectedTabChanged += new Janus.Windows.UI.Tab.TabEventHandler(this.tabThongKe_SelectedTabChanged);
            // 
            // iml
            // 
            this.iml.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("iml.ImageStream")));
            this.iml.TransparentColor = System.Drawing.Color.Transparent;
            this.iml.Images.SetKeyName(0, "graph2_16x16.gif");
            this.iml.Images.SetKeyName(1, "record_(copy)_16x16.gif");
            // 
            // tabTheoSP
            // 
            this.tabTheoSP.Controls.Add(this.dgSP);
            this.tabTheoSP.Controls.Add(this.grpTimKiem);
            this.tabTheoSP.ImageIndex = 0;
            this.tabTheoSP.Location = new System.Drawing.Point(1, 23);
            this.tabTheoSP.Name = "tabTheoSP";
            this.tabTheoSP.Size = new System.Drawing.Size(829, 360);
            this.tabTheoSP.TabStop = true;
            this.tabTheoSP.Text = "Theo sản phẩm";
            // 
            // dgSP
            // 
            this.dgSP.BuiltInTextsData = "<LocalizableData ID=\"LocalizableStrings\" Collection=\"true\"><RecordNavigator>Dòng:|/</RecordNavigator></LocalizableData>";
            this.dgSP.ColumnAutoResize = true;
            this.dgSP.ContextMenuStrip = this.mnuconSP;
            this.dgSP.DefaultFilterRowComparison = Janus.Windows.GridEX.FilterConditionOperator.Contains;
            dgSP_DesignTimeLayout.LayoutString = resources.GetString("dgSP_DesignTimeLayout.LayoutString");
            this.dgSP.DesignTimeLayout = dgSP_DesignTimeLayout;
            this.dgSP.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgSP.EditorsControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.Regular;
            this.dgSP.FilterMode = Janus.Windows.GridEX.FilterMode.Automatic;
            this.dgSP.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.dgSP.GroupByBoxVisible = false;
            this.dgSP.GroupTotals = Janus.Windows.GridEX.GroupTotals.Always;
            this.dgSP.HeaderFormatStyle.BackColorAlphaMode = Janus.Windows.GridEX.AlphaMode.UseAlpha;
            this.dgSP.HeaderFormatStyle.BackColorGradient = System.Drawing.SystemColors.InactiveBorder;
            this.dgSP.HeaderFormatStyle.BackgroundGradientMode = Janus.Windows.GridEX.BackgroundGradientMode.Vertical;
            this.dgSP.Location = new System.Drawing.Point(0, 0);
            this.dgSP.Name = "dgSP";
            this.dgSP.RecordNavigator = true;
            this.dgSP.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.dgSP.Size = new System.Drawing.Size(829, 298);
            this.dgSP.TabIndex = 0;
            this.dgSP.TotalRow = Janus.Windows.GridEX.InheritableBoolean.True;
            this.dgSP.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2010;
            this.dgSP.RowCountChanged += new System.EventHandler(this.dgSP_RowCountChanged);
            // 
            // mnuconSP
            // 
            this.mnuconSP.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuCollapseSP,
            this.mnuExpandSP});
            this.mnuconSP.Name = "mnuconSP";
            this.mnuconSP.Size = new System.Drawing.Size(142, 48);
            // 
            // mnuCollapseSP
            // 
            this.mnuCollapseSP.Name = "mnuCollapseSP";
            this.mnuCollapseSP.Size = new System.Drawing.Size(141, 22);
            this.mnuCollapseSP.Text = "Thu lại tất cả";
            this.mnuCollapseSP.Click += new System.EventHandler(this.mnuCollapseSP_Click);
            // 
            // mnuExpandSP
            // 
            this.mnuExpandSP.Name = "mnuExpandSP";
            this.mnuExpandSP.Size = new System.Drawing.Size(141, 22);
            this.mnuExpandSP.Text = "Mở ra tất cả";
            this.mnuExpandSP.Click += new System.EventHandler(this.mnuExpandSP_Click);
            // 
            // grpTimKiem
            // 
            this.grpTimKiem.Controls.Add(this.label3);
            this.grpTimKiem.Controls.Add(this.txtTimMshh);
            this.grpTimKiem.Controls.Add(this.label7);
            this.grpTimKiem.Controls.Add(this.txtTimTenhang);
            this.grpTimKiem.Controls.Add(this.txtTenKho);
            this.grpTimKiem.Controls.Add(this.label4);
            this.grpTimKiem.Controls.Add(this.mcboLoaiKho);
            this.grpTimKiem.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.grpTimKiem.Location = new System.Drawing.Point(0, 298);
            this.grpTimKiem.Name = "grpTimKiem";
            this.grpTimKiem.Size = new System.Drawing.Size(829, 62);
            this.grpTimKiem.TabIndex = 39;
            this.grpTimKiem.Text = "Tìm kiếm";
            // 
            // label3
            // 
            this.label3.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label3.Location = new System.Drawing.Point(540, 28);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(59, 13);
            this.label3.TabIndex = 197;
            this.label3.Text = "Tên hàng :";
            // 
            // txtTimMshh
            // 
            this.txtTimMshh.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.txtTimMshh.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtTimMshh.Location = new System.Drawing.Point(437, 24);
            this.txtTimMshh.Name = "txtTimMshh";
            this.txtTimMshh.Size = new System.Drawing.Size(93, 20);
            this.txtTimMshh.TabIndex = 196;
            this.txtTimMshh.TextChanged += new System.EventHandler(this.txtTimMshh_TextChanged);
            // 
            // label7
            // 
            this.label7.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label7.Location = new System.Drawing.Point(388, 28);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(39, 13);
            this.label7.TabIndex = 195;
            this.label7.Text = "Mshh :";
            // 
            // txtTimTenhang
            // 
            this.txtTimTenhang.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.txtTimTenhang.Location = new System.Drawing.Point(610, 24);
            this.txtTimTenhang.Name = "txtTimTenhang";
            this.txtTimTenhang.Size = new System.Drawing.Size(182, 20);
            this.txtTimTenhang.TabIndex = 197;
            this.txtTimTenhang.TextChanged += new System.EventHandler(this.txtTimTenhang_TextChanged);
            // 
            // txtTenKho
            // 
            this.txtTenKho.Location = new System.Drawing.Point(177, 25);
            this.txtTenKho.Name = "txtTenKho";
            this.txtTenKho.ReadOnly = true;
            this.txtTenKho.Size = new System.Drawing.Size(196, 20);
            this.txtTenKho.TabIndex = 60;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label4.Location = new System.Drawing.Point(30, 28);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 13);
            this.label4.TabIndex = 59;
            this.label4.Text = "Loại kho :";
            // 
            // mcboLoaiKho
            // 
            this.mcboLoaiKho.ComboStyle = Janus.Windows.GridEX.ComboStyle.DropDownList;
            mcboLoaiKho_DesignTimeLayout.LayoutString = resources.GetString("mcboLoaiKho_DesignTimeLayout.LayoutString");
            this.mcboLoaiKho.DesignTimeLayout = mcboLoaiKho_DesignTimeLayout;
            this.mcboLoaiKho.DisplayMember = "kho";
            this.mcboLoaiKho.Location = new System.Drawing.Point(93, 25);
            this.mcboLoaiKho.Name = "mcboLoaiKho";
            this.mcboLoaiKho.SelectedIndex = -1;
            this.mcboLoaiKho.SelectedItem = null;
            this.mcboLoaiKho.Size = new System.Drawing.Size(82, 20);
            this.mcboLoaiKho.TabIndex = 58;
            this.mcboLoaiKho.ValueMember = "kho";
            this.mcboLoaiKho.ValueChanged += new System.EventHandler(this.mcboLoaiKho_ValueChanged);
            // 
            // tabTheoHD
            // 
            this.tabTheoHD.Controls.Add(this.dgHD);
            this.tabTheoHD.ImageIndex = 1;
            this.tabTheoHD.Location = new System.Drawing.Point(1, 23);
            this.tabTheoHD.Name = "tabTheoHD";
            this.tabTheoHD.Size = new System.Drawing.Size(829, 333);
            this.tabTheoHD.TabStop = true;
            this.tabTheoHD.Text = "Theo hóa đơn";
            // 
            // dgHD
            // 
            this.dgHD.BuiltInTextsData = "<LocalizableData ID=\"LocalizableStrings\" Collection=\"true\"><RecordNavigator>Dòng:|/</RecordNavigator></LocalizableData>";
            this.dgHD.ColumnAutoResize = true;
            this.dgHD.ContextMenuStrip = this.mnuconHD;
            this.dgHD.DefaultFilterRowComparison = Janus.Windows.GridEX.FilterConditionOperator.Contains;
            dgHD_DesignTimeLayout.LayoutString = resources.GetString("dgHD_DesignTimeLayout.LayoutString");
            this.dgHD.DesignTimeLayout = dgHD_DesignTimeLayout;
            this.dgHD.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgHD.EditorsControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.Regular;
            this.dgHD.FilterMode = Janus.Windows.GridEX.FilterMode.Automatic;
            this.dgHD.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.dgHD.GroupByBoxVisible = false;
            this.dgHD.HeaderFormatStyle.BackColorAlphaMode = Janus.Windows.GridEX.AlphaMode.UseAlpha;
            this.dgHD.HeaderFormatStyle.BackColorGradient = System.Drawing.SystemColors.InactiveBorder;
            this.dgHD.HeaderFormatStyle.BackgroundGradientMode = Janus.Windows.GridEX.BackgroundGradientMode.Vertical;
            this.dgHD.Location = new System.Drawing.Point(0, 0);
            this.dgHD.Name = "dgHD";
            this.dgHD.RecordNavigator = true;
            this.dgHD.Size = new System.Drawing.Size(829, 333);
            this.dgHD.TabIndex = 16;
            this.dgHD.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2010;
            this.dgHD.RowCountChanged += new System.EventHandler(this.dgHD_RowCountChanged);
            // 
            // mnuconHD
            // 
            this.mnuconHD.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuCollapseHD,
            this.mnuExpandHD});
            this.mnuconHD.Name = "mnuconHD";
            this.mnuconHD.Size = new System.Drawing.Size(142, 48);
            // 
            // mnuCollapseHD
            // 
            this.mnuCollapseHD.Name = "mnuCollapseHD";
            this.mnuCollapseHD.Size = new System.Drawing.Size(141, 22);
            this.mnuCollapseHD.Text = "Thu lại tất cả";
            this.mnuCollapseHD.Click += new System.EventHandler(this.mnuCollapseHD_Click);
            // 
            // mnuExpandHD
            // 
            this.mnuExpandHD.Name = "mnuExpandHD";
            this.mnuExpandHD.Size = new System.Drawing.Size(141, 22);
            this.mnuExpandHD.Text = "Mở ra tất cả";
            this.mnuExpandHD.Click += new System.EventHandler(this.mnuExpandHD_Click);
            // 
            // cktienIchHangHoa
            // 
            this.cktienIchHangHoa.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.cktienIchHangHoa.Location = new System.Drawing.Point(263, 38);
            this.cktienIchHangHoa.Name = "cktienIchHangHoa";
            this.cktienIchHangHoa.Size = new System.Drawing.Size(382, 35);
            this.cktienIchHangHoa.TabIndex = 60;
            // 
            // FrmBKXuatBLe
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(837, 553);
            this.Controls.Add(this.tabThongKe);
            this.Controls.Add(this.grpButton);
            this.Controls.Add(this.grpPnl);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FrmBKXuatBLe";
            this.Padding = new System.Windows.Forms.Padding(2, 0, 2, 2);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Bảng kê xuất bán lẻ";
            this.Load += new System.EventHandler(this.FrmBKXuatBLe_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grpPnl)).EndInit();
            this.grpPnl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpNhanvienIn)).EndInit();
            this.grpNhanvienIn.ResumeLayout(false);
            this.grpNhanvienIn.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mcboKhoCP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mcboTheoNV)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpThoigian)).EndInit();
            this.grpThoigian.ResumeLayout(false);
            this.grpThoigian.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpButton)).EndInit();
            this.grpButton.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabThongKe)).EndInit();
            this.tabThongKe.ResumeLayout(false);
            this.tabTheoSP.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgSP)).EndInit();
            this.mnuconSP.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpTimKiem)).EndInit();
            this.grpTimKiem.ResumeLayout(false);
            this.grpTimKiem.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mcboLoaiKho)).EndInit();
            this.tabTheoHD.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgHD)).EndInit();
            this.mnuconHD.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Janus.Windows.EditControls.UIGroupBox grpPnl;
        private Janus.Windows.EditControls.UIGroupBox grpThoigian;
        private System.Windows.Forms.CheckBox chkTatCa;
        private Janus.Windows.CalendarCombo.CalendarCombo cboDenNgay;
        private System.Windows.Forms.Label label1;
        private Janus.Windows.CalendarCombo.CalendarCombo cboTuNgay;
        private System.Windows.Forms.Label label2;
        private Janus.Windows.EditControls.UIGroupBox grpButton;
        private ControlButton.ControlButton ctrlbtn;
        private Janus.Windows.UI.Tab.UITab tabThongKe;
        private Janus.Windows.UI.Tab.UITabPage tabTheoHD;
        private Janus.Windows.GridEX.GridEX dgHD;
        private Janus.Windows.UI.Tab.UITabPage tabTheoSP;
        private Janus.Windows.GridEX.GridEX dgSP;
        private System.Windows.Forms.ImageList iml;
        private System.Windows.Forms.ContextMenuStrip mnuconHD;
        private System.Windows.Forms.ToolStripMenuItem mnuCollapseHD;
        private System.Windows.Forms.ToolStripMenuItem mnuExpandHD;
        private System.Windows.Forms.ContextMenuStrip mnuconSP;
        private System.Windows.Forms.ToolStripMenuItem mnuCollapseSP;
        private System.Windows.Forms.ToolStripMenuItem mnuExpandSP;
        private Janus.Windows.EditControls.UIGroupBox grpNhanvienIn;
        private Janus.Windows.GridEX.EditControls.MultiColumnCombo mcboTheoNV;
        private System.Windows.Forms.TextBox txtHoten;
        private Janus.Windows.EditControls.UIGroupBox grpTimKiem;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtTimMshh;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox txtTimTenhang;
        private System.Windows.Forms.TextBox txtTenKho;
        private System.Windows.Forms.Label label4;
        private Janus.Windows.GridEX.EditControls.MultiColumnCombo mcboLoaiKho;
        private Janus.Windows.GridEX.EditControls.MultiColumnCombo mcboKhoCP;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.CheckBox chkTheoGio;
        private OTH.XForms.UserControl.v1._1.TienIchHangHoa cktienIchHangHoa;
    }
}
