using System;
using System.Collections.Generic;
using NationalInstruments.Controls;
using NationalInstruments.Controls.Data;
using NationalInstruments.DataInfrastructure;

namespace NationalInstruments.InstrumentFramework.Controls
{
    /// <summary>
    /// A major and minor division mode with divisions linear and uniformly spaced across the entire range.
    /// All divisions and the endpoints of the axis have these guaranteed values:
    /// positive zero, negative zero, the minimum and maximum of the range.
    /// </summary>
    public sealed class GraticuleRangeDivisionsMode : RangeDivisionsMode
    {
        // the number of major divisions
        private readonly double _divisions;

        /// <summary>
        /// Initializes <see cref="GraticuleRangeDivisionsMode"/>.
        /// </summary>
        /// <param name="divisions">Determines the number of major divisions of the axis going from end to end. This amount is not inclusive of the minor divisions, nor the endpoints.</param>
        public GraticuleRangeDivisionsMode(double divisions)
        {
            // Stored as a double. A fractional count shifts where the divisions fall; see
            // GetDivisionsPositions.
            _divisions = divisions;
        }

        /// <summary>
        /// Returns the major divisions.
        /// </summary>
        /// <typeparam name="TData">The type of the data.</typeparam>
        /// <param name="dataMapper">The data mapper.</param>
        /// <returns>A list of major divisions.</returns>
        protected override IList<TData> GetDivisionsCore<TData>(IRangeDataMapper<TData> dataMapper, int divisionsEstimate)
        {
            // Positions are fractions of the axis, from 0 to 1, and exclude the endpoints.
            var divisions = GetDivisionsPositions();
            // Maps those fractions back to data values on the axis, which keeps the spacing
            // uniform on whatever scale the mapper uses.
            return dataMapper.InverseMap(divisions, Unit.None);
        }

        /// <summary>
        /// Returns the minor divisions.
        /// </summary>
        /// <typeparam name="TData">The type of the data.</typeparam>
        /// <param name="dataMapper">The data mapper.</param>
        /// <param name="dependentDivisions">The major divisions.</param>
        /// <returns>A list of minor divisions.</returns>
        protected override IList<TData> GetSubdivisionsCore<TData>(IRangeDataMapper<TData> dataMapper, IList<TData> dependentDivisions)
        {
            // Only the major divisions follow the graticule rule. Minor divisions use the
            // automatic mode between them.
            return RangeDivisionsMode.Auto.GetSubdivisions(dataMapper, dependentDivisions);
        }

        // Creates divisions depending on the major divisions amount.
        // The divisions are +-0 and the spread out the rest evenly.
        // In slide-show style:
        // number of divisions is even:
        // seperate in halves until you get the double(, 3, 5, 7, ... divisions) or double+1( , 4, 6, 8, ... divisions) number of divisions.
        // We want to have +-0 and the max and the min of the range, so we will minus 2 from the division number if it has it.
        // number of divisions is odd:
        // seperate in halves until you get the even number closest to divisions+2. This guarantees that +-0 are in the range.
        // The entire range would have the max and min guaranteeed, and divisions between.
        private Buffer<double> GetDivisionsPositions()
        {
            // Worked values. For 10 divisions: intDivisions is 10 and the first increment is 0, so
            // there are 9 divisions, 0.1 through 0.9, with 0.5 at index 4. For 9 divisions:
            // intDivisions is 8, the first increment is 1/18, and there are 9 divisions, 1/18 +
            // i/9, with 0.5 at i = 4. In each case the center of the axis is a division.
            var intDivisions = (int)Math.Floor(_divisions);
            // Rounds down to an even count so that there is an odd number of positions, one of
            // which is the center.
            intDivisions -= intDivisions % 2;
            var numDivisions = intDivisions + 1;
            // A nonzero remainder spreads the leftover fraction equally over both ends. Example:
            // 7.5 divisions gives 1.5 / 15 = 0.1 at the first division.
            var firstIncrement = (_divisions - intDivisions) / (2 * _divisions);
            // Whole even counts would put the first and last positions on the axis endpoints.
            // Those two are dropped, and the positions start one step in.
            if (firstIncrement == 0)
            {
                numDivisions -= 2;
                firstIncrement = 1 / _divisions;
            }

            WritableBuffer<double> writableDivisions = BufferPool.Default.GetWritableBuffer<double>(numDivisions, Unit.None);
            // Assumes the pooled buffer exposes an array indexer. Value throws if it does not.
            var arrayIndexer = writableDivisions.TryGetArrayIndexer().Value;
            for (int i = 0; i < numDivisions; i++)
            {
                // Every position is one 1/_divisions step from the previous one.
                var division = firstIncrement + i / _divisions;
                arrayIndexer[i] = division;
            }

            // The buffer becomes read-only before being handed to InverseMap.
            return writableDivisions.MakeReadable();
        }
    }
}
