/*
 * Sorts an exception into a business or technical error and always ends by throwing an Error, so
 * HandleError never returns normally. A plain exception is wrapped with itself as inner exception,
 * logged, and thrown as technical. An Error marked BusinessError is replaced by a new Error
 * carrying only its message, without logging. Any other Error is logged and thrown as technical.
 */
using System;
using PelraRo.Framework.Common.Enum;

namespace PelraRo.Framework.Common
{
	/// <summary>
	/// 错误处理类
	/// </summary>
	public sealed class ErrorHandler
	{
		public static void HandleError(Exception ex)
		{
			Error err = ex as Error;
			if (err == null)
			{
				err = new Error(ex.Message,"本异常经过HandleError方法处理", ex);
				Log.WriteLog(err);
				ThrowTechError(err);
			}
			else
			{
				if (err.ErrorType == ErrorTypeEnum.BusinessError)
					ThrowBusinessError(err.Message);
				else
				{
					Log.WriteLog(err);
					ThrowTechError(err);
				}
			}
		}

		/// <summary>
		/// 业务逻辑异常
		/// </summary>
		/// <param name="message">业务错误消息</param>
		public static void ThrowBusinessError(string message)
		{
			Error err = new Error(message);
			err.ErrorType = ErrorTypeEnum.BusinessError;
			throw err;
		}

		/// <summary>
		/// 技术性异常
		/// </summary>
		/// <param name="err">错误信息类</param>
		public static void ThrowTechError(Error err)
		{
			err.ErrorType = ErrorTypeEnum.TechError;
			throw err;
		}
	}
}
