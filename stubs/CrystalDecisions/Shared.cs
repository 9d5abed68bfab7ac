// Stand-in for SAP Crystal Reports for .NET, CrystalDecisions.Shared (vendor assembly not available):
// the parameter value classes and the paper size enum that the project uses.
using System.Collections.ObjectModel;

namespace CrystalDecisions.Shared
{
    public enum PaperSize
    {
        DefaultPaperSize = 0
    }

    public class ParameterValue
    {
    }

    public class ParameterDiscreteValue : ParameterValue
    {
        public object Value { get; set; }
    }

    public class ParameterValues : Collection<ParameterValue>
    {
    }
}
