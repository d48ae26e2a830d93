/*
 * Aspect that attaches transaction advice to methods marked with TransactionAttribute, checking
 * the call and the return message separately and registering under the method name; because the
 * base class keeps the first advice per name, later calls reuse it.
 */
using System;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using PelraRo.Framework.Common;
using PelraRo.Framework.Aop.Advices;
using PelraRo.Framework.Aop.Attributes;
using PelraRo.Framework.Aop.Properties;

namespace PelraRo.Framework.Aop.Aspects
{
	public class TransactionAopAspect : AopAspect
	{
		public TransactionAopAspect(IMessageSink nextSink) : base(nextSink)
		{
		}

		protected override void ProcessBeforeMessage(IMethodCallMessage call)
		{
			if(System.Attribute.GetCustomAttribute(call.MethodBase, 
				typeof(TransactionAttribute)) != null )
			{
				AddBeforeAdvice(call.MethodName, new TransactionAopAdvice());
			}
		}

		protected override void ProcessAfterMessage(IMethodReturnMessage returnMsg)
		{
			if(System.Attribute.GetCustomAttribute(returnMsg.MethodBase, 
				typeof(TransactionAttribute)) != null )
			{
				AddAfterAdvice(returnMsg.MethodName, new TransactionAopAdvice());
			}
		}
	}
}
