using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.ComponentModel;
using NationalInstruments.Controls;
using NationalInstruments.Controls.Primitives;

namespace NationalInstruments.InstrumentFramework.Controls
{
    /// <summary>
    /// Provides attached properties for synchronizing the Plots, Axes, Default PlotRenderers and Children collections
    /// on a Graph with a source view models.
    /// </summary>
    public static class GraphExtensions
    {
        #region Fields

        /// <summary>
        /// Identifies the <see cref="AxesSource"/> attached property.
        /// </summary>
        public static readonly DependencyProperty AxesSourceProperty =
            CreateSynchronizerSourceProperty("AxesSource", OnAxesSourceChanged);

        /// <summary>
        /// Identifies the <see cref="PlotViewModelsProperty"/> attached property.
        /// </summary>
        public static readonly DependencyProperty PlotViewModelsProperty =
            CreateSynchronizerSourceProperty("PlotViewModels", OnPlotViewModelsChanged);

        /// <summary>
        /// Identifies the <see cref="DefaultPlotRenderersSourceProperty"/> attached property.
        /// </summary>
        public static readonly DependencyProperty DefaultPlotRenderersSourceProperty =
            CreateSynchronizerSourceProperty("DefaultPlotRenderersSource", OnDefaultPlotRenderersSourceChanged);

        /// <summary>
        /// Identifies the <see cref="ChildrenSourceProperty"/> attached property.
        /// </summary>
        public static readonly DependencyProperty ChildrenSourceProperty =
            CreateSynchronizerSourceProperty("ChildrenSource", OnChildrenSourcesChanged);

        /// <summary>
        /// Identifies the <see cref="MarkerViewModelsProperty"/> attached property.
        /// </summary>
        public static readonly DependencyProperty MarkerViewModelsProperty =
            CreateSynchronizerSourceProperty("MarkerViewModels", OnChildrenSourcesChanged);

        /// <summary>
        /// Identifies the <see cref="_plotViewModelsSynchronizerProperty"/> private attached property.
        /// </summary>
        private static readonly DependencyProperty _plotViewModelsSynchronizerProperty =
            CreateSynchronizerProperty("PlotViewModelsSynchronizer");

        /// <summary>
        /// Identifies the <see cref="_axesSynchronizerProperty"/> private attached property.
        /// </summary>
        private static readonly DependencyProperty _axesSynchronizerProperty =
            CreateSynchronizerProperty("AxesSynchronizer");

        /// <summary>
        /// Identifies the <see cref="_defaultPlotRenderersSynchronizerProperty"/> private attached property.
        /// </summary>
        private static readonly DependencyProperty _defaultPlotRenderersSynchronizerProperty =
            CreateSynchronizerProperty("DefaultPlotRenderersSynchronizer");

        /// <summary>
        /// Identifies the <see cref="_childrenSynchronizerProperty"/> private attached property.
        /// </summary>
        private static readonly DependencyProperty _childrenSynchronizerProperty =
            CreateSynchronizerProperty("ChildrenSynchronizer");
        #endregion

        #region Public Static Methods

        /// <summary>
        /// Gets the value of the <see cref="PlotViewModels"/> attached property for a specified <see cref="NationalInstruments.Controls.Graph"/>.
        /// </summary>
        /// <param name="g">graph to which the attached property is written.</param>
        /// <returns>
        /// The value of the <see cref="PlotViewModels"/> attached property for the specified <see cref="NationalInstruments.Controls.Graph" />.
        /// </returns>
        public static IEnumerable GetPlotViewModels(Graph g)
        {
            // All source properties are untyped IEnumerable; each change callback turns the new
            // value into a collection view for a CollectionViewSynchronizer.
            return (IEnumerable)g.GetValue(PlotViewModelsProperty);
        }

        /// <summary>
        /// Sets the value of the <see cref="PlotViewModelsProperty"/> attached property for a specified <see cref="NationalInstruments.Controls.Graph"/>.
        /// </summary>
        /// <param name="g">graph to which the attached property is written.</param>
        /// <param name="value">new property value</param>
        public static void SetPlotViewModels(Graph g, IEnumerable value)
        {
            g.SetValue(PlotViewModelsProperty, value);
        }

