/*
 * Typed list of OrganEntity over BaseEntities. OrganBLL's IsExisted walks it with foreach.
 */
namespace PelraRo.Framework.Extension.Organization
{
	using System;
	using PelraRo.Framework.Common.Entity;
	using PelraRo.Framework.Common.Entities;

	[Serializable()]
	public class OrganEntities:BaseEntities
	{
		public OrganEntities()
		{
			// Stores an empty OrganEntity in the base ID member before any item is added.
			ID = new OrganEntity();
		}

		public OrganEntity this[int index]
		{
			get
			{
				// The cast throws InvalidCastException if the base list holds another entity type
				// at this index.
				return  (OrganEntity)GetEntity(index);
			}
			set
			{
				SetEntity(value, index);
			}
		}

		public OrganEntity GetItem(int index)
		{
			return  (OrganEntity)GetEntity(index);
		}

		public void SetItem(OrganEntity entity , int index)
		{
			SetEntity(entity, index);
		}

		public void Add(OrganEntity entity)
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
