// Stand-in for System.Data.OracleClient.OracleDataReader, see OracleConnection.cs.
// Hands on to MySqlConnector's MySqlDataReader.
using MySqlConnector;

namespace System.Data.OracleClient
{
	/// <summary>
	/// Oracle 数据读取器（替身）
	/// </summary>
	public sealed class OracleDataReader
	{
		private readonly MySqlDataReader m_inner;

		internal OracleDataReader(MySqlDataReader inner)
		{
			m_inner = inner;
		}

		public int FieldCount
		{
			get { return m_inner.FieldCount; }
		}

		public string GetName(int i)
		{
			return m_inner.GetName(i);
		}

		/// <summary>
		/// The field type is the one MySqlConnector gives for the MariaDB column, which can differ
		/// from the type System.Data.OracleClient reports for the same column on Oracle.
		/// </summary>
		public Type GetFieldType(int i)
		{
			return m_inner.GetFieldType(i);
		}

		public object GetValue(int i)
		{
			return m_inner.GetValue(i);
		}

		public bool Read()
		{
			return m_inner.Read();
		}

		public void Close()
		{
			m_inner.Close();
		}
	}
}
