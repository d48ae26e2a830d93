/*
 * DeptEntity collection over BaseEntities whose members forward to the base entity methods; reads
 * cast the stored items back to DeptEntity.
 */
using System;
using PelraRo.Framework.Common.Entity;
using PelraRo.Framework.Common.Entities;

namespace PelraRo.Framework.Extension.Organization
{
	[Serializable()]
	public class DeptEntities:BaseEntities
	{
		public DeptEntities()
		{
			// The base's ID member is given a blank DeptEntity on construction.
			ID=new DeptEntity();
		}

		public DeptEntity this [int index]
		{
			set{SetItem(value,index);}
			get{return GetItem(index);}
		}
		
		public DeptEntity GetItem(int index)
		{
			// The cast throws if a non-null item of another type is stored at that index.
			return (DeptEntity)GetEntity(index);
		}

		public void SetItem(DeptEntity entity,int index)
		{
			SetEntity(entity,index);
		}
			
		public void Add(DeptEntity entity)
		{
			AddEntity(entity);
		}
	
		public void Remove(int index)
		{
			RemoveEntity(index);
		}

		public void Clear()
		{
			ClearEntity();
		}
	
		public int Count
		{
			get{return CountEntity();}
		}
	}
}
