/*
 * Renders the navigation tree for the menu named by the MenuID query string. It loads that menu's
 * items and writes a script that builds a TreeView targeting the Main frame. Without a MenuID, or
 * with no items, no script is registered and no tree appears.
 */
using System;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using PelraRo.Framework.Web;
using PelraRo.Framework.Extension.Menu;

namespace PelraRo.WCF.Web.Menu
{
	/// <summary>
	///		MenuTree 的摘要说明。
	/// </summary>
	public class MenuTree : WebPage
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
			String menuId = Request.QueryString["MenuID"];
			if(null != menuId)
			{
				// 装入菜单树
				MenuItemBLL bllMenuTree = new MenuItemBLL();
				MenuItemEntities entityMenuTree = bllMenuTree.GetMenuItems(menuId);

				// This check is needed because GetTreeString reads menuItems[0] for the root
				// node's text.
				if(entityMenuTree.Count > 0)
				{
					Page.RegisterClientScriptBlock("Tree", GetTreeString(entityMenuTree));
				}
			}
		}

		/// <summary>
		/// 用实体构造树型结构
		/// </summary>
		/// <param name="menuItems">菜单项目实体</param>
		/// <returns>树</returns>
		private String GetTreeString(MenuItemEntities menuItems)
		{
			System.Text.StringBuilder builder = new System.Text.StringBuilder();
			builder.Append("<script language='javascript'>\r\n");
			builder.Append("var tree = new TreeView('tree');\r\n");
			builder.Append("tree.setTarget('Main');\r\n");
			builder.Append("tree.setIconPath('Image/');\r\n");
			// Node '0-1' is the root, and it is labelled with the first item's menu text rather
			// than with an item text.
			builder.Append("tree.nodes['0-1'] = 'text:" + menuItems[0].MenuText);
			builder.Append("';\r\n");
			foreach(MenuItemEntity item in menuItems)
			{
				// Each item becomes a line like tree.nodes['<parent list>'] = 'text:<item
				// text>;url:<item url>'; keyed by its MenuItemParentList.
				builder.Append("tree.nodes['");
				builder.Append(item.MenuItemParentList);
				builder.Append("'] = 'text:");
				builder.Append(item.MenuItemText);
				builder.Append(";url:");
				builder.Append(item.MenuItemUrl);
				builder.Append("';\r\n");
			}
			builder.Append("document.write(tree.toString());\r\n");
			builder.Append("</script>\r\n");

			return builder.ToString();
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

		}
		#endregion
	}
}
