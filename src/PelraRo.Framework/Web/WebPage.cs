/*
 * Base page that lets a page load only when a WebSession sits in session state, and that turns
 * unhandled page errors into one of three HTML error pages. The session object lives under
 * SESSION_NAME: CurrentSession, the static GetCurrentSession and IsLogin all read that slot, and
 * LogOut clears it. MessageBox, OpenWindow and LogOut pass messages, URLs and targets through
 * JsEncode before placing them inside JavaScript string literals. OneClickButton pairs a shared
 * client function with a per-button flag, so a button's click goes through only once per page load
 * in the browser.
 */
using System;
using System.Web;
using System.Web.UI;
using PelraRo.Framework.Common;
using PelraRo.Framework.Common.Enum;

namespace PelraRo.Framework.Web
{
	public class WebPage : System.Web.UI.Page
	{
		#region Constants
		/// <summary>
		/// Session-state key of the current WebSession. Login checks, reads and writes all use this
		/// one slot.
		/// </summary>
		public const string SESSION_NAME = "APPSession";
		#endregion	
		
		#region Properties		
		/// <summary>
		/// The setter writes through the page's Session, and the getter goes through
		/// HttpContext.Current, which for the current request is the same session.
		/// </summary>
		protected WebSession CurrentSession
		{
            set{ Session[SESSION_NAME] = value; }
			get{return GetCurrentSession();}
		}
		#endregion

		#region Methods
		public static WebSession GetCurrentSession()
		{
			// Yields null when nothing is stored, since a null reference casts without error. It
			// needs a current HTTP request with session state.
			WebSession session = (WebSession)HttpContext.Current.Session[SESSION_NAME];
			return session;
		}
		#endregion
	
		#region Properties
		/// <summary>
		/// Logged in means only that the slot is non-null; the stored object's fields are not
		/// looked at.
		/// </summary>
		protected bool IsLogin
		{
			get{ return (Session[SESSION_NAME] != null); }
		}
		#endregion

		#region Methods
		/// <summary>
		/// Signs out of forms authentication, empties every session value, then writes a script
		/// that loads url into the top window. Response.End stops the request, so code after a
		/// LogOut call does not run.
		/// </summary>
		protected void LogOut(string url)
		{
			System.Web.Security.FormsAuthentication.SignOut();
            Session.Clear();
		    Response.Write("<script language='javascript'>top.open('" + JsEncode(url) + "', '_self');</script>");
            Response.End();		
		}
		#endregion
	
		#region Methods
		private static string GetAppPath()
		{
			string appPath = "";
			System.Web.HttpContext context = System.Web.HttpContext.Current;
			Uri url = context.Request.Url ;
			if (url.IsDefaultPort==true)
			{
				appPath = appPath + url.Scheme + "://" + url.Host ; 
			}
			else
			{
				appPath = appPath + url.Scheme + "://" + url.Host + ":" + url.Port.ToString() ;
			}
			// The root application's path "/" adds no slash: callers append "/...".
			appPath = appPath + context.Request.ApplicationPath.TrimEnd('/') ;
            
			return appPath;
		}

		public static string GetCurrentPage()
		{
			return System.Web.HttpContext.Current.Request.Url.Scheme + "://" + System.Web.HttpContext.Current.Request.Url.Host + System.Web.HttpContext.Current.Request.Path;
		}

        /// <summary>
        /// Pages start permitted. Only assigning false to IsPermission does more than store the
        /// value.
        /// </summary>
        private bool m_isPermission = true;
        protected bool IsPermission
        {
            set 
            { 
                this.m_isPermission = value;
                // Assigning false writes a fixed no-permission page and ends the response, so the
                // rest of the request is skipped.
                if(!value)
                {
		            Response.Write("<HTML><HEAD><TITLE>错误</TITLE></HEAD><meta http-equiv=\"Content-Type\" content=\"text/html; charset=big5\">"); 
                    Response.Write("<BODY>");
                    Response.Write("<P><B>对不起，您没有访问本页面的权限。</B></P>");
                    Response.Write("</BODY>");
                    Response.End(); 
                }
            }
            get { return this.m_isPermission; }
        }

