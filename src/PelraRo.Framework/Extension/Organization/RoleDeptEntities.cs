/*
 * Typed list of RoleDeptEntity over BaseEntities. Each member forwards to a base method and casts
 * the result back to RoleDeptEntity.
 */
namespace PelraRo.Framework.Extension.Organization
{
	using System;
	using PelraRo.Framework.Common.Entity;
	using PelraRo.Framework.Common.Entities;

	[Serializable()]
	public class RoleDeptEntities:BaseEntities
	{
		public RoleDeptEntities()
		{
			// Stores an empty RoleDeptEntity in the base ID member before any item is added.
			ID = new RoleDeptEntity();
		}

		public RoleDeptEntity this[int index]
		{
			get
			{
				// The cast throws InvalidCastException if the base list holds another entity type
				// at this index.
				return  (RoleDeptEntity)GetEntity(index);
			}
			set
			{
				SetEntity(value, index);
			}
		}

		public RoleDeptEntity GetItem(int index)
		{
			return  (RoleDeptEntity)GetEntity(index);
		}

		public void SetItem(RoleDeptEntity entity , int index)
		{
			SetEntity(entity, index);
		}

		public void Add(RoleDeptEntity entity)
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
