/*
 * Appends formatted error reports to the configured text file, but only when Config.LogEnabled is
 * true. WriteLog catches every exception, including those from reading settings or writing the
 * file, so logging never stops the caller.
 */
using System;
using System.IO;
using System.Text;

namespace PelraRo.Framework.Common
{
	/// <summary>
	/// 错误日志类
	/// </summary>
	public sealed class Log
	{
		public static void WriteLog(Error err)
		{
			try
			{
				if(Config.LogEnabled)
					WriteFileLog(err);
			}
			catch 
			{
			}
		}

		private static void WriteFileLog(Error err)
		{
			string path = Config.LogFile;
            StreamWriter sr = null;
			try
			{
				// AppendText creates the file if it is missing and writes at its end; the finally
				// block closes the writer even when writing fails.
				sr = File.AppendText(path);
				sr.WriteLine(GetErrorString(err));
				sr.Flush();
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				if(sr != null)
				{
					sr.Close();
					sr=null;
				}
			}
		}

		private static string GetErrorString(Error err)
		{
			string enter = "\r\n";
			StringBuilder message = new StringBuilder();
			message.Append("发生错误，具体如下：" + enter);
			message.Append("错 误 ID：" + err.ErrorID + enter);
			message.Append("发生时间：" + err.ErrorTime + enter);
			message.Append("机器名称：" + err.MachineName + enter);
			message.Append("错误信息：" + err.Message + enter);
			message.Append("详细信息：" + err.Description + enter);
			// Source, method name and stack trace are taken from the innermost exception of the
			// chain, not from err itself.
			message.Append("错误来源：" + err.GetBaseException().Source + enter);
			message.Append("所在方法：" + err.GetBaseException().TargetSite.Name + enter);
			message.Append("用 户 ID：" + err.UserID + enter);
			message.Append("访问页面：" + err.VisitPage + enter );
			message.Append("堆栈信息：" + err.GetBaseException().StackTrace + enter);
			message.Append(enter);

			return message.ToString();
		}
	}
}
