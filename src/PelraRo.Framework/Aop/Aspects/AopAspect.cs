/*
 * Server context sink that wraps each synchronous call on a context-bound object. Subclasses first
 * get a chance to register advice for the called method; then the registered before advice runs,
 * the message goes to the next sink, and the after advice runs on the reply. Advices live in two
 * lists keyed by method name and shared by all calls through the sink, each guarded by its own
 * lock, so overloads of one name share one entry.
 */
using System;
using System.Collections;
using System.Runtime.Remoting.Messaging;
using PelraRo.Framework.Common;
using PelraRo.Framework.Aop.Advices;
using PelraRo.Framework.Aop.Attributes;
using PelraRo.Framework.Aop.Properties;


namespace PelraRo.Framework.Aop.Aspects
{
	/// <summary>
	/// Object属性AOP实现的抽象类,实现IMessageSink
	/// </summary>
	public abstract class AopAspect : IMessageSink
	{
		private IMessageSink m_nextSink = null;
		private SortedList m_beforeAdvices = new SortedList();
		private SortedList m_afterAdvices = new SortedList();
		
		public AopAspect(IMessageSink nextSink)
		{
			this.m_nextSink = nextSink;
		}
		
		#region IMessageSink 成员

		public IMessageSink NextSink
		{
			get
			{
				return this.m_nextSink;
			}
		}

		public IMessage SyncProcessMessage(IMessage msg)
		{
			IMethodCallMessage cm = msg as IMethodCallMessage;
			string methodName = cm.MethodName;

			// Registration happens before the lookup, so the advice for a method applies from its
			// first call.
			ProcessBeforeMessage(cm);
			IBeforeAdvice before = FindBeforeAdvice(methodName);
			if(before != null)
				before.BeforeAdvice(cm);
					
			// Pass the call to the next sink in the chain.
			IMessage returnMessage = this.m_nextSink.SyncProcessMessage(msg);
					
			IMethodReturnMessage rm = returnMessage as IMethodReturnMessage;
			ProcessAfterMessage(rm);
			IAfterAdvice after = FindAfterAdvice(methodName);
			if(after != null)
				after.AfterAdvice(rm);
			
			return returnMessage;
		}

		public IMessageCtrl AsyncProcessMessage( IMessage msg, IMessageSink replySink )
		{
			return null;
		}

		#endregion

		
		/// <summary>
		/// Only the first advice registered under a name is kept and later adds for the same name
		/// are ignored, so registering on every call does not grow the list.
		/// </summary>
		protected virtual void AddBeforeAdvice(string methodName, IBeforeAdvice before)
		{
			lock (this.m_beforeAdvices)
			{
				if ( ! this.m_beforeAdvices.Contains(methodName))
					this.m_beforeAdvices.Add(methodName, before);
			}
		}

		protected virtual void AddAfterAdvice(string methodName, IAfterAdvice after)
		{
			lock (this.m_afterAdvices)
			{
				if (! this.m_afterAdvices.Contains(methodName))
					this.m_afterAdvices.Add(methodName, after);
			}
		}

		/// <summary>
		/// The SortedList indexer returns null for an unknown name, so a method without advice
		/// yields null here and the call proceeds without it.
		/// </summary>
		public IBeforeAdvice FindBeforeAdvice(string methodName)
		{
			IBeforeAdvice before = null;
			lock (this.m_beforeAdvices)
			{
				before = this.m_beforeAdvices[methodName] as IBeforeAdvice;
			}
			return before;
		}

		public IAfterAdvice FindAfterAdvice(string methodName)
		{
			IAfterAdvice after = null;
			lock (this.m_afterAdvices)
			{
				after = this.m_afterAdvices[methodName] as IAfterAdvice;
			}
			return after;
		}

		protected abstract void ProcessBeforeMessage(IMethodCallMessage call);
		protected abstract void ProcessAfterMessage(IMethodReturnMessage returnMsg);

	}
}
