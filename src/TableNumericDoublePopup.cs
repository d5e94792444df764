using System.Windows;
using NationalInstruments.Controls;
using NationalInstruments.Controls.Tables.View.Columns;
using NationalInstruments.Controls.Tables.View;
using NationalInstruments.InstrumentFramework.Converters;

namespace NationalInstruments.InstrumentFramework.Controls
    {
    /// <summary>
    /// This is a popout preset to use with the <see cref="TableDataGridBehavior"/>.
    /// This text box will commit on keyboard_focus leave events from within the text box.
    /// </summary>
    public class TableNumericDoublePopup : TableNumericPopup<double>
        {
        /// <param name="table">The calling table.</param>
        /// <param name="cell">The desired cell mode.</param>
        public TableNumericDoublePopup(IScalableConfigurationTable table, ICell cell)
            : base(table,cell)
            {
            }

		/// <summary>
        /// The style key used to apply custom theme properties.
        /// </summary>
        protected override string ControlStyleKey
            {
            get
                {
                // This must match a Style in the dictionary merged by the base constructor.
                // Otherwise the text box is given a null style.
                return "NumericDoubleControlEditPopupStyle";
                }
            }

        /// <summary>
        /// Creates the child <see cref = "NumericTextBoxDouble"/> to edit the values
        /// </summary>
        protected override NumericTextBox<double> CreateNumericTextBoxChild()
            {
            // The base Edit casts the cell's value, maximum and minimum to double, so the cell
            // must supply doubles.
            return new NumericTextBoxDouble();
            }
        }
    }
