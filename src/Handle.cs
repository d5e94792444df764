using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using NationalInstruments.Controls;
using Cursor = System.Windows.Input.Cursor;

namespace NationalInstruments.InstrumentFramework.Controls
{
    /// <summary>
    /// Handle for the Graph control.
    /// </summary>
    [TemplatePart(Name = "PART_LayoutPanel", Type = typeof(Panel))]
    public class Handle : ButtonBase
    {
        /// <summary>
        /// Identifies the <see cref="Text"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(Handle),
                new UIPropertyMetadata(string.Empty));

        /// <summary>
        /// Identifies the <see cref="Fill"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty FillProperty =
            DependencyProperty.Register("Fill", typeof(Brush), typeof(Handle),
                new UIPropertyMetadata(Brushes.Black));

        /// <summary>
        /// Identifies the <see cref="Position"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty PositionProperty =
            DependencyProperty.Register("Position", typeof(double), typeof(Handle),
                new UIPropertyMetadata(0.0d, OnPositionChanged));

        /// <summary>
        /// This is written only through the key, in UpdateRelativePosition. Callers can read it but
        /// not set it.
        /// </summary>
        private static readonly DependencyPropertyKey RelativePositionKey =
            DependencyProperty.RegisterReadOnly("RelativePosition", typeof(double), typeof(Handle),
                new UIPropertyMetadata());
        private static readonly DependencyProperty RelativePositionProperty = RelativePositionKey.DependencyProperty;

        /// <summary>
        /// Identifies the <see cref="LockRangeEnds"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty LockRangeEndsProperty =
            DependencyProperty.Register("LockRangeEnds", typeof(bool), typeof(Handle),
                new UIPropertyMetadata(false));

        /// <summary>
        /// Identifies the <see cref="ArrowDirection"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ArrowDirectionProperty =
            DependencyProperty.Register("ArrowDirection", typeof(ArrowDirection), typeof(Handle),
                new UIPropertyMetadata(ArrowDirection.Left, OnArrowDirectionChanged));

        /// <summary>
        /// Identifies the <see cref="PositionMode"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty PositionModeProperty =
            DependencyProperty.Register("PositionMode", typeof(HandlePositionMode), typeof(Handle),
                new UIPropertyMetadata(HandlePositionMode.Percentage, OnPositionModeChanged));

        /// <summary>
        /// Identifies the <see cref="ReverseDirection"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ReverseDirectionProperty =
            DependencyProperty.Register("ReverseDirection", typeof(bool), typeof(Handle),
                new UIPropertyMetadata(false, OnReverseDirectionChanged));

        /// <summary>
        /// Identifies the <see cref="ValueText"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueTextProperty =
            DependencyProperty.Register("ValueText", typeof(string), typeof(Handle),
                new PropertyMetadata(null));

        /// <summary>
        /// This is set to true in StartMouseInteraction and back to false only when the panel loses
        /// mouse capture.
        /// </summary>
        private static readonly DependencyPropertyKey IsHandlePressedKey =
            DependencyProperty.RegisterReadOnly("IsHandlePressed", typeof(bool), typeof(Handle),
                new UIPropertyMetadata(false));
        private static readonly DependencyProperty IsHandlePressedProperty = IsHandlePressedKey.DependencyProperty;

        /// <summary>
        /// Identifies the <see cref="ValueTextVisibility"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueTextVisibilityProperty =
            DependencyProperty.Register("ValueTextVisibility", typeof(Visibility), typeof(Handle),
                new PropertyMetadata(Visibility.Collapsed));

        /// <summary>
        /// Identifies the <see cref="Offset"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty OffsetProperty =
            DependencyProperty.Register("Offset", typeof(double), typeof(Handle),
                new PropertyMetadata(0.0d, OnOffsetChanged));

        /// <summary>
        /// Identifies the <see cref="HandleTooltipTitle"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty HandleTooltipTitleProperty =
            DependencyProperty.Register("HandleTooltipTitle", typeof(string), typeof(Handle),
                new PropertyMetadata(null));

