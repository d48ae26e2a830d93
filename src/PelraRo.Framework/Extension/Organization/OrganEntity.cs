/*
 * Maps one row of t_system_organ. OrganID is the key, flagged for select and insert but not for
 * update, while OrganName and OrganDesc are flagged for all three. OrganBLL keeps OrganName unique
 * and fills OrganID itself on insert.
 */
namespace PelraRo.Framework.Extension.Organization
{
	using System;
	using PelraRo.Framework.Common.Entity;

	[Serializable()]
	[PelraRo.Framework.Common.ORMaping(TableName ="t_system_organ")]
	public  class OrganEntity:BaseEntity
	{
	  private string m_organ_id;
	  private string m_organ_name;
	  private string m_organ_desc;
		[PelraRo.Framework.Common.ORMaping(FieldName="organ_id",IsPK=true,IsSelected=true,IsInserted=true,IsUpdated=false)]
		public string  OrganID
		{
			get	{return m_organ_id;}
			set	{m_organ_id=value;}
		}

		[PelraRo.Framework.Common.ORMaping(FieldName="organ_name",IsPK=false,IsSelected=true,IsInserted=true,IsUpdated=true)]
		public string  OrganName
		{
			get	{return m_organ_name;}
			set	{m_organ_name=value;}
		}

		[PelraRo.Framework.Common.ORMaping(FieldName="organ_desc",IsPK=false,IsSelected=true,IsInserted=true,IsUpdated=true)]
		public string  OrganDesc
		{
			get	{return m_organ_desc;}
			set	{m_organ_desc=value;}
		}

	}
}
