using System;
using System.Collections.Generic;
using System.Windows;
using NationalInstruments.ContextualHelp;
using NationalInstruments.Core;

namespace NationalInstruments.InstrumentFramework.Controls
{
    /// <summary>
    /// Helper methods and dependency property for help association and handling for InfoTips and Context Help.
    /// </summary>
    public static class HelpSourceExtensions
    {
        /// <summary>
        /// The default help file domain to use to construct help IDs.
        /// </summary>
        public const string DefaultDomain = @"NI.InstrumentFramework";

        /// <summary>
        /// Identifies the HelpSourceId dependency property.
        /// </summary>
        public static readonly DependencyProperty HelpSourceIdProperty =
            DependencyProperty.RegisterAttached("HelpSourceId",
                typeof(string),
                typeof(HelpSourceExtensions),
                new PropertyMetadata(
                    string.Empty,
                    OnHelpSourceIdSourceChanged));

        /// <summary>
        /// Identifies the <see cref="ContextHelpSourceIdProperty"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ContextHelpSourceIdProperty =
            DependencyProperty.RegisterAttached("ContextHelpSourceId",
                typeof(string),
                typeof(HelpSourceExtensions),
                new FrameworkPropertyMetadata(
                    string.Empty,
                    FrameworkPropertyMetadataOptions.Inherits,
                    OnContextHelpSourceIdSourceChanged));

        /// <summary>
        /// Identifies the <see cref="ContextHelpTitleProperty"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ContextHelpTitleProperty =
            DependencyProperty.RegisterAttached("ContextHelpTitle",
                typeof(string),
                typeof(HelpSourceExtensions),
                new FrameworkPropertyMetadata(
                    string.Empty,
                    FrameworkPropertyMetadataOptions.Inherits,
                    OnContextHelpSourceIdSourceChanged));

        /// <summary>
        /// Identifies the <see cref="ContextHelpInfoServiceProperty"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ContextHelpInfoServiceProperty =
            DependencyProperty.RegisterAttached("ContextHelpInfoService",
                typeof(IContextHelpInfoService),
                typeof(HelpSourceExtensions),
                new FrameworkPropertyMetadata(
                    default(IContextHelpInfoService),
                    FrameworkPropertyMetadataOptions.Inherits,
                    OnContextHelpServiceChanged));

        /// <summary>
        /// Identifies the <see cref="ContextHelpHtmlServiceProperty"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ContextHelpHtmlServiceProperty =
            DependencyProperty.RegisterAttached("ContextHelpHtmlService",
                typeof(IContextHelpHtmlService),
                typeof(HelpSourceExtensions),
                new FrameworkPropertyMetadata(
                    default(IContextHelpHtmlService),
                    FrameworkPropertyMetadataOptions.Inherits,
                    OnContextHelpServiceChanged));

        //Used so that QueryServiceProvaiders can be centralized for HelpSource IDs.
        private static readonly Dictionary<Tuple<string, string>, QueryServiceImplementation> _queryServiceProvidersForHelpSource = new Dictionary<Tuple<string, string>, QueryServiceImplementation>();

        #region Public_Methods

        /// <summary>
        /// Set the help source of the InfoTip for this FrameworkElement.
        /// </summary>
        /// <param name="frameworkElement">The FrameworkElement to set the help source on.</param>
        /// <param name="helpSourceId">The unique InfoTip identifier in the help file.</param>
        public static void SetHelpSourceId(FrameworkElement frameworkElement, string helpSourceId)
        {
            frameworkElement.SetValue(HelpSourceIdProperty, helpSourceId);
        }

        /// <summary>
        /// Get the help source identifier of the InfoTip for this FrameworkElement.
        /// </summary>
        /// <param name="frameworkElement">The FrameworkElement to get the help source from.</param>
        /// <returns>The help source ID if one exists. Otherwise, returns null or string.empty.</returns>
        public static string GetHelpSourceId(FrameworkElement frameworkElement)
        {
            return (string)frameworkElement.GetValue(HelpSourceIdProperty);
        }

