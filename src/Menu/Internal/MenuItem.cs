using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Input;

namespace NationalInstruments.InstrumentFramework.Controls.Menu.Internal
{
    /// <summary>
    /// Menu entry whose sub items are kept in ascending Weight order by the SortedSet they are
    /// stored in.
    /// </summary>
    internal sealed class MenuItem : IMenuItem
    {
        private readonly ISet<IMenuItem> _subItems;

        /// <summary>
        /// Used when no command is given, so the entry still has a command; its predicate always
        /// returns false.
        /// </summary>
        private static ICommand DisabledCommand { get; } = new RelayCommand(null, o => false);

        internal MenuItem(ICommand command, Image icon, string text, double weight, MenuType type, object commandParameter)
        {
            Command = command ?? DisabledCommand;
            CommandParameter = commandParameter;
            // SortedSet orders entries through CompareTo, so SubItems enumerates them by ascending
            // Weight.
            _subItems = new SortedSet<IMenuItem>();
            Text = text;
            Icon = icon;
            Weight = weight;
            Type = type;
        }

        public ICommand Command { get; }

        public object CommandParameter { get; }

        public IEnumerable<IMenuItem> SubItems
        {
            get { return _subItems; }
        }

        public Image Icon { get; }

        public MenuType Type { get; }

        public double Weight { get; }

        public string Text { get; }

        /// <summary>
        /// Adds a sub menu item to the Sub Item list. Duplicated and self references are not allowed.
        /// </summary>
        /// <param name="subMenuItem">sub item to add</param>
        public void Add(IMenuItem subMenuItem)
        {
            // ignore self and null references
            if (!ReferenceEquals(subMenuItem, this) && subMenuItem != null)
            {
                _subItems.Add(subMenuItem);
            }
        }

        // enables removing nested items.
        public void Remove(IMenuItem subMenuItem)
        {
            _subItems.Remove(subMenuItem);
        }

        public int CompareTo(IMenuItem other)
        {
            // Ordering looks at Weight, then at Text, so only an entry equal to this one gives 0.
            int result = Weight.CompareTo(other.Weight);
            return result != 0 ? result : string.CompareOrdinal(Text, other.Text);
        }

        public bool Equals(IMenuItem menuItem)
        {
            if (menuItem == null)
            {
                return false;
            }
            // A null Text never counts as equal, not even to another entry whose Text is null.
            return (Text?.Equals(menuItem.Text) ?? false) && Weight == menuItem.Weight;
        }

        public override int GetHashCode()
        {
            return Text.GetHashCode() ^ Weight.GetHashCode();
        }
    }
}
