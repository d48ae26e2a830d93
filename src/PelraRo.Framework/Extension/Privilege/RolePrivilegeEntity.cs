/*
 * Maps one row of t_system_role_privilege to a role ID and a privilege ID, both strings. The
 * ORMaping attributes name the table and columns, and they mark both columns as key, selected,
 * inserted and updated, so a row is identified by the pair.
 */
using System;
using PelraRo.Framework.Common;
using PelraRo.Framework.Common.Entity;

namespace PelraRo.Framework.Extension.Privilege
{
	/// <summary>
	/// RolePrivilege - Business entity class of the table '角色权限'.
	/// </summary>
	[Serializable]
	[ORMaping(TableName="t_system_role_privilege")]
	public class RolePrivilegeEntity : BaseEntity
	{
		#region Private Members
		/// <summary>
		/// Both fields start as null until set, and the setters store whatever they get without
		/// checks.
		/// </summary>
		private String m_role_id;
private String m_privilege_id;
		#endregion

		#region Properties
		/// <summary>
		/// ROLE_ID
		/// </summary>
        [ORMaping(FieldName="role_id", IsPK=true, IsSelected=true, IsInserted=true, IsUpdated=true)]
        public String RoleID
        {
            get { return this.m_role_id; }
            set 
                {
                    this.m_role_id = value;
                }
        }        
		/// <summary>
		/// PRIVILEGE_ID
		/// </summary>
        [ORMaping(FieldName="privilege_id", IsPK=true, IsSelected=true, IsInserted=true, IsUpdated=true)]
        public String PrivilegeID
        {
            get { return this.m_privilege_id; }
            set 
                {
                    this.m_privilege_id = value;
                }
        }
		#endregion
		
		#region Extended Properties
		#endregion		
	}
}
