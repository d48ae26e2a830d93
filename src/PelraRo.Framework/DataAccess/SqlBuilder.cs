/*
 * Turns a QueryEntity's where, group and order lists into SQL clause text, adding each value to a
 * ParameterEntities list and writing only its marker into the text. The given entity's property
 * names become quoted upper-case columns, optionally table-qualified, and any other name is copied
 * as written. The public overloads use unqualified names and append ORDER BY straight after the
 * where and group text.
 */
using System;
using System.Collections;
using System.Text;
using PelraRo.Framework.Common;
using PelraRo.Framework.Common.Entity;
using PelraRo.Framework.Common.Entities;
using PelraRo.Framework.Common.Enum;

namespace PelraRo.Framework.DataAccess
{
	/// <summary>
	/// 把查询条件（QueryEntity）组合成SQL语句；条件的值以参数方式放入parameters
	/// </summary>
	internal sealed class SqlBuilder
	{
		// 比较符，下标与CompareTypeEnum的前六项对应
		private static readonly string[] COMPARES = new string[] { " = ", " <> ", " > ", " >= ", " < ", " <= " };

		/// <summary>
		/// 条件中的名称照原样写入SQL
		/// </summary>
		public static string BuildSqlWhere(QueryEntity query, ParameterEntities parameters)
		{
			return BuildSqlWhere(null, query, parameters);
		}

		/// <summary>
		/// 条件中实体的属性名换成其字段名（不带表名），其它名称照原样写入
		/// </summary>
		public static string BuildSqlWhere(BaseEntity entity, QueryEntity query, ParameterEntities parameters)
		{
			return BuildSqlWhere(entity, query, parameters, false) + BuildSqlOrder(entity, query, false);
		}

		/// <summary>
		/// 统计语句的记录数
		/// </summary>
		public static string BuildSqlCount(string sql)
		{
			return "SELECT COUNT(*) FROM (" + sql + ") T";
		}

		/// <summary>
		/// Where和Group By部分；withTable为true时字段名前加上其表名
		/// </summary>
		internal static string BuildSqlWhere(BaseEntity entity, QueryEntity query, ParameterEntities parameters, bool withTable)
		{
			StringBuilder sql = new StringBuilder();
			query.WhereEntities.Reset();
			foreach (QueryWhereEntity where in query.WhereEntities)
			{
				// The first condition opens WHERE, and its own LogicType is ignored; later ones
				// join with OR only when LogicType is Or. For example, A (LeftBracket), B (Or,
				// RightBracket), C gives WHERE (A = @p0 OR B = @p1) AND C = @p2.
				if (sql.Length == 0)
					sql.Append(" WHERE ");
				else
					sql.Append(where.LogicType == LogicTypeEnum.Or ? " OR " : " AND ");
				if (where.BracketType == BracketTypeEnum.LeftBracket || where.BracketType == BracketTypeEnum.FullBracket)
					sql.Append("(");
				sql.Append(BuildCompare(GetColumn(entity, where.FieldName, withTable), where, parameters));
				if (where.BracketType == BracketTypeEnum.RightBracket || where.BracketType == BracketTypeEnum.FullBracket)
					sql.Append(")");
			}

			query.GroupEntities.Reset();
			// GROUP BY is written only when there is at least one group entry.
			string separator = " GROUP BY ";
			foreach (QueryGroupEntity group in query.GroupEntities)
			{
				sql.Append(separator + GetColumn(entity, group.FieldName, withTable));
				separator = ", ";
			}
			return sql.ToString();
		}

		/// <summary>
		/// Order By部分
		/// </summary>
		internal static string BuildSqlOrder(BaseEntity entity, QueryEntity query, bool withTable)
		{
			StringBuilder sql = new StringBuilder();
			query.OrderEntities.Reset();
			foreach (QueryOrderEntity order in query.OrderEntities)
			{
				sql.Append(sql.Length == 0 ? " ORDER BY " : ", ");
				sql.Append(GetColumn(entity, order.FieldName, withTable));
				sql.Append(order.OrderType == OrderTypeEnum.Asc ? " ASC" : " DESC");
			}
			return sql.ToString();
		}

		private static string BuildCompare(string column, QueryWhereEntity where, ParameterEntities parameters)
		{
			switch (where.CompareType)
			{
				case CompareTypeEnum.Empty:
					return column + " IS NULL";
				case CompareTypeEnum.Like:
					// The value is bound as %value%, so abc matches any text containing abc; a %
					// or _ inside the value still acts as a wildcard.
					return column + " LIKE " + AddParameter(parameters, "%" + where.FieldValue + "%", where.DataType);
				case CompareTypeEnum.In:
				case CompareTypeEnum.NotIn:
					// 值可以是以逗号分隔的字符串，也可以是值的集合
					IEnumerable values = where.FieldValue as string != null ? ((string)where.FieldValue).Split(',') : (IEnumerable)where.FieldValue;
					StringBuilder names = new StringBuilder();
					foreach (object value in values)
						names.Append((names.Length == 0 ? "" : ", ") + AddParameter(parameters, value, where.DataType));
					return column + (where.CompareType == CompareTypeEnum.In ? " IN (" : " NOT IN (") + names + ")";
				default:
					return column + COMPARES[(int)where.CompareType] + AddParameter(parameters, where.FieldValue, where.DataType);
			}
		}

		/// <summary>
		/// 实体的属性名换成带引号的字段名，不是属性的名称照原样返回
		/// </summary>
		internal static string GetColumn(BaseEntity entity, string name, bool withTable)
		{
			// Array.IndexOf compares case-sensitively, so a property named in a different case is
			// copied as raw text.
			if (entity == null || Array.IndexOf(entity.GetPropertyNames(), name) < 0)
				return name;
			string column = Quote(entity.GetFieldName(name));
			// For example, a property mapped to column dept_name in table dept gives
			// "DEPT"."DEPT_NAME" with the table and "DEPT_NAME" without it.
			return withTable ? Quote(entity.GetTableName(name)) + "." + column : column;
		}

		/// <summary>
		/// 加引号的名称按Oracle保存未加引号名称的方式写成大写
		/// </summary>
		internal static string Quote(string name)
		{
			return "\"" + name.ToUpperInvariant() + "\"";
		}

		/// <summary>
		/// 加入一个参数，返回其在SQL中的标记（SQL Server为@，Oracle为:）
		/// </summary>
		internal static string AddParameter(ParameterEntities parameters, object value, DataTypeEnum type)
		{
			// Markers are numbered from the count before adding, so they run p0, p1, and so on
			// across every clause built on one list; any type other than SQL Server gets the colon
			// form.
			string name = (Config.DBType == DataBaseTypeEnum.SQLServer ? "@" : ":") + "p" + parameters.Count;
			// A null value is sent as DBNull, and "= NULL" matches no rows; CompareTypeEnum.Empty
			// builds IS NULL instead.
			parameters.Add(new ParameterEntity(name, value == null ? DBNull.Value : value, type));
			return name;
		}
	}
}
