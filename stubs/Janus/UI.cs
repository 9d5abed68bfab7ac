// Stand-in for the Janus UI assembly (vendor assembly not available): UITab on a WinForms TabControl,
// and the command manager / context menu whose commands raise CommandClick with the command clicked.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Janus.Windows.Common;

namespace Janus.Windows.UI.Tab
{
    public enum TabVisualStyle { Office2003 }

    public class TabEventArgs : EventArgs
    {
        public TabEventArgs(UITabPage page)
        {
            Page = page;
        }

        public UITabPage Page { get; }
    }

    public delegate void TabEventHandler(object sender, TabEventArgs e);

    public class UITabPage : TabPage
    {
        public string Key { get; set; }
        public VisualStyleManager VisualStyleManager { get; set; }
    }

    /// <summary>Tab control whose pages are UITabPages; SelectedTabChanged is raised when another page is selected.</summary>
    public class UITab : TabControl, ISupportInitialize
    {
        private TabPage lastSelected;

        public event TabEventHandler SelectedTabChanged;

        public new UITabPage SelectedTab
        {
            get { return (UITabPage)base.SelectedTab; }
            set { base.SelectedTab = value; }
        }

        public UITabPage InputFocusTab { get; set; }
        public TabVisualStyle VisualStyle { get; set; }
        public VisualStyleManager VisualStyleManager { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            lastSelected = base.SelectedTab;
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (base.SelectedTab != lastSelected)
            {
                lastSelected = base.SelectedTab;
                SelectedTabChanged?.Invoke(this, new TabEventArgs(SelectedTab));
            }
        }
    }
}

namespace Janus.Windows.UI.CommandBars
{
    public class UICommand
    {
        public UICommand(string key)
        {
            Key = key;
        }

        public string Key { get; set; }
        public string Name { get; set; }
        public string Text { get; set; }
    }

    public class UICommandCollection : Collection<UICommand>
    {
        public void AddRange(UICommand[] commands)
        {
            foreach (UICommand command in commands)
            {
                Add(command);
            }
        }
    }

    public class UICommandEventArgs : EventArgs
    {
    }

    public class CommandEventArgs : EventArgs
    {
        public CommandEventArgs(UICommand command)
        {
            Command = command;
        }

        public UICommand Command { get; }
    }

    public delegate void CommandEventHandler(object sender, CommandEventArgs e);

    public class UIContextMenuCollection : Collection<UIContextMenu>
    {
        public void AddRange(UIContextMenu[] menus)
        {
            foreach (UIContextMenu menu in menus)
            {
                Add(menu);
            }
        }
    }

    public class UICommandManager : Component, ISupportInitialize
    {
        public event CommandEventHandler CommandClick;

        public UICommandCollection Commands { get; } = new UICommandCollection();
        public UIContextMenuCollection ContextMenus { get; } = new UIContextMenuCollection();
        public Control ContainerControl { get; set; }
        public Guid Id { get; set; }
        public UIRebar BottomRebar { get; set; }
        public UIRebar LeftRebar { get; set; }
        public UIRebar RightRebar { get; set; }
        public UIRebar TopRebar { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        internal void RaiseCommandClick(UICommand command)
        {
            CommandClick?.Invoke(this, new CommandEventArgs(command));
        }
    }

    /// <summary>
    /// A pop-up menu of commands. A command without its own Text shows the Text of the manager's
    /// command with the same Key; clicking it raises the manager's CommandClick.
    /// </summary>
    public class UIContextMenu : Component, ISupportInitialize
    {
        private ContextMenuStrip strip;

        public UICommandManager CommandManager { get; set; }
        public UICommandCollection Commands { get; } = new UICommandCollection();
        public string Key { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                strip?.Dispose();
            }
            base.Dispose(disposing);
        }

        internal void Show(Control control, Point position)
        {
            if (strip == null)
            {
                strip = new ContextMenuStrip();
            }
            strip.Items.Clear();
            foreach (UICommand command in Commands)
            {
                string text = command.Text
                    ?? CommandManager?.Commands.FirstOrDefault(c => c.Key == command.Key)?.Text
                    ?? command.Key;
                strip.Items.Add(text, null, (s, e) => CommandManager?.RaiseCommandClick(command));
            }
            strip.Show(control, position);
        }
    }

    /// <summary>
    /// The rebar here is an empty control that draws no command bars, unlike the Janus rebar, which
    /// hosts the manager's toolbars. Its CommandManager and VisualStyleManager are only stored.
    /// </summary>
    public class UIRebar : Control, ISupportInitialize
    {
        public UICommandManager CommandManager { get; set; }
        public VisualStyleManager VisualStyleManager { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
