using System.Data;

namespace PelraRo.CodeBuilder
{
	/// <summary>
	/// 数据库的访问接口
	/// </summary>
	public interface IDBUtil
	{
		/// <summary>
		///  数据库所在服务器名
		/// </summary>
		string Server
		{
			// These four connection settings should all be set before calling the query methods,
			// because the connection string is built from them on every call.
			get;
			set;
		}

		/// <summary>
		///  数据库名
		/// </summary>
		string DataBaseName
		{
			get;
			set;
		}
		/// <summary>
		/// 数据库用户名
		/// </summary>
		string UserName
		{
			get;
			set;
		}
		/// <summary>
		/// 数据库密码
		/// </summary>
		string Password
		{
			get;
			set;
		}
		/// <summary>
		/// 获取数据表列表
		/// </summary>
		/// <returns></returns>
		DataTable GetTables();

		/// <summary>
		/// 获取数据表
		/// </summary>
		/// <param name="tableName"></param>
		/// <returns></returns>
		DataTable GetTable(string tableName);

		/// <summary>
		/// 获取表结构
		/// </summary>
		/// <param name="tableName">表名</param>
		/// <returns>数据集</returns>
		DataTable GetColumns(string tableName);
	}
}
