/*
 * Generic CRUD over entities described by ORMaping. Each statement method builds one SQL text
 * together with a new ParameterEntities list and runs it through DB. Select lists come from
 * IsSelected properties, inserts and updates from IsInserted and IsUpdated ones, and key
 * conditions from IsPK ones. QueryEntity filters, groups and orders are added by SqlBuilder with
 * table-qualified columns. Text and parameters must be built in the same order, since markers are
 * numbered from the list's current count.
 */
using System;
using System.Data;
using System.Text;
using PelraRo.Framework.Common;
using PelraRo.Framework.Common.Entity;
using PelraRo.Framework.Common.Entities;

namespace PelraRo.Framework.DataAccess
{
	/// <summary>
	/// 数据访问层基类：按实体的ORMaping映射完成增删改查。
	/// 调用SyncTrans后所有语句都在该事务上执行；否则每条语句从Factory取得自己的连接，执行完即关闭。
	/// 表名和字段名加双引号并带上表名，值都以参数传入。
	/// </summary>
	public abstract class Access
	{
		/// <summary>
		/// Null until SyncTrans is called; after that, every statement of this object runs on that
		/// transaction object.
		/// </summary>
		private IDBUtil m_db = null;

		/// <summary>
		/// 同步事务
		/// </summary>
		public void SyncTrans(ITransaction trans)
		{
			// The cast succeeds for Factory's objects, which implement both interfaces; any other
			// ITransaction throws InvalidCastException here.
			m_db = (IDBUtil)trans;
		}

		/// <summary>
		/// 数据库访问对象
		/// </summary>
		protected IDBUtil DB
		{
			// Without a synced transaction, each read builds a new object from Factory, so
			// separate statements don't share a connection.
			get { return m_db != null ? m_db : (IDBUtil)Factory.GetTransaction(); }
		}

		/// <summary>
		/// 生成新的唯一编号
		/// </summary>
		public string GetGuid()
		{
			return Guid.NewGuid().ToString();
		}

		/// <summary>
		/// 按主键取得一条记录
		/// </summary>
		public DataTable GetEntity(BaseEntity entity)
		{
			ParameterEntities parameters = new ParameterEntities();
			string sql = BuildSelect(entity) + BuildKeyWhere(entity, parameters);
			return DB.GetDataTable(sql, ref parameters);
		}

		public DataTable GetEntities(BaseEntity entity, QueryEntity query)
		{
			ParameterEntities parameters = new ParameterEntities();
			// true qualifies condition and order columns with their table, because tables joined
			// through RelationName may share column names.
			string sql = BuildSelect(entity) + SqlBuilder.BuildSqlWhere(entity, query, parameters, true) + SqlBuilder.BuildSqlOrder(entity, query, true);
			return GetDataTable(sql, parameters, query);
		}

		public int GetEntitiesCount(BaseEntity entity, QueryEntity query)
		{
			ParameterEntities parameters = new ParameterEntities();
			// The whole select, including WHERE and any GROUP BY, is wrapped as SELECT COUNT(*)
			// FROM (...) T, so the count equals the rows GetEntities would return unpaged.
			string sql = SqlBuilder.BuildSqlCount(BuildSelect(entity) + SqlBuilder.BuildSqlWhere(entity, query, parameters, true));
			return Convert.ToInt32(DB.ExecuteScalar(sql, ref parameters));
		}

		public void InsertEntity(BaseEntity entity)
		{
			ParameterEntities parameters = new ParameterEntities();
			StringBuilder fields = new StringBuilder();
			StringBuilder values = new StringBuilder();
			foreach (string name in entity.GetPropertyNames())
			{
				if (!entity.IsInserted(name))
					continue;
				// The separator is taken from fields so that both lists stay in step; for example,
				// two inserted properties give ("A", "B") VALUES (@p0, @p1) on SQL Server.
				string separator = fields.Length == 0 ? "" : ", ";
				fields.Append(separator + SqlBuilder.Quote(entity.GetFieldName(name)));
				values.Append(separator + SqlBuilder.AddParameter(parameters, entity.GetPropertyValue(name), entity.GetDataType(name)));
			}
			string sql = "INSERT INTO " + SqlBuilder.Quote(entity.GetTableName()) + " (" + fields + ") VALUES (" + values + ")";
			DB.ExecuteNonQuery(sql, ref parameters);
		}

