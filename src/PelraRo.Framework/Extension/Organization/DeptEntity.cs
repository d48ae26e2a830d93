/*
 * Represents one department row of table t_system_dept as a serializable BaseEntity. Its ORMaping
 * attributes give each property a column name and flag whether it is a key and whether it is
 * selected, inserted or updated. The five properties dept_id, parent_id, dept_name, dept_desc and
 * organ_id carry true flags, while ParentName and OrganName are flagged out of all three
 * operations.
 */
namespace PelraRo.Framework.Extension.Organization
{
	using System;
	using PelraRo.Framework.Common.Entity;

	[Serializable()]
	[PelraRo.Framework.Common.ORMaping(TableName ="t_system_dept")]
	public  class DeptEntity:BaseEntity
	{
	  private string m_dept_id;
	  private string m_parent_id;
	  private string m_dept_name;
	  private string m_dept_desc;
	  private string m_organ_id;
	  private string m_parent_name;
	  private string m_organ_name;
		/// <summary>
		/// dept_id is the key and is flagged for select and insert but not for update, so an update
		/// is not marked to write this column.
		/// </summary>
		[PelraRo.Framework.Common.ORMaping(FieldName="dept_id",IsPK=true,IsSelected=true,IsInserted=true,IsUpdated=false)]
		public string  DeptID
		{
			get	{return m_dept_id;}
			set	{m_dept_id=value;}
		}

		[PelraRo.Framework.Common.ORMaping(FieldName="parent_id",IsPK=false,IsSelected=true,IsInserted=true,IsUpdated=true)]
		public string  ParentID
		{
			get	{return m_parent_id;}
			set	{m_parent_id=value;}
		}

		[PelraRo.Framework.Common.ORMaping(FieldName="dept_name",IsPK=false,IsSelected=true,IsInserted=true,IsUpdated=true)]
		public string  DeptName
		{
			get	{return m_dept_name;}
			set	{m_dept_name=value;}
		}

		[PelraRo.Framework.Common.ORMaping(FieldName="dept_desc",IsPK=false,IsSelected=true,IsInserted=true,IsUpdated=true)]
		public string  DeptDesc
		{
			get	{return m_dept_desc;}
			set	{m_dept_desc=value;}
		}

		[PelraRo.Framework.Common.ORMaping(FieldName="organ_id",IsPK=false,IsSelected=true,IsInserted=true,IsUpdated=true)]
		public string  OrganID
		{
			get	{return m_organ_id;}
			set	{m_organ_id=value;}
		}

		/// <summary>
		/// Every flag is false here and on OrganName, so the column mapping is not marked to read
		/// or write these two values.
		/// </summary>
		[PelraRo.Framework.Common.ORMaping(FieldName="parent_name",IsPK=false,IsSelected=false,IsInserted=false,IsUpdated=false)]
		public string  ParentName
		{
			get	{return m_parent_name;}
			set	{m_parent_name=value;}
		}

		[PelraRo.Framework.Common.ORMaping(FieldName="organ_name",IsPK=false,IsSelected=false,IsInserted=false,IsUpdated=false)]
		public string  OrganName
		{
			get	{return m_organ_name;}
			set	{m_organ_name=value;}
		}

	}
}
