/*
 * Data access for roles. It adds nothing to Access, so RoleBLL relies only on inherited members.
 */
using PelraRo.Framework.Common;
using PelraRo.Framework.Common.Entity;
using PelraRo.Framework.Common.Entities;
using PelraRo.Framework.Common.Enum;
using PelraRo.Framework.DataAccess;

namespace PelraRo.Framework.Extension.Organization
{
	internal class RoleDAL:Access
	{

		#region 构造和析构

		public RoleDAL()
		{
        }

		#endregion
	}
}
