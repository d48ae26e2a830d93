/*
 * Console tracing advice: before a call it writes the method name with the current time, after a
 * call it writes the returned value with the time, and null messages are skipped.
 */
using System;
using System.Runtime.Remoting.Messaging;

namespace PelraRo.Framework.Aop.Advices
{
	public class MonitorAopAdvice : AopAdvice
	{
		protected override void ProcessBeforeAdvice(IMethodCallMessage callMsg)
		{
			if(callMsg == null)
				return;

			Console.WriteLine("Monitor：Before {0} at {1}", callMsg.MethodName, DateTime.Now.ToString());
		}

		protected override void ProcessAfterAdvice(IMethodReturnMessage returnMsg)
		{
			if(returnMsg == null)
				return;

			Console.WriteLine("Monitor：After {0} at {1}", returnMsg.ReturnValue, DateTime.Now.ToString());
		}
	}
}
