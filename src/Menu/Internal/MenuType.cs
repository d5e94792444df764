namespace NationalInstruments.InstrumentFramework.Controls.Menu.Internal
{
    /// <summary>
    /// The kind of a <see cref="MenuItem"/>.
    /// </summary>
    internal enum MenuType
    {
    }
}
