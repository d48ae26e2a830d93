/*
 * Business operations for privilege records, each creating a PrivilegeDAL and calling its
 * inherited generic entity methods. Every method, reads included, opens a transaction through the
 * inherited TransactionScope and attaches the DAL with SyncTrans. Each one ends with Commit, or
 * with Rollback and ErrorHandler.HandleError after an exception. Insert replaces the key with a
 * generated GUID before writing.
 */
using System;
using System.Data;
using PelraRo.Framework.Common;
using PelraRo.Framework.Common.Entity;
using PelraRo.Framework.DataAccess;

namespace PelraRo.Framework.Extension.Privilege
{
	public class PrivilegeBLL : TransactionScope
	{
		/// <summary>
		/// 获得一条实体资料
		/// </summary>
		/// <param name="privilegeID"></param>
		/// <returns></returns>
		public PrivilegeEntity GetEntity(string privilegeID)
		{
			PrivilegeDAL dal = new PrivilegeDAL();
			PrivilegeEntity privilege = new PrivilegeEntity();
			try
			{
				dal.SyncTrans(this.BeginTransaction());
				// Only the key is set, and ConvertFrom copies the fetched values back onto this
				// object. The object is returned even if the read fails and HandleError returns.
				privilege.PrivilegeID = privilegeID;
				privilege.ConvertFrom(dal.GetEntity(privilege));
				this.Commit();
			}
			catch(Exception ex)
			{
				this.Rollback();
				//捕获异常
				ErrorHandler.HandleError(ex);
			}
			return privilege;
		}

		/// <summary>
		/// 获取实体资料数量
		/// </summary>
		/// <param name="query"></param>
		/// <returns></returns>
		public int GetEntitiesCount(QueryEntity query)
		{
			int rowCount = 0;
			PrivilegeDAL dal = new PrivilegeDAL();
			PrivilegeEntity privilege = new PrivilegeEntity();
			try
			{
				dal.SyncTrans(this.BeginTransaction());
				// The blank entity gives the type to count, and query gives the filter.
				rowCount = dal.GetEntitiesCount(privilege,query);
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
		public PrivilegeEntities GetEntities(QueryEntity query)
		{
			PrivilegeDAL dal = new PrivilegeDAL();
			PrivilegeEntity privilege = new PrivilegeEntity();
			// Created before the try, so an empty collection rather than null reaches the caller
			// after a failed read when HandleError returns.
			PrivilegeEntities privileges = new PrivilegeEntities();
			try
			{
				dal.SyncTrans(this.BeginTransaction());
				privileges.ConvertFrom(dal.GetEntities(privilege,query));
				this.Commit();
			}
			catch(Exception ex)
			{
				this.Rollback();
				//捕获异常
				ErrorHandler.HandleError(ex);
			}
			return privileges;
			
		}

		/// <summary>
		/// 在表、视图或存储过程中增加一条数据
		/// </summary>
		/// <param name="privilege">实体PrivilegeEntity</param>
		public string Insert(PrivilegeEntity privilege)
		{
			PrivilegeDAL dal = new PrivilegeDAL();
			try
			{
				//启动事务
				dal.SyncTrans(this.BeginTransaction());
				//自动生成唯一编号ID
				privilege.PrivilegeID = dal.GetGuid();
				// PrivilegeID was just replaced by a generated GUID, so a caller-supplied ID is
				// not kept, and the returned value is that GUID.
				dal.InsertEntity(privilege);
				this.Commit();
			}
			catch(Exception ex)
			{
				this.Rollback();
				//捕获异常
				ErrorHandler.HandleError(ex);
			}
			// After a caught error this holds the generated GUID, or the caller's value if the
			// failure came before GetGuid, even though nothing was committed.
			return privilege.PrivilegeID;
		}

		/// <summary>
		/// 修改表、视图或存储过程的资料
		/// </summary>
		/// <param name="privilege"></param>
		public void Update(PrivilegeEntity privilege)
		{
			PrivilegeDAL dal = new PrivilegeDAL();
			try
			{
				dal.SyncTrans(this.BeginTransaction());
				dal.UpdateEntity(privilege);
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
		/// <param name="privilege"></param>
		/// <param name="query"></param>
		public void Update(PrivilegeEntity privilege,QueryEntity query)
		{
			PrivilegeDAL dal = new PrivilegeDAL();
			try
			{
				dal.SyncTrans(this.BeginTransaction());
				// Rows are chosen by query instead of by PrivilegeID.
				dal.UpdateEntity(privilege,query);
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
		/// <param name="privilegeID">编号privilegeID</param>
		public void Delete(string privilegeID)
		{
			PrivilegeDAL dal = new PrivilegeDAL();
			PrivilegeEntity privilege = new PrivilegeEntity();
			try
			{
				dal.SyncTrans(this.BeginTransaction());
				// Only the key is set before the delete; rows in t_system_dept_privilege that name
				// this privilege are not touched here.
				privilege.PrivilegeID = privilegeID;
				dal.DeleteEntity(privilege);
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
			PrivilegeDAL dal = new PrivilegeDAL();
			PrivilegeEntity privilege = new PrivilegeEntity();
			try
			{
				dal.SyncTrans(this.BeginTransaction());
				// The blank entity gives the type, and query chooses which privilege rows are
				// removed.
				dal.DeleteEntity(privilege,query);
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
