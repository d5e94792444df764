// Stand-in for the maker's table model (NationalInstruments.Controls.Tables.Model): a plain
// interface that the table implements for each column.
using System;

namespace NationalInstruments.Controls.Tables.Model
{
    /// <summary>
    /// A column of a table.
    /// </summary>
    public interface IDataColumn
    {
        /// <summary>
        /// Gets the type of the values in the column.
        /// </summary>
        Type Type { get; }

        /// <summary>
        /// Gets whether the column shows live data.
        /// </summary>
        bool LiveDataColumn { get; }

        /// <summary>
        /// Gets whether the values of the column can only be read.
        /// </summary>
        bool IsReadOnly { get; }
    }
}