        /// <summary>
        /// Identifies the <see cref="OffScreen"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty OffScreenProperty =
            DependencyProperty.Register("OffScreen", typeof(HandleOffScreenVisibility), typeof(Handle),
                new PropertyMetadata(HandleOffScreenVisibility.On, OnOffScreenChanged));

        /// <summary>
        /// Identifies the <see cref="DragCursor"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DragCursorProperty =
            DependencyProperty.Register("DragCursor", typeof(Cursor), typeof(Handle),
                new PropertyMetadata(null));
        /// <summary>
        /// Identifies the <see cref="DivisionInformation"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DivisionInformationProperty =
            DependencyProperty.Register("DivisionInformation", typeof(IDivisionInformation), typeof(Handle),
                new PropertyMetadata(null, OnDivisionInformationChanged));

        /// <summary>
        /// Identifies the <see cref="IsOffScreenIndicatorPressed"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsOffScreenIndicatorPressedProperty =
            DependencyProperty.Register("IsOffScreenIndicatorPressed", typeof(bool), typeof(Handle),
                new UIPropertyMetadata(false, OnIsOffScreenIndicatorPressedChanged));
        /// <summary>
        /// Translations are measured from the control's centre, so half the width or height reaches
        /// an edge. For example, in Percentage mode with a width of 400, position 0.5 translates by
        /// 200 px, which is exactly at the edge and still counts as on screen.
        /// </summary>
        internal const double PercentAtEdgeOfScreen = 0.5;
        /// <summary>
        /// Mouse moves are coalesced. Each tick applies only the latest pointer position stored in
        /// the timer's Tag, so the position updates at most once per 20 ms window.
        /// </summary>
        private const int MovementWaitInMilliseconds = 20;
        /// <summary>
        /// This is read relative to the layout panel, which carries the render transform, so it
        /// moves with the handle. It is set only at press and is not advanced while dragging. Each
        /// tick therefore applies only the gap that remains between the grab point and the pointer.
        /// </summary>
        private Point previousMousePosition;
        /// <summary>
        /// This is read relative to the handle itself, which does not move. DidMouseMove compares
        /// against it to tell whether the pointer really moved since the press.
        /// </summary>
        private Point previousMousePositionRelativeToGrid;
        private IHandlePlacementStrategy placementHelper;
        private TranslateTransform translateTransform;
        private Panel layoutPanel;
        private DispatcherTimer movementTimer;
        /// <summary>
        /// PositionChangeStarted is raised on the first dispatched tick rather than on press, so a
        /// click without a drag never raises it.
        /// </summary>
        private bool notifyStartedEvent;
        /// <summary>
        /// Capture that starts from the off-screen indicator has no press point on the panel. When
        /// this flag is set, the first captured move supplies one.
        /// </summary>
        private bool updateMousePositionAfterOffscreenCapture;

        /// <summary>
        /// Instantiates a new instance of the <see cref="Handle"/> class.
        /// </summary>
        public Handle()
        {
            // The strategy must exist before UpdateRelativePosition, because that method reads the
            // strategy's range. With the defaults (Percentage, Left) the strategy is vertical by
            // percentage, so RelativePosition starts at (0 + 0 + 0.5) / 1 = 0.5.
            UpdatePlacementHelper();
            UpdateRelativePosition();
        }

        /// <summary>
        /// Occurs when the mouse button is double-clicked over the handle.
        /// </summary>
        public event EventHandler<MouseButtonEventArgs> DoubleClick;

        /// <summary>
        /// Occurs when the position changes.
        /// </summary>
        public event EventHandler<ValueChangedEventArgs<double>> PositionChanged;

        /// <summary>
        /// Occurs when the position change starts.
        /// </summary>
        public event EventHandler PositionChangeStarted;

        /// <summary>
        /// Occurs when the position changes is complete.
        /// </summary>
        public event EventHandler PositionChangeCompleted;

        /// <summary>
        /// Occurs when the handle's off screen visibility changes.
        /// </summary>
        public event EventHandler OffScreenChanged;

