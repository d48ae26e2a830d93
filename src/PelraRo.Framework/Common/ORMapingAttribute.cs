/*
 * Mapping metadata read by reflection: on a class it names the table; on a property it names the
 * column and says whether it is a key and whether it takes part in select, insert and update.
 * Every flag defaults to false, so a property must opt in to each operation.
 */
using System;

namespace PelraRo.Framework.Common
{
	/// <summary>
	/// 实体与数据表的映射特性：标在实体类上给出表名，标在属性上给出字段名及其参与的操作
	/// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
	public sealed class ORMapingAttribute : Attribute
	{
		private string m_tableName = "";
		private string m_fieldName = "";
		private bool m_isPK = false;
		private bool m_isSelected = false;
		private bool m_isInserted = false;
		private bool m_isUpdated = false;
		/// <summary>
		/// Access.BuildSelect appends this text after the FROM table exactly as written, so it must
		/// be a complete join clause.
		/// </summary>
		private string m_relationName = "";

		/// <summary>
		/// 表名；未设置时为空串
		/// </summary>
		public string TableName
		{
			get { return m_tableName; }
			set { m_tableName = value; }
		}

		public string FieldName
		{
			get { return m_fieldName; }
			set { m_fieldName = value; }
		}

		public bool IsPK
		{
			get { return m_isPK; }
			set { m_isPK = value; }
		}

		public bool IsSelected
		{
			get { return m_isSelected; }
			set { m_isSelected = value; }
		}

		public bool IsInserted
		{
			get { return m_isInserted; }
			set { m_isInserted = value; }
		}

		public bool IsUpdated
		{
			get { return m_isUpdated; }
			set { m_isUpdated = value; }
		}

		/// <summary>
		/// 关联语句：字段出自其它表时，用它把那张表连接进来
		/// </summary>
		public string RelationName
		{
			get { return m_relationName; }
			set { m_relationName = value; }
		}
	}
}
