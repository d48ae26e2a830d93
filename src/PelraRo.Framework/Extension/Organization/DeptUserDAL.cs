/*
 * Data access for dept-user links. It adds nothing to Access, so DeptUserBLL uses only inherited
 * members.
 */
using PelraRo.Framework.Common;
using PelraRo.Framework.Common.Entity;
using PelraRo.Framework.Common.Entities;
using PelraRo.Framework.Common.Enum;
using PelraRo.Framework.DataAccess;

namespace PelraRo.Framework.Extension.Organization
{
	internal class DeptUserDAL:Access
	{
		
		#region 构造和析构

		public DeptUserDAL()
		{
		}
		#endregion

	}
}
