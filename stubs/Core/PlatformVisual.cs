// Stand-in for the maker's platform visual (NationalInstruments.Core): a working replacement that
// shows the element it was built from and keeps the service provider it is given.
using System.Windows;
using System.Windows.Media;

namespace NationalInstruments.Core
{
    /// <summary>
    /// Hosts a WPF element on the platform and carries the services that the element offers.
    /// </summary>
    public class PlatformVisual : FrameworkElement
    {
        private readonly FrameworkElement _element;

        /// <summary>
        /// Initializes a new instance of the <see cref="PlatformVisual"/> class.
        /// </summary>
        /// <param name="element">The element to show.</param>
        public PlatformVisual(FrameworkElement element)
        {
            _element = element;
            AddLogicalChild(element);
            AddVisualChild(element);
        }

        /// <summary>
        /// Gets the provider of the services of this visual.
        /// </summary>
        public IQueryService ServiceProvider { get; private set; }

        /// <summary>
        /// Sets the provider of the services of this visual.
        /// </summary>
        /// <param name="serviceProvider">The provider.</param>
        public void SetServiceProvider(IQueryService serviceProvider)
        {
            ServiceProvider = serviceProvider;
        }

        /// <inheritdoc />
        protected override int VisualChildrenCount => 1;

        /// <inheritdoc />
        protected override Visual GetVisualChild(int index) => _element;

        /// <inheritdoc />
        protected override Size MeasureOverride(Size availableSize)
        {
            _element.Measure(availableSize);
            return _element.DesiredSize;
        }

        /// <inheritdoc />
        protected override Size ArrangeOverride(Size finalSize)
        {
            _element.Arrange(new Rect(finalSize));
            return finalSize;
        }
    }
}
