/*
 * Business layer for menu items, built like the menu one. Each call creates a fresh MenuItemDAL,
 * begins the scope's transaction and hands it to the DAL through SyncTrans, then runs one DAL
 * operation and commits. On an exception it rolls back and passes the error to
 * ErrorHandler.HandleError; if that returns, the method gives back its default or partial result.
 * Every method except GetMenuItems runs in a transaction. Commit resets the scope, so the next
 * call on the same instance opens a new one.
 */
using System;
using System.Data;
using PelraRo.Framework.Common;
using PelraRo.Framework.Common.Entity;
using PelraRo.Framework.Common.Entities;
using PelraRo.Framework.Common.Enum;
using PelraRo.Framework.DataAccess;

namespace PelraRo.Framework.Extension.Menu
{
	public class MenuItemBLL:TransactionScope
	{
		/// <summary>
		/// Returns one menu's items, matched on MenuID and sorted by MenuItemOrder ascending. It
		/// runs outside any transaction, so a failed DAL call only leaves the collection empty.
		/// </summary>
		public MenuItemEntities GetMenuItems(string menuID)
		{
			MenuItemDAL dal=new MenuItemDAL();
			MenuItemEntity entity=new MenuItemEntity();
			MenuItemEntities entities=new MenuItemEntities();
			
			try
			{				
				QueryEntity query=new QueryEntity();
				query.BuildQueryWhere("MenuID",CompareTypeEnum.Equal,menuID);
				query.BuildQueryOrder("MenuItemOrder",OrderTypeEnum.Asc);
				entities.ConvertFrom(dal.GetEntities(entity,query));
			}
			catch(Exception ex)
			{
				ErrorHandler.HandleError(ex);
			}		
				
			return entities;
		}

        /// <summary>
        /// Only MenuItemID is set before the lookup, so if the DAL call throws, the caller gets an
        /// entity that carries just that id.
        /// </summary>
        public MenuItemEntity GetEntity(string menuitemID)
		{
			MenuItemDAL dal=new MenuItemDAL();
			MenuItemEntity entity=new MenuItemEntity();
			
			try
			{	
				dal.SyncTrans(BeginTransaction());
				
				entity.MenuItemID=menuitemID;
				
				entity.ConvertFrom(dal.GetEntity(entity));

                Commit();
			}
			catch(Exception ex)
			{
				Rollback();
				ErrorHandler.HandleError(ex);
			}
			
			return entity;
		}
		
		/// <summary>
		/// Counts through a blank MenuItemEntity and the caller's query; count stays 0 if the call
		/// throws and HandleError returns.
		/// </summary>
		public int GetEntitiesCount(QueryEntity query)
		{
			int count=0;
			MenuItemDAL dal=new MenuItemDAL();
			MenuItemEntity entity=new MenuItemEntity();
            try
            {
                dal.SyncTrans(BeginTransaction());
                count = dal.GetEntitiesCount(entity, query);
                Commit();

            }
            catch (Exception ex)
            {
                Rollback();
                ErrorHandler.HandleError(ex);
            }
            return count;
		}

		public MenuItemEntities GetEntities(QueryEntity query)
		{
			MenuItemDAL dal=new MenuItemDAL();
			MenuItemEntity entity=new MenuItemEntity();
			MenuItemEntities entities=new MenuItemEntities();
			try
            {
                dal.SyncTrans(BeginTransaction());

                entities.ConvertFrom(dal.GetEntities(entity, query));

                Commit();
            }
            catch (Exception ex)
            {
                Rollback();
                ErrorHandler.HandleError(ex);
            }
            return entities;
		}

        public string Insert(MenuItemEntity menuitem)
		{
			MenuItemDAL dal=new MenuItemDAL();
            try
            {
                dal.SyncTrans(BeginTransaction());

                // The new id is written onto the caller's object before InsertEntity. After a
                // failed insert the object still holds that id with no row behind it, and that id
                // is what gets returned.
                menuitem.MenuItemID = dal.GetGuid();

                dal.InsertEntity(menuitem);

                Commit();

            }
            catch (Exception ex)
            {
                Rollback();
                ErrorHandler.HandleError(ex);
            }
            
            return menuitem.MenuItemID;
		}
		
		public void Update(MenuItemEntity menuitem)
		{
			MenuItemDAL dal=new MenuItemDAL();
            try
            {
                dal.SyncTrans(BeginTransaction());
                dal.UpdateEntity(menuitem);
                Commit();
            }
            catch (Exception ex)
            {
                Rollback();
                ErrorHandler.HandleError(ex);
            }
		}	
	
		/// <summary>
		/// Hands UpdateEntity both the entity and the caller's query, whereas the one-argument
		/// overload passes only the entity.
		/// </summary>
		public void Update(MenuItemEntity menuitem,QueryEntity query)
		{
			MenuItemDAL dal=new MenuItemDAL();

            try
            {
                dal.SyncTrans(BeginTransaction());
				
				dal.UpdateEntity(menuitem,query);

                Commit();
            }
            catch (Exception ex)
            {
                Rollback();
                ErrorHandler.HandleError(ex);
            }
		}
		
		public void Delete(string menuitemID)
		{
			MenuItemDAL dal=new MenuItemDAL();
			MenuItemEntity entity=new MenuItemEntity();

			try
            {
                dal.SyncTrans(BeginTransaction());

                entity.MenuItemID = menuitemID;
				
				dal.DeleteEntity(entity);

                Commit();
            }
            catch (Exception ex)
            {
                Rollback();
                ErrorHandler.HandleError(ex);
            }
		}
		
		/// <summary>
		/// The entity passed here carries no values, and the conditions for the delete come from
		/// the query.
		/// </summary>
		public void Delete(QueryEntity query)
		{
			MenuItemDAL dal=new MenuItemDAL();
			MenuItemEntity entity=new MenuItemEntity();
			try
            {
                dal.SyncTrans(BeginTransaction());				
				dal.DeleteEntity(entity,query);
                Commit();
            }
            catch (Exception ex)
            {
                Rollback();
                ErrorHandler.HandleError(ex);
            }
		}
	}
}
