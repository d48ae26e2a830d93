/*
 * Wraps RoleUserDAL operations on the t_system_role_user link table, one transaction per public
 * method from the TransactionScope base. A new DAL receives the transaction from BeginTransaction,
 * performs a single call, and Commit follows. Any exception triggers Rollback and then
 * ErrorHandler.HandleError, after which the method returns whatever its local result holds.
 */
using System;
using PelraRo.Framework.Common;
using PelraRo.Framework.Common.Entity;
using PelraRo.Framework.Common.Entities;
using PelraRo.Framework.Common.Enum;
using PelraRo.Framework.DataAccess;

namespace PelraRo.Framework.Extension.Organization
{
	public class RoleUserBLL : TransactionScope
	{
		public RoleUserEntity GetEntity(string roleuserID)
		{
			RoleUserDAL dal = new RoleUserDAL();
			RoleUserEntity roleuser = new RoleUserEntity();
			try
			{
				dal.SyncTrans(BeginTransaction());
				// The new object is filled by ConvertFrom from the DAL result. If HandleError
				// returns instead of throwing, the caller gets it with null properties.
				roleuser.ConvertFrom(dal.GetEntity(roleuser));
				Commit();
			}
			catch (Exception ex)
			{
				Rollback();
				ErrorHandler.HandleError (ex);
			}
			return roleuser;
		}

		public int GetEntitiesCount (QueryEntity query)
		{
			// A handled failure leaves this at 0, which is then returned.
			int count = 0;
			RoleUserDAL dal = new RoleUserDAL();
			RoleUserEntity roleuser = new RoleUserEntity();
			try
			{
				dal.SyncTrans(BeginTransaction());
				count = dal.GetEntitiesCount(roleuser, query);
				Commit();
			}
			catch (Exception ex)
			{
				Rollback();
				ErrorHandler.HandleError (ex);
			}
			return count;
		}

		public RoleUserEntities GetEntities(QueryEntity query)
		{
			RoleUserDAL dal = new RoleUserDAL();
			RoleUserEntity roleuser = new RoleUserEntity();
			RoleUserEntities roleusers = new  RoleUserEntities();
			try
			{
				dal.SyncTrans(BeginTransaction());
				roleusers.ConvertFrom(dal.GetEntities(roleuser, query));
				Commit();
			}
			catch (Exception ex)
			{
				Rollback();
				ErrorHandler.HandleError (ex);
			}
			return roleusers;
		}

		public string Insert(RoleUserEntity roleuser)
		{
			RoleUserDAL dal = new RoleUserDAL();
			try
			{
				dal.SyncTrans(BeginTransaction());
				dal.InsertEntity(roleuser);
				Commit();
			}
			catch (Exception ex)
			{
				Rollback();
				ErrorHandler.HandleError (ex);
			}
			// Always returns an empty string, because a link row is keyed by the RoleID and UserID
			// pair the caller already holds.
			return "";
		}


		public void Update(RoleUserEntity roleuser)
		{
			RoleUserDAL dal = new RoleUserDAL();
			try
			{
				dal.SyncTrans(BeginTransaction());
				dal.UpdateEntity(roleuser);
				Commit();
			}
			catch (Exception ex)
			{
				Rollback();
				ErrorHandler.HandleError (ex);
			}
		}

		public void Update(RoleUserEntity roleuser,QueryEntity query)
		{
			RoleUserDAL dal = new RoleUserDAL();
			try
			{
				dal.SyncTrans(BeginTransaction());
				// UpdateEntity receives both the entity and the query, within the same begin,
				// commit and rollback pattern as the keyed overload.
				dal.UpdateEntity(roleuser, query);
				Commit();
			}
			catch (Exception ex)
			{
				Rollback();
				ErrorHandler.HandleError (ex);
			}
		}


		public void Delete(string roleuserID)
		{
			RoleUserDAL dal = new RoleUserDAL();
			RoleUserEntity roleuser = new RoleUserEntity();
			try
			{
				dal.SyncTrans(BeginTransaction());
				dal.DeleteEntity(roleuser);
				Commit();
			}
			catch (Exception ex)
			{
				Rollback();
				ErrorHandler.HandleError (ex);
			}
		}

		public void Delete(QueryEntity query)
		{
			RoleUserDAL dal = new RoleUserDAL();
			RoleUserEntity roleuser = new RoleUserEntity();
			try
			{
				dal.SyncTrans(BeginTransaction());
				dal.DeleteEntity(roleuser, query);
				Commit();
			}
			catch (Exception ex)
			{
				Rollback();
				ErrorHandler.HandleError (ex);
			}
		}

	}
}
