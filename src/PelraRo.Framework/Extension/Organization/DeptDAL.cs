/*
 * Department data access with hand-written SQL on top of Access. A shared SELECT joins each
 * department to its organization and to its parent's name, and the single, list and count reads
 * all build on it.
 */
using System;
using System.Data;
using PelraRo.Framework.DataAccess;
using PelraRo.Framework.Common;
using PelraRo.Framework.Common.Entity;
using PelraRo.Framework.Common.Entities;

namespace PelraRo.Framework.Extension.Organization
{
	internal class DeptDAL:Access
	{
		internal DeptDAL()
		{
		}
		
		#region SQL Statements
		/// <summary>
		/// The parentheses group the inner join before the LEFT JOIN. Departments whose organ_id
		/// has no row in t_system_organ drop out, and parent_name is null when parent_id matches no
		/// department.
		/// </summary>
		private const string SQL_GetDepts=@"
								SELECT 
									p.dept_id, p.parent_id, p.dept_name, p.dept_desc, p.organ_id, 
									c.dept_name as parent_name, o.organ_name
								FROM (t_system_dept p 
								INNER JOIN t_system_organ o ON o.organ_id = p.organ_id) 
								LEFT JOIN (select dept_id,dept_name from t_system_dept) c ON p.parent_id=c.dept_id";
        #endregion

        internal DataTable GetDept(string deptID)
		{
			// Single quotes are doubled before the id is spliced into the literal, and a null id
			// becomes an empty literal rather than an error.
			string safeDeptID=deptID==null?"":deptID.Replace("'","''");
			string sql=@"
								SELECT 
									p.dept_id, p.parent_id, p.dept_name, p.dept_desc, p.organ_id, 
									c.dept_name as parent_name, o.organ_name
								FROM (t_system_dept p 
								INNER JOIN t_system_organ o ON o.organ_id = p.organ_id) 
								LEFT JOIN (select dept_id,dept_name from t_system_dept) c ON p.parent_id=c.dept_id WHERE p.dept_id='"+safeDeptID+@"'";
			return DB.GetDataTable(sql);
		}

		internal DataTable GetDepts(QueryEntity query)
		{
			BaseEntity entity=new DeptEntity();
			ParameterEntities parameters=new ParameterEntities();
			string sql=SQL_GetDepts+SqlBuilder.BuildSqlWhere(entity,query,parameters);
			
			return GetDataTable(sql,parameters,query);
		}

		internal int GetDeptsCount(QueryEntity query)
		{
			BaseEntity entity=new DeptEntity();
			ParameterEntities parameters=new ParameterEntities();
			string sql=SQL_GetDepts+SqlBuilder.BuildSqlWhere(entity,query,parameters);
			
			// BuildSqlCount wraps the same filtered SQL as a count, and Convert.ToInt32 turns a
			// null scalar into 0.
			return Convert.ToInt32(DB.ExecuteScalar(SqlBuilder.BuildSqlCount(sql),ref parameters));
		}
	}
}