        /// <summary>
        /// Gets the value of the <see cref="AxesSource"/> attached property for a specified <see cref="NationalInstruments.Controls.Graph"/>.
        /// </summary>
        /// <param name="g">graph to which the attached property is written.</param>
        /// <returns>
        /// The value of the <see cref="AxesSource"/> attached property for the specified <see cref="NationalInstruments.Controls.Graph" />.
        /// </returns>
        public static IEnumerable GetAxesSource(Graph g)
        {
            return (IEnumerable)g.GetValue(AxesSourceProperty);
        }

        /// <summary>
        /// Sets the value of the <see cref="AxesSource"/> attached property for a specified <see cref="NationalInstruments.Controls.Graph"/>.
        /// </summary>
        /// <param name="g">graph to which the attached property is written.</param>
        /// <param name="value">new property value</param>
        public static void SetAxesSource(Graph g, IEnumerable value)
        {
            g.SetValue(AxesSourceProperty, value);
        }

        /// <summary>
        /// Gets the value of the <see cref="DefaultPlotRenderersSourceProperty"/> attached property for a specified <see cref="NationalInstruments.Controls.Graph"/>.
        /// </summary>
        /// <param name="g">graph to which the attached property is written.</param>
        /// <returns>
        /// The value of the <see cref="DefaultPlotRenderersSourceProperty"/> attached property for the specified <see cref="NationalInstruments.Controls.Graph" />.
        /// </returns>
        public static IEnumerable GetDefaultPlotRenderersSource(Graph g)
        {
            return (IEnumerable)g.GetValue(DefaultPlotRenderersSourceProperty);
        }

        /// <summary>
        /// Sets the value of the <see cref="DefaultPlotRenderersSourceProperty"/> attached property for a specified <see cref="NationalInstruments.Controls.Graph"/>.
        /// </summary>
        /// <param name="g">graph to which the attached property is written.</param>
        /// <param name="value">new property value</param>
        public static void SetDefaultPlotRenderersSource(Graph g, IEnumerable value)
        {
            g.SetValue(DefaultPlotRenderersSourceProperty, value);
        }

        /// <summary>
        /// Gets the value of the <see cref="ChildrenSourceProperty"/> attached property for a specified <see cref="NationalInstruments.Controls.Graph"/>.
        /// </summary>
        /// <param name="g">graph to which the attached property is written.</param>
        /// <returns>
        /// The value of the <see cref="ChildrenSourceProperty"/> attached property for the specified <see cref="NationalInstruments.Controls.Graph" />.
        /// </returns>
        public static IEnumerable GetChildrenSource(Graph g)
        {
            return (IEnumerable)g.GetValue(ChildrenSourceProperty);
        }

        /// <summary>
        /// Sets the value of the <see cref="ChildrenSourceProperty"/> attached property for a specified <see cref="NationalInstruments.Controls.Graph"/>.
        /// </summary>
        /// <param name="g">graph to which the attached property is written.</param>
        /// <param name="value">new property value</param>
        public static void SetChildrenSource(Graph g, IEnumerable value)
        {
            g.SetValue(ChildrenSourceProperty, value);
        }

        /// <summary>
        /// Gets the value of the <see cref="MarkerViewModelsProperty"/> attached property for a specified <see cref="NationalInstruments.Controls.Graph"/>.
        /// </summary>
        /// <param name="g">graph to which the attached property is written.</param>
        /// <returns>
        /// The value of the <see cref="MarkerViewModelsProperty"/> attached property for the specified <see cref="NationalInstruments.Controls.Graph" />.
        /// </returns>
        public static IEnumerable GetMarkerViewModels(Graph g)
        {
            return (IEnumerable)g.GetValue(MarkerViewModelsProperty);
        }

        /// <summary>
        /// Sets the value of the <see cref="MarkerViewModelsProperty"/> attached property for a specified <see cref="NationalInstruments.Controls.Graph"/>.
        /// </summary>
        /// <param name="g">graph to which the attached property is written.</param>
        /// <param name="value">new property value</param>
        public static void SetMarkerViewModels(Graph g, IEnumerable value)
        {
            g.SetValue(MarkerViewModelsProperty, value);
        }
        #endregion Public Methods

        #region Event Handlers/Support Methods

