/*
 * Context attribute for transactional classes: an object reuses the current context only if it
 * already holds the transaction property; otherwise a new context receives a fresh
 * TransactionAopProperty.
 */
using System;
using System.Reflection;
using System.Threading;
using System.Runtime.Remoting.Contexts;
using System.Runtime.Remoting.Activation;
using PelraRo.Framework.Aop.Properties;

namespace PelraRo.Framework.Aop.Attributes
{
	[AttributeUsage(AttributeTargets.Class)]
	public class TransactionAopAttribute : AopAttribute
	{
		protected override bool GetContextOK()
		{
			TransactionAopProperty property = Thread.CurrentContext.GetProperty(TransactionAopProperty.TRANSACTION_AOP_NAME) as
				TransactionAopProperty;
			return (property != null);
		}

		protected override AopProperty GetAopProperty(IConstructionCallMessage call)
		{
			return new TransactionAopProperty();
		}
	}
}
