/*
 * Contract for running SQL: non-query statements return an int, scalar queries an object, and
 * queries a DataTable, which can be paged by page index and page size. Overloads add a command
 * kind (text, stored procedure or table) and a ParameterEntities collection. The collection is
 * passed by ref, so an implementation may replace the caller's collection.
 */
using System.Data;
using PelraRo.Framework.Common.Enum;
using PelraRo.Framework.Common.Entities;

namespace PelraRo.Framework.DataAccess
{
	public interface IDBUtil
	{
		#region ExecuteNonQuery
		// 1
		int ExecuteNonQuery(string sql);
		// 2
		int ExecuteNonQuery(string sql, CommandTypeEnum cmdType);
		// 3
		int ExecuteNonQuery(string sql, ref ParameterEntities parameters);
		// 4
		int ExecuteNonQuery(string sql, CommandTypeEnum cmdType, ref ParameterEntities parameters);
		#endregion

		#region ExecuteScalar
		// 5
		object ExecuteScalar(string sql);
		// 6
		object ExecuteScalar(string sql, CommandTypeEnum cmdType);
		// 7
		object ExecuteScalar(string sql, ref ParameterEntities parameters);
		// 8
		object ExecuteScalar(string sql, CommandTypeEnum cmdType, ref ParameterEntities parameters);
		#endregion

		#region ExecuteDataTable
		// 1
		DataTable GetDataTable(string sql);
		// 2
		DataTable GetDataTable(string sql, CommandTypeEnum cmdType);
		// 3
		DataTable GetDataTable(string sql, int pageIndex, int pageSize);
		// 4
		DataTable GetDataTable(string sql, CommandTypeEnum cmdType, int pageIndex, int pageSize);
		// 5
		DataTable GetDataTable(string sql, ref ParameterEntities parameters);
		// 6
		DataTable GetDataTable(string sql, ref ParameterEntities parameters, int pageIndex, int pageSize);
		#endregion
	}
}
