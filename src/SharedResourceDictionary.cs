using System.Collections.Generic;
using System.Windows;

namespace NationalInstruments.InstrumentFramework.Controls
{
    /// <summary>
    /// This <see cref="ResourceDictionary"/> class loads component resources.
    /// </summary>
    public sealed class SharedResourceDictionary : ResourceDictionary
    {
        /// <summary>
        /// The cache is static and keyed by the URI as given, so every instance that names the same
        /// source reuses the first dictionary loaded from it.
        /// </summary>
        private static readonly IDictionary<System.Uri, ResourceDictionary> _sharedDictionaries
            = new Dictionary<System.Uri, ResourceDictionary>();

        private System.Uri _sourceUri;

        /// <summary>
        /// Gets or sets the uniform resource identifier (URI) to load resources from.
        /// </summary>
        public new System.Uri Source
        {
            get => _sourceUri;

            set
            {
                _sourceUri = new System.Uri(value.OriginalString, value.IsAbsoluteUri ? System.UriKind.Absolute : System.UriKind.Relative);
                // The first instance loads the source and registers itself; later instances merge
                // that cached dictionary rather than parsing the file again.
                if (!_sharedDictionaries.TryGetValue(value, out var ressourceDictionary))
                {
                    base.Source = value;
                    // Because instances are cached statically, the first loaded dictionary stays
                    // alive for the life of the process.
                    _sharedDictionaries.Add(value, this);
                }
                else
                {
                    // Add in the shared ResourceDictionary
                    MergedDictionaries.Add(ressourceDictionary);
                }
            }
        }
    }
}
