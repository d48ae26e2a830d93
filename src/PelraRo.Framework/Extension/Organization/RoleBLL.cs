/*
 * Runs role reads and writes through RoleDAL, each public method in its own transaction from the
 * TransactionScope base. The DAL receives the transaction and performs one operation, then Commit
 * follows, while an exception leads to Rollback and then ErrorHandler.HandleError. Unlike
 * OrganBLL, no name check is made before writing.
 */
using System;
using System.Data;
using PelraRo.Framework.Common;
using PelraRo.Framework.Common.Entity;
using PelraRo.Framework.Common.Entities;
using PelraRo.Framework.Common.Enum;
using PelraRo.Framework.DataAccess;

namespace PelraRo.Framework.Extension.Organization
{
	public class RoleBLL : TransactionScope
	{
		public RoleEntity GetEntity(string roleID)
		{
			RoleDAL dal = new RoleDAL();
			RoleEntity role = new RoleEntity();
			try
			{
				dal.SyncTrans(BeginTransaction());
				// RoleID is set on the entity before GetEntity is called. ConvertFrom then copies
				// the result into that same object, which is returned.
				role.RoleID = roleID;
				role.ConvertFrom(dal.GetEntity(role));
				Commit();
			}
			catch (Exception ex)
			{
				Rollback();
				ErrorHandler.HandleError (ex);
			}
			return role;
		}

		public int GetEntitiesCount (QueryEntity query)
		{
			int count = 0;
			RoleDAL dal = new RoleDAL();
			RoleEntity role = new RoleEntity();
			try
			{
				dal.SyncTrans(BeginTransaction());
				count = dal.GetEntitiesCount(role, query);
				Commit();
			}
			catch (Exception ex)
			{
				Rollback();
				ErrorHandler.HandleError (ex);
			}
			return count;
		}

		public RoleEntities GetEntities(QueryEntity query)
		{
			RoleDAL dal = new RoleDAL();
			RoleEntity role = new RoleEntity();
			RoleEntities roles = new  RoleEntities();
			try
			{
				dal.SyncTrans(BeginTransaction());
				roles.ConvertFrom(dal.GetEntities(role, query));
				Commit();
			}
			catch (Exception ex)
			{
				Rollback();
				ErrorHandler.HandleError (ex);
			}
			return roles;
		}

		public string Insert(RoleEntity role)
		{
			RoleDAL dal = new RoleDAL();
			try
			{
				dal.SyncTrans(BeginTransaction());
				// Any RoleID the caller set is replaced by the DAL's GetGuid value before the
				// insert.
				role.RoleID = dal.GetGuid();
				dal.InsertEntity(role);
				Commit();
			}
			catch (Exception ex)
			{
				Rollback();
				ErrorHandler.HandleError (ex);
			}
            // Returns the generated key, or the value RoleID held so far if an exception was
            // handled without being rethrown.
            return  role.RoleID;
		}


		public void Update(RoleEntity role)
		{
			RoleDAL dal = new RoleDAL();
			try
			{
				dal.SyncTrans(BeginTransaction());
				dal.UpdateEntity(role);
				Commit();
			}
			catch (Exception ex)
			{
				Rollback();
				ErrorHandler.HandleError (ex);
			}
		}

		public void Update(RoleEntity role,QueryEntity query)
		{
			RoleDAL dal = new RoleDAL();
			try
			{
				dal.SyncTrans(BeginTransaction());
				dal.UpdateEntity(role, query);
				Commit();
			}
			catch (Exception ex)
			{
				Rollback();
				ErrorHandler.HandleError (ex);
			}
		}


		public void Delete(string roleID)
		{
			RoleDAL dal = new RoleDAL();
			RoleEntity role = new RoleEntity();
			try
			{
				dal.SyncTrans(BeginTransaction());
				// Only RoleID is set, so the entity handed to DeleteEntity carries just the key.
				role.RoleID = roleID;
				dal.DeleteEntity(role);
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
			RoleDAL dal = new RoleDAL();
			RoleEntity role = new RoleEntity();
			try
			{
				dal.SyncTrans(BeginTransaction());
				dal.DeleteEntity(role, query);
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
