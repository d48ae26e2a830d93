/*
 * Maps one row of t_system_user through ORMaping attributes, each naming its column and whether it
 * is the key and takes part in select, insert and update. UserID is the only key, and
 * UserBLL.Insert fills it with a generated GUID.
 */
using System;
using PelraRo.Framework.Common;
using PelraRo.Framework.Common.Entity;

namespace PelraRo.Framework.Extension.Organization
{
	/// <summary>
	/// 实体类UserEntity 用户表
	/// </summary>
	[Serializable]
	[ORMaping(TableName="t_system_user")]
	public class UserEntity : BaseEntity
	{
		#region Private Data Members
		private string m_user_id;
		private string m_user_name;
		private string m_login_name;
		/// <summary>
		/// The password column is mapped like the others, so every full read or write of the entity
		/// selects, inserts and updates it.
		/// </summary>
		private string m_login_password;
		#endregion

		#region Public Data Members

		#region 基本字段
		/// <summary>
		/// 主键，用户ID
		/// </summary>
		[ORMaping(FieldName="user_id",IsPK=true,IsSelected=true,IsInserted=true,IsUpdated=true)]
		public string UserID
		{
			get{return m_user_id;}
			set{m_user_id=value;}
		}
		/// <summary>
		/// 用户名
		/// </summary>
		[ORMaping(FieldName="user_name",IsPK=false,IsSelected=true,IsInserted=true,IsUpdated=true)]
		public string UserName
		{
			get{return m_user_name;}
			set{m_user_name=value;}
		}
		/// <summary>
		/// 登录名
		/// </summary>
		[ORMaping(FieldName="login_name",IsPK=false,IsSelected=true,IsInserted=true,IsUpdated=true)]
		public string LoginName
		{
			get{return m_login_name;}
			set{m_login_name=value;}
		}
		/// <summary>
		/// 登录密码
		/// </summary>
		[ORMaping(FieldName="login_password",IsPK=false,IsSelected=true,IsInserted=true,IsUpdated=true)]
		public string LoginPassword
		{
			get{return m_login_password;}
			set{m_login_password=value;}
		}
		#endregion

		#endregion
	}
}
