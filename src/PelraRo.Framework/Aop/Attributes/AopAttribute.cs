/*
 * Class-level context attribute for the remoting activation step. When the context being checked
 * is not acceptable, the runtime asks for properties for a new context, and the subclass's
 * AopProperty is added to the construction message; that property later supplies the interception
 * sink.
 */
using System;
using System.Runtime.Remoting.Contexts;
using System.Runtime.Remoting.Activation;
using PelraRo.Framework.Aop.Properties;

namespace PelraRo.Framework.Aop.Attributes
{
    /// <summary>
    /// 对象属性AopProperty的特性类
    /// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public abstract class AopAttribute : Attribute, IContextAttribute
	{
		protected abstract AopProperty GetAopProperty(IConstructionCallMessage call);
		protected abstract bool GetContextOK();

		#region IContextAttribute 成员

		public bool IsContextOK(Context ctx, IConstructionCallMessage ctor)
		{
			return this.GetContextOK();
		}

		public void GetPropertiesForNewContext(IConstructionCallMessage ctor)
		{
			AopProperty aopProperty = this.GetAopProperty(ctor);
			ctor.ContextProperties.Add(aopProperty);
		}

		#endregion

	}
}
