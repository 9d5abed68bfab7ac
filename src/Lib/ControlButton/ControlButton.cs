// The standard button bar of the screens: Add/Edit/Delete/Save/Cancel/View/Print/.../Close buttons,
// shown by preset group (CtrlBtnStyleGroup) and by mode (ButtonState: browse or edit).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Janus.Windows.Common;
using Janus.Windows.EditControls;

namespace ControlButton
{
    /// <summary>Mode of the bar: Edit and Sua show Save/Cancel, the others the browse buttons.</summary>
    public enum CtrlBtnStateEnum
    {
        /// <summary>
        /// None, Normal, View and Find all show the browse buttons, because EditState checks only
        /// Edit and Sua.
        /// </summary>
        None,
        Normal,
        View,
        Edit,
        Find,
        Sua
    }

    /// <summary>
    /// Only Normal hides images; Icon and Image both make ApplyImages put the stored images on the
    /// buttons.
    /// </summary>
    public enum CtrlBtnStyleEnum
    {
        Normal,
        Icon,
        Image
    }

    /// <summary>Preset set of buttons a screen has (see ControlButton.BrowseButtons).</summary>
    public enum CtrlBtnStyleGroupEnum
    {
        XemInThoat,
        Style2003,
        SuaThoat,
        Right,
        Hai,
        /// <summary>
        /// This is the initial group. It falls to the default branch of BrowseButtons, which gives
        /// the full browse set.
        /// </summary>
        Button_Chinh_1_Row
    }

    public class ControlButton : UserControl
    {
        /// <summary>
        /// The buttons are public fields so screens can reach them directly. All are created
        /// hidden, and only Arrange makes them visible.
        /// </summary>
        public UIButton btnThem;
        public UIButton btnSua;
        public UIButton btnXoa;
        public UIButton btnLuu;
        public UIButton btnBoqua;
        public UIButton btnInan;
        public UIButton btnInChiTiet;
        public UIButton btnThoat;
        public UIButton btnWord;
        public UIButton btnXem;
        public UIButton btnChon;
        /// <summary>
        /// The manager is created with one Office2007 scheme; nothing shown here attaches it to the
        /// buttons.
        /// </summary>
        public VisualStyleManager vsStyle;

        /// <summary>
        /// This is the fixed left-to-right order in which shown buttons are laid out, and the set
        /// that ApplyImages and ApplyLook walk. While it is still null, Arrange and ApplyImages
        /// return at once.
        /// </summary>
        private readonly UIButton[] order;
        /// <summary>
        /// This maps each browse button to its Btn*State flag. btnLuu and btnBoqua have no entry,
        /// which works only because no preset lists them. A preset that included them would make
        /// present[b] throw KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<UIButton, Func<bool>> present;
        private CtrlBtnStateEnum buttonState = CtrlBtnStateEnum.Normal;
        private CtrlBtnStyleGroupEnum styleGroup = CtrlBtnStyleGroupEnum.Button_Chinh_1_Row;
        private CtrlBtnStyleEnum style = CtrlBtnStyleEnum.Normal;
        /// <summary>
        /// The requested button size; ScaleControl scales it, and Arrange may narrow the width to
        /// fit the bar.
        /// </summary>
        private Size buttonSize = new Size(90, 30);
        /// <summary>
        /// Defaults to 0, so the buttons touch until a screen sets a gap.
        /// </summary>
        private int buttonSpace;
        private Color btnBackColor = SystemColors.Control;
        private Color btnForeColor = SystemColors.ControlText;
        private FlatStyle btnFlatStyle = FlatStyle.Standard;
        /// <summary>
        /// Every flag starts true, so a preset shows all of its buttons until a screen turns some
        /// off.
        /// </summary>
        private bool stThem = true, stSua = true, stXoa = true, stXem = true, stIn = true, stInChiTiet = true, stWord = true, stChon = true, stThoat = true;
        private Image imgChinh, imgChon, imgIn, imgInChiTiet, imgThem, imgThoat, imgWord, imgXem, imgXoa;

