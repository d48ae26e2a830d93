/*
 * Edits one user, chosen by the ID query-string value. The first non-postback load with a
 * non-empty ID filters UserBLL.GetUsers on u.user_id and copies the first row into the name,
 * department, login and password controls. When no row comes back, the controls are left unfilled.
 * The save click builds a UserEntity from m_id and the text boxes and sends it, plus hidDeptID, to
 * UserBLL.Update. It then alerts, refreshes the opener and closes the window, or shows the
 * exception message.
 */
using System;
using System.Data;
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
	public class UserModify : WebPage
	{
		protected HtmlInputText txtUserName;
		protected HtmlInputText txtLoginName;
		protected HtmlInputText txtLoginPwd;
		protected HtmlInputButton btnSave;
		protected HtmlInputText txtDeptName;
		protected HtmlInputHidden hidDeptID;
		private string m_id="";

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
			this.btnSave.ServerClick += new System.EventHandler(this.btnSave_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Set on every request so that the save handler, which runs after Load, sees the ID
			// from the same URL.
			m_id = Request.QueryString["ID"];
			if (!Page.IsPostBack && m_id != null && m_id != "")
			{
				QueryEntity query=new QueryEntity();
				QueryWhereEntity whereEntity=new QueryWhereEntity();
				whereEntity.FieldName = "u.user_id";
				whereEntity.FieldValue = m_id;
				whereEntity.CompareType = CompareTypeEnum.Equal;
				whereEntity.DataType = DataTypeEnum.String;
				query.WhereEntities.Add(whereEntity);

				UserBLL bll = new UserBLL();
				// GetUsers returns a DataTable rather than entities, so each field is read by
				// column name and converted with ToString.
				DataTable dt= bll.GetUsers(query);
				if (dt.Rows.Count > 0)
				{
					this.txtUserName.Value= dt.Rows[0]["UserName"].ToString();
					this.txtDeptName.Value= dt.Rows[0]["DeptName"].ToString(); 
					this.hidDeptID.Value= dt.Rows[0]["DeptID"].ToString(); 
					this.txtLoginName.Value= dt.Rows[0]["LoginName"].ToString(); 
					this.txtLoginPwd.Value= dt.Rows[0]["LoginPassword"].ToString(); 
				}
			}
		}
	
		private void btnSave_ServerClick(object sender, System.EventArgs e)
		{
		  try 
		  {
			UserBLL bll=new UserBLL();
			UserEntity entity=new UserEntity();
			entity.UserID = m_id;
			entity.UserName = this.txtUserName.Value;
			entity.LoginName = this.txtLoginName.Value;
			entity.LoginPassword = this.txtLoginPwd.Value;
			bll.Update(entity, this.hidDeptID.Value);
					  
			this.RunScript("alert('记录已保存！');window.opener.refresh();window.close();");
		  }
		  catch (Exception ex)
		  {
			this.MessageBox(ex.Message); 
		  }
		}
	}
}
