// Stand-in for the maker's numeric cell editors (NationalInstruments.Controls.Tables.View.Columns):
// NumericTextBox is a working replacement that shows its value and parses what is typed into it;
// NumericUnitDescription only keeps the units it is given.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace NationalInstruments.Controls.Tables.View.Columns
{
    /// <summary>
    /// A text box that edits a number. The typed text becomes <see cref="Value"/>, kept within
    /// <see cref="Minimum"/> and <see cref="Maximum"/>, when the box loses keyboard focus, on Enter
    /// or Tab, and on a click outside the box; text that does not parse leaves the value as it was.
    /// </summary>
    /// <typeparam name="T">The type of the number.</typeparam>
    public class NumericTextBox<T> : TextBox
    {
        private T _value;
        private string _shownText;

        /// <summary>
        /// Gets or sets whether the text is selected when the box gets keyboard focus.
        /// </summary>
        public bool SelectOnFocus { get; set; }

        /// <summary>
        /// Gets or sets the formatter that shows the value; null shows it in the general format.
        /// </summary>
        public GeneralValueFormatter ValueFormatter { get; set; }

        /// <summary>
        /// Gets or sets the number. Setting it shows it in the box.
        /// </summary>
        public T Value
        {
            get
            {
                return _value;
            }

            set
            {
                _value = value;
                _shownText = ValueFormatter != null
                    ? ValueFormatter.FormatValue(value)
                    : Convert.ToString(value, CultureInfo.CurrentCulture);
                Text = _shownText;
            }
        }

        /// <summary>
        /// Gets or sets the largest number the box accepts.
        /// </summary>
        public T Maximum { get; set; }

        /// <summary>
        /// Gets or sets the smallest number the box accepts.
        /// </summary>
        public T Minimum { get; set; }

        /// <inheritdoc />
        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);
            if (SelectOnFocus)
            {
                SelectAll();
            }
        }

        /// <inheritdoc />
        protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            Commit();
            base.OnLostKeyboardFocus(e);
        }

        /// <inheritdoc />
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Enter || e.Key == Key.Tab)
            {
                Commit();
            }

            base.OnPreviewKeyDown(e);
        }

        /// <inheritdoc />
        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            // While the box holds the mouse capture, a click outside it ends the edit.
            Point position = e.GetPosition(this);
            if (position.X < 0 || position.Y < 0 || position.X > ActualWidth || position.Y > ActualHeight)
            {
                Commit();
            }

            base.OnPreviewMouseDown(e);
        }

        private void Commit()
        {
            if (Text == _shownText)
            {
                return;
            }

            T typed;
            try
            {
                typed = (T)Convert.ChangeType(Text, typeof(T), CultureInfo.CurrentCulture);
            }
            catch (FormatException)
            {
                return;
            }
            catch (OverflowException)
            {
                return;
            }

            Comparer<T> comparer = Comparer<T>.Default;
            if (comparer.Compare(typed, Maximum) > 0)
            {
                typed = Maximum;
            }
            else if (comparer.Compare(typed, Minimum) < 0)
            {
                typed = Minimum;
            }

            Value = typed;
        }
    }

    /// <summary>
    /// A text box that edits a double.
    /// </summary>
    public class NumericTextBoxDouble : NumericTextBox<double>
    {
    }

    /// <summary>
    /// A text box that edits a long.
    /// </summary>
    public class NumericTextBoxInt64 : NumericTextBox<long>
    {
    }

    /// <summary>
    /// Keeps the units shown beside a numeric control.
    /// </summary>
    public static class NumericUnitDescription
    {
        /// <summary>
        /// Identifies the Annotation attached property.
        /// </summary>
        public static readonly DependencyProperty AnnotationProperty =
            DependencyProperty.RegisterAttached("Annotation", typeof(string), typeof(NumericUnitDescription));

        /// <summary>
        /// Sets the units shown beside a numeric control.
        /// </summary>
        /// <param name="element">The control.</param>
        /// <param name="annotation">The units.</param>
        public static void SetAnnotation(DependencyObject element, string annotation)
        {
            element.SetValue(AnnotationProperty, annotation);
        }
    }
}
