/*
 * Business layer for menus. Each public method creates a fresh MenuDAL and begins the transaction
 * inherited from TransactionScope, hands it to the DAL with SyncTrans, runs one DAL call and
 * commits. On an exception it rolls back and passes the error to ErrorHandler.HandleError. If
 * HandleError returns, the method hands back its default or partly filled result. Commit clears
 * the scope's transaction, so one MenuBLL instance can serve several calls, each in its own
 * transaction. If the BLL itself was joined to an outer transaction through SyncTrans, Commit
 * leaves that transaction open for its owner.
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
	public class MenuBLL:TransactionScope
	{
		/// <summary>
		/// Reads all menus sorted by MenuOrder ascending, outside any transaction, so there is
		/// nothing to roll back and a failed DAL call leaves the collection empty.
		/// </summary>
		public MenuEntities GetMenus()
		{
			MenuDAL dal=new MenuDAL();
			MenuEntity entity=new MenuEntity();
			MenuEntities entities=new MenuEntities();
			
			try
			{				
				QueryEntity query=new QueryEntity();
				query.BuildQueryOrder("MenuOrder",OrderTypeEnum.Asc);
				entities.ConvertFrom(dal.GetEntities(entity,query));
			}
			catch(Exception ex)
			{
				ErrorHandler.HandleError(ex);
			}
				
			return entities;
		}

        /// <summary>
        /// Only MenuID is set on the probe entity, and ConvertFrom then fills that same object from
        /// the DAL result.
        /// </summary>
        public MenuEntity GetEntity(string menuID)
		{
			MenuDAL dal=new MenuDAL();
			MenuEntity entity=new MenuEntity();
			
			try
			{	
				dal.SyncTrans(BeginTransaction());
				
				entity.MenuID=menuID;
				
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
		
		public int GetEntitiesCount(QueryEntity query)
		{
			int count=0;
			MenuDAL dal=new MenuDAL();
			MenuEntity entity=new MenuEntity();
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

		public MenuEntities GetEntities(QueryEntity query)
		{
			// Unlike the other methods, this one uses a local Transaction object instead of the
			// scope's own. It therefore runs in a separate transaction even when this BLL has been
			// joined to an outer one.
			Transaction tran=new Transaction();
			MenuDAL dal=new MenuDAL();
			MenuEntity entity=new MenuEntity();
			MenuEntities entities=new MenuEntities();
			try
            {
                dal.SyncTrans(tran.BeginTransaction());
                entities.ConvertFrom(dal.GetEntities(entity, query));

                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                ErrorHandler.HandleError(ex);
            }
            return entities;
		}

        public string Insert(MenuEntity menu)
		{
			MenuDAL dal=new MenuDAL();
            try
            {
                dal.SyncTrans(BeginTransaction());
                // The key comes from GetGuid and is written into the caller's object before the
                // insert. The returned MenuID is that new key even if the insert then fails and is
                // rolled back. If GetGuid itself throws, the caller's original value is returned.
                menu.MenuID = dal.GetGuid();

                dal.InsertEntity(menu);

                Commit();

            }
            catch (Exception ex)
            {
                Rollback();
                ErrorHandler.HandleError(ex);
            }
            return menu.MenuID;
		}
		
		public void Update(MenuEntity menu)
		{
			MenuDAL dal=new MenuDAL();
            try
            {
                dal.SyncTrans(BeginTransaction());

                dal.UpdateEntity(menu);
                Commit();
            }
            catch (Exception ex)
            {
                Rollback();
                ErrorHandler.HandleError(ex);
            }
		}	
	
		public void Update(MenuEntity menu,QueryEntity query)
		{
			MenuDAL dal=new MenuDAL();

            try
            {
                dal.SyncTrans(BeginTransaction());
				
				dal.UpdateEntity(menu,query);

                Commit();
            }
            catch (Exception ex)
            {
                Rollback();
                ErrorHandler.HandleError(ex);
            }
		}
		
		public void Delete(string menuID)
		{
			MenuDAL dal=new MenuDAL();
			MenuEntity entity=new MenuEntity();

			try
            {
                dal.SyncTrans(BeginTransaction());

                entity.MenuID = menuID;
				
				dal.DeleteEntity(entity);

                Commit();
            }
            catch (Exception ex)
            {
                Rollback();
                ErrorHandler.HandleError(ex);
            }
		}
		
		public void Delete(QueryEntity query)
		{
			MenuDAL dal=new MenuDAL();
			MenuEntity entity=new MenuEntity();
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
