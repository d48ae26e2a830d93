/*
 * Business operations for visit log records, each creating a VisitLogDAL and calling its inherited
 * generic entity methods. Every method, reads included, opens a transaction through the inherited
 * TransactionScope and attaches the DAL with SyncTrans. Each one ends with Commit, or with
 * Rollback and ErrorHandler.HandleError after an exception. Insert assigns a generated GUID as the
 * key before writing.
 */
using System;
using System.Data;
using PelraRo.Framework.Common;
using PelraRo.Framework.Common.Entity;
using PelraRo.Framework.DataAccess;

namespace PelraRo.Framework.Extension.Organization
{
	public class VisitLogBLL : TransactionScope
	{
		/// <summary>
		/// 获得一条实体资料
		/// </summary>
		/// <param name="visitlogID"></param>
		/// <returns></returns>
		public VisitLogEntity GetEntity(string visitlogID)
		{
			VisitLogDAL dal = new VisitLogDAL();
			VisitLogEntity visitlog = new VisitLogEntity();
			try
			{
				// Even this single read runs in its own transaction, which Commit closes once the
				// row has been copied in.
				dal.SyncTrans(this.BeginTransaction());
				// Only the key is set before the read; the mapping on VisitLogEntity declares
				// UserName as coming from the joined user table.
				visitlog.VisitLogID = visitlogID;
				visitlog.ConvertFrom(dal.GetEntity(visitlog));
				this.Commit();
			}
			catch(Exception ex)
			{
				this.Rollback();
				//捕获异常
				ErrorHandler.HandleError(ex);
			}
			return visitlog;
		}

		/// <summary>
		/// 获取实体资料数量
		/// </summary>
		/// <param name="query"></param>
		/// <returns></returns>
		public int GetEntitiesCount(QueryEntity query)
		{
			int rowCount = 0;
			VisitLogDAL dal = new VisitLogDAL();
			VisitLogEntity visitlog = new VisitLogEntity();
			try
			{
				dal.SyncTrans(this.BeginTransaction());
				// The blank entity supplies the type and query supplies the filter; rowCount stays
				// 0 if the query fails and HandleError returns.
				rowCount = dal.GetEntitiesCount(visitlog,query);
				this.Commit();
			}
			catch(Exception ex)
			{
				this.Rollback();
				//捕获异常
				ErrorHandler.HandleError(ex);
			}
			return rowCount;
		}
		
		/// <summary>
		/// 获取实体资料集合
		/// </summary>
		/// <param name="query"></param>
		/// <returns></returns>
		public VisitLogEntities GetEntities(QueryEntity query)
		{
			VisitLogDAL dal = new VisitLogDAL();
			VisitLogEntity visitlog = new VisitLogEntity();
			// Created before the try, so an empty collection rather than null is returned when the
			// read fails and HandleError returns.
			VisitLogEntities visitlogs = new VisitLogEntities();
			try
			{
				dal.SyncTrans(this.BeginTransaction());
				visitlogs.ConvertFrom(dal.GetEntities(visitlog,query));
				this.Commit();
			}
			catch(Exception ex)
			{
				this.Rollback();
				//捕获异常
				ErrorHandler.HandleError(ex);
			}
			return visitlogs;
			
		}

		/// <summary>
		/// 在表、视图或存储过程中增加一条数据
		/// </summary>
		/// <param name="visitlog">实体VisitLogEntity</param>
		public string Insert(VisitLogEntity visitlog)
		{
			VisitLogDAL dal = new VisitLogDAL();
			try
			{
				//启动事务
				dal.SyncTrans(this.BeginTransaction());
				//自动生成唯一编号ID
				visitlog.VisitLogID = dal.GetGuid();
				// The GUID was assigned just above, so any ID the caller set on the entity has
				// already been overwritten.
				dal.InsertEntity(visitlog);
				this.Commit();
			}
			catch(Exception ex)
			{
				this.Rollback();
				//捕获异常
				ErrorHandler.HandleError(ex);
			}
			// The new key is written onto the caller's entity as well, so it can be read from
			// either place.
			return visitlog.VisitLogID;
		}

		/// <summary>
		/// 修改表、视图或存储过程的资料
		/// </summary>
		/// <param name="visitlog"></param>
		public void Update(VisitLogEntity visitlog)
		{
			VisitLogDAL dal = new VisitLogDAL();
			try
			{
				dal.SyncTrans(this.BeginTransaction());
				dal.UpdateEntity(visitlog);
				this.Commit();
			}
			catch(Exception ex)
			{
				this.Rollback();
				//捕获异常
				ErrorHandler.HandleError(ex);
			}
		}

		/// <summary>
		/// 修改表、视图或存储过程的资料
		/// </summary>
		/// <param name="visitlog"></param>
		/// <param name="query"></param>
		public void Update(VisitLogEntity visitlog,QueryEntity query)
		{
			VisitLogDAL dal = new VisitLogDAL();
			try
			{
				dal.SyncTrans(this.BeginTransaction());
				// Rows are picked by query instead of by VisitLogID.
				dal.UpdateEntity(visitlog,query);
				this.Commit();
			}
			catch(Exception ex)
			{
				this.Rollback();
				//捕获异常
				ErrorHandler.HandleError(ex);
			}
		}

		/// <summary>
		/// 根据编号删除一条数据
		/// </summary>
		/// <param name="visitlogID">编号visitlogID</param>
		public void Delete(string visitlogID)
		{
			VisitLogDAL dal = new VisitLogDAL();
			VisitLogEntity visitlog = new VisitLogEntity();
			try
			{
				dal.SyncTrans(this.BeginTransaction());
				// Only the key is set on the blank entity before the delete.
				visitlog.VisitLogID = visitlogID;
				dal.DeleteEntity(visitlog);
				this.Commit();
			}
			catch(Exception ex)
			{
				this.Rollback();
				//捕获异常
				ErrorHandler.HandleError(ex);
			}
		}

		/// <summary>
		/// 根据查询条件批量删除数据
		/// </summary>
		/// <param name="query">查询条件</param>
		public void Delete(QueryEntity query)
		{
			VisitLogDAL dal = new VisitLogDAL();
			VisitLogEntity visitlog = new VisitLogEntity();
			try
			{
				dal.SyncTrans(this.BeginTransaction());
				// The blank entity gives the type, and query chooses which log rows are removed.
				dal.DeleteEntity(visitlog,query);
				this.Commit();
			}
			catch(Exception ex)
			{
				this.Rollback();
				//捕获异常
				ErrorHandler.HandleError(ex);
			}
		}
	}
}
