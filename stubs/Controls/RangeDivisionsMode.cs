// Stand-in for the maker's axis division modes (NationalInstruments.Controls). The Auto mode is a
// plain stand-in for the engine's automatic divisions: it places no divisions.
using System.Collections.Generic;
using NationalInstruments.Controls.Data;

namespace NationalInstruments.Controls
{
    /// <summary>
    /// Decides where the major and minor divisions of an axis fall.
    /// </summary>
    public abstract class RangeDivisionsMode
    {
        /// <summary>
        /// Gets the mode that places divisions automatically.
        /// </summary>
        public static RangeDivisionsMode Auto { get; } = new AutoRangeDivisionsMode();

        /// <summary>
        /// Gets the minor divisions between the given major divisions.
        /// </summary>
        /// <typeparam name="TData">The type of the axis values.</typeparam>
        /// <param name="dataMapper">Maps between axis values and positions.</param>
        /// <param name="dependentDivisions">The major divisions.</param>
        /// <returns>The minor divisions.</returns>
        public IList<TData> GetSubdivisions<TData>(IRangeDataMapper<TData> dataMapper, IList<TData> dependentDivisions)
        {
            return GetSubdivisionsCore(dataMapper, dependentDivisions);
        }

        /// <summary>
        /// Gets the major divisions.
        /// </summary>
        protected abstract IList<TData> GetDivisionsCore<TData>(IRangeDataMapper<TData> dataMapper, int divisionsEstimate);

        /// <summary>
        /// Gets the minor divisions between the given major divisions.
        /// </summary>
        protected abstract IList<TData> GetSubdivisionsCore<TData>(IRangeDataMapper<TData> dataMapper, IList<TData> dependentDivisions);

        private sealed class AutoRangeDivisionsMode : RangeDivisionsMode
        {
            protected override IList<TData> GetDivisionsCore<TData>(IRangeDataMapper<TData> dataMapper, int divisionsEstimate)
            {
                return new List<TData>();
            }

            protected override IList<TData> GetSubdivisionsCore<TData>(IRangeDataMapper<TData> dataMapper, IList<TData> dependentDivisions)
            {
                return new List<TData>();
            }
        }
    }
}
