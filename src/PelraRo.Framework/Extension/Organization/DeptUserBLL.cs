/*
 * Wraps DeptUserDAL operations on the t_system_dept_user link table, each public method in its own
 * transaction taken from the TransactionScope base. Every method builds a new DAL, hands it the
 * transaction returned by BeginTransaction, runs one DAL operation, then commits. Any exception
 * rolls back and is passed to ErrorHandler.HandleError, after which the method returns whatever
 * its local result holds.
 */
namespace PelraRo.Framework.Extension.Organization
{
	using System;
	using PelraRo.Framework.Common;
	using PelraRo.Framework.Common.Entity;
	using PelraRo.Framework.Common.Entities;
	using PelraRo.Framework.Common.Enum;
	using PelraRo.Framework.DataAccess;



	public class DeptUserBLL : TransactionScope
	{
		public DeptUserEntity GetEntity(string deptuserID)
		{
			DeptUserDAL dal = new DeptUserDAL();
			// ConvertFrom copies the DAL's result into this new object, which is returned. If
			// HandleError returns rather than throwing, the caller gets the object with its
			// properties still null.
			DeptUserEntity deptuser = new DeptUserEntity();
			try
			{
				dal.SyncTrans(BeginTransaction());
				deptuser.ConvertFrom(dal.GetEntity(deptuser));
				Commit();
			}
			catch (Exception ex)
			{
				Rollback();
				ErrorHandler.HandleError (ex);
			}
			return deptuser;
		}

		public int GetEntitiesCount (QueryEntity query)
		{
			// Starting at 0 means a failed query that HandleError does not rethrow yields 0 rather
			// than an undefined value.
			int count = 0;
			DeptUserDAL dal = new DeptUserDAL();
			DeptUserEntity deptuser = new DeptUserEntity();
			try
			{
				dal.SyncTrans(BeginTransaction());
				count = dal.GetEntitiesCount(deptuser, query);
				Commit();
			}
			catch (Exception ex)
			{
				Rollback();
				ErrorHandler.HandleError (ex);
			}
			return count;
		}

		public DeptUserEntities GetEntities(QueryEntity query)
		{
			DeptUserDAL dal = new DeptUserDAL();
			DeptUserEntity deptuser = new DeptUserEntity();
			DeptUserEntities deptusers = new  DeptUserEntities();
			try
			{
				dal.SyncTrans(BeginTransaction());
				deptusers.ConvertFrom(dal.GetEntities(deptuser, query));
				Commit();
			}
			catch (Exception ex)
			{
				Rollback();
				ErrorHandler.HandleError (ex);
			}
			return deptusers;
		}

		public string Insert(DeptUserEntity deptuser)
		{
			DeptUserDAL dal = new DeptUserDAL();
			try
			{
				dal.SyncTrans(BeginTransaction());
				dal.InsertEntity(deptuser);
				Commit();
			}
			catch (Exception ex)
			{
				Rollback();
				ErrorHandler.HandleError (ex);
			}
			// An empty string is returned on every path, because a link row is identified by the
			// DeptID and UserID pair that the caller already supplies.
			return "";
		}


		public void Update(DeptUserEntity deptuser)
		{
			DeptUserDAL dal = new DeptUserDAL();
			try
			{
				dal.SyncTrans(BeginTransaction());
				dal.UpdateEntity(deptuser);
				Commit();
			}
			catch (Exception ex)
			{
				Rollback();
				ErrorHandler.HandleError (ex);
			}
		}

		public void Update(DeptUserEntity deptuser,QueryEntity query)
		{
			DeptUserDAL dal = new DeptUserDAL();
			try
			{
				dal.SyncTrans(BeginTransaction());
				// The query is passed to UpdateEntity together with the entity, in the same
				// transaction pattern as the keyed overload above.
				dal.UpdateEntity(deptuser, query);
				Commit();
			}
			catch (Exception ex)
			{
				Rollback();
				ErrorHandler.HandleError (ex);
			}
		}


		public void Delete(string deptuserID)
		{
			DeptUserDAL dal = new DeptUserDAL();
			DeptUserEntity deptuser = new DeptUserEntity();
			try
			{
				dal.SyncTrans(BeginTransaction());
				dal.DeleteEntity(deptuser);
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
			DeptUserDAL dal = new DeptUserDAL();
			DeptUserEntity deptuser = new DeptUserEntity();
			try
			{
				dal.SyncTrans(BeginTransaction());
				dal.DeleteEntity(deptuser, query);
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
