/*
 * Declares a base whose Commit and Rollback do nothing and hold no transaction, so calling them
 * has no effect.
 */
using PelraRo.Framework.Common;
using PelraRo.Framework.Common.Enum;
using PelraRo.Framework.Common.Entity;
using PelraRo.Framework.Common.Entities;

namespace PelraRo.Framework.DataAccess
{
	public abstract class TransactionService
	{
		public TransactionService()
		{
		}
		
		protected void Commit()
		{
		}

		protected void Rollback()
		{
		}
	}
}
