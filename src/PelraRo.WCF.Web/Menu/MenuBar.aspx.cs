/*
 * Builds the top menu bar on the first request. It greets the current user and turns each menu
 * from the business layer into a button aimed at the MenuTree frame. It then registers a script
 * that loads the first menu's URL into that frame. A server-side click on the log-off link calls
 * LogOut with the login page path.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using PelraRo.Framework.Web;
using PelraRo.Framework.Extension.Menu;
using PelraRo.WebControls;

namespace PelraRo.WCF.Web.Menu
{
	/// <summary>
	///		MenuBar 的摘要说明。
	/// </summary>
	public class MenuBar : WebPage
	{
		protected System.Web.UI.WebControls.Label lblLoginInfo;
		protected PelraRo.WebControls.MenuBar mbMain;
		protected System.Web.UI.HtmlControls.HtmlAnchor aLogoff;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
				// This stays empty when there are no menus, and the default-load script then sets
				// the frame's location to an empty string.
				String defMenu = "";

				//显示登录信息		
				lblLoginInfo.Text = DateTime.Now.ToString("yyyy-MM-dd") 
					+ "&nbsp;&nbsp;欢迎&nbsp;&nbsp;" + HttpUtility.HtmlEncode(GetCurrentSession().UserName);
				
				//装入菜单条
				MenuBLL bllMenuBar = new MenuBLL();
				MenuEntities entityMenuBar = bllMenuBar.GetMenus();
				// 新建菜单项和分隔
				MenuSeparator menuSeparator = new MenuSeparator();
				// A single separator instance is added after every button, so the bar ends with a
				// separator.
				MenuButton menuButtonBar;
				// 遍历主菜单
				for(int i = 0; i < entityMenuBar.Count; i++)
				{
					MenuEntity entityMenuBarSub = entityMenuBar.GetItem(i);
					menuButtonBar = new MenuButton();
					menuButtonBar.Text = entityMenuBarSub.MenuText;
					menuButtonBar.Tooltip = entityMenuBarSub.MenuDesc;
					menuButtonBar.MenuUrl = entityMenuBarSub.MenuUrl;
					// Each button opens its URL in the MenuTree frame, the same frame the default
					// script loads.
					menuButtonBar.Target = "MenuTree";
					// 加入主菜单项
					mbMain.Items.Add(menuButtonBar);
					// 加入分隔
					mbMain.Items.Add(menuSeparator);
					// 设置默认加载视图
					if (i == 0)
						defMenu = entityMenuBarSub.MenuUrl;
				}

				// 加载默认菜单
				defMenu = "<script language='javascript'>window.parent.frames['MenuTree'].location.href='" 
					+ defMenu + "'</script>";
				// The script is registered under the key "default", so it is emitted only once in
				// the page.
				Page.RegisterClientScriptBlock("default", defMenu);
			}
		}

		private void aLogoff_ServerClick(object sender, System.EventArgs e)
		{
			LogOut("../Application/SysManage/Login.aspx");
		}

		#region "Web 窗体设计器生成的代码"
		
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
			this.aLogoff.ServerClick += new System.EventHandler(this.aLogoff_ServerClick);

		}
		#endregion
	}
}
