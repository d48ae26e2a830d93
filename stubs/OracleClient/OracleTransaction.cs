// Stand-in for System.Data.OracleClient.OracleTransaction, see OracleConnection.cs.
// Hands on to MySqlConnector's MySqlTransaction.
using MySqlConnector;

namespace System.Data.OracleClient
{
	/// <summary>
	/// Oracle 事务（替身）
	/// </summary>
	public sealed class OracleTransaction
	{
		internal readonly MySqlTransaction Inner;

		internal OracleTransaction(MySqlTransaction inner)
		{
			Inner = inner;
		}

		public void Commit()
		{
			Inner.Commit();
		}

		public void Rollback()
		{
			Inner.Rollback();
		}
	}
}
