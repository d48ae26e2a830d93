/*
 * Hook that receives the remoting return message after a call.
 */
using System.Runtime.Remoting.Messaging;

namespace PelraRo.Framework.Aop.Advices
{
	public interface IAfterAdvice
	{
		void AfterAdvice(IMethodReturnMessage returnMsg);
	}
}
