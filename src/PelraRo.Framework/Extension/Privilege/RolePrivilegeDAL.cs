using PelraRo.Framework.Common;
using PelraRo.Framework.Common.Entity;
using PelraRo.Framework.Common.Entities;
using PelraRo.Framework.DataAccess;

namespace PelraRo.Framework.Extension.Privilege
{
	/// <summary>
	/// RolePrivilege - class of data access layer for the table '角色权限' .
	/// </summary>
	internal class RolePrivilegeDAL:Access
	{
	    /// <summary>
	    /// All CRUD behaviour comes from Access. The table is taken from RolePrivilegeEntity's
	    /// ORMaping attribute.
	    /// </summary>
	    public RolePrivilegeDAL()
	    {
			
		}
	}
}
