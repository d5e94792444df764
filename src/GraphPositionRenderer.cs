using System;
using System.Windows;
using System.Windows.Media;
using NationalInstruments.Controls;
using NationalInstruments.Controls.Primitives;
using NationalInstruments.Controls.Rendering;

namespace NationalInstruments.InstrumentFramework.Controls
{
    /// <summary>
    /// The GraphPositionRenderer is used to indicate a particular position on a NationalInstruments.Controls.PlotRectangle. The position that the
    /// GraphPositionRenderer will "snap" to is in relative coordinates. The top left corner of the PlotRectangle is (0,0), and the bottom right
    /// corner is (1,1).
    /// <para>
    /// A GraphPositionRenderer can be positioned in scalar units (the same coordinates as the graph's axes) or in relative
    /// units (if the axes have labelled divisions, the division coordinates as well).
    /// </para>
    /// <para>
    /// The following example positions a GraphPositionRenderer in scalar position:
    /// <code>
    /// <![CDATA[
    /// <graphtools:GraphPositionRenderer PositionX="0" PositionY="0" IsVisible="True" XAxisRange="-10,10" YAxisRange="-10,10">
    ///     <graphtools:GraphPositionRenderer.XAxisScaleKind>
    ///         <controls:RangeScaleKind LogarithmBase="1.0" />
    ///     </graphtools:GraphPositionRenderer.XAxisScaleKind>
    ///     <graphtools:GraphPositionRenderer.YAxisScaleKind>
    ///         <controls:RangeScaleKind LogarithmBase="1.0" />
    ///     </graphtools:GraphPositionRenderer.YAxisScaleKind>
    /// </graphtools:GraphPositionRenderer>
    /// ]]>
    /// </code>
    /// </para>
    /// </summary>
    public sealed class GraphPositionRenderer : FrameworkContentElement, IRenderable, IGraphPositionRendererInformation
    {
        #region Fields

        /// <summary>
        /// Middle of the plot in relative units. It is the origin for division positions and the
        /// half-pixel shift in CenterRelativeOffsetOnPixel.
        /// </summary>
        private const double GraphRelativeCenter = 0.5;

        /// <summary>
        /// Primary pen. It is bound to the dash color, dash array, thickness and pixel snapping, so
        /// later changes to those properties flow through the bindings.
        /// </summary>
        private RenderTargetOptions _renderOptions;
        /// <summary>
        /// Secondary pen. It has no dash-array binding, so when DashColorSecondary is set it draws
        /// under the dashes of the primary pen.
        /// </summary>
        private RenderTargetOptions _renderOptionsSecondary;

        /// <summary>
        /// Position actually drawn, in relative units, where (0,0) is top-left and (1,1) is
        /// bottom-right. NaN or anything outside [0,1] makes Render skip that line.
        /// </summary>
        private double _relativeX,
                       _relativeY;

        /// <summary>
        /// Position measured in divisions from the plot center. UpdateRelativePosition keeps it in
        /// step only when DivisionInformation is set.
        /// </summary>
        private double _positionInDivisionsX,
                       _positionInDivisionsY;

        #endregion

        #region Dependency Property Declarations

        /// <summary>
        /// DependencyProperty for the <see cref="Orientation" /> property.
        /// </summary>
        public static readonly DependencyProperty OrientationProperty =
            DependencyProperty.Register(
                "Orientation",
                typeof(LineRendererOrientation),
                typeof(GraphPositionRenderer),
                new PropertyMetadata(
                    LineRendererOrientation.Both,
                    Invalidate)
            );

        /// <summary>
        /// DependencyProperty for the <see cref="DashArray" /> property.
        /// </summary>
        public static readonly DependencyProperty DashArrayProperty =
            DependencyProperty.Register(
                    "DashArray",
                    typeof(DoubleCollection),
                    typeof(GraphPositionRenderer),
                    new PropertyMetadata(
                        null,
                        Invalidate)
            );

        /// <summary>
        /// DependencyProperty for the <see cref="DashColor" /> property.
        /// </summary>
        public static readonly DependencyProperty DashColorProperty =
            DependencyProperty.Register(
                "DashColor",
                typeof(Brush),
                typeof(GraphPositionRenderer),
                new PropertyMetadata(
                    null,
                    Invalidate)
            );

