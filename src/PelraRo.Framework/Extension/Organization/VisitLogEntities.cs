using System;
using PelraRo.Framework.Common.Entities;

namespace PelraRo.Framework.Extension.Organization
{
	/// <summary>
	/// VisitLogEntities 的摘要说明。
	/// </summary>
	/// <p keyFields="VisitLogID" tableName="t_system_visit_log"/>	
	[Serializable]
	public class VisitLogEntities : BaseEntities
	{		
		public VisitLogEntities()
		{
			// Seeds the base collection with an empty VisitLogEntity through ID, matching the
			// other collections.
			this.ID = new VisitLogEntity();
		}
		/// <summary>
		/// 集合索引
		/// </summary>
		public VisitLogEntity this[int index]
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
		public VisitLogEntity GetItem(int index)
		{
			// The cast assumes every stored item is a VisitLogEntity; any other type placed
			// through the base class throws InvalidCastException here.
			return (VisitLogEntity)this.GetEntity(index);
		}
		/// <summary>
		/// 设置集当前合中满足条件的某一项
		/// </summary>
		/// <param name="entity"></param>
		/// <param name="index"></param>
		public void SetItem(VisitLogEntity entity,int index)
		{
			// Argument order is entity first, then index, the reverse of the indexer.
			this.SetEntity(entity,index);
		}
		/// <summary>
		/// 向集合中添加一个指定的集合项
		/// </summary>
		/// <param name="entity"></param>
		public void Add(VisitLogEntity entity)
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
