using NationalInstruments.Controls;
using NationalInstruments.InstrumentFramework.Controls.Handles.Internal;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace NationalInstruments.InstrumentFramework.Controls.Handles
{
    /// <summary>
    /// The Handle control represents a handle that you can use to interact with a Range control or a ProgressBar.
    /// </summary>
    [TemplatePart(Name = "PART_LayoutPanel", Type = typeof(Panel))]
    public class Handle : ButtonBase
    {
        /// <summary>
        /// Positions are centred on zero, so half the track lies on each side. In pixel mode on a
        /// 400 px wide horizontal track, the on-screen range is -200 to 200.
        /// </summary>
        internal const double PercentAtEdgeOfScreen = 0.5;
        /// <summary>
        /// Mouse moves that arrive within this interval are merged into one position update that
        /// uses the latest point.
        /// </summary>
        private const int MovementWaitInMilliseconds = 20;

        /// <summary>
        /// The Text dependency property.
        /// </summary>
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(Handle), new UIPropertyMetadata(string.Empty));

        /// <summary>
        /// The Fill dependency property.
        /// </summary>
        public static readonly DependencyProperty FillProperty =
            DependencyProperty.Register("Fill", typeof(Brush), typeof(Handle), new UIPropertyMetadata(Brushes.Black));

        /// <summary>
        /// The Position dependency property.
        /// </summary>
        public static readonly DependencyProperty PositionProperty =
            DependencyProperty.Register("Position", typeof(double), typeof(Handle), new UIPropertyMetadata(0.0, OnPositionChanged));

        /// <summary>
        /// The LockRangeEnds dependency property.
        /// </summary>
        public static readonly DependencyProperty LockRangeEndsProperty =
            DependencyProperty.Register("LockRangeEnds", typeof(bool), typeof(Handle), new UIPropertyMetadata(false));

        /// <summary>
        /// The ArrowDirection dependency property.
        /// </summary>
        public static readonly DependencyProperty ArrowDirectionProperty =
            DependencyProperty.Register("ArrowDirection", typeof(ArrowDirection), typeof(Handle), new UIPropertyMetadata(ArrowDirection.Up, OnArrowDirectionChanged));

        /// <summary>
        /// The PositionMode dependency property.
        /// </summary>
        public static readonly DependencyProperty PositionModeProperty =
            DependencyProperty.Register("PositionMode", typeof(PositionMode), typeof(Handle), new UIPropertyMetadata(PositionMode.Percentage, OnPositionModeChanged));

        /// <summary>
        /// The ReverseDirection dependency property.
        /// </summary>
        public static readonly DependencyProperty ReverseDirectionProperty =
            DependencyProperty.Register("ReverseDirection", typeof(bool), typeof(Handle), new UIPropertyMetadata(false, OnReverseDirectionChanged));

        /// <summary>
        /// Written only through this key, in UpdateRelativePosition.
        /// </summary>
        private static readonly DependencyPropertyKey _relativePositionKey =
            DependencyProperty.RegisterReadOnly("RelativePosition", typeof(double), typeof(Handle), new UIPropertyMetadata());

        private static readonly DependencyProperty _relativePositionProperty = Handle._relativePositionKey.DependencyProperty;

        /// <summary>
        /// The ValueText dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueTextProperty =
            DependencyProperty.Register("ValueText", typeof(string), typeof(Handle), new PropertyMetadata(null));

        /// <summary>
        /// The ValueTextVisibility dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueTextVisibilityProperty =
            DependencyProperty.Register("ValueTextVisibility", typeof(Visibility), typeof(Handle), new PropertyMetadata(Visibility.Collapsed));

        /// <summary>
        /// The Offset dependency property.
        /// </summary>
        public static readonly DependencyProperty OffsetProperty =
            DependencyProperty.Register("Offset", typeof(double), typeof(Handle), new PropertyMetadata(0.0, OnOffsetChanged));

        /// <summary>
        /// The HandleTooltipTitle dependency property.
        /// </summary>
        public static readonly DependencyProperty HandleTooltipTitleProperty =
            DependencyProperty.Register("HandleTooltipTitle", typeof(string), typeof(Handle), new PropertyMetadata(null));

        /// <summary>
        /// The OffScreen dependency property.
        /// </summary>
        public static readonly DependencyProperty OffScreenProperty =
            DependencyProperty.Register("OffScreen", typeof(OffScreenVisibility), typeof(Handle), new PropertyMetadata(OffScreenVisibility.On, OnOffScreenChanged));

        /// <summary>
        /// The DragCursor dependency property.
        /// </summary>
        public static readonly DependencyProperty DragCursorProperty =
            DependencyProperty.Register("DragCursor", typeof(Cursor), typeof(Handle), new PropertyMetadata((Cursor)null));

        /// <summary>
        /// The DivisionInformation dependency property.
        /// </summary>
        public static readonly DependencyProperty DivisionInformationProperty =
            DependencyProperty.Register("DivisionInformation", typeof(IDivisionInformation), typeof(Handle), new PropertyMetadata(null, OnDivisionInformationChanged));

        /// <summary>
        /// The IsOffScreenIndicatorPressed dependency property.
        /// </summary>
        public static readonly DependencyProperty IsOffScreenIndicatorPressedProperty =
          DependencyProperty.Register("IsOffScreenIndicatorPressed", typeof(bool), typeof(Handle), new UIPropertyMetadata(false, OnIsOffScreenIndicatorPressedChanged));

        /// <summary>
        /// Set when a press starts a mouse interaction and cleared when mouse capture is lost.
        /// </summary>
        private static readonly DependencyPropertyKey _isHandlePressedKey =
            DependencyProperty.RegisterReadOnly("IsHandlePressed", typeof(bool), typeof(Handle), new UIPropertyMetadata(false));

        private static readonly DependencyProperty _isHandlePressedProperty = Handle._isHandlePressedKey.DependencyProperty;

        /// <summary>
        /// Grab point in layout panel coordinates. The panel moves with the handle, so the mouse
        /// drifts from this point only by the movement not yet applied, and each tick applies just
        /// that increment.
        /// </summary>
        private Point _previousMousePosition;

        /// <summary>
        /// Mouse position relative to the handle itself at press. It is used only to tell whether
        /// the mouse really moved.
        /// </summary>
        private Point _previousMousePositionRelativeToGrid;

        private IPlacementStrategy? _placementHelper;

        private TranslateTransform? _translateTransform;

        private Panel? _layoutPanel;

        private DispatcherTimer? _movementTimer;

        /// <summary>
        /// Set on press so that PositionChangeStarted fires on the first drag tick rather than on
        /// the press.
        /// </summary>
        private bool _notifyStartedEvent;

        /// <summary>
        /// A drag that starts from the off-screen indicator has no grab point, so the next move
        /// seeds one.
        /// </summary>
        private bool _updateMousePositionAfterOffscreenCapture;

        /// <summary>
        /// Initializes a new instance of the <see cref="Handle" /> class.
        /// </summary>
        public Handle()
        {
            // The strategy must exist before UpdateRelativePosition reads its bounds. With default
            // values it is the vertical percentage strategy.
            UpdatePlacementHelper();
            UpdateRelativePosition();
        }

        /// <summary>
        /// Occurs when the mouse button is double clicked over the handle.
        /// </summary>
        public event EventHandler<MouseButtonEventArgs>? DoubleClick;

        /// <summary>
        /// Occurs when the value of the Position of the handle changes.
        /// </summary>
        public event EventHandler<ValueChangedEventArgs<double>>? PositionChanged;

        /// <summary>
        /// Occurs when the handle is clicked on or dragged; this indicates that the handle is about to move.
        /// </summary>
        public event EventHandler? PositionChangeStarted;

        /// <summary>
        /// Occurs when the mouse button is released because the handle was clicked on or dragged, this indicates that the position change is complete.
        /// </summary>
        public event EventHandler? PositionChangeCompleted;

        /// <summary>
        /// Occurs when the handle changes the OffScreen visibility state.
        /// </summary>
        public event EventHandler? OffScreenChanged;

        /// <summary>
        /// Gets or sets the text of the handle.
        /// </summary>
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        /// <summary>
        /// Gets or sets the fill of the handle.
        /// </summary>
        public Brush Fill
        {
            get { return (Brush)GetValue(FillProperty); }
            set { SetValue(FillProperty, value); }
        }

        /// <summary>
        /// Gets or sets the position of the handle. For available values, see the PositionMode property. The default value is 0.
        /// </summary>
        public double Position
        {
            get { return (double)GetValue(PositionProperty); }
            set { SetValue(PositionProperty, value); }
        }

        public double RelativePosition
        {
            get { return (double)this.GetValue(_relativePositionProperty); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the Position of the handle remains relative to the start and end points, even if the variable bound to the Position of the handle changes its range.
        /// </summary>
        public bool LockRangeEnds
        {
            get { return (bool)GetValue(LockRangeEndsProperty); }
            set { SetValue(LockRangeEndsProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating the direction of the handle on a Range control.
        /// </summary>
        public ArrowDirection ArrowDirection
        {
            get { return (ArrowDirection)GetValue(ArrowDirectionProperty); }
            set { SetValue(ArrowDirectionProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the Position of the handle is specified in pixels, a fraction of the range, or a division number. Useful for defining a handle position using other additional properties.
        /// .. list-table::
        ///     :header-rows: 1
        ///     :align: left
        ///
        ///     * - Value
        ///       - Description
        ///     * - Percentage
        ///       - Position is specified as a percentage.
        ///     * - Pixel
        ///       - Position is specified in pixels from -0.5 up to 0.5.
        ///     * - Division
        ///       - Position index is specified in units of divisions.
        /// </summary>
        public PositionMode PositionMode
        {
            get { return (PositionMode)GetValue(PositionModeProperty); }
            set { SetValue(PositionModeProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the Position of the handle increases in the opposite direction.
        /// </summary>
        public bool ReverseDirection
        {
            get { return (bool)GetValue(ReverseDirectionProperty); }
            set { SetValue(ReverseDirectionProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating the visibility of the ValueText string shown under the Text string.
        /// </summary>
        public Visibility ValueTextVisibility
        {
            get { return (Visibility)GetValue(ValueTextVisibilityProperty); }
            set { SetValue(ValueTextVisibilityProperty, value); }
        }

        /// <summary>
        /// Gets or sets the text string displayed under the Text string.
        /// </summary>
        public string ValueText
        {
            get { return (string)GetValue(ValueTextProperty); }
            set { SetValue(ValueTextProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating the division information for the handle. The value is required when the PositionMode is division.
        /// </summary>
        public IDivisionInformation DivisionInformation
        {
            get { return (IDivisionInformation)GetValue(DivisionInformationProperty); }
            set { SetValue(DivisionInformationProperty, value); }
        }

        /// <summary>
        /// Gets or sets the text string for the tooltip of the handle. This is an option for a range control.
        /// </summary>
        public string HandleTooltipTitle
        {
            get { return (string)GetValue(HandleTooltipTitleProperty); }
            set { SetValue(HandleTooltipTitleProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating where to display an off-screen indicator along with the side to which a handle can move off screen.
        /// .. list-table::
        ///     :header-rows: 1
        ///     :align: left
        ///
        ///     * - Value
        ///       - Description
        ///     * - Left
        ///       - Left outside of screen.
        ///     * - Right
        ///       - Right outside of screen.
        ///     * - Up
        ///       - Up outside of screen.
        ///     * - Down
        ///       - Down outside of screen.
        ///     * - On
        ///       - The off-screen indicator is on as long as the handle in on the screen.
        ///     * - Off
        ///       - The off-screen indicator is off.
        /// </summary>
        public OffScreenVisibility OffScreen
        {
            get { return (OffScreenVisibility)GetValue(OffScreenProperty); }
            set { SetValue(OffScreenProperty, value); }
        }

        /// <summary>
        /// Gets or sets the offset, in pixels, of the position off the screen for the handle.
        /// </summary>
        public double Offset
        {
            get { return (double)GetValue(OffsetProperty); }
            set { SetValue(OffsetProperty, value); }
        }

        /// <summary>
        /// Gets or sets the cursor to display when the handle is clicked on.
        /// </summary>
        public Cursor DragCursor
        {
            get { return (Cursor)GetValue(DragCursorProperty); }
            set { SetValue(DragCursorProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the off-screen indicator is pressed.
        /// </summary>
        public bool IsOffScreenIndicatorPressed
        {
            get { return (bool)GetValue(IsOffScreenIndicatorPressedProperty); }
            set { SetValue(IsOffScreenIndicatorPressedProperty, value); }
        }

        /// <summary>
        /// Gets a value indicating whether the handle is pressed.
        /// </summary>
        public bool IsHandlePressed
        {
            get { return (bool)GetValue(_isHandlePressedProperty); }
        }

        /// <inheritdoc><godoc-components-dp declaringtype="DependencyObject"/></inheritdoc>
        public override void OnApplyTemplate()
        {
            // In the designer no template events are wired and no transform is created.
            if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
            {
                return;
            }

            // Unhook from the previous template so that applying a template again does not
            // subscribe twice. Handlers on the handle itself are removed here as well.
            if (_layoutPanel != null)
            {
                _layoutPanel.SizeChanged -= OnSizeChanged;
                SizeChanged -= OnSizeChanged;
                _layoutPanel.MouseLeftButtonDown -= OnMouseLeftButtonDown;
                MouseDoubleClick -= OnMouseDoubleClick;
                _layoutPanel.MouseUp -= OnMouseUp;
                _layoutPanel.MouseMove -= OnMouseMove;
                _layoutPanel.IsVisibleChanged -= OnVisibilityChanged;
                _layoutPanel.LostMouseCapture -= OnLostMouseCapture;
            }

            // A fresh transform for each template. Until one exists, UpdateTranslateTransform only
            // refreshes OffScreen.
            _translateTransform = new TranslateTransform();

            _layoutPanel = GetTemplateChild("PART_LayoutPanel") as Panel;

            if (_layoutPanel != null)
            {
                _layoutPanel.RenderTransform = _translateTransform;
                _layoutPanel.SizeChanged += OnSizeChanged;
                SizeChanged += OnSizeChanged;
                _layoutPanel.MouseLeftButtonDown += OnMouseLeftButtonDown;
                MouseDoubleClick += OnMouseDoubleClick;
                _layoutPanel.MouseUp += OnMouseUp;
                _layoutPanel.MouseMove += OnMouseMove;
                _layoutPanel.IsVisibleChanged += OnVisibilityChanged;
                _layoutPanel.LostMouseCapture += OnLostMouseCapture;
            }
        }

        /// <inheritdoc/>
        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            IsPressed = false;

            base.OnMouseLeftButtonUp(e);
        }

        private static void OnIsOffScreenIndicatorPressedChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var handle = (Handle)dependencyObject;

            // Only the press is handled here. The flag is cleared again when capture is lost.
            if (handle.IsOffScreenIndicatorPressed)
            {
                // Without a layout panel nothing can capture the mouse, so OffScreen is reset to
                // On.
                if (handle._layoutPanel == null)
                {
                    handle.OffScreen = OffScreenVisibility.On;
                }

                // Set before capturing so that the first captured move reseeds the grab point.
                handle._updateMousePositionAfterOffscreenCapture = true;
                handle._layoutPanel?.CaptureMouse();
            }
        }

        private static void OnOffScreenChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var handle = (Handle)dependencyObject;
            if (handle != null)
            {
                handle.OffScreenChanged?.Invoke(handle, EventArgs.Empty);
            }
        }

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

            // Each change updates RelativePosition and the transform, and the transform update
            // also recomputes OffScreen.
            handle.UpdateRelativePosition();
            handle.UpdateTranslateTransform();
            // Raised for every change, including bound and programmatic ones.
            handle.PositionChanged?.Invoke(handle, new ValueChangedEventArgs<double>((double)e.OldValue, handle.Position, PropertyChangeSource.User));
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
            // The strategy is rebuilt first so that the transform and RelativePosition use the new
            // division count.
            handle.UpdatePlacementHelper();
            handle.UpdateTranslateTransform();
            handle.UpdateRelativePosition();
        }

        private void UpdateTranslateTransform()
        {
            if (_translateTransform != null)
            {
                _translateTransform.X = _placementHelper.TranslationX(Position, Offset);
                _translateTransform.Y = _placementHelper.TranslationY(Position, Offset);
            }

            // OffScreen is recomputed after every transform update, including resizes and
            // visibility changes.
            UpdateOffScreenVisibility();
        }

        private void StartMouseInteraction(RoutedEventArgs e)
        {
            SetValue(_isHandlePressedKey, true);

            if (_movementTimer == null)
            {
                _movementTimer = CreateMovementTimer();
            }

            // Removing before adding keeps exactly one Tick subscription across repeated presses.
            _movementTimer.Tick -= OnMouseMoveDispatch;
            _movementTimer.Tick += OnMouseMoveDispatch;

            // only capture the mouse if we're still on the screen
            if (OffScreen == OffScreenVisibility.On)
            {
                _layoutPanel.CaptureMouse();
            }

            _notifyStartedEvent = true;
            // Marked handled so the press does not bubble to parent controls.
            e.Handled = true;
        }

        private DispatcherTimer CreateMovementTimer()
        {
            return new DispatcherTimer(DispatcherPriority.Input, Dispatcher) { Interval = TimeSpan.FromMilliseconds(MovementWaitInMilliseconds) };
        }

        private void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Runs before the click-count check, so every press raises ButtonBase Click, including
            // the second press of a double click.
            OnClick();

            var element = (FrameworkElement)sender;
            // The second press of a double click releases capture and starts no drag.
            // MouseDoubleClick deals with it.
            if (e.ClickCount > 1)
            {
                element.ReleaseMouseCapture();
                return;
            }

            // The grab point is recorded only while on screen. Off screen it is seeded on the
            // first captured move instead.
            if (OffScreen == OffScreenVisibility.On)
            {
                _previousMousePosition = e.GetPosition(element);
                _previousMousePositionRelativeToGrid = e.GetPosition(this);
            }

            StartMouseInteraction(e);
        }

        private void UpdateOffScreenVisibility()
        {
            if (_layoutPanel == null || _translateTransform == null)
            {
                return;
            }

            OffScreenVisibility newOffScreen = OffScreenVisibility.On;

            double opacity = 1.0;

            // Up and Down arrows move along Y, the others along X. A handle counts as off screen
            // once its translation passes half its own size. With ActualHeight 300, a Y of -160
            // gives Up and opacity 0, while -150 stays On.
            if (ArrowDirection == ArrowDirection.Down || ArrowDirection == ArrowDirection.Up)
            {
                var offsetY = _translateTransform.Y;

                if (Math.Abs(offsetY) > ActualHeight / 2.0)
                {
                    newOffScreen = offsetY < 0 ? OffScreenVisibility.Up : OffScreenVisibility.Down;
                    opacity = 0;
                }
            }
            else
            {
                var offsetX = _translateTransform.X;

                if (Math.Abs(offsetX) > ActualWidth / 2.0)
                {
                    newOffScreen = offsetX < 0 ? OffScreenVisibility.Left : OffScreenVisibility.Right;
                    opacity = 0;
                }
            }

            OffScreen = newOffScreen;

            // Opacity hides the handle without changing its layout.
            _layoutPanel.Opacity = opacity;
        }

        private void UpdateRelativePosition()
        {
            // Maps the on-screen range to 0 to 1, and values outside it fall below 0 or above 1.
            // In percentage mode, Position 0.25 with Offset 0 gives (0.25 + 0.5) / 1 = 0.75.
            SetValue(_relativePositionKey, (Position + Offset - _placementHelper.MinimumOnScreenPosition) / (_placementHelper.MaximumOnScreenPosition - _placementHelper.MinimumOnScreenPosition));
        }

        private void OnMouseDoubleClick(object sender, MouseButtonEventArgs mouseButtonEventArgs)
        {
            // Double clicks are ignored while the panel is not hit-test visible.
            if (_layoutPanel != null && _layoutPanel.IsHitTestVisible)
            {
                DoubleClick?.Invoke(sender, mouseButtonEventArgs);
            }
        }

        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            FrameworkElement element = (FrameworkElement)sender;
            // Moves count only during a drag, that is, while this element holds capture.
            if (!element.IsMouseCaptured)
            {
                return;
            }

            if (_updateMousePositionAfterOffscreenCapture)
            {
                // Taking the panel centre as the grab point makes the handle's centre jump under
                // the mouse on the first tick.
                _previousMousePosition = new Point(_layoutPanel.ActualWidth / 2.0, _layoutPanel.ActualHeight / 2.0);
                _previousMousePositionRelativeToGrid = e.GetPosition(this);
                _updateMousePositionAfterOffscreenCapture = false;
            }

            // Filter out mouse movements that didn't actually change the mouse position.  These
            // are generated by various visibility toggles in the handle's content.
            if (!DidMouseMove(e))
            {
                return;
            }

            if (_movementTimer == null)
            {
                _movementTimer = CreateMovementTimer();
            }

            // Only the latest point is kept. The timer is started only if idle, so a burst of
            // moves becomes one update per interval.
            _movementTimer.Tag = e.GetPosition(element);
            if (!_movementTimer.IsEnabled)
            {
                _movementTimer.Start();
            }
        }

        private bool DidMouseMove(MouseEventArgs e)
        {
            var positionRelativeToHandle = e.GetPosition(this);
            var mouseDeltaPosition = _previousMousePositionRelativeToGrid - positionRelativeToHandle;
            // Exact comparison, so even a sub-pixel change counts as movement.
            if (mouseDeltaPosition.X == 0 && mouseDeltaPosition.Y == 0)
            {
                return false;
            }

            return true;
        }

        private void OnMouseMoveDispatch(object sender, EventArgs e)
        {
            // Works as a one-shot timer: each tick stops it, and the next real move restarts it.
            _movementTimer.Stop();

            // The drag may have ended before this tick ran.
            if (!_layoutPanel.IsMouseCaptured)
            {
                return;
            }

            if (_notifyStartedEvent)
            {
                // Without a DragCursor the current cursor is kept.
                Cursor = DragCursor ?? Cursor;
                PositionChangeStarted?.Invoke(this, e);
                _notifyStartedEvent = false;
            }

            var mousePosition = (Point)_movementTimer.Tag;
            // Delta is grab point minus current point, so subtracting its position equivalent
            // moves the handle toward the mouse. With a 400 px wide horizontal percentage track
            // and the mouse 40 px right of the grab point, delta.X = -40 converts to -0.1, and
            // Position rises by 0.1.
            Vector delta = _previousMousePosition - mousePosition;

            Position -= _placementHelper.GetPositionDelta(delta);
            // Without LockRangeEnds a drag can push the handle off screen. Each clamping write
            // raises PositionChanged again.
            if (LockRangeEnds)
            {
                Position = Math.Min(_placementHelper.MaximumOnScreenPosition, Position);
                Position = Math.Max(_placementHelper.MinimumOnScreenPosition, Position);
            }
        }

        private void OnVisibilityChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            UpdateTranslateTransform();
        }

        private void OnMouseUp(object sender, MouseEventArgs e)
        {
            FrameworkElement element = (FrameworkElement)sender;
            if (!element.IsMouseCaptured)
            {
                return;
            }

            // A pending tick is dropped, so movement not yet applied is lost on release.
            _movementTimer.Stop();
            _movementTimer.Tick -= OnMouseMoveDispatch;

            // Releasing capture raises LostMouseCapture, which clears both pressed states.
            element.ReleaseMouseCapture();

            // Completion is reported only if the mouse moved away from its position at press.
            if (DidMouseMove(e))
            {
                PositionChangeCompleted?.Invoke(this, e);
                
                if (DragCursor != null)
                { 
                    // Null lets the cursor fall back to the inherited one.
                    Cursor = null; 
                }
            }

            e.Handled = true;
        }

        private void OnLostMouseCapture(object sender, MouseEventArgs e)
        {
            SetValue(_isHandlePressedKey, false);
            // Clearing this lets the next indicator press raise the change callback, which runs
            // only when the value changes.
            IsOffScreenIndicatorPressed = false;
            base.OnLostMouseCapture(e);
        }

        private void OnSizeChanged(object sender, EventArgs e)
        {
            UpdateTranslateTransform();
        }

        private void UpdatePlacementHelper()
        {
            // When Division is chosen without DivisionInformation, no branch matches and the
            // previous strategy stays until DivisionInformation is set.
            if (PositionMode == PositionMode.Pixel)
            {
                // Left and Right arrows give horizontal placement, any other direction vertical.
                if (ArrowDirection == ArrowDirection.Right || ArrowDirection == ArrowDirection.Left)
                {
                    _placementHelper = new HorizontalHandlePixelPlacement(this, ReverseDirection);
                }
                else
                {
                    _placementHelper = new VerticalHandlePixelPlacement(this, ReverseDirection);
                }
            }
            else if (PositionMode == PositionMode.Division && DivisionInformation != null)
            {
                if (ArrowDirection == ArrowDirection.Right || ArrowDirection == ArrowDirection.Left)
                {
                    _placementHelper = new HorizontalHandleDivisionPlacement(this, DivisionInformation, ReverseDirection);
                }
                else
                {
                    _placementHelper = new VerticalHandleDivisionPlacement(this, DivisionInformation, ReverseDirection);
                }
            }
            else if (PositionMode == PositionMode.Percentage)
            {
                if (ArrowDirection == ArrowDirection.Right || ArrowDirection == ArrowDirection.Left)
                {
                    _placementHelper = new HorizontalHandlePercentagePlacement(this, ReverseDirection);
                }
                else
                {
                    _placementHelper = new VerticalHandlePercentagePlacement(this, ReverseDirection);
                }
            }
        }
    }
}
