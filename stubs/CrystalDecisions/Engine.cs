// Stand-in for SAP Crystal Reports for .NET, CrystalDecisions.CrystalReports.Engine (vendor assembly
// not available): a report keeps its data and parameter values; a parameter or section name that the
// report does not define is refused, as the engine refuses it (names match case-insensitively).
// Printing goes to the printer stand-in (one text file per copy).
using System;
using System.Collections.Generic;
using System.Data;
using CrystalDecisions.Shared;

namespace CrystalDecisions.CrystalReports.Engine
{
    public class ReportClass : IDisposable
    {
        private readonly List<string> parameterNames = new List<string>();
        private readonly Dictionary<string, object> parameterValues = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        /// <summary>A report that defines the given parameter fields and sections.</summary>
        protected ReportClass(string[] parameterFields, params string[] sections)
        {
            foreach (string name in parameterFields)
            {
                if (!parameterValues.ContainsKey(name))
                {
                    parameterNames.Add(name);
                    parameterValues.Add(name, null);
                }
            }
            DataDefinition = new DataDefinition(this);
            ReportDefinition = new ReportDefinition(sections);
            PrintOptions = new PrintOptions();
        }

        /// <summary>The report's name (its class name).</summary>
        public string Name
        {
            get { return GetType().Name; }
        }

        /// <summary>The parameter field names the report defines, in their order.</summary>
        public IList<string> ParameterNames
        {
            get { return parameterNames.AsReadOnly(); }
        }

        /// <summary>The table given to SetDataSource (a copy taken at that moment).</summary>
        public DataTable DataSource { get; private set; }

        public DataDefinition DataDefinition { get; private set; }

        public ReportDefinition ReportDefinition { get; private set; }

        public PrintOptions PrintOptions { get; private set; }

        public void SetDataSource(DataTable dataTable)
        {
            if (dataTable == null)
                throw new ArgumentNullException("dataTable");
            DataSource = dataTable.Copy();
        }

        public void SetParameterValue(string name, object val)
        {
            CheckParameter(name);
            parameterValues[name] = val;
        }

        /// <summary>The current value of a parameter field (null when not set).</summary>
        public object ParameterValue(string name)
        {
            CheckParameter(name);
            return parameterValues[name];
        }

        internal void CheckParameter(string name)
        {
            if (name == null || !parameterValues.ContainsKey(name))
                throw new ArgumentException("Invalid parameter field name: " + name + " (report " + Name + ").", "name");
        }

        /// <summary>
        /// Prints nCopies copies on the default printer (the stand-in printer): one file per copy.
        /// The page range is not used by the text rendering.
        /// </summary>
        public void PrintToPrinter(int nCopies, bool collated, int startPageN, int endPageN)
        {
            List<KeyValuePair<string, object>> values = new List<KeyValuePair<string, object>>();
            foreach (string name in parameterNames)
                values.Add(new KeyValuePair<string, object>(name, parameterValues[name]));
            for (int i = 0; i < nCopies; i++)
                global::Printer.TextPrinter.Print(global::Printer.TextPrinter.StandInName, Name, values, DataSource);
        }

        public void Close()
        {
        }

        public void Dispose()
        {
        }
    }

    public class DataDefinition
    {
        internal DataDefinition(ReportClass report)
        {
            ParameterFields = new ParameterFieldDefinitions(report);
        }

        public ParameterFieldDefinitions ParameterFields { get; private set; }
    }

    public class ParameterFieldDefinitions
    {
        private readonly ReportClass report;

        internal ParameterFieldDefinitions(ReportClass report)
        {
            this.report = report;
        }

        public ParameterFieldDefinition this[string name]
        {
            get
            {
                report.CheckParameter(name);
                return new ParameterFieldDefinition(report, name);
            }
        }
    }

    public class ParameterFieldDefinition
    {
        private readonly ReportClass report;
        private readonly string name;

        internal ParameterFieldDefinition(ReportClass report, string name)
        {
            this.report = report;
            this.name = name;
        }

        /// <summary>Sets the field's current value: the discrete value given (the last one if several).</summary>
        public void ApplyCurrentValues(ParameterValues values)
        {
            object value = null;
            foreach (ParameterValue v in values)
            {
                ParameterDiscreteValue discrete = v as ParameterDiscreteValue;
                if (discrete != null)
                    value = discrete.Value;
            }
            report.SetParameterValue(name, value);
        }
    }

    public class ReportDefinition
    {
        internal ReportDefinition(string[] sections)
        {
            Sections = new Sections(sections);
        }

        public Sections Sections { get; private set; }
    }

    public class Sections
    {
        private readonly Dictionary<string, Section> sections = new Dictionary<string, Section>(StringComparer.OrdinalIgnoreCase);

        internal Sections(string[] names)
        {
            foreach (string name in names)
                sections[name] = new Section();
        }

        public Section this[string name]
        {
            get
            {
                Section section;
                if (name == null || !sections.TryGetValue(name, out section))
                    throw new ArgumentException("Invalid section name: " + name + ".", "name");
                return section;
            }
        }
    }

    public class Section
    {
        public Section()
        {
            SectionFormat = new SectionFormat();
        }

        public SectionFormat SectionFormat { get; private set; }
    }

    public class SectionFormat
    {
        public bool EnableSuppress { get; set; }
    }

    public class PrintOptions
    {
        public PaperSize PaperSize { get; set; }
    }
}
