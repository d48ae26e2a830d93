/*
 * Wraps RoleDeptDAL operations on the t_system_role_dept link table. Each public method creates a
 * DAL, gives it the transaction from BeginTransaction on the TransactionScope base, makes one DAL
 * call and commits. On any exception it calls Rollback before ErrorHandler.HandleError, then
 * returns its local result.
 */
using System;
using PelraRo.Framework.Common;
using PelraRo.Framework.Common.Entity;
using PelraRo.Framework.Common.Entities;
using PelraRo.Framework.Common.Enum;
using PelraRo.Framework.DataAccess;

namespace PelraRo.Framework.Extension.Organization
{
	public class RoleDeptBLL:TransactionScope
	{
		public RoleDeptEntity GetEntity(string roledeptID)
		{
			RoleDeptDAL dal = new RoleDeptDAL();
			RoleDeptEntity roledept = new RoleDeptEntity();
			try
			{
				dal.SyncTrans(BeginTransaction());
				// ConvertFrom fills the new object from the DAL's result. If HandleError returns
				// rather than throwing, the caller receives the object with null properties.
				roledept.ConvertFrom(dal.GetEntity(roledept));
				Commit();
			}
			catch (Exception ex)
			{
				Rollback();
				ErrorHandler.HandleError (ex);
			}
			return roledept;
		}

		public int GetEntitiesCount (QueryEntity query)
		{
			// The initial 0 is what a handled failure returns.
			int count = 0;
			RoleDeptDAL dal = new RoleDeptDAL();
			RoleDeptEntity roledept = new RoleDeptEntity();
			try
			{
				dal.SyncTrans(BeginTransaction());
				count = dal.GetEntitiesCount(roledept, query);
				Commit();
			}
			catch (Exception ex)
			{
				Rollback();
				ErrorHandler.HandleError (ex);
			}
			return count;
		}

		public RoleDeptEntities GetEntities(QueryEntity query)
		{
			RoleDeptDAL dal = new RoleDeptDAL();
			RoleDeptEntity roledept = new RoleDeptEntity();
			RoleDeptEntities roledepts = new  RoleDeptEntities();
			try
			{
				dal.SyncTrans(BeginTransaction());
				roledepts.ConvertFrom(dal.GetEntities(roledept, query));
				Commit();
			}
			catch (Exception ex)
			{
				Rollback();
				ErrorHandler.HandleError (ex);
			}
			return roledepts;
		}

		public string Insert(RoleDeptEntity roledept)
		{
			RoleDeptDAL dal = new RoleDeptDAL();
			try
			{
				dal.SyncTrans(BeginTransaction());
				dal.InsertEntity(roledept);
				Commit();
			}
			catch (Exception ex)
			{
				Rollback();
				ErrorHandler.HandleError (ex);
			}
			// Returns an empty string on every path, because the RoleID and DeptID pair supplied
			// by the caller already identifies the row.
			return "";
		}


		public void Update(RoleDeptEntity roledept)
		{
			RoleDeptDAL dal = new RoleDeptDAL();
			try
			{
				dal.SyncTrans(BeginTransaction());
				dal.UpdateEntity(roledept);
				Commit();
			}
			catch (Exception ex)
			{
				Rollback();
				ErrorHandler.HandleError (ex);
			}
		}

		public void Update(RoleDeptEntity roledept,QueryEntity query)
		{
			RoleDeptDAL dal = new RoleDeptDAL();
			try
			{
				dal.SyncTrans(BeginTransaction());
				// The entity and the query go to UpdateEntity together, inside the same begin,
				// commit and rollback pattern.
				dal.UpdateEntity(roledept, query);
				Commit();
			}
			catch (Exception ex)
			{
				Rollback();
				ErrorHandler.HandleError (ex);
			}
		}


		public void Delete(string roledeptID)
		{
			RoleDeptDAL dal = new RoleDeptDAL();
			RoleDeptEntity roledept = new RoleDeptEntity();
			try
			{
				dal.SyncTrans(BeginTransaction());
				dal.DeleteEntity(roledept);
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
			RoleDeptDAL dal = new RoleDeptDAL();
			RoleDeptEntity roledept = new RoleDeptEntity();
			try
			{
				dal.SyncTrans(BeginTransaction());
				dal.DeleteEntity(roledept, query);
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
