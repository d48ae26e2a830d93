// Stand-in for System.Data.OracleClient.OracleDataAdapter, see OracleConnection.cs.
// Hands on to MySqlConnector's MySqlDataAdapter; the table's columns are named as the SELECT
// names them.
using MySqlConnector;

namespace System.Data.OracleClient
{
	/// <summary>
	/// Oracle 数据适配器（替身）
	/// </summary>
	public sealed class OracleDataAdapter : IDisposable
	{
		private OracleCommand m_selectCommand;

		public OracleDataAdapter()
		{
		}

		public OracleCommand SelectCommand
		{
			get { return m_selectCommand; }
			set { m_selectCommand = value; }
		}

		public int Fill(DataTable dataTable)
		{
			// A closed connection is opened here (with its Oracle-mode session) and closed again.
			OracleConnection conn = m_selectCommand.Connection;
			bool opened = conn != null && conn.State == ConnectionState.Closed;
			if (opened)
				conn.Open();
			try
			{
				using (MySqlDataAdapter adapter = new MySqlDataAdapter(m_selectCommand.Prepared()))
					return adapter.Fill(dataTable);
			}
			finally
			{
				if (opened)
					conn.Close();
			}
		}

		public void Dispose()
		{
			m_selectCommand = null;
		}
	}
}
