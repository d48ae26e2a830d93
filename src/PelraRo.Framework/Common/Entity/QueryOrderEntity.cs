/*
 * Holds one order-by field and its direction. Constructors that take no direction use
 * OrderTypeEnum.Des, so ordering is descending unless set otherwise. QueryEntity.BuildQueryOrder
 * always passes a direction.
 */
using System;
using PelraRo.Framework.Common.Enum;

namespace PelraRo.Framework.Common.Entity
{
	/// <summary>
	/// QueryEntity 描述Query的排序条件
	/// </summary>
	[Serializable]
	public sealed class QueryOrderEntity
	{
		private string m_fieldName;		                    // 排序字段名
		private OrderTypeEnum m_orderType;	                // 排序类型（升序；降序）

		#region 构造方法定义
		
		public QueryOrderEntity()
		{
			// The field name is empty until a constructor argument or the property sets it.
			m_fieldName = "";
			m_orderType = OrderTypeEnum.Des;
		}

		public QueryOrderEntity(string fieldName)
		{
			m_fieldName = fieldName;
			m_orderType = OrderTypeEnum.Des;
		}

		public QueryOrderEntity(string fieldName, OrderTypeEnum orderType)
		{
			m_fieldName = fieldName;
			m_orderType = orderType;
		}

		#endregion

		#region Public Properties
		
		public string	FieldName
		{
			get{ return m_fieldName; }
			set{ m_fieldName = value;}
		}

		public OrderTypeEnum OrderType
		{
			get{ return m_orderType; }
			set{ m_orderType = value; }
		}

		#endregion
	}
}
