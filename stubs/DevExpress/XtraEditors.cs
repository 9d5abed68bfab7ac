// Stand-in for Developer Express DevExpress.XtraEditors (vendor assembly not available): PanelControl,
// DropDownButton and ButtonEdit built on the WinForms Panel, Button and TextBox.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public enum DropDownArrowStyle
    {
        Default = 0,
        Show
    }

    public enum ImageAlignToText
    {
        Default = 0,
        LeftCenter
    }

    public class SimpleButtonImageOptions
    {
        public Image Image { get; set; }

        public ImageAlignToText ImageToTextAlignment { get; set; }
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class DropDownButton : Button
    {
        public DropDownButton()
        {
            Appearance = new AppearanceObject();
            ImageOptions = new SimpleButtonImageOptions();
        }

        public AppearanceObject Appearance { get; private set; }

        /// <summary>
        /// Only stored: no arrow is drawn and no menu drops down, unlike the DevExpress
        /// DropDownButton.
        /// </summary>
        public DropDownArrowStyle DropDownArrowStyle { get; set; }

        public SimpleButtonImageOptions ImageOptions { get; private set; }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            if (Appearance.Options.UseFont && Appearance.Font != null)
                Font = Appearance.Font;
            // The image always goes before the text, and ImageToTextAlignment is not read, unlike
            // DevExpress.
            if (ImageOptions.Image != null)
            {
                Image = ImageOptions.Image;
                ImageAlign = ContentAlignment.MiddleLeft;
                TextImageRelation = TextImageRelation.ImageBeforeText;
            }
        }
    }

    /// <summary>A read-only text showing EditValue, with one button per Properties.Buttons entry.</summary>
    public class ButtonEdit : Control
    {
        private readonly TextBox txtValue;
        private readonly FlowLayoutPanel pnlButtons;
        private object editValue;

        public ButtonEdit()
        {
            txtValue = new TextBox();
            txtValue.Name = "txtValue";
            txtValue.Dock = DockStyle.Fill;
            // The text is always read-only and changes only through EditValue. The DevExpress
            // ButtonEdit lets the user type by default.
            txtValue.ReadOnly = true;
            pnlButtons = new FlowLayoutPanel();
            pnlButtons.Name = "pnlButtons";
            pnlButtons.Dock = DockStyle.Right;
            pnlButtons.AutoSize = true;
            pnlButtons.WrapContents = false;
            pnlButtons.Margin = new Padding(0);
            Controls.Add(txtValue);
            Controls.Add(pnlButtons);
            Properties = new RepositoryItemButtonEdit();
            Properties.Changed += (sender, e) => ApplyProperties();
        }

        public RepositoryItemButtonEdit Properties { get; private set; }

        public object EditValue
        {
            get { return editValue; }
            set
            {
                editValue = value;
                txtValue.Text = value == null ? "" : Convert.ToString(value);
            }
        }

        private void ApplyProperties()
        {
            AppearanceObject appearance = Properties.Appearance;
            if (appearance.Options.UseFont && appearance.Font != null)
                txtValue.Font = appearance.Font;
            if (appearance.Options.UseForeColor)
                txtValue.ForeColor = appearance.ForeColor;
            pnlButtons.Controls.Clear();
            foreach (EditorButton editorButton in Properties.Buttons)
            {
                if (!editorButton.Visible)
                    continue;
                Button button = new Button();
                button.Text = editorButton.Caption;
                button.Enabled = editorButton.Enabled;
                button.AutoSize = editorButton.Width < 0;
                if (editorButton.Width >= 0)
                    button.Width = editorButton.Width;
                button.Margin = new Padding(0);
                button.Click += (sender, e) => Properties.RaiseButtonClick(this, editorButton);
                pnlButtons.Controls.Add(button);
            }
        }
    }
}
