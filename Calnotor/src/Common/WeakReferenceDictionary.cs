/*
 * Maps keys to values held only by weak references, so an entry does not keep its value alive.
 * Entries whose target has been collected are removed lazily: TryGetValue removes such a dead
 * entry when it finds one. ContainsKey, the indexer, Compact, Values and Count all go through
 * TryGetValue, so reading can mutate the map. Key enumeration, pair enumeration and pair-based
 * operations throw NotSupportedException; Values is the only way to list contents.
 */
namespace Calnotor.Common
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;

    [DebuggerDisplay("Count = {Count}")]
    public class WeakReferenceDictionary<TKey, TValue> : IDictionary<TKey, TValue> where TValue : class
    {
        private readonly Dictionary<TKey, WeakReference<TValue>> m_Items = new Dictionary<TKey, WeakReference<TValue>>();

        public void Add(TKey key, TValue value)
        {
            InternalAdd(key, value, false);
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            WeakReference<TValue> wr;
            // A key whose target is gone counts as absent, and its entry is removed on the spot.
            if (m_Items.TryGetValue(key, out wr))
                if (wr.TryGetTarget(out value))
                    return true;
                else
                    m_Items.Remove(key); // zombie, we can clean it now
            value = default(TValue);
            return false;
        }

        public bool Remove(TKey key)
        {
            return m_Items.Remove(key);
        }

        public bool ContainsKey(TKey key)
        {
            TValue dummy;
            return TryGetValue(key, out dummy);
        }

        public TValue this[TKey key]
        {
            // A missing or collected key yields null rather than throwing KeyNotFoundException.
            get
            {
                TValue value;
                TryGetValue(key, out value);
                return value;
            }
            set
            {
                // The setter always replaces the target inside any existing WeakReference.
                InternalAdd(key, value, true);
            }
        }

        public void Compact()
        {
            // Takes a snapshot of the keys because ContainsKey may remove entries, which would
            // break live enumeration of the dictionary.
            var keys = m_Items.Keys.ToArray();
            for (int i = 0, iMax = keys.Length; i < iMax; ++i)
            {
                ContainsKey(keys[i]); // cleans if expired
            }
        }

        private List<TValue> GetValues()
        {
            // gets the valid list of values
            var keys = m_Items.Keys.ToArray();
            var values = new List<TValue>();
            for (int i = 0, iMax = keys.Length; i < iMax; ++i)
            {
                TValue value;
                if (TryGetValue(keys[i], out value))
                    values.Add(value);
            }
            return values;
        }

        public IEnumerable<TValue> Values
        {
            get { return GetValues(); }
        }

        public ICollection<TKey> Keys
        {
            get { throw new NotSupportedException(); }
        }

        #region IDictionary implementation

        ICollection<TValue> IDictionary<TKey, TValue>.Values
        {
            get { return GetValues(); }
        }

        /// <summary>
        /// Costs a full pass that builds a new list and drops dead entries. The result can drop
        /// later as values are collected.
        /// </summary>
        public int Count
        {
            get { return GetValues().Count; }
        }

        public bool IsReadOnly
        {
            get { throw new NotSupportedException(); }
        }

        private void InternalAdd(TKey key, TValue value, bool overwrite)
        {
            WeakReference<TValue> wr;
            if (m_Items.TryGetValue(key, out wr))
            {
                TValue tmpValue;
                // Add throws on a duplicate only while the old target is alive; a dead entry is
                // reused. The indexer overwrites in either case.
                if (overwrite || !wr.TryGetTarget(out tmpValue))
                    wr.SetTarget(value);
                else
                    throw new ArgumentException("Adding duplicate key.");
                return;
            }
            wr = new WeakReference<TValue>(value);
            m_Items.Add(key, wr);
        }

        public void Add(KeyValuePair<TKey, TValue> item)
        {
            InternalAdd(item.Key, item.Value, false);
        }

        public void Clear()
        {
            m_Items.Clear();
        }

        public bool Contains(KeyValuePair<TKey, TValue> item)
        {
            throw new NotSupportedException();
        }

        public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
        {
            throw new NotSupportedException();
        }

        public bool Remove(KeyValuePair<TKey, TValue> item)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// foreach over the dictionary throws; use Values, whose list holds strong references while
        /// the caller keeps it.
        /// </summary>
        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            throw new NotSupportedException();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            throw new NotSupportedException();
        }
        #endregion
    }
}