        /// <summary>
        /// Sets the context help source identifier.
        /// </summary>
        public static void SetContextHelpSourceId(DependencyObject dependencyObject, string helpSourceId)
        {
            dependencyObject.SetValue(ContextHelpSourceIdProperty, helpSourceId);
        }

        /// <summary>
        /// Gets the context help source identifier.
        /// </summary>
        public static string GetContextHelpSourceId(DependencyObject dependencyObject)
        {
            return (string)dependencyObject.GetValue(ContextHelpSourceIdProperty);
        }

        /// <summary>
        /// Sets the context help title.
        /// </summary>
        public static void SetContextHelpTitle(DependencyObject dependencyObject, string helpSourceId)
        {
            dependencyObject.SetValue(ContextHelpTitleProperty, helpSourceId);
        }

        /// <summary>
        /// Gets the context help title.
        /// </summary>
        public static string GetContextHelpTitle(DependencyObject dependencyObject)
        {
            return (string)dependencyObject.GetValue(ContextHelpTitleProperty);
        }

        /// <summary>
        /// Sets the context help info service.
        /// </summary>
        public static void SetContextHelpInfoService(DependencyObject dependencyObject, IContextHelpInfoService contextHelpInfoService)
        {
            dependencyObject.SetValue(ContextHelpInfoServiceProperty, contextHelpInfoService);
        }

        /// <summary>
        /// Gets the context help info service.
        /// </summary>
        public static IContextHelpInfoService GetContextHelpInfoService(DependencyObject dependencyObject)
        {
            return (IContextHelpInfoService)dependencyObject.GetValue(ContextHelpInfoServiceProperty);
        }

        /// <summary>
        /// Sets the context help html service.
        /// </summary>
        public static void SetContextHelpHtmlService(DependencyObject dependencyObject, IContextHelpHtmlService contextHelpHtmlService)
        {
            dependencyObject.SetValue(ContextHelpHtmlServiceProperty, contextHelpHtmlService);
        }

        /// <summary>
        /// Gets the context help html service.
        /// </summary>
        public static IContextHelpHtmlService GetContextHelpHtmlService(DependencyObject dependencyObject)
        {
            return (IContextHelpHtmlService)dependencyObject.GetValue(ContextHelpHtmlServiceProperty);
        }

        #endregion

        #region Private_Methods
        
        /// <summary>
        /// Setting HelpSourceId wires the InfoTip and also copies the id to the inherited
        /// ContextHelpSourceId. That copy triggers OnContextHelpSourceIdSourceChanged.
        /// </summary>
        private static void OnHelpSourceIdSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Only FrameworkElement targets are supported. Attaching to any other type throws
            // here.
            var frameworkElement = (FrameworkElement)d;
            var helpSourceId = (string)frameworkElement.GetValue(HelpSourceIdProperty);

            // Helper will construct a full help ID using the passed help ID.  It will also create
            // a unique ID used by InfoTips to handle duplicly named help IDs.
            var fullHelpId = HelpCommonHelpers.CreateFullHelpId(DefaultDomain, helpSourceId, null);
            // The cast requires the element to be a PlatformVisual, otherwise this throws.
            InfoTipHelper.SetupInfoTip((PlatformVisual)frameworkElement, string.Empty, fullHelpId);
            // The context help id is inherited, so child elements without their own id pick it up
            // as well.
            SetContextHelpSourceId(frameworkElement, helpSourceId);
        }

        /// <summary>
        /// Shared by ContextHelpSourceId and ContextHelpTitle. It reads both current values, so
        /// changing either rebuilds the provider with the pair.
        /// </summary>
        private static void OnContextHelpSourceIdSourceChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            var contextHelpTitle = (string)dependencyObject.GetValue(ContextHelpTitleProperty);
            var helpSourceId = (string)dependencyObject.GetValue(ContextHelpSourceIdProperty);

