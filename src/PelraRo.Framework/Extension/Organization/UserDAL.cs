/*
 * Hand-written queries for the user list, which joins each user through the dept-user link to its
 * department and organization. Both methods use the same SELECT text. Each appends a WHERE clause
 * that SqlBuilder.BuildSqlWhere builds from the QueryEntity while filling parameters, then runs
 * the query through inherited helpers. The count method wraps the filtered SELECT with
 * SqlBuilder.BuildSqlCount and reads a single scalar.
 */
using System;
using System.Data;
using PelraRo.Framework.Common;
using PelraRo.Framework.Common.Entity;
using PelraRo.Framework.Common.Entities;
using PelraRo.Framework.DataAccess;
using System.Data.OracleClient;
using PelraRo.Framework.Common.Enum;


namespace  PelraRo.Framework.Extension.Organization
{
	/// <summary>
	/// 用户数据访问层
	/// </summary>
	internal class UserDAL : Access
	{
		#region 查询用户登录名称
		internal DataTable GetUsers(QueryEntity query)
		{
			// These inner joins drop a user that has no dept-user row, or whose department has no
			// organization row. A user linked to two departments appears twice, once per
			// department.
			string SQL_GetUsers = 
				@"
								SELECT u.user_id as UserID, 
									   u.user_name as UserName, 
									   u.login_name as LoginName, 
								       u.login_password as LoginPassword, 
									   d.dept_id as DeptID, 
									   d.dept_name as DeptName, 
									   o.organ_name as OrganName
								 FROM t_system_organ as o
								 INNER JOIN (t_system_dept as d
								 INNER JOIN (t_system_user as u
								 INNER JOIN t_system_dept_user du
								 ON u.user_id = du.user_id) 
								 ON d.dept_id = du.dept_id) 
								 ON o.organ_id = d.organ_id";
			
			ParameterEntities parameters = new ParameterEntities();
			// BuildSqlWhere fills parameters as a side effect, so the same collection must travel
			// with the where text it produced.
			string stradd = SqlBuilder.BuildSqlWhere(query, parameters);
			
			return GetDataTable(SQL_GetUsers+stradd,parameters,query);
		}
		#endregion
		#region 查询用户登录名称的总数
		internal int GetUsersCount(QueryEntity query)
		{
			string SQL_GetUsersCount = 
				@"
								SELECT u.user_id as UserID, 
									   u.user_name as UserName, 
									   u.login_name as LoginName, 
								       u.login_password as LoginPassword, 
									   d.dept_id as DeptID, 
									   d.dept_name as DeptName, 
									   o.organ_name as OrganName
								 FROM t_system_organ as o
								 INNER JOIN (t_system_dept as d
								 INNER JOIN (t_system_user as u
								 INNER JOIN t_system_dept_user du
								 ON u.user_id = du.user_id) 
								 ON d.dept_id = du.dept_id) 
								 ON o.organ_id = d.organ_id";
			ParameterEntities parameters = new ParameterEntities();
			string select = SQL_GetUsersCount + SqlBuilder.BuildSqlWhere(query, parameters);
			string sqlRowCount = SqlBuilder.BuildSqlCount(select);
			// Convert.ToInt32 turns the scalar into the row count; parameters is passed by ref as
			// ExecuteScalar requires.
			return Convert.ToInt32(DB.ExecuteScalar(sqlRowCount, ref parameters));
		}
		#endregion
	}
}
