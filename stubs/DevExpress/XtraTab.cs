// Stand-in for Developer Express DevExpress.XtraTab (vendor assembly not available): the tab control
// and its pages, built on the WinForms TabControl and TabPage.
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraTab
{
    public class XtraTabPage : TabPage
    {
    }

    public class XtraTabControl : TabControl, ISupportInitialize
    {
        private XtraTabPage pendingSelection;

        /// <summary>The selected page; a page set before it is added is selected when it is added.</summary>
        public XtraTabPage SelectedTabPage
        {
            get { return SelectedTab as XtraTabPage; }
            set
            {
                if (value != null && !TabPages.Contains(value))
                    pendingSelection = value;
                else
                    SelectedTab = value;
            }
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (pendingSelection != null && e.Control == pendingSelection)
            {
                SelectedTab = pendingSelection;
                pendingSelection = null;
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
