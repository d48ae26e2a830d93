/*
 * Runs the organisation business layer end to end: it inserts an organisation, then a department
 * tied to the ID that insert returned, then a user placed in the department's returned ID, and
 * prints four columns of each row GetUsers returns.
 */
using System;
using System.Data;
using PelraRo.Framework.Common.Entity;
using PelraRo.Framework.Extension.Organization;

namespace PelraRo.Examples.Framework
{
	/// <summary>
	/// 示例：通过业务层增加一个组织、一个部门和一个用户，然后列出用户
	/// </summary>
	class Program
	{
		static void Main(string[] args)
		{
			// The suffix is, e.g., 142530123 at 14:25:30.123, so names and the login name differ
			// between runs.
			string suffix = DateTime.Now.ToString("HHmmssfff");

			OrganEntity organ = new OrganEntity();
			organ.OrganName = "示例组织" + suffix;
			organ.OrganDesc = "Framework example";
			string organID = new OrganBLL().Insert(organ);

			DeptEntity dept = new DeptEntity();
			dept.DeptName = "示例部门" + suffix;
			dept.OrganID = organID;
			dept.ParentID = "";
			string deptID = new DeptBLL().Insert(dept);

			UserEntity user = new UserEntity();
			user.UserName = "示例用户" + suffix;
			user.LoginName = "example" + suffix;
			user.LoginPassword = "example";
			new UserBLL().Insert(user, deptID);

			DataTable users = new UserBLL().GetUsers(new QueryEntity());
			foreach (DataRow row in users.Rows)
				Console.WriteLine("{0}\t{1}\t{2}\t{3}", row["LoginName"], row["UserName"], row["DeptName"], row["OrganName"]);
		}
	}
}
