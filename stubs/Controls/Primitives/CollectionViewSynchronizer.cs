// Stand-in for the maker's collection synchronizer (NationalInstruments.Controls.Primitives): a
// working replacement that keeps a target list in step with a collection view.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;

namespace NationalInstruments.Controls.Primitives
{
    /// <summary>
    /// Fills a target list with the converted items of a collection view and follows its changes.
    /// </summary>
    public class CollectionViewSynchronizer
    {
        private ICollectionView _sourceCollection;

        /// <summary>
        /// Gets or sets the list that receives the converted items.
        /// </summary>
        public IList TargetCollection { get; set; }

        /// <summary>
        /// Gets or sets the conversion from a source item to a target item; items pass unchanged by default.
        /// </summary>
        public Func<object, object> ItemConverter { get; set; } = item => item;

        /// <summary>
        /// Gets or sets the view to follow. Setting it refills the target; null empties it.
        /// </summary>
        public ICollectionView SourceCollection
        {
            get
            {
                return _sourceCollection;
            }

            set
            {
                if (_sourceCollection != null)
                {
                    _sourceCollection.CollectionChanged -= OnSourceCollectionChanged;
                }

                _sourceCollection = value;
                if (_sourceCollection != null)
                {
                    _sourceCollection.CollectionChanged += OnSourceCollectionChanged;
                }

                Refill();
            }
        }

        private void Refill()
        {
            TargetCollection.Clear();
            if (_sourceCollection != null)
            {
                foreach (object item in _sourceCollection)
                {
                    TargetCollection.Add(ItemConverter(item));
                }
            }
        }

        private void OnSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add when e.NewStartingIndex >= 0:
                    for (int i = 0; i < e.NewItems.Count; i++)
                    {
                        TargetCollection.Insert(e.NewStartingIndex + i, ItemConverter(e.NewItems[i]));
                    }
                    break;
                case NotifyCollectionChangedAction.Remove when e.OldStartingIndex >= 0:
                    for (int i = 0; i < e.OldItems.Count; i++)
                    {
                        TargetCollection.RemoveAt(e.OldStartingIndex);
                    }
                    break;
                case NotifyCollectionChangedAction.Replace when e.NewStartingIndex >= 0:
                    for (int i = 0; i < e.NewItems.Count; i++)
                    {
                        TargetCollection[e.NewStartingIndex + i] = ItemConverter(e.NewItems[i]);
                    }
                    break;
                case NotifyCollectionChangedAction.Move when e.OldStartingIndex >= 0 && e.NewStartingIndex >= 0:
                    // Moved items keep their converted target items.
                    var moved = new List<object>();
                    for (int i = 0; i < e.OldItems.Count; i++)
                    {
                        moved.Add(TargetCollection[e.OldStartingIndex]);
                        TargetCollection.RemoveAt(e.OldStartingIndex);
                    }
                    for (int i = 0; i < moved.Count; i++)
                    {
                        TargetCollection.Insert(e.NewStartingIndex + i, moved[i]);
                    }
                    break;
                default:
                    // A reset, or a change that gives no position.
                    Refill();
                    break;
            }
        }
    }
}
