/*
 * Method marker that requests transaction handling and carries the isolation level copied into the
 * context property before the call; the level is ReadCommitted unless another is given.
 */
using System;
using PelraRo.Framework.Common.Enum;

namespace PelraRo.Framework.Aop.Attributes
{
	[AttributeUsage(AttributeTargets.Method)]
	public class TransactionAttribute: System.Attribute
	{
		private IsolationLevelEnum m_level;
		public TransactionAttribute()
		{
			this.m_level = IsolationLevelEnum.ReadCommitted;
		}

		public TransactionAttribute(IsolationLevelEnum level)
		{
			this.m_level = level;
		}

		public IsolationLevelEnum IsolationLevel
		{
			get {return this.m_level;}
			set {this.m_level = value;}
		}

	}
}
