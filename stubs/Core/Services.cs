// Stand-in for the maker's service registry (NationalInstruments.Core): working replacements. The
// aggregator keeps one service per type; a query result reads it back.
using System;
using System.Collections.Generic;

namespace NationalInstruments.Core
{
    /// <summary>
    /// Answers queries for services.
    /// </summary>
    public interface IQueryService
    {
        /// <summary>
        /// Queries the service of type <typeparamref name="T"/>.
        /// </summary>
        /// <typeparam name="T">The type of the service.</typeparam>
        /// <returns>The result of the query.</returns>
        QueryResult<T> QueryService<T>() where T : class;
    }

    /// <summary>
    /// Keeps services by type.
    /// </summary>
    public interface IServiceAggregator
    {
        /// <summary>
        /// Registers the service of type <typeparamref name="T"/>, replacing any earlier one.
        /// </summary>
        /// <typeparam name="T">The type of the service.</typeparam>
        /// <param name="service">The service.</param>
        void SetService<T>(object service) where T : class;

        /// <summary>
        /// Gets the service of type <typeparamref name="T"/>.
        /// </summary>
        /// <typeparam name="T">The type of the service.</typeparam>
        /// <returns>The service, or null if none is registered.</returns>
        T GetService<T>() where T : class;
    }

    /// <summary>
    /// Keeps one service per type.
    /// </summary>
    public class ServiceAggregator : IServiceAggregator
    {
        private readonly Dictionary<Type, object> _services = new Dictionary<Type, object>();

        /// <inheritdoc />
        public void SetService<T>(object service) where T : class
        {
            _services[typeof(T)] = service;
        }

        /// <inheritdoc />
        public T GetService<T>() where T : class
        {
            _services.TryGetValue(typeof(T), out object service);
            return service as T;
        }
    }

    /// <summary>
    /// The result of a query for a service.
    /// </summary>
    /// <typeparam name="T">The type of the service.</typeparam>
    public class QueryResult<T> where T : class
    {
        private readonly IServiceAggregator _serviceAggregator;

        /// <summary>
        /// Initializes a new instance of the <see cref="QueryResult{T}"/> class.
        /// </summary>
        /// <param name="serviceAggregator">The services to read from.</param>
        public QueryResult(IServiceAggregator serviceAggregator)
        {
            _serviceAggregator = serviceAggregator;
        }

        /// <summary>
        /// Gets the service registered when it is read, or null.
        /// </summary>
        public T Service => _serviceAggregator.GetService<T>();
    }
}
