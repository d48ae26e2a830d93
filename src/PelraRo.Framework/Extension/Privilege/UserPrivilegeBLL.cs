using System;
using PelraRo.Framework.Common;
using PelraRo.Framework.Common.Entity;
using PelraRo.Framework.Common.Entities;
using PelraRo.Framework.DataAccess;
namespace PelraRo.Framework.Extension.Privilege
{
	/// <summary>
	/// UserPrivilege - business logical class of the table '用户权限'.
	/// </summary>
	public class UserPrivilegeBLL : TransactionScope
	{
		#region Methods
		/// <summary>
		/// Get a UserPrivilege entity by key value.
		/// </summary>
		public UserPrivilegeEntity GetEntity(String userprivilegeID)
		{
			// Each call opens its own transaction, commits on success and rolls back before
			// ErrorHandler handles any exception.
			UserPrivilegeDAL dal = new UserPrivilegeDAL();
			UserPrivilegeEntity entity = new UserPrivilegeEntity();
			try 
			{
				// The DAL must join this scope's transaction first, or its command would run
				// outside the commit and rollback below.
				dal.SyncTrans(this.BeginTransaction());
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
		/// Get the specific UserPrivilege entity count
		/// </summary>
		public int GetEntitiesCount(QueryEntity query)
		{
			// Stays 0 if the count fails and ErrorHandler returns without throwing.
			int result = 0;
			UserPrivilegeDAL dal = new UserPrivilegeDAL();
			UserPrivilegeEntity entity = new UserPrivilegeEntity();
			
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
		/// Get a specific collection of the UserPrivilege entity collection.
		/// </summary>
		public UserPrivilegeEntities GetEntities(QueryEntity query)
		{
			UserPrivilegeDAL dal = new UserPrivilegeDAL();
			UserPrivilegeEntity entity = new UserPrivilegeEntity();
			// Created before the try, so a failed read still returns a collection object and not
			// null.
			UserPrivilegeEntities entities = new UserPrivilegeEntities();
			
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
		/// Insert a UserPrivilege entity.
		/// </summary>
		public String Insert(UserPrivilegeEntity userprivilege)
		{
			UserPrivilegeDAL dal = new UserPrivilegeDAL();
			

			try
			{
				dal.SyncTrans(this.BeginTransaction());
				// UserID and PrivilegeID together form the key, so both should be set before
				// inserting.
				dal.InsertEntity(userprivilege);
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
		/// Update a UserPrivilege entity.
		/// </summary>
		public void Update(UserPrivilegeEntity userprivilege)
		{
			UserPrivilegeDAL dal = new UserPrivilegeDAL();
			
			try 
			{
				dal.SyncTrans(this.BeginTransaction());
				// The row to change is found by the key fields, UserID and PrivilegeID.
				dal.UpdateEntity(userprivilege);
				Commit();
			}
			catch(Exception ex) 
			{
				Rollback();
				ErrorHandler.HandleError(ex);
			}
		}
		
		/// <summary>
		/// Update the UserPrivilege entity with the specific values.
		/// </summary>
		public void Update(UserPrivilegeEntity userprivilege, QueryEntity query)
		{
			UserPrivilegeDAL dal = new UserPrivilegeDAL();
			
			try 
			{
				dal.SyncTrans(this.BeginTransaction());
				// Applies the entity's values to every row the query matches.
				dal.UpdateEntity(userprivilege, query);
				Commit();
			}
			catch(Exception ex) 
			{
				Rollback();
				ErrorHandler.HandleError(ex);
			}
		}
		
		/// <summary>
		/// Delete a UserPrivilege entity.
		/// </summary>
		public void Delete(String userprivilegeID)
		{
			UserPrivilegeDAL dal = new UserPrivilegeDAL();
			UserPrivilegeEntity entity = new UserPrivilegeEntity();
			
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
		/// Delete the UserPrivilege entity with the specific condition.
		/// </summary>
		public void Delete(QueryEntity query)
		{
			UserPrivilegeDAL dal = new UserPrivilegeDAL();
			UserPrivilegeEntity entity = new UserPrivilegeEntity();
			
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
