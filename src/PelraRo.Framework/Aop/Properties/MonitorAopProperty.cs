/*
 * Context property for monitoring, registered under its own name so the monitor attribute can find
 * it, and supplying a MonitorAopAspect as the server sink.
 */
using System.Security.Permissions;
using System.Runtime.Remoting.Contexts;
using System.Runtime.Remoting.Messaging;
using PelraRo.Framework.Aop.Aspects;

namespace PelraRo.Framework.Aop.Properties
{
    /// <summary>
    /// 对象MonitorAopProperty实现的类.
    /// </summary>
	public class MonitorAopProperty : AopProperty 
	{
		public const string MONITOR_AOP_NAME = "PelraRo.Framework.Aop.Monitor";

		protected override IMessageSink CreateAopAspect(IMessageSink nextSink) 
		{
			 return new MonitorAopAspect(nextSink);
		}

		protected override string GetName()
		{
			return MONITOR_AOP_NAME;
		}
	}
}
