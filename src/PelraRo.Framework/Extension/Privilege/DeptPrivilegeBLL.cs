/*
 * Business operations on department-privilege rows, keyed by DeptID and PrivilegeID together. Each
 * method creates a DeptPrivilegeDAL, opens a transaction from the inherited TransactionScope and
 * attaches the DAL with SyncTrans. It ends with Commit, or with Rollback and
 * ErrorHandler.HandleError when an exception is thrown. Insert generates no key, so the caller
 * sets both IDs on the entity.
 */
using System;
using PelraRo.Framework.Common;
using PelraRo.Framework.Common.Entity;
using PelraRo.Framework.DataAccess;

namespace PelraRo.Framework.Extension.Privilege
{
	public class DeptPrivilegeBLL : TransactionScope
	{
		/// <summary>
		/// 获得一条实体资料
		/// </summary>
		/// <param name="deptprivilegeID"></param>
		/// <returns></returns>
		public DeptPrivilegeEntity GetEntity(string deptprivilegeID)
		{
			DeptPrivilegeDAL dal = new DeptPrivilegeDAL();
			DeptPrivilegeEntity deptprivilege = new DeptPrivilegeEntity();
			try
			{
				dal.SyncTrans(this.BeginTransaction());
				deptprivilege.ConvertFrom(dal.GetEntity(deptprivilege));
				this.Commit();
			}
			catch(Exception ex)
			{
				this.Rollback();
				//捕获异常
				ErrorHandler.HandleError(ex);
			}
			// Returns the entity as filled by ConvertFrom, or the blank one if the read fails and
			// HandleError returns.
			return deptprivilege;
		}

		/// <summary>
		/// 获取实体资料数量
		/// </summary>
		/// <param name="query"></param>
		/// <returns></returns>
		public int GetEntitiesCount(QueryEntity query)
		{
			int rowCount = 0;
			DeptPrivilegeDAL dal = new DeptPrivilegeDAL();
			DeptPrivilegeEntity deptprivilege = new DeptPrivilegeEntity();
			try
			{
				dal.SyncTrans(this.BeginTransaction());
				// The blank entity provides the type to count. The filter comes only from query,
				// so rows can be counted for one department or for one privilege.
				rowCount = dal.GetEntitiesCount(deptprivilege,query);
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
		public DeptPrivilegeEntities GetEntities(QueryEntity query)
		{
			DeptPrivilegeDAL dal = new DeptPrivilegeDAL();
			DeptPrivilegeEntity deptprivilege = new DeptPrivilegeEntity();
			// Created before the try, so an empty collection rather than null reaches the caller
			// when the read fails and HandleError returns.
			DeptPrivilegeEntities deptprivileges = new DeptPrivilegeEntities();
			try
			{
				dal.SyncTrans(this.BeginTransaction());
				deptprivileges.ConvertFrom(dal.GetEntities(deptprivilege,query));
				this.Commit();
			}
			catch(Exception ex)
			{
				this.Rollback();
				//捕获异常
				ErrorHandler.HandleError(ex);
			}
			return deptprivileges;
			
		}

		/// <summary>
		/// 在表、视图或存储过程中增加一条数据
		/// </summary>
		/// <param name="deptprivilege">实体DeptPrivilegeEntity</param>
		public string Insert(DeptPrivilegeEntity deptprivilege)
		{
			DeptPrivilegeDAL dal = new DeptPrivilegeDAL();
			try
			{
				//启动事务
				dal.SyncTrans(this.BeginTransaction());
				// Both key columns are written exactly as the caller set them; unlike the other
				// BLLs here, no GUID is generated.
				dal.InsertEntity(deptprivilege);
				this.Commit();
			}
			catch(Exception ex)
			{
				this.Rollback();
				//捕获异常
				ErrorHandler.HandleError(ex);
			}
			return "";
		}

		/// <summary>
		/// 修改表、视图或存储过程的资料
		/// </summary>
		/// <param name="deptprivilege"></param>
		public void Update(DeptPrivilegeEntity deptprivilege)
		{
			DeptPrivilegeDAL dal = new DeptPrivilegeDAL();
			try
			{
				dal.SyncTrans(this.BeginTransaction());
				// DeptID and PrivilegeID are both marked as key in the mapping, so the pair
				// together identifies the row.
				dal.UpdateEntity(deptprivilege);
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
		/// <param name="deptprivilege"></param>
		/// <param name="query"></param>
		public void Update(DeptPrivilegeEntity deptprivilege,QueryEntity query)
		{
			DeptPrivilegeDAL dal = new DeptPrivilegeDAL();
			try
			{
				dal.SyncTrans(this.BeginTransaction());
				// Rows are chosen by query rather than by the two key properties.
				dal.UpdateEntity(deptprivilege,query);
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
		/// <param name="deptprivilegeID">编号deptprivilegeID</param>
		public void Delete(string deptprivilegeID)
		{
			DeptPrivilegeDAL dal = new DeptPrivilegeDAL();
			DeptPrivilegeEntity deptprivilege = new DeptPrivilegeEntity();
			try
			{
				dal.SyncTrans(this.BeginTransaction());
				dal.DeleteEntity(deptprivilege);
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
			DeptPrivilegeDAL dal = new DeptPrivilegeDAL();
			DeptPrivilegeEntity deptprivilege = new DeptPrivilegeEntity();
			try
			{
				dal.SyncTrans(this.BeginTransaction());
				// Query chooses the rows. For example, a filter on DeptID alone selects every
				// privilege row of that department.
				dal.DeleteEntity(deptprivilege,query);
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
