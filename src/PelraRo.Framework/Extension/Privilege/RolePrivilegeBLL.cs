using System;
using PelraRo.Framework.Common;
using PelraRo.Framework.Common.Entity;
using PelraRo.Framework.Common.Entities;
using PelraRo.Framework.DataAccess;

namespace PelraRo.Framework.Extension.Privilege
{
	/// <summary>
	/// RolePrivilege - business logical class of the table '角色权限'.
	/// </summary>
	public class RolePrivilegeBLL : TransactionScope
	{
		#region Methods
		/// <summary>
		/// Get a RolePrivilege entity by key value.
		/// </summary>
		public RolePrivilegeEntity GetEntity(String roleprivilegeID)
		{
			// Each call opens its own transaction, commits on success and rolls back before
			// ErrorHandler handles any exception. If the handler returns, the caller gets the
			// entity as it stood at that point.
			RolePrivilegeDAL dal = new RolePrivilegeDAL();
			RolePrivilegeEntity entity = new RolePrivilegeEntity();
			try 
			{
				// The DAL must join this scope's transaction before it runs, or its command would
				// run outside the commit and rollback below.
				dal.SyncTrans(this.BeginTransaction());
				// The DAL result is copied into a new RolePrivilegeEntity, so callers get the
				// typed class and not the DAL's return type.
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
		/// Get the specific RolePrivilege entity count
		/// </summary>
		public int GetEntitiesCount(QueryEntity query)
		{
			// Stays 0 if the count fails and ErrorHandler returns without throwing.
			int result = 0;
			RolePrivilegeDAL dal = new RolePrivilegeDAL();
			// The empty entity gives the DAL the table mapping. The filter comes from the query.
			RolePrivilegeEntity entity = new RolePrivilegeEntity();
			
			try 
			{
				dal.SyncTrans(this.BeginTransaction());
				result = dal.GetEntitiesCount(entity, query);
				Commit();
			}
			catch(Exception ex) 
			{
				Rollback();
				ErrorHandler.HandleError(ex);
			}
			return result;
		}
		
		/// <summary>
		/// Get a specific collection of the RolePrivilege entity collection.
		/// </summary>
		public RolePrivilegeEntities GetEntities(QueryEntity query)
		{
			RolePrivilegeDAL dal = new RolePrivilegeDAL();
			RolePrivilegeEntity entity = new RolePrivilegeEntity();
			// Created before the try, so a failed read still returns a collection object and not
			// null.
			RolePrivilegeEntities entities = new RolePrivilegeEntities();
			
			try 
			{
				dal.SyncTrans(this.BeginTransaction());
				entities.ConvertFrom(dal.GetEntities(entity, query));
				Commit();
			}
			catch(Exception ex) 
			{
				Rollback();
				ErrorHandler.HandleError(ex);
			}
			return entities;
		}
		
		/// <summary>
		/// Insert a RolePrivilege entity.
		/// </summary>
		public String Insert(RolePrivilegeEntity roleprivilege)
		{
			RolePrivilegeDAL dal = new RolePrivilegeDAL();

			try
			{
				dal.SyncTrans(this.BeginTransaction());
				// RoleID and PrivilegeID together form the key, so both should be set before
				// inserting.
				dal.InsertEntity(roleprivilege);
				Commit();
			}
			catch(Exception ex) 
			{
				Rollback();
				ErrorHandler.HandleError(ex);
			}
			return "";
		}
		
		/// <summary>
		/// Update a RolePrivilege entity.
		/// </summary>
		public void Update(RolePrivilegeEntity roleprivilege)
		{
			RolePrivilegeDAL dal = new RolePrivilegeDAL();
			
			try 
			{
				dal.SyncTrans(this.BeginTransaction());
				// The row to change is found by the entity's key fields, RoleID and PrivilegeID.
				dal.UpdateEntity(roleprivilege);
				Commit();
			}
			catch(Exception ex) 
			{
				Rollback();
				ErrorHandler.HandleError(ex);
			}
		}
		
		/// <summary>
		/// Update the RolePrivilege entity with the specific values.
		/// </summary>
		public void Update(RolePrivilegeEntity roleprivilege, QueryEntity query)
		{
			RolePrivilegeDAL dal = new RolePrivilegeDAL();
			
			try 
			{
				dal.SyncTrans(this.BeginTransaction());
				// Applies the entity's values to every row the query matches, not just one keyed
				// row.
				dal.UpdateEntity(roleprivilege, query);
				Commit();
			}
			catch(Exception ex) 
			{
				Rollback();
				ErrorHandler.HandleError(ex);
			}
		}
		
		/// <summary>
		/// Delete a RolePrivilege entity.
		/// </summary>
		public void Delete(String roleprivilegeID)
		{
			RolePrivilegeDAL dal = new RolePrivilegeDAL();
			RolePrivilegeEntity entity = new RolePrivilegeEntity();
			
			try 
			{
				dal.SyncTrans(this.BeginTransaction());
				dal.DeleteEntity(entity);
				Commit();
			}
			catch(Exception ex) 
			{
				Rollback();
				ErrorHandler.HandleError(ex);
			}
		}
		
		/// <summary>
		/// Delete the RolePrivilege entity with the specific condition.
		/// </summary>
		public void Delete(QueryEntity query)
		{
			RolePrivilegeDAL dal = new RolePrivilegeDAL();
			RolePrivilegeEntity entity = new RolePrivilegeEntity();
			
			try 
			{
				dal.SyncTrans(this.BeginTransaction());
				// Removes every row the query matches. An unrestricted query may affect the whole
				// table.
				dal.DeleteEntity(entity, query);
				Commit();
			}
			catch(Exception ex) 
			{
				Rollback();
				ErrorHandler.HandleError(ex);
			}
		}
		#endregion

	}
}
