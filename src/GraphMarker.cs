using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using NationalInstruments.Controls;

namespace NationalInstruments.InstrumentFramework.Controls
{
    /// <summary>
    /// Cursor containing extra information.
    /// </summary>
    public sealed class GraphMarker : NationalInstruments.Controls.Cursor
    {
        #region Dependency Property

        /// <summary>
        /// The dependency property.
        /// </summary>
        public static readonly DependencyProperty PositionProperty = DependencyProperty.Register(
            "Position",
            typeof(Point),
            typeof(GraphMarker),
            new PropertyMetadata(new Point(0, 0), OnPositionChanged));

        /// <summary>
        /// Gets or sets the position.
        /// </summary>
        public Point Position
        {
            get
            {
                return (Point)GetValue(PositionProperty);
            }

            set
            {
                SetValue(PositionProperty, value);
            }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="GraphMarker"/> class.
        /// </summary>
        /// <param name="graphMarkerViewModel">The graph marker view model.</param>
        public GraphMarker(IGraphMarkerViewModel graphMarkerViewModel)
        {
            // The view model is both DataContext and kept in a field, because mouse capture calls
            // it directly.
            DataContext = GraphMarkerViewModel = graphMarkerViewModel;

            // Only ZIndex follows the view model; Position is set from code or bound elsewhere.
            SetBinding(ZIndexProperty, BindingUtility.CreateBinding("ZIndex", BindingMode.OneWay));

            // Handlers are attached on Loaded and removed on Unloaded, so a marker left out of the
            // tree does not keep reacting to drag events.
            Loaded += new RoutedEventHandler(OnGraphMarkerLoaded);
            Unloaded += new RoutedEventHandler(OnGraphMarkerUnloaded);
        }
        #endregion Constructor

        #region Public Properties
        private IGraphMarkerViewModel GraphMarkerViewModel
        {
            get;
        }

        private bool IsUnderUserControl
        {
            get;
            set;
        }
        #endregion

        #region Dependent Property Methods
        /// <summary>
        /// Called when the cursor position has changed.
        /// </summary>
        /// <param name="d">dependency object.</param>
        /// <param name="e">dependency property changed args.</param>
        public static void OnPositionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((GraphMarker)d).UpdateValueFromPosition();
        }

        /// <summary>
        /// Updates the value of the cursor based on the current position.
        /// </summary>
        public void UpdateValueFromPosition()
        {
            // Position feeds the cursor while the user is not dragging; during a drag the cursor
            // feeds Position instead.
            UpdateValue(Position);
        }

        /// <summary>
        /// Updates the value of the cursor based on the given position
        /// </summary>
        /// <param name="newValue">The new point.</param>
        public void UpdateValue(Point newValue)
        {
            // Skipping this while dragging stops a write back from Position from fighting the
            // mouse and looping through OnPositionChanged.
            if (IsUnderUserControl)
            {
                return;
            }

            // NaN on either axis becomes 0, so the marker is placed at zero rather than given an
            // undefined position.
            double[] data = { double.IsNaN(newValue.X) ? 0 : newValue.X, double.IsNaN(newValue.Y) ? 0 : newValue.Y };
            SetDataPosition(data);
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Called when the window this is contained in has been loaded.
        /// This will attach handlers to this.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        public void OnGraphMarkerLoaded(object sender, RoutedEventArgs e)
        {
            // Detaching first keeps a second Loaded, as when a parent is re-shown, from adding
            // duplicate handlers.
            DetachHandlers();
            AttachHandlers();

            e.Handled = true;
        }

        /// <summary>
        /// Called when the window this is contained in has been unloaded.
        /// This will remove handlers from this.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        public void OnGraphMarkerUnloaded(object sender, RoutedEventArgs e)
        {
            DetachHandlers();

            e.Handled = true;
        }
        #endregion Event Handlers

        #region Private Methods

        /// <summary>
        /// Converting the position value from any type to double.
        /// </summary>
        /// <param name="value"> Value that needs to be convert.</param>
        /// <returns>Converted value.</returns>
        private static double ConvertPositionValue(object value)
        {
            // Only double and DateTime are read; a DateTime becomes its seconds since midnight, so
            // 01:02:03 gives 3723 and the date is lost. Other types give 0, and a null value
            // throws.
            System.Type type = value.GetType();
            if (type == typeof(double))
            {
                return (double)value;
            }
            else if (type == typeof(System.DateTime))
            {
                return ((System.DateTime)(value)).TimeOfDay.TotalSeconds;
            }

            return 0;
        }

        /// <summary>
        /// Attaches event handlers for the cursor.
        /// </summary>
        private void AttachHandlers()
        {
            PositionChanged += this.OnPositionChanged;
            GotMouseCapture += new MouseEventHandler(OnGotMouseCapture);
            LostMouseCapture += new MouseEventHandler(OnLostMouseCapture);
        }

        /// <summary>
        /// Detaches event handlers from the cursor.
        /// </summary>
        private void DetachHandlers()
        {
            PositionChanged -= this.OnPositionChanged;
            // A new delegate with the same target and method still matches the one added, so this
            // removes it.
            GotMouseCapture -= new MouseEventHandler(OnGotMouseCapture);
            LostMouseCapture -= new MouseEventHandler(OnLostMouseCapture);
        }

        /// <summary>
        /// Called when the position has changed on the graph marker.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void OnPositionChanged(object sender, System.EventArgs e)
        {
            // Only user drags write back to Position; changes made by code already came from
            // Position.
            if (!IsUnderUserControl)
            {
                return;
            }

            // Assumes Value has at least two entries, X then Y.
            Position = new Point(ConvertPositionValue(Value[0]), ConvertPositionValue(Value[1]));
        }

        /// <summary>
        /// Called when the cursor gets mouse capture.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.  This will be the GraphRulerDragger.
        /// </param>
        /// <param name="e">Event data for the event.</param>
        private void OnGotMouseCapture(object sender, MouseEventArgs e)
        {
            IsUnderUserControl = true;
            // Snapping to data is on only while the user drags, and is turned off again when
            // capture is lost.
            SnapToData = true;
            // Grabbing a marker makes it the active marker in the view model.
            GraphMarkerViewModel.SetAsActiveMarker();
            e.Handled = true;
        }

        /// <summary>
        /// Called when the control loses mouse capture.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.  This will be the GraphRulerDragger.
        /// </param>
        /// <param name="e">Event data for the event.</param>
        private void OnLostMouseCapture(object sender, MouseEventArgs e)
        {
            IsUnderUserControl = false;
            SnapToData = false;
            e.Handled = true;
        }
        #endregion
    }
}
