// Stand-in for Developer Express XtraReports (vendor assembly not available): the XtraReport base holds
// a data source and named parameters, and prints to a named printer through the printer stand-in
// (one text file per print).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using DevExpress.XtraReports.Parameters;

namespace DevExpress.XtraReports.Parameters
{
    public class Parameter
    {
        public string Name { get; set; }

        public object Value { get; set; }
    }

    public class ParameterCollection : Collection<Parameter>
    {
        /// <summary>The parameter of that name, or null.</summary>
        public Parameter this[string name]
        {
            get
            {
                foreach (Parameter p in this)
                {
                    if (string.Equals(p.Name, name, StringComparison.Ordinal))
                        return p;
                }
                return null;
            }
        }
    }
}

namespace DevExpress.XtraReports.UI
{
    public class XtraReport : Component
    {
        public XtraReport()
        {
            Parameters = new ParameterCollection();
        }

        public string Name { get; set; }

        public string DisplayName { get; set; }

        /// <summary>The data printed as the report's rows (a DataTable).</summary>
        public object DataSource { get; set; }

        public ParameterCollection Parameters { get; private set; }

        /// <summary>Prints one copy on the named printer.</summary>
        public void Print(string printerName)
        {
            List<KeyValuePair<string, object>> values = new List<KeyValuePair<string, object>>();
            foreach (Parameter p in Parameters)
                values.Add(new KeyValuePair<string, object>(p.Name, p.Value));
            string title = string.IsNullOrEmpty(Name) ? GetType().Name : Name;
            if (!string.IsNullOrEmpty(DisplayName))
                title += " - " + DisplayName;
            global::Printer.TextPrinter.Print(printerName, title, values, DataSource as DataTable);
        }
    }
}
