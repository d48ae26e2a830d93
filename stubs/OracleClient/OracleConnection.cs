// Stand-in for System.Data.OracleClient.OracleConnection. Neither Oracle nor its native client
// runs here, so this class and its siblings in stubs/OracleClient hand on to MySqlConnector
// against the MariaDB started by stubs/db/start-db.sh, with the session in sql_mode=ORACLE.
// The Oracle-style connection string's "Data Source" names the MariaDB database; host and port
// come from the environment variables PELRARO_DB_HOST and PELRARO_DB_PORT (default 127.0.0.1 and
// 3307). Only the members the framework and the code builder call are here.
using System.Data.Common;
using MySqlConnector;

namespace System.Data.OracleClient
{
	/// <summary>
	/// Oracle 连接（替身）
	/// </summary>
	public sealed class OracleConnection : IDisposable
	{
		internal readonly MySqlConnection Inner = new MySqlConnection();
		private string m_connectionString = string.Empty;

		public OracleConnection()
		{
		}

		public OracleConnection(string connectionString)
		{
			ConnectionString = connectionString;
		}

		/// <summary>
		/// Oracle 格式的连接字符串：Data Source=数据库;User ID=用户;Password=密码
		/// </summary>
		public string ConnectionString
		{
			get { return m_connectionString; }
			set
			{
				m_connectionString = value ?? string.Empty;
				Inner.ConnectionString = ToMySqlConnectionString(m_connectionString);
			}
		}

		public ConnectionState State
		{
			get { return Inner.State; }
		}

		public void Open()
		{
			Inner.Open();
			using (MySqlCommand cmd = new MySqlCommand("SET SESSION sql_mode=ORACLE", Inner))
				cmd.ExecuteNonQuery();
		}

		public void Close()
		{
			Inner.Close();
		}

		public OracleTransaction BeginTransaction(IsolationLevel il)
		{
			return new OracleTransaction(Inner.BeginTransaction(il));
		}

		public void Dispose()
		{
			Inner.Dispose();
		}

		private static string ToMySqlConnectionString(string oracle)
		{
			DbConnectionStringBuilder source = new DbConnectionStringBuilder();
			source.ConnectionString = oracle;
			MySqlConnectionStringBuilder target = new MySqlConnectionStringBuilder();
			target.Server = Setting("PELRARO_DB_HOST", "127.0.0.1");
			target.Port = uint.Parse(Setting("PELRARO_DB_PORT", "3307"));
			object value;
			if (source.TryGetValue("Data Source", out value))
				target.Database = value.ToString();
			if (source.TryGetValue("User ID", out value))
				target.UserID = value.ToString();
			if (source.TryGetValue("Password", out value))
				target.Password = value.ToString();
			return target.ConnectionString;
		}

		private static string Setting(string name, string defaultValue)
		{
			string value = Environment.GetEnvironmentVariable(name);
			return string.IsNullOrEmpty(value) ? defaultValue : value;
		}
	}
}
