using System;
using PelraRo.Framework.Common.Entities;

namespace PelraRo.Framework.Extension.Privilege
{
	/// <summary>
	/// PrivilegeEntities 的摘要说明。
	/// </summary>
	/// <p keyFields="PrivilegeID" tableName="t_system_privilege"/>	
	[Serializable]
	public class PrivilegeEntities : BaseEntities
	{		
		public PrivilegeEntities()
		{
			// Seeds the base collection with an empty PrivilegeEntity through ID, matching the
			// other collections.
			this.ID = new PrivilegeEntity();
		}
		/// <summary>
		/// 集合索引
		/// </summary>
		public PrivilegeEntity this[int index]
		{
			get 
			{
				return this.GetItem(index);
			}
			set
			{
				this.SetItem(value,index);
			}
		}
		
		/// <summary>
		/// 获得集当前合中满足条件的某一项
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public PrivilegeEntity GetItem(int index)
		{
			// The cast assumes every stored item is a PrivilegeEntity; any other type placed
			// through the base class throws InvalidCastException here.
			return (PrivilegeEntity)this.GetEntity(index);
		}
		/// <summary>
		/// 设置集当前合中满足条件的某一项
		/// </summary>
		/// <param name="entity"></param>
		/// <param name="index"></param>
		public void SetItem(PrivilegeEntity entity,int index)
		{
			// Argument order is entity first, then index, the reverse of the indexer.
			this.SetEntity(entity,index);
		}
		/// <summary>
		/// 向集合中添加一个指定的集合项
		/// </summary>
		/// <param name="entity"></param>
		public void Add(PrivilegeEntity entity)
		{
			this.AddEntity(entity);
		}
		/// <summary>
		/// 移除集合中指定位置的子项
		/// </summary>
		/// <param name="index"></param>
		public void Remove(int index)
		{
			this.RemoveEntity(index);
		}
		/// <summary>
		/// 清空集合
		/// </summary>
		public void Clear()
		{
			this.ClearEntity();
		}
		/// <summary>
		/// 获得集合中的子项数量
		/// </summary>
		public int Count
		{
			get
			{
				return this.CountEntity();
			}
		}
	}

}
