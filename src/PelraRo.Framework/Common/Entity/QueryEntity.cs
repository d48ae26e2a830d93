/*
 * Gathers the pieces of a query into one object: paging, plus three typed collections of where
 * conditions, group-by fields and order-by fields. BuildQueryWhere, BuildQueryGroup and
 * BuildQueryOrder each build one entry, join an optional table or alias prefix to its field name,
 * and append it. Entries therefore keep the order in which they were built. The shorter overloads
 * pass an empty prefix and And logic. Clear empties all three collections but leaves PageIndex and
 * PageSize as they were.
 */
using PelraRo.Framework.Common.Entities;
using PelraRo.Framework.Common.Enum;

namespace PelraRo.Framework.Common.Entity
{
	/// <summary>
	/// QueryEntity 描述Query的条件
	/// </summary>
	public sealed class QueryEntity
	{
		private int m_pageIndex;					// 分页的当前页索引
		private int m_pageSize;						// 分页的每页的记录数
		private QueryWhereEntities m_whereEntities;         // SQL语句的Where条件
		private QueryGroupEntities m_groupEntities;         // SQL语句的Group by条件
		private QueryOrderEntities m_orderEntities;         // SQL语句的Order by条件

		#region 构造方法定义
		
		public QueryEntity()
		{
			// Both paging values are -1 unless the second constructor supplies them; nothing in
			// this class checks their range.
			m_pageIndex = -1;
			m_pageSize = -1;
			m_whereEntities = new QueryWhereEntities();
			m_groupEntities = new QueryGroupEntities();
			m_orderEntities = new QueryOrderEntities();
		}

		public QueryEntity(int pageIndex, int pageSize)
		{
			m_pageIndex = pageIndex;
			m_pageSize = pageSize;
			m_whereEntities = new QueryWhereEntities();
			m_groupEntities = new QueryGroupEntities();
			m_orderEntities = new QueryOrderEntities();
		}

		#endregion

		#region 属性
		/// <summary>
		/// 当前页索引
		/// </summary>
		public int PageIndex
		{
			get { return m_pageIndex; }
			set { m_pageIndex = value; }
		}
		/// <summary>
		/// 每页大小
		/// </summary>
		public int PageSize
		{
			get { return m_pageSize; }
			set { m_pageSize = value; }
		}
		/// <summary>
		/// Where条件集合
		/// </summary>
		public QueryWhereEntities WhereEntities
		{
			get { return m_whereEntities; }
			// Clear and the Build methods use these collections directly, so none of them may be
			// set to null.
			set { m_whereEntities = value; }
		}
		/// <summary>
		/// Group字段集合
		/// </summary>
		public QueryGroupEntities GroupEntities
		{
			get { return m_groupEntities; }
			set { m_groupEntities = value; }
		}
		/// <summary>
		/// Order字段集合
		/// </summary>
		public QueryOrderEntities OrderEntities
		{
			get { return m_orderEntities; }
			set { m_orderEntities = value; }
		}

		#endregion

		/// <summary>
		/// 清除所有的条件
		/// </summary>
		public void Clear()
		{
			// The paging values are not reset here.
			m_whereEntities.Clear();
			m_groupEntities.Clear();
			m_orderEntities.Clear();
		}

		/// <summary>
		/// A prefix (a table name or alias) is joined to the field name with a dot, e.g. "p" and
		/// "dept_name" give p.dept_name; without one the field name stands alone.
		/// </summary>
		private static string PrefixField(string fieldPrefix, string fieldName)
		{
			return fieldPrefix == null || fieldPrefix == "" ? fieldName : fieldPrefix + "." + fieldName;
		}

		#region 添加Where条件组合方法

		public void BuildQueryWhere(string fieldName, CompareTypeEnum compareType, object fieldValue)
		{
			// No prefix is used, and the condition is joined with And.
			BuildQueryWhere(fieldName, compareType, fieldValue, "", LogicTypeEnum.And);
		}

		public void BuildQueryWhere(string fieldName, CompareTypeEnum compareType, object fieldValue, string fieldPrefix)
		{
			BuildQueryWhere(fieldName, compareType, fieldValue, fieldPrefix, LogicTypeEnum.And);
		}

		public void BuildQueryWhere(string fieldName, CompareTypeEnum compareType, object fieldValue, LogicTypeEnum logic)
		{
			BuildQueryWhere(fieldName, compareType, fieldValue, "", logic);
		}

		public void BuildQueryWhere(string fieldName, CompareTypeEnum compareType, object fieldValue, string fieldPrefix, LogicTypeEnum logic)
		{
			// Bracket and data type keep QueryWhereEntity's defaults. For example, ("dept_name",
			// Equal, "HR", "p", And) appends p.dept_name Equal "HR" joined with And.
			QueryWhereEntity entity = new QueryWhereEntity();
			entity.FieldName = PrefixField(fieldPrefix, fieldName);
			entity.CompareType = compareType;
			entity.FieldValue = fieldValue;
			entity.LogicType = logic;
			this.WhereEntities.Add(entity);
		}

		#endregion

		#region 添加Group By条件组合方法

		public void BuildQueryGroup(string fieldName)
		{
			BuildQueryGroup(fieldName, "");
		}

		public void BuildQueryGroup(string fieldName, string fieldPrefix)
		{
			// BuildQueryGroup("dept_name", "p") appends a group entry for p.dept_name; with an
			// empty prefix it is plain dept_name.
			QueryGroupEntity entity = new QueryGroupEntity();
			entity.FieldName = PrefixField(fieldPrefix, fieldName);
			this.GroupEntities.Add(entity);
		}

		#endregion

		#region 添加Order By条件组合方法

		public void BuildQueryOrder(string fieldName, OrderTypeEnum orderType)
		{
			BuildQueryOrder(fieldName, orderType, "");
		}

		public void BuildQueryOrder(string fieldName, OrderTypeEnum orderType, string fieldPrefix)
		{
			// The direction is always passed explicitly here, unlike QueryOrderEntity's own
			// constructors, which default to Des.
			QueryOrderEntity entity = new QueryOrderEntity();
			entity.FieldName = PrefixField(fieldPrefix, fieldName);
			entity.OrderType = orderType;
			this.OrderEntities.Add(entity);
		}

		#endregion
	}
}