        /// <summary>
        /// Without a stored session, writes an alert and sends the top window to the login page,
        /// then ends the response. base.OnLoad, and so the page's Load handlers, runs only when
        /// logged in.
        /// </summary>
        protected override void OnLoad(EventArgs e)
		{
            if (!IsLogin)
            {
                string messageJava = "<script language='javascript'>window.alert('{0}'); top.location='{1}';</script>\n";
		        Response.Write("<HTML><HEAD><TITLE>登录超时!</TITLE></HEAD><meta http-equiv=\"Content-Type\" content=\"text/html; charset=big5\">"); 
                Response.Write("<BODY>");
                Response.Write(string.Format(messageJava, "登录超时，请重新登录！", GetAppPath() + "/Application/SysManage/Login.aspx"));
                Response.Write("</BODY>");
                Response.End(); 
            }
            else
                base.OnLoad(e);
		}

        /// <summary>
        /// Builds a reply to the last server error. A business error shows only its HTML-encoded
        /// message. Any other error shows full details when Config.ShowErrors is set, or just the
        /// error ID otherwise. Each branch ends the response.
        /// </summary>
        protected override void OnError(EventArgs e)
		{
			// The empty catch at the end absorbs any failure while building the page, for example
			// when GetLastError returns null and ex.Message throws.
			try
			{
				Exception ex= Server.GetLastError();
				// The page below answers the error; cleared, the host does not replace it with its own.
				Server.ClearError();
				// An exception that is not Error is wrapped in a new Error tagged UnknownError, so
				// the branches below can read ErrorID, ErrorTime and the other Error fields.
				Error err = ex as Error;
				if(err == null)
				{
					err = new Error(ex.Message, "这段代码没有做异常处理，建议增加异常处理代码，以便于更全面的记录异常信息。", ex);
					err.ErrorType = ErrorTypeEnum.UnknownError;
				}
				if(err.ErrorType == ErrorTypeEnum.BusinessError)
				{
                    // 信息
				    Response.Write("<HTML><HEAD><TITLE>错误</TITLE></HEAD><meta http-equiv=\"Content-Type\" content=\"text/html; charset=big5\">"); 
                    Response.Write("<BODY>");
                    Response.Write("<P><B>信息提示：</B></P>");
                    Response.Write(HttpUtility.HtmlEncode(err.Message) + "<BR>");
              		Response.Write("</BODY>");
                    Response.End(); 
                }                    
				else
			    {			        
                    // Chooses between the debug page, with ID, time, machine, message, source,
                    // method, user, page and stack, and a page that shows only the ID for the user
                    // to report.
                    if(Config.ShowErrors)
				    {
				        // 调试
				        Response.Write("<HTML><HEAD><TITLE>错误</TITLE></HEAD><meta http-equiv=\"Content-Type\" content=\"text/html; charset=big5\">"); 
                	    Response.Write("<BODY>");
						Response.Write("<P><B>发生错误，具体如下：</B></P>");
						Response.Write("错 误 ID：&nbsp;&nbsp;" + err.ErrorID + "<BR>");
						Response.Write("发生时间：&nbsp;&nbsp;" + err.ErrorTime + "<BR>");
						Response.Write("机器名称：&nbsp;&nbsp;" + err.MachineName + "<BR>");
						Response.Write("错误信息：&nbsp;&nbsp;" + HttpUtility.HtmlEncode(err.Message) + "<BR>");
						Response.Write("详细信息：&nbsp;&nbsp;" + HttpUtility.HtmlEncode(Convert.ToString(err.Description)) + "<BR>");
						Response.Write("错误来源：&nbsp;&nbsp;" + HttpUtility.HtmlEncode(err.GetBaseException().Source) + "<BR>");
						Response.Write("所在方法：&nbsp;&nbsp;" + HttpUtility.HtmlEncode(err.GetBaseException().TargetSite.Name) + "<BR>");
						Response.Write("用 户 ID：&nbsp;&nbsp;" + HttpUtility.HtmlEncode(Convert.ToString(err.UserID)) + "<BR>");
						Response.Write("访问页面：&nbsp;&nbsp;" + HttpUtility.HtmlEncode(Convert.ToString(err.VisitPage)) + "<BR>");
						Response.Write("堆栈信息：&nbsp;&nbsp;" + HttpUtility.HtmlEncode(err.GetBaseException().StackTrace) + "<BR>");
              		    Response.Write("</BODY>");
                        Response.End();
				    }
				    else
				    {
				        // 运行
				        Response.Write("<HTML><HEAD><TITLE>错误</TITLE></HEAD><meta http-equiv=\"Content-Type\" content=\"text/html; charset=big5\">"); 
                        Response.Write("<BODY>");
                        Response.Write("<P><B>发生错误，请记录：</B></P>");
                        Response.Write("错 误 ID：&nbsp;&nbsp;" + err.ErrorID + "<BR><BR>");
                        Response.Write("请将错误ID发送给您的管理员以解决问题，谢谢合作。<BR>");
              		    Response.Write("</BODY>");
                        Response.End();
				    }    
				}
			}
			catch
			{}
		}