        /// <summary>
        /// DependencyProperty for the <see cref="DashColorSecondary" /> property.
        /// </summary>
        public static readonly DependencyProperty DashColorSecondaryProperty =
            DependencyProperty.Register(
                "DashColorSecondary",
                typeof(Brush),
                typeof(GraphPositionRenderer),
                new PropertyMetadata(
                    null,
                    Invalidate)
            );

        /// <summary>
        /// DependencyProperty for the <see cref="DashThickness" /> property.
        /// </summary>
        public static readonly DependencyProperty DashThicknessProperty =
            DependencyProperty.Register(
                    "DashThickness",
                    typeof(double),
                    typeof(GraphPositionRenderer),
                    new PropertyMetadata(
                            1.0,
                            (d, e) => { ((GraphPositionRenderer)d).UpdateRenderTargetOptions(); Invalidate(d, e); }
                        )
            );

        /// <summary>
        /// DependencyProperty for the <see cref="DivisionInformation" /> property.
        /// </summary>
        public static readonly DependencyProperty DivisionInformationProperty =
            DependencyProperty.Register(
                    "DivisionInformation",
                    typeof(IDivisionInformation),
                    typeof(GraphPositionRenderer),
                    new PropertyMetadata(
                        null,
                        UpdatePosition)
            );

        /// <summary>
        /// DependencyProperty for the <see cref="IsVisible" /> property.
        /// </summary>
        public static readonly DependencyProperty IsVisibleProperty =
            DependencyProperty.Register(
                    "IsVisible",
                    typeof(bool),
                    typeof(GraphPositionRenderer),
                    new PropertyMetadata(
                            false,
                            Invalidate)
            );

        /// <summary>
        /// DependencyProperty for the <see cref="PositionMode" /> property.
        /// </summary>
        public static readonly DependencyProperty PositionModeProperty =
            DependencyProperty.Register(
                    "PositionMode",
                    typeof(GraphPositionRendererPositionMode),
                    typeof(GraphPositionRenderer),
                    new PropertyMetadata(
                        GraphPositionRendererPositionMode.Relative,
                        UpdatePosition)
            );

        /// <summary>
        /// DependencyProperty for the <see cref="PositionX" /> property.
        /// </summary>
        public static readonly DependencyProperty PositionXProperty =
            DependencyProperty.Register(
                    "PositionX",
                    typeof(double),
                    typeof(GraphPositionRenderer),
                    new PropertyMetadata(
                            0.0,
                            UpdatePosition)
            );

        /// <summary>
        /// DependencyProperty for the <see cref="PositionY" /> property.
        /// </summary>
        public static readonly DependencyProperty PositionYProperty =
            DependencyProperty.Register(
                    "PositionY",
                    typeof(double),
                    typeof(GraphPositionRenderer),
                    new PropertyMetadata(
                            0.0,
                            UpdatePosition)
            );

        /// <summary>
        /// DependencyProperty for the <see cref="XAxisRange" /> property.
        /// </summary>
        public static readonly DependencyProperty XAxisRangeProperty =
            DependencyProperty.Register(
                    "XAxisRange",
                    typeof(Range<double>),
                    typeof(GraphPositionRenderer),
                    new PropertyMetadata(
                            default(Range<double>),
                            UpdatePosition)
            );

        /// <summary>
        /// DependencyProperty for the <see cref="YAxisRange" /> property.
        /// </summary>
        public static readonly DependencyProperty YAxisRangeProperty =
            DependencyProperty.Register(
                    "YAxisRange",
                    typeof(Range<double>),
                    typeof(GraphPositionRenderer),
                    new PropertyMetadata(
                            default(Range<double>),
                            UpdatePosition)
            );

        /// <summary>
        /// DependencyProperty for the <see cref="XAxisScaleKind" /> property.
        /// </summary>
        public static readonly DependencyProperty XAxisScaleKindProperty =
            DependencyProperty.Register(
                    "XAxisScaleKind",
                    typeof(RangeScaleKind),
                    typeof(GraphPositionRenderer),
                    new PropertyMetadata(
                            RangeScaleKind.Linear,
                            UpdatePosition)
            );

