/*
 * Keeps one PropertyChanged subscription for each item occurrence in the collection.
 * OnCollectionChanged adds or drops subscriptions from the items each add, remove or replace
 * carries, then passes the event on. Any item property change then becomes a Reset notice, so
 * bound views rebuild the whole list.
 */
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace TormeLia
{
    /// <summary>
    /// An ObservableCollection that also reports a change of any of its items, as a Reset, so a
    /// bound list redraws an item whose text changed.
    /// </summary>
    public class ItemsChangeObservableCollection<T> : ObservableCollection<T> where T : INotifyPropertyChanged
    {
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            // Move and Reset leave subscriptions as they are, since moving an item keeps it in the
            // collection.
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                RegisterPropertyChanged(e.NewItems);
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                UnRegisterPropertyChanged(e.OldItems);
            }
            else if (e.Action == NotifyCollectionChangedAction.Replace)
            {
                // The old item is unsubscribed before the new one is hooked, so a replaced item no
                // longer raises Resets.
                UnRegisterPropertyChanged(e.OldItems);
                RegisterPropertyChanged(e.NewItems);
            }
            base.OnCollectionChanged(e);
        }

        /// <summary>
        /// Clear raises only a Reset without the old items, so they are released here first.
        /// </summary>
        protected override void ClearItems()
        {
            UnRegisterPropertyChanged(this);
            base.ClearItems();
        }

        private void RegisterPropertyChanged(IList items)
        {
            if (items != null)
            {
                foreach (INotifyPropertyChanged item in items)
                {
                    if (item != null)
                    {
                        item.PropertyChanged += new PropertyChangedEventHandler(Item_PropertyChanged);
                    }
                }
            }
        }

        private void UnRegisterPropertyChanged(IList items)
        {
            if (items != null)
            {
                foreach (INotifyPropertyChanged item in items)
                {
                    if (item != null)
                    {
                        // A new delegate to the same method on the same instance equals the one
                        // added, so this removes one subscription. An item added twice keeps one
                        // subscription for each copy.
                        item.PropertyChanged -= new PropertyChangedEventHandler(Item_PropertyChanged);
                    }
                }
            }
        }

        private void Item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Calls base directly, so the Reset skips this class's subscription bookkeeping.
            base.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
}