		/// <summary>
		/// The script is inserted as given, without JsEncode. The page keeps only the first block
		/// registered under a key, so with the fixed key ExecuteScript only the first RunScript
		/// call in a request is emitted.
		/// </summary>
		protected void RunScript(string script)
		{
			Page.RegisterClientScriptBlock("ExecuteScript", "<script language=\"javascript\">" + script + "</script>" );
		}
		private static string JsEncode(string value)
		{
			if (value == null)
				return "";
			System.Text.StringBuilder sb = new System.Text.StringBuilder(value.Length);
			foreach (char c in value)
			{
				switch (c)
				{
					case '\\': sb.Append("\\\\"); break;
					case '"': sb.Append("\\\""); break;
					case '\'': sb.Append("\\'"); break;
					case '\n': sb.Append("\\n"); break;
					case '\r': sb.Append("\\r"); break;
					case '<': sb.Append("\\u003c"); break;
					case '>': sb.Append("\\u003e"); break;
					case '&': sb.Append("\\u0026"); break;
					default:
						if (c < ' ' || c == '\u2028' || c == '\u2029')
							sb.Append("\\u" + ((int)c).ToString("x4"));
						else
							sb.Append(c);
						break;
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// Every MessageBox overload registers under the same key, so only the first MessageBox
		/// call in a request reaches the browser.
		/// </summary>
		protected void MessageBox(string message)
		{
			Page.RegisterClientScriptBlock("MessageBox", "<script language=\"javascript\">alert(\"" + JsEncode(message) + "\");</script>" );
		}
		protected void MessageBox(string message, string url)
		{
			string messageJavaScript = "";
			messageJavaScript = "<script language=\"javascript\">alert(\"" + JsEncode(message) + "\");window.open(\"" + JsEncode(url) + "\", \"_self\")</script>" ;
			Page.RegisterClientScriptBlock("MessageBox", messageJavaScript);
		}
		protected void MessageBox(string message, string url, string target)
		{
			string messageJavaScript = "";
			messageJavaScript = "<script language=\"javascript\">alert(\"" + JsEncode(message) + "\");window.open(\"" + JsEncode(url) + "\", \"" + JsEncode(target) + "\")</script>" ;
			Page.RegisterClientScriptBlock("MessageBox", messageJavaScript);
		}
		
		/// <summary>
		/// When closed is true, window.close() runs after the alert.
		/// </summary>
		protected void MessageBox(string message, bool closed)
		{
			string messageJavaScript = "";
			if (closed)
				messageJavaScript = "<script language=\"javascript\">alert(\"" + JsEncode(message) + "\");window.close();</script>" ;
			else
				messageJavaScript = "<script language=\"javascript\">alert(\"" + JsEncode(message) + "\");</script>" ;
			Page.RegisterClientScriptBlock("MessageBox", messageJavaScript);
		}
		
		/// <summary>
		/// Both OpenWindow overloads share one key, so a second call in the same request is
		/// dropped. This overload opens the URL in a new window (_blank).
		/// </summary>
		protected void OpenWindow(string url)
		{
			string openwindowJavaScript = "<script language=\"javascript\">window.open(\"" + JsEncode(url) + "\", \"_blank\");</script>" ;
			Page.RegisterClientScriptBlock("OpenWindow", openwindowJavaScript);
		}
		
		protected void OpenWindow(string url, string target)
		{
			string openwindowJavaScript;
			openwindowJavaScript = "<script language=\"javascript\">window.open(\"" + JsEncode(url) + "\", \"" + JsEncode(target) + "\");</script>" ;
			Page.RegisterClientScriptBlock("OpenWindow", openwindowJavaScript);
		}
		#endregion	

		#region Methods
		/// <summary>
		/// Replaces the button's client OnClick so that the first click returns true and later
		/// clicks in the same page load return false. OnClickBtnAssist supplies the name of the
		/// flag variable.
		/// </summary>
		public void OneClickButton(System.Web.UI.WebControls.Button btn)
		{
			string bclick =OnClickBtnAssist(btn);
			btn.Attributes["OnClick"] = "javascript:return oneclickfun('" + bclick + "');";
		}

		public void OneClickButton(System.Web.UI.HtmlControls.HtmlButton btn)
		{
			string bclick = OnClickBtnAssist(btn);
			btn.Attributes["OnClick"] = "javascript:return oneclickfun('" + bclick + "');";
		}

		public void OneClickButton(System.Web.UI.WebControls.Button btn, string customJavaScript)
		{
			string bclick = OnClickBtnAssist(btn);
			// The custom script runs only on the first click; later clicks return false before
			// reaching it.
			btn.Attributes["OnClick"] = "javascript:if (!oneclickfun('" + bclick + "')) return false;" + customJavaScript;
		}

		public void OneClickButton(System.Web.UI.HtmlControls.HtmlButton btn, string customJavaScript)
		{
			string bclick = OnClickBtnAssist(btn);
			btn.Attributes["OnClick"] = "javascript:if (!oneclickfun('" + bclick + "')) return false;" + customJavaScript;
		}

		/// <summary>
		/// Registers a startup script that declares a global flag set to false, once per button ID,
		/// and the oneclickfun block, once per page, then returns the flag's name. oneclickfun
		/// evals the named flag: if true it returns false, otherwise it sets the flag to true and
		/// returns true. For a button with ID Save, the flag is bclicked_Save.
		/// </summary>
		private string OnClickBtnAssist(System.Web.UI.WebControls.Button btn)
		{
			string startupKey = "oneClickA_" + btn.ID;
			string clientBlockKey = "oneClick";
			string bClickedSession = "bclicked_" + btn.ID;

			if(!this.IsStartupScriptRegistered(startupKey))
			{
				RegisterStartupScript(startupKey, "<script language=\"javascript\">var " + bClickedSession+ "=false;</script>");
			}
			if(!this.IsClientScriptBlockRegistered(clientBlockKey))
			{
				RegisterClientScriptBlock(clientBlockKey, "<script language=\"javascript\">function oneclickfun(bclicked)" + 
					"{if (eval(bclicked)) { return false;} eval(bclicked+'=true');return true;}</script>");
			}

			return bClickedSession;
		}

		/// <summary>
		/// Works like the Button overload. The keys depend only on the ID, so a Button and an
		/// HtmlButton with the same ID share one flag.
		/// </summary>
		private string OnClickBtnAssist(System.Web.UI.HtmlControls.HtmlButton btn)
		{
			string startupKey = "oneClickA_" + btn.ID;
			string clientBlockKey = "oneClick";
			string bClickedSession = "bclicked_" + btn.ID;

			if(!this.IsStartupScriptRegistered(startupKey))
			{
				RegisterStartupScript(startupKey, "<script language=\"javascript\">var " + bClickedSession+ "=false;</script>");
			}
			if(!this.IsClientScriptBlockRegistered(clientBlockKey))
			{
				RegisterClientScriptBlock(clientBlockKey, "<script language=\"javascript\">function oneclickfun(bclicked)" + 
					"{if (eval(bclicked)) { return false;} eval(bclicked+'=true');return true;}</script>");
			}
			
			return bClickedSession;
		}
		#endregion	
	}
}
