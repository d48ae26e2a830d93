/*
 * Business operations for user records, each building a fresh UserDAL and handing exceptions to
 * ErrorHandler.HandleError. Reads run without a transaction of their own. Writes open one through
 * the inherited TransactionScope, attach the DAL with SyncTrans, and end with Commit, or with
 * Rollback when an exception is thrown. Insert and the two-argument Update also write the user's
 * department link through DeptUserBLL on the same transaction, so both rows commit or roll back
 * together. Insert first checks that neither the user name nor the login name is already taken.
 */
using System;
using System.Data;
using PelraRo.Framework.Common;
using PelraRo.Framework.Common.Entity;
using PelraRo.Framework.Common.Enum;
using PelraRo.Framework.DataAccess;

namespace PelraRo.Framework.Extension.Organization
{
	public class UserBLL : TransactionScope
	{
		/// <summary>
		/// 获取用户信息
		/// </summary>
		/// <param name="query"></param>
		/// <returns></returns>
		public DataTable GetUsers(QueryEntity query)
		{
			// Stays null when the DAL call throws and HandleError returns, so the caller then
			// receives null rather than an empty table.
			DataTable dt = null;
			try
			{
				UserDAL dal = new UserDAL();
				dt = dal.GetUsers(query);
			}
			catch(Exception ex)
			{
				ErrorHandler.HandleError(ex);
			}
			return dt;
		}

		/// <summary>
		/// 获取用户信息数量
		/// </summary>
		/// <param name="query"></param>
		/// <returns></returns>
		public int GetUsersCount(QueryEntity query)
		{
			// Stays 0 when the count query fails and HandleError returns, so the caller cannot
			// tell a failure from an empty result.
			int rowCount = 0;
			try
			{
				UserDAL dal = new UserDAL();
				rowCount = dal.GetUsersCount(query);
			}
			catch(Exception ex)
			{
				ErrorHandler.HandleError(ex);
			}
			return rowCount;
		}