		/// <summary>
		/// 按主键修改
		/// </summary>
		public void UpdateEntity(BaseEntity entity)
		{
			ParameterEntities parameters = new ParameterEntities();
			string sql = BuildUpdate(entity, parameters) + BuildKeyWhere(entity, parameters);
			DB.ExecuteNonQuery(sql, ref parameters);
		}

		public void UpdateEntity(BaseEntity entity, QueryEntity query)
		{
			ParameterEntities parameters = new ParameterEntities();
			string sql = BuildUpdate(entity, parameters) + SqlBuilder.BuildSqlWhere(entity, query, parameters, true);
			DB.ExecuteNonQuery(sql, ref parameters);
		}

		/// <summary>
		/// 按主键删除
		/// </summary>
		public void DeleteEntity(BaseEntity entity)
		{
			ParameterEntities parameters = new ParameterEntities();
			// With no IsPK property the key clause is empty, and the statement has no WHERE and
			// removes every row.
			string sql = "DELETE FROM " + SqlBuilder.Quote(entity.GetTableName()) + BuildKeyWhere(entity, parameters);
			DB.ExecuteNonQuery(sql, ref parameters);
		}

		public void DeleteEntity(BaseEntity entity, QueryEntity query)
		{
			ParameterEntities parameters = new ParameterEntities();
			string sql = "DELETE FROM " + SqlBuilder.Quote(entity.GetTableName()) + SqlBuilder.BuildSqlWhere(entity, query, parameters, true);
			DB.ExecuteNonQuery(sql, ref parameters);
		}

		/// <summary>
		/// 查询设置了页码和页大小时只取该页，否则取全部记录
		/// </summary>
		protected DataTable GetDataTable(string sql, ParameterEntities parameters, QueryEntity query)
		{
			// Both values must be positive; for example, PageIndex 1 with PageSize 0 returns every
			// row.
			if (query.PageIndex > 0 && query.PageSize > 0)
				return DB.GetDataTable(sql, ref parameters, query.PageIndex, query.PageSize);
			return DB.GetDataTable(sql, ref parameters);
		}

		/// <summary>
		/// Select部分：IsSelected的字段，出自其它表的字段用其RelationName连接进来
		/// </summary>
		private static string BuildSelect(BaseEntity entity)
		{
			StringBuilder fields = new StringBuilder();
			StringBuilder relations = new StringBuilder();
			foreach (string name in entity.GetPropertyNames())
			{
				if (!entity.IsSelected(name))
					continue;
				fields.Append((fields.Length == 0 ? "" : ", ") + SqlBuilder.GetColumn(entity, name, true));
				// Each selected property appends its own RelationName, so among fields from one
				// related table only one may carry the join text, or the join is written twice.
				ORMapingAttribute att = (ORMapingAttribute)Attribute.GetCustomAttribute(entity.GetType().GetProperty(name), typeof(ORMapingAttribute));
				if (att.RelationName != "")
					relations.Append(" " + att.RelationName);
			}
			return "SELECT " + fields + " FROM " + SqlBuilder.Quote(entity.GetTableName()) + relations;
		}

		private static string BuildUpdate(BaseEntity entity, ParameterEntities parameters)
		{
			StringBuilder sets = new StringBuilder();
			foreach (string name in entity.GetPropertyNames())
			{
				if (entity.IsUpdated(name))
					sets.Append((sets.Length == 0 ? "" : ", ") + SqlBuilder.Quote(entity.GetFieldName(name)) + " = " + SqlBuilder.AddParameter(parameters, entity.GetPropertyValue(name), entity.GetDataType(name)));
			}
			return "UPDATE " + SqlBuilder.Quote(entity.GetTableName()) + " SET " + sets;
		}

		private static string BuildKeyWhere(BaseEntity entity, ParameterEntities parameters)
		{
			StringBuilder sql = new StringBuilder();
			foreach (string name in entity.GetPropertyNames())
			{
				// Several key properties join with AND in property order, for example WHERE
				// "T"."A" = @p0 AND "T"."B" = @p1.
				if (entity.IsPK(name))
					sql.Append((sql.Length == 0 ? " WHERE " : " AND ") + SqlBuilder.GetColumn(entity, name, true) + " = " + SqlBuilder.AddParameter(parameters, entity.GetPropertyValue(name), entity.GetDataType(name)));
			}
			return sql.ToString();
		}
	}
}
