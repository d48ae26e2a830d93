/*
 * MenuItemEntity list over BaseEntities. The indexer, Add, Remove, Clear and Count each forward to
 * the matching base method, and reads cast the stored item back to MenuItemEntity.
 */
using System;
using PelraRo.Framework.Common.Entity;
using PelraRo.Framework.Common.Entities;

namespace PelraRo.Framework.Extension.Menu
{
	[Serializable()]
	public class MenuItemEntities:BaseEntities
	{
		public MenuItemEntities()
		{
			// Gives the base's ID member a blank MenuItemEntity at construction.
			ID=new MenuItemEntity();
		}

		public MenuItemEntity this [int index]
		{
			set{SetItem(value,index);}
			get{return GetItem(index);}
		}
		
		public MenuItemEntity GetItem(int index)
		{
			return (MenuItemEntity)GetEntity(index);
		}

		public void SetItem(MenuItemEntity entity,int index)
		{
			SetEntity(entity,index);
		}
			
		public void Add(MenuItemEntity entity)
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
