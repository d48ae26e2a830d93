/*
 * Holds one group-by field name, empty by default; QueryEntity.BuildQueryGroup fills it with the
 * field, prefixed when a prefix is given.
 */
using System;

namespace PelraRo.Framework.Common.Entity
{
	/// <summary>
	/// 描述查询的结果是按指定的字段分组重组/
	/// </summary>
	[Serializable]
	public sealed class QueryGroupEntity
	{
		private string m_fieldName;		                                    // 分组字段名
	
		public QueryGroupEntity()
		{
			m_fieldName = "";
		}

		public QueryGroupEntity(string fieldName)
		{
			m_fieldName = fieldName;
		}
		
		#region Public Properties
		
		public string FieldName
		{
			get{ return m_fieldName; }
			set{ m_fieldName = value;}
		}
		#endregion
	}
}
