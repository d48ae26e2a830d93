/*
 * Per-context transaction state shared between the transaction advice and the code running in the
 * context. The advice sets the flag and isolation level before a call. GetDBUtil opens a
 * transaction at whatever level is held when it is called, and Commit or Rollback after the call
 * act on the last transaction it opened.
 */
using System.Security.Permissions;
using System.Runtime.Remoting.Contexts;
using System.Runtime.Remoting.Messaging;
using PelraRo.Framework.Common;
using PelraRo.Framework.Common.Enum;
using PelraRo.Framework.Aop.Aspects;
using PelraRo.Framework.DataAccess;

namespace PelraRo.Framework.Aop.Properties
{
	/// <summary>
	/// 实现事务的Property
	/// </summary>
	public class TransactionAopProperty : AopProperty 
	{
		public const string TRANSACTION_AOP_NAME = "PelraRo.Framework.Aop.Transaction";
		private bool m_isAopTrans = false;

		private IDBUtil m_dbUtil = null;
        private IsolationLevelEnum m_level = IsolationLevelEnum.ReadCommitted;
		
        /// <summary>
        /// 当前服务对象是否有事务
        /// </summary>
		public bool IsAopTransaction 
		{
			get {return this.m_isAopTrans;}
			set {this.m_isAopTrans = value;}
		}

        /// <summary>
        /// 事务级别
        /// </summary>
		public IsolationLevelEnum IsolationLevel 
		{
			get {return this.m_level;}
			set {this.m_level = value;}
		}

		protected override IMessageSink CreateAopAspect(IMessageSink nextSink) 
		{
			 return new TransactionAopAspect(nextSink);
		}

        /// <summary>
        /// 获取DBUtil
        /// </summary>
        /// <returns></returns>
		public IDBUtil GetDBUtil()
		{
			ITransaction tran = Factory.GetTransaction();
			tran.BeginTransaction(this.m_level);
			// The transaction object is kept as the data-access handle, and Commit and Rollback
			// cast it back to ITransaction.
			this.m_dbUtil = tran as IDBUtil;
			return this.m_dbUtil;
		}

		public void Commit()
		{
            // If no transaction has been opened through GetDBUtil, Commit and Rollback do nothing.
            if (this.m_dbUtil != null)
            {
                ITransaction tran = (ITransaction)this.m_dbUtil;
                tran.Commit();
            }
		}

		public void Rollback()
		{
            if (this.m_dbUtil != null)
            {
                ITransaction tran = (ITransaction)this.m_dbUtil;
                tran.Rollback();
            }
		}

		protected override string GetName()
		{
			return TRANSACTION_AOP_NAME;
		}

	}
}
