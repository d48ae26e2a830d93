/*
 * Strongly typed list of AuthEntity in which each member forwards to a BaseEntities method.
 * GetItem casts what the base stores back to AuthEntity, which throws if a non-null item of
 * another type was stored.
 */
using System;
using PelraRo.Framework.Common.Entity;
using PelraRo.Framework.Common.Entities;

namespace PelraRo.Framework.Extension.Organization
{
	[Serializable()]
	public class AuthEntities:BaseEntities
	{
		public AuthEntities()
		{
			// Seeds the base's ID member with a blank AuthEntity.
			ID=new AuthEntity();
		}

		public AuthEntity this [int index]
		{
			set{SetItem(value,index);}
			get{return GetItem(index);}
		}
		
		public AuthEntity GetItem(int index)
		{
			return (AuthEntity)GetEntity(index);
		}

		public void SetItem(AuthEntity entity,int index)
		{
			SetEntity(entity,index);
		}
			
		public void Add(AuthEntity entity)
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
