/*
 * Department operations in two styles. GetDept, GetDepts and GetDeptsCount call DeptDAL's own SQL,
 * which also returns the parent department's name and the organization name, and they run without
 * a transaction. The remaining methods use the generic Access operations inside the scope's
 * transaction. They begin it, hand it to the DAL with SyncTrans, make one call and commit; on an
 * exception they roll back and then call ErrorHandler.HandleError. Commit clears the scope's
 * transaction, so each call on a reused instance starts anew.
 */
using System;
using PelraRo.Framework.Common;
using PelraRo.Framework.DataAccess;
using PelraRo.Framework.Common.Entity;
using System.Data;

namespace PelraRo.Framework.Extension.Organization
{
	public class DeptBLL:TransactionScope
	{
		/// <summary>
		/// Looks up one department through the hand-written SQL. If that call throws and
		/// HandleError returns, the caller gets a blank DeptEntity.
		/// </summary>
		public DeptEntity GetDept(string deptID)
		{
			DeptDAL dal=new DeptDAL();
			DeptEntity entity=new DeptEntity();
			
			try
			{
				entity.ConvertFrom(dal.GetDept(deptID));
			}
			catch(Exception ex)
			{
				ErrorHandler.HandleError(ex);
			}
			
			return entity;
		}

		/// <summary>
		/// DeptDAL turns the query's conditions into a WHERE clause on the joined department SQL;
		/// no transaction is involved.
		/// </summary>
		public DeptEntities GetDepts(QueryEntity query)
		{
			DeptDAL dal=new DeptDAL();
			DeptEntities entities=new DeptEntities();
			
			try
			{				
				entities.ConvertFrom(dal.GetDepts(query));
			}
			catch(Exception ex)
			{
				ErrorHandler.HandleError(ex);
			}
			
			return entities;
		}

		public int GetDeptsCount(QueryEntity query)
		{
			int count=0;
			
			try
			{
				// The DAL is created inside the try here, so a failure while constructing it is
				// also routed to HandleError and the count stays 0.
				DeptDAL dal=new DeptDAL();

				count=dal.GetDeptsCount(query);
			}
			catch(Exception ex)
			{
				ErrorHandler.HandleError(ex);
			}
			
			return count;
		}
		
		/// <summary>
		/// Unlike GetDept, this uses the generic Access lookup inside a transaction instead of
		/// DeptDAL's joined SQL, and only DeptID is set before the lookup.
		/// </summary>
		public DeptEntity GetEntity(string deptID)
		{
			DeptDAL dal=new DeptDAL();
			DeptEntity entity=new DeptEntity();
			try
            {
                dal.SyncTrans(BeginTransaction());
                entity.DeptID = deptID;
				
				entity.ConvertFrom(dal.GetEntity(entity));
                Commit();

            }
            catch (Exception ex)
            {
                Rollback();
                ErrorHandler.HandleError(ex);
            }
			return entity;
		}
		
		public int GetEntitiesCount(QueryEntity query)
		{
			int count=0;
			DeptDAL dal=new DeptDAL();
			DeptEntity entity=new DeptEntity();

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

		public DeptEntities GetEntities(QueryEntity query)
		{
			DeptDAL dal=new DeptDAL();
			DeptEntity entity=new DeptEntity();
			DeptEntities entities=new DeptEntities();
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

		public string Insert(DeptEntity dept)
		{
			DeptDAL dal=new DeptDAL();
            try
            {
                dal.SyncTrans(BeginTransaction());
                // The new id replaces the caller's DeptID before the insert and is returned even
                // if the insert then fails and is rolled back.
                dept.DeptID = dal.GetGuid();
                dal.InsertEntity(dept);
                Commit();

            }
            catch (Exception ex)
            {
                Rollback();
                ErrorHandler.HandleError(ex);
            }
			return dept.DeptID;
		}
		
		public void Update(DeptEntity dept)
		{
			DeptDAL dal=new DeptDAL();
            try
            {
                dal.SyncTrans(BeginTransaction());

                dal.UpdateEntity(dept);
                Commit();
            }
            catch (Exception ex)
            {
                Rollback();
                ErrorHandler.HandleError(ex);
            }
		}	
	
		public void Update(DeptEntity dept,QueryEntity query)
		{
			DeptDAL dal=new DeptDAL();
            try
            {
                dal.SyncTrans(BeginTransaction());
                dal.UpdateEntity(dept, query);
                Commit();

            }
            catch (Exception ex)
            {
                Rollback();
                ErrorHandler.HandleError(ex);
            }
		}
		
		public void Delete(string deptID)
		{
			DeptDAL dal=new DeptDAL();
			DeptEntity entity=new DeptEntity();

            try
            {
                dal.SyncTrans(BeginTransaction());

                entity.DeptID = deptID;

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
		/// The blank DeptEntity carries no values; the conditions for the delete come from the
		/// query.
		/// </summary>
		public void Delete(QueryEntity query)
		{
			DeptDAL dal=new DeptDAL();
			DeptEntity entity=new DeptEntity();

            try
            {
                dal.SyncTrans(BeginTransaction());

                dal.DeleteEntity(entity, query);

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
