// Stand-in for the Janus ExplorerBar (vendor assembly not available): groups of items with texts and
// visibility, drawn as a plain list.
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;
using Janus.Windows.Common;

namespace Janus.Windows.ExplorerBar
{
    public class ExplorerBarItem
    {
        public string Text { get; set; }
        public bool Visible { get; set; } = true;
    }

    public class ExplorerBarItemCollection : Collection<ExplorerBarItem>
    {
    }

    public class ExplorerBarGroup
    {
        public string Text { get; set; }
        public ExplorerBarItemCollection Items { get; } = new ExplorerBarItemCollection();
    }

    public class ExplorerBarGroupCollection : Collection<ExplorerBarGroup>
    {
    }

    public class ExplorerBar : Control
    {
        public ExplorerBar()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        public ExplorerBarGroupCollection Groups { get; } = new ExplorerBarGroupCollection();
        /// <summary>
        /// Stored and never read, so the bar is always drawn as plain text. The Janus ExplorerBar
        /// instead takes its look from the style manager.
        /// </summary>
        public VisualStyleManager VisualStyleManager { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int y = 4;
            int line = Font.Height + 4;
            using (Font bold = new Font(Font, FontStyle.Bold))
            {
                foreach (ExplorerBarGroup group in Groups)
                {
                    TextRenderer.DrawText(e.Graphics, group.Text, bold, new Point(4, y), ForeColor);
                    y += line;
                    foreach (ExplorerBarItem item in group.Items)
                    {
                        if (item.Visible)
                        {
                            TextRenderer.DrawText(e.Graphics, item.Text, Font, new Point(16, y), ForeColor);
                            y += line;
                        }
                    }
                }
            }
        }
    }
}
