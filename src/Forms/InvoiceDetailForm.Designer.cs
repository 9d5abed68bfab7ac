namespace HosPrinter.BangKe.Forms {
    partial class InvoiceDetailForm {
                #region Windows Form Designer generated code

                private void InitializeComponent() {
            Janus.Windows.GridEX.GridEXLayout dgDs_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InvoiceDetailForm));
            Janus.Windows.GridEX.GridEXLayout mcboFind_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            Janus.Windows.GridEX.GridEXLayout dgChiTiet_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions qrStatus_Buttons_AddRange_Item1_ImageOptions = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject qrStatus_Buttons_AddRange_Item1_DesignTimeAppearanceCurrent = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject qrStatus_Buttons_AddRange_Item1_DesignTimePressedAppearance = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject qrStatus_Buttons_AddRange_Item1_DesignTimeAppearance = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject qrStatus_Buttons_AddRange_Item1_DesignTimeHoverAppearance = new DevExpress.Utils.SerializableAppearanceObject();
            Janus.Windows.GridEX.GridEXLayout mcboDVTuoi_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            Janus.Windows.GridEX.GridEXLayout mcboGT_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            this.panel2 = new System.Windows.Forms.Panel();
            this.dgDs = new Janus.Windows.GridEX.GridEX();
            this.grpTatca = new Janus.Windows.EditControls.UIGroupBox();
            this.rdoCaThang = new System.Windows.Forms.RadioButton();
            this.rdoTheoNgay = new System.Windows.Forms.RadioButton();
            this.panel7 = new System.Windows.Forms.Panel();
            this.grpFind = new Janus.Windows.EditControls.UIGroupBox();
            this.txtValue = new Janus.Windows.GridEX.EditControls.EditBox();
            this.btnFindCancel = new System.Windows.Forms.Button();
            this.mcboFind = new Janus.Windows.GridEX.EditControls.MultiColumnCombo();
            this.label11 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.grpTonCuoi = new Janus.Windows.EditControls.UIGroupBox();
            this.txtTonCuoi = new Janus.Windows.GridEX.EditControls.NumericEdit();
            this.btnInCustom = new Janus.Windows.EditControls.UIButton();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.dgChiTiet = new Janus.Windows.GridEX.GridEX();
            this.IntemToathuocPanelControl = new DevExpress.XtraEditors.PanelControl();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.inTemAllDropDownButton = new DevExpress.XtraEditors.DropDownButton();
            this.inTemSohdDropDownButton = new DevExpress.XtraEditors.DropDownButton();
            this.inTemSohdMahhDropDownButton = new DevExpress.XtraEditors.DropDownButton();
            this.panel6 = new System.Windows.Forms.Panel();
            this.label8 = new System.Windows.Forms.Label();
            this.btnBoquaDetail = new Janus.Windows.EditControls.UIButton();
            this.btnLuuDetail = new Janus.Windows.EditControls.UIButton();
            this.btnDelDetail = new Janus.Windows.EditControls.UIButton();
            this.btnUpdDetail = new Janus.Windows.EditControls.UIButton();
            this.btnAddDetail = new Janus.Windows.EditControls.UIButton();
            this.txtSoLuong = new Janus.Windows.GridEX.EditControls.NumericEdit();
            this.cachuongEditBox = new Janus.Windows.GridEX.EditControls.EditBox();
            this.txtMaHang = new Janus.Windows.GridEX.EditControls.EditBox();
            this.txtTenHang = new Janus.Windows.GridEX.EditControls.EditBox();
            this.txtDVT = new Janus.Windows.GridEX.EditControls.EditBox();
            this.ingayhd = new Janus.Windows.GridEX.EditControls.NumericEdit();
            this.grpInf = new Janus.Windows.EditControls.UIGroupBox();
            this.qrStatus = new DevExpress.XtraEditors.ButtonEdit();
            this.numPTBanLe = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.mcboDVTuoi = new Janus.Windows.GridEX.EditControls.MultiColumnCombo();
            this.mcboGT = new Janus.Windows.GridEX.EditControls.MultiColumnCombo();
            this.numSoNgayUong = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.lblSoNgayUong = new System.Windows.Forms.Label();
            this.txtHoTenBS = new Janus.Windows.GridEX.EditControls.EditBox();
            this.txtTenLoaiToa = new Janus.Windows.GridEX.EditControls.EditBox();
            this.txtLoaiToa = new Janus.Windows.GridEX.EditControls.EditBox();
            this.label7 = new System.Windows.Forms.Label();
            this.txtHoTenBN = new Janus.Windows.GridEX.EditControls.EditBox();
            this.txtMaKH = new Janus.Windows.GridEX.EditControls.EditBox();
            this.txtKQCDoan = new Janus.Windows.GridEX.EditControls.EditBox();
            this.label14 = new System.Windows.Forms.Label();
            this.label41 = new System.Windows.Forms.Label();
            this.cboNgaySinh = new Janus.Windows.CalendarCombo.CalendarCombo();
            this.numTuoi = new Janus.Windows.GridEX.EditControls.IntegerUpDown();
            this.txtDiaChi = new Janus.Windows.GridEX.EditControls.EditBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.cboNgay = new Janus.Windows.CalendarCombo.CalendarCombo();
            this.txtSoHD = new Janus.Windows.GridEX.EditControls.EditBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.ctrlbtn = new ControlButton.ControlButton();
            this.ckTienIchHangHoa = new OTH.XForms.UserControl.v1._1.TienIchHangHoa();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgDs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpTatca)).BeginInit();
            this.grpTatca.SuspendLayout();
            this.panel7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpFind)).BeginInit();
            this.grpFind.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mcboFind)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpTonCuoi)).BeginInit();
            this.grpTonCuoi.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgChiTiet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.IntemToathuocPanelControl)).BeginInit();
            this.IntemToathuocPanelControl.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpInf)).BeginInit();
            this.grpInf.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.qrStatus.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mcboDVTuoi)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mcboGT)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel5.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.dgDs);
            this.panel2.Controls.Add(this.grpTatca);
            this.panel2.Controls.Add(this.panel7);
            this.panel2.Controls.Add(this.grpTonCuoi);
            this.panel2.Controls.Add(this.btnInCustom);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel2.Location = new System.Drawing.Point(2, 0);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(0, 6, 2, 0);
            this.panel2.Size = new System.Drawing.Size(238, 621);
            this.panel2.TabIndex = 3;
            // 
            // dgDs
            // 
            this.dgDs.AcceptsEscape = false;
            this.dgDs.BuiltInTextsData = "<LocalizableData ID=\"LocalizableStrings\" Collection=\"true\"><RecordNavigator>Dòng" +
    ":|/</RecordNavigator></LocalizableData>";
            dgDs_DesignTimeLayout.LayoutString = resources.GetString("dgDs_DesignTimeLayout.LayoutString");
            this.dgDs.DesignTimeLayout = dgDs_DesignTimeLayout;
            this.dgDs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgDs.EnterKeyBehavior = Janus.Windows.GridEX.EnterKeyBehavior.TabToNextColumn;
            this.dgDs.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.dgDs.GroupByBoxVisible = false;
            this.dgDs.HeaderFormatStyle.BackColorAlphaMode = Janus.Windows.GridEX.AlphaMode.Translucent;
            this.dgDs.HeaderFormatStyle.BackColorGradient = System.Drawing.SystemColors.InactiveBorder;
            this.dgDs.HeaderFormatStyle.BackgroundGradientMode = Janus.Windows.GridEX.BackgroundGradientMode.Vertical;
            this.dgDs.HideSelection = Janus.Windows.GridEX.HideSelection.Highlight;
            this.dgDs.Location = new System.Drawing.Point(0, 6);
            this.dgDs.Name = "dgDs";
            this.dgDs.RecordNavigator = true;
            this.dgDs.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.dgDs.Size = new System.Drawing.Size(236, 454);
            this.dgDs.TabIndex = 3;
            this.dgDs.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.dgDs.RowCountChanged += new System.EventHandler(this.dgDs_RowCountChanged);
            // 
            // grpTatca
            // 
            this.grpTatca.Controls.Add(this.rdoCaThang);
            this.grpTatca.Controls.Add(this.rdoTheoNgay);
            this.grpTatca.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.grpTatca.Location = new System.Drawing.Point(0, 460);
            this.grpTatca.Name = "grpTatca";
            this.grpTatca.Size = new System.Drawing.Size(236, 48);
            this.grpTatca.TabIndex = 1;
            // 
            // rdoCaThang
            // 
            this.rdoCaThang.AutoSize = true;
            this.rdoCaThang.Location = new System.Drawing.Point(139, 21);
            this.rdoCaThang.Name = "rdoCaThang";
            this.rdoCaThang.Size = new System.Drawing.Size(69, 17);
            this.rdoCaThang.TabIndex = 2;
            this.rdoCaThang.Text = "Cả tháng";
            this.rdoCaThang.UseVisualStyleBackColor = true;
            this.rdoCaThang.CheckedChanged += new System.EventHandler(this.rdoCaThang_CheckedChanged);
            // 
            // rdoTheoNgay
            // 
            this.rdoTheoNgay.AutoSize = true;
            this.rdoTheoNgay.Checked = true;
            this.rdoTheoNgay.Location = new System.Drawing.Point(39, 21);
            this.rdoTheoNgay.Name = "rdoTheoNgay";
            this.rdoTheoNgay.Size = new System.Drawing.Size(91, 17);
            this.rdoTheoNgay.TabIndex = 1;
            this.rdoTheoNgay.TabStop = true;
            this.rdoTheoNgay.Text = "Ngày làm việc";
            this.rdoTheoNgay.UseVisualStyleBackColor = true;
            this.rdoTheoNgay.CheckedChanged += new System.EventHandler(this.rdoTheoNgay_CheckedChanged);
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.grpFind);
            this.panel7.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel7.Location = new System.Drawing.Point(0, 508);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(236, 70);
            this.panel7.TabIndex = 30;
            // 
            // grpFind
            // 
            this.grpFind.Controls.Add(this.txtValue);
            this.grpFind.Controls.Add(this.btnFindCancel);
            this.grpFind.Controls.Add(this.mcboFind);
            this.grpFind.Controls.Add(this.label11);
            this.grpFind.Controls.Add(this.label17);
            this.grpFind.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpFind.Location = new System.Drawing.Point(0, 0);
            this.grpFind.Name = "grpFind";
            this.grpFind.Size = new System.Drawing.Size(236, 70);
            this.grpFind.TabIndex = 26;
            this.grpFind.Text = "Tìm kiếm";
            // 
            // txtValue
            // 
            this.txtValue.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.txtValue.Location = new System.Drawing.Point(79, 41);
            this.txtValue.Name = "txtValue";
            this.txtValue.Size = new System.Drawing.Size(110, 21);
            this.txtValue.TabIndex = 192;
            this.txtValue.TextChanged += new System.EventHandler(this.txtValue_TextChanged);
            // 
            // btnFindCancel
            // 
            this.btnFindCancel.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnFindCancel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnFindCancel.ForeColor = System.Drawing.Color.Blue;
            this.btnFindCancel.Image = ((System.Drawing.Image)(resources.GetObject("btnFindCancel.Image")));
            this.btnFindCancel.Location = new System.Drawing.Point(191, 40);
            this.btnFindCancel.Name = "btnFindCancel";
            this.btnFindCancel.Size = new System.Drawing.Size(23, 23);
            this.btnFindCancel.TabIndex = 196;
            this.btnFindCancel.UseVisualStyleBackColor = true;
            this.btnFindCancel.Click += new System.EventHandler(this.btnFindCancel_Click);
            // 
            // mcboFind
            // 
            this.mcboFind.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.mcboFind.BackColor = System.Drawing.Color.White;
            this.mcboFind.ComboStyle = Janus.Windows.GridEX.ComboStyle.DropDownList;
            mcboFind_DesignTimeLayout.LayoutString = resources.GetString("mcboFind_DesignTimeLayout.LayoutString");
            this.mcboFind.DesignTimeLayout = mcboFind_DesignTimeLayout;
            this.mcboFind.DisplayMember = "find";
            this.mcboFind.Location = new System.Drawing.Point(79, 15);
            this.mcboFind.Name = "mcboFind";
            this.mcboFind.SelectedIndex = -1;
            this.mcboFind.SelectedItem = null;
            this.mcboFind.Size = new System.Drawing.Size(135, 21);
            this.mcboFind.TabIndex = 193;
            this.mcboFind.ValueMember = "IdFind";
            // 
            // label11
            // 
            this.label11.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(22, 44);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(59, 13);
            this.label11.TabIndex = 195;
            this.label11.Text = "Giá trị tìm :";
            // 
            // label17
            // 
            this.label17.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(26, 19);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(55, 13);
            this.label17.TabIndex = 194;
            this.label17.Text = "Tìm theo :";
            // 
            // grpTonCuoi
            // 
            this.grpTonCuoi.Controls.Add(this.txtTonCuoi);
            this.grpTonCuoi.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.grpTonCuoi.Location = new System.Drawing.Point(0, 578);
            this.grpTonCuoi.Name = "grpTonCuoi";
            this.grpTonCuoi.Size = new System.Drawing.Size(236, 43);
            this.grpTonCuoi.TabIndex = 31;
            this.grpTonCuoi.Text = "Tồn cuối";
            // 
            // txtTonCuoi
            // 
            this.txtTonCuoi.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTonCuoi.BackColor = System.Drawing.Color.White;
            this.txtTonCuoi.DecimalDigits = 1;
            this.txtTonCuoi.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtTonCuoi.ForeColor = System.Drawing.Color.Red;
            this.txtTonCuoi.FormatString = "n1";
            this.txtTonCuoi.Location = new System.Drawing.Point(79, 15);
            this.txtTonCuoi.MaxLength = 13;
            this.txtTonCuoi.Name = "txtTonCuoi";
            this.txtTonCuoi.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ZeroValue;
            this.txtTonCuoi.ReadOnly = true;
            this.txtTonCuoi.Size = new System.Drawing.Size(135, 22);
            this.txtTonCuoi.TabIndex = 15;
            this.txtTonCuoi.Text = "0.0";
            this.txtTonCuoi.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.txtTonCuoi.WordWrap = false;
            // 
            // btnInCustom
            // 
            this.btnInCustom.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnInCustom.Image = ((System.Drawing.Image)(resources.GetObject("btnInCustom.Image")));
            this.btnInCustom.Location = new System.Drawing.Point(66, 395);
            this.btnInCustom.Name = "btnInCustom";
            this.btnInCustom.Size = new System.Drawing.Size(100, 30);
            this.btnInCustom.TabIndex = 32;
            this.btnInCustom.Text = "In test";
            this.btnInCustom.Click += new System.EventHandler(this.btnInCustom_Click);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.panel4);
            this.panel3.Controls.Add(this.grpInf);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(240, 0);
            this.panel3.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(766, 566);
            this.panel3.TabIndex = 4;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.dgChiTiet);
            this.panel4.Controls.Add(this.IntemToathuocPanelControl);
            this.panel4.Controls.Add(this.panel6);
            this.panel4.Controls.Add(this.ingayhd);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(0, 213);
            this.panel4.Name = "panel4";
            this.panel4.Padding = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.panel4.Size = new System.Drawing.Size(766, 353);
            this.panel4.TabIndex = 5;
            // 
            // dgChiTiet
            // 
            this.dgChiTiet.BuiltInTextsData = "<LocalizableData ID=\"LocalizableStrings\" Collection=\"true\"><RecordNavigator>Dòng" +
    ":|/</RecordNavigator></LocalizableData>";
            this.dgChiTiet.ColumnAutoResize = true;
            dgChiTiet_DesignTimeLayout.LayoutString = resources.GetString("dgChiTiet_DesignTimeLayout.LayoutString");
            this.dgChiTiet.DesignTimeLayout = dgChiTiet_DesignTimeLayout;
            this.dgChiTiet.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgChiTiet.EditorsControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.Regular;
            this.dgChiTiet.EnterKeyBehavior = Janus.Windows.GridEX.EnterKeyBehavior.TabToNextColumn;
            this.dgChiTiet.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.dgChiTiet.GroupByBoxVisible = false;
            this.dgChiTiet.HeaderFormatStyle.BackColorAlphaMode = Janus.Windows.GridEX.AlphaMode.Translucent;
            this.dgChiTiet.HeaderFormatStyle.BackColorGradient = System.Drawing.SystemColors.InactiveBorder;
            this.dgChiTiet.HeaderFormatStyle.BackgroundGradientMode = Janus.Windows.GridEX.BackgroundGradientMode.Vertical;
            this.dgChiTiet.Location = new System.Drawing.Point(0, 4);
            this.dgChiTiet.Name = "dgChiTiet";
            this.dgChiTiet.RecordNavigator = true;
            this.dgChiTiet.Size = new System.Drawing.Size(766, 285);
            this.dgChiTiet.TabIndex = 0;
            this.dgChiTiet.TotalRowPosition = Janus.Windows.GridEX.TotalRowPosition.BottomFixed;
            this.dgChiTiet.UpdateMode = Janus.Windows.GridEX.UpdateMode.NewRecord;
            this.dgChiTiet.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.dgChiTiet.SelectionChanged += new System.EventHandler(this.dgChiTiet_SelectionChanged);
            this.dgChiTiet.Click += new System.EventHandler(this.dgChiTiet_Click);
            // 
            // IntemToathuocPanelControl
            // 
            this.IntemToathuocPanelControl.Controls.Add(this.tableLayoutPanel1);
            this.IntemToathuocPanelControl.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.IntemToathuocPanelControl.Location = new System.Drawing.Point(0, 289);
            this.IntemToathuocPanelControl.Margin = new System.Windows.Forms.Padding(0);
            this.IntemToathuocPanelControl.Name = "IntemToathuocPanelControl";
            this.IntemToathuocPanelControl.Size = new System.Drawing.Size(766, 25);
            this.IntemToathuocPanelControl.TabIndex = 344;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.Controls.Add(this.inTemAllDropDownButton, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.inTemSohdDropDownButton, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.inTemSohdMahhDropDownButton, 2, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(2, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 21F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(762, 21);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // inTemAllDropDownButton
            // 
            this.inTemAllDropDownButton.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.inTemAllDropDownButton.Appearance.Options.UseFont = true;
            this.inTemAllDropDownButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.inTemAllDropDownButton.DropDownArrowStyle = DevExpress.XtraEditors.DropDownArrowStyle.Show;
            this.inTemAllDropDownButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("inTemAllDropDownButton.ImageOptions.Image")));
            this.inTemAllDropDownButton.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.inTemAllDropDownButton.Location = new System.Drawing.Point(0, 0);
            this.inTemAllDropDownButton.Margin = new System.Windows.Forms.Padding(0);
            this.inTemAllDropDownButton.Name = "inTemAllDropDownButton";
            this.inTemAllDropDownButton.Size = new System.Drawing.Size(254, 21);
            this.inTemAllDropDownButton.TabIndex = 0;
            this.inTemAllDropDownButton.Text = "In chỉ định dùng thuốc [Tất cả toa]";
            // 
            // inTemSohdDropDownButton
            // 
            this.inTemSohdDropDownButton.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.inTemSohdDropDownButton.Appearance.Options.UseFont = true;
            this.inTemSohdDropDownButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.inTemSohdDropDownButton.DropDownArrowStyle = DevExpress.XtraEditors.DropDownArrowStyle.Show;
            this.inTemSohdDropDownButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("inTemSohdDropDownButton.ImageOptions.Image")));
            this.inTemSohdDropDownButton.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.inTemSohdDropDownButton.Location = new System.Drawing.Point(254, 0);
            this.inTemSohdDropDownButton.Margin = new System.Windows.Forms.Padding(0);
            this.inTemSohdDropDownButton.Name = "inTemSohdDropDownButton";
            this.inTemSohdDropDownButton.Size = new System.Drawing.Size(254, 21);
            this.inTemSohdDropDownButton.TabIndex = 1;
            this.inTemSohdDropDownButton.Text = "In theo chứng từ đang chọn";
            // 
            // inTemSohdMahhDropDownButton
            // 
            this.inTemSohdMahhDropDownButton.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.inTemSohdMahhDropDownButton.Appearance.Options.UseFont = true;
            this.inTemSohdMahhDropDownButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.inTemSohdMahhDropDownButton.DropDownArrowStyle = DevExpress.XtraEditors.DropDownArrowStyle.Show;
            this.inTemSohdMahhDropDownButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("inTemSohdMahhDropDownButton.ImageOptions.Image")));
            this.inTemSohdMahhDropDownButton.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.inTemSohdMahhDropDownButton.Location = new System.Drawing.Point(508, 0);
            this.inTemSohdMahhDropDownButton.Margin = new System.Windows.Forms.Padding(0);
            this.inTemSohdMahhDropDownButton.Name = "inTemSohdMahhDropDownButton";
            this.inTemSohdMahhDropDownButton.Size = new System.Drawing.Size(254, 21);
            this.inTemSohdMahhDropDownButton.TabIndex = 2;
            this.inTemSohdMahhDropDownButton.Text = "In theo mặt hàng đang chọn";
            // 
            // panel6
            // 
            this.panel6.BackColor = System.Drawing.Color.CornflowerBlue;
            this.panel6.Controls.Add(this.label8);
            this.panel6.Controls.Add(this.btnBoquaDetail);
            this.panel6.Controls.Add(this.btnLuuDetail);
            this.panel6.Controls.Add(this.btnDelDetail);
            this.panel6.Controls.Add(this.btnUpdDetail);
            this.panel6.Controls.Add(this.btnAddDetail);
            this.panel6.Controls.Add(this.txtSoLuong);
            this.panel6.Controls.Add(this.cachuongEditBox);
            this.panel6.Controls.Add(this.txtMaHang);
            this.panel6.Controls.Add(this.txtTenHang);
            this.panel6.Controls.Add(this.txtDVT);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel6.Location = new System.Drawing.Point(0, 314);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(766, 39);
            this.panel6.TabIndex = 16;
            // 
            // label8
            // 
            this.label8.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(360, 9);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(44, 13);
            this.label8.TabIndex = 52;
            this.label8.Text = "C.Định:";
            // 
            // btnBoquaDetail
            // 
            this.btnBoquaDetail.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnBoquaDetail.BackColor = System.Drawing.SystemColors.Control;
            this.btnBoquaDetail.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnBoquaDetail.ForeColor = System.Drawing.Color.Blue;
            this.btnBoquaDetail.Location = new System.Drawing.Point(661, 4);
            this.btnBoquaDetail.Name = "btnBoquaDetail";
            this.btnBoquaDetail.Size = new System.Drawing.Size(60, 25);
            this.btnBoquaDetail.TabIndex = 51;
            this.btnBoquaDetail.Text = "Bỏ qua";
            this.btnBoquaDetail.Click += new System.EventHandler(this.btnBoquaDetail_Click);
            // 
            // btnLuuDetail
            // 
            this.btnLuuDetail.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnLuuDetail.BackColor = System.Drawing.SystemColors.Control;
            this.btnLuuDetail.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnLuuDetail.ForeColor = System.Drawing.Color.Blue;
            this.btnLuuDetail.Location = new System.Drawing.Point(602, 4);
            this.btnLuuDetail.Name = "btnLuuDetail";
            this.btnLuuDetail.Size = new System.Drawing.Size(60, 25);
            this.btnLuuDetail.TabIndex = 50;
            this.btnLuuDetail.Text = "Lưu";
            this.btnLuuDetail.Click += new System.EventHandler(this.btnLuuDetail_Click);
            // 
            // btnDelDetail
            // 
            this.btnDelDetail.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnDelDetail.BackColor = System.Drawing.SystemColors.Control;
            this.btnDelDetail.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDelDetail.ForeColor = System.Drawing.Color.Blue;
            this.btnDelDetail.Location = new System.Drawing.Point(720, 4);
            this.btnDelDetail.Name = "btnDelDetail";
            this.btnDelDetail.Size = new System.Drawing.Size(41, 25);
            this.btnDelDetail.TabIndex = 49;
            this.btnDelDetail.Text = "  &Xóa";
            this.btnDelDetail.Click += new System.EventHandler(this.btnDelDetail_Click);
            // 
            // btnUpdDetail
            // 
            this.btnUpdDetail.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnUpdDetail.BackColor = System.Drawing.SystemColors.Control;
            this.btnUpdDetail.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnUpdDetail.ForeColor = System.Drawing.Color.Blue;
            this.btnUpdDetail.Location = new System.Drawing.Point(661, 4);
            this.btnUpdDetail.Name = "btnUpdDetail";
            this.btnUpdDetail.Size = new System.Drawing.Size(60, 25);
            this.btnUpdDetail.TabIndex = 48;
            this.btnUpdDetail.Text = "C&hỉnh";
            this.btnUpdDetail.Click += new System.EventHandler(this.btnUpdDetail_Click);
            // 
            // btnAddDetail
            // 
            this.btnAddDetail.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnAddDetail.BackColor = System.Drawing.SystemColors.Control;
            this.btnAddDetail.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAddDetail.ForeColor = System.Drawing.Color.Blue;
            this.btnAddDetail.Location = new System.Drawing.Point(602, 4);
            this.btnAddDetail.Name = "btnAddDetail";
            this.btnAddDetail.Size = new System.Drawing.Size(60, 25);
            this.btnAddDetail.TabIndex = 47;
            this.btnAddDetail.Text = "&Thêm";
            this.btnAddDetail.Click += new System.EventHandler(this.btnAddDetail_Click);
            // 
            // txtSoLuong
            // 
            this.txtSoLuong.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.txtSoLuong.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtSoLuong.ForeColor = System.Drawing.Color.Red;
            this.txtSoLuong.FormatString = "n1";
            this.txtSoLuong.Location = new System.Drawing.Point(308, 6);
            this.txtSoLuong.MaxLength = 7;
            this.txtSoLuong.Name = "txtSoLuong";
            this.txtSoLuong.Size = new System.Drawing.Size(52, 21);
            this.txtSoLuong.TabIndex = 3;
            this.txtSoLuong.Text = "0.0";
            this.txtSoLuong.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.txtSoLuong.WordWrap = false;
            this.txtSoLuong.Enter += new System.EventHandler(this.txtSoLuong_Enter);
            this.txtSoLuong.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSoLuong_KeyDown);
            this.txtSoLuong.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSoLuong_KeyPress);
            this.txtSoLuong.Leave += new System.EventHandler(this.txtSoLuong_Leave);
            // 
            // cachuongEditBox
            // 
            this.cachuongEditBox.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.cachuongEditBox.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cachuongEditBox.ForeColor = System.Drawing.Color.Blue;
            this.cachuongEditBox.Location = new System.Drawing.Point(403, 5);
            this.cachuongEditBox.Name = "cachuongEditBox";
            this.cachuongEditBox.Size = new System.Drawing.Size(193, 21);
            this.cachuongEditBox.TabIndex = 0;
            // 
            // txtMaHang
            // 
            this.txtMaHang.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.txtMaHang.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtMaHang.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtMaHang.ForeColor = System.Drawing.Color.Blue;
            this.txtMaHang.Location = new System.Drawing.Point(15, 6);
            this.txtMaHang.MaxLength = 20;
            this.txtMaHang.Name = "txtMaHang";
            this.txtMaHang.Size = new System.Drawing.Size(38, 21);
            this.txtMaHang.TabIndex = 0;
            this.txtMaHang.TextChanged += new System.EventHandler(this.txtMaHang_TextChanged);
            this.txtMaHang.Enter += new System.EventHandler(this.txtMaHang_Enter);
            this.txtMaHang.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtMaHang_KeyDown);
            this.txtMaHang.Leave += new System.EventHandler(this.txtMaHang_Leave);
            // 
            // txtTenHang
            // 
            this.txtTenHang.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.txtTenHang.BackColor = System.Drawing.SystemColors.Control;
            this.txtTenHang.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtTenHang.ForeColor = System.Drawing.Color.Blue;
            this.txtTenHang.Location = new System.Drawing.Point(54, 6);
            this.txtTenHang.MaxLength = 20;
            this.txtTenHang.Name = "txtTenHang";
            this.txtTenHang.ReadOnly = true;
            this.txtTenHang.Size = new System.Drawing.Size(205, 21);
            this.txtTenHang.TabIndex = 1;
            // 
            // txtDVT
            // 
            this.txtDVT.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.txtDVT.BackColor = System.Drawing.SystemColors.Control;
            this.txtDVT.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtDVT.ForeColor = System.Drawing.Color.Blue;
            this.txtDVT.Location = new System.Drawing.Point(260, 6);
            this.txtDVT.MaxLength = 20;
            this.txtDVT.Name = "txtDVT";
            this.txtDVT.ReadOnly = true;
            this.txtDVT.Size = new System.Drawing.Size(46, 21);
            this.txtDVT.TabIndex = 2;
            // 
            // ingayhd
            // 
            this.ingayhd.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.ingayhd.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ingayhd.ForeColor = System.Drawing.Color.Red;
            this.ingayhd.FormatString = "n0";
            this.ingayhd.Location = new System.Drawing.Point(251, 157);
            this.ingayhd.Name = "ingayhd";
            this.ingayhd.Size = new System.Drawing.Size(169, 21);
            this.ingayhd.TabIndex = 7;
            this.ingayhd.Text = "0";
            this.ingayhd.ValueType = Janus.Windows.GridEX.NumericEditValueType.Int32;
            this.ingayhd.WordWrap = false;
            // 
            // grpInf
            // 
            this.grpInf.Controls.Add(this.ckTienIchHangHoa);
            this.grpInf.Controls.Add(this.qrStatus);
            this.grpInf.Controls.Add(this.numPTBanLe);
            this.grpInf.Controls.Add(this.mcboDVTuoi);
            this.grpInf.Controls.Add(this.mcboGT);
            this.grpInf.Controls.Add(this.numSoNgayUong);
            this.grpInf.Controls.Add(this.lblSoNgayUong);
            this.grpInf.Controls.Add(this.txtHoTenBS);
            this.grpInf.Controls.Add(this.txtTenLoaiToa);
            this.grpInf.Controls.Add(this.txtLoaiToa);
            this.grpInf.Controls.Add(this.label7);
            this.grpInf.Controls.Add(this.txtHoTenBN);
            this.grpInf.Controls.Add(this.txtMaKH);
            this.grpInf.Controls.Add(this.txtKQCDoan);
            this.grpInf.Controls.Add(this.label14);
            this.grpInf.Controls.Add(this.label41);
            this.grpInf.Controls.Add(this.cboNgaySinh);
            this.grpInf.Controls.Add(this.numTuoi);
            this.grpInf.Controls.Add(this.txtDiaChi);
            this.grpInf.Controls.Add(this.label5);
            this.grpInf.Controls.Add(this.label6);
            this.grpInf.Controls.Add(this.label21);
            this.grpInf.Controls.Add(this.label2);
            this.grpInf.Controls.Add(this.cboNgay);
            this.grpInf.Controls.Add(this.txtSoHD);
            this.grpInf.Controls.Add(this.label4);
            this.grpInf.Controls.Add(this.label3);
            this.grpInf.Controls.Add(this.label1);
            this.grpInf.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpInf.Location = new System.Drawing.Point(0, 0);
            this.grpInf.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.grpInf.Name = "grpInf";
            this.grpInf.Size = new System.Drawing.Size(766, 213);
            this.grpInf.TabIndex = 4;
            // 
            // qrStatus
            // 
            this.qrStatus.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.qrStatus.EditValue = "";
            this.qrStatus.Location = new System.Drawing.Point(185, 156);
            this.qrStatus.Name = "qrStatus";
            this.qrStatus.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.qrStatus.Properties.Appearance.ForeColor = System.Drawing.Color.Maroon;
            this.qrStatus.Properties.Appearance.Options.UseFont = true;
            this.qrStatus.Properties.Appearance.Options.UseForeColor = true;
            this.qrStatus.Properties.AppearanceReadOnly.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.qrStatus.Properties.AppearanceReadOnly.ForeColor = System.Drawing.Color.Maroon;
            this.qrStatus.Properties.AppearanceReadOnly.Options.UseFont = true;
            this.qrStatus.Properties.AppearanceReadOnly.Options.UseForeColor = true;
            qrStatus_Buttons_AddRange_Item1_ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            qrStatus_Buttons_AddRange_Item1_DesignTimeAppearanceCurrent.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            qrStatus_Buttons_AddRange_Item1_DesignTimeAppearanceCurrent.ForeColor = System.Drawing.Color.Navy;
            qrStatus_Buttons_AddRange_Item1_DesignTimeAppearanceCurrent.Options.UseFont = true;
            qrStatus_Buttons_AddRange_Item1_DesignTimeAppearanceCurrent.Options.UseForeColor = true;
            qrStatus_Buttons_AddRange_Item1_DesignTimePressedAppearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            qrStatus_Buttons_AddRange_Item1_DesignTimePressedAppearance.Options.UseFont = true;
            qrStatus_Buttons_AddRange_Item1_DesignTimeAppearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            qrStatus_Buttons_AddRange_Item1_DesignTimeAppearance.Options.UseFont = true;
            qrStatus_Buttons_AddRange_Item1_DesignTimeHoverAppearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            qrStatus_Buttons_AddRange_Item1_DesignTimeHoverAppearance.Options.UseFont = true;
            this.qrStatus.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "Xem trạng thái thanh toán QR", -1, true, true, true, qrStatus_Buttons_AddRange_Item1_ImageOptions, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), qrStatus_Buttons_AddRange_Item1_DesignTimeAppearanceCurrent, qrStatus_Buttons_AddRange_Item1_DesignTimePressedAppearance, qrStatus_Buttons_AddRange_Item1_DesignTimeAppearance, qrStatus_Buttons_AddRange_Item1_DesignTimeHoverAppearance, "", null, null)});
            this.qrStatus.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.qrStatus.Size = new System.Drawing.Size(477, 20);
            this.qrStatus.TabIndex = 362;
            // 
            // numPTBanLe
            // 
            this.numPTBanLe.Location = new System.Drawing.Point(337, 63);
            this.numPTBanLe.Name = "numPTBanLe";
            this.numPTBanLe.ReadOnly = true;
            this.numPTBanLe.Size = new System.Drawing.Size(51, 21);
            this.numPTBanLe.TabIndex = 353;
            this.numPTBanLe.Text = "0.00";
            this.numPTBanLe.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.numPTBanLe.Visible = false;
            // 
            // mcboDVTuoi
            // 
            this.mcboDVTuoi.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.mcboDVTuoi.ComboStyle = Janus.Windows.GridEX.ComboStyle.DropDownList;
            mcboDVTuoi_DesignTimeLayout.LayoutString = resources.GetString("mcboDVTuoi_DesignTimeLayout.LayoutString");
            this.mcboDVTuoi.DesignTimeLayout = mcboDVTuoi_DesignTimeLayout;
            this.mcboDVTuoi.DisplayMember = "dvtuoi";
            this.mcboDVTuoi.Location = new System.Drawing.Point(347, 63);
            this.mcboDVTuoi.Name = "mcboDVTuoi";
            this.mcboDVTuoi.SelectedIndex = -1;
            this.mcboDVTuoi.SelectedItem = null;
            this.mcboDVTuoi.Size = new System.Drawing.Size(60, 21);
            this.mcboDVTuoi.TabIndex = 352;
            this.mcboDVTuoi.ValueMember = "id";
            this.mcboDVTuoi.KeyDown += new System.Windows.Forms.KeyEventHandler(this.mcboDVTuoi_KeyDown);
            this.mcboDVTuoi.Leave += new System.EventHandler(this.tinhTuoi_Leave);
            // 
            // mcboGT
            // 
            this.mcboGT.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.mcboGT.ComboStyle = Janus.Windows.GridEX.ComboStyle.DropDownList;
            mcboGT_DesignTimeLayout.LayoutString = resources.GetString("mcboGT_DesignTimeLayout.LayoutString");
            this.mcboGT.DesignTimeLayout = mcboGT_DesignTimeLayout;
            this.mcboGT.DisplayMember = "tengioitinh";
            this.mcboGT.Location = new System.Drawing.Point(185, 63);
            this.mcboGT.Name = "mcboGT";
            this.mcboGT.SelectedIndex = -1;
            this.mcboGT.SelectedItem = null;
            this.mcboGT.Size = new System.Drawing.Size(60, 21);
            this.mcboGT.TabIndex = 351;
            this.mcboGT.ValueMember = "gioitinh";
            this.mcboGT.KeyDown += new System.Windows.Forms.KeyEventHandler(this.mcboGioiTinh_KeyDown);
            // 
            // numSoNgayUong
            // 
            this.numSoNgayUong.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.numSoNgayUong.DecimalDigits = 0;
            this.numSoNgayUong.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numSoNgayUong.ForeColor = System.Drawing.Color.Red;
            this.numSoNgayUong.FormatString = "n0";
            this.numSoNgayUong.Location = new System.Drawing.Point(496, 132);
            this.numSoNgayUong.MaxLength = 3;
            this.numSoNgayUong.Name = "numSoNgayUong";
            this.numSoNgayUong.Size = new System.Drawing.Size(165, 21);
            this.numSoNgayUong.TabIndex = 350;
            this.numSoNgayUong.Text = "0";
            this.numSoNgayUong.Value = ((ushort)(0));
            this.numSoNgayUong.ValueType = Janus.Windows.GridEX.NumericEditValueType.UInt16;
            this.numSoNgayUong.Enter += new System.EventHandler(this.numSoNgayUong_Enter);
            this.numSoNgayUong.KeyDown += new System.Windows.Forms.KeyEventHandler(this.numSoNgayUong_KeyDown);
            this.numSoNgayUong.Leave += new System.EventHandler(this.numSoNgayUong_Leave);
            // 
            // lblSoNgayUong
            // 
            this.lblSoNgayUong.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lblSoNgayUong.AutoSize = true;
            this.lblSoNgayUong.BackColor = System.Drawing.Color.Transparent;
            this.lblSoNgayUong.Location = new System.Drawing.Point(417, 137);
            this.lblSoNgayUong.Name = "lblSoNgayUong";
            this.lblSoNgayUong.Size = new System.Drawing.Size(80, 13);
            this.lblSoNgayUong.TabIndex = 349;
            this.lblSoNgayUong.Text = "Số ngày uống :";
            // 
            // txtHoTenBS
            // 
            this.txtHoTenBS.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.txtHoTenBS.Location = new System.Drawing.Point(496, 109);
            this.txtHoTenBS.MaxLength = 20;
            this.txtHoTenBS.Name = "txtHoTenBS";
            this.txtHoTenBS.ReadOnly = true;
            this.txtHoTenBS.Size = new System.Drawing.Size(165, 21);
            this.txtHoTenBS.TabIndex = 10;
            this.txtHoTenBS.Enter += new System.EventHandler(this.txtHoTenBS_Enter);
            this.txtHoTenBS.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtHoTenBS_KeyDown);
            this.txtHoTenBS.Leave += new System.EventHandler(this.txtHoTenBS_Leave);
            // 
            // txtTenLoaiToa
            // 
            this.txtTenLoaiToa.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.txtTenLoaiToa.BackColor = System.Drawing.SystemColors.Control;
            this.txtTenLoaiToa.ForeColor = System.Drawing.Color.Blue;
            this.txtTenLoaiToa.Location = new System.Drawing.Point(232, 132);
            this.txtTenLoaiToa.MaxLength = 20;
            this.txtTenLoaiToa.Name = "txtTenLoaiToa";
            this.txtTenLoaiToa.ReadOnly = true;
            this.txtTenLoaiToa.Size = new System.Drawing.Size(185, 21);
            this.txtTenLoaiToa.TabIndex = 348;
            // 
            // txtLoaiToa
            // 
            this.txtLoaiToa.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.txtLoaiToa.BackColor = System.Drawing.SystemColors.Control;
            this.txtLoaiToa.ForeColor = System.Drawing.Color.Blue;
            this.txtLoaiToa.Location = new System.Drawing.Point(186, 132);
            this.txtLoaiToa.MaxLength = 2;
            this.txtLoaiToa.Name = "txtLoaiToa";
            this.txtLoaiToa.ReadOnly = true;
            this.txtLoaiToa.Size = new System.Drawing.Size(45, 21);
            this.txtLoaiToa.TabIndex = 347;
            this.txtLoaiToa.TextChanged += new System.EventHandler(this.txtLoaiToa_TextChanged);
            this.txtLoaiToa.Enter += new System.EventHandler(this.txtLoaiToa_Enter);
            this.txtLoaiToa.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtLoaiToa_KeyDown);
            this.txtLoaiToa.Leave += new System.EventHandler(this.txtLoaiToa_Leave);
            // 
            // label7
            // 
            this.label7.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label7.AutoSize = true;
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.Location = new System.Drawing.Point(133, 135);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(52, 13);
            this.label7.TabIndex = 346;
            this.label7.Text = "Loại toa :";
            // 
            // txtHoTenBN
            // 
            this.txtHoTenBN.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.txtHoTenBN.BackColor = System.Drawing.SystemColors.Control;
            this.txtHoTenBN.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtHoTenBN.ForeColor = System.Drawing.Color.Blue;
            this.txtHoTenBN.Location = new System.Drawing.Point(347, 40);
            this.txtHoTenBN.Name = "txtHoTenBN";
            this.txtHoTenBN.ReadOnly = true;
            this.txtHoTenBN.Size = new System.Drawing.Size(314, 21);
            this.txtHoTenBN.TabIndex = 3;
            this.txtHoTenBN.Enter += new System.EventHandler(this.txtHoTenBN_Enter);
            this.txtHoTenBN.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtHoTenBN_KeyDown);
            this.txtHoTenBN.Leave += new System.EventHandler(this.txtHoTenBN_Leave);
            // 
            // txtMaKH
            // 
            this.txtMaKH.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.txtMaKH.BackColor = System.Drawing.SystemColors.Control;
            this.txtMaKH.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtMaKH.ForeColor = System.Drawing.Color.Blue;
            this.txtMaKH.Location = new System.Drawing.Point(186, 40);
            this.txtMaKH.Name = "txtMaKH";
            this.txtMaKH.ReadOnly = true;
            this.txtMaKH.Size = new System.Drawing.Size(159, 21);
            this.txtMaKH.TabIndex = 2;
            this.txtMaKH.TabStop = false;
            // 
            // txtKQCDoan
            // 
            this.txtKQCDoan.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.txtKQCDoan.Location = new System.Drawing.Point(186, 109);
            this.txtKQCDoan.Name = "txtKQCDoan";
            this.txtKQCDoan.ReadOnly = true;
            this.txtKQCDoan.Size = new System.Drawing.Size(230, 21);
            this.txtKQCDoan.TabIndex = 9;
            this.txtKQCDoan.Enter += new System.EventHandler(this.txtKQCDoan_Enter);
            this.txtKQCDoan.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtKQCDoan_KeyDown);
            this.txtKQCDoan.Leave += new System.EventHandler(this.txtKQCDoan_Leave);
            // 
            // label14
            // 
            this.label14.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(124, 112);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(61, 13);
            this.label14.TabIndex = 345;
            this.label14.Text = "C.Đ chính :";
            // 
            // label41
            // 
            this.label41.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label41.AutoSize = true;
            this.label41.Location = new System.Drawing.Point(493, 67);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(61, 13);
            this.label41.TabIndex = 342;
            this.label41.Text = "Ngày sinh :";
            // 
            // cboNgaySinh
            // 
            this.cboNgaySinh.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.cboNgaySinh.CustomFormat = "dd/MM/yyyy";
            this.cboNgaySinh.DateFormat = Janus.Windows.CalendarCombo.DateFormat.DDMMYYYY;
            this.cboNgaySinh.DropDownCalendar.Name = "";
            this.cboNgaySinh.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
            this.cboNgaySinh.Location = new System.Drawing.Point(559, 63);
            this.cboNgaySinh.Name = "cboNgaySinh";
            this.cboNgaySinh.Size = new System.Drawing.Size(102, 21);
            this.cboNgaySinh.TabIndex = 7;
            this.cboNgaySinh.UseCompatibleTextRendering = true;
            this.cboNgaySinh.Value = new System.DateTime(2008, 5, 6, 0, 0, 0, 0);
            this.cboNgaySinh.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
            this.cboNgaySinh.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cboNgaySinh_KeyDown);
            this.cboNgaySinh.KeyUp += new System.Windows.Forms.KeyEventHandler(this.cboNgaySinh_KeyUp);
            this.cboNgaySinh.Leave += new System.EventHandler(this.tinhTuoi_Leave);
            // 
            // numTuoi
            // 
            this.numTuoi.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.numTuoi.Location = new System.Drawing.Point(285, 63);
            this.numTuoi.Maximum = 9999;
            this.numTuoi.Name = "numTuoi";
            this.numTuoi.Size = new System.Drawing.Size(60, 21);
            this.numTuoi.TabIndex = 5;
            this.numTuoi.TextAlignment = Janus.Windows.GridEX.TextAlignment.Far;
            this.numTuoi.KeyDown += new System.Windows.Forms.KeyEventHandler(this.numTuoi_KeyDown);
            this.numTuoi.Leave += new System.EventHandler(this.tinhTuoi_Leave);
            // 
            // txtDiaChi
            // 
            this.txtDiaChi.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.txtDiaChi.Location = new System.Drawing.Point(186, 86);
            this.txtDiaChi.Name = "txtDiaChi";
            this.txtDiaChi.ReadOnly = true;
            this.txtDiaChi.Size = new System.Drawing.Size(475, 21);
            this.txtDiaChi.TabIndex = 8;
            this.txtDiaChi.Enter += new System.EventHandler(this.txtDiaChi_Enter);
            this.txtDiaChi.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtDiaChi_KeyDown);
            this.txtDiaChi.Leave += new System.EventHandler(this.txtDiaChi_Leave);
            // 
            // label5
            // 
            this.label5.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(139, 89);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(46, 13);
            this.label5.TabIndex = 336;
            this.label5.Text = "Địa chỉ :";
            // 
            // label6
            // 
            this.label6.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(251, 67);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(34, 13);
            this.label6.TabIndex = 4;
            this.label6.Text = "Tuổi :";
            // 
            // label21
            // 
            this.label21.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(133, 67);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(52, 13);
            this.label21.TabIndex = 337;
            this.label21.Text = "Giới tính :";
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(417, 112);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "Bác sĩ chỉ định :";
            // 
            // cboNgay
            // 
            this.cboNgay.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.cboNgay.BackColor = System.Drawing.SystemColors.Control;
            this.cboNgay.CustomFormat = "dd/MM/yyyy";
            this.cboNgay.DateFormat = Janus.Windows.CalendarCombo.DateFormat.DDMMYYYY;
            this.cboNgay.DropDownCalendar.Name = "";
            this.cboNgay.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
            this.cboNgay.Location = new System.Drawing.Point(559, 17);
            this.cboNgay.Name = "cboNgay";
            this.cboNgay.ReadOnly = true;
            this.cboNgay.Size = new System.Drawing.Size(102, 21);
            this.cboNgay.TabIndex = 1;
            this.cboNgay.TabStop = false;
            this.cboNgay.TodayButtonText = "Hôm nay";
            this.cboNgay.UseCompatibleTextRendering = true;
            this.cboNgay.Value = new System.DateTime(2009, 3, 10, 0, 0, 0, 0);
            this.cboNgay.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
            this.cboNgay.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cboNgay_KeyDown);
            // 
            // txtSoHD
            // 
            this.txtSoHD.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.txtSoHD.BackColor = System.Drawing.SystemColors.Control;
            this.txtSoHD.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtSoHD.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtSoHD.ForeColor = System.Drawing.Color.Red;
            this.txtSoHD.Location = new System.Drawing.Point(186, 17);
            this.txtSoHD.MaxLength = 20;
            this.txtSoHD.Name = "txtSoHD";
            this.txtSoHD.ReadOnly = true;
            this.txtSoHD.Size = new System.Drawing.Size(159, 21);
            this.txtSoHD.TabIndex = 0;
            this.txtSoHD.TextChanged += new System.EventHandler(this.txtSoHD_TextChanged);
            this.txtSoHD.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.controlKeypress);
            // 
            // label4
            // 
            this.label4.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Location = new System.Drawing.Point(120, 42);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 13);
            this.label4.TabIndex = 4;
            this.label4.Text = "Bệnh nhân :";
            // 
            // label3
            // 
            this.label3.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Location = new System.Drawing.Point(112, 20);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(73, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Số chứng từ :";
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(498, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(57, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Ngày HĐ :";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel5);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(240, 566);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.panel1.Size = new System.Drawing.Size(766, 55);
            this.panel1.TabIndex = 0;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.ctrlbtn);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel5.Location = new System.Drawing.Point(0, 2);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(766, 53);
            this.panel5.TabIndex = 0;
            // 
            // ctrlbtn
            // 
            this.ctrlbtn.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.ctrlbtn.BtnChonState = false;
            this.ctrlbtn.BtnExcelState = false;
            this.ctrlbtn.BtnInBTCState = false;
            this.ctrlbtn.BtnInChiTietState = true;
            this.ctrlbtn.BtnLapState = false;
            this.ctrlbtn.BtnPrintState = true;
            this.ctrlbtn.BtnSuaState = true;
            this.ctrlbtn.BtnThemState = true;
            this.ctrlbtn.BtnThoatState = true;
            this.ctrlbtn.BtnWordState = true;
            this.ctrlbtn.BtnXemState = false;
            this.ctrlbtn.BtnXoaState = true;
            this.ctrlbtn.ButtonSize = new System.Drawing.Size(94, 30);
            this.ctrlbtn.ButtonSpace = 0;
            this.ctrlbtn.CtrlBtnBackColor = System.Drawing.SystemColors.Control;
            this.ctrlbtn.CtrlBtnBackgroundImage = null;
            this.ctrlbtn.CtrlBtnFlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ctrlbtn.CtrlBtnForeColor = System.Drawing.SystemColors.ControlText;
            this.ctrlbtn.CtrlBtnGroupBoxVisible = false;
            this.ctrlbtn.CtrlBtnStyle = ControlButton.CtrlBtnStyleEnum.Normal;
            this.ctrlbtn.CtrlBtnStyleGroup = ControlButton.CtrlBtnStyleGroupEnum.Button_Chinh_1_Row;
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
            this.ctrlbtn.Location = new System.Drawing.Point(47, -2);
            this.ctrlbtn.Margin = new System.Windows.Forms.Padding(0);
            this.ctrlbtn.Name = "ctrlbtn";
            this.ctrlbtn.Size = new System.Drawing.Size(682, 54);
            this.ctrlbtn.TabIndex = 0;
            this.ctrlbtn.TextBoqua = "  &Bỏ qua";
            this.ctrlbtn.TextChon = "&Chọn";
            this.ctrlbtn.TextExcel = "&Excel";
            this.ctrlbtn.TextIn = "&In phiếu thu";
            this.ctrlbtn.TextInBTC = "     In &BTC";
            this.ctrlbtn.TextInChiTiet = "In C21";
            this.ctrlbtn.TextLap = "Lậ&p";
            this.ctrlbtn.TextLuu = "&Lưu";
            this.ctrlbtn.TextSua = "C&hỉnh";
            this.ctrlbtn.TextThem = "&Thêm";
            this.ctrlbtn.TextThoat = "Đó&ng";
            this.ctrlbtn.TextWord = "Lập hóa đơn";
            this.ctrlbtn.TextXem = "Word";
            this.ctrlbtn.TextXoa = "&Xóa";
            this.ctrlbtn.ButtonEvtThem_click += new System.EventHandler(this.buttonclick);
            this.ctrlbtn.ButtonEvtThoat_click += new System.EventHandler(this.buttonclick);
            this.ctrlbtn.ButtonEvtXoa_click += new System.EventHandler(this.buttonclick);
            this.ctrlbtn.ButtonEvtPrint_click += new System.EventHandler(this.buttonclick);
            this.ctrlbtn.ButtonEvtInChiTiet_click += new System.EventHandler(this.buttonclick);
            this.ctrlbtn.ButtonEvtBoqua_click += new System.EventHandler(this.buttonclick);
            this.ctrlbtn.ButtonEvtLuu_click += new System.EventHandler(this.buttonclick);
            this.ctrlbtn.ButtonEvtSua_click += new System.EventHandler(this.buttonclick);
            this.ctrlbtn.ButtonEvtWord_click += new System.EventHandler(this.buttonclick);
            // 
            // ckTienIchHangHoa
            // 
            this.ckTienIchHangHoa.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.ckTienIchHangHoa.Location = new System.Drawing.Point(183, 178);
            this.ckTienIchHangHoa.Name = "ckTienIchHangHoa";
            this.ckTienIchHangHoa.Size = new System.Drawing.Size(321, 35);
            this.ckTienIchHangHoa.TabIndex = 363;
            // 
            // InvoiceDetailForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1008, 623);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmXKXuatBL";
            this.Padding = new System.Windows.Forms.Padding(2, 0, 2, 2);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Xuất bán lẻ";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmXKKhoLe_FormClosing);
            this.Load += new System.EventHandler(this.FrmXKKhoLe_Load);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgDs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpTatca)).EndInit();
            this.grpTatca.ResumeLayout(false);
            this.grpTatca.PerformLayout();
            this.panel7.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpFind)).EndInit();
            this.grpFind.ResumeLayout(false);
            this.grpFind.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mcboFind)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpTonCuoi)).EndInit();
            this.grpTonCuoi.ResumeLayout(false);
            this.grpTonCuoi.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgChiTiet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.IntemToathuocPanelControl)).EndInit();
            this.IntemToathuocPanelControl.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpInf)).EndInit();
            this.grpInf.ResumeLayout(false);
            this.grpInf.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.qrStatus.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mcboDVTuoi)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mcboGT)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
