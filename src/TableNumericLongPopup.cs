using System.Linq;
using NationalInstruments.InstrumentFramework.Converters;
using NationalInstruments.Controls;
using NationalInstruments.Controls.Tables.View.Columns;
using NationalInstruments.Controls.Tables.View;

namespace NationalInstruments.InstrumentFramework.Controls
    {
    /// <summary>
    /// This is a popout preset to use with the <see cref="TableDataGridBehavior"/>.
    /// This text box will commit on keyboard_focus leave events from within the text box.
    /// </summary>
    public class TableNumericLongPopup : TableNumericPopup<long>
        {
        /// <param name="table">The calling table.</param>
        /// <param name="cell">The desired cell mode.</param>
        public TableNumericLongPopup(IScalableConfigurationTable table, ICell cell)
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
                return "NumericInt64ControlEditPopupStyle";
                }
            }

        /// <summary>
        /// Creates the child <see cref = "NumericTextBoxInt64"/> to edit the values
        /// </summary>
        protected override NumericTextBox<long> CreateNumericTextBoxChild()
            {
            // The base Edit casts the cell's value, maximum and minimum to long, so the cell must
            // supply longs.
            return new NumericTextBoxInt64();
            }
        }
    }
