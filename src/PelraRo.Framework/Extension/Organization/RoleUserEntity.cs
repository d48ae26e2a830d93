/*
 * Maps one row of t_system_role_user, pairing role_id with user_id. Both are flagged IsPK, so
 * together they form the key, and both are also flagged for update.
 */
namespace PelraRo.Framework.Extension.Organization
{
	using System;
	using PelraRo.Framework.Common.Entity;

	[Serializable()]
	[PelraRo.Framework.Common.ORMaping(TableName ="t_system_role_user")]
	public  class RoleUserEntity:BaseEntity
	{
	  private string m_role_id;
	  private string m_user_id;
		[PelraRo.Framework.Common.ORMaping(FieldName="role_id",IsPK=true,IsSelected=true,IsInserted=true,IsUpdated=true)]
		public string  RoleID
		{
			get	{return m_role_id;}
			set	{m_role_id=value;}
		}

		[PelraRo.Framework.Common.ORMaping(FieldName="user_id",IsPK=true,IsSelected=true,IsInserted=true,IsUpdated=true)]
		public string  UserID
		{
			get	{return m_user_id;}
			set	{m_user_id=value;}
		}

	}
}
