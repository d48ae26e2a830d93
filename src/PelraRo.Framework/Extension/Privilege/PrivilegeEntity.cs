/*
 * Maps one row of t_system_privilege through ORMaping attributes. PrivilegeID is the single key,
 * and every column is selected, inserted and updated.
 */
using System;
using PelraRo.Framework.Common;
using PelraRo.Framework.Common.Entity;

namespace PelraRo.Framework.Extension.Privilege
{
	/// <summary>
	/// 实体类PrivilegeEntity 系统权限表。
	/// </summary>
	[Serializable]
	[ORMaping(TableName="t_system_privilege")]
	public class PrivilegeEntity : BaseEntity
	{
		#region Private Data Members
		/// <summary>
		/// PrivilegeBLL.Insert fills this with a generated GUID, replacing any value set before the
		/// insert.
		/// </summary>
		private string m_privilege_id;
		private string m_privilege_name;
		private string m_privilege_desc;
		/// <summary>
		/// An int, unlike the string IDs, so an unset menu item holds 0, and that 0 is still
		/// written on insert and update.
		/// </summary>
		private int m_menu_item_id;
		#endregion

		#region Public Data Members

		#region 基本字段
		/// <summary>
		/// 权限ID
		/// </summary>
		[ORMaping(FieldName="privilege_id",IsPK=true,IsSelected=true,IsInserted=true,IsUpdated=true)]
		public string PrivilegeID
		{
			get{return m_privilege_id;}
			set{m_privilege_id=value;}
		}
		/// <summary>
		/// 权限名称：一般带有“新增、删除、修改、查询”的内容，以便操作方便。
		/// </summary>
		[ORMaping(FieldName="privilege_name",IsPK=false,IsSelected=true,IsInserted=true,IsUpdated=true)]
		public string PrivilegeName
		{
			get{return m_privilege_name;}
			set{m_privilege_name=value;}
		}
		/// <summary>
		/// 权限描述：说明此权限的作用、范围等。
		/// </summary>
		[ORMaping(FieldName="privilege_desc",IsPK=false,IsSelected=true,IsInserted=true,IsUpdated=true)]
		public string PrivilegeDesc
		{
			get{return m_privilege_desc;}
			set{m_privilege_desc=value;}
		}
		/// <summary>
		/// 菜单、菜单项ID
		/// </summary>
		[ORMaping(FieldName="menu_item_id",IsPK=false,IsSelected=true,IsInserted=true,IsUpdated=true)]
		public int MenuItemID
		{
			get{return m_menu_item_id;}
			set{m_menu_item_id=value;}
		}
		#endregion

		#endregion
	}
}
