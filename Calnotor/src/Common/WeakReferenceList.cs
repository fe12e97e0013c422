/*
 * Holds items weakly in insertion order. GetItems returns the live targets and drops entries that
 * have been collected.
 */
namespace Calnotor.Common
{
    using System;
    using System.Collections.Generic;

    public class WeakReferenceList<T> where T : class
    {
        private readonly List<WeakReference<T>> m_Items = new List<WeakReference<T>>();

        public List<T> GetItems()
        {
            var items = new List<T>();
            for (int i = 0; i < m_Items.Count; i++)
            {
                T item;
                if (m_Items[i].TryGetTarget(out item))
                {
                    items.Add(item);
                }
                else
                {
                    // Removing an entry shifts the later ones down, so the index is stepped back
                    // to avoid skipping the next one.
                    m_Items.RemoveAt(i);
                    i--;
                }
            }
            return items;
        }

        public void Add(T item)
        {
            m_Items.Add(new WeakReference<T>(item));
        }

        public void Clear()
        {
            m_Items.Clear();
        }
    }
}
