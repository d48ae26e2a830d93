/*
 * Typed list of DeptUserEntity over BaseEntities. Each member forwards to a base method and casts
 * the result back to DeptUserEntity.
 */
namespace PelraRo.Framework.Extension.Organization
{
	using System;
	using PelraRo.Framework.Common.Entity;
	using PelraRo.Framework.Common.Entities;

	[Serializable()]
	public class DeptUserEntities:BaseEntities
	{
		public DeptUserEntities()
		{
			// Stores an empty DeptUserEntity in the base ID member before any item is added.
			ID = new DeptUserEntity();
		}

		public DeptUserEntity this[int index]
		{
			get
			{
				// The cast throws InvalidCastException if the base list holds another entity type
				// at this index.
				return  (DeptUserEntity)GetEntity(index);
			}
			set
			{
				SetEntity(value, index);
			}
		}

		public DeptUserEntity GetItem(int index)
		{
			return  (DeptUserEntity)GetEntity(index);
		}

		public void SetItem(DeptUserEntity entity , int index)
		{
			SetEntity(entity, index);
		}

		public void Add(DeptUserEntity entity)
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
			get
			{
				return CountEntity();
			}
		}

	}
}
