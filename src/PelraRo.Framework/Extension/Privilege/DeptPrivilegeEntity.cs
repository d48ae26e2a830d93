/*
 * Maps one row of t_system_dept_privilege through ORMaping attributes. DeptID and PrivilegeID are
 * both flagged IsPK, so the pair together forms the key, and both columns are selected, inserted
 * and updated.
 */
using System;
using PelraRo.Framework.Common;
using PelraRo.Framework.Common.Entity;

namespace PelraRo.Framework.Extension.Privilege
{
	/// <summary>
	/// 实体类DeptPrivilegeEntity 部门权限表
	/// </summary>
	[Serializable]
	[ORMaping(TableName="t_system_dept_privilege")]
	public class DeptPrivilegeEntity : BaseEntity
	{
		#region Private Data Members
		private string m_dept_id;
		private string m_privilege_id;
		#endregion

		#region Public Data Members

		#region 基本字段
		/// <summary>
		/// 部门ID
		/// </summary>
		[ORMaping(FieldName="dept_id",IsPK=true,IsSelected=true,IsInserted=true,IsUpdated=true)]
		public string DeptID
		{
			get{return m_dept_id;}
			set{m_dept_id=value;}
		}
		/// <summary>
		/// 权限ID
		/// </summary>
		[ORMaping(FieldName="privilege_id",IsPK=true,IsSelected=true,IsInserted=true,IsUpdated=true)]
		public string PrivilegeID
		{
			get{return m_privilege_id;}
			set{m_privilege_id=value;}
		}
		#endregion

		#endregion
	}
}
