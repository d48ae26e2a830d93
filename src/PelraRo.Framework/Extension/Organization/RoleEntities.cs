/*
 * Typed list of RoleEntity over BaseEntities. Each member forwards to a base method and casts back
 * to RoleEntity.
 */
namespace PelraRo.Framework.Extension.Organization
{
	using System;
	using PelraRo.Framework.Common.Entity;
	using PelraRo.Framework.Common.Entities;

	[Serializable()]
	public class RoleEntities:BaseEntities
	{
		public RoleEntities()
		{
			// Stores an empty RoleEntity in the base ID member before any item is added.
			ID = new RoleEntity();
		}

		public RoleEntity this[int index]
		{
			get
			{
				// The cast throws InvalidCastException if the base list holds another entity type
				// at this index.
				return  (RoleEntity)GetEntity(index);
			}
			set
			{
				SetEntity(value, index);
			}
		}

		public RoleEntity GetItem(int index)
		{
			return  (RoleEntity)GetEntity(index);
		}

		public void SetItem(RoleEntity entity , int index)
		{
			SetEntity(entity, index);
		}

		public void Add(RoleEntity entity)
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
