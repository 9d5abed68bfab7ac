// Stand-in for the Janus GridEX edit controls (vendor assembly not available): text and numeric editors
// on a WinForms TextBox, MultiColumnCombo on a ComboBox (its DropDownList is a GridEX over the same
// rows) and CheckedComboBox as a text box with a drop-down list of check boxes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Janus.Windows.Common;

namespace Janus.Windows.GridEX.EditControls
{
    public class EditBox : TextBox
    {
        /// <summary>
        /// Stored only and never read here, so assigning a manager leaves the look unchanged; in
        /// Janus the VisualStyleManager gives the control the look of its colour scheme. The same
        /// holds for this property on the other controls in this file.
        /// </summary>
        public VisualStyleManager VisualStyleManager { get; set; }
    }

    /// <summary>Shared part of NumericEdit and NumericEditBox: Value is the text read as a number.</summary>
    public abstract class NumericEditBase : TextBox
    {
        private string formatString = "";
        private int decimalDigits = 2;

        public event EventHandler ValueChanged;

        public int DecimalDigits
        {
            get { return decimalDigits; }
            set { decimalDigits = value; }
        }

        public string FormatString
        {
            get { return formatString; }
            set { formatString = value ?? ""; }
        }

        public NumericEditNullBehavior NullBehavior { get; set; }
        public NumericEditValueType ValueType { get; set; }
        public VisualStyleManager VisualStyleManager { get; set; }

        /// <summary>
        /// The number shown, of the type ValueType names; an empty box gives DBNull, or 0 when
        /// NullBehavior is ZeroValue. Null or DBNull clears the box.
        /// </summary>
        public object Value
        {
            get
            {
                decimal number;
                if (!decimal.TryParse(Text.Trim(), NumberStyles.Any, CultureInfo.CurrentCulture, out number))
                {
                    if (NullBehavior != NumericEditNullBehavior.ZeroValue)
                    {
                        return DBNull.Value;
                    }
                    number = 0m;
                }
                switch (ValueType)
                {
                    case NumericEditValueType.Double:
                        return (double)number;
                    case NumericEditValueType.Int32:
                        return (int)Math.Round(number);
                    case NumericEditValueType.UInt16:
                        return (ushort)Math.Max(0m, Math.Min(ushort.MaxValue, Math.Round(number)));
                    default:
                        return number;
                }
            }
            set
            {
                Text = value == null || value == DBNull.Value ? "" : FormatNumber(Convert.ToDecimal(value, CultureInfo.CurrentCulture));
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            ValueChanged?.Invoke(this, e);
        }

        protected override void OnLeave(EventArgs e)
        {
            object value = Value;
            if (value != DBNull.Value)
            {
                string text = FormatNumber(Convert.ToDecimal(value, CultureInfo.CurrentCulture));
                if (text != Text)
                {
                    Text = text;
                }
            }
            base.OnLeave(e);
        }

        private string FormatNumber(decimal number)
        {
            return number.ToString(formatString == "" ? "N" + decimalDigits : formatString, CultureInfo.CurrentCulture);
        }
    }

    public class NumericEdit : NumericEditBase
    {
    }

    public class NumericEditBox : NumericEditBase
    {
    }

    /// <summary>
    /// This stub draws no spin buttons, unlike a Janus up-down control. The value steps only with
    /// the Up and Down keys and is kept between 0 and Maximum.
    /// </summary>
    public class IntegerUpDown : TextBox
    {
        public IntegerUpDown()
        {
            Text = "0";
            BoundItem.ShowNullAs(this, "Value", 0);
        }

        public event EventHandler ValueChanged;

        public int Maximum { get; set; } = 100;
        public VisualStyleManager VisualStyleManager { get; set; }

        public TextAlignment TextAlignment
        {
            get { return TextAlign == HorizontalAlignment.Right ? TextAlignment.Far : TextAlignment.Near; }
            set { TextAlign = value == TextAlignment.Far ? HorizontalAlignment.Right : HorizontalAlignment.Left; }
        }

