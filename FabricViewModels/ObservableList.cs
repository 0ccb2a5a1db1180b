using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Fabric.ViewModels
{
    /// <summary>
    /// A list that tells its views when it changes. Changes made between BeginUpdate and
    /// CommitUpdate are told once, at CommitUpdate; any other change is told at once.
    /// </summary>
    public class ObservableList<T> : IEnumerable<T>
    {
        private readonly List<T> _items = new List<T>();
        private int _updating;
        private bool _changed;

        public event EventHandler<CollectionChangedEventArgs> CollectionChanged;

        public int Count => _items.Count;

        public T this[int index] => _items[index];

        public void BeginUpdate()
        {
            _updating++;
        }

        public void CommitUpdate()
        {
            _updating--;
            if (_updating == 0 && _changed)
            {
                _changed = false;
                CollectionChanged?.Invoke(this, new CollectionChangedEventArgs());
            }
        }

        public void Clear() => Change(() => _items.Clear());

        public void Insert(int index, T item) => Change(() => _items.Insert(index, item));

        public void Delete(T item) => Change(() => _items.Remove(item));

        /// <summary>
        /// Replaces every item with the given ones.
        /// </summary>
        public void Set(IEnumerable<T> items)
        {
            var list = items.ToList();
            Change(() =>
            {
                _items.Clear();
                _items.AddRange(list);
            });
        }

        public IEnumerator<T> GetEnumerator() => _items.ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        private void Change(Action change)
        {
            BeginUpdate();
            change();
            _changed = true;
            CommitUpdate();
        }
    }

    public class CollectionChangedEventArgs : EventArgs
    {
    }
}
