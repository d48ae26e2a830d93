/*
 * Maps one row of t_system_dept_user, pairing a dept_id with a user_id. Both properties are
 * flagged IsPK, so together they form the key, and both are also flagged for update.
 */
namespace PelraRo.Framework.Extension.Organization
{
	using System;
	using PelraRo.Framework.Common.Entity;

	[Serializable()]
	[PelraRo.Framework.Common.ORMaping(TableName ="t_system_dept_user")]
	public  class DeptUserEntity:BaseEntity
	{
	  private string m_dept_id;
	  private string m_user_id;
		[PelraRo.Framework.Common.ORMaping(FieldName="dept_id",IsPK=true,IsSelected=true,IsInserted=true,IsUpdated=true)]
		public string  DeptID
		{
			get	{return m_dept_id;}
			set	{m_dept_id=value;}
		}

		[PelraRo.Framework.Common.ORMaping(FieldName="user_id",IsPK=true,IsSelected=true,IsInserted=true,IsUpdated=true)]
		public string  UserID
		{
			get	{return m_user_id;}
			set	{m_user_id=value;}
		}

	}
}
