using System.Windows;

namespace NationalInstruments.InstrumentFramework.Controls
{
    /// <summary>
    /// Represents the standard ResourceDictionary for instrument panels.
    /// </summary>
    public partial class InstrumentPanelsResources : ResourceDictionary
    {
        /// <include file="InstrumentFramework/InstrumentFrameworkControls/DocComments.xml" path="docs/members[@name='InstrumentPanelsResources']/InstrumentPanelsResources/*" />
        public InstrumentPanelsResources()
        {
            // Loads the styles and templates declared in the XAML half of this partial class;
            // without this call the dictionary stays empty.
            InitializeComponent();
        }

        /// <include file="InstrumentFramework/InstrumentFrameworkControls/DocComments.xml" path="docs/members[@name='InstrumentPanelsResources']/Instance/*" />
        public static InstrumentPanelsResources Instance { get; } = new InstrumentPanelsResources();
    }
}
