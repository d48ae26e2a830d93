/*
 * Describes one where condition: a field name, a comparison, a value, the logic link to
 * neighbouring conditions, bracket placement and a data type. The constructor starts with Equal,
 * And, NoBracket, a Default type, an empty name and an empty-string value.
 * QueryEntity.BuildQueryWhere sets the name, comparison, value and logic, but leaves bracket and
 * data type at these defaults.
 */
using System;

using PelraRo.Framework.Common.Entities;
using PelraRo.Framework.Common.Enum;

namespace PelraRo.Framework.Common.Entity
{
	/// <summary>
	/// QueryEntity 描述Query的查询条件
	/// </summary>
	[Serializable]
	public sealed class QueryWhereEntity
	{
		private CompareTypeEnum m_compare;                              // 比较符
		private LogicTypeEnum m_logic;                                  // 逻辑符
        private BracketTypeEnum m_bracket;                              // 括号方式，可选的值为（括号外； （；）；括号内）
        private String m_fieldName;                                     // Where条件的字段名
		private DataTypeEnum m_fieldType;                               // Where条件的字段类型
		private Object		m_fieldValue;	                            // Where条件的字段值
        
		public QueryWhereEntity()
		{
			m_compare = CompareTypeEnum.Equal;
			m_logic = LogicTypeEnum.And;
			m_bracket = BracketTypeEnum.NoBracket;
			m_fieldName = "";
			m_fieldType = DataTypeEnum.Default;
			// The value starts as an empty string rather than null, so an untouched condition
			// still has a non-null value.
			m_fieldValue = "";	
		}

		#region Public Properties
		
		public CompareTypeEnum CompareType
		{
			get{ return m_compare; }
			set{ m_compare = value;}
		}

		public LogicTypeEnum LogicType
		{
			get{ return m_logic; }
			set{ m_logic = value; }
		}

		public BracketTypeEnum BracketType
		{
			get{ return m_bracket; }
			set{ m_bracket = value; }
		}

		public string	FieldName
		{
			get{ return m_fieldName; }
			set{ m_fieldName = value;}
		}

		public DataTypeEnum DataType
		{
			get{ return m_fieldType; }
			set{ m_fieldType = value; }
		}

		public Object	FieldValue
		{
			get{ return m_fieldValue; }
			set{ m_fieldValue = value;}
		}

		#endregion
	}
}
