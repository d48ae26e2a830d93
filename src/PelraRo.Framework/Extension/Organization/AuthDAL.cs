/*
 * Auth data access comes entirely from Access; this class adds nothing.
 */
using PelraRo.Framework.DataAccess;
using PelraRo.Framework.Common;
using PelraRo.Framework.Common.Entity;

namespace PelraRo.Framework.Extension.Organization
{
	internal class AuthDAL:Access
	{
		internal AuthDAL()
		{
		}
	}
}
