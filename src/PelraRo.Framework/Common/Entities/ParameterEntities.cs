/*
 * Serializable list of ParameterEntity objects with indexed access, add, remove, clear and count,
 * which also serves as its own enumerator. Enumeration state lives in one position field, so only
 * one pass can be under way at a time.
 */
using System;
using System.Collections;
using PelraRo.Framework.Common.Entity;


namespace PelraRo.Framework.Common.Entities
{
    [Serializable]
    public sealed class ParameterEntities : IEnumerable, IEnumerator
    {
        #region 内部维护成员声明
        /// <summary>
        /// Enumeration index, where -1 means before the first item; GetEnumerator does not reset
        /// it.
        /// </summary>
        private  int m_position;
        private  ArrayList m_values;   		
        #endregion


        #region 构造函数
        /// <summary>
        /// 构造一个新的ParameterEntities对象.
        /// </summary>
        public ParameterEntities()
        {
            this.m_position = -1;
            this.m_values = new ArrayList();
        }
        #endregion

        #region 属性
        /// <summary>
        /// The indexer forwards to GetItem and SetItem, so an index outside 0 to Count-1 throws
        /// from the ArrayList, and setting never grows the list.
        /// </summary>
        public ParameterEntity this [int index]
        {
            get {return this.GetItem(index);}
            set {this.SetItem(value, index);}
        }
        #endregion

        #region 方法
        /// <summary>
        /// 获取指定位置的ParameterEntity对象.
        /// </summary>
        /// <param name="index">指定位置</param>
        /// <returns>指定位置的ParameterEntity对象</returns>
        public ParameterEntity GetItem(int index)
        {
            return (ParameterEntity)this.m_values[index]; 
        }

        /// <summary>
        /// 把指定的ParameterEntity对象放在指定位置,原有的被替换.
        /// </summary>
        /// <param name="entity">指定的ParameterEntity对象</param>
        /// <param name="index">指定位置</param>
        public void SetItem(ParameterEntity entity, int index)
        {
            this.m_values[index] = entity;
        }

        /// <summary>
        /// 把指定的ParameterEntity对象加到当前的集合当中.
        /// </summary>
        /// <param name="entity">指定的ParameterEntity对象</param>
        public void Add(ParameterEntity entity)
        {
            // A null entity is ignored and leaves Count unchanged.
            if (entity != null)
                this.m_values.Add(entity);
        }

        /// <summary>
        /// 删除指定位置的ParameterEntity对象
        /// </summary>
        /// <param name="index">指定位置</param>	
        public void Remove(int index)
        {
            this.m_values.RemoveAt(index);
        }

        /// <summary>
        /// 清空所有的ParameterEntity对象.
        /// </summary>
        public void Clear()
        {
            this.m_values.Clear();
        }
        #endregion


        #region 属性

        /// <summary>
        /// 获取集合所包含的ParameterEntity的个数
        /// </summary>
        public int Count
        {
            get {return this.m_values.Count;}
        }
        #endregion

        #region 实现IEnumerable和IEnumerator接口的实现
        public IEnumerator GetEnumerator()
        {			
            // No Reset is done here: after one full foreach the position stays on the last item,
            // so Reset must be called before enumerating again or the next foreach yields nothing.
            return this;
        }

        public void Reset()
        {
            this.m_position = -1;
        }

        public Object Current
        {		
            get {return this.GetItem(this.m_position); }
        }

        public bool MoveNext()  
        {
            // The position advances only while another item follows, e.g. with two items it goes
            // -1, 0, 1, and then MoveNext returns false.
            if ( this.m_position < this.Count - 1 ) 
            {
                this.m_position ++ ;
                return true;
            }
            else
                return false;
        }
        #endregion
    }
}
