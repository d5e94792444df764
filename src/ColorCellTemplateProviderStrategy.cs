/*
 * Supplies the template keys for color cells in a scalable configuration table through the cell
 * template provider strategy, naming a fixed resource key for the indicator template.
 */
using System;
using NationalInstruments.Controls.Tables.View;

namespace NationalInstruments.InstrumentFramework.Controls
{
    /// <summary>
    /// Provides the cell templates for color cells.
    /// </summary>
    public class ColorCellTemplateProviderStrategy : ICellTemplateProviderStrategy
    {
        /// <inheritdoc />
        public string LiveValueTemplateKey
        {
            get { throw new NotImplementedException(); }
        }

        /// <inheritdoc />
        public string IndicatorTemplateKey => "ColorIndicator";

        /// <inheritdoc />
        public string ControlTemplateKey
        {
            get { throw new NotImplementedException(); }
        }

        /// <inheritdoc />
        public ICellPopup CreateCellPopup(IScalableConfigurationTable table, ICell cell)
        {
            throw new NotImplementedException();
        }
    }
}
