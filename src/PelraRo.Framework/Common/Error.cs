/*
 * Exception that records, at construction, a new GUID, the local time, the machine name and, when
 * created inside a web request, the logged-in user's ID and the current page. Only ErrorType can
 * change afterwards; the other values come from field initialisers and the constructors.
 */
using System;
using System.Web;
using PelraRo.Framework.Common.Enum;
using PelraRo.Framework.Web;

namespace PelraRo.Framework.Common
{
	/// <summary>
	/// 框架的异常类，记录错误编号、时间、机器、用户及访问页面
	/// </summary>
	[Serializable]
	public class Error : Exception
	{
		private ErrorTypeEnum m_errorType = ErrorTypeEnum.UnknownError;
		private string m_errorID = Guid.NewGuid().ToString();
		private DateTime m_errorTime = DateTime.Now;
		private string m_machineName = Environment.MachineName;
		private string m_description = "";
		private string m_userID = "";
		private string m_visitPage = "";

		public Error(string message) : base(message)
		{
			ReadRequest();
		}

		public Error(string message, string description, Exception inner) : base(message, inner)
		{
			m_description = description;
			ReadRequest();
		}

		/// <summary>
		/// 请求处理中时，取登录用户和当前页面；请求之外两者为空串
		/// </summary>
		private void ReadRequest()
		{
			// Outside a request, as in a console program, this is null, and UserID and VisitPage
			// stay empty.
			HttpContext context = HttpContext.Current;
			if (context == null)
				return;
			// No session, or no login entry in it, leaves UserID empty, but the page is still
			// recorded.
			if (context.Session != null && context.Session[WebPage.SESSION_NAME] != null)
				m_userID = ((WebSession)context.Session[WebPage.SESSION_NAME]).UserID;
			m_visitPage = WebPage.GetCurrentPage();
		}

		public ErrorTypeEnum ErrorType
		{
			get { return m_errorType; }
			set { m_errorType = value; }
		}

		public string ErrorID
		{
			get { return m_errorID; }
		}

		public DateTime ErrorTime
		{
			get { return m_errorTime; }
		}

		public string MachineName
		{
			get { return m_machineName; }
		}

		public string Description
		{
			get { return m_description; }
		}

		public string UserID
		{
			get { return m_userID; }
		}

		public string VisitPage
		{
			get { return m_visitPage; }
		}
	}
}
