/*
 * Builds a new database access object from Config.DBType and Config.DBConnection on every call;
 * Access casts the result to both interfaces.
 */
using PelraRo.Framework.Common;
using PelraRo.Framework.Common.Enum;

namespace PelraRo.Framework.DataAccess
{
	/// <summary>
	/// 按配置的数据库类型创建数据库访问对象；返回的对象既是 ITransaction 也是 IDBUtil
	/// </summary>
	internal sealed class Factory
	{
		public static ITransaction GetTransaction()
		{
			switch (Config.DBType)
			{
				case DataBaseTypeEnum.SQLServer:
					return new SqlServerDBUtil(Config.DBConnection);
				case DataBaseTypeEnum.Oracle:
					return new OracleDBUtil(Config.DBConnection);
				default:
					// Any other configured type gives null.
					return null;
			}
		}
	}
}
