/*
 * Maps one row of t_system_role, with RoleID as the key alongside RoleName and RoleDesc. All three
 * are flagged for select, insert and update. Unlike OrganEntity's key, this key is flagged
 * updatable, and RoleBLL assigns it from GetGuid on insert.
 */
namespace PelraRo.Framework.Extension.Organization
{
	using System;
	using PelraRo.Framework.Common.Entity;

	[Serializable()]
	[PelraRo.Framework.Common.ORMaping(TableName ="t_system_role")]
	public  class RoleEntity:BaseEntity
	{
	  private string m_role_id;
	  private string m_role_name;
	  private string m_role_desc;
		[PelraRo.Framework.Common.ORMaping(FieldName="role_id",IsPK=true,IsSelected=true,IsInserted=true,IsUpdated=true)]
		public string  RoleID
		{
			get	{return m_role_id;}
			set	{m_role_id=value;}
		}

		[PelraRo.Framework.Common.ORMaping(FieldName="role_name",IsPK=false,IsSelected=true,IsInserted=true,IsUpdated=true)]
		public string  RoleName
		{
			get	{return m_role_name;}
			set	{m_role_name=value;}
		}

		[PelraRo.Framework.Common.ORMaping(FieldName="role_desc",IsPK=false,IsSelected=true,IsInserted=true,IsUpdated=true)]
		public string  RoleDesc
		{
			get	{return m_role_desc;}
			set	{m_role_desc=value;}
		}

	}
}
