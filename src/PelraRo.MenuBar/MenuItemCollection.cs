/*
 * Stores MenuItem objects in an ArrayList with index access and serves as its own enumerator.
 * GetEnumerator resets the single m_position field and returns the collection itself, so each
 * foreach starts from the first item, and two enumerations running at once share and move the same
 * position.
 */
namespace PelraRo.MenuBar
{
    using System;
    using System.Collections;

    [Serializable]
    public sealed class MenuItemCollection : IEnumerable, IEnumerator
    {
        private int m_position; ///	Allows us to iterate.//
        private ArrayList m_values;

        public MenuItemCollection()
        {
            // A position of -1 sits before the first item, so the first MoveNext moves to index 0.
            m_position = -1;
            m_values = new ArrayList();
        }

        public MenuItem this[int index]
        {
            get { return GetItem(index); }
            set { SetItem(value, index); }
        }

        //-------------------------------------------------
        //  Set and Get methods.
        //-------------------------------------------------
        public MenuItem GetItem(int index)
        {
            return (MenuItem)m_values[index];
        }

        public void SetItem(MenuItem item, int index)
        {
            m_values[index] = item;
        }

        //-------------------------------------------------
        //  Collection specific methods.
        //-------------------------------------------------
        public void Add(MenuItem item)
        {
            // Null items are skipped without error, so Count grows only when a non-null item is
            // added.
            if (item != null)
                m_values.Add(item);
        }

        public void Remove(int index)
        {
            m_values.RemoveAt(index);
        }

        public void Clear()
        {
            m_values.Clear();
        }

        public int Count
        {
            get { return m_values.Count; }
        }

        //-------------------------------------------------
        //  Standard IEnumerable methods.
        //-------------------------------------------------
        public IEnumerator GetEnumerator()
        {
            Reset();
            return this;
        }

        public void Reset()
        {
            m_position = -1;
        }

        public object Current
        {
            get
            {
                // Read before the first MoveNext, this asks for index -1, which ArrayList rejects
                // with ArgumentOutOfRangeException.
                return GetItem(m_position);
            }
        }

        public bool MoveNext()
        {
            // With Count 3 the position goes -1, 0, 1, 2, and then MoveNext returns false and
            // leaves it at 2. On an empty collection it returns false at once.
            if (m_position < Count - 1)
            {
                m_position++;
                return true;
            }
            else return false;
        }
    }
}
