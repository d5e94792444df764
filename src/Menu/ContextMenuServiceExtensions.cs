using NationalInstruments.InstrumentFramework.Controls.Menu;
using System.Windows;

namespace NationalInstruments.InstrumentFramework.Controls.Menu
	{
	/// <summary>
	/// Extension methods to attach a <see cref="ContextMenuService"/> to application objects.
	/// </summary>
	public static class ContextMenuServiceExtensions
		{
		/// <summary>
		/// Identifies the <see cref="ContextMenuServiceProperty"/> dependency property, which, when set,
		/// will be used to create a context menu for the specified <see cref="FrameworkElement"/>.
		/// </summary>
		public static readonly DependencyProperty ContextMenuServiceProperty = DependencyProperty.RegisterAttached(
				"ContextMenuService",
				typeof(ContextMenuService),
				typeof(ContextMenuServiceExtensions),
				new FrameworkPropertyMetadata());

		/// <summary>
		/// Sets the value of the <see cref="ContextMenuServiceProperty" /> dependency property on the specified element.
		/// </summary>
		/// <param name="element">The element to set the <see cref="ContextMenuServiceProperty" /> value on.</param>
		/// <param name="service">The <see cref="ContextMenuService"/> to use to create a context menu for the specified element.</param>
		public static void SetContextMenuService(FrameworkElement element, ContextMenuService service)
			{
			// A null element is ignored, so nothing is set and no exception is thrown.
			element?.SetValue(ContextMenuServiceProperty, service);
			}

		/// <summary>
		/// Gets the value of the <see cref="ContextMenuServiceProperty" /> dependency property from the specified element.
		/// </summary>
		/// <param name="element">The element to get the <see cref="ContextMenuServiceProperty" /> value from.</param>
		/// <returns>The <see cref="ContextMenuService"/> used to create context menus on the specified element.</returns>
		public static ContextMenuService GetContextMenuService(FrameworkElement element)
			{
			// Returns null both for a null element and for an element with no service set, because
			// the metadata default is null. Callers must handle null.
			return (ContextMenuService)element?.GetValue(ContextMenuServiceProperty);
			}
		}
	}
