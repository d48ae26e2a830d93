/*
 * Keeps menu items in an ArrayList and acts as its own enumerator. GetEnumerator resets a single
 * shared cursor and returns the collection itself, so starting a second enumeration restarts the
 * first.
 */
using System;
using System.Collections;

namespace PelraRo.WebControls
{
	[Serializable()]
	public sealed class MenuItemCollection : ICollection , IEnumerator
	{
		#region "global"

		private int m_position;
		private ArrayList m_values;

		#endregion

		#region "constructor"
    
		public MenuItemCollection() 
		{
			m_position = -1;
			m_values = new ArrayList();
		}

		#endregion

		#region "public methods"

		public MenuItem this[int index]
		{
			get
			{
				return this.GetItem(index);
			}
			set
			{
				this.SetItem(value, index);
			}
		}

		public MenuItem GetItem(int index)
		{
			return (MenuItem)m_values[index];
		}

		public void SetItem(MenuItem item, int index)
		{
			m_values[index] = item;
		}

		public void Add(MenuItem item)
		{
			// Null items are dropped without error.
			if (item != null)
				m_values.Add(item);
		}
					
		public void Remove (int index)
		{
			m_values.RemoveAt(index);
		}

		public void Clear()
		{
			m_values.Clear();
		}

		public int Count
		{
			get
			{
				return m_values.Count;
			}
		}

        #endregion
        #region "interface methods"

		// ICollection lets the page parser fill Items from a MenuBar's markup.
		public void CopyTo(Array array, int index)
		{
			m_values.CopyTo(array, index);
		}

		public bool IsSynchronized
		{
			get { return false; }
		}

		public object SyncRoot
		{
			get { return this; }
		}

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
				// Reading this before the first MoveNext uses index -1, and the ArrayList throws.
				return this.GetItem(m_position);
			}
		}

		public bool MoveNext()
		{
			// With three items the cursor moves from -1 to 0, 1 and 2, then MoveNext returns
			// false.
			if (m_position < Count - 1)
			{
				m_position ++;
				return true;
			}
			else
				return false;
		}

		#endregion
	}
}