        public ControlButton()
        {
            vsStyle = new VisualStyleManager();
            vsStyle.ColorSchemes.Add(new JanusColorScheme { Name = "Scheme0", VisualStyle = VisualStyle.Office2007 });
            // Each click forwards to the matching public event through ?.Invoke, so a click with
            // no subscriber does nothing.
            btnThem = NewButton("btnThem", "&Thêm", (s, e) => ButtonEvtThem_click?.Invoke(s, e));
            btnSua = NewButton("btnSua", "C&hỉnh", (s, e) => ButtonEvtSua_click?.Invoke(s, e));
            btnXoa = NewButton("btnXoa", "&Xóa", (s, e) => ButtonEvtXoa_click?.Invoke(s, e));
            btnLuu = NewButton("btnLuu", "&Lưu", (s, e) => ButtonEvtLuu_click?.Invoke(s, e));
            btnBoqua = NewButton("btnBoqua", "&Bỏ qua", (s, e) => ButtonEvtBoqua_click?.Invoke(s, e));
            btnXem = NewButton("btnXem", "X&em", (s, e) => ButtonEvtXem_click?.Invoke(s, e));
            btnInan = NewButton("btnInan", "&In", (s, e) => ButtonEvtPrint_click?.Invoke(s, e));
            btnInChiTiet = NewButton("btnInChiTiet", "In &chi tiết", (s, e) => ButtonEvtInChiTiet_click?.Invoke(s, e));
            btnWord = NewButton("btnWord", "&Word", (s, e) => ButtonEvtWord_click?.Invoke(s, e));
            btnChon = NewButton("btnChon", "&Chọn", (s, e) => ButtonEvtChon_click?.Invoke(s, e));
            btnThoat = NewButton("btnThoat", "Đó&ng", (s, e) => ButtonEvtThoat_click?.Invoke(s, e));
            // The order is built only after all eleven buttons exist. Every Arrange before this
            // point returns early.
            order = new[] { btnThem, btnSua, btnXoa, btnLuu, btnBoqua, btnXem, btnInan, btnInChiTiet, btnWord, btnChon, btnThoat };
            present = new Dictionary<UIButton, Func<bool>>
            {
                { btnThem, () => BtnThemState },
                { btnSua, () => BtnSuaState },
                { btnXoa, () => BtnXoaState },
                { btnXem, () => BtnXemState },
                { btnInan, () => BtnPrintState },
                { btnInChiTiet, () => BtnInChiTietState },
                { btnWord, () => BtnWordState },
                { btnChon, () => BtnChonState },
                { btnThoat, () => BtnThoatState }
            };
            // All buttons are added once. Later changes only toggle Visible and Bounds and never
            // add or remove controls.
            Controls.AddRange(order);
            // The size change can already raise OnResize; the explicit Arrange below lays the bar
            // out even when the size is unchanged.
            Size = new Size(400, 54);
            Arrange();
        }

        public event EventHandler ButtonEvtThem_click;
        public event EventHandler ButtonEvtSua_click;
        public event EventHandler ButtonEvtXoa_click;
        public event EventHandler ButtonEvtLuu_click;
        public event EventHandler ButtonEvtBoqua_click;
        public event EventHandler ButtonEvtXem_click;
        public event EventHandler ButtonEvtPrint_click;
        public event EventHandler ButtonEvtInChiTiet_click;
        public event EventHandler ButtonEvtWord_click;
        public event EventHandler ButtonEvtChon_click;
        public event EventHandler ButtonEvtThoat_click;

        public CtrlBtnStateEnum ButtonState
        {
            get { return buttonState; }
            // Each layout setter re-runs Arrange at once, so properties can be set in any order
            // and the bar stays consistent.
            set { buttonState = value; Arrange(); }
        }

        public CtrlBtnStyleGroupEnum CtrlBtnStyleGroup
        {
            get { return styleGroup; }
            set { styleGroup = value; Arrange(); }
        }

        public CtrlBtnStyleEnum CtrlBtnStyle
        {
            get { return style; }
            // Changing the style only updates the images; it never re-runs the layout.
            set { style = value; ApplyImages(); }
        }

        public Size ButtonSize
        {
            get { return buttonSize; }
            set { buttonSize = value; Arrange(); }
        }

        public int ButtonSpace
        {
            get { return buttonSpace; }
            set { buttonSpace = value; Arrange(); }
        }

        // Whether each button is part of the bar (within the preset group).
        public bool BtnThemState { get { return stThem; } set { stThem = value; Arrange(); } }
        public bool BtnSuaState { get { return stSua; } set { stSua = value; Arrange(); } }
        public bool BtnXoaState { get { return stXoa; } set { stXoa = value; Arrange(); } }
        public bool BtnXemState { get { return stXem; } set { stXem = value; Arrange(); } }
        public bool BtnPrintState { get { return stIn; } set { stIn = value; Arrange(); } }
        public bool BtnInChiTietState { get { return stInChiTiet; } set { stInChiTiet = value; Arrange(); } }
        public bool BtnWordState { get { return stWord; } set { stWord = value; Arrange(); } }
        public bool BtnChonState { get { return stChon; } set { stChon = value; Arrange(); } }
        public bool BtnThoatState { get { return stThoat; } set { stThoat = value; Arrange(); } }
        /// <summary>
        /// These are stored only; no button reads them, so setting them changes nothing on screen.
        /// </summary>
        public bool BtnExcelState { get; set; }
        public bool BtnInBTCState { get; set; }
        public bool BtnLapState { get; set; }

