/*
 * Aspect that attaches console-monitoring advice to methods marked with MonitorAttribute. It
 * checks the attribute separately on the call message and on the return message and registers a
 * new advice under the method name each time; the base class keeps only the first registration per
 * name.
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
	public class MonitorAopAspect : AopAspect
	{
		public MonitorAopAspect(IMessageSink nextSink) : base(nextSink)
		{
		}

		protected override void ProcessBeforeMessage(IMethodCallMessage call)
		{
			if(System.Attribute.GetCustomAttribute(call.MethodBase, 
				typeof(MonitorAttribute)) != null )
			{
				AddBeforeAdvice(call.MethodName, new MonitorAopAdvice());
			}
		}

		protected override void ProcessAfterMessage(IMethodReturnMessage returnMsg)
		{
			if(System.Attribute.GetCustomAttribute(returnMsg.MethodBase, 
				typeof(MonitorAttribute)) != null )
			{
				AddAfterAdvice(returnMsg.MethodName, new MonitorAopAdvice());
			}
		}
	}
}