		/// <summary>
		/// 修改用户表资料
		/// </summary>
		/// <param name="user"></param>
		public void Update(UserEntity user,string deptID)
		{
			UserDAL dal = new UserDAL();
			try
			{
				// One transaction covers both the user row and the department link. The DAL and
				// DeptUserBLL are each attached to it with SyncTrans before they write.
				ITransaction trans = this.BeginTransaction();
				dal.SyncTrans(trans);
				dal.UpdateEntity(user);
				DeptUserBLL deptUserBLL = new DeptUserBLL();
				DeptUserEntity deptUser = new DeptUserEntity();
				deptUser.DeptID = deptID;
				deptUser.UserID = user.UserID;
				QueryEntity query = new QueryEntity();
				// The link rows are picked by UserID alone, so the update applies to each
				// dept-user row of this user.
				query.BuildQueryWhere("UserID",CompareTypeEnum.Equal,user.UserID);
				deptUserBLL.SyncTrans(trans);
				deptUserBLL.Update(deptUser,query);
				// Commit is reached only after both writes succeed. An exception from either one
				// jumps to Rollback, which also undoes the user update.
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
		/// 获得一条实体资料
		/// </summary>
		/// <param name="userID"></param>
		/// <returns></returns>
		public UserEntity GetEntity(string userID)
		{
			UserDAL dal = new UserDAL();
			UserEntity user = new UserEntity();

			try
			{
				// Only the key is set before the lookup, and ConvertFrom copies the fetched values
				// onto this same object. If the read throws and HandleError returns, the caller
				// gets an entity that holds only the ID.
				user.UserID = userID;
				user.ConvertFrom(dal.GetEntity(user));
			}
			catch(Exception ex)
			{
				//捕获异常
				ErrorHandler.HandleError(ex);
			}
			return user;
		}

		/// <summary>
		/// 获取实体资料数量
		/// </summary>
		/// <param name="query"></param>
		/// <returns></returns>
		public int GetEntitiesCount(QueryEntity query)
		{
			int rowCount = 0;
			UserDAL dal = new UserDAL();
			// The blank entity carries no values; it gives the DAL the entity type to count, while
			// the filter comes from query.
			UserEntity user = new UserEntity();
			try
			{
				rowCount = dal.GetEntitiesCount(user,query);
			}
			catch(Exception ex)
			{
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
		public UserEntities GetEntities(QueryEntity query)
		{
			UserDAL dal = new UserDAL();
			UserEntity user = new UserEntity();
			UserEntities users = new UserEntities();
			try
			{
				// users is created before the try, so an empty collection rather than null comes
				// back if the read fails and HandleError returns.
				users.ConvertFrom(dal.GetEntities(user,query));
			}
			catch(Exception ex)
			{
				//捕获异常
				ErrorHandler.HandleError(ex);
			}
			return users;
			
		}

		/// <summary>
		/// 在用户资料表中增加一条数据
		/// </summary>
		/// <param name="user">实体UserEntity</param>
		public string Insert(UserEntity user,string deptID)
		{
			UserDAL dal = new UserDAL();
			try
			{
				//检查指定查询条件的资料是否存在
				UserEntities users;
				QueryEntity query = new QueryEntity();
				// Both duplicate checks reuse this one query object. It is cleared before each
				// condition so that the login-name check does not also carry the user-name
				// condition.
				query.Clear();
				query.BuildQueryWhere("UserName",CompareTypeEnum.Equal,user.UserName);
				// Both checks read through GetEntities before BeginTransaction is called. A match
				// raises a business error, which lands in the catch like any other failure.
				users = this.GetEntities(query);
				if(users.Count > 0)
					ErrorHandler.ThrowBusinessError("用户名称："+user.UserName+" 已存在！");

				query.Clear();
				query.BuildQueryWhere("LoginName",CompareTypeEnum.Equal,user.LoginName);
				users = this.GetEntities(query);
				if(users.Count > 0)
					ErrorHandler.ThrowBusinessError("用户登录名称："+user.LoginName+" 已存在！");

				//启动事务
				ITransaction trans = this.BeginTransaction();
				//自动生成唯一编号ID
				user.UserID = dal.GetGuid();
				dal.SyncTrans(trans);
				dal.InsertEntity(user);
				DeptUserBLL deptUserBLL = new DeptUserBLL();
				DeptUserEntity deptUser = new DeptUserEntity();
				deptUser.DeptID = deptID;
				// The link row takes the GUID just assigned to user.UserID, so this line must run
				// after GetGuid.
				deptUser.UserID = user.UserID;
				deptUserBLL.SyncTrans(trans);
				deptUserBLL.Insert(deptUser);
				// Both inserts commit together; if the link insert fails, Rollback also removes
				// the new user row.
				this.Commit();
			}
			catch(Exception ex)
			{
				this.Rollback();
				//捕获异常
				ErrorHandler.HandleError(ex);
			}
			// Returns the generated ID. After a caught error that HandleError lets return, this is
			// whatever UserID held at that point, which is the caller's own value if the failure
			// came before GetGuid.
			return user.UserID;
		}

		/// <summary>
		/// 修改用户表资料
		/// </summary>
		/// <param name="user"></param>
		public void Update(UserEntity user)
		{
			UserDAL dal = new UserDAL();
			try
			{
				// Updates only the user table in its own transaction; unlike the two-argument
				// overload, the department link is left as it is.
				dal.SyncTrans(this.BeginTransaction());
				dal.UpdateEntity(user);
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
		/// 修改用户资料
		/// </summary>
		/// <param name="user"></param>
		/// <param name="query"></param>
		public void Update(UserEntity user,QueryEntity query)
		{
			UserDAL dal = new UserDAL();
			try
			{
				dal.SyncTrans(this.BeginTransaction());
				// Rows are chosen by query instead of by the entity's UserID.
				dal.UpdateEntity(user,query);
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
		/// <param name="userID">编号userID</param>
		public void Delete(string userID)
		{
			UserDAL dal = new UserDAL();
			UserEntity user = new UserEntity();
			try
			{
				dal.SyncTrans(this.BeginTransaction());
				// Only the key is filled in on the blank entity; the user's dept-user link rows
				// are not touched here.
				user.UserID = userID;
				dal.DeleteEntity(user);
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
			UserDAL dal = new UserDAL();
			UserEntity user = new UserEntity();
			try
			{
				dal.SyncTrans(this.BeginTransaction());
				// The blank entity gives the DAL the type, and query chooses which user rows are
				// removed.
				dal.DeleteEntity(user,query);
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
