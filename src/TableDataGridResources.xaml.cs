using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using NationalInstruments.Controls;

namespace NationalInstruments.InstrumentFramework.Controls
    {
    /// <summary>
    /// Partial class to ResourceDictionary
    /// </summary>
    public partial class TableDataGridResources : ResourceDictionary
        {
        /// <summary>
        ///  Initializes a new instance of the <see cref="TableDataGridResources"/> class
        /// </summary>
        public TableDataGridResources()
            {
            // Loads the entries declared in the companion XAML. Skipping it leaves this dictionary
            // without them.
            InitializeComponent();
            }
        }
    }
