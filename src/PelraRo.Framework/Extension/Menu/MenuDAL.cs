/*
 * Menu data access that takes all its behaviour from Access and adds no members.
 */
using PelraRo.Framework.Common;
using PelraRo.Framework.Common.Entity;
using PelraRo.Framework.Common.Entities;
using PelraRo.Framework.Common.Enum;
using PelraRo.Framework.DataAccess;

namespace PelraRo.Framework.Extension.Menu
{
	internal class MenuDAL:Access
	{	
		internal MenuDAL()
		{
		}
	}
}