        /// <summary>
        /// DependencyProperty for the <see cref="YAxisScaleKind" /> property.
        /// </summary>
        public static readonly DependencyProperty YAxisScaleKindProperty =
            DependencyProperty.Register(
                    "YAxisScaleKind",
                    typeof(RangeScaleKind),
                    typeof(GraphPositionRenderer),
                    new PropertyMetadata(
                            RangeScaleKind.Linear,
                            UpdatePosition)
            );

        /// <summary>
        /// DependencyProperty for the <see cref="SnapsToDevicePixels" /> property.
        /// </summary>
        public static readonly DependencyProperty SnapsToDevicePixelsProperty =
            DependencyProperty.Register(
                "SnapsToDevicePixels",
                typeof(bool),
                typeof(GraphPositionRenderer),
                new PropertyMetadata(
                    true)
            );

        /// <summary>
        /// DependencyProperty for the <see cref="GraphLayerPosition" /> property.
        /// </summary>
        public static readonly DependencyProperty GraphLayerPositionProperty =
            DependencyProperty.Register(
                "GraphLayerPosition",
                typeof(GraphLayerPosition),
                typeof(GraphPositionRenderer),
                new PropertyMetadata(
                    GraphLayerPosition.AboveData,
                    UpdateGraphLayerPosition)
            );

        #endregion

        #region Constructor

        /// <summary>
        /// Constructs a new GraphPositionRenderer.
        /// </summary>
        public GraphPositionRenderer()
        {
            // Both pens must exist before the first render. Render uses them without a null check.
            UpdateRenderTargetOptions();
            // Built once here. A DashThickness change rebuilds only the primary pen.
            UpdateRenderTargetSecondaryOptions();
            Loaded += delegate
            {
                // Recomputes the position once the element is loaded, in case the properties were
                // set before DivisionInformation or the axes were ready. The empty event args are
                // fine because UpdatePosition ignores them.
                UpdatePosition(this, new DependencyPropertyChangedEventArgs());
            };
        }

        #endregion

        #region Basic Properties

        /// <summary>
        /// Gets or sets whether the renderer is horizontal, vertical, or both.
        /// </summary>
        /// <returns>
        /// A <see cref="LineRendererOrientation" /> indicating the orientation(s) in which this renderer is drawn.
        /// </returns>
        public LineRendererOrientation Orientation
        {
            get { return (LineRendererOrientation)GetValue(OrientationProperty); }
            set { SetValue(OrientationProperty, value); }
        }

