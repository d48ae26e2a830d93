/*
 * Hook that receives the remoting call message before a call.
 */
using System.Runtime.Remoting.Messaging;

namespace PelraRo.Framework.Aop.Advices
{
	public interface IBeforeAdvice
	{
		void BeforeAdvice(IMethodCallMessage callMsg);
	}
}
