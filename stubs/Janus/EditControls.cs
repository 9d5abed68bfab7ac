// Stand-in for the Janus EditControls (vendor assembly not available): UIButton on a WinForms Button
// (with an optional drop-down command menu opened from an arrow on its right) and UIGroupBox on a
// GroupBox.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Janus.Windows.Common;
using Janus.Windows.UI.CommandBars;

namespace Janus.Windows.EditControls
{
    public class UIButton : Button
    {
        private const int ArrowWidth = 14;
        private UIContextMenu dropDownContextMenu;
        private bool arrowPressed;

        /// <summary>Commands shown when the arrow at the right of the button is clicked.</summary>
        public UIContextMenu DropDownContextMenu
        {
            get { return dropDownContextMenu; }
            set
            {
                dropDownContextMenu = value;
                Invalidate();
            }
        }

        public VisualStyleManager VisualStyleManager { get; set; }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            arrowPressed = dropDownContextMenu != null && e.X >= Width - ArrowWidth;
            base.OnMouseDown(e);
        }

        protected override void OnClick(System.EventArgs e)
        {
            if (arrowPressed)
            {
                arrowPressed = false;
                dropDownContextMenu.Show(this, new Point(0, Height));
                return;
            }
            base.OnClick(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (dropDownContextMenu != null)
            {
                int x = Width - ArrowWidth / 2 - 3;
                int y = Height / 2 - 1;
                using (Brush brush = new SolidBrush(Enabled ? ForeColor : SystemColors.GrayText))
                {
                    e.Graphics.FillPolygon(brush, new[] { new Point(x - 4, y), new Point(x + 4, y), new Point(x, y + 4) });
                }
            }
        }
    }

    public class UIGroupBox : GroupBox, ISupportInitialize
    {
        public VisualStyleManager VisualStyleManager { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
