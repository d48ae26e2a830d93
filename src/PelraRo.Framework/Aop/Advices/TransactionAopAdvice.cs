/*
 * Transaction advice that works through the TransactionAopProperty found in the current remoting
 * context. Before a call it records whether the called method carries TransactionAttribute and, if
 * so, that method's isolation level. After the call it commits when the method returned without an
 * exception and rolls back otherwise.
 */
using System;
using System.Threading;
using System.Runtime.Remoting.Messaging;
using PelraRo.Framework.Aop.Properties;
using PelraRo.Framework.Aop.Attributes;

namespace PelraRo.Framework.Aop.Advices
{
	public class TransactionAopAdvice : AopAdvice
	{
		protected override void ProcessBeforeAdvice(IMethodCallMessage callMsg)
		{
			if(callMsg == null)
				return;

			TransactionAopProperty tap = 
				Thread.CurrentContext.GetProperty(TransactionAopProperty.TRANSACTION_AOP_NAME) as TransactionAopProperty;
			if(tap != null)
			{
				TransactionAttribute ta 
					= System.Attribute.GetCustomAttribute(callMsg.MethodBase, 
						typeof(TransactionAttribute)) as TransactionAttribute;

				// An overload without the attribute shares the name's advice entry: its call runs
				// outside the transaction handling.
				tap.IsAopTransaction = ta != null;
				if(ta != null)
					tap.IsolationLevel = ta.IsolationLevel;
			}
		}

		protected override void ProcessAfterAdvice(IMethodReturnMessage returnMsg)
		{
			if(returnMsg == null)
				return;

			TransactionAopProperty tap = 
				Thread.CurrentContext.GetProperty(TransactionAopProperty.TRANSACTION_AOP_NAME) as TransactionAopProperty;

			if(tap != null)
			{
				// A call without the attribute leaves the flag false, so its return neither
				// commits nor rolls back.
				if(tap.IsAopTransaction)
				{
					if(returnMsg.Exception == null)
						tap.Commit();
					else
						tap.Rollback();
				}
			}
		}
	}
}
