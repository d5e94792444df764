using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace NationalInstruments.InstrumentFramework.Controls
{
  /// <summary>
  /// Allows the associated window to close when Escape key is pressed.
  /// </summary>
  public class EscapableWindowBehavior : Behavior<Window>
  {
    /// <summary>
    /// Called when after the behavior is attached to the <see cref="P:System.Windows.Interactivity.Behavior`1.AssociatedObject"/>.
    /// </summary>
    protected override void OnAttached()
    {
      // Subscribes to bubbling KeyDown, so a child control that marks Escape handled, such as an
      // open combo box, keeps the window open.
      AssociatedObject.KeyDown += HandleKeyDown;
    }
    
    /// <summary>
    /// Called when the behavior is being detached from its <see cref="P:System.Windows.Interactivity.Behavior`1.AssociatedObject"/>, but before it has actually occurred.
    /// </summary>
    protected override void OnDetaching()
    {
      // Unhooking on detach stops the behavior from holding the window through the handler.
      AssociatedObject.KeyDown -= HandleKeyDown;
    }

    private void HandleKeyDown(Object sender, KeyEventArgs e)
    {
      if(e.Key == Key.Escape)
      {
        // Close still raises Closing, so a handler there can cancel.
        AssociatedObject.Close();
      }
    }
  }
}
