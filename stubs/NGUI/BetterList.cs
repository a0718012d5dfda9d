// Stand-in for NGUI's BetterList: a list with a size.
using System.Collections;
using System.Collections.Generic;

public class BetterList<T> : IEnumerable<T>
{
    readonly List<T> items = new List<T>();

    /// <summary>
    /// Read-only here; NGUI's size is a writable public field.
    /// </summary>
    public int size { get { return items.Count; } }

    public T this[int i] { get { return items[i]; } set { items[i] = value; } }

    public void Add(T item) { items.Add(item); }

    public void RemoveAt(int index) { items.RemoveAt(index); }

    public void Clear() { items.Clear(); }

    public IEnumerator<T> GetEnumerator() { return items.GetEnumerator(); }

    IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
}
