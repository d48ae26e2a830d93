/*
 * Base context property that ties an aspect into the remoting server sink chain: the runtime reads
 * its Name as the key for context lookups and calls GetServerContextSink, which wraps the next
 * sink in the subclass's aspect.
 */
using System.Security.Permissions;
using System.Runtime.Remoting.Activation;
using System.Runtime.Remoting.Contexts;
using System.Runtime.Remoting.Messaging;
using PelraRo.Framework.Aop.Aspects;

namespace PelraRo.Framework.Aop.Properties
{
	/// <summary>
    /// 对象属性AOP实现的抽象类.
    /// 实现IContextProperty和IContributeServerContextSink.
    /// 用于为远程对象(SyncProcessMessage、AsyncsProcessMessage方法是拦截点)提供AOP
	/// </summary>
	public abstract class AopProperty : IContextProperty, IContributeServerContextSink
	{
		public const string AOP_NAME = "PelraRo.Framework.Aop";

		protected abstract IMessageSink CreateAopAspect(IMessageSink nextSink);

		#region IContextProperty 成员

		public string Name
		{
			get
			{
				return this.GetName();
			}
		}

		protected virtual string GetName()
		{
			return AOP_NAME;
		}

		protected virtual void FreezeImpl(Context newContext)
		{}

		/// <summary>
		/// The base accepts every context and does nothing on freeze, leaving both checks for
		/// subclasses to tighten.
		/// </summary>
		protected virtual bool CheckNewContext(Context newCtx)
		{
			return true;
		}


		public void Freeze(Context newContext)
		{
			FreezeImpl(newContext);
		}

		public bool IsNewContextOK(Context newContext)
		{
			return CheckNewContext(newContext);
		}
		#endregion


		#region IContributeServerContextSink 成员

		public IMessageSink GetServerContextSink(IMessageSink nextSink) 
		{
			return this.CreateAopAspect(nextSink);
		}
		#endregion
	}
}
