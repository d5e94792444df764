using System.Collections.Generic;
using System.Windows;
using NationalInstruments.Core;

namespace NationalInstruments.InstrumentFramework.Controls.Menu
	{
	/// <summary>
	/// A service to allow the application to create menu items on a per-control basis.
	/// This service should generally be paired with 
	/// <see cref="AggregateContextMenuServiceBehavior"/> and 
	/// <see cref="ContextMenuPopulator"/>.
	/// </summary>
	public class ContextMenuService
		{
		/// <summary>
		/// Creates an instance of the <see cref="ContextMenuService"/> class.
		/// </summary>
		/// <param name="getContextMenu">Callback method to generate the context menus.</param>
		public ContextMenuService(
			System.Func<CreateContextMenuRoutedEventArgs, IEnumerable<IMenuItem>> getContextMenu)
			{
			// The callback is stored as given with no null check. A null callback fails only when
			// it is invoked.
			GetContextMenu = getContextMenu;
			}

		/// <summary>
		/// Callback method to generate the context menus.
		/// </summary>
		public System.Func<CreateContextMenuRoutedEventArgs, IEnumerable<IMenuItem>> GetContextMenu { get; }
		}
	}
