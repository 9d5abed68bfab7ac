// Stand-in for Developer Express DevExpress.XtraEditors.Repository (vendor assembly not available): the
// properties object of the ButtonEdit stand-in.
using System;
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemButtonEdit : ISupportInitialize
    {
        private bool initializing;

        public RepositoryItemButtonEdit()
        {
            Appearance = new AppearanceObject();
            AppearanceReadOnly = new AppearanceObject();
            Buttons = new EditorButtonCollection();
            Buttons.Changed += (sender, e) => OnChanged();
        }

        public AppearanceObject Appearance { get; private set; }

        public AppearanceObject AppearanceReadOnly { get; private set; }

        public EditorButtonCollection Buttons { get; private set; }

        /// <summary>
        /// Only stored: ButtonEdit here never reads it, so HideTextEditor does not hide the text,
        /// as it does in DevExpress.
        /// </summary>
        public TextEditStyles TextEditStyle { get; set; }

        public event ButtonPressedEventHandler ButtonClick;

        internal event EventHandler Changed;

        internal void RaiseButtonClick(object editor, EditorButton button)
        {
            ButtonClick?.Invoke(editor, new ButtonPressedEventArgs(button));
        }

        public void BeginInit()
        {
            initializing = true;
        }

        public void EndInit()
        {
            initializing = false;
            OnChanged();
        }

        private void OnChanged()
        {
            if (!initializing)
                Changed?.Invoke(this, EventArgs.Empty);
        }
    }
}