        /// <summary>
        /// Common method used for setting up the synchronization between the source and target collections.
        /// The method will call SetupSynchronizer(graph, converter, targetCollection, synchronizerProperty, collectionViewSource);
        /// </summary>
        /// <param name="graph">graph on to which the synchronizer is attached.</param>
        /// <param name="converter">delegate to be used by the synchronizer for converting items in the source collection
        /// to items in the target collection before they are added. The delegate takes in an object and returns an object.</param>
        /// <param name="targetCollection">collection to which to propagate changes that occur on the source collection.</param>
        /// <param name="synchronizerProperty">dependency property where the collection view synchronizer is to be stored.</param>
        /// <param name="eventArgs">dependency property change args.</param>
        private static void SetupSynchronizer(Graph graph, Func<object, object> converter, IList targetCollection, DependencyProperty synchronizerProperty, DependencyPropertyChangedEventArgs eventArgs)
        {
            // GetDefaultView returns the shared default view of the source, so sorting or
            // filtering that view elsewhere also changes what reaches the graph.
            SetupSynchronizer(graph, converter, targetCollection, synchronizerProperty, CollectionViewSource.GetDefaultView(eventArgs.NewValue));
        }

        /// <summary>
        /// Common method used for setting up the synchronization between the source and target collections.
        /// The method will create a synchronizer (first time) or update an existing one and attach the source collection.
        /// </summary>
        /// <param name="graph">graph on to which the synchronizer is attached.</param>
        /// <param name="converter">delegate to be used by the synchronizer for converting items in the source collection
        /// to items in the target collection before they are added. The delegate takes in an object and returns an object.</param>
        /// <param name="targetCollection">colleciton to which to propagate changes that occur on the source collection.</param>
        /// <param name="synchronizerProperty">dependency property where the collection view synchronizer is to be stored.</param>
        /// <param name="newSource">new collection view source.</param>
        private static void SetupSynchronizer(Graph graph, Func<object, object> converter, IList targetCollection, DependencyProperty synchronizerProperty, ICollectionView newSource)
        {
            // One synchronizer per graph and property is kept in a private attached property, so a
            // new source reuses it instead of building another that would also write to the same
            // target collection.
            CollectionViewSynchronizer synchronizer = (CollectionViewSynchronizer)graph.GetValue(synchronizerProperty);
            if (synchronizer == null)
            {
                synchronizer = new CollectionViewSynchronizer { TargetCollection = targetCollection };
                // The converter and target are fixed when the synchronizer is first made; later
                // calls only swap the source.
                if (converter != null)
                {
                    synchronizer.ItemConverter = converter;
                }

                graph.SetValue(synchronizerProperty, synchronizer);
            }

            // Setting the source last means the target collection already has its converter when
            // the items arrive.
            synchronizer.SourceCollection = newSource;
        }

        /// <summary>
        /// Event handler for the PlotViewModels dependency property changed event. A synchronizer is created
        /// for the Plots collection in the specified graph and a converter is specified that knows how to
        /// convert an IPlotViewModel into a renderable plot: PlotBase.
        /// </summary>
        /// <param name="d">graph on which the property was changed.</param>
        /// <param name="e">property changed event args.</param>
        private static void OnPlotViewModelsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Each IPlotViewModel becomes a Plot whose DataContext is the view model, so the
            // one-way bindings below follow it; any other item passes through unchanged, letting
            // ready-made plots sit in the same source.
            Func<object, object> converter = (object item) =>
            {
                IPlotViewModel vm = item as IPlotViewModel;

                if (vm != null)
                {
                    Plot p = new Plot() { DataContext = vm };
                    // One-way bindings: changing the plot in the graph never writes back to the
                    // view model.
                    BindingUtility.SetBinding(p, RenderablePlot.RendererProperty, "PlotRenderer", BindingMode.OneWay);
                    BindingUtility.SetBinding(p, PlotBase.VisibilityProperty, "Visibility", BindingMode.OneWay);
                    BindingUtility.SetBinding(p, Plot.VerticalScaleProperty, "VerticalScale", BindingMode.OneWay);
                    BindingUtility.SetBinding(p, Plot.HorizontalScaleProperty, "HorizontalScale", BindingMode.OneWay);
                    BindingUtility.SetBinding(p, RenderablePlot.ZIndexProperty, "ZIndex", BindingMode.OneWay);

                    return p;
                }

                return item;
            };

            // The cast holds because the attached properties are only set through the Graph
            // setters; use on another element throws here.
            Graph g = (Graph)d;
            SetupSynchronizer(g, converter, g.Plots, _plotViewModelsSynchronizerProperty, e);
        }

