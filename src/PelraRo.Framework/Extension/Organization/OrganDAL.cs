/*
 * Data access for organs. It adds nothing to Access, so OrganBLL uses only inherited members such
 * as GetGuid.
 */
using PelraRo.Framework.Common;
using PelraRo.Framework.Common.Entity;
using PelraRo.Framework.Common.Entities;
using PelraRo.Framework.Common.Enum;
using PelraRo.Framework.DataAccess;

namespace PelraRo.Framework.Extension.Organization
{
	internal class OrganDAL:Access
	{

		#region 构造和析构

		public OrganDAL()
		{
        }

		#endregion
	}
}