        /// <summary>
        /// Gets or sets the text displayed to the right of the color patch.
        /// </summary>
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        /// <summary>
        /// Gets or sets the <see cref="Brush"/> used to fill the handle.
        /// </summary>
        public Brush Fill
        {
            get { return (Brush)GetValue(FillProperty); }
            set { SetValue(FillProperty, value); }
        }

        /// <summary>
        /// Gets or sets the position of the handle.
        /// </summary>
        public double Position
        {
            get { return (double)GetValue(PositionProperty); }
            set { SetValue(PositionProperty, value); }
        }

        /// <summary>
        /// Gets the position of the handle on a range of 0 to 1,
        /// where 0 represents the minimum value of <see cref="Position"/>
        /// and 1 represents the maximum value of <see cref="Position"/>.
        /// The handle's <see cref="Position"/> can only be equal to 0 and
        /// 1 if <see cref="LockRangeEnds"/> is set to <b>true</b>.
        /// </summary>
        public double RelativePosition
        {
            get { return (double)GetValue(RelativePositionProperty); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the range ends are locked such that the
        /// minimum of the range is the leftmost edge and the maximum of the range is the
        /// rightmost edge. When true, the <see cref="Position"/> cannot exceed these
        /// limits.
        /// </summary>
        public bool LockRangeEnds
        {
            get { return (bool)GetValue(LockRangeEndsProperty); }
            set { SetValue(LockRangeEndsProperty, value); }
        }

        /// <summary>
        /// Gets or sets the direction in which the handle will point.
        /// </summary>
        public ArrowDirection ArrowDirection
        {
            get { return (ArrowDirection)GetValue(ArrowDirectionProperty); }
            set { SetValue(ArrowDirectionProperty, value); }
        }

        /// <summary>
        /// Gets or sets the method used to determine the position of the handle.
        /// </summary>
        public HandlePositionMode PositionMode
        {
            get { return (HandlePositionMode)GetValue(PositionModeProperty); }
            set { SetValue(PositionModeProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether positive <see cref="Position"/> values
        /// will result in the arrow pointing <see cref="ArrowDirection"/>.
        /// </summary>
        public bool ReverseDirection
        {
            get { return (bool)GetValue(ReverseDirectionProperty); }
            set { SetValue(ReverseDirectionProperty, value); }
        }

        /// <summary>
        /// Gets or sets the visibility of the handle's value text, which is located
        /// at the arrow tip of the handle and displays the handle's value when
        /// the handle is being moved.
        /// </summary>
        public Visibility ValueTextVisibility
        {
            get { return (Visibility)GetValue(ValueTextVisibilityProperty); }
            set { SetValue(ValueTextVisibilityProperty, value); }
        }

        /// <summary>
        /// Gets or sets the value text, which is located at the arrow tip of the handle
        /// and displays the handle's value when the handle is being moved.
        /// </summary>
        public string ValueText
        {
            get { return (string)GetValue(ValueTextProperty); }
            set { SetValue(ValueTextProperty, value); }
        }

        /// <summary>
        /// Gets or sets the division information that will be used to place the handle when
        /// <see cref="PositionMode"/> is set to <see cref="HandlePositionMode.Division"/>.
        /// </summary>
        public IDivisionInformation DivisionInformation
        {
            get { return (IDivisionInformation)GetValue(DivisionInformationProperty); }
            set { SetValue(DivisionInformationProperty, value); }
        }

        /// <summary>
        /// Gets or sets the title displayed on the handle's tooltip.
        /// </summary>
        public string HandleTooltipTitle
        {
            get { return (string)GetValue(HandleTooltipTitleProperty); }
            set { SetValue(HandleTooltipTitleProperty, value); }
        }

        /// <summary>
        /// Gets or sets the <see cref="HandleOffScreenVisibility"/> of the handle, which determines
        /// whether the handle is placed off screen and, if so, indicates on which edge of the screen
        /// handle is placed off. By default, the handle will not be placed off screen.
        /// </summary>
        public HandleOffScreenVisibility OffScreen
        {
            get { return (HandleOffScreenVisibility)GetValue(OffScreenProperty); }
            set { SetValue(OffScreenProperty, value); }
        }

        /// <summary>
        /// Gets or sets the distance between the logical position of the handle and the
        /// visible position of the handle. This allows the handle to render in a different
        /// location from the position it represents.
        /// </summary>
        public double Offset
        {
            get { return (double)GetValue(OffsetProperty); }
            set { SetValue(OffsetProperty, value); }
        }

        /// <summary>
        /// Gets or sets the <see cref="Cursor"/> that will be used when moving the handle.
        /// </summary>
        public Cursor DragCursor
        {
            get { return (Cursor)GetValue(DragCursorProperty); }
            set { SetValue(DragCursorProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the button used to drag the off screen indicator is pressed.
        /// </summary>
        public bool IsOffScreenIndicatorPressed
        {
            get { return (bool)GetValue(IsOffScreenIndicatorPressedProperty); }
            set { SetValue(IsOffScreenIndicatorPressedProperty, value); }
        }

        /// <summary>
        /// Gets a value indicating whether the handle was manually pressed (tested via clicking on the handle
        /// image or pressing the little arrow on the off-screen indicator)
        /// </summary>
        public bool IsHandlePressed
        {
            get { return (bool)GetValue(IsHandlePressedProperty); }
        }

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application
        /// code or internal processes (such as a rebuilding layout pass) call
        /// <see cref="M:System.Windows.Controls.Control.ApplyTemplate"/>. In other words, this method is
        /// invoked whenever the template is applied.
        /// </summary>
        public override void OnApplyTemplate()
        {
            // In the designer no handlers are attached, so the handle is not interactive there.
            if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
            {
                return;
            }

            // Detaching from the previous panel first means a re-applied template leaves no
            // handlers on the old panel. It also avoids a second SizeChanged subscription on this
            // control.
            if (layoutPanel != null)
            {
                layoutPanel.SizeChanged -= OnSizeChanged;
                SizeChanged -= OnSizeChanged;
                layoutPanel.MouseLeftButtonDown -= OnMouseLeftButtonDown;
                MouseDoubleClick -= OnMouseDoubleClick;
                layoutPanel.MouseUp -= OnMouseUp;
                layoutPanel.MouseMove -= OnMouseMove;
                layoutPanel.IsVisibleChanged -= OnVisibilityChanged;
                layoutPanel.LostMouseCapture -= OnLostMouseCapture;
            }

            // A fresh transform starts at zero. It gets its values on the next
            // UpdateTranslateTransform, for example when SizeChanged fires.
            translateTransform = new TranslateTransform();
            // Without a PART_LayoutPanel in the template, no mouse, size or visibility handlers
            // are attached, and the off-screen update returns early.
            layoutPanel = GetTemplateChild("PART_LayoutPanel") as Panel;
            if (layoutPanel != null)
            {
                layoutPanel.RenderTransform = translateTransform;
                layoutPanel.SizeChanged += OnSizeChanged;
                SizeChanged += OnSizeChanged;
                layoutPanel.MouseLeftButtonDown += OnMouseLeftButtonDown;
                MouseDoubleClick += OnMouseDoubleClick;
                layoutPanel.MouseUp += OnMouseUp;
                layoutPanel.MouseMove += OnMouseMove;
                layoutPanel.IsVisibleChanged += OnVisibilityChanged;
                layoutPanel.LostMouseCapture += OnLostMouseCapture;
            }
        }

        /// <summary>
        /// Updates the positional transform values that are used to arrange the multiple
        /// visual elements that compose the handle.
        /// </summary>
        public void UpdateTranslateTransform()
        {
            // Before a template is applied there is no transform. In that case only the off-screen
            // update runs, and it returns early.
            if (translateTransform != null)
            {
                translateTransform.X = placementHelper.TranslationX(Position, Offset);
                translateTransform.Y = placementHelper.TranslationY(Position, Offset);
            }

            // This runs after the translation is set, because the off-screen test reads the new X
            // and Y values.
            UpdateOffScreenVisibility();
        }

        /// <summary>
        /// Raises the <see cref="ButtonBase.Click"/> event 
        /// and sets <see cref="ButtonBase.IsPressed"/> to false.
        /// </summary>
        /// <param name="e">Arguments associated with the event.</param>
        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            IsPressed = false;

            base.OnMouseLeftButtonUp(e);
        }

        private static void OnIsOffScreenIndicatorPressedChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var handle = (Handle)dependencyObject;
            // Only a change to true starts capture. The change back to false comes from
            // OnLostMouseCapture. The flag is set before capture so the first captured move resets
            // the grab point.
            if (handle.IsOffScreenIndicatorPressed)
            {
                handle.updateMousePositionAfterOffscreenCapture = true;
                handle.layoutPanel.CaptureMouse();
            }
        }

        private static void OnOffScreenChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var handle = (Handle)dependencyObject;
            if (handle != null)
            {
                // WPF calls this only when the value actually differs, so repeated identical
                // results from UpdateOffScreenVisibility raise no event.
                handle.OffScreenChanged?.Invoke(handle, new EventArgs());
            }
        }

        /// <summary>
        /// Direction, mode and reverse changes swap the strategy, then place the transform and
        /// RelativePosition by the new one.
        /// </summary>
        private static void OnArrowDirectionChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var handle = (Handle)dependencyObject;
            handle.UpdatePlacementHelper();
            handle.UpdateTranslateTransform();
            handle.UpdateRelativePosition();
        }

        private static void OnPositionModeChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var handle = (Handle)dependencyObject;
            handle.UpdatePlacementHelper();
            handle.UpdateTranslateTransform();
            handle.UpdateRelativePosition();
        }

        private static void OnReverseDirectionChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var handle = (Handle)dependencyObject;
            handle.UpdatePlacementHelper();
            handle.UpdateTranslateTransform();
            handle.UpdateRelativePosition();
        }

        private static void OnPositionChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            var handle = (Handle)o;
            // RelativePosition and the transform are updated before the event is raised, so
            // handlers see both in their new state.
            handle.UpdateRelativePosition();
            handle.UpdateTranslateTransform();
            handle.PositionChanged?.Invoke(
                handle, 
                new ValueChangedEventArgs<double>((double)e.OldValue, handle.Position, PropertyChangeSource.Thumb));
        }

        private static void OnOffsetChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            var handle = (Handle)o;
            handle.UpdateTranslateTransform();
            handle.UpdateRelativePosition();
        }

