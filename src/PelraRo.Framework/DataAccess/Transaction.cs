/*
 * Wraps one ITransaction from Factory for code that does not derive from TransactionScope. The
 * first BeginTransaction starts it, later calls return that same object, and Commit and Rollback
 * act on it.
 */
using System.Web;
using PelraRo.Framework.Common;
using PelraRo.Framework.Common.Enum;
using PelraRo.Framework.Common.Entity;
using PelraRo.Framework.Common.Entities;

namespace PelraRo.Framework.DataAccess
{
	public class Transaction
	{
		private ITransaction m_trans=null;

		public Transaction()
		{
			m_trans=null;
		}
		
		public ITransaction BeginTransaction()
		{
			return BeginTransaction(IsolationLevelEnum.ReadCommitted);
		}

		public ITransaction BeginTransaction(IsolationLevelEnum level)
		{
			if(m_trans==null)
			{
				m_trans=Factory.GetTransaction();
				m_trans.BeginTransaction(level);
			}
			return m_trans;
		}
	
		public void Commit()
		{
			// Needs a prior BeginTransaction, because m_trans stays null until one runs.
			m_trans.Commit();
		}

		public void Rollback()
		{
			// Nothing to roll back when the error came before BeginTransaction.
			if(m_trans!=null)
				m_trans.Rollback();
		}
	}
}
