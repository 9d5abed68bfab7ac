namespace HosPrinter.BangKe.Forms
{
    partial class FrmTKXuatKhamBenh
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HosPrinter.BangKe.Forms.FrmTKXuatKhamBenh));
            Janus.Windows.GridEX.GridEXLayout dgHD_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            Janus.Windows.GridEX.GridEXLayout cboDsDoiTuong_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            Janus.Windows.GridEX.GridEXLayout dgSP_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            Janus.Windows.GridEX.GridEXLayout cboKho_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            Janus.Windows.GridEX.GridEXLayout cboLoaiKho_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            Janus.Windows.GridEX.GridEXLayout dgSPChiTiet_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            Janus.Windows.GridEX.GridEXLayout mcboTheoNV_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            Janus.Windows.GridEX.GridEXLayout mcboKhoa_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            this.chkTatCa = new System.Windows.Forms.CheckBox();
            this.cboTuNgay = new Janus.Windows.CalendarCombo.CalendarCombo();
            this.label1 = new System.Windows.Forms.Label();
            this.cboDenNgay = new Janus.Windows.CalendarCombo.CalendarCombo();
            this.label2 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.tabThongKe = new Janus.Windows.UI.Tab.UITab();
            this.iml = new System.Windows.Forms.ImageList(this.components);
            this.tabTheoHD = new Janus.Windows.UI.Tab.UITabPage();
            this.dgHD = new Janus.Windows.GridEX.GridEX();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuCollapse = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuExpand = new System.Windows.Forms.ToolStripMenuItem();
            this.grpTimKiemHD = new Janus.Windows.EditControls.UIGroupBox();
            this.cboDsDoiTuong = new Janus.Windows.GridEX.EditControls.CheckedComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.txtTimMaBA = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txtTimHoTen = new System.Windows.Forms.TextBox();
            this.tabTheoSP = new Janus.Windows.UI.Tab.UITabPage();
            this.dgSP = new Janus.Windows.GridEX.GridEX();
            this.mnuContext2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuCollapse2 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuExpand2 = new System.Windows.Forms.ToolStripMenuItem();
            this.grpTimKiemSP = new Janus.Windows.EditControls.UIGroupBox();
            this.label10 = new System.Windows.Forms.Label();
            this.cboKho = new Janus.Windows.GridEX.EditControls.CheckedComboBox();
            this.cboLoaiKho = new Janus.Windows.GridEX.EditControls.CheckedComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtTimMshh = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.txtTimTenhang = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tabTheoSPChiTiet = new Janus.Windows.UI.Tab.UITabPage();
            this.dgSPChiTiet = new Janus.Windows.GridEX.GridEX();
            this.chkTheoNV = new System.Windows.Forms.CheckBox();
            this.mcboTheoNV = new Janus.Windows.GridEX.EditControls.MultiColumnCombo();
            this.rdoToaKoTinhPhi = new System.Windows.Forms.CheckBox();
            this.rdoToaTinhPhi = new System.Windows.Forms.CheckBox();
            this.rdoToaKCB = new System.Windows.Forms.CheckBox();
            this.rdoKhongIn = new System.Windows.Forms.RadioButton();
            this.rdoTatCa = new System.Windows.Forms.RadioButton();
            this.rdoDaIn = new System.Windows.Forms.RadioButton();
            this.rdoChuaIn = new System.Windows.Forms.RadioButton();
            this.panel4 = new System.Windows.Forms.Panel();
            this.grpButton = new Janus.Windows.EditControls.UIGroupBox();
            this.ctrlbtn = new ControlButton.ControlButton();
            this.grpParent = new Janus.Windows.EditControls.UIGroupBox();
            this.cktienIchHangHoa = new OTH.XForms.UserControl.v1._1.TienIchHangHoa();
            this.uiGroupBox2 = new Janus.Windows.EditControls.UIGroupBox();
            this.uiGroupBox1 = new Janus.Windows.EditControls.UIGroupBox();
            this.grpLoai = new Janus.Windows.EditControls.UIGroupBox();
            this.label9 = new System.Windows.Forms.Label();
            this.rdoNgoaiTru = new System.Windows.Forms.CheckBox();
            this.rdoNoiTru = new System.Windows.Forms.CheckBox();
            this.rdoBANT = new System.Windows.Forms.CheckBox();
            this.mcboKhoa = new Janus.Windows.GridEX.EditControls.MultiColumnCombo();
            this.txtTenKhoa = new System.Windows.Forms.TextBox();
            this.grpThoigian = new Janus.Windows.EditControls.UIGroupBox();
            this.chkTheoGio = new System.Windows.Forms.CheckBox();
            this.uiCommand = new Janus.Windows.UI.CommandBars.UICommandManager();
            this.BottomRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.cmd_Print_TheoSP_KoGroupNhom = new Janus.Windows.UI.CommandBars.UICommand("cmd_Print_TheoSP_KoGroupNhom");
            this.mnInan = new Janus.Windows.UI.CommandBars.UIContextMenu();
            this.cmd_Print_TheoSP_KoGroupNhom1 = new Janus.Windows.UI.CommandBars.UICommand("cmd_Print_TheoSP_KoGroupNhom");
            this.LeftRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.RightRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.TopRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.xPnlMain = new DevExpress.XtraEditors.PanelControl();
            this.xTab = new DevExpress.XtraTab.XtraTabControl();
            this.page1 = new DevExpress.XtraTab.XtraTabPage();
            this.page2 = new DevExpress.XtraTab.XtraTabPage();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabThongKe)).BeginInit();
            this.tabThongKe.SuspendLayout();
            this.tabTheoHD.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgHD)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpTimKiemHD)).BeginInit();
            this.grpTimKiemHD.SuspendLayout();
            this.tabTheoSP.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgSP)).BeginInit();
            this.mnuContext2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpTimKiemSP)).BeginInit();
            this.grpTimKiemSP.SuspendLayout();
            this.tabTheoSPChiTiet.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgSPChiTiet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mcboTheoNV)).BeginInit();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpButton)).BeginInit();
            this.grpButton.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpParent)).BeginInit();
            this.grpParent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox2)).BeginInit();
            this.uiGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).BeginInit();
            this.uiGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpLoai)).BeginInit();
            this.grpLoai.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mcboKhoa)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpThoigian)).BeginInit();
            this.grpThoigian.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiCommand)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mnInan)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xPnlMain)).BeginInit();
            this.xPnlMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xTab)).BeginInit();
            this.xTab.SuspendLayout();
            this.page1.SuspendLayout();
            this.SuspendLayout();
            // 
            // chkTatCa
            // 
            this.chkTatCa.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.chkTatCa.AutoSize = true;
            this.chkTatCa.Location = new System.Drawing.Point(761, 21);
            this.chkTatCa.Name = "chkTatCa";
            this.chkTatCa.Size = new System.Drawing.Size(70, 17);
            this.chkTatCa.TabIndex = 18;
            this.chkTatCa.Text = "Cả tháng";
            this.chkTatCa.UseVisualStyleBackColor = true;
            this.chkTatCa.CheckedChanged += new System.EventHandler(this.chkTatCa_CheckedChanged);
            this.chkTatCa.KeyDown += new System.Windows.Forms.KeyEventHandler(this.chkTatCa_KeyDown);
            // 
            // cboTuNgay
            // 
            this.cboTuNgay.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.cboTuNgay.CustomFormat = "dd/MM/yyyy";
            this.cboTuNgay.DateFormat = Janus.Windows.CalendarCombo.DateFormat.Custom;
            this.cboTuNgay.DropDownCalendar.Name = "calendar";
            this.cboTuNgay.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
            this.cboTuNgay.Location = new System.Drawing.Point(306, 19);
            this.cboTuNgay.Name = "cboTuNgay";
            this.cboTuNgay.Size = new System.Drawing.Size(185, 21);
            this.cboTuNgay.TabIndex = 15;
            this.cboTuNgay.TodayButtonText = "Hôm nay";
            this.cboTuNgay.UseCompatibleTextRendering = true;
            this.cboTuNgay.Value = new System.DateTime(2008, 4, 23, 0, 0, 0, 0);
            this.cboTuNgay.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
            this.cboTuNgay.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cboTuNgay_KeyDown);
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(244, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(54, 13);
            this.label1.TabIndex = 14;
            this.label1.Text = "Từ ngày :";
            // 
            // cboDenNgay
            // 
            this.cboDenNgay.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.cboDenNgay.CustomFormat = "dd/MM/yyyy";
            this.cboDenNgay.DateFormat = Janus.Windows.CalendarCombo.DateFormat.Custom;
            this.cboDenNgay.DropDownCalendar.Name = "calendar";
            this.cboDenNgay.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
            this.cboDenNgay.Location = new System.Drawing.Point(568, 19);
            this.cboDenNgay.Name = "cboDenNgay";
            this.cboDenNgay.Size = new System.Drawing.Size(185, 21);
            this.cboDenNgay.TabIndex = 17;
            this.cboDenNgay.TodayButtonText = "Hôm nay";
            this.cboDenNgay.UseCompatibleTextRendering = true;
            this.cboDenNgay.Value = new System.DateTime(2008, 4, 23, 0, 0, 0, 0);
            this.cboDenNgay.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
            this.cboDenNgay.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cboDenNgay_KeyDown);
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(499, 23);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(61, 13);
            this.label2.TabIndex = 16;
            this.label2.Text = "Đến ngày :";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.tabThongKe);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(2, 201);
            this.panel3.Name = "panel3";
            this.panel3.Padding = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.panel3.Size = new System.Drawing.Size(1006, 287);
            this.panel3.TabIndex = 16;
            // 
            // tabThongKe
            // 
            this.tabThongKe.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabThongKe.ImageList = this.iml;
            this.tabThongKe.InputFocusTab = this.tabTheoHD;
            this.tabThongKe.Location = new System.Drawing.Point(0, 4);
            this.tabThongKe.Name = "tabThongKe";
            this.tabThongKe.Size = new System.Drawing.Size(1006, 283);
            this.tabThongKe.TabIndex = 1;
            this.tabThongKe.TabPages.AddRange(new Janus.Windows.UI.Tab.UITabPage[] {
            this.tabTheoHD,
            this.tabTheoSP,
            this.tabTheoSPChiTiet});
            this.tabThongKe.VisualStyle = Janus.Windows.UI.Tab.TabVisualStyle.Office2003;
            this.tabThongKe.SelectedTabChanged += new Janus.Windows.UI.Tab.TabEventHandler(this.tabThongKe_SelectedTabChanged);
            // 
            // iml
            // 
            this.iml.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("iml.ImageStream")));
            this.iml.TransparentColor = System.Drawing.Color.Transparent;
            this.iml.Images.SetKeyName(0, "graph2_16x16.gif");
            this.iml.Images.SetKeyName(1, "record_(copy)_16x16.gif");
            // 
            // tabTheoHD
            // 
            this.tabTheoHD.Controls.Add(this.dgHD);
            this.tabTheoHD.Controls.Add(this.grpTimKiemHD);
            this.tabTheoHD.ImageIndex = 1;
            this.tabTheoHD.Key = "tabTheoHD";
            this.tabTheoHD.Location = new System.Drawing.Point(1, 23);
            this.tabTheoHD.Name = "tabTheoHD";
            this.tabTheoHD.Padding = new System.Windows.Forms.Padding(2);
            this.tabTheoHD.Size = new System.Drawing.Size(1004, 259);
            this.tabTheoHD.TabStop = true;
            this.tabTheoHD.Text = "Theo hóa đơn";
            // 
            // dgHD
            // 
            this.dgHD.BuiltInTextsData = "<LocalizableData ID=\"LocalizableStrings\" Collection=\"true\"><RecordNavigator>Dòng" +
                ":|/</RecordNavigator><FilterRowInfoText>Tìm kiếm</FilterRowInfoText></LocalizableD" +
                "ata>";
            this.dgHD.ColumnAutoResize = true;
            this.dgHD.ContextMenuStrip = this.contextMenuStrip1;
            this.dgHD.DefaultFilterRowComparison = Janus.Windows.GridEX.FilterConditionOperator.Contains;
            dgHD_DesignTimeLayout.LayoutString = resources.GetString("dgHD_DesignTimeLayout.LayoutString");
            this.dgHD.DesignTimeLayout = dgHD_DesignTimeLayout;
            this.dgHD.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgHD.FilterMode = Janus.Windows.GridEX.FilterMode.Automatic;
            this.dgHD.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.dgHD.GroupByBoxVisible = false;
            this.dgHD.HeaderFormatStyle.BackColorGradient = System.Drawing.SystemColors.InactiveBorder;
            this.dgHD.Location = new System.Drawing.Point(2, 2);
            this.dgHD.Name = "dgHD";
            this.dgHD.RecordNavigator = true;
            this.dgHD.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.dgHD.Size = new System.Drawing.Size(1000, 193);
            this.dgHD.TabIndex = 16;
            this.dgHD.TotalRow = Janus.Windows.GridEX.InheritableBoolean.True;
            this.dgHD.TotalRowPosition = Janus.Windows.GridEX.TotalRowPosition.BottomFixed;
            this.dgHD.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.dgHD.RowCountChanged += new System.EventHandler(this.dgHD_RowCountChanged);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuCollapse,
            this.mnuExpand});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(142, 48);
            // 
            // mnuCollapse
            // 
            this.mnuCollapse.Name = "mnuCollapse";
            this.mnuCollapse.Size = new System.Drawing.Size(141, 22);
            this.mnuCollapse.Text = "Thu lại tất cả";
            this.mnuCollapse.Click += new System.EventHandler(this.mnuCollapse_Click);
            // 
            // mnuExpand
            // 
            this.mnuExpand.Name = "mnuExpand";
            this.mnuExpand.Size = new System.Drawing.Size(141, 22);
            this.mnuExpand.Text = "Mở ra tất cả";
            this.mnuExpand.Click += new System.EventHandler(this.mnuExpand_Click);
            // 
            // grpTimKiemHD
            // 
            this.grpTimKiemHD.Controls.Add(this.cboDsDoiTuong);
            this.grpTimKiemHD.Controls.Add(this.label8);
            this.grpTimKiemHD.Controls.Add(this.label5);
            this.grpTimKiemHD.Controls.Add(this.txtTimMaBA);
            this.grpTimKiemHD.Controls.Add(this.label6);
            this.grpTimKiemHD.Controls.Add(this.txtTimHoTen);
            this.grpTimKiemHD.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.grpTimKiemHD.Location = new System.Drawing.Point(2, 195);
            this.grpTimKiemHD.Name = "grpTimKiemHD";
            this.grpTimKiemHD.Size = new System.Drawing.Size(1000, 62);
            this.grpTimKiemHD.TabIndex = 25;
            this.grpTimKiemHD.Text = "Tìm kiếm";
            // 
            // cboDsDoiTuong
            // 
            this.cboDsDoiTuong.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.cboDsDoiTuong.ButtonCancelText = "Bỏ qua";
            this.cboDsDoiTuong.ButtonOKText = "Chọn";
            this.cboDsDoiTuong.ComboStyle = Janus.Windows.GridEX.ComboStyle.DropDownList;
            cboDsDoiTuong_DesignTimeLayout.LayoutString = resources.GetString("cboDsDoiTuong_DesignTimeLayout.LayoutString");
            this.cboDsDoiTuong.DesignTimeLayout = cboDsDoiTuong_DesignTimeLayout;
            this.cboDsDoiTuong.DropDownDisplayMember = "tendt";
            this.cboDsDoiTuong.DropDownValueMember = "madt";
            this.cboDsDoiTuong.Location = new System.Drawing.Point(81, 20);
            this.cboDsDoiTuong.Name = "cboDsDoiTuong";
            this.cboDsDoiTuong.SaveSettings = false;
            this.cboDsDoiTuong.Size = new System.Drawing.Size(269, 21);
            this.cboDsDoiTuong.TabIndex = 60;
            this.cboDsDoiTuong.ValuesDataMember = null;
            this.cboDsDoiTuong.CloseUp += new System.EventHandler(this.cboDsDoiTuong_CloseUp);
            // 
            // label8
            // 
            this.label8.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label8.AutoSize = true;
            this.label8.BackColor = System.Drawing.Color.Transparent;
            this.label8.Location = new System.Drawing.Point(13, 24);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(62, 13);
            this.label8.TabIndex = 198;
            this.label8.Text = "Đối tượng :";
            // 
            // label5
            // 
            this.label5.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = System.Drawing.Color.Blue;
            this.label5.Location = new System.Drawing.Point(524, 24);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(50, 13);
            this.label5.TabIndex = 197;
            this.label5.Text = "Họ tên :";
            // 
            // txtTimMaBA
            // 
            this.txtTimMaBA.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.txtTimMaBA.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtTimMaBA.Location = new System.Drawing.Point(415, 20);
            this.txtTimMaBA.Name = "txtTimMaBA";
            this.txtTimMaBA.Size = new System.Drawing.Size(93, 21);
            this.txtTimMaBA.TabIndex = 196;
            this.txtTimMaBA.TextChanged += new System.EventHandler(this.txtTimMaBA_TextChanged);
            // 
            // label6
            // 
            this.label6.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.ForeColor = System.Drawing.Color.Blue;
            this.label6.Location = new System.Drawing.Point(360, 24);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(48, 13);
            this.label6.TabIndex = 195;
            this.label6.Text = "Mã BA :";
            // 
            // txtTimHoTen
            // 
            this.txtTimHoTen.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.txtTimHoTen.Location = new System.Drawing.Point(588, 20);
            this.txtTimHoTen.Name = "txtTimHoTen";
            this.txtTimHoTen.Size = new System.Drawing.Size(182, 21);
            this.txtTimHoTen.TabIndex = 197;
            this.txtTimHoTen.TextChanged += new System.EventHandler(this.txtTimHoTen_TextChanged);
            // 
            // tabTheoSP
            // 
            this.tabTheoSP.Controls.Add(this.dgSP);
            this.tabTheoSP.Controls.Add(this.grpTimKiemSP);
            this.tabTheoSP.ImageIndex = 0;
            this.tabTheoSP.Key = "tabTheoSP";
            this.tabTheoSP.Location = new System.Drawing.Point(1, 23);
            this.tabTheoSP.Name = "tabTheoSP";
            this.tabTheoSP.Padding = new System.Windows.Forms.Padding(2);
            this.tabTheoSP.Size = new System.Drawing.Size(1004, 290);
            this.tabTheoSP.TabStop = true;
            this.tabTheoSP.Text = "Theo sản phẩm";
            // 
            // dgSP
            // 
            this.dgSP.BuiltInTextsData = "<LocalizableData ID=\"LocalizableStrings\" Collection=\"true\"><RecordNavigator>Dòng" +
                ":|/</RecordNavigator><FilterRowInfoText>Tìm kiếm</FilterRowInfoText></LocalizableD" +
                "ata>";
            this.dgSP.ContextMenuStrip = this.mnuContext2;
            this.dgSP.DefaultFilterRowComparison = Janus.Windows.GridEX.FilterConditionOperator.Contains;
            dgSP_DesignTimeLayout.LayoutString = resources.GetString("dgSP_DesignTimeLayout.LayoutString");
            this.dgSP.DesignTimeLayout = dgSP_DesignTimeLayout;
            this.dgSP.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgSP.EditorsControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.Default;
            this.dgSP.FilterMode = Janus.Windows.GridEX.FilterMode.Automatic;
            this.dgSP.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dgSP.GroupByBoxVisible = false;
            this.dgSP.GroupTotals = Janus.Windows.GridEX.GroupTotals.ShowAlways;
            this.dgSP.Location = new System.Drawing.Point(2, 2);
            this.dgSP.Name = "dgSP";
            this.dgSP.RecordNavigator = true;
            this.dgSP.Size = new System.Drawing.Size(1000, 224);
            this.dgSP.TabIndex = 0;
            this.dgSP.TotalRow = Janus.Windows.GridEX.InheritableBoolean.True;
            this.dgSP.TotalRowPosition = Janus.Windows.GridEX.TotalRowPosition.BottomFixed;
            this.dgSP.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.dgSP.RowCountChanged += new System.EventHandler(this.dgSP_RowCountChanged);
            // 
            // mnuContext2
            // 
            this.mnuContext2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuCollapse2,
            this.mnuExpand2});
            this.mnuContext2.Name = "contextMenuStrip2";
            this.mnuContext2.Size = new System.Drawing.Size(142, 48);
            // 
            // mnuCollapse2
            // 
            this.mnuCollapse2.Name = "mnuCollapse2";
            this.mnuCollapse2.Size = new System.Drawing.Size(141, 22);
            this.mnuCollapse2.Text = "Thu lại tất cả";
            this.mnuCollapse2.Click += new System.EventHandler(this.mnuCollapse2_Click);
            // 
            // mnuExpand2
            // 
            this.mnuExpand2.Name = "mnuExpand2";
            this.mnuExpand2.Size = new System.Drawing.Size(141, 22);
            this.mnuExpand2.Text = "Mở ra tất cả";
            this.mnuExpand2.Click += new System.EventHandler(this.mnuExpand2_Click);
            // 
            // grpTimKiemSP
            // 
            this.grpTimKiemSP.Controls.Add(this.label10);
            this.grpTimKiemSP.Controls.Add(this.cboKho);
            this.grpTimKiemSP.Controls.Add(this.cboLoaiKho);
            this.grpTimKiemSP.Controls.Add(this.label3);
            this.grpTimKiemSP.Controls.Add(this.txtTimMshh);
            this.grpTimKiemSP.Controls.Add(this.label7);
            this.grpTimKiemSP.Controls.Add(this.txtTimTenhang);
            this.grpTimKiemSP.Controls.Add(this.label4);
            this.grpTimKiemSP.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.grpTimKiemSP.Location = new System.Drawing.Point(2, 226);
            this.grpTimKiemSP.Name = "grpTimKiemSP";
            this.grpTimKiemSP.Size = new System.Drawing.Size(1000, 62);
            this.grpTimKiemSP.TabIndex = 24;
            this.grpTimKiemSP.Text = "Tìm kiếm";
            // 
            // label10
            // 
            this.label10.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.ForeColor = System.Drawing.Color.Blue;
            this.label10.Location = new System.Drawing.Point(300, 31);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(34, 13);
            this.label10.TabIndex = 199;
            this.label10.Text = "Kho :";
            // 
            // cboKho
            // 
            this.cboKho.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.cboKho.ButtonCancelText = "Bỏ qua";
            this.cboKho.ButtonOKText = "Chọn";
            this.cboKho.ComboStyle = Janus.Windows.GridEX.ComboStyle.DropDownList;
            cboKho_DesignTimeLayout.LayoutString = resources.GetString("cboKho_DesignTimeLayout.LayoutString");
            this.cboKho.DesignTimeLayout = cboKho_DesignTimeLayout;
            this.cboKho.DropDownButtonsVisible = false;
            this.cboKho.DropDownDisplayMember = "diengiai";
            this.cboKho.DropDownValueMember = "khoql";
            this.cboKho.Location = new System.Drawing.Point(346, 27);
            this.cboKho.Name = "cboKho";
            this.cboKho.SaveSettings = false;
            this.cboKho.Size = new System.Drawing.Size(171, 21);
            this.cboKho.TabIndex = 198;
            this.cboKho.ValuesDataMember = null;
            this.cboKho.CloseUp += new System.EventHandler(this.cboKho_CloseUp);
            // 
            // cboLoaiKho
            // 
            this.cboLoaiKho.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.cboLoaiKho.ButtonCancelText = "Bỏ qua";
            this.cboLoaiKho.ButtonOKText = "Chọn";
            this.cboLoaiKho.ComboStyle = Janus.Windows.GridEX.ComboStyle.DropDownList;
            cboLoaiKho_DesignTimeLayout.LayoutString = resources.GetString("cboLoaiKho_DesignTimeLayout.LayoutString");
            this.cboLoaiKho.DesignTimeLayout = cboLoaiKho_DesignTimeLayout;
            this.cboLoaiKho.DropDownDisplayMember = "diengiai";
            this.cboLoaiKho.DropDownValueMember = "kho";
            this.cboLoaiKho.Location = new System.Drawing.Point(91, 26);
            this.cboLoaiKho.Name = "cboLoaiKho";
            this.cboLoaiKho.SaveSettings = false;
            this.cboLoaiKho.Size = new System.Drawing.Size(171, 21);
            this.cboLoaiKho.TabIndex = 1;
            this.cboLoaiKho.ValuesDataMember = null;
            this.cboLoaiKho.CloseUp += new System.EventHandler(this.cboLoaiKho_CloseUp);
            // 
            // label3
            // 
            this.label3.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.Blue;
            this.label3.Location = new System.Drawing.Point(741, 32);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 13);
            this.label3.TabIndex = 197;
            this.label3.Text = "Tên hàng :";
            // 
            // txtTimMshh
            // 
            this.txtTimMshh.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.txtTimMshh.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtTimMshh.Location = new System.Drawing.Point(638, 28);
            this.txtTimMshh.Name = "txtTimMshh";
            this.txtTimMshh.Size = new System.Drawing.Size(93, 21);
            this.txtTimMshh.TabIndex = 196;
            this.txtTimMshh.TextChanged += new System.EventHandler(this.TimKiem_TextChanged);
            // 
            // label7
            // 
            this.label7.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.ForeColor = System.Drawing.Color.Blue;
            this.label7.Location = new System.Drawing.Point(589, 32);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(43, 13);
            this.label7.TabIndex = 195;
            this.label7.Text = "Mshh :";
            // 
            // txtTimTenhang
            // 
            this.txtTimTenhang.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.txtTimTenhang.Location = new System.Drawing.Point(811, 28);
            this.txtTimTenhang.Name = "txtTimTenhang";
            this.txtTimTenhang.Size = new System.Drawing.Size(182, 21);
            this.txtTimTenhang.TabIndex = 197;
            this.txtTimTenhang.TextChanged += new System.EventHandler(this.TimKiem_TextChanged);
            // 
            // label4
            // 
            this.label4.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.Blue;
            this.label4.Location = new System.Drawing.Point(25, 28);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(60, 13);
            this.label4.TabIndex = 59;
            this.label4.Text = "Loại kho :";
            // 
            // tabTheoSPChiTiet
            // 
            this.tabTheoSPChiTiet.Controls.Add(this.dgSPChiTiet);
            this.tabTheoSPChiTiet.ImageIndex = 0;
            this.tabTheoSPChiTiet.Key = "tabTheoSPChiTiet";
            this.tabTheoSPChiTiet.Location = new System.Drawing.Point(1, 23);
            this.tabTheoSPChiTiet.Name = "tabTheoSPChiTiet";
            this.tabTheoSPChiTiet.Size = new System.Drawing.Size(1014, 322);
            this.tabTheoSPChiTiet.TabStop = true;
            this.tabTheoSPChiTiet.Text = "Theo sản phẩm chi tiết ";
            // 
            // dgSPChiTiet
            // 
            this.dgSPChiTiet.BuiltInTextsData = "<LocalizableData ID=\"LocalizableStrings\" Collection=\"true\"><RecordNavigator>Dòng" +
                ":|/</RecordNavigator><FilterRowInfoText>Tìm kiếm</FilterRowInfoText></LocalizableD" +
                "ata>";
            this.dgSPChiTiet.ContextMenuStrip = this.mnuContext2;
            this.dgSPChiTiet.DefaultFilterRowComparison = Janus.Windows.GridEX.FilterConditionOperator.Contains;
            dgSPChiTiet_DesignTimeLayout.LayoutString = resources.GetString("dgSPChiTiet_DesignTimeLayout.LayoutString");
            this.dgSPChiTiet.DesignTimeLayout = dgSPChiTiet_DesignTimeLayout;
            this.dgSPChiTiet.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgSPChiTiet.EditorsControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.Default;
            this.dgSPChiTiet.FilterMode = Janus.Windows.GridEX.FilterMode.Automatic;
            this.dgSPChiTiet.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dgSPChiTiet.GroupByBoxVisible = false;
            this.dgSPChiTiet.GroupTotals = Janus.Windows.GridEX.GroupTotals.ShowAlways;
            this.dgSPChiTiet.Location = new System.Drawing.Point(0, 0);
            this.dgSPChiTiet.Name = "dgSPChiTiet";
            this.dgSPChiTiet.RecordNavigator = true;
            this.dgSPChiTiet.Size = new System.Drawing.Size(1014, 322);
            this.dgSPChiTiet.TabIndex = 1;
            this.dgSPChiTiet.TotalRow = Janus.Windows.GridEX.InheritableBoolean.True;
            this.dgSPChiTiet.TotalRowPosition = Janus.Windows.GridEX.TotalRowPosition.BottomFixed;
            this.dgSPChiTiet.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.dgSPChiTiet.RowCountChanged += new System.EventHandler(this.dgSPChiTiet_RowCountChanged);
            // 
            // chkTheoNV
            // 
            this.chkTheoNV.AutoSize = true;
            this.chkTheoNV.Location = new System.Drawing.Point(273, 23);
            this.chkTheoNV.Name = "chkTheoNV";
            this.chkTheoNV.Size = new System.Drawing.Size(85, 17);
            this.chkTheoNV.TabIndex = 1;
            this.chkTheoNV.Text = "Chọn NV in :";
            this.chkTheoNV.UseVisualStyleBackColor = true;
            this.chkTheoNV.CheckedChanged += new System.EventHandler(this.chkTheoNV_CheckedChanged);
            // 
            // mcboTheoNV
            // 
            this.mcboTheoNV.ComboStyle = Janus.Windows.GridEX.ComboStyle.DropDownList;
            mcboTheoNV_DesignTimeLayout.LayoutString = resources.GetString("mcboTheoNV_DesignTimeLayout.LayoutString");
            this.mcboTheoNV.DesignTimeLayout = mcboTheoNV_DesignTimeLayout;
            this.mcboTheoNV.DisplayMember = "hoten";
            this.mcboTheoNV.Location = new System.Drawing.Point(359, 21);
            this.mcboTheoNV.Name = "mcboTheoNV";
            this.mcboTheoNV.SelectedIndex = -1;
            this.mcboTheoNV.SelectedItem = null;
            this.mcboTheoNV.Size = new System.Drawing.Size(205, 21);
            this.mcboTheoNV.TabIndex = 0;
            this.mcboTheoNV.ValueMember = "taikhoan";
            this.mcboTheoNV.ValueChanged += new System.EventHandler(this.mcboTheoNV_ValueChanged);
            // 
            // rdoToaKoTinhPhi
            // 
            this.rdoToaKoTinhPhi.AutoSize = true;
            this.rdoToaKoTinhPhi.Location = new System.Drawing.Point(39, 60);
            this.rdoToaKoTinhPhi.Name = "rdoToaKoTinhPhi";
            this.rdoToaKoTinhPhi.Size = new System.Drawing.Size(129, 17);
            this.rdoToaKoTinhPhi.TabIndex = 25;
            this.rdoToaKoTinhPhi.Text = "Toa VT không tính phí";
            this.rdoToaKoTinhPhi.UseVisualStyleBackColor = true;
            this.rdoToaKoTinhPhi.CheckedChanged += new System.EventHandler(this.rdoToaKoTinhPhi_CheckedChanged);
            // 
            // rdoToaTinhPhi
            // 
            this.rdoToaTinhPhi.AutoSize = true;
            this.rdoToaTinhPhi.Location = new System.Drawing.Point(39, 37);
            this.rdoToaTinhPhi.Name = "rdoToaTinhPhi";
            this.rdoToaTinhPhi.Size = new System.Drawing.Size(99, 17);
            this.rdoToaTinhPhi.TabIndex = 24;
            this.rdoToaTinhPhi.Text = "Toa VT Tính phí";
            this.rdoToaTinhPhi.UseVisualStyleBackColor = true;
            this.rdoToaTinhPhi.CheckedChanged += new System.EventHandler(this.rdoToaTinhPhi_CheckedChanged);
            // 
            // rdoToaKCB
            // 
            this.rdoToaKCB.AutoSize = true;
            this.rdoToaKCB.Checked = true;
            this.rdoToaKCB.CheckState = System.Windows.Forms.CheckState.Checked;
            this.rdoToaKCB.Location = new System.Drawing.Point(39, 14);
            this.rdoToaKCB.Name = "rdoToaKCB";
            this.rdoToaKCB.Size = new System.Drawing.Size(99, 17);
            this.rdoToaKCB.TabIndex = 23;
            this.rdoToaKCB.Text = "Toa khám bệnh";
            this.rdoToaKCB.UseVisualStyleBackColor = true;
            this.rdoToaKCB.CheckedChanged += new System.EventHandler(this.rdoToaKCB_CheckedChanged);
            // 
            // rdoKhongIn
            // 
            this.rdoKhongIn.AutoSize = true;
            this.rdoKhongIn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rdoKhongIn.Location = new System.Drawing.Point(93, 23);
            this.rdoKhongIn.Name = "rdoKhongIn";
            this.rdoKhongIn.Size = new System.Drawing.Size(84, 17);
            this.rdoKhongIn.TabIndex = 23;
            this.rdoKhongIn.Text = "Ko lấy thuốc";
            this.rdoKhongIn.UseVisualStyleBackColor = true;
            this.rdoKhongIn.CheckedChanged += new System.EventHandler(this.rdoDaIn_CheckedChanged);
            // 
            // rdoTatCa
            // 
            this.rdoTatCa.AutoSize = true;
            this.rdoTatCa.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rdoTatCa.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rdoTatCa.Location = new System.Drawing.Point(93, 52);
            this.rdoTatCa.Name = "rdoTatCa";
            this.rdoTatCa.Size = new System.Drawing.Size(74, 17);
            this.rdoTatCa.TabIndex = 20;
            this.rdoTatCa.Text = "Tất cả toa";
            this.rdoTatCa.UseVisualStyleBackColor = true;
            this.rdoTatCa.CheckedChanged += new System.EventHandler(this.rdoDaIn_CheckedChanged);
            // 
            // rdoDaIn
            // 
            this.rdoDaIn.AutoSize = true;
            this.rdoDaIn.Checked = true;
            this.rdoDaIn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rdoDaIn.ForeColor = System.Drawing.Color.Black;
            this.rdoDaIn.Location = new System.Drawing.Point(7, 21);
            this.rdoDaIn.Name = "rdoDaIn";
            this.rdoDaIn.Size = new System.Drawing.Size(50, 17);
            this.rdoDaIn.TabIndex = 21;
            this.rdoDaIn.TabStop = true;
            this.rdoDaIn.Text = "Đã in";
            this.rdoDaIn.UseVisualStyleBackColor = true;
            this.rdoDaIn.CheckedChanged += new System.EventHandler(this.rdoDaIn_CheckedChanged);
            // 
            // rdoChuaIn
            // 
            this.rdoChuaIn.AutoSize = true;
            this.rdoChuaIn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rdoChuaIn.ForeColor = System.Drawing.Color.Black;
            this.rdoChuaIn.Location = new System.Drawing.Point(7, 52);
            this.rdoChuaIn.Name = "rdoChuaIn";
            this.rdoChuaIn.Size = new System.Drawing.Size(62, 17);
            this.rdoChuaIn.TabIndex = 22;
            this.rdoChuaIn.Text = "Chưa in";
            this.rdoChuaIn.UseVisualStyleBackColor = true;
            this.rdoChuaIn.CheckedChanged += new System.EventHandler(this.rdoDaIn_CheckedChanged);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.grpButton);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel4.Location = new System.Drawing.Point(2, 488);
            this.panel4.Name = "panel4";
            this.panel4.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.panel4.Size = new System.Drawing.Size(1006, 49);
            this.panel4.TabIndex = 29;
            // 
            // grpButton
            // 
            this.grpButton.Controls.Add(this.ctrlbtn);
            this.grpButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpButton.Location = new System.Drawing.Point(2, 0);
            this.grpButton.Name = "grpButton";
            this.grpButton.Size = new System.Drawing.Size(1002, 49);
            this.grpButton.TabIndex = 0;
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
            this.ctrlbtn.ButtonSize = new System.Drawing.Size(139, 30);
            this.ctrlbtn.ButtonSpace = 0;
            this.ctrlbtn.CtrlBtnBackColor = System.Drawing.SystemColors.Control;
            this.ctrlbtn.CtrlBtnBackgroundImage = null;
            this.ctrlbtn.CtrlBtnFlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ctrlbtn.CtrlBtnForeColor = System.Drawing.SystemColors.ControlText;
            this.ctrlbtn.CtrlBtnGroupBoxVisible = false;
            this.ctrlbtn.CtrlBtnStyle = ControlButton.CtrlBtnStyleEnum.Normal;
            this.ctrlbtn.CtrlBtnStyleGroup = ControlButton.CtrlBtnStyleGroupEnum.Hai;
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
            this.ctrlbtn.Location = new System.Drawing.Point(280, 2);
            this.ctrlbtn.Margin = new System.Windows.Forms.Padding(0);
            this.ctrlbtn.Name = "ctrlbtn";
            this.ctrlbtn.Size = new System.Drawing.Size(442, 54);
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
            // grpParent
            // 
            this.grpParent.Controls.Add(this.cktienIchHangHoa);
            this.grpParent.Controls.Add(this.uiGroupBox2);
            this.grpParent.Controls.Add(this.uiGroupBox1);
            this.grpParent.Controls.Add(this.grpLoai);
            this.grpParent.Controls.Add(this.grpThoigian);
            this.grpParent.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpParent.Location = new System.Drawing.Point(2, 2);
            this.grpParent.Name = "grpParent";
            this.grpParent.Size = new System.Drawing.Size(1006, 199);
            this.grpParent.TabIndex = 10;
            // 
            // cktienIchHangHoa
            // 
            this.cktienIchHangHoa.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.cktienIchHangHoa.Location = new System.Drawing.Point(591, 152);
            this.cktienIchHangHoa.Name = "cktienIchHangHoa";
            this.cktienIchHangHoa.Size = new System.Drawing.Size(415, 35);
            this.cktienIchHangHoa.TabIndex = 27;
            // 
            // uiGroupBox2
            // 
            this.uiGroupBox2.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.uiGroupBox2.Controls.Add(this.rdoToaKCB);
            this.uiGroupBox2.Controls.Add(this.rdoToaKoTinhPhi);
            this.uiGroupBox2.Controls.Add(this.rdoToaTinhPhi);
            this.uiGroupBox2.Location = new System.Drawing.Point(593, 72);
            this.uiGroupBox2.Name = "uiGroupBox2";
            this.uiGroupBox2.Size = new System.Drawing.Size(209, 80);
            this.uiGroupBox2.TabIndex = 26;
            // 
            // uiGroupBox1
            // 
            this.uiGroupBox1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.uiGroupBox1.Controls.Add(this.rdoKhongIn);
            this.uiGroupBox1.Controls.Add(this.rdoChuaIn);
            this.uiGroupBox1.Controls.Add(this.rdoTatCa);
            this.uiGroupBox1.Controls.Add(this.rdoDaIn);
            this.uiGroupBox1.Location = new System.Drawing.Point(818, 72);
            this.uiGroupBox1.Name = "uiGroupBox1";
            this.uiGroupBox1.Size = new System.Drawing.Size(187, 80);
            this.uiGroupBox1.TabIndex = 24;
            // 
            // grpLoai
            // 
            this.grpLoai.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.grpLoai.Controls.Add(this.label9);
            this.grpLoai.Controls.Add(this.rdoNgoaiTru);
            this.grpLoai.Controls.Add(this.rdoNoiTru);
            this.grpLoai.Controls.Add(this.chkTheoNV);
            this.grpLoai.Controls.Add(this.rdoBANT);
            this.grpLoai.Controls.Add(this.mcboKhoa);
            this.grpLoai.Controls.Add(this.mcboTheoNV);
            this.grpLoai.Controls.Add(this.txtTenKhoa);
            this.grpLoai.Location = new System.Drawing.Point(1, 72);
            this.grpLoai.Name = "grpLoai";
            this.grpLoai.Size = new System.Drawing.Size(576, 80);
            this.grpLoai.TabIndex = 23;
            this.grpLoai.Text = "Chọn loại";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.BackColor = System.Drawing.Color.Transparent;
            this.label9.Location = new System.Drawing.Point(287, 54);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(71, 13);
            this.label9.TabIndex = 27;
            this.label9.Text = "Khoa phòng :";
            // 
            // rdoNgoaiTru
            // 
            this.rdoNgoaiTru.AutoSize = true;
            this.rdoNgoaiTru.Checked = true;
            this.rdoNgoaiTru.CheckState = System.Windows.Forms.CheckState.Checked;
            this.rdoNgoaiTru.Location = new System.Drawing.Point(18, 23);
            this.rdoNgoaiTru.Name = "rdoNgoaiTru";
            this.rdoNgoaiTru.Size = new System.Drawing.Size(70, 17);
            this.rdoNgoaiTru.TabIndex = 26;
            this.rdoNgoaiTru.Text = "Ngoại trú";
            this.rdoNgoaiTru.UseVisualStyleBackColor = true;
            this.rdoNgoaiTru.CheckedChanged += new System.EventHandler(this.rdo_CheckedChanged);
            // 
            // rdoNoiTru
            // 
            this.rdoNoiTru.AutoSize = true;
            this.rdoNoiTru.Location = new System.Drawing.Point(113, 23);
            this.rdoNoiTru.Name = "rdoNoiTru";
            this.rdoNoiTru.Size = new System.Drawing.Size(58, 17);
            this.rdoNoiTru.TabIndex = 25;
            this.rdoNoiTru.Text = "Nội trú";
            this.rdoNoiTru.UseVisualStyleBackColor = true;
            this.rdoNoiTru.CheckedChanged += new System.EventHandler(this.rdo_CheckedChanged);
            // 
            // rdoBANT
            // 
            this.rdoBANT.AutoSize = true;
            this.rdoBANT.Location = new System.Drawing.Point(196, 23);
            this.rdoBANT.Name = "rdoBANT";
            this.rdoBANT.Size = new System.Drawing.Size(52, 17);
            this.rdoBANT.TabIndex = 24;
            this.rdoBANT.Text = "BANT";
            this.rdoBANT.UseVisualStyleBackColor = true;
            this.rdoBANT.CheckedChanged += new System.EventHandler(this.rdo_CheckedChanged);
            // 
            // mcboKhoa
            // 
            this.mcboKhoa.ComboStyle = Janus.Windows.GridEX.ComboStyle.DropDownList;
            mcboKhoa_DesignTimeLayout.LayoutString = resources.GetString("mcboKhoa_DesignTimeLayout.LayoutString");
            this.mcboKhoa.DesignTimeLayout = mcboKhoa_DesignTimeLayout;
            this.mcboKhoa.DisplayMember = "tendv";
            this.mcboKhoa.Location = new System.Drawing.Point(359, 50);
            this.mcboKhoa.Name = "mcboKhoa";
            this.mcboKhoa.SelectedIndex = -1;
            this.mcboKhoa.SelectedItem = null;
            this.mcboKhoa.Size = new System.Drawing.Size(205, 21);
            this.mcboKhoa.TabIndex = 21;
            this.mcboKhoa.ValueMember = "madv";
            this.mcboKhoa.ValueChanged += new System.EventHandler(this.mcboKhoa_ValueChanged);
            // 
            // txtTenKhoa
            // 
            this.txtTenKhoa.Location = new System.Drawing.Point(359, 50);
            this.txtTenKhoa.Name = "txtTenKhoa";
            this.txtTenKhoa.ReadOnly = true;
            this.txtTenKhoa.Size = new System.Drawing.Size(205, 21);
            this.txtTenKhoa.TabIndex = 22;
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
            this.grpThoigian.Size = new System.Drawing.Size(1000, 58);
            this.grpThoigian.TabIndex = 22;
            this.grpThoigian.Text = "Thời gian";
            // 
            // chkTheoGio
            // 
            this.chkTheoGio.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.chkTheoGio.AutoSize = true;
            this.chkTheoGio.Location = new System.Drawing.Point(169, 22);
            this.chkTheoGio.Name = "chkTheoGio";
            this.chkTheoGio.Size = new System.Drawing.Size(67, 17);
            this.chkTheoGio.TabIndex = 30;
            this.chkTheoGio.Text = "Theo giờ";
            this.chkTheoGio.UseVisualStyleBackColor = true;
            this.chkTheoGio.Click += new System.EventHandler(this.chkTheoGio_Click);
            // 
            // uiCommand
            // 
            this.uiCommand.BottomRebar = this.BottomRebar1;
            this.uiCommand.CommandClick += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.uiCommand_CommandClick);
            this.uiCommand.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.cmd_Print_TheoSP_KoGroupNhom});
            this.uiCommand.ContainerControl = this;
            this.uiCommand.ContextMenus.AddRange(new Janus.Windows.UI.CommandBars.UIContextMenu[] {
            this.mnInan});
            this.uiCommand.Id = new System.Guid("086c1069-a48a-4996-acfa-946d00083b76");
            this.uiCommand.LeftRebar = this.LeftRebar1;
            this.uiCommand.RightRebar = this.RightRebar1;
            this.uiCommand.TopRebar = this.TopRebar1;
            // 
            // BottomRebar1
            // 
            this.BottomRebar1.CommandManager = this.uiCommand;
            this.BottomRebar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.BottomRebar1.Location = new System.Drawing.Point(2, 567);
            this.BottomRebar1.Name = "BottomRebar1";
            this.BottomRebar1.Size = new System.Drawing.Size(1016, 0);
            // 
            // cmd_Print_TheoSP_KoGroupNhom
            // 
            this.cmd_Print_TheoSP_KoGroupNhom.Key = "cmd_Print_TheoSP_KoGroupNhom";
            this.cmd_Print_TheoSP_KoGroupNhom.Name = "cmd_Print_TheoSP_KoGroupNhom";
            this.cmd_Print_TheoSP_KoGroupNhom.Text = "In ấn không theo nhóm sản phẩm";
            // 
            // mnInan
            // 
            this.mnInan.CommandManager = this.uiCommand;
            this.mnInan.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.cmd_Print_TheoSP_KoGroupNhom1});
            this.mnInan.Key = "mnInan";
            // 
            // cmd_Print_TheoSP_KoGroupNhom1
            // 
            this.cmd_Print_TheoSP_KoGroupNhom1.Key = "cmd_Print_TheoSP_KoGroupNhom";
            this.cmd_Print_TheoSP_KoGroupNhom1.Name = "cmd_Print_TheoSP_KoGroupNhom1";
            // 
            // LeftRebar1
            // 
            this.LeftRebar1.CommandManager = this.uiCommand;
            this.LeftRebar1.Dock = System.Windows.Forms.DockStyle.Left;
            this.LeftRebar1.Location = new System.Drawing.Point(2, 0);
            this.LeftRebar1.Name = "LeftRebar1";
            this.LeftRebar1.Size = new System.Drawing.Size(0, 567);
            // 
            // RightRebar1
            // 
            this.RightRebar1.CommandManager = this.uiCommand;
            this.RightRebar1.Dock = System.Windows.Forms.DockStyle.Right;
            this.RightRebar1.Location = new System.Drawing.Point(1018, 0);
            this.RightRebar1.Name = "RightRebar1";
            this.RightRebar1.Size = new System.Drawing.Size(0, 567);
            // 
            // TopRebar1
            // 
            this.TopRebar1.CommandManager = this.uiCommand;
            this.TopRebar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.TopRebar1.Location = new System.Drawing.Point(2, 0);
            this.TopRebar1.Name = "TopRebar1";
            this.TopRebar1.Size = new System.Drawing.Size(1016, 0);
            // 
            // xPnlMain
            // 
            this.xPnlMain.Controls.Add(this.panel3);
            this.xPnlMain.Controls.Add(this.panel4);
            this.xPnlMain.Controls.Add(this.grpParent);
            this.xPnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xPnlMain.Location = new System.Drawing.Point(0, 0);
            this.xPnlMain.Name = "xPnlMain";
            this.xPnlMain.Size = new System.Drawing.Size(1010, 539);
            this.xPnlMain.TabIndex = 31;
            // 
            // xTab
            // 
            this.xTab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xTab.Location = new System.Drawing.Point(2, 0);
            this.xTab.Name = "xTab";
            this.xTab.SelectedTabPage = this.page1;
            this.xTab.Size = new System.Drawing.Size(1016, 567);
            this.xTab.TabIndex = 31;
            this.xTab.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.page1,
            this.page2});
            // 
            // page1
            // 
            this.page1.Controls.Add(this.xPnlMain);
            this.page1.Name = "page1";
            this.page1.Size = new System.Drawing.Size(1010, 539);
            this.page1.Text = "Tab 1";
            // 
            // page2
            // 
            this.page2.Name = "page2";
            this.page2.Size = new System.Drawing.Size(1010, 539);
            this.page2.Text = "Tab 2";
            // 
            // FrmTKXuatKhamBenh
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1020, 569);
            this.Controls.Add(this.xTab);
            this.Controls.Add(this.LeftRebar1);
            this.Controls.Add(this.RightRebar1);
            this.Controls.Add(this.TopRebar1);
            this.Controls.Add(this.BottomRebar1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FrmTKXuatKhamBenh";
            this.Padding = new System.Windows.Forms.Padding(2, 0, 2, 2);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Thống kê xuất khám bệnh";
            this.Load += new System.EventHandler(this.FrmTKXuatKhamBenh_Load);
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabThongKe)).EndInit();
            this.tabThongKe.ResumeLayout(false);
            this.tabTheoHD.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgHD)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpTimKiemHD)).EndInit();
            this.grpTimKiemHD.ResumeLayout(false);
            this.grpTimKiemHD.PerformLayout();
            this.tabTheoSP.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgSP)).EndInit();
            this.mnuContext2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpTimKiemSP)).EndInit();
            this.grpTimKiemSP.ResumeLayout(false);
            this.grpTimKiemSP.PerformLayout();
            this.tabTheoSPChiTiet.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgSPChiTiet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mcboTheoNV)).EndInit();
            this.panel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpButton)).EndInit();
            this.grpButton.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpParent)).EndInit();
            this.grpParent.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox2)).EndInit();
            this.uiGroupBox2.ResumeLayout(false);
            this.uiGroupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).EndInit();
            this.uiGroupBox1.ResumeLayout(false);
            this.uiGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpLoai)).EndInit();
            this.grpLoai.ResumeLayout(false);
            this.grpLoai.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mcboKhoa)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpThoigian)).EndInit();
            this.grpThoigian.ResumeLayout(false);
            this.grpThoigian.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiCommand)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mnInan)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xPnlMain)).EndInit();
            this.xPnlMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xTab)).EndInit();
            this.xTab.ResumeLayout(false);
            this.page1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.CheckBox chkTatCa;
        private Janus.Windows.CalendarCombo.CalendarCombo cboTuNgay;
        private System.Windows.Forms.Label label1;
        private Janus.Windows.CalendarCombo.CalendarCombo cboDenNgay;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panel4;
        private Janus.Windows.EditControls.UIGroupBox grpButton;
        private ControlButton.ControlButton ctrlbtn;
        private System.Windows.Forms.ImageList iml;
        private Janus.Windows.UI.Tab.UITab tabThongKe;
        private Janus.Windows.UI.Tab.UITabPage tabTheoSP;
        private Janus.Windows.UI.Tab.UITabPage tabTheoHD;
        private Janus.Windows.EditControls.UIGroupBox grpParent;
        private System.Windows.Forms.RadioButton rdoChuaIn;
        private System.Windows.Forms.RadioButton rdoDaIn;
        private System.Windows.Forms.RadioButton rdoTatCa;
        private System.Windows.Forms.RadioButton rdoKhongIn;
        private Janus.Windows.GridEX.GridEX dgSP;
        private Janus.Windows.GridEX.GridEX dgHD;
        private Janus.Windows.EditControls.UIGroupBox grpLoai;
        private Janus.Windows.EditControls.UIGroupBox grpThoigian;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem mnuCollapse;
        private System.Windows.Forms.ToolStripMenuItem mnuExpand;
        private System.Windows.Forms.ContextMenuStrip mnuContext2;
        private System.Windows.Forms.ToolStripMenuItem mnuCollapse2;
        private System.Windows.Forms.ToolStripMenuItem mnuExpand2;
        private System.Windows.Forms.TextBox txtTenKhoa;
        private Janus.Windows.GridEX.EditControls.MultiColumnCombo mcboKhoa;
        private Janus.Windows.EditControls.UIGroupBox grpTimKiemSP;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtTimMshh;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox txtTimTenhang;
        private System.Windows.Forms.Label label4;
        private Janus.Windows.EditControls.UIGroupBox grpTimKiemHD;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtTimMaBA;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtTimHoTen;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.CheckBox chkTheoNV;
        private Janus.Windows.GridEX.EditControls.MultiColumnCombo mcboTheoNV;
        private System.Windows.Forms.CheckBox rdoToaTinhPhi;
        private System.Windows.Forms.CheckBox rdoToaKCB;
        private System.Windows.Forms.CheckBox rdoNoiTru;
        private System.Windows.Forms.CheckBox rdoBANT;
        private System.Windows.Forms.CheckBox rdoNgoaiTru;
        private System.Windows.Forms.CheckBox rdoToaKoTinhPhi;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox2;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox1;
        private System.Windows.Forms.Label label9;
        private Janus.Windows.GridEX.EditControls.CheckedComboBox cboLoaiKho;
        private Janus.Windows.GridEX.EditControls.CheckedComboBox cboDsDoiTuong;
        private Janus.Windows.GridEX.EditControls.CheckedComboBox cboKho;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.CheckBox chkTheoGio;
        private Janus.Windows.UI.CommandBars.UICommandManager uiCommand;
        private Janus.Windows.UI.CommandBars.UIRebar BottomRebar1;
        private Janus.Windows.UI.CommandBars.UICommand cmd_Print_TheoSP_KoGroupNhom;
        private Janus.Windows.UI.CommandBars.UIRebar LeftRebar1;
        private Janus.Windows.UI.CommandBars.UIRebar RightRebar1;
        private Janus.Windows.UI.CommandBars.UIRebar TopRebar1;
        private Janus.Windows.UI.CommandBars.UIContextMenu mnInan;
        private Janus.Windows.UI.CommandBars.UICommand cmd_Print_TheoSP_KoGroupNhom1;
        private Janus.Windows.UI.Tab.UITabPage tabTheoSPChiTiet;
        private Janus.Windows.GridEX.GridEX dgSPChiTiet;
        private DevExpress.XtraEditors.PanelControl xPnlMain;
        private DevExpress.XtraTab.XtraTabControl xTab;
        private DevExpress.XtraTab.XtraTabPage page1;
        private DevExpress.XtraTab.XtraTabPage page2;
        private OTH.XForms.UserControl.v1._1.TienIchHangHoa cktienIchHangHoa;
    }
}
