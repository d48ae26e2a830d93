/*
 * Template base for advice objects: the public before and after entry points of the two advice
 * interfaces pass each message unchanged to abstract hooks that subclasses implement.
 */
using System.Runtime.Remoting.Messaging;

namespace PelraRo.Framework.Aop.Advices
{
	public abstract class AopAdvice : IBeforeAdvice, IAfterAdvice
	{
		protected abstract void ProcessBeforeAdvice(IMethodCallMessage callMsg);
		protected abstract void ProcessAfterAdvice(IMethodReturnMessage returnMsg);

		#region IBeforeAdvice Members
		public void BeforeAdvice(IMethodCallMessage callMsg)
		{
			this.ProcessBeforeAdvice(callMsg);
		}
		#endregion

		#region IAfterAdvice Members
		public void AfterAdvice(IMethodReturnMessage returnMsg)
		{
			this.ProcessAfterAdvice(returnMsg);
		}
		#endregion
	}
}
