/*
 * Maps one row of t_system_role_dept, pairing role_id with dept_id. Both are flagged IsPK, forming
 * a two-column key, and both are also flagged for update.
 */
namespace PelraRo.Framework.Extension.Organization
{
	using System;
	using PelraRo.Framework.Common.Entity;

	[Serializable()]
	[PelraRo.Framework.Common.ORMaping(TableName ="t_system_role_dept")]
	public  class RoleDeptEntity:BaseEntity
	{
	  private string m_role_id;
	  private string m_dept_id;
		[PelraRo.Framework.Common.ORMaping(FieldName="role_id",IsPK=true,IsSelected=true,IsInserted=true,IsUpdated=true)]
		public string  RoleID
		{
			get	{return m_role_id;}
			set	{m_role_id=value;}
		}

		[PelraRo.Framework.Common.ORMaping(FieldName="dept_id",IsPK=true,IsSelected=true,IsInserted=true,IsUpdated=true)]
		public string  DeptID
		{
			get	{return m_dept_id;}
			set	{m_dept_id=value;}
		}

	}
}