        /// <summary>
        /// These text properties read and write the button captions directly, with no layout
        /// change.
        /// </summary>
        public string TextThem { get { return btnThem.Text; } set { btnThem.Text = value; } }
        public string TextSua { get { return btnSua.Text; } set { btnSua.Text = value; } }
        public string TextXoa { get { return btnXoa.Text; } set { btnXoa.Text = value; } }
        public string TextLuu { get { return btnLuu.Text; } set { btnLuu.Text = value; } }
        public string TextBoqua { get { return btnBoqua.Text; } set { btnBoqua.Text = value; } }
        public string TextXem { get { return btnXem.Text; } set { btnXem.Text = value; } }
        public string TextIn { get { return btnInan.Text; } set { btnInan.Text = value; } }
        public string TextInChiTiet { get { return btnInChiTiet.Text; } set { btnInChiTiet.Text = value; } }
        public string TextWord { get { return btnWord.Text; } set { btnWord.Text = value; } }
        public string TextChon { get { return btnChon.Text; } set { btnChon.Text = value; } }
        public string TextThoat { get { return btnThoat.Text; } set { btnThoat.Text = value; } }
        public string TextExcel { get; set; }
        public string TextInBTC { get; set; }
        public string TextLap { get; set; }

        /// <summary>
        /// ImgChinh goes to btnSua. Every image setter re-runs ApplyImages, so a new image shows at
        /// once unless the style is Normal.
        /// </summary>
        public Image ImgChinh { get { return imgChinh; } set { imgChinh = value; ApplyImages(); } }
        public Image ImgChon { get { return imgChon; } set { imgChon = value; ApplyImages(); } }
        public Image ImgIn { get { return imgIn; } set { imgIn = value; ApplyImages(); } }
        public Image ImgInChiTiet { get { return imgInChiTiet; } set { imgInChiTiet = value; ApplyImages(); } }
        public Image ImgThem { get { return imgThem; } set { imgThem = value; ApplyImages(); } }
        public Image ImgThoat { get { return imgThoat; } set { imgThoat = value; ApplyImages(); } }
        public Image ImgWord { get { return imgWord; } set { imgWord = value; ApplyImages(); } }
        public Image ImgXem { get { return imgXem; } set { imgXem = value; ApplyImages(); } }
        public Image ImgXoa { get { return imgXoa; } set { imgXoa = value; ApplyImages(); } }
        public Image ImgExcel { get; set; }
        public Image ImgInBTC { get; set; }
        public Image ImgLap { get; set; }

        /// <summary>
        /// The color and flat-style setters apply to all eleven buttons, hidden ones included.
        /// Until one of them is set, the buttons keep their own defaults, because the constructor
        /// never calls ApplyLook.
        /// </summary>
        public Color CtrlBtnBackColor
        {
            get { return btnBackColor; }
            set { btnBackColor = value; ApplyLook(); }
        }

        public Color CtrlBtnForeColor
        {
            get { return btnForeColor; }
            set { btnForeColor = value; ApplyLook(); }
        }

        public FlatStyle CtrlBtnFlatStyle
        {
            get { return btnFlatStyle; }
            set { btnFlatStyle = value; ApplyLook(); }
        }

        /// <summary>
        /// Stored only; nothing in the bar reads these.
        /// </summary>
        public Image CtrlBtnBackgroundImage { get; set; }
        public bool CtrlBtnGroupBoxVisible { get; set; }

        private bool EditState
        {
            // Edit and Sua are the two modes that switch the bar to Save and Cancel.
            get { return buttonState == CtrlBtnStateEnum.Edit || buttonState == CtrlBtnStateEnum.Sua; }
        }

