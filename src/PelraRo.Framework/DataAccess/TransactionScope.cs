using System;
using PelraRo.Framework.DataAccess;
using PelraRo.Framework.Common.Enum;

namespace PelraRo.Framework.DataAccess
{
	public abstract class TransactionScope:ContextBoundObject
	{
		private ITransaction m_trans;
		private bool m_ignoreTrans;
		private bool m_isSyncTrans;
		
		public TransactionScope()
		{
			m_trans=null;
			m_ignoreTrans=false;
			m_isSyncTrans=false;
		}

		protected bool IsSuppressed
		{
			get{ return m_ignoreTrans; } 
			set
			{
				if(!m_isSyncTrans)
					m_ignoreTrans=value;
			}
		}

		public void SyncTrans(ITransaction trans)
		{
			m_isSyncTrans=true;
			m_ignoreTrans=true;
			m_trans=trans;
		}

		protected ITransaction BeginTransaction()
		{
			return BeginTransaction(IsolationLevelEnum.ReadCommitted);
		}

		protected ITransaction BeginTransaction(IsolationLevelEnum level)
		{
			if(!m_ignoreTrans && m_trans==null)
			{
				m_trans=Factory.GetTransaction();
				m_trans.BeginTransaction(level);
			}
			return m_trans;
		}
	
		protected void Commit()
		{
			// A transaction of the scope's own ends here; the next call begins a new one.
			if(!m_ignoreTrans)
			{
				m_trans.Commit();
				m_trans=null;
			}
		}

		protected void Rollback()
		{
			// Nothing to roll back when the error came before BeginTransaction.
			if(m_trans!=null)
				m_trans.Rollback();
			if(!m_ignoreTrans)
				m_trans=null;
		}
	}
}
