/*
 * Supplies PlotsToSearch filters whose IncludeCollapsedPlots is true, so searches also reach
 * collapsed plots. Any hands back one shared instance that passes every plot through unchanged,
 * while CreateInclude builds a filter limited to given plot indices.
 */
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.Controls;
using NationalInstruments.Controls.Primitives;

namespace NationalInstruments.InstrumentFramework.Controls
{
    /// <summary>
    /// Creates <see cref="PlotsToSearch"/> that include <see cref="PlotsToSearch.IncludeCollapsedPlots"/>.
    /// </summary>
    public static class PlotsToSearchIncludingCollapsed
    {
        /// <summary>
        /// Gets the PlotsToSearch instance that selects visible and collapsed plots with the first visible PlotXY Key.
        /// </summary>
        public static PlotsToSearch Any => AnyWithCollapsedImplementation.Instance;

        /// <include file='DocumentationHeaders.xml' path='/doc/docs[@name = "CreateInclude(IEnumerable(Int32))"]/*' />
        public static PlotsToSearch CreateInclude(IEnumerable<int> plotIndices)
        {
            Verifier.VerifyArgumentIsNotNull(plotIndices, nameof(plotIndices));
            return new IncludeWithCollapsedImplementation(plotIndices);
        }

        private sealed class AnyWithCollapsedImplementation : PlotsToSearch
        {
            /// <summary>
            /// One shared instance serves every caller of Any, since the class holds no state.
            /// </summary>
            public static readonly AnyWithCollapsedImplementation Instance = new AnyWithCollapsedImplementation();

            public override bool IncludeCollapsedPlots => true;

            public override string Name => "AnyWithCollapsed";

            protected override IEnumerable<IPlotObserver> FilterCore(IEnumerable<IPlotObserver> plots)
            {
                return plots;
            }
        }

        private sealed class IncludeWithCollapsedImplementation : PlotsToSearch
        {
            private readonly HashSet<int> _plotIndices;

            public IncludeWithCollapsedImplementation(IEnumerable<int> plotIndices)
            {
                // The indices are copied into a set once, so later changes to the caller's
                // sequence have no effect and duplicates collapse.
                _plotIndices = new HashSet<int>(plotIndices);
            }

            public override bool IncludeCollapsedPlots => true;

            public override string Name => "IncludeWithCollapsed";

            protected override IEnumerable<IPlotObserver> FilterCore(IEnumerable<IPlotObserver> plots)
            {
                // Each plot must implement IPlot for the cast; for example, indices {0, 2, 2}
                // become {0, 2}, and plots with Index 0, 1, 2 yield those with 0 and 2, in input
                // order and only as the result is enumerated.
                return plots.Where(plot => _plotIndices.Contains(((IPlot)plot).Index));
            }
        }
    }
}