        /// <summary>The browse buttons of each preset; the Btn*State flags can leave some out.</summary>
        private UIButton[] BrowseButtons()
        {
            switch (styleGroup)
            {
                case CtrlBtnStyleGroupEnum.XemInThoat:
                case CtrlBtnStyleGroupEnum.Hai:
                    // XemInThoat and Hai give the same three buttons.
                    return new[] { btnXem, btnInan, btnThoat };
                case CtrlBtnStyleGroupEnum.Style2003:
                    return new[] { btnChon, btnThoat };
                case CtrlBtnStyleGroupEnum.SuaThoat:
                    return new[] { btnSua, btnThoat };
                case CtrlBtnStyleGroupEnum.Right:
                    return new[] { btnSua, btnXoa, btnThoat };
                default:
                    // The default branch covers Button_Chinh_1_Row. btnChon is not in it, so
                    // BtnChonState only matters for Style2003.
                    return new[] { btnThem, btnSua, btnXoa, btnXem, btnInan, btnInChiTiet, btnWord, btnThoat };
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Re-layout on every resize, so button widths and the right alignment follow the new
            // client width.
            Arrange();
        }

        // The bar lays its buttons out itself: when the form scales it, ButtonSize scales with it.
        protected override bool ScaleChildren
        {
            // Returning false stops the base class from scaling the buttons' bounds; ScaleControl
            // scales buttonSize instead, and Arrange rebuilds the bounds from it.
            get { return false; }
        }

        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            base.ScaleControl(factor, specified);
            // For example, a factor of 1.25 turns 90x30 into 112x38, because Math.Round rounds
            // 112.5 to the even 112 and 37.5 to 38.
            buttonSize = new Size((int)Math.Round(buttonSize.Width * factor.Width), (int)Math.Round(buttonSize.Height * factor.Height));
            Arrange();
        }

        private UIButton NewButton(string name, string text, EventHandler click)
        {
            // Buttons start hidden, so none shows before Arrange runs. UseVisualStyleBackColor is
            // off, so the BackColor from ApplyLook is painted.
            UIButton button = new UIButton { Name = name, Text = text, Visible = false, UseVisualStyleBackColor = false };
            button.Click += click;
            return button;
        }

        /// <summary>Shows the buttons of the current mode left to right (right-aligned for the Right group).</summary>
        private void Arrange()
        {
            if (order == null)
            {
                return;
            }
            UIButton[] browse = BrowseButtons();
            // Edit mode always shows only Save and Cancel, whatever the group and flags. Otherwise
            // the buttons come from order filtered by preset and flag, so they keep order's
            // sequence rather than the preset array's.
            List<UIButton> shown = EditState
                ? new List<UIButton> { btnLuu, btnBoqua }
                : order.Where(b => browse.Contains(b) && present[b]()).ToList();
            // For example, three buttons with buttonSpace 5 need two gaps, which is 10 pixels.
            int spaces = Math.Max(0, shown.Count - 1) * buttonSpace;
            // Buttons narrow down when the bar is smaller than ButtonSize asks for.
            int buttonWidth = shown.Count == 0 ? 0 : Math.Min(buttonSize.Width, Math.Max(20, (ClientSize.Width - spaces) / shown.Count));
            int width = shown.Count * buttonWidth + spaces;
            // In the Right group the row ends at the right edge: a 400-wide bar with 3 buttons of
            // 90 starts at 130. The start is clamped to 0 if the row is wider than the bar.
            int x = styleGroup == CtrlBtnStyleGroupEnum.Right ? Math.Max(0, ClientSize.Width - width) : 0;
            // Centers the buttons vertically. If the bar is shorter than a button, they start at 0
            // and are clipped at the bottom.
            int y = Math.Max(0, (ClientSize.Height - buttonSize.Height) / 2);
            foreach (UIButton button in order)
            {
                // Every button not in the new list is hidden first, so buttons left from the
                // previous mode or preset disappear.
                button.Visible = shown.Contains(button);
            }
            foreach (UIButton button in shown)
            {
                button.Bounds = new Rectangle(x, y, buttonWidth, buttonSize.Height);
                x += buttonWidth + buttonSpace;
            }
        }

        private void ApplyImages()
        {
            if (order == null)
            {
                return;
            }
            // Normal clears all images. Icon or Image assigns the stored ones, and an image that
            // was never set stays null.
            bool images = style != CtrlBtnStyleEnum.Normal;
            // btnLuu and btnBoqua never get an image.
            btnThem.Image = images ? imgThem : null;
            btnSua.Image = images ? imgChinh : null;
            btnXoa.Image = images ? imgXoa : null;
            btnXem.Image = images ? imgXem : null;
            btnInan.Image = images ? imgIn : null;
            btnInChiTiet.Image = images ? imgInChiTiet : null;
            btnWord.Image = images ? imgWord : null;
            btnChon.Image = images ? imgChon : null;
            btnThoat.Image = images ? imgThoat : null;
            foreach (UIButton button in order)
            {
                button.ImageAlign = ContentAlignment.MiddleLeft;
                // With no image, Overlay keeps the caption laid out as usual; with an image, the
                // image is drawn to the left of the text.
                button.TextImageRelation = button.Image == null ? TextImageRelation.Overlay : TextImageRelation.ImageBeforeText;
            }
        }

        private void ApplyLook()
        {
            foreach (UIButton button in order)
            {
                button.BackColor = btnBackColor;
                button.ForeColor = btnForeColor;
                button.FlatStyle = btnFlatStyle;
            }
        }
    }
}