        /// <summary>The whole number in the box; text that is not a number reads as 0.</summary>
        public int Value
        {
            get
            {
                int value;
                return int.TryParse(Text.Trim(), NumberStyles.Integer, CultureInfo.CurrentCulture, out value) ? value : 0;
            }
            set { Text = value.ToString(CultureInfo.CurrentCulture); }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            ValueChanged?.Invoke(this, e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (!ReadOnly && (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down))
            {
                Value = Math.Max(0, Math.Min(Maximum, Value + (e.KeyCode == Keys.Up ? 1 : -1)));
                e.Handled = true;
            }
        }
    }

    /// <summary>
    /// Drop-down list of the DataSource rows showing DisplayMember; Value is the ValueMember of the
    /// selected row. DropDownList is a GridEX over the same rows whose current row is the selected one.
    /// </summary>
    public class MultiColumnCombo : ComboBox, ISupportInitialize
    {
        private readonly GridEX dropDown = new GridEX();
        private object dataSource;
        private string displayMember = "";
        private object selectedValue;
        private bool filling;

        public MultiColumnCombo()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
            dropDown.BindingContext = new BindingContext();
            dropDown.RowCountChanged += (s, e) => Fill();
        }

        public event EventHandler ValueChanged;

        public new object DataSource
        {
            get { return dataSource; }
            set
            {
                dataSource = value;
                dropDown.DataSource = value;
                Fill();
            }
        }

        public new string DisplayMember
        {
            get { return displayMember; }
            set
            {
                displayMember = value ?? "";
                Fill();
            }
        }

        public new string ValueMember { get; set; } = "";

        public GridEXLayout DesignTimeLayout
        {
            get { return dropDown.DesignTimeLayout; }
            set { dropDown.DesignTimeLayout = value; }
        }

        public GridEX DropDownList { get { return dropDown; } }

        public ComboStyle ComboStyle { get; set; }
        public bool ReadOnly { get; set; }
        public bool UseCompatibleTextRendering { get; set; }
        public VisualStyleManager VisualStyleManager { get; set; }

        /// <summary>ValueMember of the selected row, null when none is selected.</summary>
        public object Value
        {
            get { return selectedValue; }
            set { SelectedIndex = IndexOf(value); }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (filling)
            {
                return;
            }
            IList rows = Rows();
            selectedValue = SelectedIndex < 0 || SelectedIndex >= rows.Count ? null : BoundItem.Field(rows[SelectedIndex], ValueMember);
            dropDown.Row = SelectedIndex;
            ValueChanged?.Invoke(this, e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (ReadOnly && (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down || e.KeyCode == Keys.PageUp
                || e.KeyCode == Keys.PageDown || e.KeyCode == Keys.Home || e.KeyCode == Keys.End || e.KeyCode == Keys.F4))
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (ReadOnly)
            {
                e.Handled = true;
            }
            base.OnKeyPress(e);
        }

        protected override void OnDropDown(EventArgs e)
        {
            base.OnDropDown(e);
            if (ReadOnly)
            {
                BeginInvoke((Action)(() => DroppedDown = false));
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                dropDown.Dispose();
            }
            base.Dispose(disposing);
        }

        private IList Rows()
        {
            return dropDown.DataList ?? new object[0];
        }

