// Stand-in for the Janus Common assembly (vendor assembly not available): the visual style manager and
// colour schemes, kept as plain stored values.
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;

namespace Janus.Windows.Common
{
    public enum VisualStyle
    {
        Office2007,
        Office2010
    }

    public class JanusColorScheme
    {
        public Color HighlightTextColor { get; set; }
        public string Name { get; set; }
        public Color Office2007CustomColor { get; set; }
        public VisualStyle VisualStyle { get; set; }
    }

    public class JanusColorSchemeCollection : Collection<JanusColorScheme>
    {
        public new int Add(JanusColorScheme scheme)
        {
            base.Add(scheme);
            return Count - 1;
        }
    }

    public class VisualStyleManager : Component
    {
        public VisualStyleManager()
        {
        }

        public VisualStyleManager(IContainer container)
        {
            container?.Add(this);
        }

        public JanusColorSchemeCollection ColorSchemes { get; } = new JanusColorSchemeCollection();
        public string DefaultColorScheme { get; set; } = "";
    }
}