        /// <summary>
        /// Event handler for the AxesSource dependency property changed event. A synchronizer is created
        /// for the Axes collection in the specified graph. The items in the collection do not need to be converted.
        /// </summary>
        /// <param name="d">graph on which the property was changed.</param>
        /// <param name="e">property changed event args.</param>
        private static void OnAxesSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Graph g = (Graph)d;
            // Axes are placed in the graph as they are, so the source must already hold axis
            // objects.
            SetupSynchronizer(g, null, g.Axes, _axesSynchronizerProperty, e);
        }

        /// <summary>
        /// Event handler for the DefaultPlotRenderersSource dependency property changed event. A synchronizer is created
        /// for the Default PlotRenderers collection in the specified graph. The items in the collection do not need to be converted.
        /// </summary>
        /// <param name="d">graph on which the property was changed.</param>
        /// <param name="e">property changed event args.</param>
        private static void OnDefaultPlotRenderersSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Graph g = (Graph)d;
            // Renderers go in unconverted, like axes.
            SetupSynchronizer(g, null, g.DefaultPlotRenderers, _defaultPlotRenderersSynchronizerProperty, e);
        }

        /// <summary>
        /// Event handler for the ChildrenSource or MarkerViewModels dependency property changed event. A synchronizer is created
        /// for the children collection in the specified graph. A converter is provided that knows how to convert
        /// IGraphMarkerViewModels into GraphMarkers.
        /// </summary>
        /// <param name="d">graph on which the property was changed.</param>
        /// <param name="e">property changed event args.</param>
        private static void OnChildrenSourcesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Markers and other children share the graph's Children collection, so both sources
            // feed one synchronizer. Marker view models are wrapped in a GraphMarker; other items
            // go in as they are.
            Func<object, object> converter = item =>
            {
                if (item is IGraphMarkerViewModel)
                {
                    return new GraphMarker((IGraphMarkerViewModel)item);
                }

                return item;
            };

            Graph g = (Graph)d;
            // Either property may be unset; a missing one counts as empty so the merge still runs.
            IEnumerable currentMarkerViewModelsSource = GetMarkerViewModels(g);
            if (currentMarkerViewModelsSource == null)
            {
                currentMarkerViewModelsSource = Enumerable.Empty<object>();
            }

            IEnumerable currentChildrenSource = GetChildrenSource(g);
            if (currentChildrenSource == null)
            {
                currentChildrenSource = Enumerable.Empty<object>();
            }

            // Markers come before other children. The view of a composite collection follows
            // changes in both sources, so adding to either later also reaches the graph.
            CompositeCollection newSource = new CompositeCollection
            {
                new CollectionContainer { Collection = currentMarkerViewModelsSource },
                new CollectionContainer { Collection = currentChildrenSource }
            };

            // A view is made over the composite collection each time, while the synchronizer, and
            // the target Children, are reused.
            SetupSynchronizer(g, converter, g.Children, _childrenSynchronizerProperty, CollectionViewSource.GetDefaultView(newSource));
        }

        /// <summary>
        /// Creates a new attached property of type IEnumerable with the specified name and update callback.
        /// </summary>
        /// <param name="name">The name of the attached property.</param>
        /// <param name="propertyChangedCallback">The method that handles the attached property change.</param>
        /// <returns>A new attached dependency property where the property owner type is <see cref="GraphExtensions"/>.</returns>
        private static DependencyProperty CreateSynchronizerSourceProperty(string name, PropertyChangedCallback propertyChangedCallback)
        {
            // No default value is given, so an unset source reads as null, which the change
            // handlers treat as no items.
            return DependencyProperty.RegisterAttached(name, typeof(IEnumerable), typeof(GraphExtensions), new PropertyMetadata(propertyChangedCallback));
        }

        /// <summary>
        /// Creates a new attached property of type CollectionViewSynchronizer with the specified name.
        /// </summary>
        /// <param name="name">The name of the attached property.</param>
        /// <returns>A new attached dependency property where the property owner type is <see cref="GraphExtensions"/>.</returns>
        private static DependencyProperty CreateSynchronizerProperty(string name)
        {
            // Holds the synchronizer per graph without showing it as a public property.
            return DependencyProperty.RegisterAttached(name, typeof(CollectionViewSynchronizer), typeof(GraphExtensions));
        }
        #endregion
    }
}
