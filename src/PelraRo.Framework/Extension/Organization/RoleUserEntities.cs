/*
 * Typed list of RoleUserEntity over BaseEntities. Each member forwards to a base method and casts
 * the result back to RoleUserEntity.
 */
namespace PelraRo.Framework.Extension.Organization
{
	using System;
	using PelraRo.Framework.Common.Entity;
	using PelraRo.Framework.Common.Entities;

	[Serializable()]
	public class RoleUserEntities:BaseEntities
	{
		public RoleUserEntities()
		{
			// Stores an empty RoleUserEntity in the base ID member before any item is added.
			ID = new RoleUserEntity();
		}

		public RoleUserEntity this[int index]
		{
			get
			{
				// The cast throws InvalidCastException if the base list holds another entity type
				// at this index.
				return  (RoleUserEntity)GetEntity(index);
			}
			set
			{
				SetEntity(value, index);
			}
		}

		public RoleUserEntity GetItem(int index)
		{
			return  (RoleUserEntity)GetEntity(index);
		}

		public void SetItem(RoleUserEntity entity , int index)
		{
			SetEntity(entity, index);
		}

		public void Add(RoleUserEntity entity)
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
