using System;
using System.Windows;
using System.Windows.Input;
using NationalInstruments.Controls;
using NationalInstruments.Controls.Primitives;
using NationalInstruments.Controls.Tables.View.Columns;
using NationalInstruments.Controls.Tables.View;
using NationalInstruments.InstrumentFramework.Converters;
using NationalInstruments.Controls.Tables.Model;
using System.Windows.Threading;
using NationalInstruments.Core;

namespace NationalInstruments.InstrumentFramework.Controls
    {
    /// <summary>
    /// This is a popout preset to use with the <see cref="TableDataGridBehavior"/>.
    /// This text box will commit on keyboard_focus leave events from within the text box.
    /// </summary>
    public abstract class TableNumericPopup<T> : CellPopup
        {
        private NumericTextBox<T> _textBox;
        private bool _shouldCommit = true;

        /// <param name="table">The calling table.</param>
        /// <param name="cell">The desired cell mode.</param>
        protected TableNumericPopup(IScalableConfigurationTable table, ICell cell)
            : base(table, cell)
            {
            // Merged here so that the ControlStyleKey lookup in Edit can resolve. The path must
            // name the assembly that contains the XAML.
            Resources.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri("/NationalInstruments.InstrumentFramework.Controls;component/TableDataGridResources.xaml", UriKind.Relative) });
            }

        /// <summary>
        /// The style key used to apply custom theme properties.
        /// </summary>
        protected abstract string ControlStyleKey { get; }

        /// <summary>
        /// Invokes the cell popup.
        /// </summary>
        public override void Edit()
            {
            // A new text box is built on every Edit call, replacing the previous child.
            _textBox = CreateNumericTextBoxChild();	
            _textBox.Style = Resources[ControlStyleKey] as Style;

            IsOpen = true;

            _textBox.SelectOnFocus = true;
            // The cell value must implement ITableDataNumericValue, or this cast throws
            // InvalidCastException.
            var value = (ITableDataNumericValue)Cell.Value;
            _textBox.ValueFormatter = value.TableDataValueFormatter;
            _textBox.Value = (T)value.TableDataNumericValue;
            _textBox.Maximum = (T)value.TableDataNumericMaximumValue;
            _textBox.Minimum = (T)value.TableDataNumericMinimumValue;
            NumericUnitDescription.SetAnnotation(_textBox, value.FormattedUnits);

            // Capturing the mouse lets a click outside the box still reach the MouseDown handler,
            // which commits and closes.
            PlatformMouse.Capture(_textBox, true);
            
            // Sized to the cell so that the editor covers it exactly.
            _textBox.Height = Cell.Bounds.Height;
            _textBox.Width = Cell.Bounds.Width;

            Child = _textBox;
            SetPositionOverCell(0);
            _textBox.Focus();
            MonitorKeyAndMouseEvents();
            MonitorClosedEvent();
            }

        /// <summary>
        /// Creates the child <see cref="NumericTextBox{T}"/> to edit the values
        /// </summary>
        protected abstract NumericTextBox<T> CreateNumericTextBoxChild();

        private void CommitTextBox()
            {
            // attempts to move focus off the text box
            // Moving focus off the box makes it commit the typed text to Value, which the Closed
            // handler reads.
            _textBox.MoveFocus(new TraversalRequest(FocusNavigationDirection.Up));
            }

        private void MonitorKeyAndMouseEvents()
            {
            KeyDown += (_, args) =>
                {
                if ((args.Key == Key.Enter) || (args.Key == Key.Tab))
                    {
                    // Enter and Tab both commit. ClosedKey records which of the two keys closed
                    // the popup.
                    _shouldCommit = true;
                    IsOpen = false;
                    ClosedKey = args.Key;
                    }
                else if (args.Key == Key.Escape)
                    {
                    // Escape closes without writing to the cell.
                    _shouldCommit = false;
                    IsOpen = false;
                    }
                };
            // Capture is taken again after each mouse up, deferred to Input priority, so that a
            // later click outside the box is still seen by MouseDown.
            _textBox.MouseUp += (_sender, args) => Dispatcher.BeginInvoke(DispatcherPriority.Input, new System.Threading.ThreadStart(() => {
                PlatformMouse.Capture(_textBox, true);
            }));
            _textBox.MouseDown += (sender, args) =>
                {
                Point relative = args.GetPosition(_textBox);
                // The position is relative to the box, so any point outside 0..ActualWidth or
                // 0..ActualHeight is a click off the editor.
                if (relative.X < 0 || relative.Y < 0 ||
                relative.X > _textBox.ActualWidth || relative.Y > _textBox.ActualHeight)
                    {
                    // Capture is released before the focus move and the close.
                    PlatformMouse.ReleaseMouseCapture(_textBox);
                    CommitTextBox();
                    IsOpen = false;
                    }
                };
            }

        private void MonitorClosedEvent()
            {
            Closed += (sender, args) =>
                {
                // _shouldCommit starts true, so every close except Escape writes the value back.
                if (_shouldCommit)
                        {
                        try
                            {
                            // The new number keeps the maximum, minimum, formatter and units of the
                            // value it replaces.
                            Cell.Value = new TableDataSimpleNumericValue((ITableDataNumericValue)Cell.Value) { TableDataNumericValue = _textBox.Value };
                            }
                        catch (FormatException)
                            {
                            // Invalid value, resets back to the original value
                            }
                        }

                // Capture is released on every close, whether or not the value was committed.
                PlatformMouse.Capture(null, true);
                };
            }
        }
    }
