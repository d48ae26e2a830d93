using PelraRo.Framework.Common;
using PelraRo.Framework.Common.Entity;
using PelraRo.Framework.Common.Entities;
using PelraRo.Framework.DataAccess;

namespace PelraRo.Framework.Extension.Privilege
{
	/// <summary>
	/// UserPrivilege - class of data access layer for the table '用户权限' .
	/// </summary>
	internal class UserPrivilegeDAL:Access
	{
	    /// <summary>
	    /// All CRUD behaviour comes from Access. The table is taken from UserPrivilegeEntity's
	    /// ORMaping attribute.
	    /// </summary>
	    public UserPrivilegeDAL()
	    {
			
		}
	}
}
