// Stand-in for the Janus CalendarCombo date box (vendor assembly not available): a WinForms
// DateTimePicker with IsNullDate (shown blank), ReadOnly and the designer's stored values.
using System;
using System.Globalization;
using System.Windows.Forms;

namespace Janus.Windows.CalendarCombo
{
    public enum DateFormat { Custom, DDMMYYYY }
    public enum VisualStyle { Office2007, Office2010 }

    public class DropDownCalendar
    {
        public string Name { get; set; }
        public VisualStyle VisualStyle { get; set; }
    }

    public class CalendarCombo : DateTimePicker
    {
        private DateFormat dateFormat = DateFormat.DDMMYYYY;
        private string customFormat = "dd/MM/yyyy";
        private bool isNullDate;
        private bool setting;
        private DateTime accepted;

        public CalendarCombo()
        {
            Format = DateTimePickerFormat.Custom;
            accepted = base.Value;
            ApplyFormat();
            Janus.Windows.GridEX.BoundItem.ShowNullAs(this, "Value", DateTime.MinValue);
            DataBindings.CollectionChanged += (s, e) =>
            {
                Binding binding = e.Element as Binding;
                if (e.Action == System.ComponentModel.CollectionChangeAction.Add && binding != null)
                {
                    binding.Parse += (s2, c) =>
                    {
                        if (isNullDate && c.Value is DateTime)
                        {
                            c.Value = DBNull.Value;
                        }
                    };
                }
            };
        }

        public new string CustomFormat
        {
            get { return customFormat; }
            set
            {
                customFormat = value;
                ApplyFormat();
            }
        }

        public DateFormat DateFormat
        {
            get { return dateFormat; }
            set
            {
                dateFormat = value;
                ApplyFormat();
            }
        }

        /// <summary>True shows the box blank; setting Value clears it.</summary>
        public bool IsNullDate
        {
            get { return isNullDate; }
            set
            {
                isNullDate = value;
                ApplyFormat();
            }
        }

        /// <summary>
        /// The date shown. DateTime.MinValue (what a binding to a null field gives) makes the box
        /// blank, and such a box writes null back; dates outside MinDate..MaxDate are brought inside.
        /// </summary>
        public new DateTime Value
        {
            get { return base.Value; }
            set
            {
                if (value == DateTime.MinValue)
                {
                    IsNullDate = true;
                    return;
                }
                DateTime date = value < MinDate ? MinDate : value > MaxDate ? MaxDate : value;
                setting = true;
                accepted = date;
                base.Value = date;
                setting = false;
                IsNullDate = false;
            }
        }

        /// <summary>The date as shown, blank for a null date.</summary>
        public override string Text
        {
            get { return isNullDate ? "" : base.Value.ToString(ShownFormat(), CultureInfo.CurrentCulture); }
            set { base.Text = value; }
        }

        public bool ReadOnly { get; set; }
        /// <summary>
        /// DropDownCalendar, TodayButtonText, UseCompatibleTextRendering, VisualStyle and
        /// VisualStyleManager are stored here and never read, so the box always shows the stock
        /// DateTimePicker calendar. The Janus CalendarCombo instead draws in the chosen visual
        /// style and shows a today button labelled with TodayButtonText.
        /// </summary>
        public DropDownCalendar DropDownCalendar { get; } = new DropDownCalendar();
        public string TodayButtonText { get; set; }
        public bool UseCompatibleTextRendering { get; set; }
        public VisualStyle VisualStyle { get; set; }
        public Janus.Windows.Common.VisualStyleManager VisualStyleManager { get; set; }

        protected override void OnValueChanged(EventArgs e)
        {
            if (!setting)
            {
                if (ReadOnly)
                {
                    setting = true;
                    base.Value = accepted;
                    setting = false;
                    return;
                }
                accepted = base.Value;
                if (isNullDate)
                {
                    IsNullDate = false;
                }
            }
            base.OnValueChanged(e);
        }

        private string ShownFormat()
        {
            return dateFormat == DateFormat.Custom && !string.IsNullOrEmpty(customFormat) ? customFormat : "dd/MM/yyyy";
        }

        private void ApplyFormat()
        {
            base.CustomFormat = isNullDate ? " " : ShownFormat();
        }
    }
}
