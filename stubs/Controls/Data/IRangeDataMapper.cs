// Stand-in for the maker's axis data mapper (NationalInstruments.Controls.Data): an interface
// that the graph engine implements for each axis.
using System.Collections.Generic;
using NationalInstruments.DataInfrastructure;

namespace NationalInstruments.Controls.Data
{
    /// <summary>
    /// Maps between the values of an axis and positions along it.
    /// </summary>
    /// <typeparam name="TData">The type of the axis values.</typeparam>
    public interface IRangeDataMapper<TData>
    {
        /// <summary>
        /// Maps positions along the axis, as fractions from 0 to 1, back to axis values.
        /// </summary>
        /// <param name="values">The positions.</param>
        /// <param name="unit">The unit of the positions.</param>
        /// <returns>The axis values.</returns>
        IList<TData> InverseMap(Buffer<double> values, Unit unit);
    }
}
