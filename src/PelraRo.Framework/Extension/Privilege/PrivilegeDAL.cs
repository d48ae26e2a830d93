using PelraRo.Framework.Common;
using PelraRo.Framework.Common.Entity;
using PelraRo.Framework.DataAccess;
using System.Data.OracleClient;
using PelraRo.Framework.Common.Enum;


namespace  PelraRo.Framework.Extension.Privilege
{
	/// <summary>
	/// 系统权限数据访问层
	/// </summary>
	internal class PrivilegeDAL : Access
	{
	
	}
}
