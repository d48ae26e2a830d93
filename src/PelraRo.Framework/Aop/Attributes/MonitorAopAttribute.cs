/*
 * Context attribute for monitored classes: an object joins the creating context only when that
 * context already holds the monitor property; otherwise a new context is built with a fresh
 * MonitorAopProperty.
 */
using System;
using System.Threading;
using System.Reflection;
using System.Runtime.Remoting.Contexts;
using System.Runtime.Remoting.Activation;
using PelraRo.Framework.Aop.Properties;

namespace PelraRo.Framework.Aop.Attributes
{
	/// <summary>
    /// 对象MonitorAopProperty的特性类
    /// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class MonitorAopAttribute : AopAttribute
	{
		protected override bool GetContextOK()
		{
			MonitorAopProperty property = Thread.CurrentContext.GetProperty(MonitorAopProperty.MONITOR_AOP_NAME) as
				MonitorAopProperty;
			return (property != null);
		}

		protected override AopProperty GetAopProperty(IConstructionCallMessage call)
		{
			return new MonitorAopProperty();
		}
	}
}
