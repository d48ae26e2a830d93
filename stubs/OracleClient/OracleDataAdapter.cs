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
			using (MySqlDataAdapter adapter = new MySqlDataAdapter(m_selectCommand.Prepared()))
				return adapter.Fill(dataTable);
		}

		public void Dispose()
		{
			m_selectCommand = null;
		}
	}
}