            // Helper will construct a full help ID using the passed help ID.  It will also create
            // a unique ID used by InfoTips to handle duplicly named help IDs.
            var fullHelpId = HelpCommonHelpers.CreateFullHelpId(DefaultDomain, helpSourceId, null);

            // Every change replaces the element's service provider, including one set through
            // ContextHelpInfoService.
            SetContextHelpServiceFromHelpID(dependencyObject, fullHelpId, contextHelpTitle);
        }

        /// <summary>
        /// Elements with the same full id and title share one cached provider instance. Entries are
        /// added and never removed.
        /// </summary>
        private static void SetContextHelpServiceFromHelpID(DependencyObject dependencyObject, string fullHelpId, string contextHelpTitle)
        {
            // add query service implementation to the dependency context object service registry
            var helpSourceKey = new Tuple<string, string>(fullHelpId, contextHelpTitle);
            var helpSourceValue = default(QueryServiceImplementation);
            // Reuses the cached provider so the default services are created once per id and title
            // pair.
            if (!_queryServiceProvidersForHelpSource.TryGetValue(helpSourceKey, out helpSourceValue))
            {
                helpSourceValue = new QueryServiceImplementation();
                helpSourceValue.SetService<IContextHelpInfoService>(new DefaultContextHelpInfoService(fullHelpId, contextHelpTitle, true));
                // The HTML service starts with empty content.
                helpSourceValue.SetService<IContextHelpHtmlService>(new DefaultContextHelpHtmlService(string.Empty));
                _queryServiceProvidersForHelpSource.Add(helpSourceKey, helpSourceValue);
            }

            ((PlatformVisual)dependencyObject).SetServiceProvider(helpSourceValue);
        }

        /// <summary>
        /// An explicitly set info service replaces any provider derived from the help id. Clearing
        /// the info service to null leaves the current provider in place.
        /// </summary>
        private static void OnContextHelpServiceChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            var contextHelpInfoService = GetContextHelpInfoService(dependencyObject);
            var contextHelpHtmlService = GetContextHelpHtmlService(dependencyObject);

            // Without an info service there is nothing to register, so only an HTML service set on
            // its own has no effect.
            if (contextHelpInfoService != null)
            {
                // add query service implementation to the dependency context object service registry
                var queryServiceImplementation = new QueryServiceImplementation();
                queryServiceImplementation.SetService<IContextHelpInfoService>(contextHelpInfoService);
                // If no HTML service was given, an empty default is used so queries for it still
                // succeed.
                queryServiceImplementation.SetService<IContextHelpHtmlService>(contextHelpHtmlService ?? new DefaultContextHelpHtmlService(string.Empty));
                ((PlatformVisual)dependencyObject).SetServiceProvider(queryServiceImplementation);
            }
        }
        #endregion

        #region QueryServiceImplementation_Class

        // Implementation of IQueryService, used to register context help implementation with the belief that this can be extended in the future.
        private sealed class QueryServiceImplementation : IQueryService
        {
            /// <summary>
            /// Holds the services registered through SetService, one per service type.
            /// </summary>
            private readonly IServiceAggregator _serviceAggregator = new ServiceAggregator();
            
            #region IQueryService Members

            /// <summary>
            /// Returns a new result object on every query. The result wraps the shared aggregator,
            /// so it reflects the services registered at lookup time.
            /// </summary>
            public QueryResult<T> QueryService<T>() where T : class
            {
                return new QueryResult<T>(_serviceAggregator);
            }
            #endregion

            /// <summary>
            /// Registers a service under type T, which is what QueryService finds.
            /// </summary>
            public void SetService<T>(object service) where T : class
            {
                _serviceAggregator.SetService<T>(service);
            }
        }
        #endregion
    }
}