        private static void OnDivisionInformationChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            var handle = (Handle)o;
            handle.UpdatePlacementHelper();
            handle.UpdateTranslateTransform();
            handle.UpdateRelativePosition();
        }

        private void StartMouseInteraction(RoutedEventArgs e)
        {
            // This is cleared again only when the panel loses mouse capture.
            SetValue(IsHandlePressedKey, true);

            if (movementTimer == null)
            {
                movementTimer = CreateMovementTimer();
            }
            // The timer is reused across presses. Removing the handler before adding it keeps
            // exactly one Tick subscription, however many presses occur.
            movementTimer.Tick -= OnMouseMoveDispatch;
            movementTimer.Tick += OnMouseMoveDispatch;

            // Only an on-screen handle captures here. An off-screen handle captures through
            // IsOffScreenIndicatorPressed instead.
            if (OffScreen == HandleOffScreenVisibility.On)
            {
                layoutPanel.CaptureMouse();
            }
            notifyStartedEvent = true;
            // Marking the press handled stops it from bubbling to the parent chart.
            e.Handled = true;
        }

        private DispatcherTimer CreateMovementTimer()
        {
            // The timer runs on this control's Dispatcher at Input priority, so ticks are
            // processed alongside pointer input.
            return new DispatcherTimer(DispatcherPriority.Input, Dispatcher)
            {
                Interval = TimeSpan.FromMilliseconds(MovementWaitInMilliseconds)
            };
        }

        private void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Click is raised on every panel press, including the second press of a double-click.
            OnClick();

            var fe = (FrameworkElement)sender;
            if (e.ClickCount > 1)
            {
                // Relinquish mouse capture during double-click so that DoubleClick event will be delivered
                fe.ReleaseMouseCapture();
                return;
            }

            // Grab points are recorded only for an on-screen handle. The off-screen path sets them
            // on its first move instead.
            if (OffScreen == HandleOffScreenVisibility.On)
            {
                previousMousePosition = e.GetPosition(fe);
                previousMousePositionRelativeToGrid = e.GetPosition(this);
            }

            StartMouseInteraction(e);
        }

        private void UpdateOffScreenVisibility()
        {
            if (layoutPanel == null || translateTransform == null)
            {
                return;
            }

            var offScreenVisibility = HandleOffScreenVisibility.On;
            double opacity = 1;
            // Left and Right arrows use the vertical strategies, so only Y decides the edge. Up
            // and Down use X. For example, with a height of 300, a translation Y of -160 exceeds
            // 150, which gives OffTop and opacity 0.
            if (ArrowDirection == ArrowDirection.Right || ArrowDirection == ArrowDirection.Left)
            {
                var translationY = translateTransform.Y;
                if (Math.Abs(translationY) > ActualHeight / 2)
                {
                    offScreenVisibility = translationY < 0 ? HandleOffScreenVisibility.OffTop : HandleOffScreenVisibility.OffBottom;
                    opacity = 0;
                }
            }
            else
            {
                var translationX = translateTransform.X;
                if (Math.Abs(translationX) > ActualWidth / 2)
                {
                    offScreenVisibility = translationX < 0 ? HandleOffScreenVisibility.OffLeft : HandleOffScreenVisibility.OffRight;
                    opacity = 0;
                }
            }
            OffScreen = offScreenVisibility;
            // The panel is hidden with opacity rather than Visibility. This keeps it in layout and
            // does not trigger IsVisibleChanged.
            layoutPanel.Opacity = opacity;
        }

        private void UpdateRelativePosition()
        {
            // For example, in Division mode with 10 divisions the range is -5 to 5, so a position
            // of 2 with offset 0 gives (2 + 5) / 10 = 0.7. In Pixel mode before layout, the size
            // is 0, so the range is 0 and the result is NaN or infinity.
            SetValue(RelativePositionKey, (Position + Offset - placementHelper.MinimumOnScreenPosition) / (placementHelper.MaximumOnScreenPosition - placementHelper.MinimumOnScreenPosition));
        }

        private void OnMouseDoubleClick(object sender, MouseButtonEventArgs mouseButtonEventArgs)
        {
            // If the mouse is over the handle, fire the double-click event
            if (layoutPanel != null && layoutPanel.IsHitTestVisible)
            {
                DoubleClick?.Invoke(sender, mouseButtonEventArgs);
            }
        }

        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            var fe = (FrameworkElement)sender;
            // Moves count only while the panel holds capture, that is, during a drag.
            if (!fe.IsMouseCaptured)
            {
                return;
            }

            if (updateMousePositionAfterOffscreenCapture)
            {
                // Using the panel centre as the grab point pulls the handle's centre under the
                // pointer.
                previousMousePosition = new Point(layoutPanel.ActualWidth / 2, layoutPanel.ActualHeight / 2);
                previousMousePositionRelativeToGrid = e.GetPosition(this);
                updateMousePositionAfterOffscreenCapture = false;
            }

            // The comparison is with the position at press, so a pointer resting exactly at the
            // press point is ignored.
            if (!DidMouseMove(e))
            {
                return;
            }

            if (movementTimer == null)
            {
                movementTimer = CreateMovementTimer();
            }
            // A newer move overwrites the pending position. The timer is started only if it is
            // idle.
            movementTimer.Tag = e.GetPosition(fe);
            if (!movementTimer.IsEnabled)
            {
                movementTimer.Start();
            }
        }

        private bool DidMouseMove(MouseEventArgs e)
        {
            Point currentPositionRelativeToGrid = e.GetPosition(this);
            var delta = previousMousePositionRelativeToGrid - currentPositionRelativeToGrid;
            if (delta.X == 0 && delta.Y == 0)
            {
                return false;
            }
            return true;
        }

        private void OnMouseMoveDispatch(object sender, EventArgs e)
        {
            // The timer acts as a one-shot. The next mouse move restarts it.
            movementTimer.Stop();

            // A tick that arrives after release or lost capture does nothing.
            if (!layoutPanel.IsMouseCaptured)
            {
                return;
            }

            if (notifyStartedEvent)
            {
                // If no DragCursor is set, the current cursor is kept.
                Cursor = DragCursor ?? Cursor;
                PositionChangeStarted?.Invoke(this, e);
                notifyStartedEvent = false;
            }

            var currentMousePosition = (Point)movementTimer.Tag;
            // The delta is previous minus current, so dragging 10 px right gives X = -10. For
            // example, with a horizontal percentage strategy and a width of 400, the delta is
            // -0.025, and subtracting it raises Position by 0.025.
            var mouseChange = previousMousePosition - currentMousePosition;

            Position -= placementHelper.GetPositionDelta(mouseChange);

            // Each assignment to Position runs OnPositionChanged whenever the value changes, so a
            // clamped tick can raise PositionChanged up to three times.
            if (LockRangeEnds)
            {
                Position = Math.Min(placementHelper.MaximumOnScreenPosition, Position);
                Position = Math.Max(placementHelper.MinimumOnScreenPosition, Position);
            }
        }

        private void OnVisibilityChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            UpdateTranslateTransform();
        }

        private void OnMouseUp(object sender, MouseEventArgs e)
        {
            var fe = (FrameworkElement)sender;
            if (!fe.IsMouseCaptured)
            {
                return;
            }

            // Stopping the timer and removing its handler means no pending tick applies a move
            // after release.
            movementTimer.Stop();
            movementTimer.Tick -= OnMouseMoveDispatch;

            fe.ReleaseMouseCapture();

            // A press and release at the same point raises no completion event.
            if (DidMouseMove(e))
            {
                PositionChangeCompleted?.Invoke(this, e);
                // The cursor is cleared only when the drag set it from DragCursor.
                if (DragCursor != null)
                {
                    Cursor = null;
                }
            }

            e.Handled = true;
        }

        private void OnLostMouseCapture(object sender, MouseEventArgs e)
        {
            // Capture can end through release, a double-click or another element. In every case
            // the pressed states are cleared. Setting the indicator flag to false does not
            // recapture, because its callback acts only on true.
            SetValue(IsHandlePressedKey, false);

            IsOffScreenIndicatorPressed = false;
            base.OnLostMouseCapture(e);
        }

        private void OnSizeChanged(object sender, EventArgs e)
        {
            UpdateTranslateTransform();
        }

        /// <summary>
        /// Up and Down arrows select horizontal strategies, and all other arrows select vertical
        /// ones. Division mode with no DivisionInformation matches no branch and keeps the current
        /// strategy. Because the default mode is Percentage, a strategy always exists after
        /// construction.
        /// </summary>
        private void UpdatePlacementHelper()
        {
            if (PositionMode == HandlePositionMode.Pixel)
            {
                if (ArrowDirection == ArrowDirection.Down || ArrowDirection == ArrowDirection.Up)
                {
                    placementHelper = new HorizontalHandlePixelPlacement(this, ReverseDirection);
                }
                else
                {
                    placementHelper = new VerticalHandlePixelPlacement(this, ReverseDirection);
                }
            }
            else if (PositionMode == HandlePositionMode.Division && DivisionInformation != null)
            {
                if (ArrowDirection == ArrowDirection.Down || ArrowDirection == ArrowDirection.Up)
                {
                    placementHelper = new HorizontalHandleDivisionPlacement(this, DivisionInformation, ReverseDirection);
                }
                else
                {
                    placementHelper = new VerticalHandleDivisionPlacement(this, DivisionInformation, ReverseDirection);
                }
            }
            else if (PositionMode == HandlePositionMode.Percentage)
            {
                if (ArrowDirection == ArrowDirection.Down || ArrowDirection == ArrowDirection.Up)
                {
                    placementHelper = new HorizontalHandlePercentagePlacement(this, ReverseDirection);
                }
                else
                {
                    placementHelper = new VerticalHandlePercentagePlacement(this, ReverseDirection);
                }
            }
        }
    }
}
