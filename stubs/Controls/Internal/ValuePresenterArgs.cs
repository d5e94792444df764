// Stand-in for the maker's description of where a value is shown
// (NationalInstruments.Controls.Internal): a plain stand-in with no members.
namespace NationalInstruments.Controls.Internal
{
    /// <summary>
    /// Describes where a formatted value is shown.
    /// </summary>
    public class ValuePresenterArgs
    {
    }
}
