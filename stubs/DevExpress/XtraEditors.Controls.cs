// Stand-in for Developer Express DevExpress.XtraEditors.Controls (vendor assembly not available): the
// editor button types that the ButtonEdit stand-in shows.
using System;
using System.Collections.ObjectModel;
using DevExpress.Utils;

namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines
    {
        Glyph
    }

    public enum TextEditStyles
    {
        Standard = 0,
        HideTextEditor
    }

    public class EditorButtonImageOptions
    {
        public ImageAlignToText ImageToTextAlignment { get; set; }
    }

    public class EditorButton
    {
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft,
            EditorButtonImageOptions imageOptions, KeyShortcut shortcut, AppearanceObject appearance, AppearanceObject appearanceHovered,
            AppearanceObject appearancePressed, AppearanceObject appearanceDisabled, string toolTip, object tag, object superTip)
        {
            // Only kind, caption, width, enabled, visible and tag are kept. isLeft, image options,
            // shortcut, appearances and tips are dropped, whereas DevExpress keeps and uses them.
            Kind = kind;
            Caption = caption;
            Width = width;
            Enabled = enabled;
            Visible = visible;
            Tag = tag;
        }

        public ButtonPredefines Kind { get; private set; }

        public string Caption { get; private set; }

        public int Width { get; private set; }

        public bool Enabled { get; private set; }

        public bool Visible { get; private set; }

        public object Tag { get; private set; }
    }

    public class EditorButtonCollection : Collection<EditorButton>
    {
        internal event EventHandler Changed;

        public void AddRange(EditorButton[] buttons)
        {
            foreach (EditorButton button in buttons)
                Add(button);
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class ButtonPressedEventArgs : EventArgs
    {
        public ButtonPressedEventArgs(EditorButton button)
        {
            Button = button;
        }

        public EditorButton Button { get; private set; }
    }

    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);
}
