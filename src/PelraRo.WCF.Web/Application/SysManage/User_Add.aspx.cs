/*
 * Adds a user. The add click copies the user name, login name and password into a new UserEntity
 * and passes it, with the hidden department ID, to UserBLL.Insert. It then clears the three text
 * boxes and shows a confirmation. An exception from Insert leaves the handler before any field is
 * cleared or any message is shown.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using PelraRo.Framework.Web;
using PelraRo.Framework.Common.Entity;
using PelraRo.Framework.Common.Entities;
using PelraRo.Framework.Common.Enum;
using PelraRo.Framework.Extension.Organization;

namespace PelraRo.WCF.Web.Application.SysManage
{
	public class UserAdd : WebPage
	{
		protected HtmlInputText txtUserName;
		protected HtmlInputText txtLoginName;
		protected HtmlInputText txtLoginPwd;
		protected HtmlInputHidden hidDeptID;
		protected HtmlInputButton btnAdd;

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
			this.btnAdd.ServerClick += new System.EventHandler(this.btnAdd_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// 数据初始化
		/// </summary>
		void InitializeData()
		{
			this.txtUserName.Value = "";
			this.txtLoginName.Value = "";
			// hidDeptID is not cleared, so a following add keeps the same department selection.
			this.txtLoginPwd.Value = "";
		}

		private void btnAdd_ServerClick(object sender, System.EventArgs e)
		{
			UserBLL bll=new UserBLL();
			UserEntity entity=new UserEntity();
			entity.UserName = this.txtUserName.Value;
			entity.LoginName = this.txtLoginName.Value;
			entity.LoginPassword = this.txtLoginPwd.Value;
			bll.Insert(entity, this.hidDeptID.Value);
					
			this.InitializeData();	
			this.MessageBox("新增用户成功！");
		}
	}
}
