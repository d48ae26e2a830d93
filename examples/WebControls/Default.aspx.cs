/*
 * Builds the menu bar during OnInit, before postback events are raised: a submit entry whose
 * client script clicks btnSubmit, then a separator. Clicking that entry posts back through
 * btnSubmit_Click, which shows both calendar values in lblResult.
 */
using System;
using System.Web.UI.WebControls;
using PelraRo.MenuBar;

namespace PelraRo.Examples.WebControls
{
	/// <summary>
	/// 示例页面：两个日期输入框（一个只能选择）和 PelraRo.MenuBar 的菜单条
	/// </summary>
	public class Default : System.Web.UI.Page
	{
		protected PelraRo.MenuBar.MenuBar menuBar;
		protected PelraRo.WebControls.WebCalendar calStart;
		protected PelraRo.WebControls.WebCalendar calEnd;
		protected Button btnSubmit;
		protected Label lblResult;

		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);

			MenuButton button = new MenuButton();
			button.MenuText = "提交";
			button.MenuDesc = "提交两个日期";
			// This works only while the button's rendered ID is exactly btnSubmit, that is, while
			// it is not inside another naming container.
			button.MenuScript = "document.getElementById('btnSubmit').click();";
			menuBar.Items.Add(button);

			menuBar.Items.Add(new MenuSeparator());

			btnSubmit.Click += new EventHandler(btnSubmit_Click);
		}

		private void btnSubmit_Click(object sender, EventArgs e)
		{
			lblResult.Text = Server.HtmlEncode("开始日期：" + calStart.Value + "，结束日期：" + calEnd.Value);
		}
	}
}
