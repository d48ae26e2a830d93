// Stand-in for System.Data.OracleClient.OracleCommand, see OracleConnection.cs.
// Hands on to MySqlConnector's MySqlCommand; ":name" markers in the command text (outside
// quoted strings, quoted identifiers and comments) reach MariaDB as "@name".
using System.Text;
using MySqlConnector;

namespace System.Data.OracleClient
{
	/// <summary>
	/// Oracle 命令（替身）
	/// </summary>
	public sealed class OracleCommand : IDisposable
	{
		/// <summary>
		/// The library's OracleCommand derives from DbCommand; this stub implements only
		/// IDisposable, so it cannot be used as a DbCommand or IDbCommand.
		/// </summary>
		internal readonly MySqlCommand Inner = new MySqlCommand();
		private readonly OracleParameterCollection m_parameters;
		private OracleConnection m_connection;
		private OracleTransaction m_transaction;
		private string m_commandText = string.Empty;

		public OracleCommand()
		{
			m_parameters = new OracleParameterCollection(Inner.Parameters);
		}

		public OracleConnection Connection
		{
			get { return m_connection; }
			set
			{
				m_connection = value;
				Inner.Connection = value == null ? null : value.Inner;
			}
		}

		public OracleTransaction Transaction
		{
			get { return m_transaction; }
			set
			{
				m_transaction = value;
				Inner.Transaction = value == null ? null : value.Inner;
			}
		}

		public string CommandText
		{
			get { return m_commandText; }
			set { m_commandText = value ?? string.Empty; }
		}

		public CommandType CommandType
		{
			get { return Inner.CommandType; }
			set { Inner.CommandType = value; }
		}

		public OracleParameterCollection Parameters
		{
			get { return m_parameters; }
		}

		public int ExecuteNonQuery()
		{
			return Prepared().ExecuteNonQuery();
		}

		public object ExecuteScalar()
		{
			return Prepared().ExecuteScalar();
		}

		public OracleDataReader ExecuteReader()
		{
			return new OracleDataReader(Prepared().ExecuteReader());
		}

		public void Dispose()
		{
			Inner.Dispose();
		}

		/// <summary>
		/// 把命令文本交给 MySqlCommand（文本命令中的 :name 换成 @name）
		/// </summary>
		internal MySqlCommand Prepared()
		{
			// The library sends :name markers to Oracle unchanged; this stub rewrites them to
			// @name on each execute, and only for CommandType.Text.
			Inner.CommandText = CommandType == CommandType.Text ? ToMySqlMarkers(m_commandText) : m_commandText;
			return Inner;
		}

		private static string ToMySqlMarkers(string sql)
		{
			StringBuilder result = new StringBuilder(sql.Length);
			int i = 0;
			while (i < sql.Length)
			{
				char c = sql[i];
				int end = i + 1;
				if (c == '\'' || c == '"' || c == '`')
				{
					// Quoted text runs to its closing quote; a doubled quote (and in a string a
					// backslash) escapes the next character.
					while (end < sql.Length)
					{
						if ((sql[end] == c && end + 1 < sql.Length && sql[end + 1] == c) || (c == '\'' && sql[end] == '\\'))
							end += 2;
						else if (sql[end++] == c)
							break;
					}
					end = Math.Min(end, sql.Length);
				}
				else if (c == '-' && i + 1 < sql.Length && sql[i + 1] == '-')
				{
					end = sql.IndexOf('\n', i);
					end = end < 0 ? sql.Length : end;
				}
				else if (c == '/' && i + 1 < sql.Length && sql[i + 1] == '*')
				{
					end = sql.IndexOf("*/", i + 2, StringComparison.Ordinal);
					end = end < 0 ? sql.Length : end + 2;
				}
				else if (c == ':' && i + 1 < sql.Length && (char.IsLetter(sql[i + 1]) || sql[i + 1] == '_')
					&& (i == 0 || !(char.IsLetterOrDigit(sql[i - 1]) || sql[i - 1] == '_' || sql[i - 1] == ':')))
				{
					result.Append('@');
					i++;
					continue;
				}
				result.Append(sql, i, end - i);
				i = end;
			}
			return result.ToString();
		}
	}
}
