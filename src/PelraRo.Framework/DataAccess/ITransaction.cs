using PelraRo.Framework.Common.Enum;

namespace PelraRo.Framework.DataAccess
{
	/// <summary>
	/// Commit or Rollback is meant to follow each BeginTransaction.
	/// </summary>
	public interface ITransaction
	{
		/// <summary>
		/// 标识事务开始
		/// </summary>
		/// <param name="level">定义连接的事务锁定行为。必须是 System.Data.IsolationLevel 值之一。</param>
		void BeginTransaction(IsolationLevelEnum level);

		/// <summary>
		/// 事务提交
		/// </summary>
		void Commit();

		/// <summary>
		/// 事务回滚
		/// </summary>
		void Rollback();
	}
}
