// Part of the Xamarin.Essentials stand-in: the thread-safe list behind Browser.OpenedUris and Permissions.Requested.
using System.Collections;
using System.Collections.Generic;

namespace Xamarin.Essentials
{
    /// <summary>
    /// A list whose every operation takes one lock; enumeration walks a snapshot.
    /// </summary>
    internal sealed class SynchronizedList<T> : IList<T>
    {
        private readonly object _lock = new object();
        private readonly List<T> _items = new List<T>();

        public T this[int index]
        {
            get
            {
                lock (_lock)
                {
                    return _items[index];
                }
            }
            set
            {
                lock (_lock)
                {
                    _items[index] = value;
                }
            }
        }

        public int Count
        {
            get
            {
                lock (_lock)
                {
                    return _items.Count;
                }
            }
        }

        public bool IsReadOnly => false;

        public void Add(T item)
        {
            lock (_lock)
            {
                _items.Add(item);
            }
        }

        public void Clear()
        {
            lock (_lock)
            {
                _items.Clear();
            }
        }

        public bool Contains(T item)
        {
            lock (_lock)
            {
                return _items.Contains(item);
            }
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            lock (_lock)
            {
                _items.CopyTo(array, arrayIndex);
            }
        }

        public int IndexOf(T item)
        {
            lock (_lock)
            {
                return _items.IndexOf(item);
            }
        }

        public void Insert(int index, T item)
        {
            lock (_lock)
            {
                _items.Insert(index, item);
            }
        }

        public bool Remove(T item)
        {
            lock (_lock)
            {
                return _items.Remove(item);
            }
        }

        public void RemoveAt(int index)
        {
            lock (_lock)
            {
                _items.RemoveAt(index);
            }
        }

        public IEnumerator<T> GetEnumerator()
        {
            lock (_lock)
            {
                return new List<T>(_items).GetEnumerator();
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
