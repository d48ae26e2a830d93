/*
 * Typed MenuEntity collection over BaseEntities. Each member forwards to the base's entity
 * methods, and GetItem casts the stored item back to MenuEntity.
 */
using System;
using PelraRo.Framework.Common.Entity;
using PelraRo.Framework.Common.Entities;

namespace PelraRo.Framework.Extension.Menu
{
	[Serializable()]
	public class MenuEntities:BaseEntities
	{
		public MenuEntities()
		{
			// Sets the base's ID member to a blank MenuEntity when the collection is created.
			ID=new MenuEntity();
		}

		public MenuEntity this [int index]
		{
			set{SetItem(value,index);}
			get{return GetItem(index);}
		}
		
		public MenuEntity GetItem(int index)
		{
			return (MenuEntity)GetEntity(index);
		}

		public void SetItem(MenuEntity entity,int index)
		{
			SetEntity(entity,index);
		}
			
		public void Add(MenuEntity entity)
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
