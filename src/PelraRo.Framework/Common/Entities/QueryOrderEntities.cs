/*
 * Stores QueryOrderEntity items in an ArrayList behind a typed indexer, and is its own enumerator.
 * GetEnumerator returns this, so every foreach shares the one cursor field m_position. That cursor
 * is rewound only by Reset, so Reset has to run before a second pass over the same collection.
 */
using System;
using System.Collections;
using PelraRo.Framework.Common.Entity;

namespace PelraRo.Framework.Common.Entities
{
	/// <summary>
	/// QueryOrderEntity的集合类，实现索引器和枚举访问
	/// </summary>
	[Serializable]
	public sealed class QueryOrderEntities : IEnumerable, IEnumerator
	{
		private int		m_position;                     // 当前的位置
		private ArrayList m_values = new ArrayList();	// 主数据

		public QueryOrderEntities()
		{
			// -1 marks the position before the first entry; Current is valid only after MoveNext
			// returns true.
			m_position = -1;
			m_values = new ArrayList();
		}

		#region Public Properties

		public QueryOrderEntity this[int index]
		{
			get { return GetItem(index); }
			set { SetItem(value, index); }
		}

        public QueryOrderEntity GetItem(int index)
		{
			return (QueryOrderEntity) m_values[index];
		}
		public void SetItem(QueryOrderEntity entity, int index)
		{
			m_values[index] = entity;
		}

		public void Add(QueryOrderEntity entity)
		{
			// Nulls are skipped, so callers can pass an unchecked entry.
			if (entity != null)
				m_values.Add(entity);
		}

		public void Remove(int index)
		{
			m_values.RemoveAt(index);
		}

		public void Clear()
		{
			m_values.Clear();	
		}

		public Int32 Count
		{
			get { return m_values.Count; }
		}

		#endregion

		#region IEnumerable 成员

		public IEnumerator GetEnumerator()
		{
			return this;
		}

		#endregion

		#region IEnumerator 成员

		public void Reset()
		{
			m_position = -1;
		}

		public object Current
		{
			get { return this.GetItem(m_position); }
		}
	
		public bool MoveNext()
		{
			// For example, with one entry the first call moves to 0 and returns true, and the
			// second finds 0 < 0 false.
			if(m_position < Count-1)
			{
				m_position++;
				return true;
			}
			return false;
		}

		#endregion
	}
}