        /// <summary>
        /// Gets or sets the color of the dash that will be drawn for this renderer.
        /// </summary>
        /// <returns>
        /// A <see cref="Brush" /> that represents the dash color for this renderer.
        /// </returns>
        public Brush DashColor
        {
            get { return (Brush)GetValue(DashColorProperty); }
            set { SetValue(DashColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the color of the secondary dash that will be drawn for this renderer.
        /// </summary>
        /// <returns>
        /// A <see cref="Brush" /> that represents the dash color for this renderer.
        /// </returns>
        public Brush DashColorSecondary
        {
            get { return (Brush)GetValue(DashColorSecondaryProperty); }
            set { SetValue(DashColorSecondaryProperty, value); }
        }

        /// <summary>
        /// Gets or sets the pattern of the dash for this renderer.  For more information see <see cref="Pen.DashArray" />.
        /// </summary>
        /// <returns>
        /// A <see cref="DoubleCollection" /> that specifies the pattern of the dash for this renderer.
        /// </returns>
        public DoubleCollection DashArray
        {
            get { return (DoubleCollection)GetValue(DashArrayProperty); }
            set { SetValue(DashArrayProperty, value); }
        }

        /// <summary>
        /// Gets or sets the width of the dash that will be drawn for this renderer.
        /// </summary>
        /// <returns>
        /// A <see cref="Double" /> that represents the width of the renderer dash.
        /// </returns>
        public double DashThickness
        {
            get { return (double)GetValue(DashThicknessProperty); }
            set { SetValue(DashThicknessProperty, value); }
        }

        /// <summary>
        /// Gets or sets the division information for this renderer.  This is used by the renderer to determine its position within its containing PlotRectangle.
        /// </summary>
        /// <returns>
        /// An <see cref="IDivisionInformation" /> object that gets or sets the division information for this renderer.
        /// </returns>
        public IDivisionInformation DivisionInformation
        {
            get { return (IDivisionInformation)GetValue(DivisionInformationProperty); }
            set { SetValue(DivisionInformationProperty, value); }
        }

        /// <summary>
        /// Gets or sets whether the position of the renderer.  This can either be relative (a value in the range [0, 1]),
        /// in divisions or in secondary units scale coordinates.  If positioning in secondary coordinates then the
        /// <see cref="DivisionInformation" />, <see cref="XAxisRange" />, <see cref="YAxisRange" />, <see cref="XAxisScaleKind" />
        /// and <see cref="YAxisScaleKind" /> should all be set.
        /// </summary>
        /// <returns>
        /// One of the <see cref="GraphPositionRendererPositionMode" /> values.
        /// </returns>
        public GraphPositionRendererPositionMode PositionMode
        {
            get { return (GraphPositionRendererPositionMode)GetValue(PositionModeProperty); }
            set { SetValue(PositionModeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the position of the renderer on the horizontal axis.  This is used only when the <see cref="PositionMode" /> is
        /// set to <see cref="PositionMode.Relative" /> or <see cref="PositionMode.Scale" />, and has no effect when
        /// the position is defined in terms of primary axis divisions (<see cref="PositionMode.Division" />).
        /// </summary>
        /// <returns>
        /// A <see cref="Double" /> containing the horizontal offset from the top-left corner of the graph where the renderer will be drawn.
        /// This value ranges from 0.0 to 1.0 inclusive.
        /// </returns>
        public double PositionX
        {
            get { return (double)GetValue(PositionXProperty); }
            set { SetValue(PositionXProperty, value); }
        }

        /// <summary>
        /// Gets or sets the position of the renderer on the vertical axis.  This is used only when the <see cref="PositionMode" /> is
        /// set to <see cref="PositionMode.Relative" /> or <see cref="PositionMode.Scale" />, and has no effect when
        /// the position is defined in terms of primary axis divisions (<see cref="PositionMode.Division" />).
        /// </summary>
        /// <returns>
        /// A <see cref="Double" /> containing the vertical offset from the top-left corner of the graph where the renderer will be drawn.
        /// This value ranges from 0.0 to 1.0 inclusive.
        /// </returns>
        public double PositionY
        {
            get { return (double)GetValue(PositionYProperty); }
            set { SetValue(PositionYProperty, value); }
        }

        /// <summary>
        /// Gets or sets whether or not the renderer should display itself.
        /// </summary>
        public bool IsVisible
        {
            get { return (bool)GetValue(IsVisibleProperty); }
            set { SetValue(IsVisibleProperty, value); }
        }

        /// <summary>
        /// Gets or sets the axis range for the X-axis of the graph.  This is used by <see cref="PositionMode.Scale" />;
        /// otherwise, this is not used.
        /// </summary>
        public Range<double> XAxisRange
        {
            get { return (Range<double>)GetValue(XAxisRangeProperty); }
            set { SetValue(XAxisRangeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the axis range for the Y-axis of the graph.  This is used by <see cref="PositionMode.Scale" />;
        /// otherwise, this is not used.
        /// </summary>
        public Range<double> YAxisRange
        {
            get { return (Range<double>)GetValue(YAxisRangeProperty); }
            set { SetValue(YAxisRangeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the axis scale type for the X-axis of the graph.  This is used by <see cref="PositionMode.Scale" />;
        /// otherwise, this is not used.
        /// </summary>
        public RangeScaleKind XAxisScaleKind
        {
            get { return (RangeScaleKind)GetValue(XAxisScaleKindProperty); }
            set { SetValue(XAxisScaleKindProperty, value); }
        }

        /// <summary>
        /// Gets or sets the axis scale type for the Y-axis of the graph.  This is used by <see cref="PositionMode.Scale" />;
        /// otherwise, this is not used.
        /// </summary>
        public RangeScaleKind YAxisScaleKind
        {
            get { return (RangeScaleKind)GetValue(YAxisScaleKindProperty); }
            set { SetValue(YAxisScaleKindProperty, value); }
        }

        /// <summary>
        /// Gets or sets whether the renderer should snap the drawing to device pixels.
        /// </summary>
        public bool SnapsToDevicePixels
        {
            get { return (bool)this.GetValue(SnapsToDevicePixelsProperty); }
            set { this.SetValue(SnapsToDevicePixelsProperty, value); }
        }

        /// <summary>
        /// Gets or sets the layer position of this annotation.
        /// </summary>
        /// <value>This <see cref="GraphLayerPosition"/> value indicates the layer to add this annotation to.
        /// The default value is <see cref="GraphLayerPosition.AboveData"/>.</value>
        public GraphLayerPosition GraphLayerPosition
        {
            get { return (GraphLayerPosition)GetValue(GraphLayerPositionProperty); }
            set { SetValue(GraphLayerPositionProperty, value); }
        }

        #endregion

        #region IGraphPositionRendererInformation Implementation

        /// <summary>
        /// Gets the position of the renderer on the horizontal axis in relative coordinates.
        /// </summary>
        /// <value>
        /// A <see cref="double" /> containing the horizontal offset from the top-left corner of the graph where the renderer will be drawn.
        /// This value ranges from 0.0 to 1.0 inclusive.
        /// </value>
        public double XPosition
        {
            get
            {
                return _relativeX;
            }
        }

        /// <summary>
        /// Gets the position of the renderer on the vertical axis in relative coordinates.
        /// </summary>
        /// <value>
        /// A <see cref="double" /> containing the horizontal offset from the top-left corner of the graph where the renderer will be drawn.
        /// This value ranges from 0.0 to 1.0 inclusive.
        /// </value>
        public double YPosition
        {
            get
            {
                return _relativeY;
            }
        }

        /// <summary>
        /// Gets whether the renderer is visible to the user.
        /// </summary>
        /// <value>
        /// Whether the renderer is visible to the user.
        /// </value>
        public bool Visible
        {
            get
            {
                return this.IsVisible;
            }
        }
        #endregion

        #region IRenderable Members

        /// <summary>
        /// Declares that this renderer can draw in the background, foreground and plot passes.
        /// </summary>
        SupportedRenderModes IRenderable.SupportedRenderModes
        {
            get
            {
                return SupportedRenderModes.Background
                    | SupportedRenderModes.Foreground
                    | SupportedRenderModes.Plot;
            }
        }

        void IRenderable.Render(RenderArgs renderArgs)
        {
            // A zero-sized target would make CenterRelativeOffsetOnPixel divide by zero. A hidden
            // renderer draws nothing.
            if (this.IsVisible && renderArgs.RenderTarget.Size.Height > 0 && renderArgs.RenderTarget.Size.Width > 0)
            {
                // The secondary line is drawn first so the dashed primary line lands on top of it,
                // with the secondary color showing in the gaps.
                var hasSecondary = this.DashColorSecondary != null;
                // The horizontal line sits at the vertical position. A NaN or off-plot _relativeY
                // suppresses it.
                if (this.Orientation.HasFlag(LineRendererOrientation.Horizontal) && IsOnScreen(_relativeY))
                {
                    // Snaps to the center of a pixel row. For example, 0.5 on a 101-pixel height
                    // gives (50 + 0.5) / 101 ≈ 0.500.
                    var relativePixelOffset = CenterRelativeOffsetOnPixel(_relativeY, renderArgs.RenderTarget.Size.Height);
                    if (hasSecondary)
                    {
                        renderArgs.RenderTarget.DrawConstantLine(_renderOptionsSecondary, System.Windows.Controls.Orientation.Horizontal, relativePixelOffset);
                    }
                    renderArgs.RenderTarget.DrawConstantLine(_renderOptions, System.Windows.Controls.Orientation.Horizontal, relativePixelOffset);
                }

                // The vertical line sits at the horizontal position. A NaN or off-plot _relativeX
                // suppresses it.
                if (this.Orientation.HasFlag(LineRendererOrientation.Vertical) && IsOnScreen(_relativeX))
                {
                    // Snaps to the center of a pixel column, the same way as the horizontal line.
                    var relativePixelOffset = CenterRelativeOffsetOnPixel(_relativeX, renderArgs.RenderTarget.Size.Width);
                    if (hasSecondary)
                    {
                        renderArgs.RenderTarget.DrawConstantLine(_renderOptionsSecondary, System.Windows.Controls.Orientation.Vertical, relativePixelOffset);
                    }
                    renderArgs.RenderTarget.DrawConstantLine(_renderOptions, System.Windows.Controls.Orientation.Vertical, relativePixelOffset);
                }
            }
        }

        /// <summary>
        /// Moves a relative offset to the middle of the pixel it falls in, so a 1-pixel line does
        /// not straddle two pixels. Example: offset 0.25 on 200 pixels gives floor(50) + 0.5 =
        /// 50.5, and 50.5 / 200 = 0.2525. targetSize must be greater than zero.
        /// </summary>
        private static double CenterRelativeOffsetOnPixel(double relativeOffset, double targetSize)
        {
            return (Math.Floor(relativeOffset * targetSize) + GraphRelativeCenter) / targetSize;
        }

        /// <summary>
        /// Both ends are inclusive. Comparisons with NaN are false, so NaN positions count as off
        /// screen.
        /// </summary>
        private static bool IsOnScreen(double relativeValue)
        {
            return relativeValue >= 0 && relativeValue <= 1;
        }

        public event EventHandler<RenderInvalidatedEventArgs> Invalidated;

        #endregion

        /// <summary>
        /// Shared property-changed callback for properties that only change appearance. It asks the
        /// host to redraw.
        /// </summary>
        private static void Invalidate(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((GraphPositionRenderer)d).OnInvalidated();
        }

        /// <summary>
        /// Recomputes _relativeX and _relativeY for the current PositionMode, then always requests
        /// a redraw. An unlisted mode leaves the previous position in place.
        /// </summary>
        private static void UpdatePosition(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var renderer = (GraphPositionRenderer)d;
            switch (renderer.PositionMode)
            {
                // In this mode PositionX and PositionY are already relative fractions.
                case GraphPositionRendererPositionMode.Relative:
                    renderer.UpdateRelativePosition();
                    break;
                // In this mode PositionX and PositionY count divisions from the plot center.
                case GraphPositionRendererPositionMode.Division:
                    renderer.UpdatePositionInDivisions();
                    break;
                // In this mode PositionX and PositionY are in axis units.
                case GraphPositionRendererPositionMode.Scale:
                    renderer.UpdateScalePosition();
                    break;
            }
            renderer.OnInvalidated();
        }

        /// <summary>
        /// Moves the renderer to the requested layer of its LayeredGraph whenever
        /// GraphLayerPosition changes.
        /// </summary>
        private static void UpdateGraphLayerPosition(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            LayeredGraph.SetPosition((GraphPositionRenderer)d, (GraphLayerPosition)e.NewValue);
        }

        /// <summary>
        /// Maps an axis value to a relative fraction. A null scale kind, or any kind other than
        /// linear or base-10 log, gives NaN, which hides the line.
        /// </summary>
        private static double GetRelativePositionOnAxis(double scalarPosition, Range<double> axisRange, RangeScaleKind axisScaleKind)
        {
            // A null scale kind cannot be mapped, so the result is NaN.
            if (axisScaleKind == null)
                return double.NaN;

            var axisMinimum = axisRange.Minimum;
            var axisMaximum = axisRange.Maximum;
            // Reference comparison, so only the shared RangeScaleKind.Linear and
            // RangeScaleKind.LogarithmBase10 instances match. A kind built separately, like the
            // one in the class example, falls through to NaN.
            if (axisScaleKind == RangeScaleKind.Linear)
                return GetRelativePositionOnLinearScale(scalarPosition, axisMinimum, axisMaximum);
            else if (axisScaleKind == RangeScaleKind.LogarithmBase10)
                return GetRelativePositionOnLinearScale(Math.Log10(scalarPosition),
                                                        Math.Log10(axisMinimum),
                                                        Math.Log10(axisMaximum));
            else
                return double.NaN;
        }

        /// <summary>
        /// Linear interpolation with no clamping, so values outside the range give fractions
        /// outside [0,1] and those lines are not drawn. Example: range -10..10 with value 5 gives
        /// 15 / 20 = 0.75. A reversed range gives mirrored fractions.
        /// </summary>
        private static double GetRelativePositionOnLinearScale(double position, double minimum, double maximum)
        {
            // An empty range would divide by zero. NaN is returned instead so the line is hidden.
            if (minimum == maximum)
                return double.NaN;

            // Position relative to the minimum, as a fraction of the span.
            return (position - minimum) / (maximum - minimum);
        }

        /// <summary>
        /// Division mode counts from the plot center. Example: 10 horizontal divisions and
        /// PositionX 2 give 2 / 10 + 0.5 = 0.7. Without DivisionInformation the previous position
        /// is kept. Zero divisions give a non-finite result, so the line is not drawn.
        /// </summary>
        private void UpdatePositionInDivisions()
        {
            // Without DivisionInformation the division count is unknown, so the previous position
            // is kept.
            if (this.DivisionInformation == null)
                return;

            _positionInDivisionsX = this.PositionX;
            _positionInDivisionsY = this.PositionY;

            // Divisions counted from the center plus the center offset. Zero divisions give a
            // non-finite result and the line is hidden.
            _relativeX = (_positionInDivisionsX / this.DivisionInformation.HorizontalDivisions) + GraphRelativeCenter;
            _relativeY = (_positionInDivisionsY / this.DivisionInformation.VerticalDivisions) + GraphRelativeCenter;
        }

        /// <summary>
        /// Raised on the UI thread of whoever changed the property. The host is expected to redraw
        /// in response.
        /// </summary>
        private void OnInvalidated()
        {
            Invalidated?.Invoke(this, RenderInvalidatedEventArgs.VisualChange);
        }

        /// <summary>
        /// Inverse of the division mapping. Example: relative 0.7 with 10 divisions gives 10 * (0.7
        /// - 0.5) = 2 divisions.
        /// </summary>
        private void UpdateRelativePosition()
        {
            _relativeX = this.PositionX;
            _relativeY = this.PositionY;

            // The division position can only be derived when DivisionInformation is set.
            if (this.DivisionInformation != null)
            {
                _positionInDivisionsX = this.DivisionInformation.HorizontalDivisions * (_relativeX - GraphRelativeCenter);
                _positionInDivisionsY = this.DivisionInformation.VerticalDivisions * (_relativeY - GraphRelativeCenter);
            }
        }

        /// <summary>
        /// Each axis uses its own range and scale kind, so X can be linear while Y is logarithmic.
        /// </summary>
        private void UpdateScalePosition()
        {
            _relativeX = GetRelativePositionOnAxis(this.PositionX, this.XAxisRange, this.XAxisScaleKind);
            // Either result may be NaN. That hides only the line for that axis.
            _relativeY = GetRelativePositionOnAxis(this.PositionY, this.YAxisRange, this.YAxisScaleKind);
        }

        /// <summary>
        /// Binds the pen options to this element's dependency properties, so DashColor, DashArray,
        /// DashThickness and SnapsToDevicePixels are read from the renderer when drawing.
        /// </summary>
        private void UpdateRenderTargetOptions()
        {
            // create the RenderTargetOptions
            _renderOptions = new RenderTargetOptions(this, new[]
            {
                RenderTargetOption.CreateBinding(RenderTargetOptionsProperty.StrokeBrush, DashColorProperty),
                RenderTargetOption.CreateBinding(RenderTargetOptionsProperty.StrokeDashArray, DashArrayProperty),
                RenderTargetOption.CreateBinding(RenderTargetOptionsProperty.StrokeThickness, DashThicknessProperty),
                RenderTargetOption.CreateBinding(RenderTargetOptionsProperty.SnapsToDevicePixels, SnapsToDevicePixelsProperty),
            });
        }

        /// <summary>
        /// Same as the primary pen but with DashColorSecondary and no dash array, so this line is
        /// solid.
        /// </summary>
        private void UpdateRenderTargetSecondaryOptions()
        {
            // create the RenderTargetOptions
            _renderOptionsSecondary = new RenderTargetOptions(this, new[]
            {
                RenderTargetOption.CreateBinding(RenderTargetOptionsProperty.StrokeBrush, DashColorSecondaryProperty),
                RenderTargetOption.CreateBinding(RenderTargetOptionsProperty.StrokeThickness, DashThicknessProperty),
                RenderTargetOption.CreateBinding(RenderTargetOptionsProperty.SnapsToDevicePixels, SnapsToDevicePixelsProperty),
            });
        }

    }
}
