// Stand-in for the maker's fundamental controls (NationalInstruments.Controls.Fundamental): the
// visuals of the item picker.
namespace NationalInstruments.Controls.Fundamental
{
    /// <summary>
    /// The looks of an item picker.
    /// </summary>
    public enum ItemPickerVisual
    {
        /// <summary>
        /// A horizontal selector between left and right arrows.
        /// </summary>
        Horizontal,

        /// <summary>
        /// A horizontal selector between minus and plus buttons.
        /// </summary>
        HorizontalWithPlusMinus,

        /// <summary>
        /// A horizontal selector between square buttons, for volts per division.
        /// </summary>
        HorizontalWithSquareVoltsPerDiv,

        /// <summary>
        /// A horizontal selector between square buttons, for time per division.
        /// </summary>
        HorizontalWithSquareTimePerDiv,

        /// <summary>
        /// A vertical selector between up and down arrows.
        /// </summary>
        Vertical,
    }
}