        private int IndexOf(object value)
        {
            IList rows = Rows();
            for (int i = 0; i < rows.Count && i < Items.Count; i++)
            {
                if (BoundItem.Same(BoundItem.Field(rows[i], ValueMember), value))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>Refills the list from the rows, keeping the selected value when it is still there.</summary>
        private void Fill()
        {
            object value = selectedValue;
            filling = true;
            BeginUpdate();
            Items.Clear();
            foreach (object row in Rows())
            {
                // Each item is only the DisplayMember text, so the open list shows a single
                // column. In Janus the drop-down is a grid that shows the columns of its layout.
                // DesignTimeLayout reaches only the hidden GridEX here.
                Items.Add(Convert.ToString(BoundItem.Field(row, displayMember), CultureInfo.CurrentCulture));
            }
            EndUpdate();
            filling = false;
            SelectedIndex = IndexOf(value);
            if (SelectedIndex < 0 && value != null)
            {
                OnSelectedIndexChanged(EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// A box showing the checked rows' display texts, with a drop-down list of check boxes over the
    /// DropDownDataSource rows; CloseUp is raised when the list closes.
    /// </summary>
    public class CheckedComboBox : Control, ISupportInitialize
    {
        private readonly TextBox box;
        private readonly CheckedListBox list;
        private readonly Panel buttons;
        private readonly Button okButton;
        private readonly Button cancelButton;
        private readonly Form popup;
        private readonly List<object> checkedValues = new List<object>();
        private object dropDownDataSource;
        private bool accepted;
        private bool dropDownButtonsVisible = true;

        public CheckedComboBox()
        {
            box = new TextBox { ReadOnly = true, Dock = DockStyle.Fill, BackColor = SystemColors.Window };
            Button arrow = new Button { Dock = DockStyle.Right, Width = 18, TabStop = false };
            arrow.Click += (s, e) => ShowDropDown();
            arrow.Paint += (s, e) =>
            {
                int x = arrow.Width / 2;
                int y = arrow.Height / 2 - 1;
                e.Graphics.FillPolygon(SystemBrushes.ControlText, new[] { new Point(x - 4, y), new Point(x + 4, y), new Point(x, y + 4) });
            };
            box.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.F4 || (e.Alt && e.KeyCode == Keys.Down))
                {
                    ShowDropDown();
                }
            };
            box.MouseDown += (s, e) => ShowDropDown();
            Controls.Add(box);
            Controls.Add(arrow);

            // The drop-down here is a plain CheckedListBox of display texts, and DesignTimeLayout
            // is stored but never read. The Janus control drops down a grid laid out by that
            // layout.
            list = new CheckedListBox { CheckOnClick = true, BorderStyle = BorderStyle.None, Dock = DockStyle.Fill, IntegralHeight = false };
            okButton = new Button { Dock = DockStyle.Right, Width = 70, Text = "OK" };
            cancelButton = new Button { Dock = DockStyle.Right, Width = 70, Text = "Cancel" };
            okButton.Click += (s, e) =>
            {
                accepted = true;
                popup.Hide();
            };
            cancelButton.Click += (s, e) => popup.Hide();
            buttons = new Panel { Dock = DockStyle.Bottom, Height = 28, Padding = new Padding(2) };
            buttons.Controls.Add(okButton);
            buttons.Controls.Add(cancelButton);
            popup = new Form { FormBorderStyle = FormBorderStyle.None, ShowInTaskbar = false, StartPosition = FormStartPosition.Manual, KeyPreview = true };
            popup.Controls.Add(list);
            popup.Controls.Add(buttons);
            popup.Deactivate += (s, e) => popup.Hide();
            popup.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Escape || e.KeyCode == Keys.Enter)
                {
                    accepted = e.KeyCode == Keys.Enter;
                    popup.Hide();
                }
            };
            popup.VisibleChanged += (s, e) =>
            {
                if (!popup.Visible)
                {
                    OnPopupClosed();
                }
            };
        }

        protected override Size DefaultSize
        {
            get { return new Size(150, 21); }
        }

        public event EventHandler CloseUp;

        public object DropDownDataSource
        {
            get { return dropDownDataSource; }
            set
            {
                dropDownDataSource = value;
                checkedValues.Clear();
                ShowText();
            }
        }

        public string DropDownDisplayMember { get; set; } = "";
        public string DropDownValueMember { get; set; } = "";

        public string ButtonOKText
        {
            get { return okButton.Text; }
            set { okButton.Text = value; }
        }

        public string ButtonCancelText
        {
            get { return cancelButton.Text; }
            set { cancelButton.Text = value; }
        }

        public bool DropDownButtonsVisible
        {
            get { return dropDownButtonsVisible; }
            set
            {
                dropDownButtonsVisible = value;
                buttons.Visible = value;
            }
        }

        public ComboStyle ComboStyle { get; set; }
        public GridEXLayout DesignTimeLayout { get; set; }
        public bool SaveSettings { get; set; }
        public string ValuesDataMember { get; set; }
        public VisualStyleManager VisualStyleManager { get; set; }

        /// <summary>Values of the checked rows in list order; null when none is checked.</summary>
        public object[] CheckedValues
        {
            get
            {
                object[] values = Rows().Cast<object>().Select(ValueOf).Where(v => checkedValues.Any(c => BoundItem.Same(c, v))).ToArray();
                return values.Length == 0 ? null : values;
            }
            set
            {
                checkedValues.Clear();
                if (value != null)
                {
                    checkedValues.AddRange(value);
                }
                ShowText();
            }
        }

        /// <summary>Display texts of the checked rows, comma separated; setting it checks the rows named.</summary>
        public override string Text
        {
            get { return string.Join(", ", Rows().Cast<object>().Where(IsChecked).Select(DisplayOf)); }
            set
            {
                string[] names = (value ?? "").Split(',').Select(n => n.Trim()).ToArray();
                checkedValues.Clear();
                checkedValues.AddRange(Rows().Cast<object>().Where(r => names.Contains(DisplayOf(r))).Select(ValueOf));
                ShowText();
            }
        }

        public void CheckAll()
        {
            checkedValues.Clear();
            checkedValues.AddRange(Rows().Cast<object>().Select(ValueOf));
            ShowText();
        }

        public void Clear()
        {
            checkedValues.Clear();
            ShowText();
        }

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
                popup.Dispose();
            }
            base.Dispose(disposing);
        }

