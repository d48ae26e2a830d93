/*
 * Signs a user in. The first load prefills the user name from the last_login_user_name cookie when
 * one exists. The login click looks up users whose LoginName equals the typed name and compares
 * the first match's LoginPassword with the typed password. On a match it stores a WebSession
 * holding the user's ID and name in Session under APPSession. It then issues a non-persistent
 * forms-authentication cookie for the login name and redirects to the menu workplace page.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI.HtmlControls;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using PelraRo.Framework.Web;
using PelraRo.Framework.Common.Entity;
using PelraRo.Framework.Common.Entities;
using PelraRo.Framework.Common.Enum;
using PelraRo.Framework.Extension.Organization;


namespace PelraRo.WCF.Web.Application.SysManage
{
	public class Login : System.Web.UI.Page
	{
		private const string USER_NAME = "last_login_user_name";

		protected HtmlInputText txtUserName;
		protected HtmlInputText txtPassword;
		protected HtmlGenericControl lblError;
		protected ImageButton imgLogin;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				// 读取最后用户登录名
				HttpCookie cookieUser = Request.Cookies[USER_NAME];
				if (cookieUser != null) txtUserName.Value =cookieUser.Value;  
			}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.imgLogin.Click += new System.Web.UI.ImageClickEventHandler(this.imgLogin_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void imgLogin_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//检查登录名和密码
			QueryEntity query = new QueryEntity();
			query.BuildQueryWhere("LoginName", CompareTypeEnum.Equal, txtUserName.Value);
			UserEntities users = new UserBLL().GetEntities(query);
			// An unknown name and a wrong password give the same error and return before any
			// session or cookie is set.
			if (users.Count == 0 || users[0].LoginPassword != txtPassword.Value)
			{
				lblError.InnerText = "用户名或密码错误！";
				return;
			}

			//设置当前会话
			WebSession session = new WebSession();
			session.UserID = users[0].UserID;
			session.UserName = users[0].UserName;
			Session["APPSession"] = session;

			//设置认证权益
			FormsAuthentication.SetAuthCookie(users[0].LoginName, false);

			Response.Redirect("../../Menu/MenuWorkPlace.aspx");
		}
		private void CheckLicence()
		{
		}
	}
}
