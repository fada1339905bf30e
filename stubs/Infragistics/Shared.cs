// Stand-in for the Infragistics shared library: the keyed collection that the stand-in controls use.
using System;
using System.Collections.ObjectModel;

namespace Infragistics.Shared
{
    /// <summary>
    /// A list whose items can also be found by key; an unknown key gives null and IndexOf -1.
    /// </summary>
    public class KeyedList<T> : Collection<T> where T : class
    {
        private readonly Func<T, string> _key;
        internal event Action<T> Added;
        internal event Action Changed;

        internal KeyedList(Func<T, string> key)
        {
            _key = key;
        }

        public T this[string key]
        {
            get
            {
                int index = IndexOf(key);
                return index < 0 ? null : this[index];
            }
        }

        public int IndexOf(string key)
        {
            for (int i = 0; i < Count; i++)
            {
                if (string.Equals(_key(this[i]), key, StringComparison.Ordinal))
                {
                    return i;
                }
            }
            return -1;
        }

        public void AddRange(T[] items)
        {
            foreach (T item in items)
            {
                Add(item);
            }
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            Added?.Invoke(item);
            Changed?.Invoke();
        }

        protected override void SetItem(int index, T item)
        {
            base.SetItem(index, item);
            Added?.Invoke(item);
            Changed?.Invoke();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            Changed?.Invoke();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            Changed?.Invoke();
        }
    }
}
