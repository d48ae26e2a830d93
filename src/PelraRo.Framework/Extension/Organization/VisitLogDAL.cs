using PelraRo.Framework.Common;
using PelraRo.Framework.Common.Entity;
using PelraRo.Framework.DataAccess;


namespace  PelraRo.Framework.Extension.Organization
{
	/// <summary>
	/// 用户统计数据访问层
	/// </summary>
	internal class VisitLogDAL : Access
	{
	
	}
}
