/*
 * Maps one row of t_system_visit_log through ORMaping attributes, each naming its column and
 * whether it is key, selected, inserted and updated. Five properties belong to the log table
 * itself. UserName is read from t_system_user through the inner join in its RelationName and is
 * left out of insert and update.
 */
using System;
using PelraRo.Framework.Common;
using PelraRo.Framework.Common.Entity;

namespace PelraRo.Framework.Extension.Organization
{
	/// <summary>
	/// 实体类VisitLogEntity 用户统计
	/// </summary>
	[Serializable]
	[ORMaping(TableName="t_system_visit_log")]
	public class VisitLogEntity : BaseEntity
	{
		#region Private Data Members
		private string m_visit_log_id;
		/// <summary>
		/// A value type, so an unset date holds DateTime.MinValue rather than null, and that value
		/// is still inserted and updated like the other columns.
		/// </summary>
		private DateTime m_visit_log_date;
		private string m_visit_log_page;
		private string m_user_id;
		/// <summary>
		/// Filled only through the declared inner join. A log row whose user_id matches no user
		/// would therefore be left out of reads that include this column.
		/// </summary>
		private string m_user_name;
		private string m_remark;
		#endregion

		#region Public Data Members

		#region 基本字段
		/// <summary>
		/// 主键，编号
		/// </summary>
		[ORMaping(FieldName="visit_log_id",IsPK=true,IsSelected=true,IsInserted=true,IsUpdated=true)]
		public string VisitLogID
		{
			get{return m_visit_log_id;}
			set{m_visit_log_id=value;}
		}
		/// <summary>
		/// 操作日期
		/// </summary>
		[ORMaping(FieldName="visit_log_date",IsPK=false,IsSelected=true,IsInserted=true,IsUpdated=true)]
		public DateTime VisitLogDate
		{
			get{return m_visit_log_date;}
			set{m_visit_log_date=value;}
		}
		/// <summary>
		/// 操作页面
		/// </summary>
		[ORMaping(FieldName="visit_log_page",IsPK=false,IsSelected=true,IsInserted=true,IsUpdated=true)]
		public string VisitLogPage
		{
			get{return m_visit_log_page;}
			set{m_visit_log_page=value;}
		}
		/// <summary>
		/// 操作用户ID，外键关联t_system_user表的user_id
		/// </summary>
		[ORMaping(FieldName="user_id",IsPK=false,IsSelected=true,IsInserted=true,IsUpdated=true)]
		public string UserID
		{
			get{return m_user_id;}
			set{m_user_id=value;}
		}
		/// <summary>
		/// 备注
		/// </summary>
		[ORMaping(FieldName="remark",IsPK=false,IsSelected=true,IsInserted=true,IsUpdated=true)]
		public string Remark
		{
			get{return m_remark;}
			set{m_remark=value;}
		}
		/// <summary>
		/// 操作用户姓名
		/// </summary>
		[ORMaping(TableName="t_system_user",FieldName="user_name",IsPK=false,IsSelected=true,IsInserted=false,IsUpdated=false,RelationName="inner join t_system_user on t_system_user.user_id=t_system_visit_log.user_id")]
		public string UserName
		{
			get{return m_user_name;}
			set{m_user_name=value;}
		}
		#endregion

		#endregion
	}
}