        private IList Rows()
        {
            return dropDownDataSource == null ? new object[0] : ListBindingHelper.GetList(dropDownDataSource) as IList ?? new object[0];
        }

        private object ValueOf(object row)
        {
            return BoundItem.Field(row, DropDownValueMember);
        }

        private string DisplayOf(object row)
        {
            return Convert.ToString(BoundItem.Field(row, DropDownDisplayMember), CultureInfo.CurrentCulture);
        }

        private bool IsChecked(object row)
        {
            object value = ValueOf(row);
            return checkedValues.Any(c => BoundItem.Same(c, value));
        }

        private void ShowText()
        {
            if (box != null)
            {
                box.Text = Text;
            }
        }

        private void ShowDropDown()
        {
            if (popup.Visible)
            {
                return;
            }
            IList rows = Rows();
            list.Items.Clear();
            foreach (object row in rows)
            {
                list.Items.Add(DisplayOf(row), IsChecked(row));
            }
            accepted = false;
            list.Font = Font;
            int height = Math.Min(300, Math.Max(1, rows.Count) * list.ItemHeight + 6) + (dropDownButtonsVisible ? buttons.Height : 0);
            popup.Bounds = new Rectangle(PointToScreen(new Point(0, Height)), new Size(Math.Max(Width, 200), height));
            popup.Show(FindForm());
        }

        private void OnPopupClosed()
        {
            if (accepted || !dropDownButtonsVisible)
            {
                IList rows = Rows();
                checkedValues.Clear();
                for (int i = 0; i < rows.Count && i < list.Items.Count; i++)
                {
                    if (list.GetItemChecked(i))
                    {
                        checkedValues.Add(ValueOf(rows[i]));
                    }
                }
                ShowText();
            }
            CloseUp?.Invoke(this, EventArgs.Empty);
        }
    }
}
