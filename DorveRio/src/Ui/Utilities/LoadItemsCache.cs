/*
 * Keeps a list that fills from a query in blocks of up to 100 items and raises collection-changed
 * events so bound views refresh. OnItemAppearing calls AddItems when the last item held scrolls
 * into view, and AddItems skips as many query rows as are already held.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace DorveRio.Ui.Utilities
{
    public class LoadItemsCache<T> : List<T>, INotifyCollectionChanged
    {
        private const int LoadBlockSize = 100;
        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public void AddRange(IList<T> items)
        {
            foreach (var item in items)
                Add(item);

            this.CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, items));
        }

        public void Reset()
        {
            this.CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public void OnItemAppearing<TItem>(object appearingItem, IQueryable<TItem> queryItems, Func<TItem, T> createItem)
        {
            if (this.Count == 0)
                return;

            // Nothing loads while fewer than one block (100) is held, so a list shorter than a
            // block never pages.
            if (this.Count < LoadItemsCache<T>.LoadBlockSize)
            {
                return;
            }

            if (this[this.Count - 1].Equals(appearingItem))
            {
                AddItems(queryItems, createItem);
            }
        }

        public void AddItems<TItem>(IQueryable<TItem> queryItems, Func<TItem, T> createItem)
        {
            // Example: with 100 items held, query rows 101 to 200 are converted; skipCount reaches
            // -100 at row 200 and the loop stops.
            int skipCount = this.Count;

            List<T> items = new List<T>();
            foreach (var item in queryItems)
            {
                skipCount--;
                if (skipCount < 0)
                {
                    items.Add(createItem(item));

                    if (skipCount <= -LoadBlockSize)
                        break;
                }
            }

            this.AddRange(items);
        }
    }
}
